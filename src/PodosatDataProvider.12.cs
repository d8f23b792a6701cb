/*
 * Reads and writes workshop projects and their three child row sets (pieces, thermo pieces,
 * hollowing/filling), plus project templates and template records, through the Podosat7Entities
 * context. Each method opens its own context from MyConnectionString, does one query or unit of
 * work, and disposes it, so no change tracking is shared between calls and returned entities are
 * no longer tracked. Every method catches any exception and hands it to LogManager.ParseError,
 * then returns null, an empty list or nothing instead of throwing. SaveWorkshopProject and
 * CloneWorkshopProject keep a project and its child collections in step, one by syncing stored
 * rows against an incoming object graph and the other by copying rows under new GUIDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using P7DataCenter.Models;
using PodosatLogManager;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        /// <summary>
        /// Returns the first acquisition whose Acq_ID equals id, or null both when no row matches
        /// and when the query fails, so a null result does not tell the caller which case happened.
        /// </summary>
        public static WorkshopAcquisitions GetAcquisitionByID(string id)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    return ctx.WorkshopAcquisitions.Where(ro => ro.Acq_ID == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetAcquisitionByID", false);
                return null;
            }
        }

        /// <summary>
        /// Stamps a project as validated by userID, using the server's local time rather than UTC.
        /// </summary>
        public static void SaveWorkshopProjectValidation(string id, string userID)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // The project is loaded through the context and tracked, so setting the two
                    // properties is enough for SaveChanges to write an update of those columns.
                    var project = ctx.WorkshopProject.Where(ro => ro.Proj_ID == id).FirstOrDefault();
                    project.Proj_ValidatedBy = userID;
                    project.Proj_ValidatedDate = DateTime.Now;
                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "SaveWorkShopProjectValidation", false);
            }
        }

        /// <summary>
        /// Upserts a project by Proj_ID: a new ID is inserted with some fields filled from related
        /// tables, while a known ID updates the stored row and brings its piece, thermo-piece and
        /// hollowing rows into line with the incoming collections.
        /// </summary>
        public static void SaveWorkshopProject(WorkshopProject project)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    var entry = ctx.WorkshopProject.Where(ro => ro.Proj_ID == project.Proj_ID).FirstOrDefault();
                    if (entry == null)
                    {
                        // -- if the project has an acquisition, copy the source from the acquisition
                        if (project.Proj_AcquisitionID != null)
                        {
                            var acq = ctx.WorkshopAcquisitions.Where(ro => ro.Acq_ID == project.Proj_AcquisitionID).FirstOrDefault();
                            project.Proj_Source = acq.Acq_Source;
                        }

                        // -- copy the client account number from the podosat version
                        if (string.IsNullOrEmpty(project.Proj_ClientAccountNumber))
                        {
                            // PodosatVersions is read with no filter or ordering, so the account
                            // number comes from whichever row the database returns first.
                            var vers = ctx.PodosatVersions.FirstOrDefault();
                            project.Proj_ClientAccountNumber = vers.Vers_AccountNumber;
                        }

                        // Adding the project also marks any untracked children reachable through
                        // its navigation collections as added, so they are inserted by the same
                        // SaveChanges.
                        ctx.WorkshopProject.Add(project);
                        ctx.SaveChanges();
                    }
                    else
                    {
                        // SetValues copies only scalar properties, matched by name, onto the
                        // tracked row; navigation collections are not carried over, which is why
                        // each child set is reconciled by hand below.
                        ctx.Entry(entry).CurrentValues.SetValues(project);

                        // Each incoming piece is matched by Prpi_ID with one query per item: a
                        // stored row is updated in place, while an unknown ID is queued as a new
                        // row.
                        foreach (var item in project.WorkshopProject_Piece)
                        {
                            var existing = ctx.WorkshopProject_Piece.Where(ro => ro.Prpi_ID == item.Prpi_ID).FirstOrDefault();
                            if (existing != null)
                            {
                                ctx.Entry(existing).CurrentValues.SetValues(item);
                            }
                            else
                            {
                                ctx.WorkshopProject_Piece.Add(item);
                            }
                        }
                        // Removal pass: this query reads the database, so pieces added just above
                        // are not in it yet. Example: stored A, B, C and incoming A, C, D gives A
                        // and C updated, D added and B removed.
                        var allPieces = ctx.WorkshopProject_Piece.Where(ro => ro.Prpi_ProjectID == project.Proj_ID).ToList();
                        var availablePieces = project.WorkshopProject_Piece.Select(ro => ro.Prpi_ID).ToList();
                        foreach (var item in allPieces.Where(ro => !availablePieces.Contains(ro.Prpi_ID)).ToList())
                        {
                            ctx.WorkshopProject_Piece.Remove(item);
                        }

                        // Thermo pieces are synced only for these two project types; for any other
                        // type the stored thermo rows are left as they are, and a null incoming
                        // collection also skips the sync.
                        if (project.Proj_Type == "THERMO-NATURAL" || project.Proj_Type == "THERMO-CUSTOM-SHAPE")
                        {
                            if (project.WorkshopProject_ThermoPieces != null)
                            {
                                foreach (var item in project.WorkshopProject_ThermoPieces)
                                {
                                    var existing = ctx.WorkshopProject_ThermoPieces.Where(ro => ro.Thpi_ID == item.Thpi_ID).FirstOrDefault();
                                    if (existing == null)
                                    {
                                        ctx.WorkshopProject_ThermoPieces.Add(item);
                                    }
                                    else
                                    {
                                        ctx.Entry(existing).CurrentValues.SetValues(item);
                                    }
                                }

                                // This save commits the piece changes and thermo upserts before
                                // the thermo removal query runs, so that query also returns the
                                // rows just added; they survive because their IDs are in the
                                // incoming list.
                                ctx.SaveChanges();

                                var allThermoPieces = ctx.WorkshopProject_ThermoPieces.Where(ro => ro.Thpi_ProjectID == project.Proj_ID).ToList();
                                var availableThermoPieces = project.WorkshopProject_ThermoPieces.Select(ro => ro.Thpi_ID).ToList();
                                foreach (var item in allThermoPieces.Where(ro => !availableThermoPieces.Contains(ro.Thpi_ID)).ToList())
                                {
                                    ctx.WorkshopProject_ThermoPieces.Remove(item);
                                }
                            }
                        }
                        // Hollowing rows are loaded once and matched in memory rather than queried
                        // per item, then updated, added, and finally removed when their PrHf_ID is
                        // missing from the incoming collection.
                        var allHollowings = ctx.WorkhshopProject_HollowingFilling.Where(ro => ro.PrHf_ProjectID == project.Proj_ID).ToList();
                        var availableHollowings = project.WorkhshopProject_HollowingFilling.Select(ro => ro.PrHf_ID).ToList();
                        foreach (var item in project.WorkhshopProject_HollowingFilling)
                        {
                            var existing = allHollowings.FirstOrDefault(ro => ro.PrHf_ID == item.PrHf_ID);
                            if (existing != null)
                            {
                                ctx.Entry(existing).CurrentValues.SetValues(item);
                            }
                            else
                            {
                                ctx.WorkhshopProject_HollowingFilling.Add(item);
                            }
                        }
                        foreach (var item in allHollowings.Where(ro => !availableHollowings.Contains(ro.PrHf_ID)).ToList())
                        {
                            ctx.WorkhshopProject_HollowingFilling.Remove(item);
                        }
                        // Commits the hollowing changes together with the thermo removals and, for
                        // non-thermo projects, the piece changes as well.
                        ctx.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "SaveWorkshopProject", false);
            }
        }

        /// <summary>
        /// Only pieces whose Prpi_Deleted is null are returned, so a piece with Prpi_Deleted set to
        /// false is excluded as well as one set to true. Results are ordered by Prpi_Order, with an
        /// empty list on failure.
        /// </summary>
        public static List<WorkshopProject_Piece> GetPiecesOfProject(string projectID)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    return ctx.WorkshopProject_Piece.Where(ro => ro.Prpi_ProjectID == projectID && ro.Prpi_Deleted == null).OrderBy(ro => ro.Prpi_Order).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "SaveWorkshopProject", false);
                return new List<WorkshopProject_Piece>();
            }
        }

        /// <summary>
        /// Unlike the piece query, no deleted filter is applied: every thermo row of the project is
        /// returned, ordered by Thpi_Order.
        /// </summary>
        public static List<WorkshopProject_ThermoPieces> GetThermoPiecesOfProject(string projectID)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    return ctx.WorkshopProject_ThermoPieces.Where(ro => ro.Thpi_ProjectID == projectID).OrderBy(ro => ro.Thpi_Order).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "SaveWorkshopProject", false);
                return new List<WorkshopProject_ThermoPieces>();
            }
        }

        /// <summary>
        /// Removes the piece row outright rather than setting Prpi_Deleted; an unknown id skips
        /// both the removal and the save.
        /// </summary>
        public static void DeleteWorkshopProjectPieceByID(string id)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    var piece = ctx.WorkshopProject_Piece.Where(ro => ro.Prpi_ID == id).FirstOrDefault();
                    if (piece != null)
                    {
                        ctx.WorkshopProject_Piece.Remove(piece);
                        ctx.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "DeleteWorkShopPieceByID", false);
            }
        }

        /// <summary>
        /// Matches templates on practitioner, manufacturing type and project type, keeps only rows
        /// whose Prtm_Deleted is null, and sorts them by description.
        /// </summary>
        public static List<WorkshopProjectTemplate> GetProjectTemplates(string practitionerID, string manifacturingType, string projectType)
        {
            // Created before the try so that a failed query still returns an empty list rather
            // than null.
            var list = new List<WorkshopProjectTemplate>();
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Include loads each template's pieces in the same query, so they are
                    // populated on the results after the context is disposed.
                    list = ctx.WorkshopProjectTemplate.Include("WorkshopProjectTemplate_Piece").Where(ro => 
                        ro.Prtm_Deleted == null
                        && ro.Prtm_PractitionerID == practitionerID 
                        && ro.Prtm_ManifacturingType == manifacturingType 
                        && ro.Prtm_Type == projectType
                        ).OrderBy(ro => ro.Prtm_Description).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetProjectTemplates", false);
            }
            return list;
        }

        public static void InsertProjectTemplate(WorkshopProjectTemplate template)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Inserts the template together with any untracked related pieces reachable
                    // from it.
                    ctx.WorkshopProjectTemplate.Add(template);
                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertProjectTemplate", false);
            }
        }

        /// <summary>
        /// Looks templates up by Temp_MonAtelierTorravexID, not Temp_ID, and returns only ID and
        /// name as a TemplateVM.
        /// </summary>
        public static P7DataCenter.Models.TemplateVM GetTemplateByID(int id)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    return ctx.Templates.Where(ro => ro.Temp_MonAtelierTorravexID == (Int32?)id)
                        .Select(ro => new TemplateVM()
                        {
                            ID = ro.Temp_ID,
                            Display = ro.Temp_Name
                        }).First();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetTemplateByID", false);
                return null;
            }
        }

        /// <summary>
        /// A null id matches templates whose Temp_MonAtelierTorravexID is null, returning the first
        /// one found.
        /// </summary>
        public static Templates GetTemplate(int? id)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Unlike GetTemplateByID this returns the full entity and yields null on no
                    // match without going through an exception.
                    return ctx.Templates.Where(ro => ro.Temp_MonAtelierTorravexID == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetTemplateByID", false);
                return null;
            }
        }

        /// <summary>
        /// Overwrites Proj_Status with the given string as is; an unknown id makes no change and
        /// performs no save.
        /// </summary>
        public static void SetProjectStatus(string id, string status)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    var project = ctx.WorkshopProject.Where(ro => ro.Proj_ID == id).FirstOrDefault();
                    if (project != null)
                    {
                        project.Proj_Status = status;
                        ctx.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "UpdateProjectStatus", false);
            }
        }

        /// <summary>
        /// Copies a project and all its child rows under new GUIDs owned by practitionerID,
        /// returning the new project ID, "not-found" or null.
        /// </summary>
        public static string CloneWorkshopProject(string id, string practitionerID)
        {
            // The ID is created before the try block. A missing source project gives "not-found",
            // and a failure null.
            string newProjectID = Guid.NewGuid().ToString();
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    var project = ctx.WorkshopProject.Where(ro => ro.Proj_ID == id).FirstOrDefault();
                    if (project != null)
                    {
                        var newOne = new WorkshopProject();
                        newOne.Proj_ID = newProjectID;
                        ctx.WorkshopProject.Add(newOne);
                        // The new row is tracked first and then takes every scalar value from the
                        // source, including the source's Proj_ID, which is why the ID is assigned
                        // again on the next line.
                        ctx.Entry(newOne).CurrentValues.SetValues(project);
                        newOne.Proj_ID = newProjectID;
                        // The copy starts as a fresh draft: creator and dates are reset, both
                        // comments are emptied and the patient and project references are cleared.
                        newOne.Proj_CreatedBy = practitionerID;
                        newOne.Proj_CreatedDate = DateTime.Now;
                        newOne.Proj_RecoverComment = "";
                        newOne.Proj_TemplateComment = "";
                        newOne.Proj_Date = DateTime.Now;
                        newOne.Proj_PatientRef = null;
                        newOne.Proj_Ref = null;
                        newOne.Proj_Status = "draft";
                        
                        // Pieces are copied whatever their Prpi_Deleted value, so soft-deleted
                        // pieces are carried into the clone as well.
                        var allPieces = ctx.WorkshopProject_Piece.Where(ro => ro.Prpi_ProjectID == id).ToList();
                        foreach (var item in allPieces)
                        {
                            var newObj = new WorkshopProject_Piece();
                            newObj.Prpi_ID = Guid.NewGuid().ToString();
                            ctx.WorkshopProject_Piece.Add(newObj);
                            // SetValues overwrites the temporary key and the project link with the
                            // source's values, so both are reassigned afterwards to point at the
                            // new project under a fresh GUID.
                            ctx.Entry(newObj).CurrentValues.SetValues(item);
                            newObj.Prpi_ProjectID = newOne.Proj_ID;
                            newObj.Prpi_ID = Guid.NewGuid().ToString();
                            ctx.WorkshopProject_Piece.Add(newObj);
                        }

                        // Thermo pieces are copied for every project type here, unlike
                        // SaveWorkshopProject, which only syncs them for thermo types.
                        var allThermoPieces = ctx.WorkshopProject_ThermoPieces.Where(ro => ro.Thpi_ProjectID == id).ToList();
                        foreach (var item in allThermoPieces)
                        {
                            var newObj = new WorkshopProject_ThermoPieces();
                            newObj.Thpi_ID = Guid.NewGuid().ToString();
                            ctx.WorkshopProject_ThermoPieces.Add(newObj);
                            ctx.Entry(newObj).CurrentValues.SetValues(item);
                            newObj.Thpi_ID = Guid.NewGuid().ToString();
                            newObj.Thpi_ProjectID = newOne.Proj_ID;
                            ctx.WorkshopProject_ThermoPieces.Add(newObj);
                        }

                        var allHollowings = ctx.WorkhshopProject_HollowingFilling.Where(ro => ro.PrHf_ProjectID == id).ToList();
                        foreach (var item in allHollowings)
                        {
                            var newObj = new WorkhshopProject_HollowingFilling();
                            newObj.PrHf_ID = Guid.NewGuid().ToString();
                            ctx.WorkhshopProject_HollowingFilling.Add(newObj);
                            // As with pieces, the copied values include the source's key and
                            // project ID, so both are replaced next.
                            ctx.Entry(newObj).CurrentValues.SetValues(item);
                            newObj.PrHf_ProjectID = newOne.Proj_ID;
                            newObj.PrHf_ID = Guid.NewGuid().ToString();
                            ctx.WorkhshopProject_HollowingFilling.Add(newObj);
                        }
                        // A single save inserts the project and all copied rows together, so if it
                        // fails nothing is written and the catch returns null instead of the ID.
                        ctx.SaveChanges();
                    }
                    else
                    {
                        // A missing source project is reported with this fixed string instead of
                        // the pre-generated GUID.
                        newProjectID = "not-found";
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "CloneWorkshopProject", false);
                newProjectID = null;
            }
            return newProjectID;
        }

        /// <summary>
        /// Soft-deletes a template by setting Prtm_Deleted to true, which hides it from
        /// GetProjectTemplates since that query keeps only rows where the flag is null.
        /// </summary>
        public static void DeleteWorkshopProjectTemplate(string templateID)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    var project = ctx.WorkshopProjectTemplate.Where(ro => ro.Prtm_ID == templateID).FirstOrDefault();
                    project.Prtm_Deleted = true;
                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "DeleteInsoleTemplate", false);
            }

        }

    }
}
