/*
 * Static data-access helpers for captions, mail settings, appointment slots, per-PC selections and
 * notifications, templates and patients. Each method opens its own Podosat7Entities context on
 * MyConnectionString, runs one query or update and disposes the context before returning, so no
 * state is shared between calls. Captions and most patient records are soft-deleted: a deleted
 * flag is set, and readers keep only rows whose flag is null. Methods with a try block pass errors
 * to ParseError and return false, null or the partial result; the others let exceptions reach the
 * caller.
 */
using PodosatLogManager;
using P7DataCenter;
using System;
using System.Collections.Generic;
using System.Linq;
using P7DataCenter.CustomClasses;
using P7DataCenter.Models;
using P7DataCenter.Helpers;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        #region Captions
        /// <summary>
        /// Delete caption
        /// </summary>
        /// <param name="family"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static bool DeleteCaption(string family, string code)
        {
            try
            {
                using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
                {
                    // The lookup does not filter on Capt_Deleted, so an already deleted caption is
                    // found again, re-flagged, and the method still returns true.
                    CustomCaption currentCaption = dataProvider.CustomCaption.Where(ro => ro.Capt_Family == family && ro.Capt_Code == code).FirstOrDefault();
                    if (currentCaption != null)
                    {
                        // A soft delete: the row stays in the table, and GetCaption and
                        // GetAllCaptions hide it because they keep only rows whose Capt_Deleted is
                        // null.
                        currentCaption.Capt_Deleted = true;
                        dataProvider.SaveChanges();
                        return true;
                    }
                    // False covers both "no caption with this family and code" and, through the
                    // catch, any database error, so callers cannot tell them apart.
                    return false;
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("DeleteCaption");
                return false;
            }
        }

        /// <summary>
        /// Get caption by family and code
        /// </summary>
        /// <param name="language"></param>
        /// <param name="family"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetCaptionByFamilyAndCode(string language, string family, string code)
        {
            // The text comes from ContentHelper, not from this provider's own query. When no
            // content is returned the caller gets the placeholder "-".
            CaptionVM caption = ContentHelper.GetCurrentContentByFamilyAndCode(language, family, code);
            if (caption != null)
            {
                return caption.Display;
            }
            return "-";
        }

        /// <summary>
        /// Get caption by family and code
        /// </summary>
        /// <param name="family"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static CustomCaption GetCaption(string family, string code)
        {
            // Returns the tracked entity, but its context is disposed on return, so edits to it
            // are not saved through this context.
            using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
            {
                return dataProvider.CustomCaption.Where(ro => ro.Capt_Family == family && ro.Capt_Code == code && ro.Capt_Deleted == null).FirstOrDefault();
            }
        }

        /// <summary>
        /// Get caption by Code and Family
        /// </summary>
        /// <param name="language"></param>
        /// <param name="code"></param>
        /// <param name="family"></param>
        /// <returns></returns>
        public static string GetCaptionByCodeAndFamily(string language, string code, string family)
        {
            // Same lookup with the parameters in code-then-family order. A miss yields "?" here,
            // unlike the "-" that GetCaptionByFamilyAndCode returns.
            var caption = ContentHelper.GetCurrentContentByCodeAndFamily(language, code, family);
            if (caption != null)
            {
                return caption.Display;
            }
            return "?";
        }

        /// <summary>
        /// Get All captions
        /// </summary>
        /// <returns></returns>
        public static List<CaptionVM> GetAllCaptions(string language)
        {
            using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
            {
                // Display is filled from the Capt_FR column for every row, and only captions not
                // soft-deleted are listed.
                return dataProvider.CustomCaption.Where(ro => ro.Capt_Deleted == null).Select(ro => new CaptionVM
                {
                    Code = ro.Capt_Code,
                    Display = ro.Capt_FR,
                    Family = ro.Capt_Family,
                }).ToList();
            }
        }

        /// <summary>
        /// Get all caption IDs
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllCaptionIDs()
        {
            using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
            {
                // Unlike the other caption readers, this one has no Capt_Deleted filter, so IDs of
                // soft-deleted captions are included.
                return dataProvider.CustomCaption.Select(ro => ro.Capt_ID).ToList();
            }
        }

        /// <summary>
        /// Get countries
        /// </summary>
        /// <param name="currentLanguage"></param>
        /// <returns></returns>

        public static List<CaptionVM> GetCountries(string currentLanguage)
        {
            using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
            {
                // The result comes entirely from GetCaptionsByFamily with the family "country".
                // The context opened around the call is not passed to it.
                return GetCaptionsByFamily(currentLanguage, "country");
            }
        }
        #endregion

        #region Mail
        /// <summary>
        /// Get mail config
        /// </summary>
        /// <returns></returns>
        public static MailConfiguration GetMailConfig()
        {
            try
            {
                using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
                {
                    // The query has no ordering, so if several configuration rows exist, whichever
                    // the database returns first is used. Null means no rows or an error.
                    return dataProvider.MailConfiguration.Select(ro => ro).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetMailConfig");
                return null;
            }
        }

        /// <summary>
        /// Inser or Update Mail config
        /// </summary>
        /// <param name="currentConfig"></param>
        /// <returns></returns>
        public static MailConfiguration InserOrUpdateMailConfig(MailConfiguration currentConfig)
        {
            try
            {
                using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
                {
                    // Matching is by Mail_ID only. A config whose ID is not in the table is
                    // inserted as-is, and the same object is returned.
                    MailConfiguration entity = dataProvider.MailConfiguration.Where(ro => ro.Mail_ID == currentConfig.Mail_ID).FirstOrDefault();
                    if (entity == null)
                    {
                        dataProvider.MailConfiguration.Add(currentConfig);
                        dataProvider.SaveChanges();
                        return currentConfig;
                    }
                    else
                    {
                        // The six copied fields include the password. Mail_ID itself is never
                        // changed, and the tracked entity, not the argument, is returned.
                        entity.Mail_OutgoingServer = currentConfig.Mail_OutgoingServer;
                        entity.Mail_Port = currentConfig.Mail_Port;
                        entity.Mail_Sender = currentConfig.Mail_Sender;
                        entity.Mail_SSL = currentConfig.Mail_SSL;
                        entity.Mail_Title = currentConfig.Mail_Title;
                        entity.Mai_Password = currentConfig.Mai_Password;
                        dataProvider.SaveChanges();
                        return entity;
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("InserOrUpdateMailConfig");
                return null;
            }
        }

        #endregion

        #region Appointment

        /// <summary>
        /// Get available slots in current date
        /// </summary>
        /// <param name="practitionerID"></param>
        /// <param name="roomID"></param>
        /// <param name="duration"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public static List<DateTime> GetAvailableSlots(string practitionerID, string roomID, int duration, DateTime endDate)
        {
            // The search starts at the current minute with seconds dropped. For example, 14:37:52
            // becomes 14:37:00.
            DateTime startDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, 0);
            // The scan window ends one hour after endDate. Appointments are read up to that point
            // as well.
            DateTime end = endDate.AddHours(1);

            List<DateTime> availableSlots = new List<DateTime>();
            try
            {
                //stop hour = 20

                using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
                {
                    // An empty practitionerID matches any appointment that has a practitioner, and
                    // an empty roomID matches any room. Only appointments starting strictly after
                    // startDate are read.
                    var query = dataProvider.VAppointment.Where(ro => ro.Appo_StartDate > startDate && ro.Appo_StartDate < end
                            && (practitionerID.Length > 0 ? ro.Appo_PracticionnerID == practitionerID : ro.Appo_PracticionnerID != null)
                            && (roomID.Length > 0 ? ro.RoomID == roomID : true)).ToList();

                    // Each appointment becomes a start/end interval. A row with a null start or
                    // duration makes .Value throw, and the catch then returns the still-empty
                    // list.
                    List<AppointmentSlot> schedule = new List<AppointmentSlot>();
                    foreach (var q in query)
                    {
                        schedule.Add(new AppointmentSlot
                        {
                            StartDate = q.Appo_StartDate.Value,
                            Duration = q.Appo_Duration.Value,
                            EndDate = q.Appo_StartDate.Value.AddMinutes(q.Appo_Duration.Value)
                        });
                    }

                    // The working day runs from 08:00 to 20:00. An hour of 20 or later jumps to
                    // 08:00 the next day, and an hour before 8 is shifted forward while keeping
                    // its minutes, so 06:30 becomes 08:30.
                    while (startDate < end)
                    {
                        //set to 1 minute after start hour
                        if (startDate.Hour >= 20)
                        {
                            startDate = new DateTime(startDate.AddDays(1).Year, startDate.AddDays(1).Month, startDate.AddDays(1).Day, 8, 0, 0);
                        }
                        else if (startDate.Hour < 8)
                        {
                            startDate = startDate.AddHours(8 - startDate.Hour);
                        }

                        // This one-minute step runs on every pass, so the loop always moves
                        // forward even when every candidate is busy. After a rollover the first
                        // candidate is 08:01. A start of 19:59 passes the hour check and yields a
                        // 20:00 candidate.
                        startDate = startDate.AddMinutes(1);

                        //enddate
                        DateTime endLimit = startDate.AddMinutes(duration);

                        //does exist in query
                        var exist = schedule.Any(ro => startDate < ro.EndDate && ro.StartDate < endLimit);

                        // Overlap is tested on half-open intervals: a slot ending exactly when an
                        // appointment starts counts as free. For a 30-minute request at 09:01
                        // against an appointment from 09:31 to 10:00, endLimit is 09:31, which is
                        // not before 09:31, so the slot is kept.
                        if (!exist)
                        {
                            availableSlots.Add(startDate);
                            // After a free slot, the jump of duration + 5 plus the next loop's one
                            // minute spaces offered starts by duration + 6. With 30 minutes, 09:01
                            // is followed by a 09:37 candidate.
                            startDate = startDate.AddMinutes(duration + 5);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetAvailableSlots");
            }

            // On an error, the slots collected before the failure are still returned after being
            // logged.
            return availableSlots;
        }
        #endregion

        #region Current selection & PCs
        /// <summary>
        /// Inser or Update Selection
        /// </summary>
        /// <param name="practitionerID"></param>
        /// <param name="selection"></param>
        public static void InsertOrUpdateCurrentSelection(string practitionerID, CurrentSelection selection)
        {
            try
            {
                using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
                {
                    // A selection is keyed by practitioner and PC name. On insert, practitionerID
                    // is used only for this lookup, so the stored row's practitioner comes from
                    // selection.Select_PractitionerID, which must already be set for later lookups
                    // to find it.
                    CurrentSelection entity = dataProvider.CurrentSelection.Where(ro => ro.Select_PractitionerID == practitionerID && ro.Select_PCName == selection.Select_PCName).FirstOrDefault();
                    if (entity == null)
                    {
                        // A new record gets a fresh GUID string as its ID, overwriting any ID the
                        // caller set.
                        selection.Select_ID = Guid.NewGuid().ToString();
                        dataProvider.CurrentSelection.Add(selection);
                    }
                    else
                    {
                        entity.Select_PatientID = selection.Select_PatientID;
                        entity.Select_AppointmentID = selection.Select_AppointmentID;
                        entity.Select_Location = selection.Select_Location;
                        entity.Select_PCName = selection.Select_PCName;
                    }
                    // A single SaveChanges covers both the insert and the update path. Failures
                    // are logged and not reported to the caller.
                    dataProvider.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("InsertOrUpdateCurrentSelection");
            }
        }

        /// <summary>
        /// Get current selection for PC
        /// </summary>
        /// <param name="pcName"></param>
        /// <param name="practitionerID"></param>
        /// <returns></returns>
        public static List<CurrentSelection> GetOtherPCSelection(string pcName, string practitionerID)
        {
            try
            {
                using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
                {
                    // Patient and Appointment are eager-loaded because the context is disposed on
                    // return, and navigation properties could not be loaded afterwards. Only the
                    // same practitioner's selections on other PCs that have a location are
                    // returned.
                    return dataProvider.CurrentSelection.Include("Patient").Include("Appointment").Where(ro => ro.Select_PCName != pcName && ro.Select_PractitionerID == practitionerID && ro.Select_Location != null).ToList();
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetOtherPCSelection");
                return null;
            }
        }

        /// <summary>
        /// Reading consumes the queue: the newest notification for the PC is returned, and every
        /// notification for that PC, older ones included, is deleted.
        /// </summary>
        public static Notifications GetLastNotification(string pcName)
        {
            try
            {
                using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
                {
                    // The newest row must be read into memory before the delete runs. Otherwise
                    // nothing would be left to return. With no rows, the result is null and the
                    // delete affects nothing.
                    var notification = dataProvider.Notifications.Where(ro => ro.Notif_PCName == pcName).OrderByDescending(ro => ro.Notif_Date).FirstOrDefault();
                    // The PC name is passed as a SQL parameter through the {0} placeholder, not
                    // spliced into the text.
                    dataProvider.Database.ExecuteSqlCommand("DELETE FROM Notifications WHERE Notif_PCName = {0}", pcName);
                    return notification;
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetNotification");
                return null;
            }
        }

        #endregion

        #region Templates

        /// <summary>
        /// Get template dimension coefficients
        /// </summary>
        /// <returns></returns>
        public static List<TemplateDimensionCoeficients> GetTemplateCoeficients()
        {
            using (Podosat7Entities dataprovider = new Podosat7Entities(MyConnectionString))
            {
                // Coefficients are sorted by ascending Coef_Size. No try block is present, so
                // database errors reach the caller.
                return dataprovider.TemplateDimensionCoeficients.OrderBy(ro => ro.Coef_Size).ToList();
            }
        }
        #endregion

        #region Patients

        /// <summary>
        /// Récuperer tout les patients
        /// </summary>
        /// <returns></returns>
        public static List<PatientVM> GetAllPatients()
        {
            using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
            {
                // SqlQuery maps columns to PatientVM by name, hence the Status and ShoeSize
                // aliases. The left joins keep patients with no city or status (those fields are
                // null), and a null foot size becomes 0. The caption join has no Capt_Deleted
                // filter, and duplicate codes in the Pati_Status family would list a patient once
                // per match.
                var sql = "SELECT Pati_FirstName, Pati_LastName, Pati_ID, City_Name, Pati_BirthDate, Pati_CarteVitaleID, Pati_MobileNumber, c.Capt_FR AS Status, CAST(COALESCE(Pati_FootSize, 0) AS INTEGER) AS ShoeSize FROM Patient" +
                    " LEFT OUTER JOIN City ON Pati_CityID = City_ID LEFT OUTER JOIN CustomCaption AS c ON Pati_Status = c.Capt_Code AND Capt_Family = 'Pati_Status' WHERE Pati_Deleted IS NULL ORDER BY Pati_LastName, Pati_FirstName";
                return dataProvider.Database.SqlQuery<PatientVM>(sql).ToList();
            }
        }

        /// <summary>
        /// Get all patient's reminders
        /// </summary>
        /// <param name="pati_ID"></param>
        /// <returns></returns>
        public static List<Reminder> GetRemindersOfPatient(string pati_ID)
        {
            using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
            {
                // Only reminders not soft-deleted are kept, earliest date first.
                return dataProvider.Reminder.Where(ro => ro.Remi_Deleted == null && ro.Remi_PatientID == pati_ID).OrderBy(ro => ro.Remi_Date).ToList();
            }
        }

        /// <summary>
        /// Get all patient's events
        /// </summary>
        /// <param name="pati_ID"></param>
        /// <returns></returns>
        public static List<PatientEvents> GetEventsOfPatient(string pati_ID)
        {
            using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
            {
                // Events are listed newest first, excluding soft-deleted ones.
                return dataProvider.PatientEvents.Where(ro => ro.Event_Deleted == null && ro.Event_PatientID == pati_ID).OrderByDescending(ro => ro.Event_Date).ToList();
            }
        }

        /// <summary>
        /// Only the document path column is cleared, and the event itself stays. If no event has
        /// this ID, FirstOrDefault yields null, and the assignment throws NullReferenceException to
        /// the caller.
        /// </summary>
        public static void DeleteDocumentOfEvent(String eventId) {
            using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
            {
                var pevent = dataProvider.PatientEvents.Where(ro => ro.Event_ID == eventId).FirstOrDefault();
                pevent.Event_DocumentPath = null;
                dataProvider.SaveChanges();
            }
        }
        /// <summary>
        /// Get medical team of patient
        /// </summary>
        /// <param name="pati_ID"></param>
        /// <param name="language"></param>
        /// <returns></returns>
        public static List<MedicalTeamVM> GetMedicalTeamOfPatient(string pati_ID, string language)
        {
            using (Podosat7Entities dataProvider = new Podosat7Entities(MyConnectionString))
            {
                // The inner join drops patient–prescriber links whose prescriber row is missing.
                // MainDoctor is true only when the nullable flag is exactly true, so null maps to
                // false.
                List<MedicalTeamVM> medicalTeamVM = (from patp in dataProvider.Patient_Prescriber
                                                     join pres in dataProvider.Prescriber on patp.Papr_PrescriberID equals pres.Pres_ID
                                                     where patp.Papr_PatientID == pati_ID
                                                     orderby pres.Pres_FullName
                                                     select new MedicalTeamVM
                                                     {
                                                         PrescriptorID = patp.Papr_PrescriberID,
                                                         TypeCode = patp.Papr_Type,
                                                         FullName = pres.Pres_FullName,
                                                         ID = patp.Papr_ID,
                                                         PatientID = patp.Papr_PatientID,
                                                         Profession = pres.Pres_Profession,
                                                         MainDoctor = patp.Papr_MainDoctor == true
                                                     }).ToList();

                // Codes are turned into display text after the query, one caption lookup per field
                // per row. Profession is overwritten in place from its code to its label, and an
                // unknown code becomes "-".
                foreach (var item in medicalTeamVM)
                {
                    item.Type = PodosatDataProvider.GetCaptionByFamilyAndCode(language, "PatiPres_Title", item.TypeCode);
                    item.Profession = PodosatDataProvider.GetCaptionByFamilyAndCode(language, "speciality", item.Profession);
                }
                return medicalTeamVM;
            }
        }
        #endregion
    }
}
