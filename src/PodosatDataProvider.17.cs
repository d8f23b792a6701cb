/*
 * Copies database rows into export objects for a multi-site export. Patient-scoped methods take an
 * ID list: if any entry is the "AllPatients" marker they take the whole table; otherwise they
 * first resolve the patients to their non-deleted appointment IDs, then keep only exam rows tied
 * to those appointments. Sub-pedicure rows are keyed by exam IDs instead of patient IDs, so the
 * caller needs those exam IDs first. Reference tables (brands, models, interrogatory headers and
 * children, pathologies) are copied whole. Each static method opens and disposes its own context
 * on MyConnectionString, and on any exception logs and returns null rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using P7DataCenter.MultiSiteExport;
using PodosatLogManager;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        /// <summary>
        /// Permet de récupérer la liste des données d'examens de pédicurie à exporter
        /// </summary>
        /// <param name="idList">Liste des patients à exporter</param>
        /// <returns>Liste des données d'examens de pédicurie à exporter</returns>
        public static List<MSEEx_Pedicurie> GetPedicurieExamToExport(List<string> idList)
        {
            // A null idList makes idList.Any throw ArgumentNullException, which the catch below
            // turns into a logged error and a null result.
            try
            {
                // The context lives only for this call, so every query must be fully materialized
                // with ToList before the using block ends.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Filled by exactly one branch below, and then reused by the in-memory
                    // projection.
                    List<EX_Pedicurie> pediToExport;
                    // The marker wins if it appears anywhere in the list; other IDs are then
                    // ignored. This branch reads every row with no appointment filter, so it also
                    // keeps exams whose appointment has Appo_Deleted set.
                    if (idList.Any(ro => ro == "AllPatients"))
                        pediToExport = ctx.EX_Pedicurie.ToList();
                    else
                    {
                        // Step one materializes the IDs of appointments that are not deleted and
                        // belong to a listed patient. Step two can then use this list in Contains.
                        // Example: idList {"P1","P2"}, where P1 has A1 and a deleted A2 and P2 has
                        // none, gives appoIDs {A1}. An empty idList gives empty appoIDs, so the
                        // method returns an empty list, not null.
                        var appoIDs = ctx.Appointment.Where(ro => ro.Appo_Deleted == null && idList.Contains(ro.Appo_PatientID))
                            .Select(ro => ro.Appo_ID).ToList();
                        // Keeps only pedicure exams whose Exsp_AppointmentID is among the resolved
                        // appointments; exams on deleted appointments or of unlisted patients are
                        // left out.
                        pediToExport = ctx.EX_Pedicurie.Where(ro => appoIDs.Contains(ro.Exsp_AppointmentID)).ToList();    
                    }
                    

                    // Runs in memory on the materialized list and copies field by field. A column
                    // added to EX_Pedicurie or MSEEx_Pedicurie must be added here too, or the
                    // export object keeps that property's default value.
                    return pediToExport.Select(ro => new MSEEx_Pedicurie()
                    {
                        Botriomycome_Comment = ro.Botriomycome_Comment,
                        Exsp_AppointmentID = ro.Exsp_AppointmentID,
                        Core_Comment = ro.Core_Comment,
                        Durillon_Comment = ro.Durillon_Comment,
                        Exsp_Botriomycome = ro.Exsp_Botriomycome,
                        UpdatedBy = ro.UpdatedBy,
                        UpdatedDate = ro.UpdatedDate,
                        ValidatedBy = ro.ValidatedBy,
                        ValidationDate = ro.ValidationDate,
                        Exsp_color = ro.Exsp_color,
                        Exsp_Cor = ro.Exsp_Cor,
                        Exsp_CreatedBy = ro.Exsp_CreatedBy,
                        Exsp_CreatedDate = ro.Exsp_CreatedDate,
                        Exsp_Durillon = ro.Exsp_Durillon,
                        Exsp_ID = ro.Exsp_ID,
                        Exsp_Notes = ro.Exsp_Notes,
                        Exsp_Podosat6ID = ro.Exsp_Podosat6ID,
                        Ex_Title = ro.Ex_Title,
                        Infection_Comment = ro.Infection_Comment,
                        Inflamation_Comment = ro.Inflamation_Comment,
                        Keratose_Comment = ro.Keratose_Comment,
                        Mycose_Comment = ro.Mycose_Comment,
                        OeilPerdrix_Comment = ro.OeilPerdrix_Comment,
                        OngleIncarne_Comment = ro.OngleIncarne_Comment,
                        Papillome_Comment = ro.Papillome_Comment,
                        Verrue_Comment = ro.Verrue_Comment
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logs under this method's name; the exception is swallowed here, so callers only
                // see the null below.
                LogManager.ParseError(ex, "GetPedicurieExamToExport", false);
                // Callers must treat null as failure, distinct from an empty list meaning no
                // matching rows.
                return null;
            }
        }
        
        /// <summary>
        /// Permet de récupérer la liste des données de sous-examens de pédicurie à exporter
        /// </summary>
        /// <param name="idList">Liste des examens à exporter</param>
        /// <returns>Liste des données de sous-examens de pédicurie à exporter</returns>
        public static List<MSEEx_SubPedicurie> GetSubPedicurieExamToExport(List<string> idList)
        {
            // Same error contract as the other methods: any failure is logged and null is
            // returned.
            try
            {
                // One short-lived context per call, disposed once the filtered rows are in memory.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Filters directly on Exsp_ExamID against idList, with no "AllPatients" marker
                    // and no appointment lookup. Passing the marker here matches only a row whose
                    // exam ID equals that exact string. An empty list therefore returns an empty
                    // result.
                    var subPediExam = ctx.EX_SubPedicurie.Where(ro => idList.Contains(ro.Exsp_ExamID)).ToList();

                    // Copies the per-point data of each sub-exam (image name, index, size and X/Y
                    // values) together with its parent exam ID, so the importer can reattach it.
                    return subPediExam.Select(ro => new MSEEx_SubPedicurie()
                    {
                        Exsp_ExamID = ro.Exsp_ExamID,
                        Exsp_ID = ro.Exsp_ID,
                        Exsp_ImageName = ro.Exsp_ImageName,
                        Exsp_Index = ro.Exsp_Index,
                        Exsp_Size = ro.Exsp_Size,
                        Exsp_XValue = ro.Exsp_XValue,
                        Exsp_YValue = ro.Exsp_YValue
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name before returning null.
                LogManager.ParseError(ex, "GetSubPedicurieExamToExport", false);
                // Null means the query failed, not that the exams had no sub-exams.
                return null;
            }
        }

        /// <summary>
        /// Permet de récupérer la liste des données d'examens de ligne du plomb à exporter
        /// </summary>
        /// <param name="idList">Liste des patients à exporter</param>
        /// <returns>Liste des données d'examens de ligne du plomb à exporter</returns>
        public static List<MSEEx_PlumbLine> GetPlumblineExamToExport(List<string> idList)
        {
            // Any exception, including one from a null idList, ends in the catch below.
            try
            {
                // The context is disposed at the end of the block, so both branches below
                // materialize with ToList.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Assigned by one of the two branches and then projected after the context
                    // work is done.
                    List<EX_PlumbLine> plumblineToExport;
                    // Same marker rule as the pedicure export: the whole EX_PlumbLine table,
                    // including rows on deleted appointments.
                    if (idList.Any(ro => ro == "AllPatients"))
                        plumblineToExport = ctx.EX_PlumbLine.ToList();
                    else
                    {
                        // Resolves listed patients to their non-deleted appointment IDs in a first
                        // round trip.
                        var appoIDs = ctx.Appointment.Where(ro => ro.Appo_Deleted == null && idList.Contains(ro.Appo_PatientID))
                            .Select(ro => ro.Appo_ID).ToList();
                        // Plumb-line rows are matched through Expl_AppointmentID against the
                        // resolved IDs.
                        plumblineToExport = ctx.EX_PlumbLine.Where(ro => appoIDs.Contains(ro.Expl_AppointmentID)).ToList();
                    }

                    // The projection copies a 5×3 grid of Norm cells (l1m1 through l5m3), each
                    // with its own comment, so 30 grid properties plus the remaining fields. A
                    // missed pair here silently exports a default value.
                    return plumblineToExport.Select(ro => new MSEEx_PlumbLine()
                    {
                        Expl_AppointmentID = ro.Expl_AppointmentID,
                        Expl_Bassin = ro.Expl_Bassin,
                        Expl_Bassin_Comment = ro.Expl_Bassin_Comment,
                        Expl_Ceinturepelvienne = ro.Expl_Ceinturepelvienne,
                        Expl_Ceinturepelvienne_Comment = ro.Expl_Ceinturepelvienne_Comment,
                        Expl_Ceinturescapulaire = ro.Expl_Ceinturescapulaire,
                        Expl_Ceinturescapulaire_Comment = ro.Expl_Ceinturescapulaire_Comment,
                        Expl_CreatedBy = ro.Expl_CreatedBy,
                        Expl_CreatedDate = ro.Expl_CreatedDate,
                        Expl_Flexum = ro.Expl_Flexum,
                        Expl_Flexum_Comment = ro.Expl_Flexum_Comment,
                        Expl_ID = ro.Expl_ID,
                        Expl_Norm_l1m1 = ro.Expl_Norm_l1m1,
                        Expl_Norm_l1m1_Comment = ro.Expl_Norm_l1m1_Comment,
                        Expl_Norm_l1m2 = ro.Expl_Norm_l1m2,
                        Expl_Norm_l1m2_Comment = ro.Expl_Norm_l1m2_Comment,
                        Expl_Norm_l1m3 = ro.Expl_Norm_l1m3,
                        Expl_Norm_l1m3_Comment = ro.Expl_Norm_l1m3_Comment,
                        Expl_Norm_l2m1 = ro.Expl_Norm_l2m1,
                        Expl_Norm_l2m1_Comment = ro.Expl_Norm_l2m1_Comment,
                        Expl_Norm_l2m2 = ro.Expl_Norm_l2m2,
                        Expl_Norm_l2m2_Comment = ro.Expl_Norm_l2m2_Comment,
                        Expl_Norm_l2m3 = ro.Expl_Norm_l2m3,
                        Expl_Norm_l2m3_Comment = ro.Expl_Norm_l2m3_Comment,
                        Expl_Norm_l3m1 = ro.Expl_Norm_l3m1,
                        Expl_Norm_l3m1_Comment = ro.Expl_Norm_l3m1_Comment,
                        Expl_Norm_l3m2 = ro.Expl_Norm_l3m2,
                        Expl_Norm_l3m2_Comment = ro.Expl_Norm_l3m2_Comment,
                        Expl_Norm_l3m3 = ro.Expl_Norm_l3m3,
                        Expl_Norm_l3m3_Comment = ro.Expl_Norm_l3m3_Comment,
                        Expl_Norm_l4m1 = ro.Expl_Norm_l4m1,
                        Expl_Norm_l4m1_Comment = ro.Expl_Norm_l4m1_Comment,
                        Expl_Norm_l4m2 = ro.Expl_Norm_l4m2,
                        Expl_Norm_l4m2_Comment = ro.Expl_Norm_l4m2_Comment,
                        Expl_Norm_l4m3 = ro.Expl_Norm_l4m3,
                        Expl_Norm_l4m3_Comment = ro.Expl_Norm_l4m3_Comment,
                        Expl_Norm_l5m1 = ro.Expl_Norm_l5m1,
                        Expl_Norm_l5m1_Comment = ro.Expl_Norm_l5m1_Comment,
                        Expl_Norm_l5m2 = ro.Expl_Norm_l5m2,
                        Expl_Norm_l5m2_Comment = ro.Expl_Norm_l5m2_Comment,
                        Expl_Norm_l5m3 = ro.Expl_Norm_l5m3,
                        Expl_Norm_l5m3_Comment = ro.Expl_Norm_l5m3_Comment,
                        Expl_Podosat6ID = ro.Expl_Podosat6ID,
                        Expl_Recurvatum = ro.Expl_Recurvatum,
                        Expl_Recurvatum_Comment = ro.Expl_Recurvatum_Comment,
                        Expl_Remarques = ro.Expl_Remarques,
                        Expl_Scapulum = ro.Expl_Scapulum,
                        Expl_Scapulum_Comment = ro.Expl_Scapulum_Comment,
                        Expl_UpdatedBy = ro.Expl_UpdatedBy,
                        Expl_UpdatedDate = ro.Expl_UpdatedDate,
                        Expl_ValidatedBy = ro.Expl_ValidatedBy,
                        Expl_ValidatedDate = ro.Expl_ValidatedDate,
                        Ex_Title = ro.Ex_Title,
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name; the exception does not reach the caller.
                LogManager.ParseError(ex, "GetPlumblineExamToExport", false);
                // Null result signals failure to the export caller.
                return null;
            }
        }

        /// <summary>
        /// Permet de récupérer la liste des données d'examens de chaussure à exporter
        /// </summary>
        /// <param name="idList">Liste des patients à exporter</param>
        /// <returns>Liste des données d'examens de chaussures à exporter</returns>
        public static List<MSEEx_Shoe> GetShoeExamToExport(List<string> idList)
        {
            // A null or failing idList is caught and reported as a null result.
            try
            {
                // Short-lived context; everything is read into memory before disposal.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Filled by the marker branch or by the appointment-filtered branch.
                    List<EX_Shoe> shoeToExport;
                    // The marker takes every shoe exam with no deleted-appointment check, unlike
                    // the else branch.
                    if (idList.Any(ro => ro == "AllPatients"))
                        shoeToExport = ctx.EX_Shoe.ToList();
                    else
                    {
                        // First query: IDs of non-deleted appointments of the listed patients.
                        var appoIDs = ctx.Appointment.Where(ro => ro.Appo_Deleted == null && idList.Contains(ro.Appo_PatientID))
                            .Select(ro => ro.Appo_ID).ToList();
                        // Second query: shoe exams whose Exsh_AppointmentID is in that list.
                        shoeToExport = ctx.EX_Shoe.Where(ro => appoIDs.Contains(ro.Exsh_AppointmentID)).ToList();
                    }

                    // Brand and Model are copied as stored on the exam. The brand and model tables
                    // themselves are exported by the next two methods, so both are needed for the
                    // exam values to resolve on import.
                    return shoeToExport.Select(ro => new MSEEx_Shoe()
                    {
                        Brand = ro.Brand,
                        Exsh_AppointmentID = ro.Exsh_AppointmentID,
                        Ex_Title = ro.Ex_Title,
                        Exsh_CExtern = ro.Exsh_CExtern,
                        Exsh_CExtern_Comment = ro.Exsh_CExtern_Comment,
                        Exsh_CIntern = ro.Exsh_CIntern,
                        Exsh_CIntern_Comment = ro.Exsh_CIntern_Comment,
                        Exsh_CreatedBy = ro.Exsh_CreatedBy,
                        Exsh_CreatedDate = ro.Exsh_CreatedDate,
                        Exsh_Empeigne = ro.Exsh_Empeigne,
                        Exsh_Empeigne_Comment = ro.Exsh_Empeigne_Comment,
                        Exsh_Externe = ro.Exsh_Externe,
                        Exsh_ExterneBas = ro.Exsh_ExterneBas,
                        Exsh_ExterneBas_Comment = ro.Exsh_ExterneBas_Comment,
                        Exsh_Externe_Comment = ro.Exsh_Externe_Comment,
                        Exsh_ID = ro.Exsh_ID,
                        Exsh_Interne = ro.Exsh_Interne,
                        Exsh_InterneBas = ro.Exsh_InterneBas,
                        Exsh_InterneBas_Comment = ro.Exsh_InterneBas_Comment,
                        Exsh_Interne_Comment = ro.Exsh_Interne_Comment,
                        Exsh_Medial = ro.Exsh_Medial,
                        Exsh_MedialBas = ro.Exsh_MedialBas,
                        Exsh_MedialBas_Comment = ro.Exsh_MedialBas_Comment,
                        Exsh_Medial_Comment = ro.Exsh_Medial_Comment,
                        Exsh_Notes = ro.Exsh_Notes,
                        Exsh_Podosat6ID = ro.Exsh_Podosat6ID,
                        Exsh_Pronation = ro.Exsh_Pronation,
                        Exsh_Pronation_Comment = ro.Exsh_Pronation_Comment,
                        Exsh_Supination = ro.Exsh_Supination,
                        Exsh_Supination_Comment = ro.Exsh_Supination_Comment,
                        Exsh_UpdatedBy = ro.Exsh_UpdatedBy,
                        Exsh_UpdatedDate = ro.Exsh_UpdatedDate,
                        InsoleType = ro.InsoleType,
                        Model = ro.Model,
                        ShoeType = ro.ShoeType,
                        ValidatedBy = ro.ValidatedBy,
                        ValidationDate = ro.ValidationDate
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name.
                LogManager.ParseError(ex, "GetShoeExamToExport", false);
                // Null here tells the caller the shoe exams could not be read.
                return null;
            }
        }

        /// <summary>
        /// Permet de récupérer la liste des marques à exporter
        /// </summary>
        /// <returns>Liste des marques à exporter</returns>
        public static List<MSEEx_ShoeBrands> GetShoeBrandsToExport()
        {
            // Takes no parameters, so failures come only from the database or the mapping.
            try
            {
                // The Select below is composed on the query itself, so ToList must run before this
                // context is disposed.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // No filter is applied: rows with Brand_Deleted set are exported too, with the
                    // flag copied so the importer can tell them apart.
                    return ctx.Ex_ShoeBrands.Select(ro => new MSEEx_ShoeBrands()
                    {
                        Brand_Deleted = ro.Brand_Deleted,
                        Brand_ID = ro.Brand_ID,
                        Brand_Name = ro.Brand_Name
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name.
                LogManager.ParseError(ex, "GetShoeBrandsToExport", false);
                // Null means the brand list could not be read; an empty table gives an empty list.
                return null;
            }
        }

        /// <summary>
        /// Permet de récupérer la liste des modèles à exporter
        /// </summary>
        /// <returns>Liste des modèles à exporter</returns>
        public static List<MSEEx_ShoeModels> GetShoeModelsToExport()
        {
            // Failures are logged and returned as null, as in the other methods.
            try
            {
                // One context per call, disposed after the projected list is built.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Exports every model, including deleted ones. Model_BrandID keeps each
                    // model's link to a brand from the brand export.
                    return ctx.Ex_ShoeModels.Select(ro => new MSEEx_ShoeModels()
                    {
                        Model_BrandID = ro.Model_BrandID,
                        Model_Deleted = ro.Model_Deleted,
                        Model_ID = ro.Model_ID,
                        Model_Name = ro.Model_Name
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name.
                LogManager.ParseError(ex, "GetShoeModelsToExport", false);
                // Null marks the failure; callers should not confuse it with an empty model table.
                return null;
            }
        }

        /// <summary>
        /// Permet de récupérer la liste des données d'examens podoscopiques à exporter
        /// </summary>
        /// <param name="idList">Liste des patients à exporter</param>
        /// <returns>Liste des données d'examens podoscopiques à exporter</returns>
        public static List<MSEEx_Podoscopique> GetPodoscopiqueExamToExport(List<string> idList)
        {
            // A null idList throws inside this try and ends as a logged null result.
            try
            {
                // Both branches must finish their ToList calls before the context is disposed.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Holds the selected podoscopic rows until the in-memory copy below.
                    List<EXPodoscopic> podoscopiqueToExport;
                    // With the marker present, the whole EXPodoscopic table is taken and the other
                    // IDs are ignored.
                    if (idList.Any(ro => ro == "AllPatients"))
                        podoscopiqueToExport = ctx.EXPodoscopic.ToList();
                    else
                    {
                        // Resolves patients to non-deleted appointment IDs, so exams on deleted
                        // appointments are excluded in this branch only.
                        var appoIDs = ctx.Appointment.Where(ro => ro.Appo_Deleted == null && idList.Contains(ro.Appo_PatientID))
                            .Select(ro => ro.Appo_ID).ToList();
                        // Podoscopic rows are matched on Expo_AppointmentID.
                        podoscopiqueToExport =
                            ctx.EXPodoscopic.Where(ro => appoIDs.Contains(ro.Expo_AppointmentID)).ToList();
                    }
                    

                    // Field-by-field copy of every value and its paired _Comment; adding a
                    // podoscopic field means adding both here.
                    return podoscopiqueToExport.Select(ro => new MSEEx_Podoscopique()
                    {
                        Ex_Title = ro.Ex_Title,
                        Expo_AppointmentID = ro.Expo_AppointmentID,
                        Expo_Adaptatif = ro.Expo_Adaptatif,
                        Expo_Adaptatif_Comment = ro.Expo_Adaptatif_Comment,
                        Expo_Causatif = ro.Expo_Causatif,
                        Expo_Causatif_Comment = ro.Expo_Causatif_Comment,
                        Expo_CreatedBy = ro.Expo_CreatedBy,
                        Expo_CreatedDate = ro.Expo_CreatedDate,
                        Expo_Hallux = ro.Expo_Hallux,
                        Expo_Hallux_Comment = ro.Expo_Hallux_Comment,
                        Expo_I13 = ro.Expo_I13,
                        Expo_I13_Comment = ro.Expo_I13_Comment,
                        Expo_I14 = ro.Expo_I14,
                        Expo_I14_Comment = ro.Expo_I14_Comment,
                        Expo_I23 = ro.Expo_I23,
                        Expo_I23_Comment = ro.Expo_I23_Comment,
                        Expo_I33 = ro.Expo_I33,
                        Expo_I33_Comment = ro.Expo_I33_Comment,
                        Expo_ID = ro.Expo_ID,
                        Expo_Iposture = ro.Expo_Iposture,
                        Expo_Iposture_Comment = ro.Expo_Iposture_Comment,
                        Expo_Mixte = ro.Expo_Mixte,
                        Expo_Mixte_Comment = ro.Expo_Mixte_Comment,
                        Expo_N1 = ro.Expo_N1,
                        Expo_N1_Comment = ro.Expo_N1_Comment,
                        Expo_N2 = ro.Expo_N2,
                        Expo_N2_Comment = ro.Expo_N2_Comment,
                        Expo_N3 = ro.Expo_N3,
                        Expo_N3_Comment = ro.Expo_N3_Comment,
                        Expo_N4 = ro.Expo_N4,
                        Expo_N4_Comment = ro.Expo_N4_Comment,
                        Expo_N5 = ro.Expo_N5,
                        Expo_N5_Comment = ro.Expo_N5_Comment,
                        Expo_Podosat6ID = ro.Expo_Podosat6ID,
                        Expo_Rda = ro.Expo_Rda,
                        Expo_Rda_Comment = ro.Expo_Rda_Comment,
                        Expo_Remarques = ro.Expo_Remarques,
                        Expo_Talonanterieur = ro.Expo_Talonanterieur,
                        Expo_Talonanterieur_Comment = ro.Expo_Talonanterieur_Comment,
                        Expo_TalonPosterieur = ro.Expo_TalonPosterieur,
                        Expo_TalonPosterieur_Comment = ro.Expo_TalonPosterieur_Comment,
                        Expo_UpdatedBy = ro.Expo_UpdatedBy,
                        Expo_UpdatedDate = ro.Expo_UpdatedDate,
                        ValidatedBy = ro.ValidatedBy,
                        ValidationDate = ro.ValidationDate
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name.
                LogManager.ParseError(ex, "GetPodoscopiqueExamToExport", false);
                // Null means the podoscopic data could not be read.
                return null;
            }
        }

        /// <summary>
        /// Permet de récupérer la liste des titres d'entêtes liées à l'interrogatoire à exporter
        /// </summary>
        /// <returns>Liste des titres d'entêtes liées à l'interrogatoire à exporter</returns>
        public static List<MSEInterrogatoryHeader> GetInterrogatoryHeadersToExport()
        {
            // Parameterless reference export; only database errors lead to the null result.
            try
            {
                // The projection runs in the database query, so it stays inside this using block.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // No ordering is applied; Inhe_Order is copied so the receiver can restore the
                    // display order.
                    return ctx.InterrogatoryHeader.Select(ro => new MSEInterrogatoryHeader()
                    {
                        Inhe_Code = ro.Inhe_Code,
                        Inhe_ID = ro.Inhe_ID,
                        Inhe_Order = ro.Inhe_Order,
                        Inhe_Text = ro.Inhe_Text
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name.
                LogManager.ParseError(ex, "GetInterrogatoryHeadersToExport", false);
                // Null marks failure rather than an empty header table.
                return null;
            }
        }

        /// <summary>
        /// Permet de récupérer la liste des titres d'enfants liées à l'interrogatoire à exporter
        /// </summary>
        /// <returns>Liste des titres d'enfants liées à l'interrogatoire à exporter</returns>
        public static List<MSEInterrogatoryChild> GetInterrogatoryChildrenToExport()
        {
            // Same error handling: logged and null on any exception.
            try
            {
                // Short-lived context, disposed after ToList.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Inch_HeaderID ties each child to a header from the previous export, and
                    // Inch_Order carries its position under that header.
                    return ctx.InterrogatoryChild.Select(ro => new MSEInterrogatoryChild()
                    {
                        Inch_HeaderID = ro.Inch_HeaderID,
                        Inch_ID = ro.Inch_ID,
                        Inch_Label = ro.Inch_Label,
                        Inch_Order = ro.Inch_Order
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name.
                LogManager.ParseError(ex, "GetInterrogatoryChildrenToExport", false);
                // Null result for a failed read.
                return null;
            }
        }
        
        /// <summary>
        /// Permet de récupérer la liste des interrogatoires à exporter
        /// </summary>
        /// <param name="idList">Liste des patients à exporter</param>
        /// <returns>Liste des interrogatoires à exporter</returns>
        public static List<MSEInterrogatory> GetInterrogatoriesToExport(List<string> idList)
        {
            // A null idList is caught here and gives a null result.
            try
            {
                // Both branches materialize their rows before the context is disposed.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Assigned by either the marker branch or the appointment-filtered branch.
                    List<Interrogatory> interrogatoriesToExport;
                    // The marker exports every interrogatory, including those on deleted
                    // appointments.
                    if (idList.Any(ro => ro == "AllPatients"))
                        interrogatoriesToExport = ctx.Interrogatory.ToList();
                    else
                    {
                        // Appointment IDs of the listed patients, skipping appointments with
                        // Appo_Deleted set.
                        var appoIDs = ctx.Appointment.Where(ro => ro.Appo_Deleted == null && idList.Contains(ro.Appo_PatientID))
                            .Select(ro => ro.Appo_ID).ToList();
                        // Interrogatory rows are matched on Inter_AppointmentID.
                        interrogatoriesToExport =
                            ctx.Interrogatory.Where(ro => appoIDs.Contains(ro.Inter_AppointmentID)).ToList();
                    }

                    // Inter_HeaderID links each answer to an exported header, so headers should be
                    // exported alongside.
                    return interrogatoriesToExport.Select(ro => new MSEInterrogatory()
                    {
                        Inter_AppointmentID = ro.Inter_AppointmentID,
                        Inter_Comment = ro.Inter_Comment,
                        Inter_HeaderID = ro.Inter_HeaderID,
                        Inter_ID = ro.Inter_ID
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name.
                LogManager.ParseError(ex, "GetInterrogatoriesToExport", false);
                // Null signals the interrogatories could not be read.
                return null;
            }
        }
        
        /// <summary>
        /// Permet de récupérer la liste des pathologies à exporter
        /// </summary>
        /// <returns>Liste des pathologies à exporter</returns>
        public static List<MSEPathologie> GetPathologiesToExport()
        {
            // Parameterless; null is returned only when the query throws.
            try
            {
                // The projection is part of the query, so it must complete before disposal.
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Every pathology is exported, including deleted ones, with Path_R, Path_G and
                    // Path_B copied as-is.
                    return ctx.Pathology.Select(ro => new MSEPathologie()
                    {
                        Path_B = ro.Path_B,
                        Path_Deleted = ro.Path_Deleted,
                        Path_G = ro.Path_G,
                        Path_ID = ro.Path_ID,
                        Path_Name = ro.Path_Name,
                        Path_R = ro.Path_R
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under this method's name.
                LogManager.ParseError(ex, "GetPathologiesToExport", false);
                // Null tells the caller the pathology list is unavailable.
                return null;
            }
        }
    }
}
