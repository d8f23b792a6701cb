/*
 * Static data-access helpers for dashboard widgets, the appointment agenda, practitioner notes,
 * interrogatory ordering and prescription templates. Each method opens its own Podosat7Entities
 * context on MyConnectionString and disposes it before returning, so calls share no tracked
 * entities or state. Reads are LINQ queries materialised with ToList. Writes either add an entity,
 * load a row and copy chosen fields before SaveChanges, or run raw UPDATE statements to renumber
 * an order. Most methods catch exceptions, pass them to LogManager.ParseError and return a
 * fallback (empty list, null, -1, "error" or "exists"), while a few have no try block and let
 * errors reach the caller.
 */
using PodosatLogManager;
using P7DataCenter.CustomClasses;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        #region NOTE CLOUD (Evolution - 2024)
        /// <summary>
        /// Inserre ou met à jour une notre cloud en fonction de la présence de l'ID
        /// </summary>
        /// <param name="note"></param>
        public static void InsertOrUpdateNote(Notes note)
        {
            int notecount = 0;
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {

                    // Looks the note up by its ID; a null result means the ID is new, and the
                    // given object is inserted as it stands.
                    Notes row = psEntities.Notes.Where(ro => ro.Note_ID == note.Note_ID).FirstOrDefault();
                    if (row == null)
                    {
                        psEntities.Notes.Add(note);
                        notecount = psEntities.SaveChanges();
                    }
                    else {
                        // For an existing note only the text and date are copied; the
                        // practitioner, the deleted flag and every other column keep their stored
                        // values.
                        row.Note_Note = note.Note_Note;
                        row.Note_Date = note.Note_Date;
                        notecount = psEntities.SaveChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the caller gets no sign that the save did
                // not happen.
                LogManager.ParseError(ex, "InsertOrUpdateNote", false);
            }
            
        }

        /// <summary>
        /// Marque une note cloud comme supprimée
        /// </summary>
        /// <param name="id"></param>
        public static void DeleteNote(string id)
        {
            int notecount = 0;
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {

                    // When no note has this ID, row is null, the next line throws, and the catch
                    // logs it; nothing is saved and the caller is not told.
                    Notes row = psEntities.Notes.Where(ro => ro.Note_ID == id).FirstOrDefault();
                    // Soft delete: the row stays in the table with the flag set to true, which
                    // GetNotesOfPractitioner then filters out.
                    row.Note_Deleted = true;
                    notecount = psEntities.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "DeleteNote", false);
            }

        }

        /// <summary>
        /// Liste des Notes d'un praticien
        /// </summary>
        /// <param name="pracID"></param>
        /// <returns></returns>
        public static List<Notes> GetNotesOfPractitioner(string pracID)
        {
            using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
            {
                // Only rows whose deleted flag is null pass, so a note flagged true by DeleteNote,
                // or one stored as false, is left out; newest date first. There is no try block,
                // so database errors reach the caller.
                return psEntities.Notes.Where(ro => ro.Note_Deleted == null && ro.Note_PractitionerID == pracID).OrderByDescending(ro => ro.Note_Date).ToList();
            }
        }
        #endregion


        #region WIDGET INFO STAT - STATUS TEAM
        /// <summary>
        /// Renvoie la liste des pratciiens dispo par ordre alph pour le widget team status
        /// </summary>
        /// <returns></returns>
        public static List<TeamStatusVM> GetTeamAvailibility(string pratID, string language)
        {
            try
            {
                List<TeamStatusVM> output = new List<TeamStatusVM>();

                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Every active practitioner except the one asking, sorted by full name; both
                    // "active" and "actif" status values count as active.
                    List<Practitioner> practitioners = psEntities.Practitioner.Where(ro => ro.Prac_Deleted == null
                                                                                        && (ro.Prac_Status == "active" || ro.Prac_Status == "actif")
                                                                                        && ro.Prac_ID != pratID)
                                                                                        .OrderBy(ro => ro.Prac_FullName)
                                                                                        .ToList();
                    foreach (Practitioner prac in practitioners)
                    {
                        TeamStatusVM one = new TeamStatusVM();
                        one.Practitioner = prac.Prac_FullName;

                        //Obtention de son agenda
                        List<Appointment> agenda;
                        // Midnight today and midnight tomorrow bound the day's agenda; the lower
                        // bound is strict, so a start at exactly 00:00 is not picked up.
                        DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                        DateTime tomorrow = today.AddDays(1);

                        // Cancelled and soft-deleted appointments are dropped, and the rest are
                        // sorted by start so the loop below visits them in time order.
                        agenda = psEntities.Appointment.Where(ro => ro.Appo_Deleted == null &&
                                                                    ro.Appo_PracticionnerID == prac.Prac_ID &&
                                                                    ro.Appo_Status != "cancelled" &&
                                                                    ro.Appo_StartDate > today &&
                                                                    ro.Appo_StartDate < tomorrow
                                                                    ).OrderBy(ro => ro.Appo_StartDate)
                                                                    .ToList();

                        // Each appointment not under way rewrites the status as available, and the
                        // first one under way sets busy and stops the loop, so a running
                        // appointment wins over earlier ones. Example at 10:10 with slots 09:00
                        // and 10:00, 30 minutes each: the first writes available, then the second
                        // is under way (10:00 < 10:10 < 10:30) and sets busy until 10:30.
                        if (agenda.Count > 0)
                        {
                            //Est-ce qu'il a un RDV en cours
                            foreach (Appointment item in agenda)
                            {
                                // Under way means now lies strictly between the start and start
                                // plus duration; a null duration makes Value throw, and the catch
                                // then returns an empty list for the whole team.
                                if (item.Appo_StartDate < DateTime.Now && item.Appo_StartDate.Value.AddMinutes(item.Appo_Duration.Value) > DateTime.Now)
                                {
                                    // When no type matches Appo_TypeID, the type segment is left
                                    // out of the text.
                                    AppointmentType at = psEntities.AppointmentType.Where(ro => ro.Apty_ID == item.Appo_TypeID).FirstOrDefault();
                                    string room = "";
                                    // An empty room and the code "none" both mean no room segment;
                                    // any other code is turned into a caption.
                                    if (!string.IsNullOrEmpty(item.Appo_Room) && item.Appo_Room != "none")
                                    {
                                        room = GetCaptionByFamilyAndCode(language, "Appo_Room", item.Appo_Room);
                                    }
                                    
                                    one.Status = "busy";
                                    one.Practitioner = prac.Prac_FullName;
                                    // Text is the busy-until caption, the end time (such as
                                    // 10:30), then the type and room parts, each preceded by a
                                    // bullet only when present.
                                    one.StatusText = GetCaptionByFamilyAndCode(language, "display", "busy-until") + " " + string.Format("{0:HH:mm}", item.Appo_StartDate.Value.AddMinutes(item.Appo_Duration.Value)) + " "
                                                    + (at != null ? " • " + GetCaptionByFamilyAndCode(language, "display", "consultation-type") + " " + at.Apty_Label : "")
                                                    + (!string.IsNullOrEmpty(room) ? " • " + GetCaptionByFamilyAndCode(language, "display", "room") + " " + room : "");
                                    break;
                                }
                                else
                                {
                                    //Recherche de l'heure du prochain rdv
                                    Appointment next = agenda.Where(ro => ro.Appo_StartDate > DateTime.Now).FirstOrDefault();
                                    one.Status = "available";
                                    one.Practitioner = prac.Prac_FullName;
                                    one.StatusText = GetCaptionByFamilyAndCode(language, "display", "available") + " " + (next != null ? " • " + GetCaptionByFamilyAndCode(language, "display", "next-consultation") + " " + string.Format("{0:HH:mm}", next.Appo_StartDate) : " • " + GetCaptionByFamilyAndCode(language, "display", "no-appointment-today"));
                                }
                            }
                        }
                        else // Pas de RDV ce jour
                        {
                            // No appointment in today's window gives available with the
                            // no-appointment-today caption.
                            one.Status = "available";
                            one.StatusText = GetCaptionByFamilyAndCode(language, "display", "available") + " • " + GetCaptionByFamilyAndCode(language, "display", "no-appointment-today");
                        }
                        output.Add(one);
                    }

                }
                return output;
            }
            catch (Exception ex)
            {
                // Any failure returns an empty list, so the widget shows no one rather than a
                // partial team.
                LogManager.ParseError(ex, "GetTeamStatus", false);
                return new List<TeamStatusVM>();
            }
        }
        #endregion

        #region WIDGET AGENDA
        /// <summary>
        /// Retourne la liste des RDV restants aujourd'hui pour l'agenda
        /// </summary>
        /// <param name="pratID"></param>
        /// <returns></returns>
        public static List<ConsultationVM> GetConsultationsToFollow(string pratID)
        {
            List<ConsultationVM> output = new List<ConsultationVM>();

            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    DateTime tomorrow = today.AddDays(1);

                    // Only appointments starting after the current moment and before midnight are
                    // listed, so one already under way is not shown; the query tests only start
                    // time and practitioner.
                    List<VAppointment> rdvs = psEntities.VAppointment.Where(ro => ro.Appo_StartDate > DateTime.Now
                                                                            && ro.Appo_StartDate < tomorrow
                                                                            && ro.Appo_PracticionnerID == pratID
                                                                            ).OrderBy(ro => ro.Appo_StartDate).ToList();

                    foreach (VAppointment item in rdvs)
                    {
                        ConsultationVM c = new ConsultationVM();
                        // Builds the range as HHhmm - HHhmm with the end from start plus duration:
                        // a 09:05 start lasting 30 minutes gives "09h05 - 09h35". A null duration
                        // throws, and the catch returns the rows built before it.
                        c.Time = string.Format("{0:HH}", item.Appo_StartDate) + "h" + string.Format("{0:mm}", item.Appo_StartDate) + " - " + string.Format("{0:HH}", item.Appo_StartDate.Value.AddMinutes(item.Appo_Duration.Value)) + "h" + string.Format("{0:mm}", item.Appo_StartDate.Value.AddMinutes(item.Appo_Duration.Value));
                        // The room is appended as its stored code, not a caption, and only when it
                        // is non-empty.
                        c.FirstLine =item.Appo_Motif + (!string.IsNullOrEmpty(item.Appo_Room) ? " - " + item.Appo_Room : "");
                        c.SecondLine = item.Pati_FullName + " • " + item.PatientPhone;
                        output.Add(c);
                    }

                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the partial or empty list is returned.
                LogManager.ParseError(ex, "GetConsultationsToFollow", false);
            }
            return output;
        }
        #endregion


        #region WIDGET APPOINTMENT STAT
        /// <summary>
        /// Renvoie la valeur du widget d'info appo stat
        /// </summary>
        /// <returns></returns>
        public static DeltaStatVM GetAppointmentStat()
        {
            DeltaStatVM stats = new DeltaStatVM();
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    DateTime yesterday = today.AddDays(-1);
                    DateTime tomorrow = today.AddDays(1);

                    // Both counts cover every practitioner over half-open days, so an appointment
                    // at exactly midnight counts for the day that starts then.
                    stats.TodaysCount = psEntities.VAppointment.Where(ro => ro.Appo_StartDate >= today && ro.Appo_StartDate < tomorrow).Count();
                    stats.YesterdaysCount = psEntities.VAppointment.Where(ro => ro.Appo_StartDate >= yesterday && ro.Appo_StartDate < today).Count();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetAppointmentStat", false);
                // -1 in TodaysCount marks a failed read for the widget; YesterdaysCount is left as
                // it stood.
                stats.TodaysCount = -1;
            }
            return stats;
        }
        #endregion

        #region WIDGET PATIENT STAT
        /// <summary>
        /// Renvoie la valeur du widget d'info patient stat
        /// </summary>
        /// <returns></returns>
        public static DeltaStatVM GetPatientStat()
        {
            DeltaStatVM stats = new DeltaStatVM();
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    DateTime today = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                    DateTime yesterday = today.AddDays(-1);
                    DateTime tomorrow = today.AddDays(1);

                    // Counts patient records created today and yesterday, with the same half-open
                    // day bounds as GetAppointmentStat.
                    stats.TodaysCount = psEntities.Patient.Where(ro => ro.Pati_CreatedDate >= today && ro.Pati_CreatedDate < tomorrow).Count();
                    stats.YesterdaysCount = psEntities.Patient.Where(ro => ro.Pati_CreatedDate >= yesterday && ro.Pati_CreatedDate < today).Count();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetAppointmentStat", false);
                // Same -1 marker for a failed read.
                stats.TodaysCount = -1;
            }
            return stats;
        }
        #endregion



        #region AGENDA

        #region ListingAppointment
        /// <summary>
        /// retourne la liste des RDV pour l'agenda
        /// </summary>
        /// <param name="start"></param>
        /// <returns></returns>
        public static List<VAppointment> GetAppointmentList(DateTime start, DateTime end, string pracID, string type, string room)
        {
            // Starts empty, so a failure returns an empty list rather than null.
            List<VAppointment> appo = new List<VAppointment>();

            List<string> motifs = new List<string>();

            try
            {
                // type is a comma-separated list of type IDs; empty entries are dropped, so "a,,b"
                // gives two IDs and "," gives none, which turns the type filter off. A null type
                // makes Length throw, and the empty list is returned.
                if (type.Length > 0)
                {
                    string[] split = type.Split(new string[]{","}, StringSplitOptions.RemoveEmptyEntries);
                    foreach (string item in split)
                    {
                        motifs.Add(item);
                    }
                }
                
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Each filter has a sentinel. With "none" for the practitioner, or an empty
                    // type list, the filter is swapped for a test that matches every row with a
                    // value. Rows with a null practitioner or a null type ID are therefore never
                    // returned. With "none" for the room, every room passes. Both date bounds are
                    // inclusive.
                    appo = psEntities.VAppointment.Where(ro => ro.Appo_StartDate >= start && ro.Appo_StartDate <= end &&
                                                                (pracID != "none" ? ro.Appo_PracticionnerID == pracID : ro.Appo_PracticionnerID != null) &&
                                                                (motifs.Count > 0 ? motifs.Contains(ro.Appo_TypeID) : ro.Appo_TypeID != null) &&
                                                                (room == "none" || ro.RoomID == room)).ToList();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the empty list is returned.
                LogManager.ParseError(ex, "GetAppointmentList", false);
            }
            return appo;
        }
        #endregion

        #region Appointment

        /// <summary>
        /// Insère un rdv dans la table
        /// </summary>
        /// <param name="appo"></param>
        public static string InsertAppointment(Appointment appo, string language)
        {
            DateTime lowerTime;
            DateTime upperTime;
            try
            {
                // Conflict window around the new start runs from two minutes before to three
                // after, both ends inclusive: a 10:00 start checks 09:58 to 10:03. A null start
                // date makes the cast throw, which ends in "error".
                lowerTime = ((DateTime)appo.Appo_StartDate).AddMinutes(-2);
                upperTime = ((DateTime)appo.Appo_StartDate).AddMinutes(3);
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Refuses the insert when any row of the VAppointment view in the window has
                    // the same patient or the same practitioner.
                    if (psEntities.VAppointment.Any(ro => ro.Appo_StartDate >= lowerTime && ro.Appo_StartDate <= upperTime && (ro.Appo_PatientID == appo.Appo_PatientID || ro.Appo_PracticionnerID == appo.Appo_PracticionnerID)))
                    {
                        // Returns a localized message rather than a code, so callers tell the
                        // outcomes apart by comparing with "success" and "error".
                        return GetCaptionByFamilyAndCode(language, "messages", "appointment-exists");
                    }
                    else
                    {
                        psEntities.Appointment.Add(appo);
                        psEntities.SaveChanges();
                        return "success";
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertAppointment", false);
                return "error";
            }
        }

        #endregion

        #region AppointmentType

        /// <summary>
        /// Insère un type de rdv
        /// </summary>
        /// <param name="at"></param>
        public static string InsertAppointmentType(AppointmentType at)
        {
            string result = "ok";
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Labels are unique case-insensitively among types whose deleted flag is null:
                    // "Check" and "check" clash, while a soft-deleted type with the same label
                    // does not. Returns "ok", "exists" or "error".
                    if (!psEntities.AppointmentType.Any(ro => ro.Apty_Deleted == null && ro.Apty_Label.ToLower() == at.Apty_Label.ToLower()))
                    {
                        psEntities.AppointmentType.Add(at);
                        psEntities.SaveChanges();
                    }
                    else
                    {
                        return "exists";
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertAppointmentType", false);
                return "error";
            }
            return result;
        }

        /// <summary>
        /// Retourne un type de RDV par son ID
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static AppointmentType GetAppointmentTypeByID(string id)
        {
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // First throws when no type matches; the catch turns that, like any database
                    // error, into null.
                    return psEntities.AppointmentType.First(ro => ro.Apty_ID == id);
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetAppointmentTypeByID", false);
                return null;
            }
        }

        public static string UpdateAppointmentType(AppointmentType at)
        {
            string result = "ok";
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Same case-insensitive label rule as InsertAppointmentType, but the type
                    // being edited is excluded so it can keep its own label.
                    if (!psEntities.AppointmentType.Any(ro => ro.Apty_ID != at.Apty_ID && ro.Apty_Deleted == null && ro.Apty_Label.ToLower() == at.Apty_Label.ToLower()))
                    {
                        // First throws if the ID is unknown, which ends in "error".
                        AppointmentType tir = psEntities.AppointmentType.First(ro => ro.Apty_ID == at.Apty_ID);
                        // The update date comes from the server clock, not from the caller's
                        // object.
                        tir.Apty_UpdatedDate = DateTime.Now;
                        tir.Apty_UpdatedBy = at.Apty_UpdatedBy;
                        tir.Apty_Label = at.Apty_Label;
                        tir.Apty_Duration = at.Apty_Duration;
                        tir.Apty_RoomCode = at.Apty_RoomCode;
                        // The deleted flag is copied too, so this call can also soft-delete or
                        // restore a type.
                        tir.Apty_Deleted = at.Apty_Deleted;
                        psEntities.SaveChanges();
                    }
                    else {
                        return "exists";
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "UpdateAppointmentType", false);
                return "error";
            }
            return result;
        }
        #endregion

        #region Appointment
        /// <summary>
        /// Met à jour un rdv dans la table
        /// </summary>
        /// <param name="appo"></param>
        public static string UpdateAppointment(Appointment appo, string language)
        {
            try
            {
                // Same window as InsertAppointment, two minutes before to three after the start.
                DateTime lowerTime = ((DateTime)appo.Appo_StartDate).AddMinutes(-2);
                DateTime upperTime = ((DateTime)appo.Appo_StartDate).AddMinutes(3);
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Excludes the appointment being edited, so saving it at its own time does not
                    // count as a clash.
                    if (psEntities.VAppointment
                        .Any(ro => ro.Appo_ID != appo.Appo_ID && ro.Appo_StartDate >= lowerTime && ro.Appo_StartDate <= upperTime && (ro.Appo_PatientID == appo.Appo_PatientID || ro.Appo_PracticionnerID == appo.Appo_PracticionnerID)))
                    {
                        return GetCaptionByFamilyAndCode(language, "messages", "appointment-exists");
                    }
                    else
                    {
                        // Copies the editable fields onto the stored row; creation fields and the
                        // deleted flag are not touched. First throws for an unknown ID, which ends
                        // in "error".
                        Appointment appoDb = psEntities.Appointment.First(ro => ro.Appo_ID == appo.Appo_ID);
                        appoDb.Appo_Duration = appo.Appo_Duration;
                        appoDb.Appo_Order = appo.Appo_Order;
                        appoDb.Appo_PatientID = appo.Appo_PatientID;
                        appoDb.Appo_PracticionnerID = appo.Appo_PracticionnerID;
                        appoDb.Appo_Room = appo.Appo_Room;
                        appoDb.Appo_StartDate = appo.Appo_StartDate;
                        appoDb.Appo_Status = appo.Appo_Status;
                        appoDb.Appo_Subject = appo.Appo_Subject;
                        appoDb.Appo_TypeID = appo.Appo_TypeID;
                        appoDb.Appo_UpdatedBy = appo.Appo_UpdatedBy;
                        appoDb.Appo_UpdatedDate = DateTime.Now;
                        psEntities.SaveChanges();
                        return "success";
                    }
                }
            }

            catch (Exception ex)
            {
                LogManager.ParseError(ex, "UpdateAppointment", false);
                return "error";
            }
        }

        public static string DeleteAppointment(Appointment appo, string language)
        {
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // First throws for an unknown ID, and the catch returns "error".
                    Appointment appoDb = psEntities.Appointment.First(ro => ro.Appo_ID == appo.Appo_ID);
                    // Soft delete: the row stays with its other values; only the flag and the
                    // update audit fields change.
                    appoDb.Appo_Deleted = true;
                    appoDb.Appo_UpdatedBy = appo.Appo_UpdatedBy;
                    appoDb.Appo_UpdatedDate = DateTime.Now;
                    psEntities.SaveChanges();
                    return "success";
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "DeleteAppointment", false);
                return "error";
            }
        }
        #endregion

        #endregion

        #region Impression Fiche Patient

        public static List<ImpressionConsultationVM> GetConsultationsFrom(DateTime fromDate)
        {
            List<ImpressionConsultationVM> ret = new List<ImpressionConsultationVM>();

            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Upper bound is 24 hours from the call, not a midnight, so the range moves
                    // with the time of day.
                    DateTime toDate = DateTime.Now.AddDays(1);
                    // Rows with a null duration or start are filtered out first so the casts in
                    // the projection never meet nulls; the projection runs in the query, and
                    // results come back in start order.
                    ret = psEntities.VAppointment.Where(ro => ro.Appo_Duration != null && ro.Appo_StartDate != null && ro.Appo_StartDate >= fromDate && ro.Appo_StartDate < toDate)
                                                 .OrderBy(ro => ro.Appo_StartDate)
                                                 .Select(ro => new ImpressionConsultationVM()
                                                 {
                                                     AppointmentID = ro.Appo_ID,
                                                     PatientID = ro.Appo_PatientID,
                                                     Start = (DateTime)ro.Appo_StartDate,
                                                     Duration = (int)ro.Appo_Duration,
                                                     Patient = ro.Pati_FullName,
                                                     BirthDate = ro.Pati_BirthDate

                                                 }).ToList();                    
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and the empty list is returned.
                LogManager.ParseError(ex, "GetConsultationsFrom", false);
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// retourne la liste des éléments d'entetes d'interrogatoire
        /// </summary>
        /// <param name="agencyID"></param>
        /// <returns></returns>
        public static List<InterrogatoryHeader> GetInterrogatoryFields(string agencyID)
        {
            using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
            {
                // Non-deleted headers of one agency in stored order; with no try block, errors
                // reach the caller.
                return psEntities.InterrogatoryHeader.Where(ro => ro.Inhe_Deleted == null && ro.Inhe_AgencyID == agencyID).OrderBy(ro => ro.Inhe_Order).ToList();
            }
        }

        /// <summary>
        /// Mise à jour de l'ordre des éléments d'entetes
        /// </summary>
        /// <param name="interrogatoryHeaders"></param>
        public static void UpdateInterrogatoryHeaderOrder(List<InterrogatoryHeader> interrogatoryHeaders)
        {
            using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
            {
                foreach (InterrogatoryHeader header in interrogatoryHeaders)
                {
                    // Each header's stored order becomes its position in the list, counting from
                    // 0: a list A, B, C writes 0, 1 and 2. IndexOf returns the first match, so an
                    // element listed twice gets its first position both times. Each statement runs
                    // on its own, so a failure midway leaves earlier rows renumbered and the
                    // exception reaches the caller.
                    psEntities.Database.ExecuteSqlCommand("UPDATE InterrogatoryHeader SET Inhe_Order = {0} WHERE Inhe_ID = {1} ", interrogatoryHeaders.IndexOf(header), header.Inhe_ID);
                }
            }
        }

        /// <summary>
        /// Mise à jour de l'ordre des éléments enfants d'interrogatoire
        /// </summary>
        /// <param name="interrogatoryChild"></param>
        public static void UpdateInterrogatoryChildOrder(List<InterrogatoryChild> interrogatoryChild)
        {
            using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
            {
                foreach (InterrogatoryChild item in interrogatoryChild)
                {
                    // Same renumbering by list position as UpdateInterrogatoryHeaderOrder, applied
                    // to child items.
                    psEntities.Database.ExecuteSqlCommand("UPDATE InterrogatoryChild SET Inch_Order = {0} WHERE Inch_ID = {1} ", interrogatoryChild.IndexOf(item), item.Inch_ID);
                }
            }
        }


        #region Ordonnance
        public static PrescriptionHeader GetPrescriptionHeaderByID(string id)
        {
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Null both when no header has this ID and when the read fails.
                    return psEntities.PrescriptionHeader.Where(ro => ro.Prhe_ID == id).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescriptionHeaderByID", false);
                return null;
            }
        }

        public static void InsertPrescription(Prescriptions pres)
        {
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    psEntities.Prescriptions.Add(pres);
                    // Errors are logged and not passed on, so the caller cannot tell whether the
                    // prescription was saved.
                    psEntities.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertPrescription", false);
            }
        }

        public static List<PrescriptionLine> GetPrescriptionLines(string headerID)
        {
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Lines of one header in stored order; on error an empty list, which looks the
                    // same as a header with no lines.
                    return psEntities.PrescriptionLine.Where(ro => ro.Prli_HeaderID == headerID).OrderBy(ro => ro.Prli_Order).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescriptionLines", false);
                return new List<PrescriptionLine>();
            }
        }

        public static List<PrescriptionHeader> GetPrescriptionHeaders(string agencyCode)
        {
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    // Headers of one agency in stored order. Unlike GetPrescriptionLines, a
                    // failure returns null, so callers must check for it.
                    return psEntities.PrescriptionHeader.Where(ro => ro.Prhe_AgencyID == agencyCode).OrderBy(ro => ro.Prhe_Order).ToList();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPrescriptionHeaders", false);
                return null;
            }
        }

        public static void InsertPrescriptionHeader(PrescriptionHeader item)
        {
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    psEntities.PrescriptionHeader.Add(item);
                    // Errors are logged and swallowed; the caller is not told whether the header
                    // was saved.
                    psEntities.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertPrescriptionHeader", false);
            }
        }

        public static void InsertPrescriptionLine(PrescriptionLine item)
        {
            try
            {
                using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
                {
                    psEntities.PrescriptionLine.Add(item);
                    // Errors are logged and swallowed; the caller is not told whether the line was
                    // saved.
                    psEntities.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "InsertPrescriptionLine", false);
            }
        }

        public static void UpdatePrescriptionHeaderOrder(List<PrescriptionHeader> headers)
        {
            using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
            {
                foreach (PrescriptionHeader header in headers)
                {
                    // Same renumbering by list position as the interrogatory methods: the first
                    // header gets 0.
                    psEntities.Database.ExecuteSqlCommand("UPDATE PrescriptionHeader SET Prhe_Order = {0} WHERE Prhe_ID = {1} ", headers.IndexOf(header), header.Prhe_ID);
                }
            }
        }

        public static void UpdatePrescriptionChildOrder(List<PrescriptionLine> lines)
        {
            using (Podosat7Entities psEntities = new Podosat7Entities(MyConnectionString))
            {
                foreach (PrescriptionLine line in lines)
                {
                    // Lines are renumbered from 0 by list position; a failure stops the loop and
                    // reaches the caller, leaving earlier rows already changed.
                    psEntities.Database.ExecuteSqlCommand("UPDATE PrescriptionLine SET Prli_Order = {0} WHERE Prli_ID = {1} ", lines.IndexOf(line), line.Prli_ID);
                }
            }
        }

        #endregion
    }


}
