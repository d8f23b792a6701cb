/*
 * Reads patient records and related clinical data from the Podosat7Entities database and copies
 * them field by field into the MultiSiteExport transfer types. Every method opens its own
 * short-lived context with MyConnectionString, runs its query, materializes the result with ToList
 * inside the using block, and returns the copied list. Methods taking an idList share one
 * selection rule: if any entry equals "AllPatients", every row is exported; otherwise rows are
 * matched by patient ID, either directly or through that patient's appointments. Failures never
 * propagate: each method logs through LogManager.ParseError under its own name and returns null,
 * so callers must tell null (failed) apart from an empty list (nothing matched).
 */
using PodosatLogManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        /// <summary>
        /// Returns the selected patients as MSEPatient copies, or null on any failure. An empty
        /// idList yields an empty list, and a null idList makes Any throw, which the catch turns
        /// into a null return. Deleted patients are not filtered out on either path; their flag is
        /// carried across in Pati_Deleted.
        /// </summary>
        public static List<MultiSiteExport.MSEPatient> GetPatientsToExport(List<string> idList)
        {
            try
            {
                // Filled by one of the two branches below and projected afterwards, so the copy
                // step is shared by both selection paths.
                List<Patient> patList;
                using (Podosat7Entities ent = new Podosat7Entities(MyConnectionString))
                {
                    // The sentinel overrides everything else in the list: for example {"P1",
                    // "AllPatients"} exports every patient, not just P1 plus all.
                    if(idList.Any(ro=>ro == "AllPatients")==true)
                    { 
                        patList = ent.Patient.ToList();
                    }
                    else
                    {
                        // Contains over the in-memory list restricts the query to the listed IDs.
                        // Duplicate IDs change nothing, and IDs with no matching patient are
                        // simply skipped.
                        patList = ent.Patient.Where(ro => idList.Contains(ro.Pati_ID)).ToList();
                    }

                    // The projection runs in memory over the already loaded entities, which lets
                    // the null-coalescing on Pati_Deleted turn a missing flag into false. Every
                    // other field is copied unchanged, nulls included.
                    var mainList = patList.Select(
                        ro => new MultiSiteExport.MSEPatient
                        {
                            Pati_Address = ro.Pati_Address,
                            Pati_AgencyID = ro.Pati_AgencyID,
                            Pati_Alimentation = ro.Pati_Alimentation,
                            Pati_AnamnesisMemo = ro.Pati_AnamnesisMemo,
                            Pati_BirthDate = ro.Pati_BirthDate,
                            Pati_BirthName = ro.Pati_BirthName,
                            Pati_BirthPlace = ro.Pati_BirthPlace,
                            Pati_CarteVitaleID = ro.Pati_CarteVitaleID,
                            Pati_CityID = ro.Pati_CityID,
                            Pati_Contrindications = ro.Pati_Contrindications,
                            Pati_CountryCode = ro.Pati_CountryCode,
                            Pati_CreatedBy = ro.Pati_CreatedBy,
                            Pati_CreatedDate = ro.Pati_CreatedDate,
                            Pati_FamilialCadre = ro.Pati_FamilialCadre,
                            Pati_FirstName = ro.Pati_FirstName,
                            Pati_Deleted = ro.Pati_Deleted ?? false,
                            Pati_FirstNameIfDiff = ro.Pati_FirstNameIfDiff,
                            Pati_FootSize = ro.Pati_FootSize,
                            Pati_FreeStepID = ro.Pati_FreeStepID,
                            Pati_FullName = ro.Pati_FullName,
                            Pati_Gender = ro.Pati_Gender,
                            Pati_HeadQuarterID = ro.Pati_HeadQuarterID,
                            Pati_Height = ro.Pati_Height,
                            Pati_Hobbies = ro.Pati_Hobbies,
                            Pati_ID = ro.Pati_ID,
                            Pati_IMC = ro.Pati_IMC,
                            Pati_LastName = ro.Pati_LastName,
                            Pati_LastNameIfDiff = ro.Pati_LastNameIfDiff,
                            Pati_LifeLine = ro.Pati_LifeLine,
                            Pati_MailAddress = ro.Pati_MailAddress,
                            Pati_Memo = ro.Pati_Memo,
                            Pati_MobileNumber = ro.Pati_MobileNumber,
                            Pati_OfficeNumber = ro.Pati_OfficeNumber,
                            Pati_PhoneNumber = ro.Pati_PhoneNumber,
                            Pati_PhysicalActivitys = ro.Pati_PhysicalActivitys,
                            Pati_Podosat6ID = ro.Pati_Podosat6ID,
                            Pati_PostCode = ro.Pati_PostCode,
                            Pati_PracticionerID = ro.Pati_PracticionerID,
                            Pati_Precautions = ro.Pati_Precautions,
                            Pati_Profession = ro.Pati_Profession,
                            Pati_ProfessionelCadre = ro.Pati_ProfessionelCadre,
                            Pati_Reason = ro.Pati_Reason,
                            Pati_RedFlags = ro.Pati_RedFlags,
                            Pati_Remark = ro.Pati_Remark,
                            Pati_RemindNote = ro.Pati_RemindNote,
                            Pati_SecurityNumber = ro.Pati_SecurityNumber,
                            Pati_SentToFreeStep = ro.Pati_SentToFreeStep,
                            Pati_SentToSigmaRS = ro.Pati_SentToSigmaRS,
                            Pati_SigmaID = ro.Pati_SigmaID,
                            Pati_Sleeping = ro.Pati_Sleeping,
                            Pati_Sport1 = ro.Pati_Sport1,
                            Pati_Sport2 = ro.Pati_Sport2,
                            Pati_Status = ro.Pati_Status,
                            Pati_Synchronised = ro.Pati_Synchronised,
                            Pati_Title = ro.Pati_Title,
                            Pati_UpdatedBy = ro.Pati_UpdatedBy,
                            Pati_UpdatedDate = ro.Pati_UpdatedDate,
                            Pati_UsedName = ro.Pati_UsedName,
                            Pati_ValidatedBy = ro.Pati_ValidatedBy,
                            Pati_ValidationDate = ro.Pati_ValidationDate,
                            Pati_Various1 = ro.Pati_Various1,
                            Pati_Various2 = ro.Pati_Various2,
                            Pati_Various3 = ro.Pati_Various3,
                            Pati_Various4 = ro.Pati_Various4,
                            Pati_Weight = ro.Pati_Weight

                        }).ToList();
                    // The list is fully built before the context is disposed at the end of the
                    // using block, so callers never enumerate against a closed context.
                    return mainList;
                }
            }
            catch (Exception er)
            {
                // Any exception from opening the context, querying or copying ends here and the
                // method reports failure as null instead of a partial list.
                LogManager.ParseError(er, "GetPatientsToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Exports every custom caption, with no filter; rows marked by Capt_Deleted are included
        /// and the flag is copied so the receiver can act on it. Returns null on failure.
        /// </summary>
        public static List<MultiSiteExport.MSECustomCaption> GetCustomCaptionsToExport()
        {
            try
            {
                using (Podosat7Entities ent = new Podosat7Entities(MyConnectionString))
                {
                    // Unlike the patient and appointment exports, the projection is applied to the
                    // query itself before ToList, so the copies are built straight from the query
                    // results without first loading full entities. ToList must stay inside the
                    // using block so the query runs before the context is disposed.
                    return ent.CustomCaption.Select(ro => new MultiSiteExport.MSECustomCaption { 
                        Capt_CH = ro.Capt_CH,
                        Capt_CS = ro.Capt_CS,
                        Capt_DE = ro.Capt_DE,
                        Capt_Deleted = ro.Capt_Deleted,
                        Capt_EN = ro.Capt_EN,
                        Capt_ES = ro.Capt_ES,
                        Capt_Family = ro.Capt_Family,
                        Capt_FR = ro.Capt_FR,
                        Capt_ID = ro.Capt_ID,
                        Capt_IT = ro.Capt_IT,
                        Capt_JA = ro.Capt_JA,
                        Capt_NL = ro.Capt_NL,
                        Capt_Order = ro.Capt_Order,
                        Capt_PL = ro.Capt_PL,
                        Capt_PT = ro.Capt_PT,
                        Capt_Tag = ro.Capt_Tag,
                        Capt_TR = ro.Capt_TR
                    }).ToList();
                }
            }
            catch (Exception er)
            {
                // Logged under its own method name so failures can be told apart from the other
                // export methods.
                LogManager.ParseError(er, "GetCustomCaptionsToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Returns the appointments of the selected patients as MSEAppointment copies, or null on
        /// failure. Appointments are matched on Appo_PatientID only, so unlike the exam exports
        /// below, appointments with Appo_Deleted set are still included here.
        /// </summary>
        public static List<MultiSiteExport.MSEAppointment> GetAppointmentsToExport(List<string> idList)
        {
            try
            {
                List<Appointment> appoList;
                using (Podosat7Entities ent = new Podosat7Entities(MyConnectionString))
                {
                    // Same sentinel rule as the patient export: one "AllPatients" entry exports
                    // every appointment regardless of the other entries.
                    if (idList.Any(ro => ro == "AllPatients") == true)
                    {
                        appoList = ent.Appointment.ToList();
                    }
                    else
                    {
                        // An appointment is exported when its patient ID appears in idList; an
                        // empty list therefore yields no appointments rather than all of them.
                        appoList = ent.Appointment.Where(ro =>  idList.Contains(ro.Appo_PatientID)).ToList();
                    }

                    // Copied in memory from the loaded entities; each target field takes the value
                    // of the source field with the matching name, nulls included.
                    var mainList = appoList.Select(
                        ro => new MultiSiteExport.MSEAppointment
                        {
                            Appo_ActeDetailCreatedBy = ro.Appo_ActeDetailCreatedBy,
                            Appo_PatientID = ro.Appo_PatientID,
                            Appo_ActeDetailCreatedDate = ro.Appo_ActeDetailCreatedDate,
                            Appo_ActeDetailUpdatedBy = ro.Appo_ActeDetailUpdatedBy,
                            Appo_ActeDetailUpdatedDate = ro.Appo_ActeDetailUpdatedDate,
                            Appo_ActeDetailValidatedBy = ro.Appo_ActeDetailValidatedBy,
                            Appo_ActeDetailValidatedDate = ro.Appo_ActeDetailValidatedDate,
                            Appo_AgencyID = ro.Appo_AgencyID,
                            Appo_CreatedBy = ro.Appo_CreatedBy,
                            Appo_CreatedDate = ro.Appo_CreatedDate,
                            Appo_Duration = ro.Appo_Duration,
                            Appo_ID = ro.Appo_ID,
                            Appo_Order = ro.Appo_Order,
                            Appo_PracticionnerID = ro.Appo_PracticionnerID,
                            Appo_ProdocoledExamCreatedDate = ro.Appo_ProdocoledExamCreatedDate,
                            Appo_ProtocoledExamUpdatedDate = ro.Appo_ProtocoledExamUpdatedDate,
                            Appo_ProtocoledExamICreatedBy = ro.Appo_ProtocoledExamICreatedBy,
                            Appo_ProtocoledExamUpdatedBy = ro.Appo_ProtocoledExamUpdatedBy,
                            Appo_ProtocoledExamValidatedDate = ro.Appo_ProtocoledExamValidatedDate,
                            Appo_ProtocoloedExamValidatedBy = ro.Appo_ProtocoloedExamValidatedBy,
                            Appo_Room = ro.Appo_Room,
                            Appo_StartDate = ro.Appo_StartDate,
                            Appo_Status = ro.Appo_Status,
                            Appo_Subject = ro.Appo_Subject,
                            Appo_Synchronised = ro.Appo_Synchronised,
                            Appo_TypeID = ro.Appo_TypeID
                        }).ToList();
                    // Materialized before the context closes, so the caller gets a standalone
                    // list.
                    return mainList;
                }
            }
            catch (Exception er)
            {
                LogManager.ParseError(er, "GetAppointmentsToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Exports every appointment type without filtering; Apty_Deleted is copied rather than
        /// used to exclude rows. Returns null on failure.
        /// </summary>
        public static List<MultiSiteExport.MSEAppointmentType> GetAppointmentTypesToExport()
        {
            try
            {
                using (Podosat7Entities ent = new Podosat7Entities(MyConnectionString))
                {
                    // Projection is part of the query and ToList forces it to run while the
                    // context is still open.
                    return ent.AppointmentType.Select(ro => new MultiSiteExport.MSEAppointmentType
                    {
                        Apty_Deleted = ro.Apty_Deleted,
                        Apty_Duration = ro.Apty_Duration,
                        Apty_ID = ro.Apty_ID,
                        Apty_Label = ro.Apty_Label,
                        Apty_RoomCode = ro.Apty_RoomCode
                    }).ToList();
                }
            }
            catch (Exception er)
            {
                LogManager.ParseError(er, "GetAppointmentTypesToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Returns the protocoled examination results belonging to the selected patients, or null
        /// on failure. Results carry no patient ID, so the selection goes through the appointments
        /// table first.
        /// </summary>
        public static List<MultiSiteExport.MSEProtocoledExaminationResults> GetProtocoledExaminationsToExport(List<string> idList)
        {
            try
            {
                using (Podosat7Entities ent = new Podosat7Entities(MyConnectionString))
                {
                    List<ProtocoledExaminationResults> prerList;
                    // With the sentinel every result row is exported, including results tied to
                    // appointments whose Appo_Deleted is set, which the filtered path below leaves
                    // out.
                    if (idList.Any(ro => ro == "AllPatients") == true)
                    {
                        prerList = ent.ProtocoledExaminationResults.ToList();
                    }
                    else
                    {
                        // First query: collects the IDs of the listed patients' appointments,
                        // keeping only those whose Appo_Deleted is null; any non-null value
                        // excludes the appointment. Materializing the IDs into a list lets the
                        // second query use them with Contains.
                        var appoIDs = ent.Appointment
                            .Where(ro => ro.Appo_Deleted == null && idList.Contains(ro.Appo_PatientID))
                            .Select(ro => ro.Appo_ID)
                            .ToList();

                        // Second query: keeps results whose appointment ID is in the collected
                        // set. If no appointments matched, appoIDs is empty and no results are
                        // returned.
                        prerList = ent.ProtocoledExaminationResults
                            .Where(ro => appoIDs.Contains(ro.Prer_AppointmentID)).ToList();
                    }

                    // Each result row is copied field by field; the appointment, question, answer
                    // and child IDs pass through unchanged so the receiver can relink them.
                    var anamList = prerList.Select(ro => new MultiSiteExport.MSEProtocoledExaminationResults
                    {
                        Prer_AppointmentID = ro.Prer_AppointmentID,
                        Prer_AnswerID = ro.Prer_AnswerID,
                        Prer_ChildID = ro.Prer_ChildID,
                        Prer_CreatedBy = ro.Prer_CreatedBy,
                        Prer_CreatedDate = ro.Prer_CreatedDate,
                        Prer_ID = ro.Prer_ID,
                        Prer_QuestionID = ro.Prer_QuestionID,
                        Prer_Score = ro.Prer_Score,
                        Prer_UpdatedBy = ro.Prer_UpdatedBy,
                        Prer_UpdatedDate = ro.Prer_UpdatedDate
                    }).ToList();
                    // Built inside the using block, so the returned list does not depend on the
                    // disposed context.
                    return anamList;
                }
            }
            catch (Exception er)
            {
                // Logs and returns null for any failure in either of the two queries or in the
                // copy.
                LogManager.ParseError(er, "GetProtocoledExaminationsToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Returns the body examination rows belonging to the selected patients' appointments as
        /// MSEEx_Body copies, or null on failure. It follows the same two-step selection as the
        /// protocoled examination export.
        /// </summary>
        public static List<MultiSiteExport.MSEEx_Body> GetBodyExamToExport(List<string> idList)
        {
            try
            {
                using (Podosat7Entities ent = new Podosat7Entities(MyConnectionString))
                {
                    List<EX_Body> bodyList;
                    // The sentinel path exports all body examinations with no appointment check,
                    // so rows of appointments with Appo_Deleted set are included only here.
                    if (idList.Any(ro => ro == "AllPatients") == true)
                    {
                        bodyList = ent.EX_Body.ToList();
                    }
                    else
                    {
                        // Collects appointment IDs of the listed patients where Appo_Deleted is
                        // null; for example, a patient with three appointments, one of them marked
                        // deleted, contributes two IDs.
                        var appoIDs = ent.Appointment
                            .Where(ro => ro.Appo_Deleted == null && idList.Contains(ro.Appo_PatientID))
                            .Select(ro => ro.Appo_ID)
                            .ToList();

                        // Keeps body examination rows linked through Exbo_AppointmentID to one of
                        // those appointments; several rows for one appointment are all kept.
                        bodyList = ent.EX_Body
                            .Where(ro => appoIDs.Contains(ro.Exbo_AppointmentID)).ToList();
                    }

                    // Straight field-by-field copy, each value and its _Comment companion taken
                    // over as is; the trailing comma after the last initializer is allowed in C#.
                    var anamList = bodyList.Select(ro => new MultiSiteExport.MSEEx_Body
                    {
                        Exbo_AppointmentID = ro.Exbo_AppointmentID,
                        Exbo_Abducteurhallux = ro.Exbo_Abducteurhallux,
                        Exbo_Abducteurhallux_Comment = ro.Exbo_Abducteurhallux_Comment,
                        Exbo_Abductorv = ro.Exbo_Abductorv,
                        Exbo_Rhomboide = ro.Exbo_Rhomboide,
                        Exbo_Abductorv_Comment = ro.Exbo_Abductorv_Comment,
                        Exbo_Angulaire = ro.Exbo_Angulaire,
                        Exbo_Angulaire_Comment = ro.Exbo_Angulaire_Comment,
                        Exbo_Rhomboide_Comment = ro.Exbo_Rhomboide_Comment,
                        Exbo_Aponevrose = ro.Exbo_Aponevrose,
                        Exbo_Aponevrose_Comment = ro.Exbo_Aponevrose_Comment,
                        Exbo_BackExamValidatedBy = ro.Exbo_BackExamValidatedBy,
                        Exbo_BackExamValidatedDate = ro.Exbo_BackExamValidatedDate,
                        Exbo_Remarques_Back = ro.Exbo_Remarques_Back,
                        Exbo_Bassintranslation = ro.Exbo_Bassintranslation,
                        Exbo_Bassintranslation_Comment = ro.Exbo_Bassintranslation_Comment,
                        Exbo_Bicepsfemoral = ro.Exbo_Bicepsfemoral,
                        Exbo_Bicepsfemoral_Comment = ro.Exbo_Bicepsfemoral_Comment,
                        Exbo_CreatedBy = ro.Exbo_CreatedBy,
                        Exbo_CreatedDate = ro.Exbo_CreatedDate,
                        Exbo_curExam = ro.Exbo_curExam,
                        Exbo_Remarques_Front = ro.Exbo_Remarques_Front,
                        Exbo_Dentele = ro.Exbo_Dentele,
                        Exbo_Dentele_Comment = ro.Exbo_Dentele_Comment,
                        Exbo_Dorsal = ro.Exbo_Dorsal,
                        Exbo_Dorsal_Comment = ro.Exbo_Dorsal_Comment,
                        Exbo_Epineiliaq = ro.Exbo_Epineiliaq,
                        Exbo_Epineiliaq_Comment = ro.Exbo_Epineiliaq_Comment,
                        Exbo_Extensor = ro.Exbo_Extensor,
                        Exbo_Extensor_Comment = ro.Exbo_Extensor_Comment,
                        Exbo_Fibulaire = ro.Exbo_Fibulaire,
                        Exbo_Fibulaire_Comment = ro.Exbo_Fibulaire_Comment,
                        Exbo_Flechisseurorteil = ro.Exbo_Flechisseurorteil,
                        Exbo_Flechisseurorteil_Comment = ro.Exbo_Flechisseurorteil_Comment,
                        Exbo_FrontalExamValidatedBy = ro.Exbo_FrontalExamValidatedBy,
                        Exbo_FrontalExamValidationtDate = ro.Exbo_FrontalExamValidationtDate,
                        Exbo_Gastroclateral = ro.Exbo_Gastroclateral,
                        Exbo_Gastroclateral_Comment = ro.Exbo_Gastroclateral_Comment,
                        Exbo_Gastrocmedial = ro.Exbo_Gastrocmedial,
                        Exbo_Gastrocmedial_Comment = ro.Exbo_Gastrocmedial_Comment,
                        Exbo_Genuvalgum = ro.Exbo_Genuvalgum,
                        Exbo_Genuvalgum_Comment = ro.Exbo_Genuvalgum_Comment,
                        Exbo_Genuvarrum = ro.Exbo_Genuvarrum,
                        Exbo_Genuvarrum_Comment = ro.Exbo_Genuvarrum_Comment,
                        Exbo_Gluteal = ro.Exbo_Gluteal,
                        Exbo_Gluteal_Comment = ro.Exbo_Gluteal_Comment,
                        Exbo_Gmcadductors = ro.Exbo_Gmcadductors,
                        Exbo_Gmcadductors_Comment = ro.Exbo_Gmcadductors_Comment,
                        Exbo_Gouttier = ro.Exbo_Gouttier,
                        Exbo_Gouttier_Comment = ro.Exbo_Gouttier_Comment,
                        Exbo_Gracile = ro.Exbo_Gracile,
                        Exbo_Gracile_Comment = ro.Exbo_Gracile_Comment,
                        Exbo_Headheight = ro.Exbo_Headheight,
                        Exbo_Headheight_Comment = ro.Exbo_Headheight_Comment,
                        Exbo_Headincline = ro.Exbo_Headincline,
                        Exbo_Headincline_Comment = ro.Exbo_Headincline_Comment,
                        Exbo_ID = ro.Exbo_ID,
                        Exbo_IeType = ro.Exbo_IeType,
                        Exbo_Iliopsoa = ro.Exbo_Iliopsoa,
                        Exbo_Iliopsoa_Comment = ro.Exbo_Iliopsoa_Comment,
                        Exbo_Inequality = ro.Exbo_Inequality,
                        Exbo_Inequality_Comment = ro.Exbo_Inequality_Comment,
                        Exbo_Ligament = ro.Exbo_Ligament,
                        Exbo_Ligament_Comment = ro.Exbo_Ligament_Comment,
                        Exbo_Lombe = ro.Exbo_Lombe,
                        Exbo_Lombe_Comment = ro.Exbo_Lombe_Comment,
                        Exbo_Longflechisseur = ro.Exbo_Longflechisseur,
                        Exbo_Longflechisseur_Comment = ro.Exbo_Longflechisseur_Comment,
                        Exbo_Patte = ro.Exbo_Patte,
                        Exbo_Patte_Comment = ro.Exbo_Patte_Comment,
                        Exbo_Piriforme = ro.Exbo_Piriforme,
                        Exbo_Piriforme_Comment = ro.Exbo_Piriforme_Comment,
                        Exbo_Poplite = ro.Exbo_Poplite,
                        Exbo_Podosat6ID = ro.Exbo_Podosat6ID,
                        Exbo_Poplite_Comment = ro.Exbo_Poplite_Comment,
                        Exbo_Quadriceps = ro.Exbo_Quadriceps,
                        Exbo_Quadriceps_Comment = ro.Exbo_Quadriceps_Comment,
                        Exbo_Sartorius = ro.Exbo_Sartorius,
                        Exbo_Sartorius_Comment = ro.Exbo_Sartorius_Comment,
                        Exbo_Scalene = ro.Exbo_Scalene,
                        Exbo_Scalene_Comment = ro.Exbo_Scalene_Comment,
                        Exbo_Scolattitude = ro.Exbo_Scolattitude,
                        Exbo_Scolattitude_Comment = ro.Exbo_Scolattitude_Comment,
                        Exbo_Semitendieux = ro.Exbo_Semitendieux,
                        Exbo_Semitendieux_Comment = ro.Exbo_Semitendieux_Comment,
                        Exbo_Shouldertranslation = ro.Exbo_Shouldertranslation,
                        Exbo_Shouldertranslation_Comment = ro.Exbo_Shouldertranslation_Comment,
                        Exbo_Splenius = ro.Exbo_Splenius,
                        Exbo_Splenius_Comment = ro.Exbo_Splenius_Comment,
                        Exbo_Sterno = ro.Exbo_Sterno,
                        Exbo_Sterno_Comment = ro.Exbo_Sterno_Comment,
                        Exbo_Tendon = ro.Exbo_Tendon,
                        Exbo_Tendoncalceneen = ro.Exbo_Tendoncalceneen,
                        Exbo_Tendoncalceneen_Comment = ro.Exbo_Tendoncalceneen_Comment,
                        Exbo_Tendon_Comment = ro.Exbo_Tendon_Comment,
                        Exbo_Tenser = ro.Exbo_Tenser,
                        Exbo_Tenser_Comment = ro.Exbo_Tenser_Comment,
                        Exbo_Tenseurfl = ro.Exbo_Tenseurfl,
                        Exbo_Tenseurfl_Comment = ro.Exbo_Tenseurfl_Comment,
                        Exbo_Tibial = ro.Exbo_Tibial,
                        Exbo_Tibialposterieur = ro.Exbo_Tibialposterieur,
                        Exbo_Tibialposterieur_Comment = ro.Exbo_Tibialposterieur_Comment,
                        Exbo_Tibial_Comment = ro.Exbo_Tibial_Comment,
                        Exbo_Trapez = ro.Exbo_Trapez,
                        Exbo_Trapez_Comment = ro.Exbo_Trapez_Comment,
                        Exbo_txtIneqBack = ro.Exbo_txtIneqBack,
                        Exbo_txtIneqFront = ro.Exbo_txtIneqFront,
                        Exbo_UpdatedBy = ro.Exbo_UpdatedBy,
                        Exbo_UpdatedDate = ro.Exbo_UpdatedDate,
                        Exbo_Valgus = ro.Exbo_Valgus,
                        Exbo_Valgus_Comment = ro.Exbo_Valgus_Comment,
                        Exbo_Varus = ro.Exbo_Varus,
                        Exbo_Varus_Comment = ro.Exbo_Varus_Comment,
                        Ex_BackTitle = ro.Ex_BackTitle,
                        Ex_Title = ro.Ex_Title,
                    }).ToList();
                    // Returned only after ToList has built the full copy, while the context is
                    // still open.
                    return anamList;
                }
            }
            catch (Exception er)
            {
                // Failures from either query or the copy are logged under this method's name and
                // turned into a null return.
                LogManager.ParseError(er, "GetBodyExamToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Returns the gait examination rows belonging to the selected patients' appointments as
        /// MSEEx_Marche copies, or null on failure. Selection works as in the other examination
        /// exports.
        /// </summary>
        public static List<MultiSiteExport.MSEEx_Marche> GetMarcheExamToExport(List<string> idList)
        {
            try
            {
                using (Podosat7Entities ent = new Podosat7Entities(MyConnectionString))
                {
                    List<EX_Marche> marcheList;
                    // With the sentinel every gait examination row is exported, without checking
                    // the state of its appointment.
                    if (idList.Any(ro => ro == "AllPatients") == true)
                    {
                        marcheList = ent.EX_Marche.ToList();
                    }
                    else
                    {
                        // Appointment IDs of the listed patients, restricted to those with a null
                        // Appo_Deleted, are loaded first so the next query can match on them.
                        var appoIDs = ent.Appointment
                            .Where(ro => ro.Appo_Deleted == null && idList.Contains(ro.Appo_PatientID))
                            .Select(ro => ro.Appo_ID)
                            .ToList();

                        // Rows are matched through Exma_AppointmentID; no matching appointments
                        // means an empty result, not a null one.
                        marcheList = ent.EX_Marche
                            .Where(ro => appoIDs.Contains(ro.Exma_AppointmentID)).ToList();
                    }

                    // Copies every field under the same name, including the metadata fields that
                    // carry no Exma_ prefix, such as CreatedBy, ValidatedBy and ValidationDate.
                    var anamList = marcheList.Select(ro => new MultiSiteExport.MSEEx_Marche
                    {
                        Antalgique = ro.Antalgique,
                        Antalgique_Comment = ro.Antalgique_Comment,
                        Boiterie = ro.Boiterie,
                        Boiterie_Comment = ro.Boiterie_Comment,
                        CreatedBy = ro.CreatedBy,
                        CreatedDate = ro.CreatedDate,
                        Exma_AppointmentID = ro.Exma_AppointmentID,
                        Exma_ID = ro.Exma_ID,
                        Externe = ro.Externe,
                        Externe_Comment = ro.Externe_Comment,
                        Ex_Title = ro.Ex_Title,
                        Hyperpronation = ro.Hyperpronation,
                        Hyperpronation_Comment = ro.Hyperpronation_Comment,
                        Instabilite = ro.Instabilite,
                        Instabilite_Comment = ro.Instabilite_Comment,
                        Interne = ro.Interne,
                        Interne_Comment = ro.Interne_Comment,
                        Lateral = ro.Lateral,
                        Lateral_Comment = ro.Lateral_Comment,
                        Mediale = ro.Mediale,
                        Mediale_Comment = ro.Mediale_Comment,
                        Mediopied = ro.Mediopied,
                        Mediopied_Comment = ro.Mediopied_Comment,
                        Neutre = ro.Neutre,
                        Neutre_Comment = ro.Neutre_Comment,
                        Parallele = ro.Parallele,
                        Parallele_Comment = ro.Parallele_Comment,
                        Physiologique = ro.Physiologique,
                        Physiologiquedigit = ro.Physiologiquedigit,
                        Physiologiquedigit_Comment = ro.Physiologiquedigit_Comment,
                        Physiologique_Comment = ro.Physiologique_Comment,
                        Podosat6ID = ro.Podosat6ID,
                        Posterieure = ro.Posterieure,
                        Posterieure_Comment = ro.Posterieure_Comment,
                        Remarques = ro.Remarques,
                        Steppage = ro.Steppage,
                        Steppage_Comment = ro.Steppage_Comment,
                        Supination = ro.Supination,
                        Supination_Comment = ro.Supination_Comment,
                        UpdatedBy = ro.UpdatedBy,
                        UpdatedDate = ro.UpdatedDate,
                        ValidatedBy = ro.ValidatedBy,
                        ValidationDate = ro.ValidationDate,
                        Withcanne = ro.Withcanne,
                        Withcanne_Comment = ro.Withcanne_Comment
                    }).ToList();
                    return anamList;
                }
            }
            catch (Exception er)
            {
                // Same failure contract as the other exports: log under the method name and return
                // null so callers can detect the failure.
                LogManager.ParseError(er, "GetMarcheExamToExport", false);
                return null;
            }
        }
    }
}
