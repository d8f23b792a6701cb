/*
 * Reads caption text and practitioner records from the database. Each method opens and disposes
 * its own Podosat7Entities context from PodosatDataProvider.MyConnectionString, so calls share no
 * state. Caption text sits in one column per language. GetDisponibleLanguages reports which
 * language columns hold any text. Three content readers put a letters-only language code from
 * CleanLanguage into a raw SQL column name, and GetCurrentContentByFamilyAndCode reads the column
 * by reflection instead. The caption readers log failures and return empty results, while the user
 * lookups let exceptions propagate.
 */
using P7DataCenter.CustomClasses;
using PodosatLogManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace P7DataCenter.Helpers
{
    public static class ContentHelper
    {
        /// <summary>
        /// FR and EN are added once the captions load. Each other language is added only if at
        /// least one caption not marked deleted has non-empty text in its column, checked in memory
        /// after a single load. If the load throws, the error is logged and an empty list is
        /// returned. Either way the result is sorted by Display.
        /// </summary>
        public static List<CustomItem> GetDisponibleLanguages()
        {
            using (Podosat7Entities context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            {
                List<CustomItem> lstLanguage = new List<CustomItem>();
                try
                {
                    List<CustomCaption> lstCap = context.CustomCaption.Where(ro => ro.Capt_Deleted == null).ToList();
                    lstLanguage.Add(new CustomItem("FR", "Français"));
                    lstLanguage.Add(new CustomItem("EN", "English"));
                    if (lstCap.Any(ro => ro.Capt_ES != null && ro.Capt_ES != ""))
                        lstLanguage.Add(new CustomItem("ES", "Español"));
                    if (lstCap.Any(ro => ro.Capt_CH != null && ro.Capt_CH != ""))
                        lstLanguage.Add(new CustomItem("CH", "中文"));
                    if (lstCap.Any(ro => ro.Capt_IT != null && ro.Capt_IT != ""))
                        lstLanguage.Add(new CustomItem("IT", "Italiana"));
                    if (lstCap.Any(ro => ro.Capt_CS != null && ro.Capt_CS != ""))
                        lstLanguage.Add(new CustomItem("CS", "Český"));
                    if (lstCap.Any(ro => ro.Capt_DE != null && ro.Capt_DE != ""))
                        lstLanguage.Add(new CustomItem("DE", "Deutsch"));
                    if (lstCap.Any(ro => ro.Capt_TR != null && ro.Capt_TR != ""))
                        lstLanguage.Add(new CustomItem("TR", "Türkçe"));
                    if (lstCap.Any(ro => ro.Capt_PT != null && ro.Capt_PT != ""))
                        lstLanguage.Add(new CustomItem("PT", "Portugues"));
                    if (lstCap.Any(ro => ro.Capt_JA != null && ro.Capt_JA != ""))
                        lstLanguage.Add(new CustomItem("JA", "日本語"));
                    if (lstCap.Any(ro => ro.Capt_PL != null && ro.Capt_PL != ""))
                        lstLanguage.Add(new CustomItem("PL", "Polski"));
                }
                catch (Exception ex) { LogManager.ParseError(ex, "GetDisponibleLanguages", true); }
                return lstLanguage.OrderBy(ro => ro.Display).ToList();
            }
        }

        /// <summary>
        /// Keeps only characters for which char.IsLetter is true, so 'en-US' becomes 'enUS' and
        /// null becomes empty. The result follows 'Capt_' to form a column name.
        /// </summary>
        private static string CleanLanguage(string language)
        {
            return new string((language ?? "").Where(char.IsLetter).ToArray());
        }

        /// <summary>
        /// SqlQuery maps columns to CaptionVM properties by name, hence the aliases, and a null
        /// Capt_Order becomes 0 in Order. A language with no matching column makes the query fail,
        /// which is logged and yields an empty list.
        /// </summary>
        internal static List<CustomClasses.CaptionVM> GetCurrentContent(string language)
        {
            string query = string.Format("SELECT Capt_Family AS Family, Capt_Code AS Code, Capt_{0} AS Display, COALESCE(Capt_Order, 0) AS [Order] FROM CustomCaption WHERE Capt_Deleted IS NULL ORDER BY Capt_Order", CleanLanguage(language));
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    return context.Database.SqlQuery<CustomClasses.CaptionVM>(query).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetCurrentContent", false);
                return new List<CustomClasses.CaptionVM>();
            }
        }

        internal static List<CustomClasses.CaptionVM> GetCurrentContentByFamily(string language, string family)
        {
            string query = string.Format("SELECT Capt_Family AS Family, Capt_Code AS Code, Capt_{0} AS Display FROM CustomCaption WHERE Capt_Deleted IS NULL AND Capt_Family = @p0 ORDER BY Capt_Order", CleanLanguage(language));
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    return context.Database.SqlQuery<CustomClasses.CaptionVM>(query, (object)family ?? DBNull.Value).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetCurrentContentByFamily", false);
                return new List<CustomClasses.CaptionVM>();
            }
        }

        internal static CustomClasses.CaptionVM GetCurrentContentByCodeAndFamily(string language, string code, string family)
        {
            string query = string.Format("SELECT Capt_Family AS Family, Capt_Order, Capt_Code AS Code, Capt_{0} AS Display FROM CustomCaption WHERE Capt_Deleted IS NULL AND Capt_Family = @p0 AND Capt_Code = @p1 ORDER BY Capt_Order", CleanLanguage(language));
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    return context.Database.SqlQuery<CustomClasses.CaptionVM>(query, (object)family ?? DBNull.Value, (object)code ?? DBNull.Value).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetCurrentContentByCodeAndFamily", false);
                return new CustomClasses.CaptionVM();
            }
        }

        /// <summary>
        /// Reads the column by reflection on 'Capt_' plus the upper-cased language, or FR when
        /// language is null; for example 'de' reads Capt_DE. An unknown language makes GetProperty
        /// return null and the call throws; the catch then returns a CaptionVM with Code set and an
        /// empty Display. A null column gives '?', and no matching row gives an empty CaptionVM.
        /// </summary>
        internal static CustomClasses.CaptionVM GetCurrentContentByFamilyAndCode(string language, string family, string code)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    CustomCaption rowValue = context.CustomCaption.Where(ro => ro.Capt_Family == family && ro.Capt_Code == code && ro.Capt_Deleted == null).FirstOrDefault();
                    if (rowValue != null)
                    {
                        CustomClasses.CaptionVM result = new CustomClasses.CaptionVM();
                        result.Code = code;
                        string lang = language != null ? language.ToUpper() : "FR";
                        var obj = rowValue.GetType().GetProperty("Capt_" + lang).GetValue(rowValue);
                        if (obj != null)
                            result.Display = obj.ToString();
                        else
                            result.Display = "?";
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                CustomClasses.CaptionVM result = new CustomClasses.CaptionVM();
                result.Code = code;
                result.Display = "";
                LogManager.ParseError(ex, "GetCurrentContentByFamilyAndCode", false);
                return result;
            }
            return new CustomClasses.CaptionVM();
        }

        /// <summary>
        /// Matches the mail address ignoring case by lower-casing both sides, and the password by
        /// exact equality. Returns null when no practitioner matches.
        /// </summary>
        internal static Practitioner GetUser(string userName, string password)
        {
            using (Podosat7Entities context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            {
                return context.Practitioner.Where(ro => ro.Prac_MailAddress.ToLower() == userName.ToLower() && ro.Prac_Password == password).FirstOrDefault();
            }
        }

        /// <summary>
        /// Same case-insensitive mail match as GetUser, without the password test.
        /// </summary>
        internal static Practitioner GetUserByUserName(string userName)
        {
            using (Podosat7Entities context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            {
                return context.Practitioner.Where(ro => ro.Prac_MailAddress.ToLower() == userName.ToLower()).FirstOrDefault();
            }
        }
    }
}
