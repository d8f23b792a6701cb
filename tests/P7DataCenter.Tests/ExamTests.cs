/*
 * Runs PodosatDataProvider's exam methods, aliased as P, over every exam kind. The tests cover
 * insert, read and update; finding an appointment's latest exam; writing a remark to the right
 * column; numbering and moving pedicury lines; cloning values into another appointment's exam; and
 * building a patient's history of one exam type. Exams refer to appointments only through the
 * appointment ID they hold, so most tests add exams without any appointment rows. All tests share
 * one database, so each uses its own exam and appointment IDs.
 */
using System;
using System.Linq;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;
using ExamType = P7DataCenter.TelderexDataProvider.ExamType;

namespace P7DataCenter.Tests
{
    public class ExamTests : IClassFixture<Database>
    {
        /// <summary>
        /// A fixed creation time lets stored dates be compared exactly.
        /// </summary>
        static readonly DateTime T = new DateTime(2024, 3, 1, 10, 0, 0);

        [Fact]
        public void EachKindOfExamIsInsertedReadAndUpdated()
        {
            // Each block inserts one kind, reads it back, changes one field, updates it and reads
            // again, so the second read shows the update reached the database.
            P.InsertBodyExamen(new EX_Body { Exbo_ID = "b1", Exbo_AppointmentID = "a1", Exbo_CreatedDate = T, Exbo_Headincline = "L" });
            var body = P.GetBodyExamByID("b1");
            Assert.Equal(("a1", T, "L"), (body.Exbo_AppointmentID, body.Exbo_CreatedDate, body.Exbo_Headincline));
            body.Exbo_Headincline = "R";
            P.UpdateBodyExamen(body);
            Assert.Equal("R", P.GetBodyExamByID("b1").Exbo_Headincline);

            P.InsertPedicurieExamen(new EX_Pedicurie { Exsp_ID = "p1", Exsp_AppointmentID = "a1", Exsp_CreatedDate = T, Exsp_Cor = "yes" });
            var pedi = P.GetPedicurieExamByID("p1");
            Assert.Equal(("a1", "yes"), (pedi.Exsp_AppointmentID, pedi.Exsp_Cor));
            pedi.Exsp_Cor = "no";
            // The pedicury update takes a user ID and also stamps UpdatedDate, which is checked
            // below.
            P.UpdatePedicurieExamen(pedi, "u1");
            pedi = P.GetPedicurieExamByID("p1");
            Assert.Equal("no", pedi.Exsp_Cor);
            Assert.NotNull(pedi.UpdatedDate);

            P.InsertShoeExamen(new EX_Shoe { Exsh_ID = "s1", Exsh_AppointmentID = "a1", Exsh_CreatedDate = T, Brand = "Acme", Exsh_Medial = "worn" });
            var shoe = P.GetShoeExamByID("s1");
            Assert.Equal(("Acme", "worn"), (shoe.Brand, shoe.Exsh_Medial));
            shoe.Exsh_Medial = "new";
            P.UpdateShoeExamen(shoe);
            Assert.Equal("new", P.GetShoeExamByID("s1").Exsh_Medial);

            P.InsertPodoscopyExamen(new EXPodoscopic { Expo_ID = "o1", Expo_AppointmentID = "a1", Expo_CreatedDate = T, Expo_N1 = "flat" });
            var podo = P.GetPodoscopyExamByID("o1");
            Assert.Equal("flat", podo.Expo_N1);
            podo.Expo_N1 = "hollow";
            P.UpdatePodoscopyExamen(podo);
            Assert.Equal("hollow", P.GetPodoscopyExamByID("o1").Expo_N1);

            P.InsertPlumbLineExamen(new EX_PlumbLine { Expl_ID = "l1", Expl_AppointmentID = "a1", Expl_CreatedDate = T, Expl_Bassin = "tilt" });
            var plumb = P.GetPlumbLineExamByID("l1");
            Assert.Equal("tilt", plumb.Expl_Bassin);
            plumb.Expl_Bassin = "level";
            P.UpdatePlumbLineExamen(plumb);
            Assert.Equal("level", P.GetPlumbLineExamByID("l1").Expl_Bassin);

            P.InsertMarcheExamen(new EX_Marche { Exma_ID = "w1", Exma_AppointmentID = "a1", CreatedDate = T, Boiterie = "left" });
            var walk = P.GetMarcheExamByID("w1");
            Assert.Equal(("a1", "left"), (walk.Exma_AppointmentID, walk.Boiterie));
            walk.Boiterie = "none";
            P.UpdateMarcheExamen(walk);
            Assert.Equal("none", P.GetMarcheExamByID("w1").Boiterie);

            // The inserted entity is returned, so it can be passed straight to the update.
            var global = P.InsertGlobalExamen(new ExamGlobal { Exgl_ID = "g1" });
            P.UpdateGlobalExamen(global);
            Assert.Equal("g1", P.GetGlobalExamByID("g1").Exgl_ID);
        }

