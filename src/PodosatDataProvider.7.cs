/*
 * Static data-access helpers on the partial PodosatDataProvider class, each opening its own
 * Podosat7Entities context on MyConnectionString for one unit of work and disposing it before
 * returning. One group maps an exam-type key to the matching exam table, either to find an
 * appointment's newest exam ID or to write a remark onto one exam row. Another handles billing:
 * the act catalogue, per-appointment act lines with soft deletion and quantity merging, payments
 * and reminders. The last builds chart data from raw SQL over Patient, grouping ages into ten-year
 * bands and counting genders. Most methods log exceptions through LogManager and return an empty,
 * false or null fallback instead of throwing.
 */
using P7DataCenter.Models;
using PodosatLogManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {

        /// <summary>
        /// Picks the exam table from the exam key, keeps that table's rows for the appointment,
        /// sorts them newest first by their creation date and returns the first row's ID. If two
        /// shoe exams exist for one appointment, the one with the later Exsh_CreatedDate wins. A
        /// key with no rows, an unknown key and a failed query all give "", so the caller cannot
        /// tell these cases apart.
        /// </summary>
        public static string GetLastExamIDOfappointmentbyExamType(string exam, string appointmentID)
        {
            // Stays "" and is returned only when the key matches no case or an exception was
            // caught; every matched case returns from inside the switch.
            string examID = "";
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    switch (exam)
                    {
                        case "walking-exam":
                            // Entity Framework turns the Where, OrderByDescending and
                            // FirstOrDefault chain into one query, so only the newest row is
                            // loaded, not every exam of the appointment.
                            var result = context.EX_Marche.Where(ro => ro.Exma_AppointmentID == appointmentID).OrderByDescending(ro => ro.CreatedDate).FirstOrDefault();
                            if (result != null)
                            {
                                return result.Exma_ID;
                            }
                            else return "";
                        case "shoe-exam":
                            var result2 = context.EX_Shoe.Where(ro => ro.Exsh_AppointmentID == appointmentID).OrderByDescending(ro => ro.Exsh_CreatedDate).FirstOrDefault();
                            if (result2 != null)
                            {
                                return result2.Exsh_ID;
                            }
                            else return "";
                        // "face-exam" (or "frontal-exam") and "back-exam" both read EX_Body, so
                        // both return the same newest row. Front and back remarks are separate
                        // columns of that one record.
                        case "face-exam":
                        case "frontal-exam":
                            var result3 = context.EX_Body.Where(ro => ro.Exbo_AppointmentID == appointmentID).OrderByDescending(ro => ro.Exbo_CreatedDate).FirstOrDefault();
                            if (result3 != null)
                            {
                                return result3.Exbo_ID;
                            }
                            else return "";
                        case "back-exam":
                            var result4 = context.EX_Body.Where(ro => ro.Exbo_AppointmentID == appointmentID).OrderByDescending(ro => ro.Exbo_CreatedDate).FirstOrDefault();
                            if (result4 != null)
                            {
                                return result4.Exbo_ID;
                            }
                            else return "";
                        case "plumbline-exam":
                            var result5 = context.EX_PlumbLine.Where(ro => ro.Expl_AppointmentID == appointmentID).OrderByDescending(ro => ro.Expl_CreatedDate).FirstOrDefault();
                            if (result5 != null)
                            {
                                return result5.Expl_ID;
                            }
                            else return "";
                        case "podoscopy-exam":
                        // Both keys run the same EXPodoscopic query, so either spelling reaches
                        // the same rows.
                        case "podocsopic-exam":
                            var result6 = context.EXPodoscopic.Where(ro => ro.Expo_AppointmentID == appointmentID).OrderByDescending(ro => ro.Expo_CreatedDate).FirstOrDefault();
                            if (result6 != null)
                            {
                                return result6.Expo_ID;
                            }
                            else return "";
                        case "pedicury-exam":
                        // Both keys read EX_Pedicurie.
                        case "pedi-pedi":
                            var result7 = context.EX_Pedicurie.Where(ro => ro.Exsp_AppointmentID == appointmentID).OrderByDescending(ro => ro.Exsp_CreatedDate).FirstOrDefault();
                            if (result7 != null)
                            {
                                return result7.Exsp_ID;
                            }
                            else return "";
                        default:
                            break;
                    }

                }
            }
            catch (Exception ex)
            {
                // After logging, control leaves the catch and reaches the final return, so the
                // caller gets "" and no exception.
                LogManager.ParseError(ex, "GetExamenRemark", false);

            }

            return examID;
        }

        /// <summary>
        /// Finds one exam row by its own ID, not by appointment, in the table chosen by the exam
        /// key, and overwrites that table's remark or notes column. The ID is the kind
        /// GetLastExamIDOfappointmentbyExamType returns. Any exception is logged and the method
        /// returns without saving.
        /// </summary>
        public static void SetExamRemark(string exam, string examID, string remark)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    switch (exam)
                    {
                        case "walking-exam":

                            // The walking table keeps its text in Remarques, while the other
                            // tables use prefixed Remarques or Notes columns, so each case names
                            // its own column.
                            var obj = context.EX_Marche.Where(ro => ro.Exma_ID == examID).FirstOrDefault();
                            obj.Remarques = remark;
                            break;
                        case "shoe-exam":
                            var obj2 = context.EX_Shoe.Where(ro => ro.Exsh_ID == examID).FirstOrDefault();
                            obj2.Exsh_Notes = remark;

                            break;
                        case "face-exam":
                            var obj3 = context.EX_Body.Where(ro => ro.Exbo_ID == examID).FirstOrDefault();
                            obj3.Exbo_Remarques_Front = remark;
                            break;
                        case "back-exam":
                            var obj4 = context.EX_Body.Where(ro => ro.Exbo_ID == examID).FirstOrDefault();
                            obj4.Exbo_Remarques_Back = remark;
                            break;
                        case "plumbline-exam":
                            var obj5 = context.EX_PlumbLine.Where(ro => ro.Expl_ID == examID).FirstOrDefault();
                            obj5.Expl_Remarques = remark;
                            break;
                        case "podoscopy-exam":
                            var obj6 = context.EXPodoscopic.Where(ro => ro.Expo_ID == examID).FirstOrDefault();
                            obj6.Expo_Remarques = remark;
                            break;
                        case "pedicury-exam":
                            var obj7 = context.EX_Pedicurie.Where(ro => ro.Exsp_ID == examID).FirstOrDefault();
                            obj7.Exsp_Notes = remark;
                            break;
                        // An unknown key changes no entity, so the SaveChanges below runs with
                        // nothing to write.
                        default:
                            break;
                    }
                    // One save after the switch commits the single tracked change made by
                    // whichever case ran.
                    context.SaveChanges();

                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "SetExamenRemark", false);

            }


        }


        #region Acte and ActeDetails
        /// <summary>
        /// Returns the catalogue of acts for selection, sorted by description; on failure the
        /// caller gets an empty list rather than null.
        /// </summary>
        public static List<Acte> GetActeList()
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    // Only rows whose Acte_Deleted is null count as live, so any stored value,
                    // true or false, hides an act here.
                    return context.Acte.Where(ro => ro.Acte_Deleted == null).OrderBy(ro => ro.Acte_Description).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetActeList", false);
                return new List<Acte>();
            }
        }

        /// <summary>
        /// Copies just the price, deleted flag and description onto the stored act with the same
        /// ID; every other column keeps its stored value. Setting Acte_Deleted to a non-null value
        /// is how an act leaves GetActeList.
        /// </summary>
        public static void UpdateActe(Acte currentActe)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    // The row is loaded into this context so that the property writes below are
                    // tracked and written by SaveChanges.
                    var acteToUpdate = context.Acte.Where(ro => ro.Acte_ID == currentActe.Acte_ID).FirstOrDefault();
                    acteToUpdate.Acte_TTC = currentActe.Acte_TTC;
                    acteToUpdate.Acte_Deleted = currentActe.Acte_Deleted;
                    acteToUpdate.Acte_Description = currentActe.Acte_Description;
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "UpdateActe", false);
            }
        }

        /// <summary>
        /// Adds a new act to the catalogue and saves it at once; failures are logged and not
        /// rethrown.
        /// </summary>
        public static void InsertActe(Acte acte)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    // A fresh GUID string replaces any ID the caller set, and because the passed
                    // object is changed in place, the caller can read the new ID afterwards.
                    acte.Acte_ID = System.Guid.NewGuid().ToString();
                    context.Acte.Add(acte);
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "UpdateActe", false);
            }
        }

        /// <summary>
        /// Adds a billed act line to an appointment, or merges it into a matching live line, and
        /// stamps the appointment's act-detail audit fields in the same save.
        /// </summary>
        public static void InsertActeDetail(ActeDetail detail)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    // A live line for the same appointment with the same description and the same
                    // TTC counts as a duplicate. Adding such a line twice at 30 leaves one row
                    // whose quantity went up by one, not two rows.
                    var existingdetail = context.ActeDetail.Where(ro => ro.Acde_Deleted == null && ro.Acde_AppointmentID == detail.Acde_AppointmentID && ro.Acde_LineDescription == detail.Acde_LineDescription && ro.Acde_TTC == detail.Acde_TTC).FirstOrDefault();
                    // When merging, the quantity is raised by exactly one whatever Acde_Quantity
                    // the incoming detail carries, and the incoming object is not added.
                    if (existingdetail == null)
                    {
                        context.ActeDetail.Add(detail);
                    }
                    else existingdetail.Acde_Quantity += 1;

                    // The appointment is loaded in the same context so its audit fields and the
                    // act line are committed together by the single SaveChanges.
                    var app = context.Appointment.Where(ro => ro.Appo_ID == detail.Acde_AppointmentID).FirstOrDefault();
                    app.Appo_ActeDetailUpdatedBy = detail.Acde_CreatedBy;
                    app.Appo_ActeDetailUpdatedDate = DateTime.Now;
                    // The created-by and created-date pair is filled only for the appointment's
                    // first act line; each later call touches only the updated-by and updated-date
                    // pair.
                    if (app.Appo_ActeDetailCreatedBy == null)
                    {
                        app.Appo_ActeDetailCreatedBy = detail.Acde_CreatedBy;
                        app.Appo_ActeDetailCreatedDate = DateTime.Now;
                    }
                    // One save commits both the new or merged line and the appointment stamps, so
                    // neither is written without the other.
                    context.SaveChanges();

                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertActeDetail", false);
            }
        }


        /// <summary>
        /// The id is an ActeDetail ID. The answer is true only when that line's appointment has no
        /// payment rows; any exception gives false.
        /// </summary>
        public static bool CanDeleteActe(string id)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    ActeDetail detail = context.ActeDetail.Where(ro => ro.Acde_ID == id).FirstOrDefault();

                    // Count() <= 0 is true exactly when no payment points at the appointment; one
                    // payment of any amount blocks the delete.
                    return context.Payments.Where(ro => ro.Paym_AppointmentID == detail.Acde_AppointmentID).Count() <= 0;


                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "CanDeleteActe", false);
                return false;
            }


        }

        /// <summary>
        /// Soft-deletes one act line and records who did it and when; the row stays in the table.
        /// </summary>
        public static void DeleteActeDetail(string id, string pracID)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    var actedetail = context.ActeDetail.Where(ro => ro.Acde_ID == id).FirstOrDefault();
                    actedetail.Acde_UpdatedBy = pracID;
                    actedetail.Acde_UpdatedDate = DateTime.Now;
                    // Once Acde_Deleted is true, the line drops out of GetActeDetails and out of
                    // the duplicate check in InsertActeDetail, so adding the same line again
                    // creates a new row.
                    actedetail.Acde_Deleted = true;
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "DeleteActeDetail", false);
            }


        }



        /// <summary>
        /// Adds change, which may be negative, to the line's quantity and stamps the update fields.
        /// No bound is applied here, so a quantity of 1 with a change of -1 gives 0 and the line
        /// stays live.
        /// </summary>
        public static void ChangeActeQuantity(string id, string pracID, int change)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    var actedetail = context.ActeDetail.Where(ro => ro.Acde_ID == id).FirstOrDefault();
                    actedetail.Acde_UpdatedBy = pracID;
                    actedetail.Acde_UpdatedDate = DateTime.Now;

                    actedetail.Acde_Quantity += change;
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "DeleteActeDetail", false);
            }


        }

        /// <summary>
        /// Returns the appointment's live act lines in creation order, or an empty list on failure.
        /// </summary>
        public static List<ActeDetail> GetActeDetails(string appo_ID)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    // The same null-means-live rule as the act catalogue; lines marked deleted by
                    // DeleteActeDetail are left out.
                    return context.ActeDetail.Where(ro => ro.Acde_Deleted == null && ro.Acde_AppointmentID == appo_ID).OrderBy(ro => ro.Acde_CreatedDate).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetActeList", false);
                return new List<ActeDetail>();
            }
        }

        /// <summary>
        /// Returns every payment of the appointment, oldest Paym_Date first.
        /// </summary>
        public static List<Payments> GetPaymentsOfAppointment(string appo_ID)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    return context.Payments.Where(ro => ro.Paym_AppointmentID == appo_ID).OrderBy(ro => ro.Paym_Date).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPaymentsOfAppointment", false);
                // Unlike the act lists, failure returns null, so callers must check for null
                // before using the list.
                return null;
            }


        }

        /// <summary>
        /// Removes the payment row itself, with no soft-delete flag. It returns true after the
        /// save, and false if anything throws, including when no payment has that ID.
        /// </summary>
        public static bool DeletePayment(string Paym_ID)
        {
            try
            {

                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    Payments deletedP = context.Payments.Where(ro => ro.Paym_ID == Paym_ID).FirstOrDefault();
                    // Remove marks the loaded entity for deletion; the row is removed from the
                    // database only by the SaveChanges that follows.
                    context.Payments.Remove(deletedP);
                    context.SaveChanges();
                    return true;
                }

            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "Deletepayment", false);
                return false;
            }


        }


        /// <summary>
        /// Adds the payment exactly as given, with no ID generated here, unlike InsertActe.
        /// </summary>
        public static Payments InsertPayment(Payments payment)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    context.Payments.Add(payment);
                    context.SaveChanges();
                    // The same instance passed in is returned after the save; null signals that
                    // the insert failed and was logged.
                    return payment;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertPayment", false);
                return null;
            }
        }

        /// <summary>
        /// Copies amount, method, status and check number onto the stored payment with the same ID.
        /// Its appointment, date and any other columns keep their stored values.
        /// </summary>
        public static void UpdatePayment(Payments payment)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    // Loading the row in this context makes the four assignments tracked changes
                    // that SaveChanges writes.
                    Payments paymentModified = context.Payments.Where(ro => ro.Paym_ID == payment.Paym_ID).FirstOrDefault();
                    paymentModified.Paym_Amount = payment.Paym_Amount;
                    paymentModified.Paym_Method = payment.Paym_Method;
                    paymentModified.Paym_Status = payment.Paym_Status;
                    paymentModified.Paym_CheckNumber = payment.Paym_CheckNumber;
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "UpdatePayment", false);
            }


        }

        /// <summary>
        /// Returns one reminder linked to the appointment, or null when there is none or the query
        /// fails.
        /// </summary>
        public static Reminder getReminderOfAppointment(string appo_ID)
        {
            try
            {
                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {
                    // The query has no ordering, so if several reminders share the appointment,
                    // the database decides which one comes back.
                    return context.Reminder.Where(ro => ro.Remi_AppointmentID == appo_ID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "getReminderOfPayment", false);
                return null;
            }

        }
        #endregion

        #region Statistics

        /// <summary>
        /// Counts patients per age with SQL, then sums those counts into ten fixed ten-year bands
        /// whose labels show the band and its total. Returns null if the query or the mapping
        /// fails.
        /// </summary>
        public static List<ChartObject> ReturnAgeStat()
        {
            try
            {
                List<KeyValuePair<int, int>> pairs = new List<KeyValuePair<int, int>>();


                // DATEDIFF(year, ...) in SQL Server counts calendar-year boundaries crossed, not
                // birthdays passed, so a patient born late in one year reads as 1 early in the
                // next. Future and null birth dates are excluded.
                string query = "SELECT " +
                "COUNT(*) AS Quantity, " +
                "DATEDIFF(year, Pati_BirthDate, GETDATE()) AS Display " +
"FROM " +
    "Patient " +
"WHERE " +
    "Pati_BirthDate IS NOT NULL " +
    "AND Pati_BirthDate < GETDATE() " +
"GROUP BY " +
    "DATEDIFF(year, Pati_BirthDate, GETDATE()) " +
"ORDER BY " +
    "Display";


                using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
                {

                    // SqlQuery maps the result columns Quantity and Display onto
                    // AgeStatisticsObject by name, so the aliases in the query must match those
                    // property names.
                    var result = context.Database.SqlQuery<AgeStatisticsObject>(query).ToList();
                    foreach (var stat in result)
                    {
                        // In each pair the Key holds the patient count and the Value holds the
                        // age, the reverse of what the names might suggest.
                        pairs.Add(new KeyValuePair<int, int>(stat.Quantity, System.Convert.ToInt32(stat.Display)));
                    }
                }

                // All ten bands are created up front at zero, so the chart always has ten entries
                // even when a band has no patients.
                List<ChartObject> chartObject = new List<ChartObject>();
                chartObject.Add(new ChartObject() { Text = "0-10", Value = 0 });
                chartObject.Add(new ChartObject() { Text = "11-20", Value = 0 });
                chartObject.Add(new ChartObject() { Text = "21-30", Value = 0 });
                chartObject.Add(new ChartObject() { Text = "31-40", Value = 0 });
                chartObject.Add(new ChartObject() { Text = "41-50", Value = 0 });
                chartObject.Add(new ChartObject() { Text = "51-60", Value = 0 });
                chartObject.Add(new ChartObject() { Text = "61-70", Value = 0 });
                chartObject.Add(new ChartObject() { Text = "71-80", Value = 0 });
                chartObject.Add(new ChartObject() { Text = "81-90", Value = 0 });
                chartObject.Add(new ChartObject() { Text = ">91", Value = 0 });

                foreach (var item in pairs)
                {
                    // Each age goes to exactly one band: 10 lands in "0-10", 11 in "11-20", 90 in
                    // "81-90" and 91 or older in ">91". Rows for age 34 with 5 patients and age 37
                    // with 2 add 7 to "31-40".
                    if (item.Value <= 10)
                        chartObject[0].Value += item.Key;
                    else if (item.Value > 10 && item.Value <= 20)
                        chartObject[1].Value += item.Key;
                    else if (item.Value > 20 && item.Value <= 30)
                        chartObject[2].Value += item.Key;
                    else if (item.Value > 30 && item.Value <= 40)
                        chartObject[3].Value += item.Key;
                    else if (item.Value > 40 && item.Value <= 50)
                        chartObject[4].Value += item.Key;
                    else if (item.Value > 50 && item.Value <= 60)
                        chartObject[5].Value += item.Key;
                    else if (item.Value > 60 && item.Value <= 70)
                        chartObject[6].Value += item.Key;
                    else if (item.Value > 70 && item.Value <= 80)
                        chartObject[7].Value += item.Key;
                    else if (item.Value > 80 && item.Value <= 90)
                        chartObject[8].Value += item.Key;
                    else if (item.Value > 90)
                        chartObject[9].Value += item.Key;
                    else chartObject[11].Value += item.Key;
                }

                foreach (var item in chartObject)
                {
                    // Builds the display label from the band and its total, for example "31-40 >
                    // 7".
                    item.LabelText = item.Text + " > " + item.Value.ToString();
                }



                return chartObject;
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "ReturnAgeStat", false);
                return null;
            }
        }

        /// <summary>
        /// Counts patients by gender with SQL and turns each group into a chart entry captioned in
        /// the requested language. Unlike the methods above, it has no try/catch, so errors reach
        /// the caller; the using declaration disposes the context when the method ends.
        /// </summary>
        public static List<ChartObject> ReturnGendersAsAmount(string language)
        {
            using Podosat7Entities context = new Podosat7Entities(MyConnectionString);

            List<KeyValuePair<int, string>> pairs = new List<KeyValuePair<int, string>>();


            // TRIM removes padding before the codes are compared: F becomes Femme, M becomes Homme
            // and any other non-null code is grouped as none. Rows with a null gender are
            // excluded.
            string query = "SELECT CASE TRIM(Pati_gender) WHEN 'F' THEN 'Femme' WHEN 'M' THEN 'Homme' ELSE 'none' "
      + "END AS Display, COUNT(*) AS Quantity"
 + " FROM Patient "
  + " WHERE Pati_Gender IS NOT null"
  + " GROUP BY  CASE TRIM(Pati_gender) WHEN 'F' THEN 'Femme' WHEN 'M' THEN 'Homme' ELSE 'none' END";

            // No ORDER BY is given, so the order of the chart entries follows whatever the
            // database returns.
            var result = context.Database.SqlQuery<ChartItem>(query).ToList();
            foreach (var item in result)
            {
                pairs.Add(new KeyValuePair<int, string>(item.Quantity, item.Display));
            }

            List<ChartObject> chartObject = new List<ChartObject>();
            foreach (var pair in pairs)
            {
                // The grouped label is used as a code in the Statistics caption family for the
                // given language. Text holds that caption, LabelText adds the count, as in caption
                // - 12, and Value holds the count.
                chartObject.Add(new ChartObject() { LabelText = GetCaptionByFamilyAndCode(language, "Statistics", pair.Value.ToString()) + " - " + pair.Key.ToString(), Text = GetCaptionByFamilyAndCode(language, "Statistics", pair.Value.ToString()), Value = pair.Key });
            }

            // Only groups that exist in the data appear, so if no patient is coded M, the list has
            // no Homme entry.
            return chartObject;
        }





        #endregion
    }
}
