/*
 * Reads and changes workshop projects, workshop templates, hollowing/filling rows and several
 * kinds of examination record in the Podosat7 database. Each method opens its own Podosat7Entities
 * context on MyConnectionString, does one read or one change, and disposes the context before
 * returning, so returned entities are no longer tracked and later changes to them need another
 * call here. Most methods catch any exception, pass it to LogManager.ParseError and then return
 * null or nothing, so a caller sees failure only as a null result or an unchanged row.
 * GetWorkShopTemplateByID, GetSubPedicurieLineByID and the three GetLatest methods have no catch
 * and let exceptions reach the caller. Sub-pedicurie lines keep a 1-based index within each exam
 * and image name, and the insert and delete methods here maintain it.
 */
using System;
using System.Linq;
using PodosatLogManager;
using System.Collections.Generic;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        #region WorkshopProject Update
        /// <summary>
        /// Sets the project's status and stamps the update date and user; when no project has this
        /// ID nothing is written and no error is logged. A null requestedDeliveryDate leaves the
        /// stored date as it is, so this method cannot clear that date.
        /// </summary>
        public static void UpdateWorkshopProjectStatus(string projectID, string status, DateTime? requestedDeliveryDate, string userID)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    var projToUpdate = dc.WorkshopProject.Where(ro => ro.Proj_ID == projectID).FirstOrDefault();
                    if (projToUpdate != null)
                    {
                        projToUpdate.Proj_Status = status;
                        // The comparison is exact and case-sensitive, so the transmission date is
                        // set only for this spelling, and it is reset to now each time that status
                        // is written again.
                        if (status == "transmited-to-patient")
                            projToUpdate.Proj_TransmissionDate = DateTime.Now;
                        if (requestedDeliveryDate != null)
                            projToUpdate.Proj_RequestedDeliveryDate = requestedDeliveryDate;
                        projToUpdate.Proj_UpdatedDate = DateTime.Now;
                        projToUpdate.Proj_UpdatedBy = userID;
                        dc.SaveChanges();
                    }
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdateWorkshopProjectStatus", false); }
        }
        /// <summary>
        /// Moves the project to the "senttocapron" status and stores the reference, order number
        /// and requested delivery date. Unlike UpdateWorkshopProjectStatus, the delivery date is
        /// always overwritten because the parameter is not nullable. An unknown ID writes nothing.
        /// </summary>
        public static void UpdateWorkshopProjectTorravexRef(string projectID, string torravexRef, string orderNo, DateTime desiredDate, string userID)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    var projToUpdate = dc.WorkshopProject.Where(ro => ro.Proj_ID == projectID).FirstOrDefault();
                    if (projToUpdate != null)
                    {
                        projToUpdate.Proj_Status = "senttocapron";
                        projToUpdate.Proj_Ref = torravexRef;
                        projToUpdate.Proj_UpdatedDate = DateTime.Now;
                        projToUpdate.Proj_UpdatedBy = userID;
                        projToUpdate.Proj_OrderNo = orderNo;
                        projToUpdate.Proj_RequestedDeliveryDate = desiredDate;
                        dc.SaveChanges();
                    }
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdateWorkshopProjectTorravexRef", false); }
        }
        /// <summary>
        /// Marks the project deleted by setting Proj_Deleted and stamping the update; the row and
        /// its pieces stay in the table. An unknown ID writes nothing.
        /// </summary>
        public static void DeleteWorkshopProject(string projectID, string userID)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    var projToUpdate = dc.WorkshopProject.Where(ro => ro.Proj_ID == projectID).FirstOrDefault();
                    if (projToUpdate != null)
                    {
                        projToUpdate.Proj_Deleted = true;
                        projToUpdate.Proj_UpdatedDate = DateTime.Now;
                        projToUpdate.Proj_UpdatedBy = userID;
                        dc.SaveChanges();
                    }
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "DeleteWorkshopProject", false); }
        }
        #endregion WorkshopProject Update
        #region WorkshopProject
        /// <summary>
        /// Copies a template's settings and pieces onto an existing project and returns the project
        /// as saved. Project fields, the replaced piece list and, for thermo project types, the
        /// replaced thermo pieces are all committed by the single SaveChanges at the end. If either
        /// the template or the project ID matches nothing, the first assignment throws, the error
        /// is logged, null is returned and nothing is saved.
        /// </summary>
        public static WorkshopProject ApplyWorkshopTemplate(string templateID, string projectID)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    var template = dc.WorkshopProjectTemplate.Include("WorkshopProjectTemplate_Piece").Where(ro => ro.Prtm_ID == templateID).FirstOrDefault();
                    // The project's piece and thermo-piece collections are loaded here so that the
                    // Clear and RemoveRange below act on the rows that are already stored.
                    var project = dc.WorkshopProject.Include("WorkshopProject_Piece").Include("WorkshopProject_ThermoPieces").Where(ro => ro.Proj_ID == projectID).FirstOrDefault();

                    // Template values are copied as they are, nulls included, so an empty template
                    // field clears the same field on the project. Proj_Type is not copied, and the
                    // thermo branch below uses the project's own type.
                    project.Proj_FinitionID = template.Prtm_FinitionID;
                    project.Proj_MACTemplateID = template.Prtm_MACTemplateID;
                    project.Proj_ManifacturingType = template.Prtm_ManifacturingType;
                    project.Proj_ModelID = template.Prtm_ModelID;

                    project.Proj_Recover = template.Prtm_Recover;
                    project.Proj_RecoverMaterialID = template.Prtm_RecoverMaterialID;
                    project.Proj_RecoverMaterialThickness = template.Prtm_RecoverMaterialThickness;
                    project.Proj_Template = template.Prtm_Template;
                    project.Proj_TemplateMaterialID = template.Prtm_TemplateMaterialID;
                    project.Proj_TemplateSurface = template.Prtm_TemplateSurface;
                    project.Proj_TemplateThickness = template.Prtm_TemplateThickness;
                    project.Proj_ThermoFormingType = template.Prtm_ThermoFormingType;
                    project.Proj_VelcroBand = template.Prtm_VelcroBand;

                    project.Proj_LeftTemplateOrder = template.Prtm_LeftTemplateOrder;
                    project.Proj_RightTemplateOrder = template.Prtm_RightTemplateOrder;

                    project.Proj_ARC = template.Prtm_ARC;
                    project.Proj_ConfigurateurSemellesConfigID = template.Prtm_ConfigurateurSemellesConfigID;
                    project.Proj_FormID = template.Prtm_FormID;
                    project.Proj_MillingBlockDeliveryStatus = template.Prtm_MillingBlockDeliveryStatus;
                    project.Proj_MillingBlockID = template.Prtm_MillingBlockID;
                    project.Proj_MillingBlockName = template.Prtm_MillingBlockName;
                    project.Proj_MillingBlockImageName = template.Prtm_MillingBlockImageName;
                    project.Proj_ModelName = template.Prtm_ModelName;
                    project.Proj_SendPositifsToClient = template.Prtm_SendPositifsToClient;
                    project.Proj_SubTemplateID = template.Prtm_SubTemplateID;
                    project.Proj_ThermoModelModified = template.Prtm_ThermoModelModified;

                    // The collection is emptied before the template copies are added, so the
                    // returned project lists only the pieces made from this template.
                    project.WorkshopProject_Piece.Clear();

                    foreach (var tempPiece in template.WorkshopProjectTemplate_Piece)
                    {
                        WorkshopProject_Piece projPiece = new WorkshopProject_Piece();
                        projPiece.Prpi_ProjectID = project.Proj_ID;
                        // A GUID string begins with 8 hex digits, a hyphen, 4 hex digits and a
                        // hyphen, so the first 14 characters give an ID such as "CorrectionPiece_"
                        // followed by 8 digits, a hyphen, 4 digits and a trailing hyphen.
                        projPiece.Prpi_ID = "CorrectionPiece_" + Guid.NewGuid().ToString().Substring(0, 14);
                        projPiece.Prpi_AboveTemplate = tempPiece.Ptpi_AboveTemplate;
                        projPiece.Prpi_CanPlaceAbove = tempPiece.Ptpi_CanPlaceAbove;
                        projPiece.Prpi_Date = DateTime.Now;
                        projPiece.Prpi_ImagePath = tempPiece.Ptpi_ImagePath;
                        projPiece.Prpi_Foot = tempPiece.Ptpi_Foot;
                        projPiece.Prpi_FromConfigSemelle = tempPiece.Ptpi_FromConfigSemelle;
                        projPiece.Prpi_MaterialID = tempPiece.Ptpi_MaterialID;
                        projPiece.Prpi_Order = tempPiece.Ptpi_Order;
                        projPiece.Prpi_PieceDisplay = tempPiece.Ptpi_PieceDisplay;
                        projPiece.Prpi_PieceID = tempPiece.Ptpi_PieceID;
                        projPiece.Prpi_PieceType = tempPiece.Ptpi_PieceType;
                        projPiece.Prpi_StlPath = tempPiece.Ptpi_StlPath;
                        projPiece.Prpi_Thickness = tempPiece.Ptpi_Thickness;
                        // Each copy records the template piece's initial piece ID as its reference
                        // piece, which keeps a link back to the template's source piece.
                        projPiece.Prpi_RefPieceID = tempPiece.Ptpi_InitialPieceID;
                        project.WorkshopProject_Piece.Add(projPiece);
                    }

                    // The thermo pieces are replaced only for these two exact type values. For any
                    // other project type the existing thermo pieces are kept and the template's
                    // thermo pieces are ignored.
                    if (project.Proj_Type == "THERMO-CUSTOM-SHAPE" || project.Proj_Type == "THERMO-NATURAL")
                    {
                        // The old thermo pieces are removed in this context, so the single save
                        // below deletes them and the returned project no longer lists them.
                        dc.WorkshopProject_ThermoPieces.RemoveRange(project.WorkshopProject_ThermoPieces.ToList());
                        foreach (var tempThermoPiece in template.WorkshopProjectTemplate_ThermoPieces)
                        {

                            // Each copy gets a new full GUID as its ID and the first 8 hex
                            // characters of another GUID as its unique ID. ThMp_PieceID.Value
                            // throws if the template piece has no piece ID, and the whole apply is
                            // then logged and returns null, with nothing saved.
                            project.WorkshopProject_ThermoPieces.Add(new WorkshopProject_ThermoPieces()
                            {
                                Thpi_Comment = "",
                                Thpi_Foot = tempThermoPiece.ThMp_Foot,
                                Thpi_ID = Guid.NewGuid().ToString(),
                                Thpi_ImagePath = tempThermoPiece.ThMp_ImagePath,
                                Thpi_MaterialCompatibilityID = tempThermoPiece.ThMp_MaterialCompatibilityID,
                                Thpi_MaterialLength = tempThermoPiece.ThMp_MaterialLength,
                                Thpi_MaterialName = tempThermoPiece.ThMp_MaterialName,
                                Thpi_MaterialRef = tempThermoPiece.ThMp_MaterialRef,
                                Thpi_MaterialWidth = tempThermoPiece.ThMp_MaterialWidth,
                                Thpi_Order = tempThermoPiece.ThMp_Order,
                                Thpi_PieceDisplay = tempThermoPiece.ThMp_PieceDisplay,
                                Thpi_PieceID = tempThermoPiece.ThMp_PieceID.Value,
                                Thpi_PieceType = tempThermoPiece.ThMp_PieceType,
                                Thpi_Surface = tempThermoPiece.ThMp_Surface,
                                Thpi_Thickness = tempThermoPiece.ThMp_Thickness,
                                Thpi_UniqueID = Guid.NewGuid().ToString().Substring(0, 8),
                                ThMp_CompositionID = tempThermoPiece.ThMp_CompositionID

                            });
                        }
                    }

                    // One save commits every change made above together. If it fails, the error is
                    // logged and null is returned instead of the project.
                    dc.SaveChanges();
                    return project;
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "ApplyWorkshopTemplate", false); return null; }
        }
        /// <summary>
        /// Returns the template with both of its piece collections loaded, so a caller can read
        /// them after the context is disposed. Returns null when no template has this ID.
        /// Exceptions are not caught here.
        /// </summary>
        public static WorkshopProjectTemplate GetWorkShopTemplateByID(string id)
        {
            using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
            {
                return dc.WorkshopProjectTemplate.Include("WorkshopProjectTemplate_Piece").Include("WorkshopProjectTemplate_ThermoPieces").Where(ro => ro.Prtm_ID == id).FirstOrDefault();
            }
        }
        /// <summary>
        /// Deletes every thermo piece of the project with one SQL statement that runs at once,
        /// without loading the rows and without SaveChanges. ExecuteSqlCommand turns {0} into a
        /// query parameter, so projectID is sent as a value and is not pasted into the SQL text. A
        /// project with no thermo pieces deletes nothing.
        /// </summary>
        public static void ClearThermoPiecesOfProject(string projectID)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    dc.Database.ExecuteSqlCommand("DELETE FROM Workshopproject_ThermoPieces WHERE Thpi_ProjectID = {0}", projectID);
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "ClearThermoPiecesOfProject", false); }
        }
        #endregion WorkshopProject
        #region WorkhshopProject_HollowingFilling
        /// <summary>
        /// Copies the caller's hollowing values onto the stored row with the same PrHf_ID and
        /// saves. SetValues copies scalar properties by name and leaves navigation properties
        /// alone. First throws when no row matches; that error is logged and nothing is saved.
        /// </summary>
        public static void UpdateHollowing(WorkhshopProject_HollowingFilling hollowing)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    var currentHollowing = dc.WorkhshopProject_HollowingFilling.Where(ro => ro.PrHf_ID == hollowing.PrHf_ID).First();
                    dc.Entry(currentHollowing).CurrentValues.SetValues(hollowing);
                    dc.SaveChanges();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdateHollowing", false); }
        }
        #endregion
        #region EX_Body
        /// <summary>
        /// Returns the body exam with this ID, or null when none matches or the query fails.
        /// </summary>
        public static EX_Body GetBodyExamByID(string examinationID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    return dc.EX_Body.Where(ro => ro.Exbo_ID == examinationID).FirstOrDefault();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "GetBodyExamByID", false); return null; }
        }
        /// <summary>
        /// Adds the caller's object and saves it. Any store-generated values are written back onto
        /// that same object, which is then returned; on failure null is returned and the object is
        /// not stored.
        /// </summary>
        public static EX_Body InsertBodyExamen(EX_Body eX_Body)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    dc.EX_Body.Add(eX_Body);
                    dc.SaveChanges();
                    return eX_Body;
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "InsertBodyExamen", false); return null; }
        }
        /// <summary>
        /// Overwrites the stored body exam with the caller's scalar values. When no exam matches,
        /// Entry receives null and throws; the error is logged and nothing is saved.
        /// </summary>
        public static void UpdateBodyExamen(EX_Body currentExam)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    var exam = dc.EX_Body.Where(ro => ro.Exbo_ID == currentExam.Exbo_ID).FirstOrDefault();
                    dc.Entry(exam).CurrentValues.SetValues(currentExam);
                    dc.SaveChanges();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdateBodyExamen", false); }
        }
        #endregion
        #region EX_Pedicurie
        /// <summary>
        /// Returns the pedicure exam with this ID, or null when none matches or the query fails.
        /// </summary>
        public static EX_Pedicurie GetPedicurieExamByID(string examinationID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    return dc.EX_Pedicurie.Where(ro => ro.Exsp_ID == examinationID).FirstOrDefault();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "GetPedicurieExamByID", false); return null; }
        }
        /// <summary>
        /// Adds and saves the caller's object and returns it, or returns null when the save fails.
        /// </summary>
        public static EX_Pedicurie InsertPedicurieExamen(EX_Pedicurie eX_Pedicurie)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    dc.EX_Pedicurie.Add(eX_Pedicurie);
                    dc.SaveChanges();
                    return eX_Pedicurie;
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "InsertPedicurieExamen", false); return null; }
        }
        /// <summary>
        /// Saves the caller's pedicure exam over the stored one and stamps the updated user and
        /// date. Among the exam update methods here, this is the only one that sets those fields.
        /// When no exam matches, Entry receives null and throws; the error is logged and nothing is
        /// saved.
        /// </summary>
        public static void UpdatePedicurieExamen(EX_Pedicurie currentExam, string updatedBy)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    // The date and user are set on the caller's object before the copy, so the
                    // caller also sees the new values.
                    currentExam.UpdatedDate = DateTime.Now;
                    currentExam.UpdatedBy = updatedBy;
                    var exam = dc.EX_Pedicurie.Where(ro => ro.Exsp_ID == currentExam.Exsp_ID).FirstOrDefault();
                    dc.Entry(exam).CurrentValues.SetValues(currentExam);
                    dc.SaveChanges();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdatePedicurieExamen", false); }
        }
        #endregion
        #region EX_SubPedicurie
        /// <summary>
        /// Returns every sub-pedicure line of the exam. The list is empty when the exam has no
        /// lines and is null only when the query fails, so callers can tell the two cases apart.
        /// </summary>
        public static List<EX_SubPedicurie> GetSubPedicurieExamByID(string examinationID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    return dc.EX_SubPedicurie.Where(ro => ro.Exsp_ExamID == examinationID).ToList();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "GetSubPedicurieExamByID", false); return null; }
        }
        /// <summary>
        /// Adds a sub-pedicure line to an existing pedicure exam and stamps that parent exam's
        /// updated user and date in the same save. First throws when the parent exam does not
        /// exist; the error is logged, null is returned and nothing is saved.
        /// </summary>
        public static EX_SubPedicurie InsertSubPedicurieExamen(EX_SubPedicurie eX_SubPedicurie, string updatedBy)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    var pedic = dc.EX_Pedicurie.First(ro => ro.Exsp_ID == eX_SubPedicurie.Exsp_ExamID);
                    pedic.UpdatedBy = updatedBy;
                    pedic.UpdatedDate = DateTime.Now;
                    dc.EX_SubPedicurie.Add(eX_SubPedicurie);
                    // The Count runs against the database, where the line just added is not stored
                    // yet, so it counts only the existing lines with the same exam and image name.
                    // For example, if indexes 1 and 2 are stored, the count is 2 and the new line
                    // gets index 3; the first line for an image gets 1.
                    eX_SubPedicurie.Exsp_Index = dc.EX_SubPedicurie.Where(ro => ro.Exsp_ExamID == eX_SubPedicurie.Exsp_ExamID && ro.Exsp_ImageName == eX_SubPedicurie.Exsp_ImageName).Count() + 1;
                    dc.SaveChanges();
                    return eX_SubPedicurie;
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "InsertSubPedicurieExamen", false); return null; }
        }
        /// <summary>
        /// Moves a line to new X and Y values and leaves its size unchanged. An unknown ID makes
        /// the line null, the assignment throws, and the error is logged with nothing saved.
        /// </summary>
        public static void UpdateSubPedicurieExamen(string id, int x, int y)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    var line = dc.EX_SubPedicurie.Where(ro => ro.Exsp_ID == id).FirstOrDefault();
                    line.Exsp_XValue = x;
                    line.Exsp_YValue = y;
                    dc.SaveChanges();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdateSubPedicurieExamen", false); }
        }
        /// <summary>
        /// Returns the line with this ID, or null when none matches. Exceptions are not caught
        /// here.
        /// </summary>
        public static EX_SubPedicurie GetSubPedicurieLineByID(string id)
        {
            using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
            {
                return dc.EX_SubPedicurie.Where(ro => ro.Exsp_ID == id).FirstOrDefault();
            }
        }
        /// <summary>
        /// Same as the two-value overload, but it also stores the size.
        /// </summary>
        public static void UpdateSubPedicurieExamen(string id, int x, int y, byte size)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    var line = dc.EX_SubPedicurie.Where(ro => ro.Exsp_ID == id).FirstOrDefault();
                    line.Exsp_XValue = x;
                    line.Exsp_YValue = y;
                    line.Exsp_Size = size;
                    dc.SaveChanges();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdateSubPedicurieExamen", false); }
        }
        /// <summary>
        /// Removes a line and renumbers the remaining lines of the same exam and image so that
        /// their indexes stay 1 to n with no gap. An unknown ID makes localExam null, building the
        /// query then throws, and the error is logged with nothing removed.
        /// </summary>
        public static void DeleteSubPedicurieExamen(string id)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    var localExam = dc.EX_SubPedicurie.Where(ro => ro.Exsp_ID == id).FirstOrDefault();
                    // Every line after the deleted one moves down by one. For example, deleting
                    // index 2 out of 1, 2, 3, 4 turns 3 into 2 and 4 into 3.
                    dc.EX_SubPedicurie.Where(ro => ro.Exsp_ExamID == localExam.Exsp_ExamID && ro.Exsp_ImageName == localExam.Exsp_ImageName && ro.Exsp_Index > localExam.Exsp_Index)
                        .OrderBy(ro => ro.Exsp_Index)
                        .ToList().ForEach(ro => ro.Exsp_Index = ro.Exsp_Index - 1);
                    // The removal and the renumbering are committed by the same save, so either
                    // both are stored or neither is.
                    dc.EX_SubPedicurie.Remove(localExam);
                    dc.SaveChanges();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdateSubPedicurieExamen", false); }
        }
        #endregion
        #region EX_Shoe
        /// <summary>
        /// Returns the shoe exam with this ID, or null when none matches or the query fails.
        /// </summary>
        public static EX_Shoe GetShoeExamByID(string examinationID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    return dc.EX_Shoe.Where(ro => ro.Exsh_ID == examinationID).FirstOrDefault();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "GetShoeExamByID", false); return null; }
        }
        /// <summary>
        /// Adds and saves the caller's shoe exam and returns it, or returns null when the save
        /// fails.
        /// </summary>
        public static EX_Shoe InsertShoeExamen(EX_Shoe eX_Shoe)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    dc.EX_Shoe.Add(eX_Shoe);
                    dc.SaveChanges();
                    return eX_Shoe;
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "InsertShoeExamen", false); return null; }
        }
        /// <summary>
        /// Overwrites the stored shoe exam with the caller's scalar values. An unknown ID makes
        /// Entry throw; the error is logged and nothing is saved.
        /// </summary>
        public static void UpdateShoeExamen(EX_Shoe currentExam)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    var exam = dc.EX_Shoe.Where(ro => ro.Exsh_ID == currentExam.Exsh_ID).FirstOrDefault();
                    dc.Entry(exam).CurrentValues.SetValues(currentExam);
                    dc.SaveChanges();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdateShoeExamen", false); }
        }
        #endregion
        #region EXPodoscopic
        /// <summary>
        /// Returns the podoscopy exam with this ID, or null when none matches or the query fails.
        /// </summary>
        public static EXPodoscopic GetPodoscopyExamByID(string examinationID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    return dc.EXPodoscopic.Where(ro => ro.Expo_ID == examinationID).FirstOrDefault();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "GetPodoscopyExamByID", false); return null; }
        }
        /// <summary>
        /// Adds and saves the caller's podoscopy exam and returns it, or returns null when the save
        /// fails.
        /// </summary>
        public static EXPodoscopic InsertPodoscopyExamen(EXPodoscopic eX_Podoscopy)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    dc.EXPodoscopic.Add(eX_Podoscopy);
                    dc.SaveChanges();
                    return eX_Podoscopy;
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "InsertPodoscopyExamen", false); return null; }
        }
        /// <summary>
        /// Overwrites the stored podoscopy exam with the caller's scalar values. An unknown ID
        /// makes Entry throw; the error is logged and nothing is saved.
        /// </summary>
        public static void UpdatePodoscopyExamen(EXPodoscopic currentExam)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    var exam = dc.EXPodoscopic.Where(ro => ro.Expo_ID == currentExam.Expo_ID).FirstOrDefault();
                    dc.Entry(exam).CurrentValues.SetValues(currentExam);
                    dc.SaveChanges();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdatePodoscopyExamen", false); }
        }
        #endregion
        #region PlumbLine
        /// <summary>
        /// Returns the plumb-line exam with this ID, or null when none matches or the query fails.
        /// </summary>
        public static EX_PlumbLine GetPlumbLineExamByID(string examinationID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    return dc.EX_PlumbLine.Where(ro => ro.Expl_ID == examinationID).FirstOrDefault();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "GetPlumbLineExamByID", false); return null; }
        }
        /// <summary>
        /// Adds and saves the caller's plumb-line exam and returns it, or returns null when the
        /// save fails.
        /// </summary>
        public static EX_PlumbLine InsertPlumbLineExamen(EX_PlumbLine eX_PlumbLine)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    dc.EX_PlumbLine.Add(eX_PlumbLine);
                    dc.SaveChanges();
                    return eX_PlumbLine;
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "InsertPlumbLineExamen", false); return null; }
        }
        /// <summary>
        /// Overwrites the stored plumb-line exam with the caller's scalar values. An unknown ID
        /// makes Entry throw; the error is logged and nothing is saved.
        /// </summary>
        public static void UpdatePlumbLineExamen(EX_PlumbLine currentExam)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    var exam = dc.EX_PlumbLine.Where(ro => ro.Expl_ID == currentExam.Expl_ID).FirstOrDefault();
                    dc.Entry(exam).CurrentValues.SetValues(currentExam);
                    dc.SaveChanges();
                }
            }
            catch (Exception ex) { LogManager.ParseError(ex, "UpdatePlumbLineExamen", false); }
        }
        #endregion
        #region Examen
        /// <summary>
        /// Returns the ID of the appointment's most recently created walking exam, or an empty
        /// string when the appointment has none. When two exams share the newest CreatedDate, which
        /// one is returned is not fixed. Exceptions are not caught here.
        /// </summary>
        public static string GetLatestWalkingExamID(string appointmentID)
        {
            using (var dc = new Podosat7Entities(MyConnectionString))
            {
                var exam = dc.EX_Marche.Where(ro => ro.Exma_AppointmentID == appointmentID).OrderByDescending(ro => ro.CreatedDate).FirstOrDefault();

                if (exam != null)
                {
                    return exam.Exma_ID;
                }
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Works like GetLatestWalkingExamID but orders pedicure exams by Exsp_CreatedDate; it
        /// returns an empty string, not null, when there is no exam.
        /// </summary>
        public static string GetLatestPedicuryExamID(string appointmentID)
        {
            using (var dc = new Podosat7Entities(MyConnectionString))
            {
                var exam = dc.EX_Pedicurie.Where(ro => ro.Exsp_AppointmentID == appointmentID).OrderByDescending(ro => ro.Exsp_CreatedDate).FirstOrDefault();

                if (exam != null)
                {
                    return exam.Exsp_ID;
                }
                else
                    return string.Empty;
            }
        }
        /// <summary>
        /// Works like GetLatestWalkingExamID but orders shoe exams by Exsh_CreatedDate; it returns
        /// an empty string when the appointment has no shoe exam.
        /// </summary>
        public static string GetLatestShoeExamID(string appointmentID)
        {
            using (var dc = new Podosat7Entities(MyConnectionString))
            {
                var exam = dc.EX_Shoe.Where(ro => ro.Exsh_AppointmentID == appointmentID).OrderByDescending(ro => ro.Exsh_CreatedDate).FirstOrDefault();

                if (exam != null)
                {
                    return exam.Exsh_ID;
                }
                else
                    return string.Empty;
            }
        }
        #endregion
    }
}
