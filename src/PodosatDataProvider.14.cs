/*
 * Reads, creates, updates and copies examination records through the Podosat7Entities Entity
 * Framework context, building a new context from MyConnectionString inside each call and disposing
 * it before returning. Lookups fetch one exam by ID or the newest exam for an appointment. Insert
 * and update write a caller-supplied entity. The history query first lists a patient's
 * appointments and then runs one exam query per appointment for the chosen ExamType. The clone
 * methods copy field values from one existing exam row onto another existing row of the same
 * table, so both exams must already exist. Apart from the three GetLatest methods, every method
 * catches exceptions, logs them through LogManager.ParseError and returns null, false or nothing.
 */
using P7DataCenter.Models;
using PodosatLogManager;
using System;
using System.Collections.Generic;
using System.Linq;
using ExamType = P7DataCenter.TelderexDataProvider.ExamType;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        /// <summary>
        /// Get the latest exam with ID from system.
        /// </summary>
        /// <param name="appointmentID"></param>
        /// <returns></returns>
        public static string GetLatestBackExamID(string appointmentID)
        {
            // The context lives only for this call, so the ID is read out as a plain string before
            // the context is disposed. No exception is caught here, so database errors reach the
            // caller, unlike the methods further down.
            using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
            {
                // Sorting by created date descending and taking the first row gives the most
                // recent EX_Body row for the appointment. For example, rows created at 09:00 and
                // 11:00 return the 11:00 row's ID. GetExaminationHistory reads this same table for
                // both Front and Back exams.
                EX_Body backExam = dbContext.EX_Body
                    .Where(ro => ro.Exbo_AppointmentID == appointmentID)
                    .OrderByDescending(ro => ro.Exbo_CreatedDate)
                    .FirstOrDefault();
                if (backExam != null)
                {
                    return backExam.Exbo_ID;
                }

                // An appointment with no exam of this kind gives an empty string, not null, so
                // callers must test for string.Empty.
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the latest exam with ID from system.
        /// </summary>
        /// <param name="appointmentID"></param>
        /// <returns></returns>
        public static string GetLatestPlumblineExamID(string appointmentID)
        {
            // Same pattern as GetLatestBackExamID, applied to the EX_PlumbLine table and its Expl_
            // columns.
            using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
            {
                EX_PlumbLine backExam = dbContext.EX_PlumbLine
                    .Where(ro => ro.Expl_AppointmentID == appointmentID)
                    .OrderByDescending(ro => ro.Expl_CreatedDate)
                    .FirstOrDefault();
                if (backExam != null)
                {
                    return backExam.Expl_ID;
                }

                // An empty string means the appointment has no plumb line exam.
                return string.Empty;
            }
        }

        /// <summary>
        /// Get the latest exam with ID from system.
        /// </summary>
        /// <param name="appointmentID"></param>
        /// <returns></returns>
        public static string GetLatestPodoscopicExamID(string appointmentID)
        {
            // Same pattern again, for the EXPodoscopic table and its Expo_ columns.
            using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
            {
                EXPodoscopic backExam = dbContext.EXPodoscopic
                    .Where(ro => ro.Expo_AppointmentID == appointmentID)
                    .OrderByDescending(ro => ro.Expo_CreatedDate)
                    .FirstOrDefault();
                if (backExam != null)
                {
                    return backExam.Expo_ID;
                }

                // An empty string means the appointment has no podoscopic exam.
                return string.Empty;
            }
        }

        public static EX_Marche GetMarcheExamByID(string examinationID)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                   // FirstOrDefault runs the query at once, while the context is still open. The
                   // entity is returned after the using block disposes the context, and it is null
                   // when no row has this ID.
                   return dbContext.EX_Marche.Where(ro => ro.Exma_ID == examinationID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, nameof(GetMarcheExamByID), false);
                // A failed query also returns null, so a caller cannot tell a database error from
                // a missing exam.
                return null;
            }
        }

        public static EX_Marche InsertMarcheExamen(EX_Marche eX_Marche)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // Add marks the caller's object for insertion, and SaveChanges writes it. The
                    // caller must fill in the key beforehand, because nothing here assigns
                    // Exma_ID.
                    dbContext.EX_Marche.Add(eX_Marche);
                    dbContext.SaveChanges();
                    // The same instance the caller passed in is returned. It stays linked to this
                    // context, which is disposed when the method returns.
                    return eX_Marche;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, nameof(InsertMarcheExamen), false);
                // A null return signals that the insert failed, and the error has already been
                // logged.
                return null;
            }
        }

        public static void UpdateMarcheExamen(EX_Marche currentExam)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // The stored row is loaded and tracked so that its current values can be
                    // compared with the caller's copy.
                    var exam = dbContext.EX_Marche.Where(ro => ro.Exma_ID == currentExam.Exma_ID).FirstOrDefault();
                    // SetValues copies the scalar properties of currentExam onto the tracked row,
                    // so SaveChanges writes only the columns whose values differ. If no row has
                    // this ID, exam is null and Entry throws. The catch below then logs the error
                    // and the row stays unchanged.
                    dbContext.Entry(exam).CurrentValues.SetValues(currentExam);
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // The method returns void, so a failed update can be seen only in the log.
                LogManager.ParseError(ex, nameof(UpdateMarcheExamen), false);
            }
        }

        public static ExamGlobal GetGlobalExamByID(string examinationID)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // FirstOrDefault runs the query before the context is disposed. The result is
                    // null both when no ExamGlobal row matches and when the catch below handles an
                    // error.
                    return dbContext.ExamGlobal.Where(ro => ro.Exgl_ID == examinationID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, nameof(GetGlobalExamByID), false);
                return null;
            }
        }


        public static ExamGlobal InsertGlobalExamen(ExamGlobal eX_Global)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // The caller's ExamGlobal is inserted as given, including its key, and the
                    // same instance is returned after SaveChanges.
                    dbContext.ExamGlobal.Add(eX_Global);
                    dbContext.SaveChanges();
                    return eX_Global;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, nameof(InsertGlobalExamen), false);
                // Null here means the insert failed and the error was logged.
                return null;
            }
        }

        public static void UpdateGlobalExamen(ExamGlobal currentExam)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // Same load-then-SetValues update as UpdateMarcheExamen. A missing row makes
                    // Entry throw, and the exception is only logged.
                    var exam = dbContext.ExamGlobal.Where(ro => ro.Exgl_ID == currentExam.Exgl_ID).FirstOrDefault();
                    dbContext.Entry(exam).CurrentValues.SetValues(currentExam);
                    dbContext.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // As with the Marche update, failure shows up only in the log, because the method
                // returns nothing.
                LogManager.ParseError(ex, nameof(UpdateGlobalExamen), false);
            }
        }

        /// <summary>
        /// Get the examination history
        /// </summary>
        /// <param name="patientID"></param>
        /// <param name="examType"></param>
        /// <returns></returns>
        public static List<ExaminationHistoryVM> GetExaminationHistory(string patientID, ExamType examType, string currentExamID)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // Lists the patient's appointments, newest start date first. It skips
                    // soft-deleted appointments (Appo_Deleted not null), appointments with no
                    // start date, and an appointment whose ID equals currentExamID. ToList
                    // materializes this list before the loop, so the loop can run its own queries
                    // on the same context.
                    var list = dbContext.Appointment
                                        .OrderByDescending(ro => ro.Appo_StartDate)
                                        .Where(ro => ro.Appo_PatientID == patientID && ro.Appo_Deleted == null && ro.Appo_StartDate != null && ro.Appo_ID != currentExamID)
                                        .Select(ro => new ExaminationHistoryVM
                                        {
                                            AppointmentID = ro.Appo_ID,
                                            Date = ro.Appo_StartDate,
                                        })
                                        .ToList();
                    // One extra query runs per appointment. For example, 8 matching appointments
                    // cost 1 + 8 database round trips. If examType has no case below,
                    // ExaminationList is left unassigned for every item.
                    foreach (var item in list)
                    {
                        switch (examType)
                        {
                            // Walking exams come from EX_Marche. Each list is newest first, leaves
                            // out undated rows and leaves out the exam whose ID equals
                            // currentExamID, so the exam being edited never appears in its own
                            // history.
                            case ExamType.Walking:
                                item.ExaminationList = dbContext.EX_Marche
                                                                .OrderByDescending(ro => ro.CreatedDate)
                                                                .Where(ro => ro.Exma_AppointmentID == item.AppointmentID && ro.CreatedDate != null && ro.Exma_ID != currentExamID)
                                                                .Select(ro => new ExaminationVM
                                                                {
                                                                    Comment = ro.Remarques,
                                                                    ExamDate = ro.CreatedDate,
                                                                    ExamID = ro.Exma_ID,
                                                                    Title = ro.Ex_Title
                                                                })
                                                                .ToList();
                                break;
                            // Shoe exams use Exsh_Notes as the comment shown in the history.
                            case ExamType.Shoes:
                                item.ExaminationList = dbContext.EX_Shoe
                                                                .OrderByDescending(ro => ro.Exsh_CreatedDate)
                                                                .Where(ro => ro.Exsh_AppointmentID == item.AppointmentID && ro.Exsh_CreatedDate != null && ro.Exsh_ID != currentExamID)
                                                                .Select(ro => new ExaminationVM
                                                                {
                                                                    Comment = ro.Exsh_Notes,
                                                                    ExamDate = ro.Exsh_CreatedDate,
                                                                    ExamID = ro.Exsh_ID,
                                                                    Title = ro.Ex_Title
                                                                })
                                                                .ToList();
                                break;
                            // Front and Back both read EX_Body rows. Front uses the front remarks
                            // column and Ex_Title.
                            case ExamType.Front:
                                item.ExaminationList = dbContext.EX_Body
                                                                .OrderByDescending(ro => ro.Exbo_CreatedDate)
                                                                .Where(ro => ro.Exbo_AppointmentID == item.AppointmentID && ro.Exbo_CreatedDate != null && ro.Exbo_ID != currentExamID)
                                                                .Select(ro => new ExaminationVM
                                                                {
                                                                    Comment = ro.Exbo_Remarques_Front,
                                                                    ExamDate = ro.Exbo_CreatedDate,
                                                                    ExamID = ro.Exbo_ID,
                                                                    Title = ro.Ex_Title
                                                                })
                                                                .ToList();
                                break;
                            // Back reads the same EX_Body rows as Front but shows
                            // Exbo_Remarques_Back and Ex_BackTitle. The same body exam can
                            // therefore appear under both exam types with different text.
                            case ExamType.Back:
                                item.ExaminationList = dbContext.EX_Body
                                                                .OrderByDescending(ro => ro.Exbo_CreatedDate)
                                                                .Where(ro => ro.Exbo_AppointmentID == item.AppointmentID && ro.Exbo_CreatedDate != null && ro.Exbo_ID != currentExamID)
                                                                .Select(ro => new ExaminationVM
                                                                {
                                                                    Comment = ro.Exbo_Remarques_Back,
                                                                    ExamDate = ro.Exbo_CreatedDate,
                                                                    ExamID = ro.Exbo_ID,
                                                                    Title = ro.Ex_BackTitle
                                                                })
                                                                .ToList();
                                break;
                            // Plumb line exams come from EX_PlumbLine, with Expl_Remarques used as
                            // the comment.
                            case ExamType.PlumbLine:
                                item.ExaminationList = dbContext.EX_PlumbLine
                                                                .OrderByDescending(ro => ro.Expl_CreatedDate)
                                                                .Where(ro => ro.Expl_AppointmentID == item.AppointmentID && ro.Expl_CreatedDate != null && ro.Expl_ID != currentExamID)
                                                                .Select(ro => new ExaminationVM
                                                                {
                                                                    Comment = ro.Expl_Remarques,
                                                                    ExamDate = ro.Expl_CreatedDate,
                                                                    ExamID = ro.Expl_ID,
                                                                    Title = ro.Ex_Title
                                                                })
                                                                .ToList();
                                break;
                            // Podoscopic exams come from EXPodoscopic, with Expo_Remarques used as
                            // the comment.
                            case ExamType.Podoscopic:
                                item.ExaminationList = dbContext.EXPodoscopic
                                                                .OrderByDescending(ro => ro.Expo_CreatedDate)
                                                                .Where(ro => ro.Expo_AppointmentID == item.AppointmentID && ro.Expo_CreatedDate != null && ro.Expo_ID != currentExamID)
                                                                .Select(ro => new ExaminationVM
                                                                {
                                                                    Comment = ro.Expo_Remarques,
                                                                    ExamDate = ro.Expo_CreatedDate,
                                                                    ExamID = ro.Expo_ID,
                                                                    Title = ro.Ex_Title
                                                                })
                                                                .ToList();
                                break;
                            // Pedicury exams come from EX_Pedicurie and use Exsp_Notes as the
                            // comment.
                            case ExamType.Pedicury:
                                item.ExaminationList = dbContext.EX_Pedicurie
                                                                .OrderByDescending(ro => ro.Exsp_CreatedDate)
                                                                .Where(ro => ro.Exsp_AppointmentID == item.AppointmentID && ro.Exsp_CreatedDate != null && ro.Exsp_ID != currentExamID)
                                                                .Select(ro => new ExaminationVM
                                                                {
                                                                    Comment = ro.Exsp_Notes,
                                                                    ExamDate = ro.Exsp_CreatedDate,
                                                                    ExamID = ro.Exsp_ID,
                                                                    Title = ro.Ex_Title
                                                                })
                                                                .ToList();
                                break;
                        }
                    }
                    // An empty list means the patient has no matching appointments. Null is
                    // returned only from the catch block.
                    return list;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, nameof(GetExaminationHistory), false);
                return null;
            }
        }

        public static bool CloneWalkingExamination(string fromID, string toID, string createdBy)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // Both the source row and the target row are loaded into the same context. The
                    // target is changed in place rather than created, so toID must name an
                    // existing exam.
                    var fromEntity = dbContext.EX_Marche.Where(ro => ro.Exma_ID == fromID).FirstOrDefault();
                    var toEntity = dbContext.EX_Marche.Where(ro => ro.Exma_ID == toID).FirstOrDefault();
                    // If either ID matches no row, nothing is written and false is returned, the
                    // same result as a database error.
                    if (fromEntity != null && toEntity != null)
                    {
                        // Each assignment below changes the tracked target, and SaveChanges then
                        // writes the changed columns. Columns not listed, such as the ID,
                        // appointment link, creation date and title, keep the target's own values.
                        toEntity.Antalgique = fromEntity.Antalgique;
                        toEntity.Withcanne = fromEntity.Withcanne;
                        toEntity.Boiterie = fromEntity.Boiterie;
                        toEntity.Externe = fromEntity.Externe;
                        toEntity.Hyperpronation = fromEntity.Hyperpronation;
                        toEntity.Instabilite = fromEntity.Instabilite;
                        toEntity.Interne = fromEntity.Interne;
                        toEntity.Lateral = fromEntity.Lateral;
                        toEntity.Mediopied = fromEntity.Mediopied;
                        toEntity.Mediale = fromEntity.Mediale;
                        toEntity.Neutre = fromEntity.Neutre;
                        toEntity.Parallele = fromEntity.Parallele;
                        toEntity.Physiologique = fromEntity.Physiologique;
                        toEntity.Physiologiquedigit = fromEntity.Physiologiquedigit;
                        toEntity.Posterieure = fromEntity.Posterieure;
                        toEntity.Steppage = fromEntity.Steppage;
                        toEntity.Supination = fromEntity.Supination;
                        // The creator is set to the caller-supplied value, not copied from the
                        // source, so the copied exam is credited to whoever ran the copy.
                        toEntity.CreatedBy = createdBy;
                        toEntity.Antalgique_Comment = fromEntity.Antalgique_Comment;
                        toEntity.Withcanne_Comment = fromEntity.Withcanne_Comment;
                        toEntity.Boiterie_Comment = fromEntity.Boiterie_Comment;
                        toEntity.Externe_Comment = fromEntity.Externe_Comment;
                        toEntity.Hyperpronation_Comment = fromEntity.Hyperpronation_Comment;
                        toEntity.Instabilite_Comment = fromEntity.Instabilite_Comment;
                        toEntity.Interne_Comment = fromEntity.Interne_Comment;
                        toEntity.Lateral_Comment = fromEntity.Lateral_Comment;
                        toEntity.Mediopied_Comment = fromEntity.Mediopied_Comment;
                        toEntity.Mediale_Comment = fromEntity.Mediale_Comment;
                        toEntity.Neutre_Comment = fromEntity.Neutre_Comment;
                        toEntity.Parallele_Comment = fromEntity.Parallele_Comment;
                        toEntity.Physiologique_Comment = fromEntity.Physiologique_Comment;
                        toEntity.Physiologiquedigit_Comment = fromEntity.Physiologiquedigit_Comment;
                        toEntity.Posterieure_Comment = fromEntity.Posterieure_Comment;
                        toEntity.Steppage_Comment = fromEntity.Steppage_Comment;
                        toEntity.Supination_Comment = fromEntity.Supination_Comment;
                        toEntity.Remarques = fromEntity.Remarques;
                        // The update time uses local time from DateTime.Now, so it records when
                        // the copy happened, not when the source was changed.
                        toEntity.UpdatedDate = DateTime.Now;
                        // All copied fields are saved in one SaveChanges, so either the whole set
                        // is written or, if it throws, the catch returns false.
                        dbContext.SaveChanges();
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, nameof(CloneWalkingExamination), false);
                return false;
            }
        }

        public static bool CloneShoeExamination(string fromID, string toID, string createdBy)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // Shoe exams are matched on Exsh_ID. Both rows must exist, as in
                    // CloneWalkingExamination.
                    var fromEntity = dbContext.EX_Shoe.Where(ro => ro.Exsh_ID == fromID).FirstOrDefault();
                    var toEntity = dbContext.EX_Shoe.Where(ro => ro.Exsh_ID == toID).FirstOrDefault();
                    if (fromEntity != null && toEntity != null)
                    {
                        // The shoe observation values and their comment fields are copied onto the
                        // target. Its identity, appointment and dates stay as they were.
                        toEntity.Exsh_CExtern = fromEntity.Exsh_CExtern;
                        toEntity.Exsh_CIntern = fromEntity.Exsh_CIntern;
                        toEntity.Exsh_Empeigne = fromEntity.Exsh_Empeigne;
                        toEntity.Exsh_Externe = fromEntity.Exsh_Externe;
                        toEntity.Exsh_ExterneBas = fromEntity.Exsh_ExterneBas;
                        toEntity.Exsh_Interne = fromEntity.Exsh_Interne;
                        toEntity.Exsh_InterneBas = fromEntity.Exsh_InterneBas;
                        toEntity.Exsh_Medial = fromEntity.Exsh_Medial;
                        toEntity.Exsh_MedialBas = fromEntity.Exsh_MedialBas;
                        toEntity.Exsh_Notes = fromEntity.Exsh_Notes;
                        toEntity.Exsh_Pronation = fromEntity.Exsh_Pronation;
                        toEntity.Exsh_Supination = fromEntity.Exsh_Supination;
                        // The creator again comes from the createdBy argument rather than from the
                        // source exam.
                        toEntity.Exsh_CreatedBy = createdBy;
                        toEntity.Exsh_CExtern_Comment = fromEntity.Exsh_CExtern_Comment;
                        toEntity.Exsh_CIntern_Comment = fromEntity.Exsh_CIntern_Comment;
                        toEntity.Exsh_Empeigne_Comment = fromEntity.Exsh_Empeigne_Comment;
                        toEntity.Exsh_Externe_Comment = fromEntity.Exsh_Externe_Comment;
                        toEntity.Exsh_ExterneBas_Comment = fromEntity.Exsh_ExterneBas_Comment;
                        toEntity.Exsh_Interne_Comment = fromEntity.Exsh_Interne_Comment;
                        toEntity.Exsh_InterneBas_Comment = fromEntity.Exsh_InterneBas_Comment;
                        toEntity.Exsh_Medial_Comment = fromEntity.Exsh_Medial_Comment;
                        toEntity.Exsh_MedialBas_Comment = fromEntity.Exsh_MedialBas_Comment;
                        toEntity.Exsh_Notes = fromEntity.Exsh_Notes;
                        toEntity.Exsh_Pronation_Comment = fromEntity.Exsh_Pronation_Comment;
                        toEntity.Exsh_Supination_Comment = fromEntity.Exsh_Supination_Comment;
                        // One SaveChanges writes every copied shoe field, and true reports that
                        // both exams were found and saved.
                        dbContext.SaveChanges();
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, nameof(CloneShoeExamination), false);
                return false;
            }
        }

        public static bool ClonePodoscopicExamination(string fromID, string toID, string createdBy)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // Podoscopic exams are matched on Expo_ID, and a missing source or target
                    // makes the method return false.
                    var fromEntity = dbContext.EXPodoscopic.Where(ro => ro.Expo_ID == fromID).FirstOrDefault();
                    var toEntity = dbContext.EXPodoscopic.Where(ro => ro.Expo_ID == toID).FirstOrDefault();
                    if (fromEntity != null && toEntity != null)
                    {
                        // Copies the podoscopic measurement fields in place. Its key and
                        // appointment link are never assigned, so the target keeps its place in
                        // its own appointment.
                        toEntity.Expo_Adaptatif = fromEntity.Expo_Adaptatif;
                        toEntity.Expo_N1 = fromEntity.Expo_N1;
                        toEntity.Expo_N2 = fromEntity.Expo_N2;
                        toEntity.Expo_N3 = fromEntity.Expo_N3;
                        toEntity.Expo_N4 = fromEntity.Expo_N4;
                        toEntity.Expo_N5 = fromEntity.Expo_N5;
                        toEntity.Expo_CreatedBy = createdBy;
                        toEntity.Expo_Hallux = fromEntity.Expo_Hallux;
                        toEntity.Expo_Causatif = fromEntity.Expo_Causatif;
                        toEntity.Expo_I13 = fromEntity.Expo_I13;
                        toEntity.Expo_I14 = fromEntity.Expo_I14;
                        toEntity.Expo_I23 = fromEntity.Expo_I23;
                        toEntity.Expo_I33 = fromEntity.Expo_I33;
                        toEntity.Expo_Iposture = fromEntity.Expo_Iposture;
                        toEntity.Expo_Mixte = fromEntity.Expo_Mixte;
                        toEntity.Expo_Rda = fromEntity.Expo_Rda;
                        toEntity.Expo_Remarques = fromEntity.Expo_Remarques;
                        toEntity.Expo_Talonanterieur = fromEntity.Expo_Talonanterieur;
                        toEntity.Expo_TalonPosterieur = fromEntity.Expo_TalonPosterieur;
                        // The update time is stamped with local time, just as in the walking-exam
                        // copy.
                        toEntity.Expo_UpdatedDate = DateTime.Now;

                        // The per-field comment columns are copied separately from their values,
                        // so a new field needs both its value and its comment added here.
                        toEntity.Expo_Adaptatif_Comment = fromEntity.Expo_Adaptatif_Comment;
                        toEntity.Expo_N1_Comment = fromEntity.Expo_N1_Comment;
                        toEntity.Expo_N2_Comment = fromEntity.Expo_N2_Comment;
                        toEntity.Expo_N3_Comment = fromEntity.Expo_N3_Comment;
                        toEntity.Expo_N4_Comment = fromEntity.Expo_N4_Comment;
                        toEntity.Expo_N5_Comment = fromEntity.Expo_N5_Comment;
                        toEntity.Expo_Hallux_Comment = fromEntity.Expo_Hallux_Comment;
                        toEntity.Expo_Causatif_Comment = fromEntity.Expo_Causatif_Comment;
                        toEntity.Expo_I13_Comment = fromEntity.Expo_I13_Comment;
                        toEntity.Expo_I14_Comment = fromEntity.Expo_I14_Comment;
                        toEntity.Expo_I23_Comment = fromEntity.Expo_I23_Comment;
                        toEntity.Expo_I33_Comment = fromEntity.Expo_I33_Comment;
                        toEntity.Expo_Iposture_Comment = fromEntity.Expo_Iposture_Comment;
                        toEntity.Expo_Mixte_Comment = fromEntity.Expo_Mixte_Comment;
                        toEntity.Expo_Rda_Comment = fromEntity.Expo_Rda_Comment;
                        toEntity.Expo_Remarques = fromEntity.Expo_Remarques;
                        toEntity.Expo_Talonanterieur_Comment = fromEntity.Expo_Talonanterieur_Comment;
                        toEntity.Expo_TalonPosterieur_Comment = fromEntity.Expo_TalonPosterieur_Comment;
                        // Values and comments are saved together in one SaveChanges call.
                        dbContext.SaveChanges();
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, nameof(ClonePodoscopicExamination), false);
                return false;
            }
        }

        /// <summary>
        /// Clone the data from another examination
        /// </summary>
        /// <param name="fromID"></param>
        /// <param name="toID"></param>
        /// <returns></returns>
        public static bool ClonePedicuryExamination(string fromID, string toID, string createdBy)
        {
            try
            {
                using (Podosat7Entities dbContext = new Podosat7Entities(MyConnectionString))
                {
                    // Pedicury exams have child rows in EX_SubPedicurie that point back to the
                    // exam through Exsp_ExamID. The method copies both the main row and those
                    // children.
                    var fromEntity = dbContext.EX_Pedicurie.Where(ro => ro.Exsp_ID == fromID).FirstOrDefault();
                    var toEntity = dbContext.EX_Pedicurie.Where(ro => ro.Exsp_ID == toID).FirstOrDefault();
                    if (fromEntity != null && toEntity != null)
                    {
                        // Only these main-row fields and comment columns are copied. The target's
                        // ID and appointment are left untouched.
                        toEntity.Exsp_Notes = fromEntity.Exsp_Notes;
                        toEntity.Exsp_Cor = fromEntity.Exsp_Cor;
                        toEntity.Exsp_color = fromEntity.Exsp_color;
                        toEntity.Exsp_Botriomycome = fromEntity.Exsp_Botriomycome;
                        toEntity.Exsp_CreatedBy = createdBy;
                        toEntity.Botriomycome_Comment = fromEntity.Botriomycome_Comment;
                        toEntity.Core_Comment = fromEntity.Core_Comment;
                        toEntity.Durillon_Comment = fromEntity.Durillon_Comment;
                        toEntity.Inflamation_Comment = fromEntity.Inflamation_Comment;
                        toEntity.Keratose_Comment = fromEntity.Keratose_Comment;
                        toEntity.Mycose_Comment = fromEntity.Mycose_Comment;
                        toEntity.OeilPerdrix_Comment = fromEntity.OeilPerdrix_Comment;
                        toEntity.OngleIncarne_Comment = fromEntity.OngleIncarne_Comment;

                        // Both child sets are read before anything is deleted. This matters when
                        // fromID equals toID, because the source rows are then already in memory
                        // when they are removed.
                        var fromSubEntity = dbContext.EX_SubPedicurie.Where(ro => ro.Exsp_ExamID == fromID).ToList();
                        var toSubEntity = dbContext.EX_SubPedicurie.Where(ro => ro.Exsp_ExamID == toID).ToList();

                        // The target's existing child rows are deleted and committed straight
                        // away, by a separate SaveChanges from the inserts below. For example,
                        // with a source of 3 children and a target of 5, the 5 are deleted here
                        // and 3 copies are added afterwards, leaving the target with 3.
                        dbContext.EX_SubPedicurie.RemoveRange(toSubEntity);
                        dbContext.SaveChanges();

                        foreach (var item in fromSubEntity)
                        {
                            // Each copy gets a new GUID string as its key, so it never clashes
                            // with the source row it was made from. It keeps the source's image
                            // name, X/Y position, index and size.
                            EX_SubPedicurie exPed = new EX_SubPedicurie()
                            {
                                Exsp_ExamID = toEntity.Exsp_ID,
                                Exsp_ID = Guid.NewGuid().ToString(),
                                Exsp_ImageName = item.Exsp_ImageName,
                                Exsp_XValue = item.Exsp_XValue,
                                Exsp_YValue = item.Exsp_YValue,
                                Exsp_Index = item.Exsp_Index,
                                Exsp_Size = item.Exsp_Size
                            };
                            // Adding the copy to the target's navigation collection makes the
                            // context insert it when SaveChanges runs, along with the exam key
                            // already set above.
                            toEntity.EX_SubPedicurie.Add(exPed);
                        }
                        // This second SaveChanges writes the main-row changes and the new child
                        // rows. If it fails after the deletion above was committed, the target is
                        // left with no children and the method returns false.
                        dbContext.SaveChanges();
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, nameof(ClonePedicuryExamination), false);
                return false;
            }
        }

    }
}