        [Fact]
        public void LatestExamIdIsTheNewestOfTheAppointment()
        {
            // The newest is saved second: neither the saving order nor the IDs' order picks it.
            foreach (var (id, date) in new[] { ("1", T.AddDays(-1)), ("2", T), ("3", T.AddDays(-2)) })
            {
                // Exams of each kind are added for the IDs 1, 2 and 3, created at T minus one day,
                // at T, and at T minus two days.
                Database.Add(new EX_Body { Exbo_ID = "bn" + id, Exbo_AppointmentID = "a2", Exbo_CreatedDate = date });
                Database.Add(new EX_PlumbLine { Expl_ID = "ln" + id, Expl_AppointmentID = "a2", Expl_CreatedDate = date });
                Database.Add(new EXPodoscopic { Expo_ID = "on" + id, Expo_AppointmentID = "a2", Expo_CreatedDate = date });
                Database.Add(new EX_Marche { Exma_ID = "wn" + id, Exma_AppointmentID = "a2", CreatedDate = date });
                Database.Add(new EX_Pedicurie { Exsp_ID = "pn" + id, Exsp_AppointmentID = "a2", Exsp_CreatedDate = date });
                Database.Add(new EX_Shoe { Exsh_ID = "sn" + id, Exsh_AppointmentID = "a2", Exsh_CreatedDate = date });
            }
            // Each kind has its own latest-exam method, and the back lookup reads the body exams.
            Assert.Equal(new[] { "bn2", "ln2", "on2", "wn2", "pn2", "sn2" }, new[] {
                P.GetLatestBackExamID("a2"), P.GetLatestPlumblineExamID("a2"), P.GetLatestPodoscopicExamID("a2"),
                P.GetLatestWalkingExamID("a2"), P.GetLatestPedicuryExamID("a2"), P.GetLatestShoeExamID("a2") });
            // Kind names map onto exams. "frontal-exam", "back-exam" and "face-exam" all give the
            // body exam, while "podocsopic-exam" and "podoscopy-exam" give the same podoscopic
            // exam. An unknown name such as "other" gives an empty string.
            Assert.Equal(new[] { "wn2", "sn2", "bn2", "bn2", "ln2", "on2", "pn2", "", "bn2", "on2", "pn2" },
                new[] { "walking-exam", "shoe-exam", "frontal-exam", "back-exam", "plumbline-exam", "podocsopic-exam", "pedi-pedi", "other", "face-exam", "podoscopy-exam", "pedicury-exam" }
                .Select(kind => P.GetLastExamIDOfappointmentbyExamType(kind, "a2")));
            // When an appointment has no exam, both lookups return an empty string rather than
            // null.
            Assert.Equal("", P.GetLatestShoeExamID("none"));
            Assert.Equal("", P.GetLastExamIDOfappointmentbyExamType("shoe-exam", "none"));
        }

