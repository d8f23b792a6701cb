/*
 * Builds chart data and a billed-acts list for statistics screens by running raw SQL through a new
 * Podosat7Entities context on MyConnectionString. Each chart method runs a grouped query whose
 * Display and Quantity columns map onto ChartItem, copies each row into a (count, label) pair,
 * then turns each pair into a ChartObject with Text, Value and a "label - count" LabelText. The
 * gender chart adds percentages, and the region and sender charts fold every row past the ninth
 * into one "others" entry. The consultation, revenue-stat and revenue-list methods take optional
 * date bounds and filter lists that become numbered SqlParameters placed in IN clauses. Captions
 * come from GetCaptionByFamilyAndCode.
 */
using P7DataCenter.Models;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Collections.Generic;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        /// <summary>
        /// Returns one ChartObject per gender group, each carrying its count and its share of all
        /// patients with a non-null gender, rounded to two decimals.
        /// </summary>
        public static List<ChartObject> ReturnGendersAsPercent(string language)
        {
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
            using var newDC = new Podosat7Entities(MyConnectionString);
            // TRIM runs before the CASE, so a padded 'F ' still counts as 'F'. Any other non-null
            // value, blank included, falls into 'none'. The CASE is repeated in GROUP BY because
            // SQL Server does not allow the Display alias there.
            var SQLQuery = "SELECT CASE TRIM(Pati_gender) WHEN 'F' THEN 'Femme' WHEN 'M' THEN 'Homme' ELSE 'none' END AS Display, COUNT(*) AS Quantity " +
                "FROM Patient " +
                " WHERE Pati_Gender IS NOT null " +
                "GROUP BY  " +
                "CASE TRIM(Pati_gender) WHEN 'F' THEN 'Femme' WHEN 'M' THEN 'Homme' ELSE 'none' END";

            var res = newDC.Database.SqlQuery<ChartItem>(SQLQuery).ToList();
            foreach (var item in res)
            {
                list.Add(new KeyValuePair<int, string>(item.Quantity, item.Display));
            }
            var ch = new List<ChartObject>();

            foreach (var obj in list)
            {
                // The group code ('Femme', 'Homme' or 'none') is used as a caption code in the
                // "Statistics" family, so Text holds the translated label.
                ch.Add(new ChartObject
                {
                    LabelText = GetCaptionByFamilyAndCode(language, "Statistics", obj.Value) + " - " + obj.Key.ToString(),
                    Text = GetCaptionByFamilyAndCode(language, "Statistics", obj.Value),
                    Value = obj.Key
                }); ;
            }
            // Every group has a count of at least 1, so tot is positive whenever the loop below
            // runs. An empty result skips the loop, so nothing is divided by zero.
            var tot = ch.Sum(ro => ro.Value);

            foreach (var item in ch)
            {
                // The count is converted to double before dividing, so the division is not
                // integer. Example: counts 1 and 2 give tot 3, so the shares are 33.33 and 66.67.
                item.DoubleValue = Math.Round(Convert.ToDouble(item.Value) / tot * 100, 2);
                // This must run before the next line, because it reads Text while Text still holds
                // only the caption. Text gets the count appended afterwards.
                item.LabelText = item.Text + " -  % " + Math.Round(item.DoubleValue, 2).ToString();
                item.Text = item.Text + " - " + item.Value.ToString();
            }
            return ch;
        }

        /// <summary>
        /// Counts appointments per motif. A null motif is grouped under 'none', and rows come back
        /// sorted alphabetically by label. Labels are used as stored, without a caption lookup.
        /// </summary>
        public static List<ChartObject> ReturnByMotif(string language)
        {
            var newDC = new Podosat7Entities(MyConnectionString);
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
            var SQLQuery = "SELECT COALESCE(Appo_Motif, 'none') AS Display, COUNT(*) AS Quantity " +
                "FROM VAppointment " +
                "GROUP BY COALESCE(Appo_Motif, 'none') " +
                "ORDER BY COALESCE(Appo_Motif, 'none')";

            var res = newDC.Database.SqlQuery<ChartItem>(SQLQuery).ToList();
            foreach (var item in res)
            {
                list.Add(new KeyValuePair<int, string>(item.Quantity, item.Display));
            }
            var ch = new List<ChartObject>();

            foreach (var item in list)
            {
                ch.Add(new ChartObject
                {
                    LabelText = item.Value + " - " + item.Key.ToString(),
                    Text = item.Value,
                    Value = item.Key
                });
            }
            return ch;
        }

        /// <summary>
        /// Counts pathology links per pathology name. Because of the inner joins, a patient with
        /// three pathologies counts once under each. A patient with none is not counted.
        /// </summary>
        public static List<ChartObject> ReturnByPathlogy(string language)
        {
            var newDC = new Podosat7Entities(MyConnectionString);
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();

            // COUNT(Path_Name) skips rows whose name is null, while the GROUP BY still keeps such
            // a group.
            var SQLQuery = "SELECT Path_Name AS Display, COUNT(Path_Name) AS Quantity " +
                "FROM Patient " +
                "INNER JOIN Patient_Pathology ON Pati_ID = Papa_PatientID " +
                "INNER JOIN Pathology ON Papa_PathologyID = Path_ID " +
                "GROUP BY Path_Name";
            var res = newDC.Database.SqlQuery<ChartItem>(SQLQuery).ToList();
            foreach (var item in res)
            {
                list.Add(new KeyValuePair<int, string>(item.Quantity, item.Display));
            }
            var ch = new List<ChartObject>();

            foreach (var item in list)
            {
                ch.Add(new ChartObject
                {
                    LabelText = item.Value + " - " + item.Key.ToString(),
                    Text = item.Value,
                    Value = item.Key
                });
            }
            return ch;
        }

        /// <summary>
        /// Counts patients by postcode prefix. It keeps the nine largest groups and sums the rest
        /// into an "others" entry, so it returns at most ten items.
        /// </summary>
        public static List<ChartObject> ReturnByRegion(string language)
        {
            var dc = new Podosat7Entities(MyConnectionString);
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
            // In SQL Server, SUBSTRING with start 0 and length 3 yields the first two characters,
            // so '75011' groups under '75'. Sorting by count descending puts the largest groups
            // first, which the cut below relies on.
            var SQLQuery = "SELECT SUBSTRING(Pati_PostCode, 0, 3) AS Display, " +
                "COUNT(*) AS Quantity " +
                "FROM Patient " +
                "WHERE Pati_PostCode IS NOT NULL AND Pati_PostCode <> '' " +
                "GROUP BY SUBSTRING(Pati_PostCode, 0, 3) " +
                "ORDER BY Quantity DESC ";

            var res = dc.Database.SqlQuery<ChartItem>(SQLQuery).ToList();
            var i = 0;
            foreach (var item in res)
            {
                i++;
                // i is 1-based, so rows 1 to 9 are added as they are. On row 10 the else branch
                // runs once and the loop stops. With nine rows or fewer, no "others" entry is
                // added.
                if (i < 10)
                {
                    list.Add(new KeyValuePair<int, string>(item.Quantity, item.Display));
                }
                else
                {
                    // Index 9 is the tenth row, so this sums the tenth row through the last.
                    // Example: with 12 rows, rows 10, 11 and 12 are summed. With exactly 10 rows,
                    // "others" holds just the tenth row's count.
                    var x = res.GetRange(9, res.Count - 9).Sum(ro => ro.Quantity);
                    list.Add(new KeyValuePair<int, string>(x, GetCaptionByFamilyAndCode(language, "statistics", "others")));
                    break;
                }
            }
            var ch = new List<ChartObject>();

            foreach (var item in list)
            {
                ch.Add(new ChartObject
                {
                    LabelText = item.Value + " - " + item.Key.ToString(),
                    Text = item.Value,
                    Value = item.Key
                });
            }
            return ch;
        }

        /// <summary>
        /// Counts patients per prescriber who sent them, keeping the nine largest and folding the
        /// rest into "others", the same way as the region chart.
        /// </summary>
        public static List<ChartObject> ReturnBySender(string language)
        {
            var dc = new Podosat7Entities(MyConnectionString);
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();

            // Only links whose Papr_Type is 'sentby' count. Prescribers are grouped by full name,
            // so two prescribers with the same name share one bar.
            var SQLQuery = "SELECT Pres_FullName AS Display, " +
	            "COUNT(*) AS Quantity FROM Patient " +
	            "INNER JOIN Patient_Prescriber ON Pati_ID = Papr_PatientID " +
	            "INNER JOIN Prescriber ON Pres_ID = Papr_PrescriberID " +
	            "WHERE Papr_Type = 'sentby' " +
	            "GROUP BY Pres_FullName " +
	            "ORDER BY Quantity DESC";

            var res = dc.Database.SqlQuery<ChartItem>(SQLQuery).ToList();
            var i = 0;
            foreach (var item in res)
            {
                i++;
                // Rows 1 to 9 are kept. At row 10, the tenth through last rows are summed into one
                // "others" entry and the loop ends.
                if (i < 10)
                {
                    list.Add(new KeyValuePair<int, string>(item.Quantity, item.Display));
                }
                else
                {
                    var x = res.GetRange(9, res.Count - 9).Sum(ro => ro.Quantity);
                    list.Add(new KeyValuePair<int, string>(x, GetCaptionByFamilyAndCode(language, "statistics", "others")));
                    break;
                }
            }
            var ch = new List<ChartObject>();
            foreach (var item in list)
            {
                ch.Add(new ChartObject
                {
                    LabelText = item.Value + " - " + item.Key.ToString(),
                    Text = item.Value,
                    Value = item.Key
                });
            }
            return ch;
        }

        /// <summary>
        /// Counts appointments per practitioner, optionally limited by start date, motif type IDs
        /// and practitioner IDs. Both lists must be non-null. An empty list leaves out its filter.
        /// </summary>
        public static List<ChartObject> ReturnConsultations(string language, DateTime? startDate, DateTime? endDate
            , List<string> practitions, List<string> motifs)
        {
            using var dc = new Podosat7Entities(MyConnectionString);
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
            var consultations = GetCaptionByFamilyAndCode(language, "statistics", "consultations");
            var by = GetCaptionByFamilyAndCode(language, "statistics", "by");

            var parameters = new List<object>();
            var sb = new System.Text.StringBuilder();
            if(practitions.Count() > 0)
            {
                foreach(var item in practitions)
                {
                    // Numbering by parameters.Count keeps names unique across both lists.
                    // Practitioners ["a","b"] and motifs ["x"] give @prac0, @prac1 and then
                    // @motif2.
                    var name = "@prac" + parameters.Count;
                    // A null entry is sent as an empty string.
                    parameters.Add(new SqlParameter(name, item ?? string.Empty));
                    if (sb.Length == 0)
                    {
                        sb.Append(name);
                    }
                    else
                    {
                        sb.Append("," + name);
                    }
                }
            }

            var ms = new System.Text.StringBuilder();
            if (motifs.Count() > 0)
            {
                foreach(var item in motifs)
                {
                    var name = "@motif" + parameters.Count;
                    parameters.Add(new SqlParameter(name, item ?? string.Empty));
                    if( ms.Length == 0)
                    {
                        ms.Append(name);
                    }
                    else
                    {
                        ms.Append("," + name);
                    }
                }
            }
            // The fixed "Appo_ID IS NOT NULL" condition lets every optional clause start with AND.
            // The placeholders are joined inside IN, giving for example "AND Appo_PracticionnerID
            // IN ( @prac0,@prac1)". Motifs are matched against Appo_TypeID.
            string SQLQuery = "SELECT Prac_FullName AS Display, COUNT(Prac_FullName) AS Quantity FROM VAppointment WHERE Appo_ID IS NOT NULL "
                + (startDate.HasValue ? "AND Appo_StartDate >= @start " : " ")
                + (endDate.HasValue ? "AND Appo_StartDate <= @end " : " ")
                + (motifs.Count() > 0 ? "AND Appo_TypeID IN ( " + ms + ")" : " ")
                + (practitions.Count() > 0 ? "AND Appo_PracticionnerID IN ( " + sb + ")" : " ")
                + " GROUP BY Prac_FullName  ORDER BY Prac_FullName";
            // @start and @end appear only when the matching bound was given. Both bounds are cut to
            // midnight by .Date, so the end bound compares against the start of the end day.
            if (startDate.HasValue) parameters.Add(new SqlParameter("@start", startDate.Value.Date));
            if (endDate.HasValue) parameters.Add(new SqlParameter("@end", endDate.Value.Date));

            // The SqlParameter objects must be passed in the same order as the @names were built.
            // That order is practitioners first, then motifs or modes, then the dates.
            var res = dc.Database.SqlQuery<ChartItem>(SQLQuery, parameters.ToArray()).ToList();
            // Each practitioner row, in name order, becomes one pair and then one ChartObject.
            foreach (var item in res)
            {
                list.Add(new KeyValuePair<int, string>(item.Quantity, item.Display));
            }
            var ch = new List<ChartObject>();
            foreach (var item in list)
            {
                ch.Add(new ChartObject
                {
                    LabelText = item.Value.ToString() + " - " + item.Key.ToString(),
                    Text = item.Value.ToString(),
                    Value = item.Key
                });
            }
            return ch;
        }

        /// <summary>
        /// Counts act-detail rows per practitioner from VActeDetails, optionally limited by
        /// appointment date, payment modes and practitioner IDs. Both lists must be non-null, and
        /// an empty list drops its filter.
        /// </summary>
        public static List<ChartObject> ReturnRecetteStat(string language, DateTime? startDate, DateTime? endDate
            , List<string> practitions, List<string> modes)
        {
            var dc = new Podosat7Entities(MyConnectionString);
            List<KeyValuePair<int, string>> list = new List<KeyValuePair<int, string>>();
            var parameters = new List<object>();
            var sb = new System.Text.StringBuilder();
            if (practitions.Count() > 0)
            {
                foreach (var item in practitions)
                {
                    var name = "@prac" + parameters.Count;
                    parameters.Add(new SqlParameter(name, item ?? string.Empty));
                    if (sb.Length == 0)
                    {
                        sb.Append(name);
                    }
                    else
                    {
                        sb.Append("," + name);
                    }
                }
            }

            var ms = new System.Text.StringBuilder();
            if (modes.Count() > 0)
            {
                foreach (var item in modes)
                {
                    // Mode parameter numbers continue after the practitioner ones. Two
                    // practitioners and one mode give @prac0, @prac1 and @mode2.
                    var name = "@mode" + parameters.Count;
                    parameters.Add(new SqlParameter(name, item ?? string.Empty));
                    if (ms.Length == 0)
                    {
                        ms.Append(name);
                    }
                    else
                    {
                        ms.Append("," + name);
                    }
                }
            }
            // Modes are matched against Acde_PaymentMode. Dates filter on AppointmentDate, the
            // column this view exposes for them.
            string SQLQuery = "SELECT Prac_FullName AS Display, COUNT(Prac_FullName) AS Quantity FROM VActeDetails WHERE ID IS NOT NULL "
                + (startDate.HasValue ? "AND AppointmentDate >= @start " : " ")
                + (endDate.HasValue ? "AND AppointmentDate <= @end " : " ")
                + (modes.Count() > 0 ? "AND Acde_PaymentMode IN ( " + ms + ")" : " ")
                + (practitions.Count() > 0 ? "AND Appo_PracticionnerID IN ( " + sb + ")" : " ")
                + " GROUP BY Prac_FullName  ORDER BY Prac_FullName";
            // Both bounds are cut to midnight, so the end bound compares against the start of the
            // end day.
            if (startDate.HasValue) parameters.Add(new SqlParameter("@start", startDate.Value.Date));
            if (endDate.HasValue) parameters.Add(new SqlParameter("@end", endDate.Value.Date));

            var res = dc.Database.SqlQuery<ChartItem>(SQLQuery, parameters.ToArray()).ToList();
            foreach (var item in res)
            {
                list.Add(new KeyValuePair<int, string>(item.Quantity, item.Display));
            }
            var ch = new List<ChartObject>();
            foreach (var item in list)
            {
                ch.Add(new ChartObject
                {
                    LabelText = item.Value.ToString() + " - " + item.Key.ToString(),
                    Text = item.Value,
                    Value = item.Key
                });
            }
            return ch;
        }

        /// <summary>
        /// Returns the billed act lines that have an appointment and are not deleted, with the
        /// payment mode label in the requested language. It is filtered like ReturnRecetteStat.
        /// </summary>
        public static List<ActeListVM> ReturnRecetteList(string language, DateTime? startDate, DateTime? endDate
            , List<string> practitions, List<string> modes)
        {
            List<ActeListVM> list = new List<ActeListVM>();
            // Any failure is passed to ParseError and the caller gets an empty list, because list
            // is only replaced once the query has fully run.
            try
            {
                var parameters = new List<object>();
                var sb = new System.Text.StringBuilder();
                if (practitions.Count() > 0)
                {
                    foreach (var item in practitions)
                    {
                        var name = "@prac" + parameters.Count;
                        parameters.Add(new SqlParameter(name, item ?? string.Empty));
                        if (sb.Length == 0)
                        {
                            sb.Append(name);
                        }
                        else
                        {
                            sb.Append("," + name);
                        }
                    }
                }

                var ms = new System.Text.StringBuilder();
                if (modes.Count() > 0)
                {
                    foreach (var item in modes)
                    {
                        var name = "@mode" + parameters.Count;
                        parameters.Add(new SqlParameter(name, item ?? string.Empty));
                        if (ms.Length == 0)
                        {
                            ms.Append(name);
                        }
                        else
                        {
                            ms.Append("," + name);
                        }
                    }
                }

                // The language is joined into a column name, which cannot be a parameter. Only
                // letters, digits and underscores are kept, so 'fr-FR' becomes 'frFR' and null
                // becomes empty.
                var captionLanguage = new string((language ?? string.Empty).Where(c => char.IsLetterOrDigit(c) || c == '_').ToArray());

                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    // The aliases match ActeListVM property names so SqlQuery can map each column.
                    // The caption join is LEFT OUTER, so an act with no caption row is still
                    // returned with a null PaymentMode. There is no ORDER BY, so row order is not
                    // fixed.
                    string SQLQuery = "SELECT  Acde_ID AS ID, " +
                        " Appo_StartDate AS AppointmentDate, " +
                        " Pati_FullName, " +
                        " Prac_FullName, " +
                        " Acde_TTC AS Amount, " +
                        " ccP.Capt_" + captionLanguage + " AS PaymentMode" +
                        ", Acte_Description AS ActeLabel" +
                        " FROM ActeDetail" +
                        " INNER JOIN Acte ON Acte_ID = Acde_ActeID" +
                        " LEFT OUTER JOIN VAppointment ON Appo_ID = Acde_AppointmentID" +
                        " LEFT OUTER JOIN CustomCaption AS ccP ON ccP.Capt_Code = Acde_PaymentMode AND ccP.Capt_Family = 'Acde_PaymentMode'" +
                        " WHERE Appo_ID IS NOT NULL AND Acde_Deleted IS NULL  "
                        + (startDate.HasValue ? "AND Appo_StartDate >= @start " : " ")
                        + (endDate.HasValue ? "AND Appo_StartDate <= @end " : " ")
                        + (modes.Count() > 0 ? "AND Acde_PaymentMode IN ( " + ms + ")" : " ")
                        + (practitions.Count() > 0 ? "AND Appo_PracticionnerID IN ( " + sb + ")" : " ");
                    // These are added after the IN-list parameters. The bounds are cut to
                    // midnight, like the other methods.
                    if (startDate.HasValue) parameters.Add(new SqlParameter("@start", startDate.Value.Date));
                    if (endDate.HasValue) parameters.Add(new SqlParameter("@end", endDate.Value.Date));

                    // The using block disposes the context once the results have been read into
                    // the list.
                    list = dc.Database.SqlQuery<ActeListVM>(SQLQuery, parameters.ToArray()).ToList();

                }
            }
            catch (Exception e)
            {
                PodosatLogManager.LogManager.ParseError(e, "ReturnRecetteList", false);
            }
            return list;
        }
    }
}
