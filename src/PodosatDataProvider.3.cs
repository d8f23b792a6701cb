/*
 * Static data-access methods for patient–prescriber links, practitioners and prescribers, cities,
 * reminders, patient templates and patient search. Each method opens its own Podosat7Entities
 * context from MyConnectionString in a using block, so calls share no state but the database and
 * need no call order. Reads use LINQ queries or raw SQL mapped onto view-model classes, and writes
 * go through SaveChanges. Most methods catch exceptions, log them with LogManager.ParseError and
 * return a fallback: an empty list, null, or a placeholder City. Three methods let exceptions
 * reach the caller, and the dropdown lists get a "none" item placed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using P7DataCenter.CustomClasses;
using System.Data;
using System.Data.SqlClient;
using PodosatLogManager;
using P7DataCenter.Helpers;

namespace P7DataCenter
{
    #region PodosatDataProvider

    public partial class PodosatDataProvider
    {
        #region Update Patient Prescriber

        /// <summary>
        /// update default doctor of medical team
        /// </summary>
        
        public static void UpdateDefaultDoctorOfMedicalTeam(string doctorid, string patientID, bool mainDoctorOn)
        {
            // No try/catch here, unlike most methods in this class, so database errors reach the
            // caller.
            using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
            {
                // Define a base query.
                var list = dBContext.Patient_Prescriber.Where(ro => ro.Papr_PatientID == patientID).ToList();
                // Every link of the patient is cleared first, so at most one link can end up
                // flagged as main doctor once the method returns.
                foreach (Patient_Prescriber Pprs in list)
                {
                    // Cleared to null rather than false; the flag is only ever true or null after
                    // this method runs.
                    Pprs.Papr_MainDoctor = null;
                }

                // when the checkbox of main doctor is on => true
                if (mainDoctorOn)
                {
                    // If doctorid is not among the patient's links, nothing is set and the patient
                    // is left with no main doctor at all. The same happens when mainDoctorOn is
                    // false.
                    Patient_Prescriber target = list.FirstOrDefault(ro => ro.Papr_PrescriberID == doctorid);
                    if (target != null)
                    {
                        // This and the clearing above are saved together by the one SaveChanges
                        // below.
                        target.Papr_MainDoctor = true;
                    }
                }

                // Commit changes to the database.
                dBContext.SaveChanges();
            }
        }

        #endregion

        #region "Practitioner"

        /// <summary>
        /// Gets user list.
        /// </summary>
        public static List<CustomClasses.CustomItem> GetPractitioners(string agencyID, string language)
        {
            // Starts empty, so a failing query still returns an empty list rather than null.
            List<CustomClasses.CustomItem> list = new List<CustomItem>();
            try
            {
                // The query keeps rows that are not soft-deleted, belong to the agency, have
                // status "active" or "actif", and have type "practitioner" or "admin". It sorts
                // them by full name and projects each into a Display/Value item.
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // Define a base query.
                    list = dBContext.Practitioner.Where(ro => ro.Prac_Deleted == null && ro.Prac_AgencyID == agencyID && (ro.Prac_Status == "active" || ro.Prac_Status == "actif") && (ro.Prac_Type == "practitioner" || ro.Prac_Type == "admin")).OrderBy(ro => ro.Prac_FullName).Select(
                        ro => new CustomItem()
                        {
                            Display = ro.Prac_FullName,
                            Value = ro.Prac_ID
                        }).ToList();

                    // add null item
                    CaptionVM caption = ContentHelper.GetCurrentContentByFamilyAndCode(language, "display", "none");
                    // The sentinel is inserted after sorting so it stays first. Its Value is the
                    // literal "none" and its text is the localized "display"/"none" caption. If
                    // fetching the caption throws, the catch below returns the already loaded list
                    // without this item.
                    list.Insert(0, new CustomItem("none", caption.Display));
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed; the caller only sees a list that may be empty
                // or missing the "none" item.
                LogManager.ParseError(ex, "GetPractitioners", false);
            }
            return (list);
        }

        /// <summary>
        /// Gets user list.
        /// </summary>
        public static List<Practitioner> GetPractitionersForAdmin(string agencyID)
        {
            // Starts empty, so an error yields an empty list.
            List<Practitioner> list = new List<Practitioner>();
            try
            {
                // Unlike GetPractitioners there is no status filter, so inactive practitioners of
                // the agency are listed too. Full entities are returned instead of dropdown items,
                // and no "none" item is added.
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // Define a base query.
                    list = dBContext.Practitioner.Where(ro => ro.Prac_Deleted == null && ro.Prac_AgencyID == agencyID && (ro.Prac_Type == "practitioner" || ro.Prac_Type == "admin")).OrderBy(ro => ro.Prac_FullName).ToList();
                }
            }
            catch (Exception ex)
            {
                // Logged under the name "GetPractitioners", so log entries from both practitioner
                // list methods share one label.
                LogManager.ParseError(ex, "GetPractitioners", false);
            }


            // Empty list when the query failed.
            return (list);
        }

        /// <summary>
        /// save practitioner
        /// </summary>
        public static void SavePractitioner(Practitioner prac)
        {
            // Upsert keyed on Prac_ID: a new ID inserts the passed entity as it is, and an
            // existing ID copies selected fields onto the tracked row.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // Lookup by primary key within the same context, so the update branch changes
                    // a tracked entity and SaveChanges issues an UPDATE.
                    Practitioner old = dBContext.Practitioner.Where(ro => ro.Prac_ID == prac.Prac_ID).FirstOrDefault();
                    // The caller must have set Prac_ID before calling; this method never generates
                    // one.
                    if (old == null)
                    {
                        // The whole object is inserted, including fields such as Prac_AgencyID and
                        // Prac_Type that the update branch never copies.
                        dBContext.Practitioner.Add(prac);
                    }
                    else
                    {
                        // Only the fields assigned below are overwritten. Prac_AgencyID and
                        // Prac_Type are not among them, so an update cannot move a practitioner to
                        // another agency or change its type.
                        old.Prac_FirstName = prac.Prac_FirstName;
                        old.Prac_LastName = prac.Prac_LastName;
                        // Copying Prac_Deleted means a save can soft-delete or restore the
                        // practitioner. The list queries treat a null value as active.
                        old.Prac_Deleted = prac.Prac_Deleted;
                        old.Prac_FullName = prac.Prac_FullName;
                        old.Prac_Language = prac.Prac_Language;
                        old.Prac_Speciality = prac.Prac_Speciality;
                        old.Prac_Status = prac.Prac_Status;
                        old.Prac_Gender = prac.Prac_Gender;
                        old.Prac_Country = prac.Prac_Country;
                        old.Prac_PostCode = prac.Prac_PostCode;
                        old.Prac_Title = prac.Prac_Title;
                        old.Prac_CityID = prac.Prac_CityID;
                        old.Prac_PhoneNumber = prac.Prac_PhoneNumber;
                        old.Prac_MobileNumber = prac.Prac_MobileNumber;
                        old.Prac_MailAddress = prac.Prac_MailAddress;
                        old.Prac_Address1 = prac.Prac_Address1;
                        // The password value is copied exactly as the caller supplies it.
                        old.Prac_Password = prac.Prac_Password;
                        old.Prac_IDNumber = prac.Prac_IDNumber;
                        old.Prac_Title = prac.Prac_Title;
                        old.Prac_RPPSNumber = prac.Prac_RPPSNumber;
                        old.Prac_ProfilID = prac.Prac_ProfilID;
                        old.Prac_ClientAccountNumber = prac.Prac_ClientAccountNumber;
                    }
                    // A single SaveChanges covers both the insert and the update path.
                    dBContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Failures are only logged; the method returns normally, so the caller cannot tell
                // whether the save happened.
                LogManager.ParseError(ex, "SavePractitioner", false);
            }

        }

        /// <summary>
        /// save prescriber
        /// </summary>
        public static void SavePrescriber(Prescriber pres)
        {
            // Same upsert pattern as SavePractitioner, keyed on Pres_ID.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // The caller must supply Pres_ID; a new ID causes an insert of the passed
                    // object.
                    Prescriber old = dBContext.Prescriber.Where(ro => ro.Pres_ID == pres.Pres_ID).FirstOrDefault();
                    if (old == null)
                    {
                        dBContext.Prescriber.Add(pres);
                    }
                    else
                    {
                        // Pres_AgencyID is not copied, so an existing prescriber keeps its agency
                        // on update.
                        old.Pres_FirstName = pres.Pres_FirstName;
                        old.Pres_LastName = pres.Pres_LastName;
                        // Setting Pres_Deleted to non-null hides the prescriber from
                        // GetPrescribers and GetPrescribersForAdmin, which filter on Pres_Deleted
                        // == null.
                        old.Pres_Deleted = pres.Pres_Deleted;
                        old.Pres_FullName = pres.Pres_FullName;
                        old.Pres_Profession = pres.Pres_Profession;
                        old.Pres_CountryID = pres.Pres_CountryID;
                        old.Pres_ADELI = pres.Pres_ADELI;
                        old.Pres_RPPS = pres.Pres_RPPS;
                        old.Pres_PostCode = pres.Pres_PostCode;
                        old.Pres_Title = pres.Pres_Title;
                        old.Pres_CityID = pres.Pres_CityID;
                        old.Pres_PhoneNumber = pres.Pres_PhoneNumber;
                        old.Pres_SecondPhoneNumber = pres.Pres_SecondPhoneNumber;
                        old.Pres_MailAddress = pres.Pres_MailAddress;
                        old.Pres_Address1 = pres.Pres_Address1;
                        old.Pres_IDNumber = pres.Pres_IDNumber;
                        old.Pres_Title = pres.Pres_Title;
                    }
                    // Commits either the insert or the field updates.
                    dBContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed after logging, as in SavePractitioner.
                LogManager.ParseError(ex, "SavePrescriber", false);
            }

        }

        /// <summary>
        /// get practitioner info with ID
        /// </summary>
        public static Practitioner GetPractitionerByID(string id)
        {
            // Returns null both when no practitioner has that ID and when the query throws.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // Returning from inside using still disposes the context. The entity has been
                    // materialized by FirstOrDefault before that.
                    return dBContext.Practitioner.Where(ro => ro.Prac_ID == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPractitionerByID", false);
                return null;
            }

        }

        /// <summary>
        /// get prescriber info with ID
        /// </summary>
        public static Prescriber GetPrescriberByIDAdmin(string id)
        {
            // Reads Prescriber regardless of Pres_Deleted, so soft-deleted prescribers are found
            // as well.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    return dBContext.Prescriber.Where(ro => ro.Pres_ID == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescriberByIDAdmin", false);
                // Null here cannot be told apart from "not found".
                return null;
            }
        }

        /// <summary>
        /// get prescriber of patient
        /// </summary>
        public static VPrescriber GetPrescriberOfPatient(string patientID, string type)
        {
            // Two queries: first find the patient's link of the given type, then load that
            // prescriber from the VPrescriber view.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // With several links of the same type, FirstOrDefault without ordering returns
                    // any one of them.
                    Patient_Prescriber link = dBContext.Patient_Prescriber.Where(ro => ro.Papr_PatientID == patientID && ro.Papr_Type == type).FirstOrDefault();
                    if (link != null)
                    {
                        // The view is looked up by the prescriber ID copied from the link.
                        return dBContext.VPrescriber.Where(ro => ro.Pres_ID == link.Papr_PrescriberID).FirstOrDefault();
                    }
                    else
                    {
                        // Null when the patient has no link of this type.
                        return null;
                    }

                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescriberOfPatient", false);
                // Errors also yield null, the same as "no link".
                return null;
            }

        }

        /// <summary>
        /// get prescriber of patient
        /// </summary>
        public static List<string> GetPrescriberLinksOfPatient(string patientID)
        {
            // Returns the prescriber IDs of every link of the patient, whatever its Papr_Type.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // An empty list means no links. The null in the catch means the query failed,
                    // so callers can tell these apart.
                    return dBContext.Patient_Prescriber.Where(ro => ro.Papr_PatientID == patientID).Select(ro => ro.Papr_PrescriberID).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescriberLinksOfPatient", false);
                return null;
            }
        }

        /// <summary>
        /// get prescriber of patient
        /// </summary>
        public static Prescriber GetPrescriberOfSelectedPatient(string patientID, string type)
        {
            // Same two-step lookup as GetPrescriberOfPatient, but the second step reads the
            // Prescriber table and returns the full entity instead of the VPrescriber view row.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    Patient_Prescriber link = dBContext.Patient_Prescriber.Where(ro => ro.Papr_PatientID == patientID && ro.Papr_Type == type).FirstOrDefault();
                    if (link != null)
                    {
                        return dBContext.Prescriber.Where(ro => ro.Pres_ID == link.Papr_PrescriberID).FirstOrDefault();
                    }
                    else
                    {
                        return null;
                    }

                }
            }
            catch (Exception ex)
            {
                // Logged under "GetPrescriberOfPatient", the same label as the view-based method.
                LogManager.ParseError(ex, "GetPrescriberOfPatient", false);
                return null;
            }

        }

        /// <summary>
        /// Gets user list.
        /// </summary>
        public static List<Prescriber> GetPrescribersForAdmin(string agencyID)
        {
            // Starts empty so an error returns an empty list.
            List<Prescriber> list = new List<Prescriber>();
            try
            {
                // Same agency and soft-delete filter as GetPrescribers. It returns full entities
                // sorted by full name and adds no "none" item.
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // Define a base query.
                    list = dBContext.Prescriber.Where(ro => ro.Pres_Deleted == null && ro.Pres_AgencyID == agencyID).OrderBy(ro => ro.Pres_FullName).ToList();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the empty list is returned.
                LogManager.ParseError(ex, "GetPrescribersForAdmin", false);
            }

            return (list);
        }

        /// <summary>
        /// Gets user list.
        /// </summary>
        public static List<CustomClasses.CustomItem> GetPrescribers(string agencyID, string language)
        {
            // Starts empty, so a failed query yields an empty list without the "none" item.
            List<CustomClasses.CustomItem> list = new List<CustomItem>();
            try
            {
                // Prescribers have no status or type filter here, only agency and soft-delete,
                // unlike GetPractitioners.
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // Define a base query.
                    list = dBContext.Prescriber.Where(ro => ro.Pres_Deleted == null && ro.Pres_AgencyID == agencyID).OrderBy(ro => ro.Pres_FullName).Select(
                        ro => new CustomItem()
                        {
                            Display = ro.Pres_FullName,
                            Value = ro.Pres_ID
                        }).ToList();

                    // add null item
                    CaptionVM caption = ContentHelper.GetCurrentContentByFamilyAndCode(language, "display", "none");
                    // The localized "none" sentinel is put at index 0 after sorting so it heads
                    // the dropdown.
                    list.Insert(0, new CustomItem("none", caption.Display));
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescribers", false);
            }
            // Contains the sentinel plus the agency's prescribers on success.
            return (list);
        }

        #endregion

        #region "City"

        /// <summary>
        /// Get cities by post code
        /// </summary>
        public static List<CustomItem> GetCitiesByPostcode(string postCode)
        {
            // Starts as null, so when the query throws this method returns null rather than an
            // empty list.
            List<CustomItem> list = null;
            try
            {
                // Raw SQL is mapped onto CustomItem by column alias. Display is the name, Value
                // the ID, Tag the postcode, and CombinedValue is "postcode-name".
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    string sqlstr = "SELECT City_Name AS Display, City_ID AS Value, City_PostCode AS Tag, City_PostCode + '-' + City_Name AS CombinedValue FROM City WHERE City_PostCode LIKE @CP ORDER BY City_Name";
                    // Prefix match: "75" becomes "75%" and matches every postcode starting with
                    // 75. A null postCode becomes "%" under C# string concatenation and matches
                    // every city.
                    list = dBContext.Database.SqlQuery<CustomItem>(sqlstr, new SqlParameter("@CP", postCode + "%")).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetCitiesByPostCode", false);
            }
            // Null on error, otherwise a list that may be empty.
            return (list);
        }

        /// <summary>
        /// Get cities by name
        /// </summary>
        public static List<CustomItem> GetCitiesByName(string name)
        {
            // Null unless the query succeeds.
            List<CustomItem> list = null;
            try
            {
                // Same column mapping as GetCitiesByPostcode, but the filter is on City_Name.
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    string sqlstr = "SELECT City_Name AS Display, City_ID AS Value, City_PostCode AS Tag, City_PostCode + '-' + City_Name AS CombinedValue FROM City WHERE City_Name LIKE @NAME ORDER BY City_Name";
                    // Contains match: "ville" becomes "%ville%" and matches the text anywhere in
                    // the name. A null or empty name matches all cities.
                    list = dBContext.Database.SqlQuery<CustomItem>(sqlstr, new SqlParameter("@NAME", "%" + name + "%")).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetCitiesByName", false);
            }

            // Null on error.
            return (list);
        }

        /// <summary>
        /// Gets city by ID
        /// </summary>
        public static City GetCityByID(string id)
        {
            // Not found returns null from FirstOrDefault. A query error returns the placeholder
            // City built in the catch, so callers see two different "no city" shapes.
            try
            {
                // The context is disposed on return; the entity was already loaded by
                // FirstOrDefault.
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // Define a base query.
                    return dBContext.City.Where(ro => ro.City_ID == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                // The placeholder below has empty City_ID and City_Name; callers can test City_ID
                // for an empty string to detect it.
                LogManager.ParseError(ex, "GetCityByID", false);

                // Ensure that an objet is always returned not a null value.
                City item = new City() { City_ID = "", City_Name = "" };

                // The placeholder is never attached to a context and is not saved.
                return item;
            }

        }

        /// <summary>
        /// check the available of city and insert it
        /// </summary>
        public static City InsertNewCityForPatient(City input)
        {
            // Returns the inserted City, or a marker City whose City_ID is "exist" when a match is
            // found, or "error" when anything throws. Callers branch on City_ID.
            try
            {
                // Both sides of the comparison are lower-cased and trimmed. So " Paris " with
                // postcode "75001 " counts as a duplicate of an existing "paris"/"75001" row.
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    City toBeInserted = dBContext.City.Where(ro => ro.City_PostCode.ToLower().Trim() == input.City_PostCode.ToLower().Trim() && ro.City_Name.ToLower().Trim() == input.City_Name.ToLower().Trim()).FirstOrDefault();
                    // Only when no city matches is the input inserted.
                    if (toBeInserted == null)
                    {
                        // The input is inserted as given, with whatever City_ID the caller set.
                        dBContext.City.Add(input);
                        dBContext.SaveChanges();
                        // The same object is returned, now tracked and saved.
                        return input;
                    }
                    else
                    {
                        // The marker carries no name or postcode, only City_ID = "exist"; the
                        // existing row is not returned.
                        return new City() { City_ID = "exist" };
                    }

                    
                }
            }
            catch (Exception ex)
            {
                // Logged under "GetCityByName", as are InsertCity and GetCityByNameAndPostCode.
                LogManager.ParseError(ex, "GetCityByName", false);
                // The "error" marker City_ID lets callers tell a failure apart from the "exist"
                // case.
                City item = new City() { City_ID = "error", City_Name = "" };
                // Returned instead of rethrowing.
                return item;
            }
        }

        /// <summary>
        /// insert new city
        /// </summary>
        public static City InsertCity(City city)
        {
            // Inserts without the duplicate check done by InsertNewCityForPatient.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // The caller's object is added as it is; its City_ID must be set beforehand.
                    dBContext.City.Add(city);
                    dBContext.SaveChanges();
                    // The same instance is returned after SaveChanges.
                    return (city);
                }
            }
            catch (Exception ex)
            {
                // Shares the "GetCityByName" log label with the other city methods.
                LogManager.ParseError(ex, "GetCityByName", false);
                City item = new City() { City_ID = "", City_Name = "" };
                // On failure an unsaved City with empty ID and name is returned, as in
                // GetCityByID.
                return item;
            }
        }

        /// <summary>
        /// Gets city by name and postcode
        /// </summary>
        public static City GetCityByNameAndPostCode(string name, string postCode)
        {
            // Null when no city matches; a placeholder City when the query throws.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // The name is compared case-insensitively through ToLower, but the postcode
                    // must match exactly and neither side is trimmed, unlike
                    // InsertNewCityForPatient.
                    return dBContext.City.Where(ro => ro.City_Name.ToLower() == name.ToLower() && ro.City_PostCode == postCode).FirstOrDefault();

                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetCityByName", false);
                City item = new City() { City_ID = "", City_Name = "" };
                // The placeholder has an empty City_ID.
                return item;
            }

        }

        #endregion

        #region "Reminder"

        /// <summary>
        /// Get reminder from ID
        /// </summary>
        public static Reminder GetReminder(string reminderID)
        {
            // No try/catch: database errors reach the caller. A missing ID returns null.
            using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
            {
                return dBContext.Reminder.Where(ro => ro.Remi_ID == reminderID).FirstOrDefault();
            }
        }

        /// <summary>
        /// Gets reminders to display on the home page
        /// </summary>
        public static List<ReminderVM> GetHomeReminders(string pratID, string mode)
        {
            // Loads every open reminder of the user with raw SQL, then filters by date in memory
            // according to mode.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // Reminders are kept when they are not deleted, not completed and their
                    // patient is not deleted. They must also be assigned to or created by @PRAT.
                    // The inner join on Patient drops reminders without a matching patient. The
                    // left join on Practitioner keeps unassigned reminders with a null
                    // PractitionerName. LastAppointmentDate is the latest start of the patient's
                    // non-deleted appointments.
                    string sql = "SELECT Remi_ID, Remi_Completed, Remi_Date, Remi_Message, Remi_PatientID, Remi_PractitionerID, Pati_FullName AS PatientName, Prac_FullName AS PractitionerName, (SELECT TOP 1 Appo_StartDate FROM Appointment WHERE Appo_PatientID = Pati_ID AND Appo_Deleted IS NULL ORDER BY Appo_StartDate DESC ) AS LastAppointmentDate FROM Reminder INNER JOIN Patient ON Pati_ID = Remi_PatientID LEFT OUTER JOIN Practitioner ON Prac_ID = Remi_PractitionerID WHERE Remi_Deleted IS NULL AND Pati_Deleted IS NULL AND Remi_Completed IS NULL AND (Remi_PractitionerID = @PRAT OR Remi_CreatedBy = @PRAT)";
                    // A null pratID is sent as an empty string, because a null value cannot be
                    // passed in SqlParameter this way.
                    var rawList = dBContext.Database.SqlQuery<ReminderVM>(sql, new SqlParameter("@PRAT", pratID ?? "")).ToList();

                    // Default mode: midnight tomorrow. Today's reminders and all overdue ones from
                    // any earlier date pass, since the filter has no lower bound.
                    DateTime limit = DateTime.Now.AddDays(1).Date;

                    if (mode == "week-view")
                    {
                        // dayNb is the number of days from today to the next Monday. On a
                        // Wednesday it is 5, so the limit is next Monday 00:00 and reminders
                        // through Sunday are shown. On a Monday it is 7, which gives a full week
                        // ahead.
                        int dayNb = 0;
                        switch (DateTime.Now.DayOfWeek)
                        {
                            case DayOfWeek.Sunday: dayNb = 1; break;
                            case DayOfWeek.Monday: dayNb = 7; break;
                            case DayOfWeek.Tuesday: dayNb = 6; break;
                            case DayOfWeek.Wednesday: dayNb = 5; break;
                            case DayOfWeek.Thursday: dayNb = 4; break;
                            case DayOfWeek.Friday: dayNb = 3; break;
                            case DayOfWeek.Saturday: dayNb = 2; break;
                        }
                        // Truncated to midnight like the default limit, so reminders of that
                        // Monday are left for the next week.
                        limit = DateTime.Now.AddDays(dayNb).Date;
                    }
                    else if (mode == "month-view")
                    {
                        // The first day of next month at 00:00. Year and month are both taken from
                        // AddMonths(1), so in December the limit becomes January 1 of the next
                        // year.
                        limit = new DateTime(DateTime.Now.AddMonths(1).Year, DateTime.Now.AddMonths(1).Month, 1);
                    }


                    // The filter and sort run in memory on the full list loaded above, soonest
                    // date first.
                    return rawList.Where(ro => ro.Remi_Date < limit).OrderBy(ro => ro.Remi_Date).ToList();
                }
            }
            catch (Exception ex)
            {
                // Errors yield an empty list, not null.
                LogManager.ParseError(ex, "GetHomeReminders", false);
                return new List<ReminderVM>();
            }

        }

        /// <summary>
        /// Reset associated templates
        /// </summary>
        public static void ResetAssociatedTemplates(List<Patient_Template> templates, string patientID)
        {
            // Replaces all template links of a patient: delete the existing rows, then insert the
            // passed list.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // ExecuteSqlCommand runs the DELETE at once, before SaveChanges. The {0}
                    // placeholder is sent as a SQL parameter, not spliced into the text.
                    dBContext.Database.ExecuteSqlCommand("DELETE FROM Patient_Template WHERE Pate_PatientID = {0} ", patientID);

                    // An empty list leaves the patient with no templates.
                    foreach (Patient_Template tem in templates)
                    {
                        // Each passed object gets a fresh GUID ID and the current time, so the
                        // caller's instances are modified. Any IDs they already had are replaced,
                        // which avoids key clashes.
                        tem.Pate_ID = Guid.NewGuid().ToString();
                        tem.Pate_CreatedDate = DateTime.Now;
                        // Pate_PatientID is not set here; each template must already carry the
                        // patient's ID.
                        dBContext.Patient_Template.Add(tem);

                    }
                    // The inserts are written only at this point.
                    dBContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed.
                LogManager.ParseError(ex, "ResetAssociatedTemplates", false);
            }
        }

        /// <summary>
        /// Get associated templates
        /// </summary>
        public static List<Patient_Template> GetAssociatedTemplates(string patientID)
        {
            // No try/catch, so errors reach the caller.
            using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
            {
                // Ordered by creation time. Templates saved together by ResetAssociatedTemplates
                // get DateTime.Now stamps taken in loop order.
                return dBContext.Patient_Template.Where(ro => ro.Pate_PatientID == patientID).OrderBy(ro => ro.Pate_CreatedDate).ToList();
            }
        }

        /// <summary>
        /// Completes or re activates a reminder
        /// </summary>
        public static void CompleteReminder(string id, bool completed, string pratID)
        {
            // Toggles a reminder between completed and open and records who changed it and when.
            try
            {
                // update reminder
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // The reminder is loaded by ID in this context so the changes below are
                    // tracked.
                    Reminder toBeUpd = dBContext.Reminder.Where(ro => ro.Remi_ID == id).FirstOrDefault();
                    toBeUpd.Remi_UpdatedBy = pratID;
                    toBeUpd.Remi_UpdatedDate = DateTime.Now;
                    if (completed)
                    {
                        // A completed reminder drops out of GetHomeReminders, which filters on
                        // Remi_Completed IS NULL.
                        toBeUpd.Remi_Completed = true;
                    }
                    else
                    {
                        // Reopening sets null, not false, because GetHomeReminders only lists rows
                        // where Remi_Completed IS NULL.
                        toBeUpd.Remi_Completed = null;
                    }
                    // Saves the completion state together with the UpdatedBy and UpdatedDate
                    // stamps.
                    dBContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the caller gets no signal.
                LogManager.ParseError(ex, "CompleteReminder", false);
            }
        }

        /// <summary>
        /// Add a reminder to a patient
        /// </summary>
        public static void AddReminderToPatient(Reminder reminderObj, string patientID, string userID)
        {
            // Upsert keyed on reminderObj.Remi_ID; the caller supplies the ID for new reminders
            // too.
            try
            {
                // update reminder
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // Looks up an existing reminder with the same ID to choose between insert and
                    // update.
                    Reminder toBeUpd = dBContext.Reminder.Where(ro => ro.Remi_ID == reminderObj.Remi_ID).FirstOrDefault();
                    if (toBeUpd == null)
                    {
                        // A new entity is built instead of adding reminderObj itself. The patient
                        // comes from the patientID argument, not from reminderObj.Remi_PatientID,
                        // and the creator from userID.
                        dBContext.Reminder.Add(new Reminder()
                        {
                            Remi_CreatedBy = userID,
                            Remi_CreatedDate = DateTime.Now,
                            Remi_Date = reminderObj.Remi_Date,
                            Remi_ID = reminderObj.Remi_ID,
                            Remi_Message = reminderObj.Remi_Message,
                            Remi_PatientID = patientID,
                            Remi_PractitionerID = reminderObj.Remi_PractitionerID
                        });
                    }
                    else
                    {
                        // On update only the date, message and practitioner change; the patient of
                        // an existing reminder is kept.
                        toBeUpd.Remi_UpdatedBy = userID;
                        toBeUpd.Remi_UpdatedDate = DateTime.Now;

                        toBeUpd.Remi_Date = reminderObj.Remi_Date;
                        toBeUpd.Remi_Message = reminderObj.Remi_Message;
                        toBeUpd.Remi_PractitionerID = reminderObj.Remi_PractitionerID;
                    }

                    // One SaveChanges for either path.
                    dBContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed.
                LogManager.ParseError(ex, "AddReminderToPatient", false);
            }
        }

        #endregion

        #region "Others"

        /// <summary>
        /// Gets Patients by filter
        /// </summary>
        public static List<PatientVM> GetPatientsByFilter(string filter)
        {
            // Returns matching non-deleted patients sorted by last then first name, or an empty
            // list on error.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    // The filter is tested against first name, last name, "last first" and "first
                    // last". For example "Lee An" matches a patient with last name "Lee" and first
                    // name "Anna" through the "last first" form.
                    string sql = "SELECT Pati_FirstName, Pati_LastName, Pati_ID, Pati_BirthDate FROM Patient WHERE Pati_Deleted IS NULL AND (Pati_FirstName LIKE @FILTER OR Pati_LastName LIKE @FILTER OR Pati_LastName + ' ' + Pati_FirstName LIKE @FILTER OR Pati_FirstName + ' ' + Pati_LastName LIKE @FILTER) ORDER BY Pati_LastName, Pati_FirstName";
                    // The filter is wrapped as "%filter%" for a contains match and passed as a
                    // parameter. An empty filter matches every non-deleted patient.
                    return dBContext.Database.SqlQuery<PatientVM>(sql, new SqlParameter("@FILTER", "%" + filter + "%")).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPatientsByfilter", false);
                // Empty list rather than null on failure.
                return new List<PatientVM>();
            }
        }

        /// <summary>
        /// Delete a reminders
        /// </summary>
        public static void DeleteReminder(string remi_ID, string prac_ID)
        {
            // Removes the row outright through Remove, instead of setting the Remi_Deleted column
            // that the reminder queries check.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    Reminder toBeDel = dBContext.Reminder.Where(ro => ro.Remi_ID == remi_ID).FirstOrDefault();
                    // An unknown ID does nothing and raises no error.
                    if (toBeDel != null)
                    {
                        dBContext.Reminder.Remove(toBeDel);
                        // SaveChanges is only called when there is something to delete.
                        dBContext.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed.
                LogManager.ParseError(ex, "DeleteReminder", false);
            }
        }

        /// <summary>
        /// Gets event
        /// </summary>
        public static PatientEvents GetEventByID(string eventID)
        {
            // Returns null both when no event has that ID and when the query throws.
            try
            {
                using (Podosat7Entities dBContext = new Podosat7Entities(MyConnectionString))
                {
                    return dBContext.PatientEvents.Where(ro => ro.Event_ID == eventID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetEventByID", false);
                // The error has already been logged by ParseError.
                return null;
            }
        }


        #endregion

    }
    #endregion
}