        [Fact]
        public void ExamRemarkGoesToTheRemarkColumnOfItsKind()
        {
            // These exams have no appointment, because the remark is written by exam ID alone.
            Database.Add(new EX_Body { Exbo_ID = "b3", Exbo_CreatedDate = T });
            Database.Add(new EX_PlumbLine { Expl_ID = "l3", Expl_CreatedDate = T });
            Database.Add(new EXPodoscopic { Expo_ID = "o3", Expo_CreatedDate = T });
            Database.Add(new EX_Marche { Exma_ID = "w3", CreatedDate = T });
            Database.Add(new EX_Pedicurie { Exsp_ID = "p3", Exsp_CreatedDate = T });
            Database.Add(new EX_Shoe { Exsh_ID = "s3", Exsh_CreatedDate = T });
            // Each remark's text is its own kind name, so the read-back shows which kind wrote
            // which column. "face-exam" and "back-exam" both target body exam b3, writing its
            // front and back remarks.
            foreach (var (kind, id) in new[] { ("face-exam", "b3"), ("back-exam", "b3"), ("plumbline-exam", "l3"), ("podoscopy-exam", "o3"), ("walking-exam", "w3"), ("pedicury-exam", "p3"), ("shoe-exam", "s3") })
                P.SetExamRemark(kind, id, kind);

            var body = P.GetBodyExamByID("b3");
            // Pedicury and shoe remarks land in their Notes columns, and walking remarks in
            // Remarques.
            Assert.Equal(new[] { "face-exam", "back-exam", "plumbline-exam", "podoscopy-exam", "walking-exam", "pedicury-exam", "shoe-exam" }, new[] {
                body.Exbo_Remarques_Front, body.Exbo_Remarques_Back, P.GetPlumbLineExamByID("l3").Expl_Remarques, P.GetPodoscopyExamByID("o3").Expo_Remarques,
                P.GetMarcheExamByID("w3").Remarques, P.GetPedicurieExamByID("p3").Exsp_Notes, P.GetShoeExamByID("s3").Exsh_Notes });
        }

        [Fact]
        public void PedicuryLinesAreNumberedPerImageMovedAndRenumberedOnDelete()
        {
            Database.Add(new EX_Pedicurie { Exsp_ID = "p4", Exsp_CreatedDate = T });
            // Indexes count per image in insertion order: the left lines m1, m2 and m4 get 1, 2
            // and 3, and the right line m3 gets 1.
            foreach (var (id, image) in new[] { ("m1", "left"), ("m2", "left"), ("m3", "right"), ("m4", "left") })
                P.InsertSubPedicurieExamen(new EX_SubPedicurie { Exsp_ID = id, Exsp_ExamID = "p4", Exsp_ImageName = image }, "u4");
            Assert.Equal(new[] { ("m1", 1), ("m2", 2), ("m3", 1), ("m4", 3) },
                P.GetSubPedicurieExamByID("p4").OrderBy(l => l.Exsp_ID).Select(l => (l.Exsp_ID, l.Exsp_Index.Value)));
            // Adding a line records its user as the exam's UpdatedBy.
            Assert.Equal("u4", P.GetPedicurieExamByID("p4").UpdatedBy);

            // Without the size argument only X and Y are set, while m3 also gets size 7.
            P.UpdateSubPedicurieExamen("m1", 10, 20);
            P.UpdateSubPedicurieExamen("m3", 30, 40, 7);
            var m1 = P.GetSubPedicurieLineByID("m1");
            var m3 = P.GetSubPedicurieLineByID("m3");
            Assert.Equal((10, 20, 30, 40, (byte)7), (m1.Exsp_XValue.Value, m1.Exsp_YValue.Value, m3.Exsp_XValue.Value, m3.Exsp_YValue.Value, m3.Exsp_Size.Value));

            P.DeleteSubPedicurieExamen("m2");
            Assert.Equal(new[] { ("m1", 1), ("m3", 1), ("m4", 2) },
                P.GetSubPedicurieExamByID("p4").OrderBy(l => l.Exsp_ID).Select(l => (l.Exsp_ID, l.Exsp_Index.Value)));
        }

