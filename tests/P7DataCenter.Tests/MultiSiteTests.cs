/*
 * Checks the multi-site export and import. Seed rebuilds the database from the schema script and
 * fills each scalar field of every record with distinct values through Put, so a copy that drops
 * or swaps any field fails the reflective comparison in Same. The export test checks, for each
 * export, filtering by patient ID, the "AllPatients" marker and null input. The import test
 * exports everything, recreates the database, and imports each record twice, the second time with
 * altered strings. It then expects a new export to equal the first, except for fields the import
 * takes from the receiving practitioner or leaves out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using P7DataCenter.MultiSiteExport;
using SqlServerStandIn;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;
using T = P7DataCenter.TelderexDataProvider;

namespace P7DataCenter.Tests
{
    public class MultiSiteTests : IClassFixture<Database>
    {
        /// <summary>
        /// Counter behind every generated value. It is static and never reset, so values keep
        /// growing across entities and across tests.
        /// </summary>
        static int n;
        /// <summary>
        /// Property types Put fills; properties of other types, such as collections, are left
        /// untouched.
        /// </summary>
        static readonly Type[] Scalar = { typeof(string), typeof(DateTime), typeof(decimal), typeof(bool), typeof(int), typeof(short), typeof(byte) };

        /// <summary>
        /// Recreates podosat7.db in the working directory from the SQL script beside the test
        /// binaries, so every earlier row is gone.
        /// </summary>
        static void Fresh() => StandInDatabase.Create(Path.GetFullPath("podosat7.db"), Path.Combine(AppContext.BaseDirectory, "Podosat7Entities.sql"));

        // Saves the entity after giving each scalar property still unset a value of its own.
        static E Put<E>(E e, Action<E> then = null) where E : class
        {
            foreach (var p in typeof(E).GetProperties())
            {
                // A nullable property is filled with a value of its underlying type.
                var t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                // A property counts as unset when it equals the default of its declared type: null
                // for strings and nullable types, zero or false for other value types. Values
                // already set, such as IDs and links, are kept.
                if (!Scalar.Contains(t) || !Equals(p.GetValue(e), t == p.PropertyType && t.IsValueType ? Activator.CreateInstance(t) : null)) continue;
                n++;
                // Example with n = 7: a string becomes "v7", a DateTime the base time plus 7
                // hours, a decimal 7.25, and an int, short or byte 7 % 200 = 7. The modulo keeps
                // values within byte range; bools are always true.
                p.SetValue(e, t == typeof(string) ? "v" + n : t == typeof(DateTime) ? new DateTime(2024, 1, 1, 8, 0, 0).AddHours(n)
                    : t == typeof(bool) ? true : Convert.ChangeType(t == typeof(decimal) ? n + 0.25m : n % 200, t));
            }
            // Runs after the fill, so it can override a generated value, as the appointments'
            // deleted flag shows.
            then?.Invoke(e);
            return Database.Add(e);
        }

        // Every property of the copy equals the source's property of that name (lists item by item).
        static void Same(object source, object copy, params string[] skip)
        {
            foreach (var p in copy.GetType().GetProperties().Where(p => !skip.Contains(p.Name)))
            {
                // The property is looked up by name on the source, so an entity can be compared
                // with an export model of another type as long as each compared name exists on
                // both.
                object a = source.GetType().GetProperty(p.Name).GetValue(source), b = p.GetValue(copy);
                // Lists are compared by count, then item by item through the same method, with
                // nothing skipped.
                if (b is IList l) { Assert.Equal(((IList)a).Count, l.Count); for (int i = 0; i < l.Count; i++) Same(((IList)a)[i], l[i]); }
                else Assert.True(Equals(a, b), $"{copy.GetType().Name}.{p.Name}: {a} != {b}");
            }
        }

        // A fresh database. p1 has a live appointment a1 and a deleted one a2, p2 has a3; each appointment
        // has one record of every exam kind, each patient one record of every patient kind. Returns p1's
        // records (those on a1) by type.
        static Dictionary<Type, object> Seed()
        {
            Fresh();
            var mine = new Dictionary<Type, object>();
            foreach (var (pat, a) in new[] { ("p1", "a1"), ("p1", "a2"), ("p2", "a3") })
            {
                var list = new object[] {
                    Put(new Appointment { Appo_ID = a, Appo_PatientID = pat }, x => x.Appo_Deleted = a == "a2" ? true : null),
                    Put(new ProtocoledExaminationResults { Prer_ID = "pr" + a, Prer_AppointmentID = a }),
                    Put(new EX_Body { Exbo_ID = "bo" + a, Exbo_AppointmentID = a }),
                    Put(new EX_Marche { Exma_ID = "ma" + a, Exma_AppointmentID = a }),
                    Put(new EX_Pedicurie { Exsp_ID = "pe" + a, Exsp_AppointmentID = a }),
                    Put(new EX_SubPedicurie { Exsp_ID = "sp" + a, Exsp_ExamID = "pe" + a }),
                    Put(new EX_PlumbLine { Expl_ID = "pl" + a, Expl_AppointmentID = a }),
                    Put(new EX_Shoe { Exsh_ID = "sh" + a, Exsh_AppointmentID = a }),
                    Put(new EXPodoscopic { Expo_ID = "po" + a, Expo_AppointmentID = a }),
                    Put(new Interrogatory { Inter_ID = "in" + a, Inter_AppointmentID = a }) };
                // Only a1's records are returned; those of a2 and a3 exist so that filtering and
                // total counts can be checked.
                if (a == "a1") foreach (var e in list) mine[e.GetType()] = e;
            }
            foreach (var pat in new[] { "p1", "p2" })
            {
                var list = new object[] {
                    Put(new Patient { Pati_ID = pat }),
                    Put(new Patient_Pathology { Papa_ID = "pp" + pat, Papa_PatientID = pat }),
                    Put(new PatientEvents { Event_ID = "ev" + pat, Event_PatientID = pat }),
                    Put(new Reminder { Remi_ID = "re" + pat, Remi_PatientID = pat }),
                    Put(new WorkshopAcquisitions { Acq_ID = "aq" + pat, Acq_PatientID = pat }),
                    Put(new WorkshopProject { Proj_ID = "pj" + pat, Proj_PatientID = pat }),
                    Put(new WorkshopProject_Piece { Prpi_ID = "pi" + pat, Prpi_ProjectID = "pj" + pat }),
                    Put(new WorkshopProject_ThermoPieces { Thpi_ID = "th" + pat, Thpi_ProjectID = "pj" + pat }) };
                if (pat == "p1") foreach (var e in list) mine[e.GetType()] = e;
            }
            // Reference tables get one generated row each, with no patient link.
            foreach (var e in new object[] { Put(new CustomCaption()), Put(new AppointmentType()), Put(new Ex_ShoeBrands()), Put(new Ex_ShoeModels()),
                Put(new InterrogatoryHeader()), Put(new InterrogatoryChild()), Put(new Pathology()) })
                mine[e.GetType()] = e;
            return mine;
        }

        static List<string> Ids(params string[] ids) => ids.ToList();

        // The "p1" export is p1's record, field by field; "AllPatients" anywhere gives every row; a null list gives null.
        static void Check<M>(Func<List<string>, List<M>> export, object mine, int all, string id = "p1", params string[] skip)
        {
            Same(mine, Assert.Single(export(Ids(id))), skip);
            // An ID list holding "AllPatients" next to an unknown ID still returns every row. all
            // is 2 for patient tables and 3 for exam tables, one per appointment including the
            // deleted one.
            Assert.Equal(all, export(Ids("x", "AllPatients")).Count);
            Assert.Null(export(null));
        }

        [Fact]
        public void ExportsCopyEveryFieldOfTheChosenPatientsRecords()
        {
            var mine = Seed();
            object M<E>() => mine[typeof(E)];
            Check(P.GetPatientsToExport, M<Patient>(), 2);
            Check(P.GetProtocoledExaminationsToExport, M<ProtocoledExaminationResults>(), 3);
            Check(P.GetBodyExamToExport, M<EX_Body>(), 3);
            Check(P.GetMarcheExamToExport, M<EX_Marche>(), 3);
            Check(P.GetPedicurieExamToExport, M<EX_Pedicurie>(), 3);
            // This export is keyed by the pedicure exam ID, and the test expects it to return no
            // rows for the "AllPatients" list.
            Check(P.GetSubPedicurieExamToExport, M<EX_SubPedicurie>(), 0, "pea1");
            Check(P.GetPlumblineExamToExport, M<EX_PlumbLine>(), 3);
            Check(P.GetShoeExamToExport, M<EX_Shoe>(), 3);
            Check(P.GetPodoscopiqueExamToExport, M<EXPodoscopic>(), 3);
            Check(P.GetInterrogatoriesToExport, M<Interrogatory>(), 3);
            Check(P.GetPathientPathologiesToExport, M<Patient_Pathology>(), 2);
            Check(P.GetPatientEventsToExport, M<PatientEvents>(), 2);
            Check(P.GetPatientRemindersToExport, M<Reminder>(), 2);
            Check(P.GetAcquisitionsToExport, M<WorkshopAcquisitions>(), 2);
            // The piece lists are left out of the project comparison and checked below against the
            // seeded piece rows.
            Check(P.GetProjectsToExport, M<WorkshopProject>(), 2, "p1", "ProjectPieces", "ProjectThermoPieces");
            var project = P.GetProjectsToExport(Ids("p1"))[0];
            Same(M<WorkshopProject_Piece>(), Assert.Single(project.ProjectPieces));
            Same(M<WorkshopProject_ThermoPieces>(), Assert.Single(project.ProjectThermoPieces));

            // Appointments are not filtered on Appo_Deleted: p1 has a1 and a2.
            var appointments = P.GetAppointmentsToExport(Ids("p1"));
            // The IDs are sorted before comparing, since the export's order is not part of the
            // check.
            Assert.Equal(new[] { "a1", "a2" }, appointments.Select(x => x.Appo_ID).OrderBy(x => x));
            Same(M<Appointment>(), appointments.Single(x => x.Appo_ID == "a1"));
            // Every appointment is exported with "AllPatients", including a2, which is flagged
            // deleted.
            Assert.Equal(3, P.GetAppointmentsToExport(Ids("AllPatients")).Count);

            Same(M<CustomCaption>(), Assert.Single(P.GetCustomCaptionsToExport()));
            Same(M<AppointmentType>(), Assert.Single(P.GetAppointmentTypesToExport()));
            Same(M<Ex_ShoeBrands>(), Assert.Single(P.GetShoeBrandsToExport()));
            Same(M<Ex_ShoeModels>(), Assert.Single(P.GetShoeModelsToExport()));
            Same(M<InterrogatoryHeader>(), Assert.Single(P.GetInterrogatoryHeadersToExport()));
            Same(M<InterrogatoryChild>(), Assert.Single(P.GetInterrogatoryChildrenToExport()));
            Same(M<Pathology>(), Assert.Single(P.GetPathologiesToExport()));
        }

        /// <summary>
        /// Sends each exported model to its import method; "pr" is the receiving practitioner where
        /// one is taken. Any other type throws, failing the test.
        /// </summary>
        static bool Import(object o) => o switch
        {
            MSEPatient x => P.ImportPatientMultiSite(x, "pr"),
            MSECustomCaption x => P.ImportCustomCaptionMultiSite(x),
            MSEAppointment x => P.ImportAppointmentMultiSite(x, "pr"),
            MSEAppointmentType x => P.ImportAppointmentTypeMultiSite(x),
            MSEProtocoledExaminationResults x => P.ImportProtocoledExaminationMultiSite(x, "pr"),
            MSEPatientPathologie x => T.ImportPatientPathologiesMultiSite(x),
            MSEPatientEvents x => T.ImportPatientEventsMultiSite(x, "pr"),
            MSEReminders x => T.ImportPatientReminderMultiSite(x, "pr"),
            MSEAcquisitions x => T.ImportAcquisitionsMultiSite(x),
            _ => throw new ArgumentException()
        };

        [Fact]
        public void ImportedRecordsMatchTheExportedOnesOnceAndLocalOnesStay()
        {
            Seed();
            var all = Ids("AllPatients");
            // Imports run list by list in this order, and the checks at the end pick lists by
            // index: 0 patients, 2 appointments, 4 protocoled exams, 6 events, 7 reminders.
            Func<IList>[] exports = { () => P.GetPatientsToExport(all), () => P.GetCustomCaptionsToExport(), () => P.GetAppointmentsToExport(all),
                () => P.GetAppointmentTypesToExport(), () => P.GetProtocoledExaminationsToExport(all), () => P.GetPathientPathologiesToExport(all),
                () => P.GetPatientEventsToExport(all), () => P.GetPatientRemindersToExport(all), () => P.GetAcquisitionsToExport(all) };
            // ToArray runs every export now, before Fresh wipes the database.
            var before = exports.Select(e => e()).ToArray();

            Fresh();
            // The receiving practitioner; its agency and headquarter IDs are expected on the
            // imported patients.
            Database.Add(new Practitioner { Prac_ID = "pr", Prac_AgencyID = "ag", Prac_HeadQuarterID = "hq" });
            // A practitioner ID not in the database makes the patient import return false.
            Assert.False(P.ImportPatientMultiSite((MSEPatient)before[0][0], "nobody"));
            foreach (IList list in before) foreach (var o in list) Assert.True(Import(o));
            // Imported again with other values under the same IDs: each local record stays as it is.
            foreach (IList list in exports.Select(e => e())) foreach (var o in list)
            {
                // Each string field whose name does not end in "ID" is overwritten. The import
                // must still return true, while the final comparison against the first export
                // shows nothing changed.
                foreach (var p in o.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && !p.Name.EndsWith("ID"))) p.SetValue(o, "changed");
                Assert.True(Import(o));
            }

            // Taken from the receiving practitioner, or not copied, by the import's code:
            string[] own = { "Pati_AgencyID", "Pati_HeadQuarterID", "Pati_CreatedBy", "Pati_PracticionerID", "Appo_AgencyID", "Appo_CreatedBy",
                "Appo_PracticionnerID", "Prer_CreatedBy", "Event_CreatedBy", "Remi_CreatedBy" };
            string[] notCopied = { "Pati_Deleted", "Pati_FreeStepID", "Pati_Podosat6ID", "Pati_Synchronised", "Pati_UpdatedBy", "Pati_UpdatedDate",
                "Pati_ValidatedBy", "Pati_ValidationDate", "Appo_ActeDetailCreatedBy", "Appo_ActeDetailCreatedDate", "Appo_ActeDetailUpdatedBy",
                "Appo_ActeDetailUpdatedDate", "Appo_ActeDetailValidatedBy", "Appo_ActeDetailValidatedDate", "Appo_ProdocoledExamCreatedDate",
                "Appo_ProtocoledExamICreatedBy", "Appo_ProtocoledExamUpdatedBy", "Appo_ProtocoledExamUpdatedDate", "Appo_ProtocoledExamValidatedDate",
                "Appo_ProtocoloedExamValidatedBy", "Prer_UpdatedBy", "Prer_UpdatedDate", "Event_UpdatedBy", "Event_UpdatedDate", "Remi_UpdatedBy", "Remi_UpdatedDate" };
            // Counts must match the first export, so the second import added no duplicate rows.
            var after = exports.Select(e => e()).ToArray();
            for (int i = 0; i < before.Length; i++)
            {
                Assert.Equal(before[i].Count, after[i].Count);
                for (int j = 0; j < after[i].Count; j++) Same(before[i][j], after[i][j], own.Concat(notCopied).ToArray());
            }
            // Fields taken from the receiving practitioner hold its agency, headquarter and
            // practitioner IDs on every imported row.
            Assert.All(after[0].Cast<MSEPatient>(), x => Assert.Equal("ag hq pr pr", $"{x.Pati_AgencyID} {x.Pati_HeadQuarterID} {x.Pati_CreatedBy} {x.Pati_PracticionerID}"));
            Assert.All(after[2].Cast<MSEAppointment>(), x => Assert.Equal("ag pr pr", $"{x.Appo_AgencyID} {x.Appo_CreatedBy} {x.Appo_PracticionnerID}"));
            Assert.All(after[4].Cast<MSEProtocoledExaminationResults>(), x => Assert.Equal("pr", x.Prer_CreatedBy));
            Assert.All(after[6].Cast<MSEPatientEvents>(), x => Assert.Equal("pr", x.Event_CreatedBy));
            Assert.All(after[7].Cast<MSEReminders>(), x => Assert.Equal("pr", x.Remi_CreatedBy));
        }
    }
}
