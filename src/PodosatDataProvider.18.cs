/*
 * Moves patient-related records between sites. The export methods read rows through the
 * Podosat7Entities context and keep only those whose patient ID is in the given list, unless the
 * list contains the marker "AllPatients". They then copy each kept row into a matching MSE
 * transfer object. Project export also fills each project's piece and thermo piece lists with
 * further queries on the same open context. The import methods look up one incoming record by its
 * ID and insert a copy only when none exists, never updating an existing row; several of them take
 * owner fields from the importing practitioner. Each public method catches any exception, logs it
 * through LogManager.ParseError, and returns null for exports or false for imports instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using P7DataCenter.MultiSiteExport;
using PodosatLogManager;
using System.Linq;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        /// <summary>
        /// Exports patient-pathology links. Example: idList {"P7","AllPatients"} returns every row,
        /// because one marker entry overrides the IDs. idList {"P7"} returns only rows with
        /// Papa_PatientID "P7". An empty idList returns an empty list, not null. A null idList
        /// makes Any throw, which the catch turns into a null result.
        /// </summary>
        public static List<MSEPatientPathologie> GetPathientPathologiesToExport(List<string> idList)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    // The whole Patient_Pathology table is loaded into memory before any
                    // filtering. The patient filter below therefore runs in memory with
                    // List.Contains, not in SQL.
                    var rList = dc.Patient_Pathology.Select(ro => ro).ToList();

                    // a starts as the full list, so the marker branch only has to reassign the
                    // same reference.
                    var a = rList;
                    // The marker test is an exact, case-sensitive string comparison. Any other
                    // spelling is treated as an ordinary patient ID and is unlikely to match.
                    if (idList.Any(ro => ro == "AllPatients"))
                        a = rList;
                    else
                        a = rList.Where(ro => idList.Contains(ro.Papa_PatientID)).ToList();

                    // Only the three ID columns are copied into new plain objects. These do not
                    // depend on the context, so they stay usable after the using block disposes
                    // it.
                    return a.Select(ro => new MSEPatientPathologie
                        {
                            Papa_PatientID = ro.Papa_PatientID,
                            Papa_ID = ro.Papa_ID,
                            Papa_PathologyID = ro.Papa_PathologyID,
                        }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Returning null instead of an empty list lets callers tell a failed read apart
                // from a patient with no pathologies, but they must check for null before
                // iterating.
                PodosatLogManager.LogManager.ParseError(ex, "GetPathologiesToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Exports patient events with the same load-all-then-filter pattern, matching idList
        /// against Event_PatientID.
        /// </summary>
        public static List<MSEPatientEvents> GetPatientEventsToExport(List<string> idList)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    // Every PatientEvents row is read into memory first. The filter below only
                    // narrows what is copied, not what is fetched.
                    var rList = dc.PatientEvents.Select(ro => ro).ToList();

                    var a = rList;
                    if (idList.Any(ro => ro == "AllPatients"))
                        a = rList;
                    else
                        a = rList.Where(ro => idList.Contains(ro.Event_PatientID)).ToList();

                    // No filter is applied on Event_Deleted, so events flagged as deleted are
                    // exported as well, with their flag. The receiver must honour it.
                    // Event_DocumentPath is copied as a path string only; no file content travels
                    // with it.
                    return a.Select(ro => new MSEPatientEvents
                    {
                        Event_PatientID = ro.Event_PatientID,
                        Event_CreatedBy = ro.Event_CreatedBy,
                        Event_CreatedDate = ro.Event_CreatedDate,
                        Event_Date = ro.Event_Date,
                        Event_DateType = ro.Event_DateType,
                        Event_Deleted = ro.Event_Deleted,
                        Event_DocumentPath = ro.Event_DocumentPath,
                        Event_ID = ro.Event_ID,
                        Event_Info = ro.Event_Info,
                        Event_Month = ro.Event_Month,
                        Event_Type = ro.Event_Type,
                        Event_UpdatedBy = ro.Event_UpdatedBy,
                        Event_UpdatedDate = ro.Event_UpdatedDate,
                        Event_Year = ro.Event_Year
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null idList, is logged and yields null rather than a
                // partial list.
                PodosatLogManager.LogManager.ParseError(ex, "GetEventsToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Exports reminders, filtering on Remi_PatientID after loading the whole Reminder table
        /// into memory.
        /// </summary>
        public static List<MSEReminders> GetPatientRemindersToExport(List<string> idList)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    var rList = dc.Reminder.Select(ro => ro).ToList();

                    var a = rList;
                    if (idList.Any(ro => ro == "AllPatients"))
                        a = rList;
                    else
                        a = rList.Where(ro => idList.Contains(ro.Remi_PatientID)).ToList();

                    // Deleted and completed reminders are both exported with their flags. The
                    // appointment, payment and practitioner IDs are copied unchanged, so they keep
                    // pointing at the source site's identifiers.
                    return a.Select(ro => new MSEReminders
                    {
                        Remi_PatientID = ro.Remi_PatientID,
                        Remi_AppointmentID = ro.Remi_AppointmentID,
                        Remi_Completed = ro.Remi_Completed,
                        Remi_CreatedBy = ro.Remi_CreatedBy,
                        Remi_CreatedDate = ro.Remi_CreatedDate,
                        Remi_Date = ro.Remi_Date,
                        Remi_Deleted = ro.Remi_Deleted,
                        Remi_ID = ro.Remi_ID,
                        Remi_Message = ro.Remi_Message,
                        Remi_PaymentID = ro.Remi_PaymentID,
                        Remi_PractitionerID = ro.Remi_PractitionerID,
                        Remi_UpdatedBy = ro.Remi_UpdatedBy,
                        Remi_UpdatedDate = ro.Remi_UpdatedDate
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // Same failure contract as the other exports: log, then return null.
                PodosatLogManager.LogManager.ParseError(ex, "GetPatientRemindersToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Exports workshop acquisitions. Unlike the three exports above, the patient filter here
        /// is part of the query itself.
        /// </summary>
        public static List<MSEAcquisitions> GetAcquisitionsToExport(List<string> idList)
        {

            try {
                using (var dc = new Podosat7Entities(MyConnectionString)) {
                    // Because Where runs on the DbSet before ToList, Entity Framework translates
                    // idList.Contains into a SQL IN list and fetches only matching rows. With
                    // "AllPatients" present, the whole table is read. An empty idList yields an
                    // empty list.
                    var rList = idList.Any(ro => ro == "AllPatients") ? dc.WorkshopAcquisitions.ToList() : dc.WorkshopAcquisitions.Where(ro => idList.Contains(ro.Acq_PatientID)).ToList();

                    // Acq_ObjectPath is exported as a stored path string; the referenced object is
                    // not read here.
                    return rList.Select(ro => new MSEAcquisitions {
                        Acq_AppointmentID = ro.Acq_AppointmentID,
                        Acq_PatientID = ro.Acq_PatientID,
                        Acq_Date = ro.Acq_Date,
                        Acq_Deleted = ro.Acq_Deleted,
                        Acq_ID = ro.Acq_ID,
                        Acq_ObjectPath = ro.Acq_ObjectPath,
                        Acq_ScanType = ro.Acq_ScanType,
                        Acq_Source = ro.Acq_Source,
                        Acq_Title = ro.Acq_Title
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                // A null idList or a query failure ends here and returns null.
                PodosatLogManager.LogManager.ParseError(ex, "GetAcquisitionsToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Exports workshop projects together with their pieces and thermo pieces. The patient
        /// filter runs in SQL, as in the acquisition export.
        /// </summary>
        public static List<MSEProjects> GetProjectsToExport(List<string> idList)
        {
            try {
                using (var dc = new Podosat7Entities(MyConnectionString)) {
                    var rList = idList.Any(ro => ro == "AllPatients") ? dc.WorkshopProject.ToList() : dc.WorkshopProject.Where(ro => idList.Contains(ro.Proj_PatientID)).ToList();

                    // The flat project fields are copied first. The child lists are filled
                    // afterwards because they need separate queries keyed by each project's ID.
                    var rreturn = rList.Select(ro => new MSEProjects {
                        Proj_PatientID = ro.Proj_PatientID,
                        Proj_AcquisitionID = ro.Proj_AcquisitionID,
                        Proj_AppointmentID = ro.Proj_AppointmentID,
                        Proj_Date = ro.Proj_Date,
                        Proj_ARC = ro.Proj_ARC,
                        Proj_BlockComment = ro.Proj_BlockComment,
                        Proj_ClientAccountNumber = ro.Proj_ClientAccountNumber,
                        Proj_ClientID = ro.Proj_ClientID,
                        Proj_ConfigurateurSemellesConfigID = ro.Proj_ConfigurateurSemellesConfigID,
                        Proj_CreatedBy = ro.Proj_CreatedBy,
                        Proj_CreatedDate = ro.Proj_CreatedDate,
                        Proj_Deleted = ro.Proj_Deleted,
                        Proj_Description = ro.Proj_Description,
                        Proj_FinitionID = ro.Proj_FinitionID,
                        Proj_FormID = ro.Proj_FormID,
                        Proj_ID = ro.Proj_ID,
                        Proj_LeftBaseHardness = ro.Proj_LeftBaseHardness,
                        Proj_LeftTemplateOrder = ro.Proj_LeftTemplateOrder,
                        Proj_MACTemplateID = ro.Proj_MACTemplateID,
                        Proj_ManifacturingType = ro.Proj_ManifacturingType,
                        Proj_MillingBlockDeliveryStatus = ro.Proj_MillingBlockDeliveryStatus,
                        Proj_MillingBlockID = ro.Proj_MillingBlockID,
                        Proj_MillingBlockImageName = ro.Proj_MillingBlockImageName,
                        Proj_MillingBlockName = ro.Proj_MillingBlockName,
                        Proj_ModelID = ro.Proj_ModelID,
                        Proj_ModelName = ro.Proj_ModelName,
                        Proj_Name = ro.Proj_Name,
                        Proj_OrderNo = ro.Proj_OrderNo,
                        Proj_PatientRef = ro.Proj_PatientRef,
                        Proj_PractitionerID = ro.Proj_PractitionerID,
                        Proj_Price = ro.Proj_Price,
                        Proj_Recover = ro.Proj_Recover,
                        Proj_RecoverComment = ro.Proj_RecoverComment,
                        Proj_RecoverMaterialID = ro.Proj_RecoverMaterialID,
                        Proj_RecoverMaterialName = ro.Proj_RecoverMaterialName,
                        Proj_RecoverMaterialRef = ro.Proj_RecoverMaterialRef,
                        Proj_RecoverMaterialThickness = ro.Proj_RecoverMaterialThickness,
                        Proj_Ref = ro.Proj_Ref,
                        Proj_RequestedDeliveryDate = ro.Proj_RequestedDeliveryDate,
                        Proj_RightBaseHardness = ro.Proj_RightBaseHardness,
                        Proj_RightTemplateOrder = ro.Proj_RightTemplateOrder,
                        Proj_SendPositifsToClient = ro.Proj_SendPositifsToClient,
                        Proj_ShippingDate = ro.Proj_ShippingDate,
                        Proj_ShoeNumber = ro.Proj_ShoeNumber,
                        Proj_Source = ro.Proj_Source,
                        Proj_Status = ro.Proj_Status,
                        Proj_SubTemplateID = ro.Proj_SubTemplateID,
                        Proj_Template = ro.Proj_Template,
                        Proj_TemplateComment = ro.Proj_TemplateComment,
                        Proj_TemplateMaterialID = ro.Proj_TemplateMaterialID,
                        Proj_TemplateSurface = ro.Proj_TemplateSurface,
                        Proj_TemplateThickness = ro.Proj_TemplateThickness,
                        Proj_ThermoFormingType = ro.Proj_ThermoFormingType,
                        Proj_ThermoModelModified = ro.Proj_ThermoModelModified,
                        Proj_TransmissionDate = ro.Proj_TransmissionDate,
                        Proj_Type = ro.Proj_Type,
                        Proj_UpdatedBy = ro.Proj_UpdatedBy,
                        Proj_UpdatedDate = ro.Proj_UpdatedDate,
                        Proj_ValidatedBy = ro.Proj_ValidatedBy,
                        Proj_ValidatedDate = ro.Proj_ValidatedDate,
                        Proj_VATIncludedPrice = ro.Proj_VATIncludedPrice,
                        Proj_VelcroBand = ro.Proj_VelcroBand
                    }).ToList();

                    // Each project triggers two more queries, so N projects cost 2N extra round
                    // trips. This loop must stay inside the using block, because GeneratePieces
                    // and GenerateThermoPieces reuse dc, which is disposed once the block ends.
                    foreach (var item in rreturn)
                    {
                        // item.Proj_ID was copied from the source row, so the child lookups match
                        // the database project even though item is a detached MSE object.
                        item.ProjectPieces = GeneratePieces(item, dc);
                        item.ProjectThermoPieces = GenerateThermoPieces(item, dc);
                    }

                    // A failure while loading any project's children drops the whole result: the
                    // exception reaches the catch below, and the method returns null, not a
                    // partial list.
                    return rreturn;
                }
            }
            catch (Exception ex)
            {
                // Errors from the two private helpers are also logged here, since those helpers
                // have no handler of their own.
                PodosatLogManager.LogManager.ParseError(ex, "GetProjectsToExport", false);
                return null;
            }
        }

        /// <summary>
        /// Returns all WorkshopProject_Piece rows whose Prpi_ProjectID equals the project's ID,
        /// including rows flagged as deleted. The projection to MSEProjectPieces runs inside the
        /// query, so only the listed columns are selected. A project with no pieces gets an empty
        /// list, not null. Any exception propagates to the caller.
        /// </summary>
        private static List<MSEProjectPieces> GeneratePieces(MSEProjects item, Podosat7Entities dc)
        {
            return dc.WorkshopProject_Piece.Where(ro => ro.Prpi_ProjectID == item.Proj_ID).Select(ro => new MSEProjectPieces {
                Prpi_ProjectID = ro.Prpi_ProjectID,
                Prpi_AboveTemplate = ro.Prpi_AboveTemplate,
                Prpi_CanPlaceAbove = ro.Prpi_CanPlaceAbove,
                Prpi_Comment = ro.Prpi_Comment,
                Prpi_Date = ro.Prpi_Date,
                Prpi_Deleted = ro.Prpi_Deleted,
                Prpi_Foot = ro.Prpi_Foot,
                Prpi_FromConfigSemelle = ro.Prpi_FromConfigSemelle,
                Prpi_Hardness = ro.Prpi_Hardness,
                Prpi_ID = ro.Prpi_ID,
                Prpi_ImagePath = ro.Prpi_ImagePath,
                Prpi_MaterialID = ro.Prpi_MaterialID,
                Prpi_Order = ro.Prpi_Order,
                Prpi_PieceBySize = ro.Prpi_PieceBySize,
                Prpi_PieceCode = ro.Prpi_PieceCode,
                Prpi_PieceDisplay = ro.Prpi_PieceDisplay,
                Prpi_PieceID = ro.Prpi_PieceID,
                Prpi_PieceType = ro.Prpi_PieceType,
                Prpi_Price = ro.Prpi_Price,
                Prpi_RefPieceID = ro.Prpi_RefPieceID,
                Prpi_StlPath = ro.Prpi_StlPath,
                Prpi_Thickness = ro.Prpi_Thickness
            }).ToList();
        }

        /// <summary>
        /// Same approach as GeneratePieces, for WorkshopProject_ThermoPieces keyed by
        /// Thpi_ProjectID. ThMp_CompositionID is carried over under its own prefix, as it stands. A
        /// project without thermo pieces gets an empty list.
        /// </summary>
        private static List<MSEProjectThermoPiece> GenerateThermoPieces(MSEProjects item, Podosat7Entities dc)
        {
            return dc.WorkshopProject_ThermoPieces.Where(ro => ro.Thpi_ProjectID == item.Proj_ID).Select(ro => new MSEProjectThermoPiece {
                Thpi_ProjectID = ro.Thpi_ProjectID,
                ThMp_CompositionID = ro.ThMp_CompositionID,
                Thpi_Comment = ro.Thpi_Comment,
                Thpi_Foot = ro.Thpi_Foot,
                Thpi_ID = ro.Thpi_ID,
                Thpi_ImagePath = ro.Thpi_ImagePath,
                Thpi_MaterialCompatibilityID = ro.Thpi_MaterialCompatibilityID,
                Thpi_MaterialLength = ro.Thpi_MaterialLength,
                Thpi_MaterialName = ro.Thpi_MaterialName,
                Thpi_MaterialRef = ro.Thpi_MaterialRef,
                Thpi_MaterialWidth = ro.Thpi_MaterialWidth,
                Thpi_Order = ro.Thpi_Order,
                Thpi_PairID = ro.Thpi_PairID,
                Thpi_PieceDisplay = ro.Thpi_PieceDisplay,
                Thpi_PieceID = ro.Thpi_PieceID,
                Thpi_PieceType = ro.Thpi_PieceType,
                Thpi_Price = ro.Thpi_Price,
                Thpi_Surface = ro.Thpi_Surface,
                Thpi_Thickness = ro.Thpi_Thickness,
                Thpi_UniqueID = ro.Thpi_UniqueID
            }).ToList();
        }

        /// <summary>
        /// Inserts an incoming patient only when no row with the same Pati_ID exists. An existing
        /// patient is left untouched and the method still returns true, so true means "present
        /// after the call", not "inserted". Ownership fields come from the importing practitioner
        /// pracID rather than from the source record.
        /// </summary>
        public static bool ImportPatientMultiSite(MSEPatient ro, string pracID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    var r = dc.Patient.FirstOrDefault(x => x.Pati_ID == ro.Pati_ID);
                    // The practitioner is looked up before the existence check, so this runs on
                    // every call. If it returns null and the patient is new, reading
                    // p.Prac_AgencyID throws, and the catch turns that into false.
                    var p = GetPractitionerByID(pracID);

                    if (r == null)
                    {
                        r = new Patient();
                        r.Pati_Address = ro.Pati_Address;
                        // The agency and, further down, the headquarters are taken from the
                        // importing practitioner, so the patient is attached to the receiving
                        // site's organisation.
                        r.Pati_AgencyID = p.Prac_AgencyID;
                        r.Pati_Alimentation = ro.Pati_Alimentation;
                        r.Pati_AnamnesisMemo = ro.Pati_AnamnesisMemo;
                        r.Pati_BirthDate = ro.Pati_BirthDate;
                        r.Pati_BirthName = ro.Pati_BirthName;
                        r.Pati_BirthPlace = ro.Pati_BirthPlace;
                        r.Pati_CarteVitaleID = ro.Pati_CarteVitaleID;
                        r.Pati_CityID = ro.Pati_CityID;
                        r.Pati_Contrindications = ro.Pati_Contrindications;
                        r.Pati_CountryCode = ro.Pati_CountryCode;
                        // CreatedBy and PracticionerID are both overwritten with pracID, while
                        // CreatedDate keeps the source site's value.
                        r.Pati_CreatedBy = pracID;
                        r.Pati_CreatedDate = ro.Pati_CreatedDate;
                        r.Pati_FamilialCadre = ro.Pati_FamilialCadre;
                        r.Pati_FirstName = ro.Pati_FirstName;
                        r.Pati_FirstNameIfDiff = ro.Pati_FirstNameIfDiff;
                        r.Pati_FootSize = ro.Pati_FootSize;
                        r.Pati_FullName = ro.Pati_FullName;
                        r.Pati_Gender = ro.Pati_Gender;
                        r.Pati_HeadQuarterID = p.Prac_HeadQuarterID;
                        r.Pati_Height = ro.Pati_Height;
                        r.Pati_Hobbies = ro.Pati_Hobbies;
                        // Pati_ID keeps the source value. This is what lets a repeated import find
                        // the row above and skip it, and what lets appointments carrying this
                        // patient ID refer to the same patient.
                        r.Pati_ID = ro.Pati_ID;
                        r.Pati_IMC = ro.Pati_IMC;
                        r.Pati_LastName = ro.Pati_LastName;
                        r.Pati_LastNameIfDiff = ro.Pati_LastNameIfDiff;
                        r.Pati_LifeLine = ro.Pati_LifeLine;
                        r.Pati_MailAddress = ro.Pati_MailAddress;
                        r.Pati_Memo = ro.Pati_Memo;
                        r.Pati_MobileNumber = ro.Pati_MobileNumber;
                        r.Pati_OfficeNumber = ro.Pati_OfficeNumber;
                        r.Pati_PhoneNumber = ro.Pati_PhoneNumber;
                        r.Pati_PhysicalActivitys = ro.Pati_PhysicalActivitys;
                        r.Pati_PostCode = ro.Pati_PostCode;
                        r.Pati_PracticionerID = pracID;
                        r.Pati_Precautions = ro.Pati_Precautions;
                        r.Pati_Profession = ro.Pati_Profession;
                        r.Pati_ProfessionelCadre = ro.Pati_ProfessionelCadre;
                        r.Pati_Reason = ro.Pati_Reason;
                        r.Pati_RedFlags = ro.Pati_RedFlags;
                        r.Pati_Remark = ro.Pati_Remark;
                        r.Pati_RemindNote = ro.Pati_RemindNote;
                        r.Pati_SecurityNumber = ro.Pati_SecurityNumber;
                        r.Pati_SentToFreeStep = ro.Pati_SentToFreeStep;
                        r.Pati_SentToSigmaRS = ro.Pati_SentToSigmaRS;
                        r.Pati_SigmaID = ro.Pati_SigmaID;
                        r.Pati_Sleeping = ro.Pati_Sleeping;
                        r.Pati_Sport1 = ro.Pati_Sport1;
                        r.Pati_Sport2 = ro.Pati_Sport2;
                        r.Pati_Status = ro.Pati_Status;
                        r.Pati_Title = ro.Pati_Title;
                        r.Pati_UsedName = ro.Pati_UsedName;
                        r.Pati_Various1 = ro.Pati_Various1;
                        r.Pati_Various2 = ro.Pati_Various2;
                        r.Pati_Various3 = ro.Pati_Various3;
                        r.Pati_Various4 = ro.Pati_Various4;
                        r.Pati_Weight = ro.Pati_Weight;
                        dc.Patient.Add(r);
                        // Each imported record is saved on its own. A constraint or database error
                        // on save is caught, and only this record fails, returning false.
                        dc.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                PodosatLogManager.LogManager.ParseError(ex, "ImportPatientsMultiSite", false);
                return false;
            }
        }

        /// <summary>
        /// Inserts a custom caption only when its Capt_ID is not yet present. Every field is copied
        /// as is, including Capt_Deleted and all language columns. No practitioner is involved, and
        /// an existing caption is never overwritten.
        /// </summary>
        public static bool ImportCustomCaptionMultiSite(MSECustomCaption ro)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    var r = dc.CustomCaption.FirstOrDefault(x => x.Capt_ID == ro.Capt_ID);

                    if (r == null)
                    {
                        r = new CustomCaption();
                        r.Capt_CH = ro.Capt_CH;
                        r.Capt_CS = ro.Capt_CS;
                        r.Capt_DE = ro.Capt_DE;
                        r.Capt_Deleted = ro.Capt_Deleted;
                        r.Capt_EN = ro.Capt_EN;
                        r.Capt_ES = ro.Capt_ES;
                        r.Capt_Family = ro.Capt_Family;
                        r.Capt_FR = ro.Capt_FR;
                        r.Capt_ID = ro.Capt_ID;
                        r.Capt_IT = ro.Capt_IT;
                        r.Capt_JA = ro.Capt_JA;
                        r.Capt_NL = ro.Capt_NL;
                        r.Capt_Order = ro.Capt_Order;
                        r.Capt_PL = ro.Capt_PL;
                        r.Capt_PT = ro.Capt_PT;
                        r.Capt_Tag = ro.Capt_Tag;
                        r.Capt_TR = ro.Capt_TR;
                        dc.CustomCaption.Add(r);
                        // A duplicate ID that slips past the lookup, or any save error, ends in
                        // the catch and returns false.
                        dc.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                PodosatLogManager.LogManager.ParseError(ex, "ImportCustomCaptionsMultiSite", false);
                return false;
            }
        }

        /// <summary>
        /// Inserts an appointment only when its Appo_ID is new, using pracID as creator and
        /// practitioner and that practitioner's agency. Appo_PatientID is copied without checking
        /// the Patient table here. If the database enforces that link, the patient must be imported
        /// first, or the save fails and false is returned.
        /// </summary>
        public static bool ImportAppointmentMultiSite(MSEAppointment ro, string pracID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    // The practitioner lookup happens before the existence check. A null result
                    // only matters for a new appointment, where p.Prac_AgencyID throws and the
                    // method returns false.
                    var p = GetPractitionerByID(pracID);
                    var r = dc.Appointment.FirstOrDefault(x => x.Appo_ID == ro.Appo_ID);

                    if (r == null)
                    {
                        r = new Appointment();
                        r.Appo_PatientID = ro.Appo_PatientID;
                        r.Appo_AgencyID = p.Prac_AgencyID;
                        r.Appo_CreatedBy = pracID;
                        r.Appo_CreatedDate = ro.Appo_CreatedDate;
                        r.Appo_Duration = ro.Appo_Duration;
                        r.Appo_ID = ro.Appo_ID;
                        r.Appo_Order = ro.Appo_Order;
                        r.Appo_PracticionnerID = pracID;
                        // Room, type ID and order are copied unchanged from the source, so they
                        // refer to values as defined at the exporting site.
                        r.Appo_Room = ro.Appo_Room;
                        r.Appo_StartDate = ro.Appo_StartDate;
                        r.Appo_Status = ro.Appo_Status;
                        r.Appo_Subject = ro.Appo_Subject;
                        // Appo_Synchronised keeps the source flag instead of being reset on
                        // arrival.
                        r.Appo_Synchronised = ro.Appo_Synchronised;
                        r.Appo_TypeID = ro.Appo_TypeID;

                        dc.Appointment.Add(r);
                        dc.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                PodosatLogManager.LogManager.ParseError(ex, "ImportAppointmentMultiSite", false);
                return false;
            }
        }

        /// <summary>
        /// Inserts an appointment type when its Apty_ID is absent, copying label, duration, room
        /// code and the deleted flag. An existing type is left unchanged and true is returned.
        /// </summary>
        public static bool ImportAppointmentTypeMultiSite(MSEAppointmentType ro)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    var r = dc.AppointmentType.FirstOrDefault(x => x.Apty_ID == ro.Apty_ID);

                    if (r == null)
                    {
                        r = new AppointmentType();
                        r.Apty_Deleted = ro.Apty_Deleted;
                        r.Apty_Duration = ro.Apty_Duration;
                        r.Apty_ID = ro.Apty_ID;
                        r.Apty_Label = ro.Apty_Label;
                        r.Apty_RoomCode = ro.Apty_RoomCode;

                        dc.AppointmentType.Add(r);
                        // Saved per record; a failure is logged and reported as false.
                        dc.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                PodosatLogManager.LogManager.ParseError(ex, "ImportAppointmentType", false);
                return false;
            }
        }

        /// <summary>
        /// Inserts one protocoled examination answer when its Prer_ID is new. CreatedBy is set to
        /// pracID, while the appointment, question, answer, child IDs and score are copied from the
        /// source.
        /// </summary>
        public static bool ImportProtocoledExaminationMultiSite(MSEProtocoledExaminationResults ro, string pracID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    GetPractitionerByID(pracID);
                    var r = dc.ProtocoledExaminationResults.FirstOrDefault(x => x.Prer_ID == ro.Prer_ID);

                    if (r == null)
                    {
                        r = new ProtocoledExaminationResults();
                        r.Prer_AppointmentID = ro.Prer_AppointmentID;
                        r.Prer_AnswerID = ro.Prer_AnswerID;
                        r.Prer_ChildID = ro.Prer_ChildID;
                        // Only the creator is replaced here; unlike patients and appointments, no
                        // agency field is written for this record.
                        r.Prer_CreatedBy = pracID;
                        r.Prer_CreatedDate = ro.Prer_CreatedDate;
                        r.Prer_ID = ro.Prer_ID;
                        r.Prer_QuestionID = ro.Prer_QuestionID;
                        r.Prer_Score = ro.Prer_Score;
                        dc.ProtocoledExaminationResults.Add(r);
                        // Each answer row is saved individually, so importing a full examination
                        // takes one call and one save per answer.
                        dc.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any error is logged and reported as false; an already-present result still
                // returns true.
                PodosatLogManager.LogManager.ParseError(ex, "ImportProtocoledExamination", false);
                return false;
            }
        }
    }
}
