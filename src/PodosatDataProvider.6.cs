/*
 * Static data-access methods for prescription lines and interrogatory records tied to
 * appointments, plus the headers and child items that define interrogatories. Each method opens
 * its own Podosat7Entities context on MyConnectionString, runs one query or change, and disposes
 * the context. No tracked state is shared between calls, and any entity returned is no longer
 * attached to a context. Exceptions are caught and passed to LogManager.ParseError with a text
 * label. The method then returns an empty list, null, "-1" or nothing, so a caller sees failure
 * only through those values. Most reads skip rows whose Deleted column is non-null, while the
 * Delete methods remove rows outright.
 */
namespace P7DataCenter
{
    using ZalsatiaUtilities;
    using PodosatLogManager;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public partial class PodosatDataProvider
    {

        /// <summary>
        /// Removes the PrescriptionLine row whose Prli_ID equals id. When no row matches, line is
        /// null and Remove throws; the catch logs it and nothing is deleted.
        /// </summary>
        public static void DeletePrescriptionChild(string id)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    var line = dbContext.PrescriptionLine.Where(ro => ro.Prli_ID == id).FirstOrDefault();
                    dbContext.PrescriptionLine.Remove(line);
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "DeletePrescriptionChild");
            }
        }



        /// <summary>
        /// Loads the stored row by Prit_ID and copies only the editable fields onto it.
        /// Pres_HeaderID, Pres_AppointmentID, Prit_LineID and the creation fields keep their stored
        /// values. Prit_UpdatedDate comes from the local clock, not from the argument.
        /// </summary>
        public static void UpdatePrescription(Prescriptions currentPrescription)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // When no row has this Prit_ID, exist is null and the first assignment throws;
                    // the catch logs it and no update is written.
                    var exist = dbContext.Prescriptions.Where(ro => ro.Prit_ID == currentPrescription.Prit_ID).FirstOrDefault();
                    exist.Prit_Unit = currentPrescription.Prit_Unit;
                    exist.Pres_Way = currentPrescription.Pres_Way;
                    exist.Pres_During = currentPrescription.Pres_During;
                    exist.Pres_Morning = currentPrescription.Pres_Morning;
                    exist.Pres_Evening = currentPrescription.Pres_Evening;
                    exist.Pres_Noon = currentPrescription.Pres_Noon;
                    exist.Pres_WhenHurts = currentPrescription.Pres_WhenHurts;
                    exist.Prit_Quantity = currentPrescription.Prit_Quantity;
                    exist.Prit_UpdatedBy = currentPrescription.Prit_UpdatedBy;
                    exist.Pres_Comment = currentPrescription.Pres_Comment;
                    exist.Prit_UpdatedDate = DateTime.Now;
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoryByID");
            }
        }

        /// <summary>
        /// Hard-deletes one Prescriptions row by Prit_ID instead of setting any deleted flag; a
        /// missing id makes Remove throw, and the catch logs it.
        /// </summary>
        public static void DeletePrescription(string id)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    var exist = dbContext.Prescriptions.Where(ro => ro.Prit_ID == id).FirstOrDefault();
                    dbContext.Prescriptions.Remove(exist);
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoryByID");
            }
        }

        /// <summary>
        /// result is created before the try, so a failed query still returns an empty list and
        /// never null.
        /// </summary>
        public static List<Prescriptions> GetPrescriptionsOfAppointment(string appo_ID)
        {
            List<Prescriptions> result = new List<Prescriptions>();
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // Oldest first by Prit_CreatedDate, so lines come back in the order they were
                    // added.
                    result = dbContext.Prescriptions.Where(ro => ro.Pres_AppointmentID == appo_ID).OrderBy(ro => ro.Prit_CreatedDate).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescriptionsOfAppointment");
            }
            return result;
        }

        /// <summary>
        /// Returns the count as text, for example "3" for three rows of the appointment, and "-1"
        /// when the query fails. Zero rows give "0", which stays distinct from the failure value.
        /// </summary>
        public static string GetPrescriptionCount(string appoID)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    var count = dbContext.Prescriptions.Where(ro => ro.Pres_AppointmentID == appoID).Count();
                    // The count is computed before the using block disposes the context, so
                    // returning from inside it is fine.
                    return count.ToString();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescriptionCount");
                return "-1";
            }
        }

        /// <summary>
        /// Copies one prescription line into mainAppointmentID with a new GUID, pracID as creator
        /// and the current time. Update fields start empty. Unlike ClonePrescriptions, this copies
        /// Pres_Comment.
        /// </summary>
        public static void ClonePrescriptionLine(Prescriptions currentPrescription, string mainAppointmentID, string pracID)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    Prescriptions line = new Prescriptions();
                    line.Pres_HeaderID = currentPrescription.Pres_HeaderID;
                    line.Pres_AppointmentID = mainAppointmentID;
                    line.Prit_CreatedBy = pracID;
                    line.Prit_CreatedDate = DateTime.Now;
                    line.Prit_ID = Guid.NewGuid().ToString();
                    line.Prit_LineID = currentPrescription.Prit_LineID;
                    line.Pres_Comment = currentPrescription.Pres_Comment;
                    line.Prit_Quantity = currentPrescription.Prit_Quantity;
                    line.Prit_Unit = currentPrescription.Prit_Unit;
                    line.Pres_Way = currentPrescription.Pres_Way;
                    line.Pres_During = currentPrescription.Pres_During;
                    line.Pres_Morning = currentPrescription.Pres_Morning;
                    line.Pres_Noon = currentPrescription.Pres_Noon;
                    line.Pres_Evening = currentPrescription.Pres_Evening;
                    line.Pres_WhenHurts = currentPrescription.Pres_WhenHurts;
                    dbContext.Prescriptions.Add(line);
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "ClonePrescriptionLine");
            }
        }

        /// <summary>
        /// Copies every prescription line of appointmentID into mainAppointmentID and leaves the
        /// source lines untouched. Lines already on the target are kept, so calling it twice gives
        /// duplicate lines. Pres_Comment is not copied.
        /// </summary>
        public static void ClonePrescriptions(string appointmentID, string mainAppointmentID, string pracID)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // ONLY COPIES THE PRESCRIPTIONS LINES
                    var lines = dbContext.Prescriptions.Where(ro => ro.Pres_AppointmentID == appointmentID).OrderBy(ro => ro.Prit_CreatedDate).ToList();
                    // Each clone is only added to the context here. Nothing reaches the database
                    // until the single SaveChanges after the loop, which writes all inserts
                    // together.
                    foreach (var item in lines)
                    {
                        Prescriptions line = new Prescriptions();
                        line.Pres_HeaderID = item.Pres_HeaderID;
                        line.Pres_AppointmentID = mainAppointmentID;
                        line.Prit_CreatedBy = pracID;
                        // DateTime.Now is read on each pass, so each clone's creation time is when
                        // it was built, not the source line's time.
                        line.Prit_CreatedDate = DateTime.Now;
                        line.Prit_ID = Guid.NewGuid().ToString();
                        line.Prit_LineID = item.Prit_LineID;
                        line.Prit_Quantity = item.Prit_Quantity;
                        line.Prit_Unit = item.Prit_Unit;
                        line.Pres_Way = item.Pres_Way;
                        line.Pres_During = item.Pres_During;
                        line.Pres_Morning = item.Pres_Morning;
                        line.Pres_Noon = item.Pres_Noon;
                        line.Pres_Evening = item.Pres_Evening;
                        line.Pres_WhenHurts = item.Pres_WhenHurts;
                        dbContext.Prescriptions.Add(line);
                    }
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "ClonePrescriptions");
            }
        }

        /// <summary>
        /// Deletes every prescription row of the appointment in one SaveChanges. An appointment
        /// with no rows gives an empty RemoveRange, and the save writes nothing.
        /// </summary>
        public static void ResetPrescription(string appo_ID)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    var prescriptions = dbContext.Prescriptions.Where(ro => ro.Pres_AppointmentID == appo_ID).ToList();
                    dbContext.Prescriptions.RemoveRange(prescriptions);
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "ResetPrescription");
            }
        }
        /// <summary>
        /// Returns the patient's other appointments that have at least one prescription, oldest
        /// start date first. Appointments marked deleted and the current appointment are left out.
        /// </summary>
        public static List<Appointment> GetPrescriptionHistory(string patientID, string currentAppointmentID)
        {
            List<Appointment> result = new List<Appointment>();
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // The inner join yields one pair per prescription row, so Distinct is needed.
                    // For example, an appointment with three lines joins into three pairs and is
                    // returned once. Appointments without lines drop out of the join entirely.
                    result = dbContext.Appointment.Join(dbContext.Prescriptions, ro => ro.Appo_ID, pres => pres.Pres_AppointmentID, (ro, pres) => new { ro, pres }).Where(ro => ro.ro.Appo_Deleted == null && ro.ro.Appo_PatientID == patientID && ro.ro.Appo_ID != currentAppointmentID).Select(ro => ro.ro).Distinct().OrderBy(ro => ro.Appo_StartDate).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescriptionHistory");
            }
            return result;
        }

        /// <summary>
        /// Null both when no header has this Inhe_ID and when the query fails. Deleted headers are
        /// still returned.
        /// </summary>
        public static InterrogatoryHeader GetInterrogatoryHeaderByID(string id)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    return dbContext.InterrogatoryHeader.Where(ro => ro.Inhe_ID == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoryHeaderByID");
                return null;
            }
        }

        /// <summary>
        /// Same as the ID lookup but on Inhe_Code, with no deleted filter. When several headers
        /// share a code, whichever row the database returns first is used.
        /// </summary>
        public static InterrogatoryHeader GetInterrogatoryHeaderByCode(string code)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    return dbContext.InterrogatoryHeader.Where(ro => ro.Inhe_Code == code).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoryHeaderByCode");
                return null;
            }
        }

        /// <summary>
        /// Uses the same filter as InsertInterrogatory, so it reads the single live answer that
        /// method creates or extends for an appointment and header. The result is null when there
        /// is none and when the query fails.
        /// </summary>
        public static Interrogatory GetInterrogatory(string appointmentID, string headerID)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // Answers marked deleted are left out.
                    return dbContext.Interrogatory.Where(ro => ro.Inter_Deleted == null && ro.Inter_AppointmentID == appointmentID && ro.Inter_HeaderID == headerID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatory");
                return null;
            }
        }

        /// <summary>
        /// Lists the live headers enabled for a profile, in Inhe_Order. A header counts as enabled
        /// when a Parameter row for profilID has Param_Name equal to its Inhe_ID and a value of
        /// "true" in any letter case. Each matching parameter row yields one entry. On error this
        /// returns null, not an empty list.
        /// </summary>
        public static List<InterrogatoryHeader> GetInterrogatoryHeaders(string profilID)
        {
            try
            {
                // Codes in this list are always excluded. Contains on this local list is turned
                // into an SQL IN test by Entity Framework.
                List<string> examInterrogatories = new List<string>()
                {
                    "pedicury-exam","plumbline-exam","walking-exam","shoe-exam","podoscopy-exam","face-exam","back-exam"
                };

                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    return dbContext.InterrogatoryHeader.Join(dbContext.Parameter, ro => ro.Inhe_ID, param => param.Param_Name, (ro, param) => new { ro, param })
                        .Where(ro => ro.ro.Inhe_Deleted == null
                        && ro.param.Param_ProfilID == profilID && ro.param.Param_Value.ToLower() == "true"
                        && examInterrogatories.Contains(ro.ro.Inhe_Code)==false)
                        .OrderBy(ro => ro.ro.Inhe_Order).Select(ro => ro.ro).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoryHeaders");
                return null;
            }
        }


        /// <summary>
        /// Lists every live header except the exam codes, ordered by Inhe_Order, with no profile
        /// parameter check, so disabled headers are included. Returns null on error.
        /// </summary>
        public static List<InterrogatoryHeader> GetAllInterrogatoryHeadersForPersonnalisation()
        {
            try
            {
                // Same exclusion list as GetInterrogatoryHeaders. Both must change together or the
                // two header lists will disagree.
                List<string> examInterrogatories = new List<string>()
                {
                    "pedicury-exam","plumbline-exam","walking-exam","shoe-exam","podoscopy-exam","face-exam","back-exam"
                };


                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    return dbContext.InterrogatoryHeader.Where(ro => ro.Inhe_Deleted == null && examInterrogatories.Contains(ro.Inhe_Code) == false).OrderBy(ro => ro.Inhe_Order).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetAllInterrogatoryHeadersForPersonnalisation");
                return null;
            }
        }

        /// <summary>
        /// Returns the live children of headerID that are enabled for the practitioner's profile,
        /// in Inch_Order. This uses the same Parameter join as the header list, keyed on Inch_ID.
        /// </summary>
        public static List<InterrogatoryChild> GetInterrogatoryChildren(string headerID, string pracID)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // The profile is resolved first because the join filters on Prac_ProfilID. An
                    // unknown pracID leaves practitioner null, the query fails, and the catch
                    // returns an empty list.
                    var practitioner = dbContext.Practitioner.Where(ro => ro.Prac_ID == pracID).FirstOrDefault();
                    return dbContext.InterrogatoryChild.Join(dbContext.Parameter, ro => ro.Inch_ID, param => param.Param_Name, (ro, param) => new { ro, param })
                        .Where(ro => ro.ro.Inch_HeaderID == headerID && ro.ro.Inch_Deleted == null
                        && ro.param.Param_ProfilID == practitioner.Prac_ProfilID && ro.param.Param_Value.ToLower() == "true")
                        .OrderBy(ro => ro.ro.Inch_Order).Select(ro => ro.ro).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoryChildren");
                return new List<InterrogatoryChild>();
            }
        }

        /// <summary>
        /// Returns every child of the header with this code, in Inch_Order, with no deleted or
        /// profile filter. First throws when no header has the code, and the catch then returns an
        /// empty list.
        /// </summary>
        public static List<InterrogatoryChild> GetInterrogatoryChildrenByCode(string code)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    var header = dbContext.InterrogatoryHeader.Where(ro => ro.Inhe_Code == code).First();

                    return dbContext.InterrogatoryChild
                        .Where(ro => ro.Inch_HeaderID == header.Inhe_ID)
                        .OrderBy(ro => ro.Inch_Order).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoryChildren");
                return new List<InterrogatoryChild>();
            }
        }

        /// <summary>
        /// Keeps at most one live interrogatory per appointment and header. It creates one when
        /// none exists. Otherwise it either replaces the comment or appends the phrase on a new
        /// line, and it stamps the update fields.
        /// </summary>
        public static void InsertInterrogatory(string appointmentID, string pracID, string headerID, string phrase, bool replace=false)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    var inter = dbContext.Interrogatory.Where(ro => ro.Inter_Deleted == null && ro.Inter_AppointmentID == appointmentID && ro.Inter_HeaderID == headerID).FirstOrDefault();
                    // Only a new record gets creation fields and a fresh GUID. An existing record
                    // keeps its ID and creation data.
                    if (inter == null)
                    {
                        inter = new Interrogatory();
                        inter.Inter_Comment = phrase;
                        inter.Inter_AppointmentID = appointmentID;
                        inter.Inter_CreatedBy = pracID;
                        inter.Inter_HeaderID = headerID;
                        inter.Inter_CreatedDate = DateTime.Now;
                        inter.Inter_ID = Guid.NewGuid().ToString();
                        dbContext.Interrogatory.Add(inter);
                    }
                    else
                    {
                        if (replace == true)
                        {
                            inter.Inter_Comment = phrase;
                        }
                        else
                        {
                            // Appends with a newline only when text exists. For example, stored
                            // "Pain left" plus "Swelling" gives "Pain left\nSwelling". A null or
                            // empty comment simply becomes "Swelling".
                            inter.Inter_Comment += String.IsNullOrEmpty(inter.Inter_Comment) == true ? phrase : "\n" + phrase;
                        }
                        inter.Inter_UpdatedDate = DateTime.Now;
                        inter.Inter_UpdatedBy = pracID;
                    }
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertInterrogatory");
            }
        }

        /// <summary>
        /// Live interrogatories of the appointment with no ordering, so their order is whatever the
        /// database returns. result is created first, so a failure yields an empty list.
        /// </summary>
        public static List<Interrogatory> GetInterrogatoriesOfAppointment(string appo_ID)
        {
            List<Interrogatory> result = new List<Interrogatory>();
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    result = dbContext.Interrogatory.Where(ro => ro.Inter_AppointmentID == appo_ID && ro.Inter_Deleted == null).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoriesOfAppointment");
            }
            return result;
        }

        /// <summary>
        /// No deleted filter here, so a record marked deleted is still returned by its ID. Null
        /// means not found or failed.
        /// </summary>
        public static Interrogatory GetInterrogatoryByID(string id)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    return dbContext.Interrogatory.Where(ro => ro.Inter_ID == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoryByID");
                return null;
            }
        }

        /// <summary>
        /// Hard-deletes the interrogatory by Inter_ID rather than setting Inter_Deleted. A missing
        /// id makes Remove throw, and the catch logs it.
        /// </summary>
        public static void DeleteInterrogatory(string id)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    var exist = dbContext.Interrogatory.Where(ro => ro.Inter_ID == id).FirstOrDefault();
                    dbContext.Interrogatory.Remove(exist);
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetInterrogatoryByID");
            }
        }

        /// <summary>
        /// Removes the child row only. Parameter rows named after its Inch_ID are not touched here,
        /// and a missing id throws and is logged.
        /// </summary>
        public static void DeleteInterrogatoryChild(string id)
        {
            try
            {
                using (var dbContext = new Podosat7Entities(MyConnectionString))
                {
                    var exist = dbContext.InterrogatoryChild.Where(ro => ro.Inch_ID == id).FirstOrDefault();
                    dbContext.InterrogatoryChild.Remove(exist);
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "DeleteInterrogatoryChild");
            }
        }
    

        /// <summary>
        /// Adds a header at the end of the ordering and enables it for profilID. The caller must
        /// fill Inhe_ID, because the header's Inhe_ID becomes the parameter name and the method
        /// does not generate one.
        /// </summary>
        public static void InsertInterrogatoryHeader(InterrogatoryHeader header,string profilID)
        {
            try
            {
                using(var dbContext=new Podosat7Entities(MyConnectionString))
                {
                    // Counts every header, deleted ones included, so with twelve rows stored the
                    // new header gets Inhe_Order 12.
                    var order = dbContext.InterrogatoryHeader.Select(ro => ro).Count();
                    header.Inhe_Order = order;
                    dbContext.InterrogatoryHeader.Add(header);


                    Parameter param = new Parameter
                    {
                        Param_AgencyID = header.Inhe_AgencyID,
                        Param_CreatedBy = header.Inhe_CreatedBy,
                        Param_CreatedDate = DateTime.Now,
                        Param_ID = Guid.NewGuid().ToString(),
                        Param_Name = header.Inhe_ID,
                        Param_ProfilID = profilID,
                        Param_Value = "true"
                    };

                    // The parameter is never added to this dbContext. It goes through
                    // InsertOrUpdateParameter with the header's creator, and that call runs before
                    // the header itself is saved.
                    InsertOrUpdateParameter(param, header.Inhe_CreatedBy);

                    // Writes only the new header. The parameter was handled by the call above, not
                    // by this save.
                    dbContext.SaveChanges();
                }
            }
            catch(Exception ex)
            {
                LogManager.ParseError(ex, "InsertInterrogatoryHeader");
            }
        }
    
    }
}