        [Fact]
        public void ClonedExamCarriesItsValuesToTheNewAppointment()
        {
            // Each source exam, with an ID ending in f, sits on appointment "old" and holds values
            // to copy. Each target, ending in t, sits on "new" and starts empty.
            Database.Add(new EX_Marche { Exma_ID = "wf", Exma_AppointmentID = "old", CreatedDate = T, Boiterie = "left", Boiterie_Comment = "slight", Remarques = "r", CreatedBy = "u0" });
            Database.Add(new EX_Marche { Exma_ID = "wt", Exma_AppointmentID = "new", CreatedDate = T.AddDays(30) });
            Database.Add(new EX_Shoe { Exsh_ID = "sf", Exsh_AppointmentID = "old", Exsh_CreatedDate = T, Exsh_Medial = "worn", Exsh_Notes = "n" });
            Database.Add(new EX_Shoe { Exsh_ID = "st", Exsh_AppointmentID = "new", Exsh_CreatedDate = T });
            Database.Add(new EXPodoscopic { Expo_ID = "of", Expo_AppointmentID = "old", Expo_CreatedDate = T, Expo_N2 = "flat", Expo_I13_Comment = "c" });
            Database.Add(new EXPodoscopic { Expo_ID = "ot", Expo_AppointmentID = "new", Expo_CreatedDate = T });
            Database.Add(new EX_Pedicurie { Exsp_ID = "pf", Exsp_AppointmentID = "old", Exsp_CreatedDate = T, Exsp_Cor = "yes", Mycose_Comment = "m" });
            Database.Add(new EX_Pedicurie { Exsp_ID = "pt", Exsp_AppointmentID = "new", Exsp_CreatedDate = T });
            Database.Add(new EX_SubPedicurie { Exsp_ID = "f1", Exsp_ExamID = "pf", Exsp_ImageName = "left", Exsp_XValue = 5, Exsp_Index = 1 });
            // The target already has its own right-hand line t1, which the clone must replace.
            Database.Add(new EX_SubPedicurie { Exsp_ID = "t1", Exsp_ExamID = "pt", Exsp_ImageName = "right", Exsp_Index = 1 });

            Assert.True(P.CloneWalkingExamination("wf", "wt", "u9"));
            Assert.True(P.CloneShoeExamination("sf", "st", "u9"));
            Assert.True(P.ClonePodoscopicExamination("of", "ot", "u9"));
            Assert.True(P.ClonePedicuryExamination("pf", "pt", "u9"));
            // A target ID with no exam behind it makes the clone return false.
            Assert.False(P.CloneShoeExamination("sf", "missing", "u9"));

            var walk = P.GetMarcheExamByID("wt");
            // The target keeps its own appointment and creation date (T plus 30 days), takes the
            // copied values, and gets the cloning user as CreatedBy.
            Assert.Equal(("new", T.AddDays(30), "left", "slight", "r", "u9"), (walk.Exma_AppointmentID, walk.CreatedDate, walk.Boiterie, walk.Boiterie_Comment, walk.Remarques, walk.CreatedBy));
            var shoe = P.GetShoeExamByID("st");
            Assert.Equal(("new", "worn", "n", "u9"), (shoe.Exsh_AppointmentID, shoe.Exsh_Medial, shoe.Exsh_Notes, shoe.Exsh_CreatedBy));
            var podo = P.GetPodoscopyExamByID("ot");
            Assert.Equal(("new", "flat", "c", "u9"), (podo.Expo_AppointmentID, podo.Expo_N2, podo.Expo_I13_Comment, podo.Expo_CreatedBy));
            var pedi = P.GetPedicurieExamByID("pt");
            Assert.Equal(("new", "yes", "m", "u9"), (pedi.Exsp_AppointmentID, pedi.Exsp_Cor, pedi.Mycose_Comment, pedi.Exsp_CreatedBy));
            // The pedicury clone leaves the target with a single line copied from f1 under a new
            // ID, while f1 stays with the source exam.
            var line = Assert.Single(P.GetSubPedicurieExamByID("pt"));
            Assert.Equal(("left", 5, 1), (line.Exsp_ImageName, line.Exsp_XValue.Value, line.Exsp_Index.Value));
            Assert.NotEqual("f1", line.Exsp_ID);
            Assert.Single(P.GetSubPedicurieExamByID("pf"));
        }

