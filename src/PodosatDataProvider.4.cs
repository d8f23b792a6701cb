/*
 * Static data access for patients, household members, appointments and profile parameters. Each
 * method opens its own Podosat7Entities context on MyConnectionString, does one read or write, and
 * disposes the context, so no entity tracking carries over between calls. Most methods catch every
 * exception, log it through LogManager.ParseError, and then return null, false, "error" or an
 * empty or partly filled result. GetAffichages, CreateAppointment, UpdateAppointment and
 * DeleteAppointmentById have no catch, so their exceptions reach the caller. GetAppointments
 * builds raw SQL with parameters, while SaveAppointment chains into
 * GenerateInterrogatoireFromPrevious after a new appointment has been saved.
 */
using P7DataCenter.CustomClasses;
using P7DataCenter.Models;
using PodosatLogManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using P7DataCenter.Filters;
using P7DataCenter.Helpers;
using System.Security.AccessControl;
using System.Reflection;
using System.Net.NetworkInformation;
using System.Data.Entity.Core.EntityClient;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        #region Patients

        /// <summary>
        /// Overwrites the patient's remark and stamps the update time and author. First() throws
        /// when no patient matches; the catch logs that and nothing is saved.
        /// </summary>
        public static void UpdatePatientRemark(string patientID, string remarque, string pracID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var currentPatient = context.Patient.Where(ro => ro.Pati_ID == patientID).First();
                    currentPatient.Pati_Remark = remarque;
                    currentPatient.Pati_UpdatedDate = DateTime.Now;
                    currentPatient.Pati_UpdatedBy = pracID;

                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Stores the given id in Pati_SigmaID and sets Pati_SentToSigmaRS to true in the same
        /// save, along with the update stamp. A missing patient makes First() throw, which is
        /// logged, and no change is written.
        /// </summary>
        public static void UpdatePatientSigmaID(string patientID, int sigmaID, string pracID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var currentPatient = context.Patient.Where(ro => ro.Pati_ID == patientID).First();
                    currentPatient.Pati_SigmaID = sigmaID;
                    currentPatient.Pati_UpdatedDate = DateTime.Now;
                    currentPatient.Pati_SentToSigmaRS = true;
                    currentPatient.Pati_UpdatedBy = pracID;

                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Returns null both when no patient has this id and when the query fails, so callers
        /// cannot tell the two cases apart.
        /// </summary>
        public static Patient GetPatientByID(String patientID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    return context.Patient.Where(ro => ro.Pati_ID == patientID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }

        /// <summary>
        /// Update date fe validation Agreement in DB
        /// </summary>
        public static void UpdatePatientValidationDate(string patientID, string validatedBy)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    // FirstOrDefault yields null for an unknown id, and the next line then throws;
                    // the catch logs it and no validation date is written.
                    var currentpatient = context.Patient.Where(ro => ro.Pati_ID == patientID).FirstOrDefault();
                    currentpatient.Pati_ValidatedBy = validatedBy;
                    currentpatient.Pati_ValidationDate = DateTime.Now;
      
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
            }
        }


        /// <summary>
        /// Fills a MailBarVM with the patient's address and the main doctor's address. An address
        /// is kept only when UserMethods.IsMailAddress accepts its trimmed form, and it is stored
        /// trimmed and lower-cased. If any step throws, including the null patient an unknown id
        /// produces, the view model is returned as far as it was filled.
        /// </summary>
        public static MailBarVM GetMailBarOfPatient(string pati_ID)
        {
            var vm = new MailBarVM();
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    var ag = ctx.Patient.Where(ro => ro.Pati_ID == pati_ID).FirstOrDefault();
                    if (!String.IsNullOrEmpty(ag.Pati_MailAddress))
                    {
                        if(UserMethods.IsMailAddress(ag.Pati_MailAddress.Trim()))
                            vm.PatientMail = ag.Pati_MailAddress.ToLower().Trim();
                    }

                    // A prescriber counts as the family doctor through a Patient_Prescriber link
                    // with Papr_MainDoctor set. When several links are flagged, FirstOrDefault
                    // picks one without any ordering.
                    var prescriber = ctx.Patient_Prescriber.Where(ro => ro.Papr_PatientID == pati_ID && ro.Papr_MainDoctor == true).FirstOrDefault();
                    if(prescriber != null)
                    {
                        var firstPrescriber = ctx.Prescriber.Where(ro => ro.Pres_ID == prescriber.Papr_PrescriberID).FirstOrDefault();
                        if (firstPrescriber != null && !string.IsNullOrEmpty(firstPrescriber.Pres_MailAddress) && UserMethods.IsMailAddress(firstPrescriber.Pres_MailAddress.Trim()))
                        {
                            vm.FamilyDoctorMail = firstPrescriber.Pres_MailAddress.Trim().ToLower();
                        }
                    }

                    // Repeats the main-doctor lookup and, when a valid address is found, assigns
                    // FamilyDoctorMail from it.
                    var sentBy = ctx.Patient_Prescriber.Where(ro => ro.Papr_PatientID == pati_ID && ro.Papr_MainDoctor == true).FirstOrDefault();
                    if(sentBy != null)
                    {
                        var pref = ctx.Prescriber.Where(ro => ro.Pres_ID == sentBy.Papr_PrescriberID).FirstOrDefault();
                        if(pref != null && !string.IsNullOrEmpty(pref.Pres_MailAddress) && UserMethods.IsMailAddress(pref.Pres_MailAddress.Trim()))
                        {
                            vm.FamilyDoctorMail = pref.Pres_MailAddress.Trim().ToLower();
                        }
                    }
                }

                return vm;
            }
            catch(Exception ex)
            {
                // The log label is a fixed string rather than the method name. Either way, the
                // caller still gets the view model as far as it was filled.
                LogManager.ParseError(ex, "GetmailBarOfPatient");
                return vm;
            }
        }



        #endregion


        #region Foyers

        /// <summary>
        /// Returns every Foyer row whose Foy_PatientID matches, including an empty list when there
        /// are none, and returns null only on failure.
        /// </summary>
        public static List<Foyer> GetFoyersOfPatient(String patientID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    return context.Foyer.Where(ro => ro.Foy_PatientID == patientID).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }

        /// <summary>
        /// Save family member in data base
        /// </summary>
        public static bool InsertFoyer(string patientID, string memberID, string role)
        {

            // A patient and member pair is stored at most once. The existence check and the insert
            // are separate round trips in the same context.
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    // Returns false without writing when the pair already exists, so callers can
                    // tell a duplicate from a new insert. Failures also return false.
                    if (context.Foyer.Where(ro => ro.Foy_PatientID == patientID && ro.Foy_MemberID == memberID).Count() == 0)
                    {
                        // Each household row gets a new GUID string as its key, independent of the
                        // patient and member ids.
                        var currentID = Guid.NewGuid().ToString();

                        context.Foyer.Add(new Foyer()
                        {
                            Foy_ID = currentID,
                            Foy_MemberID = memberID,
                            Foy_Role = role,
                            Foy_PatientID = patientID
                        });

                        context.SaveChanges();
                        return true;
                    }
                    else return false;
                }
            }

            catch (Exception ex)
            {
                LogManager.ParseError(ex, "SaveFoyer");
                return false;
            }

        }

        /// <summary>
        /// Modify family member in DB
        /// </summary>
        public static bool UpdateFoyer(string id, string role)
        {
            // Only the role can change. An unknown id leaves currentFoyer null, the assignment
            // throws, and the method logs it and returns false.
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var currentFoyer = context.Foyer.Where(ro => ro.Foy_ID == id).FirstOrDefault();
                    currentFoyer.Foy_Role = role;
                    context.SaveChanges();
                    return true;
                }
            }

            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }

        /// <summary>
        /// Delete family member in DB
        /// </summary>
        public static bool DeleteFoyer(string id)
        {

            // Removes the row from the table, unlike appointments, which are only flagged as
            // deleted.
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var currentFoyer = context.Foyer.Where(ro => ro.Foy_ID == id).FirstOrDefault();

                    // When no row matches, currentFoyer is null and Remove fails. That failure is
                    // logged and the method returns false.
                    context.Foyer.Remove(currentFoyer);
                    context.SaveChanges();
                    return true;
                }
            }

            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
                return false;
            }

        }

        #endregion

        #region Appointments

        /// <summary>
        /// Gets the list of appopintmnet types
        /// </summary>
        public static List<CustomItem> GetAppoinmentTypes(string language)
        {
            // Created before the try so that the return after the catch always has a list to hand
            // back.
            var types = new List<CustomItem>();
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    // Lists only types whose Apty_Deleted is null, sorted by label. Each
                    // CustomItem carries the type id as Value and the duration, converted to text,
                    // as Tag.
                    types = context.AppointmentType.Where(ro => ro.Apty_Deleted == null).OrderBy(ro => ro.Apty_Label).Select(ro => new CustomItem() { Display = ro.Apty_Label, Value = ro.Apty_ID, Tag = ro.Apty_Duration.ToString() }).ToList();
                    // The caption for the "none" choice comes from localized content for the given
                    // language, in the "display" family under code "none".
                    var caption =  ContentHelper.GetCurrentContentByFamilyAndCode(language,"display","none");
                    // Puts "none" at index 0, ahead of the sorted types, so it is the first choice
                    // shown.
                    types.Insert(0, new CustomItem("none", caption.Display));
                    return types;
                }
            }
            catch (Exception ex)
            {

                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
            }

            // Reached only after an exception. The list may be empty, or it may hold the types
            // without the "none" entry if the failure came after the query.
            return types;
        }

        /// <summary>
        /// Returns the undeleted AppointmentType entities sorted by label, or null on failure.
        /// Unlike GetAppoinmentTypes, it adds no "none" entry.
        /// </summary>
        public static List<AppointmentType> GetAllAppoinmentTypes()
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    return context.AppointmentType.Where(ro => ro.Apty_Deleted == null).OrderBy(ro => ro.Apty_Label).ToList();
                }
            }
            catch (Exception ex)
            {

                LogManager.ParseError(ex, "GetAppoinmentTypes");
            }
            return null;
        }

        /// <summary>
        /// Gets the appointments
        /// </summary>
        /// <param name="filter">Dates, practitioner, patient, language and actes used to filter the appointments</param>
        public static List<AppointmentVM> GetAppointments(AppointmentFilter filter)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    var parameters = new List<object>();
                    // The language picks a caption column by name, and SQL parameters cannot
                    // supply column names, so only its letters and digits are kept. For example,
                    // "fr" selects Capt_fr.
                    var language = new string((filter.Language ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());

                    // Room and status codes are turned into captions by joining CustomCaption in
                    // the matching family. COALESCE turns a missing caption into an empty string.
                    // The appointment type join is outer, so appointments without a type still
                    // appear, while the practitioner join is inner.
                    var sqlText = string.Format(@"SELECT 
                        Appo_AgencyID AS Appo_AgenceID, 
                        Appo_ID, 
                        Appo_PatientID, 
                        Appo_StartDate,
                        Appo_Duration, 
                        Appo_Subject, 
                        Appo_Order, 
                        Prac_FullName, 
                        Apty_Label AS Appo_Motif, 
                        COALESCE(ccRoom.Capt_" + language + @", '') AS Appo_Room, 
                        COALESCE(ccStatus.Capt_" + language + @", '') AS Appo_Status 
                        FROM Appointment 
                        LEFT OUTER JOIN AppointmentType ON Apty_ID = Appo_TypeID 
                        INNER JOIN Practitioner ON Prac_ID = Appo_PracticionnerID   
                        LEFT OUTER JOIN CustomCaption AS ccRoom ON ccRoom.Capt_Code = Appo_Room AND ccRoom.Capt_Family = 'Appo_Room' 
                        LEFT OUTER JOIN CustomCaption AS ccStatus ON ccStatus.Capt_Code = Appo_Status AND ccStatus.Capt_Family = 'Appo_Status' 
                        WHERE Appo_Deleted IS NULL AND Appo_Duration IS NOT NULL ");

                    // Each optional filter adds one AND clause and its SqlParameter together, so
                    // the SQL placeholders and the parameter list stay matched.
                    if(filter.StartDate.HasValue)
                    {
                        sqlText += " AND Appo_StartDate >= @startdate ";
                        parameters.Add(new SqlParameter("startdate", filter.StartDate));
                    }
                    if(filter.EndDate.HasValue)
                    {
                        // An appointment passes only if it ends by the end date, with the end
                        // computed as start plus duration in minutes. For example, one starting at
                        // 9:00 for 30 minutes ends at 9:30 and passes a 9:30 bound.
                        sqlText += " AND DATEADD(MINUTE, Appo_Duration, Appo_StartDate) <= @enddate ";
                        parameters.Add(new SqlParameter("enddate", filter.EndDate));
                    }
                    if(!string.IsNullOrEmpty(filter.PractitionerId))
                    {
                        sqlText +=  " AND Appo_PracticionnerID = @practionerId";
                        parameters.Add(new SqlParameter("practionerId", filter.PractitionerId));
                    }
                    if(!string.IsNullOrEmpty(filter.PatientId))
                    {
                        sqlText +=  " AND Appo_PatientID = @patientId";
                        parameters.Add(new SqlParameter("patientId", filter.PatientId));
                    }

                    if(filter.AffichageIds != null)
                    {
                        var affichageIds = filter.AffichageIds.ToList();
                        // One numbered placeholder is generated per acte id, such as @affichage0
                        // and @affichage1 for two ids. An appointment passes if any of its
                        // ActeDetail rows uses one of them.
                        sqlText += @" AND Appo_ID IN (SELECT Acde_AppointmentID FROM ActeDetail ad WHERE ad.Acde_ActeID IN (" + String.Join(",", affichageIds.Select((x, i) => "@affichage" + i)) + @"))";
                        // A null id is sent as an empty string, so every placeholder gets a value.
                        parameters.AddRange(affichageIds.Select((x, i) => new SqlParameter("affichage" + i, x ?? string.Empty)));
                    }
                    
                    // The SQL ordering by start date fixes the list positions that the numbering
                    // below relies on.
                    sqlText += " ORDER BY Appo_StartDate";

                    var appointments = ctx.Database.SqlQuery<AppointmentVM>(sqlText, parameters.ToArray()).ToList();
                    // Numbers the appointments 1 to n in start-date order, using each item's
                    // position in the list. It also derives the end time from the duration, which
                    // the WHERE clause guarantees is present.
                    appointments.ForEach(ro => { 
                        ro.Appo_Order = appointments.IndexOf(ro) + 1;
                        ro.LabelId = appointments.IndexOf(ro) + 1;
                        ro.Appo_EndDate = ro.Appo_StartDate.Value.AddMinutes(ro.Appo_Duration.Value);
                        ro.StatusId = 1;
                        // Appointments starting after the current time get one color, and all
                        // others get the second.
                        ro.ColorCode = ro.Appo_StartDate > DateTime.Now ? "#FF18D092" : "#FF04D6FF";
                        ro.Notes = $"{ro.Appo_FullName} - {ro.Prac_FullName} - {ro.Appo_Motif}";
                    });

                    // Reverses the numbering, so the latest appointment comes first. For example,
                    // three rows numbered 1, 2 and 3 are returned as 3, 2, 1.
                    return appointments.OrderByDescending(ro => ro.Appo_Order).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logs under a fixed label and returns an empty list rather than null, so callers
                // can iterate without a null check.
                LogManager.ParseError(ex, "AssociateReminders");
                return new List<AppointmentVM>();
            }
        }

        /// <summary>
        /// Gets a single appointment from database
        /// </summary>
        /// <param name="appo_ID">Appointment identifier</param>
        public static Appointment GetAppointmentByID(String appo_ID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    return context.Appointment.Where(ro => ro.Appo_ID == appo_ID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetSingleAppointment");
                return null;
            }
        }

        public static AppointmentDisplayVM GetAppointmentDisplayForDocuments(string appo_ID)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Both joins are inner, so an appointment without a practitioner or a type
                    // yields no row, and the method returns null.
                    var query = string.Format(@"SELECT Appo_ID AS ID, Appo_StartDate AS StartDate, Prac_FullName AS Practitioner, Apty_Label AS AppointmentType FROM Appointment INNER JOIN Practitioner ON Appo_PracticionnerID = Prac_ID INNER JOIN AppointmentType ON Apty_ID = Appo_TypeID WHERE Appo_ID = @appoId ");
                   // A null id is replaced by an empty string, because a SqlParameter whose value
                   // is null is not sent to SQL Server at all.
                   return ctx.Database.SqlQuery<AppointmentDisplayVM>(query, new SqlParameter("appoId", (object)appo_ID ?? string.Empty)).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }

        /// <summary>
        /// Gets a single appointment (view) from database
        /// </summary>
        /// <param name="appo_ID">Appointment identifier</param>
        public static VAppointment GetVAppointmentByID(String appo_ID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    // Reads the VAppointment entity set rather than the Appointment table, and
                    // returns null when none matches or on failure.
                    return context.VAppointment.Where(ro => ro.Appo_ID == appo_ID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetSingleAppointment");
                return null;
            }
        }

        /// <summary>
        /// Save or update appointment in DB
        /// </summary>
        public static String SaveAppointment(Appointment currentAppointment, string language)
        {

            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    // The caller's Appo_ID decides between insert and update, so a new appointment
                    // must already carry its id.
                    var alreadyExistingAppo = context.Appointment.Where(ro => ro.Appo_ID == currentAppointment.Appo_ID).FirstOrDefault();

                    if (alreadyExistingAppo == null)
                    {
                        // The passed entity itself is attached and saved. The copy of previous
                        // interrogatories runs only after this save, in its own context.
                        context.Appointment.Add(currentAppointment);
                        context.SaveChanges();
                        // If the copy fails, it only logs, so the method still reports "success"
                        // for the saved appointment.
                        GenerateInterrogatoireFromPrevious(currentAppointment);
                        return "success";
                    }
                    else
                    {
                        // Only the listed fields are copied onto the stored row. Patient, agency
                        // and creation fields keep their stored values.
                        alreadyExistingAppo.Appo_Duration = currentAppointment.Appo_Duration;
                        alreadyExistingAppo.Appo_PracticionnerID = currentAppointment.Appo_PracticionnerID;
                        alreadyExistingAppo.Appo_Room = currentAppointment.Appo_Room;
                        alreadyExistingAppo.Appo_StartDate = currentAppointment.Appo_StartDate;
                        alreadyExistingAppo.Appo_Status = currentAppointment.Appo_Status;
                        alreadyExistingAppo.Appo_Subject = currentAppointment.Appo_Subject;
                        alreadyExistingAppo.Appo_TypeID = currentAppointment.Appo_TypeID;
                        alreadyExistingAppo.Appo_UpdatedBy = currentAppointment.Appo_UpdatedBy;
                        alreadyExistingAppo.Appo_UpdatedDate = DateTime.Now;
                        context.SaveChanges();
                        return "success";
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
                return "error";
            }
        }

        /// <summary>
        /// Finds the patient's undeleted appointment with the latest start date, other than the new
        /// one, and copies each of its Interrogatory rows to the new appointment. The header and
        /// comment are kept, while the id, creator and creation time are new. With no earlier
        /// appointment, or one without interrogatories, nothing is added.
        /// </summary>
        private static void GenerateInterrogatoireFromPrevious(Appointment currentAppointment)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    var previousAppointment = ctx.Appointment.Where(ro => ro.Appo_Deleted == null && ro.Appo_PatientID == currentAppointment.Appo_PatientID && ro.Appo_ID != currentAppointment.Appo_ID).OrderByDescending(ro => ro.Appo_StartDate).FirstOrDefault();

                    if (previousAppointment != null)
                    {
                        var interrogatories = ctx.Interrogatory.Where(ro => ro.Inter_AppointmentID == previousAppointment.Appo_ID).ToList();
                        foreach (var item in interrogatories)
                        {
                            ctx.Interrogatory.Add(new Interrogatory()
                            {
                                Inter_AppointmentID = currentAppointment.Appo_ID,
                                Inter_Comment = item.Inter_Comment,
                                Inter_CreatedBy = currentAppointment.Appo_CreatedBy,
                                Inter_CreatedDate = DateTime.Now,
                                Inter_HeaderID = item.Inter_HeaderID,
                                Inter_ID = Guid.NewGuid().ToString()
                            });
                        }
                        // All copies are saved together, so a failure writes none of them and is
                        // only logged.
                        ctx.SaveChanges();
                    }

                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Updates the validation informations of the appo
        /// </summary>
        public static void UpdateAppointmentValidation(string appo_ID, string updatedBy, string validatedBy)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // An unknown id leaves appo null, and any assignment below then throws and is
                    // logged.
                    var appo = ctx.Appointment.Where(ro => ro.Appo_ID == appo_ID).FirstOrDefault();

                    // Each half is applied only when its argument is non-empty, so one call can
                    // stamp the update, the validation, both, or neither.
                    if (!string.IsNullOrEmpty(updatedBy))
                    {
                        appo.Appo_ProtocoledExamUpdatedBy = updatedBy;
                        appo.Appo_ProtocoledExamUpdatedDate = DateTime.Now;
                    }

                    if (!string.IsNullOrEmpty(validatedBy))
                    {
                        appo.Appo_ProtocoledExamValidatedDate = DateTime.Now;
                        appo.Appo_ProtocoloedExamValidatedBy = validatedBy; ;
                    }

                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        public static void UpdateAppointmentValidationActeDetail(string appo_ID, string updatedBy, string validatedBy)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Mirrors UpdateAppointmentValidation but writes the ActeDetail audit fields
                    // instead of the protocoled-exam fields.
                    var appo = ctx.Appointment.Where(ro => ro.Appo_ID == appo_ID).FirstOrDefault();

                    if (!string.IsNullOrEmpty(updatedBy))
                    {
                        appo.Appo_ActeDetailUpdatedBy = updatedBy;
                        appo.Appo_ActeDetailUpdatedDate = DateTime.Now;
                    }

                    if (!string.IsNullOrEmpty(validatedBy))
                    {
                        appo.Appo_ActeDetailValidatedDate = DateTime.Now;
                        appo.Appo_ActeDetailValidatedBy = validatedBy; ;
                    }

                    ctx.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
            }
        }

        /// <summary>
        /// Returns every Acte as a CustomItem with its description and id, with no deleted filter.
        /// Without a catch, database errors reach the caller.
        /// </summary>
        public static List<CustomItem> GetAffichages()
        {
            using (var ctx = new Podosat7Entities(MyConnectionString))
            {
                return ctx.Acte.Select(x => new CustomItem() { Display = x.Acte_Description, Value = x.Acte_ID }).ToList();
            }
        }

        /// <summary>
        /// Inserts a new appointment from the view model, using its id or a new GUID when none is
        /// given. Unlike SaveAppointment, it copies no interrogatories, and errors propagate.
        /// </summary>
        public static void CreateAppointment(AppointmentVM model)
        {
            using (var ctx = new Podosat7Entities(MyConnectionString))
            {
                var appointment = new Appointment()
                {
                    Appo_ID = model.Appo_ID ?? Guid.NewGuid().ToString(),
                    Appo_PatientID = model.Appo_PatientID,
                    Appo_StartDate = model.Appo_StartDate,
                    Appo_Duration = model.Appo_Duration,
                    Appo_Subject = model.Appo_Subject,
                    Appo_Status = model.Appo_Status,
                    Appo_CreatedBy = model.CreatedBy,
                    Appo_CreatedDate = DateTime.Now,
                    Appo_AgencyID = model.Appo_AgenceID,
                    Appo_PracticionnerID = model.Appo_PractionerId,
                    Appo_Room = model.Appo_Room,
                };
                ctx.Appointment.Add(appointment);
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Updates the stored appointment that has the model's id, and silently does nothing when
        /// none exists. Errors propagate to the caller.
        /// </summary>
        public static void UpdateAppointment(AppointmentVM model)
        {
            using (var ctx = new Podosat7Entities(MyConnectionString))
            {
                var curAppo = ctx.Appointment.FirstOrDefault(x => x.Appo_ID == model.Appo_ID);

                if (curAppo != null)
                {
                    curAppo.Appo_PatientID = model.Appo_PatientID;
                    curAppo.Appo_StartDate = model.Appo_StartDate;
                    curAppo.Appo_Duration = model.Appo_Duration;
                    curAppo.Appo_Subject = model.Appo_Subject;
                    curAppo.Appo_Status = model.Appo_Status;
                    // The creation fields stay; the model's author and the current time stamp the update.
                    curAppo.Appo_UpdatedBy = model.CreatedBy;
                    curAppo.Appo_UpdatedDate = DateTime.Now;
                    curAppo.Appo_AgencyID = model.Appo_AgenceID;
                    curAppo.Appo_PracticionnerID = model.Appo_PractionerId;
                    curAppo.Appo_Room = model.Appo_Room;

                    ctx.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Flags the appointment as deleted instead of removing the row. GetAppointments and
        /// GenerateInterrogatoireFromPrevious skip rows whose Appo_Deleted is not null. An unknown
        /// id does nothing.
        /// </summary>
        public static void DeleteAppointmentById(string id)
        {
            using (var ctx = new Podosat7Entities(MyConnectionString))
            {
                var curAppo = ctx.Appointment.FirstOrDefault(x => x.Appo_ID == id);
                if (curAppo != null)
                {
                    curAppo.Appo_Deleted = true;
                    ctx.SaveChanges();
                }
            }
        }

        #endregion

        #region Parameter

        /// <summary>
        /// Gets a parameter of a profile by its name
        /// </summary>
        /// <param name="profilID">Profile identifier</param>
        /// <param name="name">Parameter name</param>
        public static Parameter GetParameterByProfil(string profilID, string name)
        {
            try
            {
                using (var ctx = new Podosat7Entities(MyConnectionString))
                {
                    // Parameters whose Param_Deleted is set are ignored. When several undeleted
                    // rows share a profile and name, FirstOrDefault picks one without ordering.
                    // The log label below is a fixed string.
                    return ctx.Parameter.Where(ro => ro.Param_Deleted == null && ro.Param_ProfilID == profilID && ro.Param_Name == name).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetReminderMode");
                return null;
            }
        }

        /// <summary>
        /// Inserts a parameter of a profile, or updates its value when it already exists
        /// </summary>
        /// <param name="prm">Parameter to save</param>
        /// <param name="pracID">Practitioner saving the parameter</param>
        public static void InsertOrUpdateParameter(Parameter prm, string pracID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    // Uses the same profile, name and not-deleted match as GetParameterByProfil,
                    // so a value saved here is the one that method finds.
                    var currentParameter = context.Parameter.Where(ro => ro.Param_Deleted == null && ro.Param_ProfilID == prm.Param_ProfilID && ro.Param_Name == prm.Param_Name).FirstOrDefault();

                    if (currentParameter == null)
                    {
                        // Keeps a caller-supplied id and generates a GUID string only when none is
                        // given.
                        if (prm.Param_ID == null)
                            prm.Param_ID = Guid.NewGuid().ToString();

                        prm.Param_CreatedDate = DateTime.Now;
                        prm.Param_CreatedBy = pracID;
                        context.Parameter.Add(prm);
                        context.SaveChanges();
                    }
                    else
                    {
                        // For an existing parameter, only the value and the update stamp change.
                        // The passed object is not attached, so its other fields are not saved.
                        currentParameter.Param_UpdatedBy = pracID;
                        currentParameter.Param_UpdatedDate = DateTime.Now;
                        currentParameter.Param_Value = prm.Param_Value;
                        context.SaveChanges();
                    }

                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, MethodBase.GetCurrentMethod().Name);
            }
        }



        #endregion
    }
}
