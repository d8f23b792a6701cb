/*
 * Copies records received from another site into the local database and gathers a patient's exam
 * rows into document entries. Every method opens its own Podosat7Entities context with the
 * connection string shared with PodosatDataProvider, so each call is independent and needs no
 * prior setup. The four import methods share one pattern: look up the incoming ID, insert a copy
 * only if it is absent, save, and report success as a bool, logging and returning false on any
 * exception. GetAllExamOfPatients walks a patient's appointments and turns each exam table's rows
 * into DocumentVM items tagged with an ExamType.
 */
using ZalsatiaUtilities;
using P7DataCenter.CustomClasses;
using P7DataCenter.Models;
using P7DataCenter.MultiSiteExport;
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.EntityClient;
using System.Data.SqlClient;
using System.Linq;

namespace P7DataCenter
{
    /// <summary>
    /// Interface between the Entity Framework (EF) model and the Telderex Program
    /// </summary>
    public partial class TelderexDataProvider
    {
        #region Constructors
     
        /// <summary>
        /// Tags which exam a DocumentVM came from. Values are given explicitly, so each member
        /// keeps its integer even if members are reordered; Front and Back both come from EX_Body
        /// rows.
        /// </summary>
        public enum ExamType
        {
            Walking = 0,
            Shoes = 1,
            Front = 2,
            Back = 3,
            PlumbLine = 4,
            Podoscopic = 5,
            Pedicury = 6
        }

        /// <summary>
        /// Read afresh on every get from PodosatDataProvider, so both providers open their contexts
        /// against the same database.
        /// </summary>
        private static string MyConnectionString
        {
            get { return PodosatDataProvider.MyConnectionString; }
        }

        #endregion

        #region Import from MultiSite

        /// <summary>
        /// Inserts a patient-pathology link only when no row with ro.Papa_ID exists; an existing
        /// row is left untouched, not updated, and the method still returns true. Example: two
        /// calls with the same Papa_ID insert once, and both return true. Only the patient, ID and
        /// pathology fields are copied.
        /// </summary>
        public static bool ImportPatientPathologiesMultiSite(MSEPatientPathologie ro)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    Patient_Pathology local = dc.Patient_Pathology.FirstOrDefault(x => x.Papa_ID == ro.Papa_ID);

                    if(local == null)
                    {
                        local = new Patient_Pathology()
                        {
                            Papa_PatientID = ro.Papa_PatientID,
                            Papa_ID = ro.Papa_ID,
                            Papa_PathologyID = ro.Papa_PathologyID                           
                        };

                        dc.Patient_Pathology.Add(local);
                        // Saving inside the if means a call that finds an existing row makes no
                        // write at all.
                        dc.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                // Any failure, including a query or save error, is logged through ParseError and
                // turned into a false result.
                TelderexLogManager.LogManager.ParseError(e, "ImportPathientPathologiesMultiSite", false);
                return false;
            }
        }