        [Fact]
        public void HistoryListsThePatientsOtherExamsOfTheAskedType()
        {
            // A null month gives an appointment with no start date.
            void Appo(string id, string patient, int? month, bool? deleted = null) =>
                Database.Add(new Appointment { Appo_ID = id, Appo_PatientID = patient, Appo_StartDate = month == null ? (DateTime?)null : new DateTime(2024, month.Value, 10), Appo_Deleted = deleted });
            void Walk(string id, string appo, int day) =>
                Database.Add(new EX_Marche { Exma_ID = id, Exma_AppointmentID = appo, CreatedDate = new DateTime(2024, 1, day), Remarques = "r" + id, Ex_Title = "t" + id });
            // h1 to h3 fall on 10 January, February and March. hdel is deleted, hnodate has no
            // date, and x1 belongs to another patient.
            Appo("h1", "pat", 1); Appo("h2", "pat", 2); Appo("h3", "pat", 3); Appo("hdel", "pat", 4, true); Appo("hnodate", "pat", null); Appo("x1", "other", 5);
            // cur stands for the exam being viewed and is left out of its own history; edel,
            // enodate and ex sit on appointments the history skips.
            Walk("e1", "h1", 1); Walk("e2", "h1", 2); Walk("e3", "h2", 3); Walk("cur", "h3", 4); Walk("edel", "hdel", 5); Walk("enodate", "hnodate", 6); Walk("ex", "x1", 7);
            Database.Add(new EX_Shoe { Exsh_ID = "shoe", Exsh_AppointmentID = "h2", Exsh_CreatedDate = T });
            Database.Add(new EX_Body { Exbo_ID = "body", Exbo_AppointmentID = "h1", Exbo_CreatedDate = T, Exbo_Remarques_Front = "front", Exbo_Remarques_Back = "back", Ex_BackTitle = "bt" });

            var history = P.GetExaminationHistory("pat", ExamType.Walking, "cur");
            // Appointments come newest first. h3 is still listed even though its only walking exam
            // is the excluded cur, so its exam list is empty.
            Assert.Equal(new[] { "h3", "h2", "h1" }, history.Select(h => h.AppointmentID));
            // An entry's date is the appointment's start, 10 February for h2, not the creation
            // date of its exams.
            Assert.Equal(new DateTime(2024, 2, 10), history[1].Date);
            // Within h1, e2 from 2 January comes before e1 from 1 January. Each exam's comment is
            // its Remarques and its title is its Ex_Title.
            Assert.Equal(new[] { ("e3", "re3", "te3"), ("e2", "re2", "te2"), ("e1", "re1", "te1") },
                history.SelectMany(h => h.ExaminationList).Select(e => (e.ExamID, e.Comment, e.Title)));
            // For the Back type, the body exam's back remark, back title and creation date are
            // used, and the shoe exam on h2 is not included.
            var back = P.GetExaminationHistory("pat", ExamType.Back, "cur").SelectMany(h => h.ExaminationList).Single();
            Assert.Equal(("body", "back", "bt", T), (back.ExamID, back.Comment, back.Title, back.ExamDate));
        }
    }
}
