/*
 * Reads and writes the application's database through short-lived Podosat7Entities contexts, each
 * opened with the connection string that MyConnectionString rebuilds on every call. It covers
 * record locks held by practitioners, shoe brands and models, installed-version rows, mail models,
 * session tracing, multilingual captions and parameter resets. Most methods open their own
 * context, run one query or a few raw SQL statements, and dispose of it. Many catch every
 * exception, log it through LogManager.ParseError, and then return an empty or default value,
 * "false", or the exception message. Others, such as the brand, model and caption-listing methods,
 * let exceptions reach the caller.
 */
using System;
using System.Linq;
using System.Data;
using ZalsatiaUtilities;
using PodosatLogManager;
using System.Data.SqlClient;
using P7DataCenter.Helpers;
using System.Configuration;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using P7DataCenter.CustomClasses;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {

        /// <summary>
        /// Rebuilt on every access from the "Podosat7Entities" configuration entry. The user id and
        /// password are swapped in from a fresh Utility. The user swap only happens when the
        /// configured text contains exactly "user id=sa;", including case and the trailing
        /// semicolon. Otherwise the configured user stays unchanged.
        /// </summary>
        public static string MyConnectionString
        {
            get
            {
                Utility u = new Utility();
                string constr = ConfigurationManager.ConnectionStrings["Podosat7Entities"].ConnectionString;
                constr = constr.Replace("user id=sa;", "user id=" + u.DatabaseUserID + ";");
                // Replaces the literal token in the configured string with
                // Utility.DatabasePassword. If the token is absent, the string passes through
                // unchanged.
                constr = constr.Replace(@"DB_PASSWORD_PLACEHOLDER", u.DatabasePassword);
                return constr;
            }
        }



        /// <summary>
        /// Opens a context only to read the data source of its connection. The connection itself is
        /// never opened or queried.
        /// </summary>
        public static string ServerAddress
        {
            get
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    return context.Database.Connection.DataSource;
                }
            }
        }

        /// <summary>
        /// Returns the connection string as seen by the context's connection, after the
        /// substitutions made in MyConnectionString.
        /// </summary>
        public static string GenerateConnectionString
        {
            get
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    return context.Database.Connection.ConnectionString;
                }
            }
        }



        /// <summary>
        /// The account number comes from the first PodosatVersions row with no ordering, so with
        /// several rows the row picked is up to the database. A null or empty account number
        /// returns null without querying practitioners. Otherwise the result is the first
        /// non-deleted practitioner with that client account number, or null.
        /// </summary>
        public static Practitioner GetRegisteredPractitioner()
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                string accountNumber = context.PodosatVersions.Select(ro => ro.Vers_AccountNumber).FirstOrDefault();
                if (string.IsNullOrEmpty(accountNumber))
                {
                    return null;
                }
                return context.Practitioner.Where(ro => ro.Prac_Deleted == null && ro.Prac_ClientAccountNumber == accountNumber).FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns an empty string unless another practitioner holds an unexpired lock on the same
        /// entity name and object ID. Only the first matching lock row is examined, so an expired
        /// first row gives an empty result. A missing practitioner or any exception also gives an
        /// empty string.
        /// </summary>
        public static string LockedBy(string pracID, string entityName, string objectID, string language)
        {
            var res = string.Empty;
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var lockedLine = context.LockedRecords.Where(ro => ro.Lock_PractitionerID != pracID && ro.Lock_EntityName == entityName && ro.Lock_LockedObjectID == objectID).FirstOrDefault();
                    if (lockedLine != null && lockedLine.Lock_LockedUntil > DateTime.Now)
                    {
                        var pracLocked = context.Practitioner.Where(ro => ro.Prac_ID == lockedLine.Lock_PractitionerID).FirstOrDefault();
                        if (pracLocked != null)
                        {
                            // The message is the "locked-by" caption from the "messages" family,
                            // followed by the practitioner's first and last name and a period.
                            res = GetCaptionByFamilyAndCode(language, "messages", "locked-by") + " " + pracLocked.Prac_FirstName + " " + pracLocked.Prac_LastName + ".";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "LockObject", false);
            }
            return res;
        }

        /// <summary>
        /// Each practitioner holds at most one lock after this call, because all of their previous
        /// locks are deleted first. The new lock expires 120 minutes after creation.
        /// ExecuteSqlCommand runs the DELETE immediately, outside SaveChanges. If the insert then
        /// fails, the practitioner is left with no locks, and the error is only logged.
        /// </summary>
        public static void LockRecord(string pracID, string entityName, string objectID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    context.Database.ExecuteSqlCommand("DELETE FROM LockedRecords WHERE Lock_PractitionerID = {0} ", pracID);

                    context.LockedRecords.Add(new LockedRecords { Lock_ID = Guid.NewGuid().ToString(), Lock_PractitionerID = pracID, Lock_EntityName = entityName, Lock_LockedObjectID = objectID, Lock_LockingDate = DateTime.Now, Lock_LockedUntil = DateTime.Now.AddMinutes(120) });
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "LockObject", false);

            }
        }

        /// <summary>
        /// Like LockRecord, but adds two rows with the same 120-minute expiry. One locks the
        /// "consultation" by appointment ID, and the other locks the "patient" of that appointment.
        /// Both rows are saved in one SaveChanges. The DELETE has already run by then. If the
        /// appointment ID matches no row, the patient lookup throws before saving, the exception is
        /// logged, and the practitioner holds no locks.
        /// </summary>
        public static void LockConsultation(string pracID, string objectID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    context.Database.ExecuteSqlCommand("DELETE FROM LockedRecords WHERE Lock_PractitionerID = {0} ", pracID);

                    context.LockedRecords.Add(new LockedRecords { Lock_ID = Guid.NewGuid().ToString(), Lock_PractitionerID = pracID, Lock_EntityName = "consultation", Lock_LockedObjectID = objectID, Lock_LockingDate = DateTime.Now, Lock_LockedUntil = DateTime.Now.AddMinutes(120) });
                    var app = context.Appointment.Where(ro => ro.Appo_ID == objectID).FirstOrDefault();
                    context.LockedRecords.Add(new LockedRecords { Lock_ID = Guid.NewGuid().ToString(), Lock_PractitionerID = pracID, Lock_EntityName = "patient", Lock_LockedObjectID = app.Appo_PatientID, Lock_LockingDate = DateTime.Now, Lock_LockedUntil = DateTime.Now.AddMinutes(120) });
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "LockObject", false);

            }
        }

        /// <summary>
        /// Removes every lock the practitioner holds, whatever the entity. Errors are only logged.
        /// </summary>
        public static void ClearLockRecords(string pracID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    context.Database.ExecuteSqlCommand("DELETE FROM LockedRecords WHERE Lock_PractitionerID = {0} ", pracID);
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "ClearLockRecords", false);

            }
        }

        /// <summary>
        /// Removes only the practitioner's locks for one entity name, such as "patient" or
        /// "consultation", and keeps locks on other entities.
        /// </summary>
        public static void ClearLockRecordsByEntityName(string pracID, string entityName)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    context.Database.ExecuteSqlCommand("DELETE FROM LockedRecords WHERE Lock_PractitionerID = {0} AND Lock_EntityName = {1} ", pracID, entityName);
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "ClearLockRecordsByEntityName", false);

            }
        }

        /// <summary>
        /// Looks for a lock held by pracID itself, not by others as LockedBy does. Expiry is not
        /// checked, so an expired row still counts. When a row is found, the practitioner is
        /// reloaded by the lock's practitioner ID, which equals pracID. Returns null when no row
        /// matches or on error.
        /// </summary>
        public static Practitioner GetLockedObjectBy(string pracID, string entityName, string objectID)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var lockedLine = context.LockedRecords.Where(ro => ro.Lock_PractitionerID == pracID && ro.Lock_EntityName == entityName && ro.Lock_LockedObjectID == objectID).FirstOrDefault();
                    if (lockedLine != null)
                    {
                        return GetPractitionerByID(lockedLine.Lock_PractitionerID);
                    }
                    return null;
                }
            }

            catch (Exception ex)
            {
                LogManager.ParseError(ex, "LockObject", false);
                return null;
            }
        }

        /// <summary>
        /// Returns Display "exists" with the patient's current Sigma ID as Value when one is set.
        /// Otherwise it returns Display "no-sigma-id-found" with Value "-1". No new ID is
        /// allocated. The patient comes from GetPatientByID, so the context opened here is not used
        /// for it.
        /// </summary>
        public static CustomClasses.CustomItem GetNextSigmaID(string patientID)
        {
            CustomClasses.CustomItem item = new CustomItem();
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                var patient = GetPatientByID(patientID);
                if (patient.Pati_SigmaID != null)
                {
                    item.Value = patient.Pati_SigmaID.Value.ToString();
                    item.Display = "exists";
                    return item;
                }
                item.Display = "no-sigma-id-found";
                item.Value = "-1";
                return item;
            }
        }

        public static object GetConnectionString()
        {
            return MyConnectionString;
        }

        /// <summary>
        /// Returns every city row, with no deleted-row filter.
        /// </summary>
        public static List<City> GetAllCities()
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                return context.City.ToList();
            }
        }

        /// <summary>
        /// Non-deleted practitioners only, meaning Prac_Deleted is null, in database order.
        /// </summary>
        public static List<Practitioner> GetPractitionersRaw()
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                return context.Practitioner.Where(ro => ro.Prac_Deleted == null).ToList();
            }
        }

        /// <summary>
        /// For each caption code in the family, including deleted captions, sets this
        /// practitioner's parameter of that name to the string "False". This is UPDATE only, so
        /// parameters with no existing row are not created. Each statement runs separately, so a
        /// failure part way leaves the earlier updates applied.
        /// </summary>
        public static void SetParametersToFalseByFamily(string pracID, string family)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                var captionsByFamily = GetCaptionsByFamily(family);
                foreach (var item in captionsByFamily)
                {
                    context.Database.ExecuteSqlCommand("UPDATE Parameter SET Param_Value = {0} WHERE Param_Name = {1} AND Param_PractitionerID = {2}", "False", item.Capt_Code, pracID);
                }
            }
        }

        /// <summary>
        /// Soft-deleted brands, those with a non-null Brand_Deleted, are excluded, and the rest are
        /// sorted by name.
        /// </summary>
        public static List<Ex_ShoeBrands> GetAllBrands()
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                return context.Ex_ShoeBrands.Where(ro => ro.Brand_Deleted == null).OrderBy(ro => ro.Brand_Name).ToList();
            }
        }

        public static Ex_ShoeBrands GetBrandByID(string id)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                return context.Ex_ShoeBrands.Where(ro => ro.Brand_ID == id).FirstOrDefault();
            }
        }

        /// <summary>
        /// Saves the brand as passed, so the caller must supply Brand_ID.
        /// </summary>
        public static void InsertBrand(Ex_ShoeBrands brand)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                context.Ex_ShoeBrands.Add(brand);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Copies only the name and the deleted marker onto the stored brand. Setting Brand_Deleted
        /// is how a brand is hidden from GetAllBrands.
        /// </summary>
        public static void UpdateBrand(Ex_ShoeBrands brand)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                var sb = context.Ex_ShoeBrands.Where(ro => ro.Brand_ID == brand.Brand_ID).FirstOrDefault();
                sb.Brand_Name = brand.Brand_Name;
                sb.Brand_Deleted = brand.Brand_Deleted;
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Non-deleted models of one brand only, sorted by name.
        /// </summary>
        public static List<Ex_ShoeModels> GetAllModels(string brandID)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                return context.Ex_ShoeModels.Where(ro=>ro.Model_Deleted==null && ro.Model_BrandID==brandID).OrderBy(ro => ro.Model_Name).ToList();
            }
        }

        public static Ex_ShoeModels GetModelByID(string id)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                return context.Ex_ShoeModels.Where(ro => ro.Model_ID == id).FirstOrDefault();
            }
        }

        /// <summary>
        /// Saves the model as passed, so the caller supplies Model_ID and Model_BrandID.
        /// </summary>
        public static void InsertShoeModel(Ex_ShoeModels model)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                context.Ex_ShoeModels.Add(model);
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Copies only the name and deleted marker, so a model cannot be moved to another brand
        /// here.
        /// </summary>
        public static void UpdateShoeModel(Ex_ShoeModels model)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                var md = context.Ex_ShoeModels.Where(ro => ro.Model_ID == model.Model_ID).FirstOrDefault();
                md.Model_Name = model.Model_Name;
                md.Model_Deleted = model.Model_Deleted;
                context.SaveChanges();
            }
        }

        /// <summary>
        /// Keyed by account number plus computer name. Returns null when nothing matches or on
        /// error.
        /// </summary>
        public static PodosatVersions GetVersion(string accountNumber, string computerName)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    return context.PodosatVersions.Where(ro => ro.Vers_AccountNumber == accountNumber && ro.Vers_ComputerName == computerName).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetVersion", false);
                return null;
            }
        }

        /// <summary>
        /// Returns the account number of the first version row for this computer, or an empty
        /// string when there is none or the query fails.
        /// </summary>
        public static string GetAccountNumber(string computerName)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var version = context.PodosatVersions.Where(ro => ro.Vers_ComputerName == computerName).FirstOrDefault();
                    if (version != null)
                    {
                        return version.Vers_AccountNumber;
                    }
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetAccountNumber", false);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns "ok" on success, or the exception's message, so callers compare the result with
        /// "ok".
        /// </summary>
        public static string InsertVersion(PodosatVersions version)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    context.PodosatVersions.Add(version);
                    context.SaveChanges();
                    return "ok";
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertVersion", false);
                return ex.Message;
            }
        }

        /// <summary>
        /// Upserts by account number plus computer name. An existing row gets the version number,
        /// beta flag, release and remind dates, and the installation date is reset to now instead
        /// of copied. A missing row is handed to InsertVersion, and its result is returned.
        /// </summary>
        public static string UpdateVersion(PodosatVersions version)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {

                    var existing = context.PodosatVersions.Where(ro => ro.Vers_AccountNumber == version.Vers_AccountNumber && ro.Vers_ComputerName == version.Vers_ComputerName).FirstOrDefault();
                    if (existing != null)
                    {
                        existing.Vers_Number = version.Vers_Number;
                        existing.Vers_InstallationDate = DateTime.Now;
                        existing.Vers_IsBeta = version.Vers_IsBeta;
                        existing.Vers_ReleaseDate = version.Vers_ReleaseDate;
                        existing.Vers_RemindDate = version.Vers_RemindDate;
                        context.SaveChanges();
                    }
                    else
                    {
                        return InsertVersion(version);
                    }
                    return "ok";
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertVersion", false);
                return ex.Message;
            }
        }

        /// <summary>
        /// Matches the mail address exactly and stores newPassword as given on the first match. An
        /// unknown address is ignored silently.
        /// </summary>
        public static void UpdateClientPassword(string mailAddress, string newPassword)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var prac = context.Practitioner.Where(ro => ro.Prac_MailAddress == mailAddress).FirstOrDefault();
                    if (prac != null)
                    {
                        prac.Prac_Password = newPassword;
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "UpdateClientPassword", false);
            }
        }

        /// <summary>
        /// Does nothing when the ID matches no mail model.
        /// </summary>
        public static void DeleteMailModel(string id)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var mailModel = context.MailModels.Where(ro => ro.Mamo_ID == id).FirstOrDefault();
                    if (mailModel != null)
                    {
                        context.MailModels.Remove(mailModel);
                        context.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "AssociateReminders", false);
            }
        }

        public static List<P7DataCenter.CustomClasses.CaptionVM> GetCurrentContent(string language)
        {
            return ContentHelper.GetCurrentContent(language);
        }

        /// <summary>
        /// Adds one session row with a new GUID and the current time. There is no catch here, so
        /// failures reach the caller.
        /// </summary>
        public static void TraceSession(string userName, string computerName)
        {

            using (var context = new Podosat7Entities(MyConnectionString))
            {
                string sessID = Guid.NewGuid().ToString();
                context.SessionTrace.Add(new SessionTrace { Sess_Date = DateTime.Now, Sess_ID = sessID, Sess_UserName = userName, Sess_ComputerName = computerName });
                context.SaveChanges();
            }

        }

        /// <summary>
        /// Only the supplied name is lowercased. Whether stored addresses with capitals still match
        /// depends on the database comparison. Errors return false.
        /// </summary>
        public static bool UserExists(string userName)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                try
                {
                    return context.Practitioner.Any(ro => ro.Prac_MailAddress == userName.ToLower());
                }
                catch (Exception ex)
                {
                    LogManager.ParseError(ex, "UserExists", false);
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns distinct user names that have sessions on this computer, most recent first,
        /// keeping only names that join to a non-deleted practitioner and excluding one fixed
        /// address. For example, A logged in at 9:00 and 11:00 and B at 10:00 gives [A, B]. On
        /// error the list is empty.
        /// </summary>
        public static List<string> LastSessions(string computerName)
        {
            List<string> values = new List<string>();
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                try
                {
                    values = context.SessionTrace.Join(context.Practitioner, ro => ro.Sess_UserName, p => p.Prac_MailAddress, (ro, p) => new { ro, p }).Where(h => h.p.Prac_Deleted == null && h.p.Prac_MailAddress != "support@clinic-admin.example" && h.ro.Sess_ComputerName == computerName).GroupBy(h => h.ro.Sess_UserName).OrderByDescending(g => g.Max(h => h.ro.Sess_Date)).Select(g => g.Key).ToList();
                }
                catch (Exception ex)
                {
                    LogManager.ParseError(ex, "LastSessions", false);
                }
            }
            return values;
        }

        public static void AddDocumentToEvent(Documents doc)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    context.Documents.Add(doc);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "AddDocumentToEvent", false);
            }
        }

        /// <summary>
        /// All mail models, sorted by subject.
        /// </summary>
        public static List<MailModels> GetMailModels()
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                return context.MailModels.OrderBy(ro => ro.Mamo_Subject).ToList();
            }
        }

        public static Practitioner GetUser(string userName, string password)
        {
            return ContentHelper.GetUser(userName, password);
        }

        public static Practitioner GetUserByUserName(string userName)
        {
            return ContentHelper.GetUserByUserName(userName);
        }

        /// <summary>
        /// The ID is a new GUID. Errors are logged and not reported to the caller.
        /// </summary>
        public static void InsertMailModel(string subject, string message)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    MailModels mm = new MailModels();
                    mm.Mamo_Subject = subject;
                    mm.Mamo_Body = message;
                    mm.Mamo_ID = Guid.NewGuid().ToString();
                    context.MailModels.Add(mm);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertMailModel", false);
            }
        }

        public static List<CustomItem> GetAvailableLanguages()
        {
            return ContentHelper.GetDisponibleLanguages();
        }

        public static List<P7DataCenter.CustomClasses.CaptionVM> GetCaptionsByFamily(string language, string family)
        {
            return ContentHelper.GetCurrentContentByFamily(language, family);
        }

        /// <summary>
        /// A caption matches when any of its twelve language columns contains the text. The
        /// comparison is done by the database, so case sensitivity follows its collation. Deleted
        /// captions are excluded and the results are ordered by Capt_Order. An empty text matches
        /// every caption with at least one non-null language column.
        /// </summary>
        public static List<CustomCaption> GetCaptionsByText(string text)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                return context.CustomCaption.Where(ro => ro.Capt_Deleted == null
                    && ((ro.Capt_FR != null && ro.Capt_FR.Contains(text))
                    || (ro.Capt_EN != null && ro.Capt_EN.Contains(text))
                    || (ro.Capt_ES != null && ro.Capt_ES.Contains(text))
                    || (ro.Capt_CS != null && ro.Capt_CS.Contains(text))
                    || (ro.Capt_CH != null && ro.Capt_CH.Contains(text))
                    || (ro.Capt_DE != null && ro.Capt_DE.Contains(text))
                    || (ro.Capt_PT != null && ro.Capt_PT.Contains(text))
                    || (ro.Capt_TR != null && ro.Capt_TR.Contains(text))
                    || (ro.Capt_IT != null && ro.Capt_IT.Contains(text))
                    || (ro.Capt_JA != null && ro.Capt_JA.Contains(text))
                    || (ro.Capt_NL != null && ro.Capt_NL.Contains(text))
                    || (ro.Capt_PL != null && ro.Capt_PL.Contains(text)))
                    ).OrderBy(ro => ro.Capt_Order).ToList();
            }
        }

        /// <summary>
        /// Non-deleted captions of one family, in their stored order.
        /// </summary>
        public static List<CustomCaption> GetCaptionsByFamily(string family)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                return context.CustomCaption.Where(ro => ro.Capt_Deleted == null && ro.Capt_Family == family).OrderBy(ro => ro.Capt_Order).ToList();
            }
        }

        /// <summary>
        /// A column name cannot be passed as a {0} parameter, so the language is reduced to letters
        /// and digits and appended to "Capt_". For example, "FR" sorts by Capt_FR, while the family
        /// value stays a parameter. A null language becomes empty, which yields the bare name
        /// "Capt_".
        /// </summary>
        public static List<CustomCaption> GetCaptionsByFamilyAlphabetique(string family, string language)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                var safeLanguage = new string((language ?? string.Empty).Where(ch => char.IsLetterOrDigit(ch)).ToArray());
                var query = "SELECT * FROM CustomCaption WHERE Capt_Deleted IS NULL AND Capt_Family = {0} ORDER BY Capt_"+ safeLanguage;
                 return context.Database.SqlQuery<CustomCaption>(query, family).ToList();
            }
        }

        /// <summary>
        /// Writes each caption's zero-based list position as its order, matched by family and code.
        /// The first item gets 0 and the third gets 2. One UPDATE runs per item, with no
        /// surrounding transaction here.
        /// </summary>
        public static void UpdateCaptionOrder(List<CaptionVM> captions)
        {
            using (var context = new Podosat7Entities(MyConnectionString))
            {
                foreach (var caption in captions)
                {
                    context.Database.ExecuteSqlCommand("UPDATE CustomCaption SET Capt_Order = {0} WHERE Capt_Family ={1} AND Capt_Code = {2}", captions.IndexOf(caption), caption.Family, caption.Code);
                }
            }
        }

        /// <summary>
        /// Matched by family and code, and only the twelve language texts are copied, so order and
        /// the deleted marker stay as stored. Returns false when no caption matches, because the
        /// first assignment throws and is caught, or on any other error.
        /// </summary>
        public static bool UpdateCaption(CustomCaption cc)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var updCc = context.CustomCaption.Where(ro => ro.Capt_Family == cc.Capt_Family && ro.Capt_Code == cc.Capt_Code).FirstOrDefault();
                    updCc.Capt_FR = cc.Capt_FR;
                    updCc.Capt_EN = cc.Capt_EN;
                    updCc.Capt_CH = cc.Capt_CH;
                    updCc.Capt_CS = cc.Capt_CS;
                    updCc.Capt_DE = cc.Capt_DE;
                    updCc.Capt_ES = cc.Capt_ES;
                    updCc.Capt_IT = cc.Capt_IT;
                    updCc.Capt_JA = cc.Capt_JA;
                    updCc.Capt_NL = cc.Capt_NL;
                    updCc.Capt_PL = cc.Capt_PL;
                    updCc.Capt_PT = cc.Capt_PT;
                    updCc.Capt_TR = cc.Capt_TR;
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "UpdateCaption", false);
                return false;
            }
        }

        /// <summary>
        /// The new order is the count of captions in the family plus one, and that count includes
        /// deleted ones. With 4 existing captions the new one gets 5. Convert.ToInt16 throws above
        /// 32767, and the exception is caught and returns false. This ordering starts at 1, while
        /// UpdateCaptionOrder and SetCaptionsOrder write positions starting at 0.
        /// </summary>
        public static bool InsertCaption(CustomCaption cc)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    var nextOrder = context.CustomCaption.Where(ro => ro.Capt_Family == cc.Capt_Family).Count();
                    cc.Capt_Order = Convert.ToInt16(nextOrder + 1);
                    context.CustomCaption.Add(cc);
                    context.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertCaption", false);
                return false;
            }
        }

        /// <summary>
        /// Like UpdateCaptionOrder, but matches each row by Capt_ID instead of family and code, and
        /// logs errors instead of letting them propagate. Updates made before a failure remain.
        /// </summary>
        public static void SetCaptionsOrder(List<CustomCaption> captions)
        {
            try
            {
                using (var context = new Podosat7Entities(MyConnectionString))
                {
                    foreach (var caption in captions)
                    {
                        context.Database.ExecuteSqlCommand("UPDATE CustomCaption SET Capt_ORDER = {0} WHERE Capt_ID = {1}", captions.IndexOf(caption), caption.Capt_ID);
                    }

                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "SetCaptionsOrder", false);
            }
        }
    }
}