        /// <summary>
        /// Same insert-if-absent rule, keyed on ro.Event_ID. Event_CreatedBy is set from the pracID
        /// argument, not from the source record, while the created date still comes from ro.
        /// </summary>
        public static bool ImportPatientEventsMultiSite(MSEPatientEvents ro, string pracID)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    PatientEvents local = dc.PatientEvents.FirstOrDefault( x => x.Event_ID == ro.Event_ID);
                    if(local == null)
                    {
                        local = new PatientEvents()
                        {
                            Event_PatientID = ro.Event_PatientID,
                            Event_CreatedBy = pracID,
                            Event_CreatedDate = ro.Event_CreatedDate,
                            Event_Date = ro.Event_Date,
                            Event_DateType = ro.Event_DateType,
                            Event_Deleted = ro.Event_Deleted,
                            Event_DocumentPath = ro.Event_DocumentPath,
                            Event_ID = ro.Event_ID,
                            Event_Info = ro.Event_Info,
                            Event_Month = ro.Event_Month,
                            Event_Type = ro.Event_Type,
                            Event_Year = ro.Event_Year
                        };

                        dc.PatientEvents.Add(local);
                        dc.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                TelderexLogManager.LogManager.ParseError(e, "ImportPatientEventsMultiSite", false);
                return false;
            }
        }

        /// <summary>
        /// Insert-if-absent on ro.Remi_ID; as with events, Remi_CreatedBy takes pracID while
        /// Remi_PractitionerID is copied from the source, so the two may differ.
        /// </summary>
        public static bool ImportPatientReminderMultiSite(MSEReminders ro, string pracID)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    Reminder local = dc.Reminder.FirstOrDefault(x => x.Remi_ID == ro.Remi_ID);
                    if(local == null)
                    {
                        local = new Reminder()
                        {
                            Remi_PatientID = ro.Remi_PatientID,                          
                            Remi_AppointmentID = ro.Remi_AppointmentID,
                            Remi_Completed = ro.Remi_Completed,
                            Remi_CreatedBy = pracID,
                            Remi_CreatedDate = ro.Remi_CreatedDate,
                            Remi_Date = ro.Remi_Date,
                            Remi_Deleted = ro.Remi_Deleted,
                            Remi_ID = ro.Remi_ID,
                            Remi_Message = ro.Remi_Message,
                            Remi_PaymentID = ro.Remi_PaymentID,
                            Remi_PractitionerID = ro.Remi_PractitionerID
                        };

                        dc.Reminder.Add(local);
                        dc.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                TelderexLogManager.LogManager.ParseError(e, "ImportPatientReminderMultiSite", false);
                return false;
            }
        }

        /// <summary>
        /// Insert-if-absent on ro.Acq_ID; the object path is copied only as a string, and no file
        /// at that path is checked or moved here.
        /// </summary>
        public static bool ImportAcquisitionsMultiSite(MSEAcquisitions ro)
        {
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    WorkshopAcquisitions local = dc.WorkshopAcquisitions.FirstOrDefault(x => x.Acq_ID == ro.Acq_ID);

                    if(local == null)
                    {
                        local = new WorkshopAcquisitions()
                        {
                            Acq_AppointmentID = ro.Acq_AppointmentID,
                            Acq_PatientID = ro.Acq_PatientID,
                            Acq_Date = ro.Acq_Date,
                            Acq_Deleted = ro.Acq_Deleted,
                            Acq_ID = ro.Acq_ID,
                            Acq_ObjectPath = ro.Acq_ObjectPath,
                            Acq_ScanType = ro.Acq_ScanType,
                            Acq_Source = ro.Acq_Source,
                            Acq_Title = ro.Acq_Title                          
                        };

                        dc.WorkshopAcquisitions.Add(local);
                        dc.SaveChanges();
                    }

                    return true;
                }
            }
            catch (Exception e)
            {
                TelderexLogManager.LogManager.ParseError(e, "ImportAcquisitionsMultiSite", false);
                return false;
            }
        }
        #endregion

        #region Documents

        /// <summary>
        /// Returns one DocumentVM per exam row across the patient's appointments, plus a second
        /// item for each EX_Body row. Only appointments whose Appo_Deleted is null are read, so one
        /// marked false is skipped as well as one marked true; exam rows are not filtered by any
        /// flag. With no matching appointment, or on an error, the list is empty or holds what was
        /// gathered before the failure; it is never null.
        /// </summary>
        public static List<DocumentVM> GetAllExamOfPatients(string patientID)
        {
            List<DocumentVM> output = new List<DocumentVM>();
            try
            {
                using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
                {
                    // The appointments are loaded into a list first, and then each one triggers
                    // six queries of its own, so N appointments cost 6N further round trips.
                    List<Appointment> appointments = dc.Appointment.Where(ro => ro.Appo_Deleted == null && ro.Appo_PatientID == patientID).ToList();

                    // Each exam of each appointment becomes one document; an EX_Body row gives a
                    // Front and a Back document, as in GetExaminationHistory.
                    foreach (Appointment appointment in appointments)
                    {
                        // The appointment's ID serves both as the filter for each exam table and
                        // as the AppointmentID of every item built in this pass.
                        string appoID = appointment.Appo_ID;
                        // ToList runs the query first, so the DocumentVM projection happens in
                        // memory. Output is ordered per appointment, then Walking, Shoes, Front,
                        // Back, PlumbLine, Podoscopic, Pedicury; the appointments themselves come
                        // in whatever order the database returns, as no OrderBy is applied. The
                        // walking exam's date is read from CreatedDate.
                        output.AddRange(dc.EX_Marche.Where(ro => ro.Exma_AppointmentID == appoID).ToList().Select(ro => new DocumentVM()
                        {
                            ID = ro.Exma_ID,
                            AppointmentID = appoID,
                            Title = ro.Ex_Title,
                            Date = ro.CreatedDate,
                            Type = ExamType.Walking
                        }));
                        output.AddRange(dc.EX_Shoe.Where(ro => ro.Exsh_AppointmentID == appoID).ToList().Select(ro => new DocumentVM()
                        {
                            ID = ro.Exsh_ID,
                            AppointmentID = appoID,
                            Title = ro.Ex_Title,
                            Date = ro.Exsh_CreatedDate,
                            Type = ExamType.Shoes
                        }));
                        // Loaded once and projected twice, so both passes see the same rows
                        // without a second query.
                        List<EX_Body> bodies = dc.EX_Body.Where(ro => ro.Exbo_AppointmentID == appoID).ToList();
                        output.AddRange(bodies.Select(ro => new DocumentVM()
                        {
                            ID = ro.Exbo_ID,
                            AppointmentID = appoID,
                            Title = ro.Ex_Title,
                            Date = ro.Exbo_CreatedDate,
                            Type = ExamType.Front
                        }));
                        // The Back item reuses Exbo_ID, so Front and Back entries share an ID and
                        // only Type tells them apart; its title comes from Ex_BackTitle. Example:
                        // an appointment with one EX_Body row and one EX_Shoe row yields three
                        // items: Shoes, Front, Back.
                        output.AddRange(bodies.Select(ro => new DocumentVM()
                        {
                            ID = ro.Exbo_ID,
                            AppointmentID = appoID,
                            Title = ro.Ex_BackTitle,
                            Date = ro.Exbo_CreatedDate,
                            Type = ExamType.Back
                        }));
                        output.AddRange(dc.EX_PlumbLine.Where(ro => ro.Expl_AppointmentID == appoID).ToList().Select(ro => new DocumentVM()
                        {
                            ID = ro.Expl_ID,
                            AppointmentID = appoID,
                            Title = ro.Ex_Title,
                            Date = ro.Expl_CreatedDate,
                            Type = ExamType.PlumbLine
                        }));
                        output.AddRange(dc.EXPodoscopic.Where(ro => ro.Expo_AppointmentID == appoID).ToList().Select(ro => new DocumentVM()
                        {
                            ID = ro.Expo_ID,
                            AppointmentID = appoID,
                            Title = ro.Ex_Title,
                            Date = ro.Expo_CreatedDate,
                            Type = ExamType.Podoscopic
                        }));
                        output.AddRange(dc.EX_Pedicurie.Where(ro => ro.Exsp_AppointmentID == appoID).ToList().Select(ro => new DocumentVM()
                        {
                            ID = ro.Exsp_ID,
                            AppointmentID = appoID,
                            Title = ro.Ex_Title,
                            Date = ro.Exsp_CreatedDate,
                            Type = ExamType.Pedicury
                        }));
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed; the method falls through and returns whatever
                // was added before the failure.
                TelderexLogManager.LogManager.ParseError(e, "GetAllExamOfPatient", false);
            }
            return output;
        }

        #endregion
    }
}
