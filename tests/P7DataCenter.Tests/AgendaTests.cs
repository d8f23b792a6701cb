/*
 * Tests the agenda part of PodosatDataProvider: filtered appointment lists, saving and updating
 * with a booking-conflict check, validation stamps, deletion and free-slot search. The constructor
 * seeds practitioners, patients, types, captions and acts once into the shared Database, and every
 * test builds appointments through Appo on days far enough ahead to keep them apart. Room and
 * status codes are stored raw and translated through the Appo_Room and Appo_Status captions in the
 * asked language, while the type label becomes the motif and the practitioner's first and last
 * names the full name.
 */
using System;
using System.Linq;
using P7DataCenter.CustomClasses;
using P7DataCenter.Filters;
using Xunit;

namespace P7DataCenter.Tests
{
    public class AgendaTests : IClassFixture<Database>
    {
        /// <summary>
        /// Ten days ahead and static, so every test and the constructor's seed share the same
        /// reference day.
        /// </summary>
        static readonly DateTime Day = DateTime.Today.AddDays(10);

        /// <summary>
        /// xUnit runs the constructor before each test; the dr1 check keeps the seed from being
        /// added a second time to the shared database.
        /// </summary>
        public AgendaTests()
        {
            if (PodosatDataProvider.GetPractitionerByID("dr1") != null) return;
            Database.Add(new Practitioner { Prac_ID = "dr1", Prac_FirstName = "Marc", Prac_LastName = "Durand" });
            Database.Add(new Practitioner { Prac_ID = "dr2", Prac_FirstName = "Lea", Prac_LastName = "Blanc" });
            Database.Add(new Patient { Pati_ID = "pa1", Pati_FirstName = "Anna", Pati_LastName = "Rossi", Pati_BirthDate = new DateTime(1980, 5, 17), Pati_CreatedDate = DateTime.Now });
            Database.Add(new Patient { Pati_ID = "pa2", Pati_FirstName = "Luc", Pati_LastName = "Petit", Pati_BirthDate = new DateTime(1990, 1, 2), Pati_CreatedDate = DateTime.Now });
            Database.Add(new AppointmentType { Apty_ID = "t1", Apty_Label = "Bilan", Apty_Duration = 45 });
            Database.Add(new AppointmentType { Apty_ID = "t2", Apty_Label = "Suivi", Apty_Duration = 20 });
            Database.Add(new CustomCaption { Capt_ID = "c1", Capt_Family = "Appo_Room", Capt_Code = "r1", Capt_FR = "Salle 1", Capt_EN = "Room 1" });
            Database.Add(new CustomCaption { Capt_ID = "c2", Capt_Family = "Appo_Status", Capt_Code = "done", Capt_FR = "Terminé", Capt_EN = "Done" });
            // The "messages" caption is the text returned when a booking conflicts, as the EN
            // inserts and updates below show.
            Database.Add(new CustomCaption { Capt_ID = "c3", Capt_Family = "messages", Capt_Code = "appointment-exists", Capt_EN = "Already booked" });
            Database.Add(new Acte { Acte_ID = "ac1", Acte_Description = "Semelles" });
            Database.Add(new Acte { Acte_ID = "ac2", Acte_Description = "Soin" });
        }

        /// <summary>
        /// Every appointment lasts 30 minutes, has status "done" and agency "ag1"; type and room
        /// default to t1 and r1.
        /// </summary>
        static Appointment Appo(string id, string prac, string patient, DateTime start, string type = "t1", string room = "r1") =>
            new Appointment { Appo_ID = id, Appo_PracticionnerID = prac, Appo_PatientID = patient, Appo_StartDate = start, Appo_Duration = 30, Appo_TypeID = type, Appo_Room = room, Appo_Status = "done", Appo_AgencyID = "ag1" };

        [Fact]
        public void AppointmentsAreFilteredByDateRangePractitionerAndAct()
        {
            Database.Add(Appo("f1", "dr1", "pa1", Day.AddHours(9)));
            Database.Add(Appo("f2", "dr1", "pa1", Day.AddHours(11), "t2"));
            Database.Add(Appo("f3", "dr2", "pa1", Day.AddHours(10)));
            Database.Add(Appo("f4", "dr1", "pa1", Day.AddHours(12)));
            Database.Add(Appo("f5", "dr1", "pa2", Day.AddHours(13)));
            // Fifteen hours before Day falls on the previous evening, outside the filter range.
            Database.Add(Appo("f6", "dr1", "pa1", Day.AddHours(-15)));
            Database.Add(new ActeDetail { Acde_ID = "d1", Acde_AppointmentID = "f1", Acde_ActeID = "ac1" });
            Database.Add(new ActeDetail { Acde_ID = "d2", Acde_AppointmentID = "f2", Acde_ActeID = "ac2" });
            Database.Add(new ActeDetail { Acde_ID = "d3", Acde_AppointmentID = "f3", Acde_ActeID = "ac1" });
            Database.Add(new ActeDetail { Acde_ID = "d4", Acde_AppointmentID = "f5", Acde_ActeID = "ac1" });

            // The range ends at 12:29, so f4 (12:00 to 12:30) is left out even though it starts
            // inside it; f3 has another practitioner, f5 another patient and f6 falls outside,
            // leaving f2 and f1, latest start first.
            var filter = new AppointmentFilter { StartDate = Day, EndDate = Day.AddHours(12).AddMinutes(29), PractitionerId = "dr1", PatientId = "pa1", Language = "EN" };
            Assert.Equal(new[] { "f2", "f1" }, PodosatDataProvider.GetAppointments(filter).Select(a => a.Appo_ID));
            // Only appointments with an act line for one of these acts remain; of f1 and f2, only
            // f1 has ac1.
            filter.AffichageIds = new[] { "ac1" };
            var found = Assert.Single(PodosatDataProvider.GetAppointments(filter));
            // Room and status come back as their EN captions, the motif is the type label and the
            // agency is copied to Appo_AgenceID.
            Assert.Equal(("f1", "Room 1", "Done", "Bilan", "Marc Durand", "ag1"), (found.Appo_ID, found.Appo_Room, found.Appo_Status, found.Appo_Motif, found.Prac_FullName, found.Appo_AgenceID));
            Assert.Equal(Day.AddHours(9).AddMinutes(30), found.Appo_EndDate);
            // An empty array filters everything out rather than switching the act filter off.
            filter.AffichageIds = new string[0];
            Assert.Empty(PodosatDataProvider.GetAppointments(filter));
            // GetAffichages lists the acts as display items, one per description.
            Assert.Equal(new[] { "Semelles", "Soin" }, PodosatDataProvider.GetAffichages().Select(a => a.Display).OrderBy(d => d));
        }

        [Fact]
        public void SavedAppointmentIsReadBackUpdatedAndValidated()
        {
            Database.Add(new Patient { Pati_ID = "pa3", Pati_FirstName = "Luc", Pati_LastName = "Petit", Pati_BirthDate = new DateTime(1990, 1, 2), Pati_CreatedDate = DateTime.Now, Pati_PhoneNumber = "0144" });
            // s0 is pa3's earlier appointment; its interrogatory line is expected to be copied to
            // s1 when s1 is first saved, with the new appointment's creator as its creator.
            Database.Add(Appo("s0", "dr1", "pa3", Day.AddDays(-1)));
            Database.Add(new Interrogatory { Inter_ID = "i0", Inter_AppointmentID = "s0", Inter_HeaderID = "h1", Inter_Comment = "pain" });
            var appo = Appo("s1", "dr1", "pa3", Day.AddHours(14));
            appo.Appo_CreatedBy = "dr1";
            Assert.Equal("success", PodosatDataProvider.SaveAppointment(appo, "FR"));
            using (var ctx = Database.Context())
                Assert.Equal(("h1", "pain", "dr1"), ctx.Interrogatory.Where(i => i.Inter_AppointmentID == "s1").AsEnumerable().Select(i => (i.Inter_HeaderID, i.Inter_Comment, i.Inter_CreatedBy)).Single());

            // The view gives both the FR caption and the raw code for room and status, plus the
            // patient's full name and phone.
            var v = PodosatDataProvider.GetVAppointmentByID("s1");
            Assert.Equal(("Luc Petit", "0144", "Salle 1", "r1", "Terminé", "done", "Bilan", "Marc Durand"), (v.Pati_FullName, v.PatientPhone, v.Appo_Room, v.RoomID, v.Appo_Status, v.StatusID, v.Appo_Motif, v.Prac_FullName));
            var doc = PodosatDataProvider.GetAppointmentDisplayForDocuments("s1");
            Assert.Equal(("s1", Day.AddHours(14), "Marc Durand", "Bilan"), (doc.ID, doc.StartDate.Value, doc.Practitioner, doc.AppointmentType));

            // Saving an existing ID updates it: practitioner, type, subject and start change,
            // while the creator stays dr1 although this object has none.
            appo = Appo("s1", "dr2", "pa3", Day.AddHours(15), "t2");
            appo.Appo_Subject = "moved";
            Assert.Equal("success", PodosatDataProvider.SaveAppointment(appo, "FR"));
            var saved = PodosatDataProvider.GetAppointmentByID("s1");
            Assert.Equal(("dr2", "t2", "moved", Day.AddHours(15), "dr1"), (saved.Appo_PracticionnerID, saved.Appo_TypeID, saved.Appo_Subject, saved.Appo_StartDate.Value, saved.Appo_CreatedBy));

            // Each call stamps only the non-null user: the first sets the exam updater, the second
            // the act-line validator, each with a date.
            PodosatDataProvider.UpdateAppointmentValidation("s1", "dr1", null);
            PodosatDataProvider.UpdateAppointmentValidationActeDetail("s1", null, "dr2");
            saved = PodosatDataProvider.GetAppointmentByID("s1");
            Assert.Equal(("dr1", null, null, "dr2"), (saved.Appo_ProtocoledExamUpdatedBy, saved.Appo_ProtocoloedExamValidatedBy, saved.Appo_ActeDetailUpdatedBy, saved.Appo_ActeDetailValidatedBy));
            Assert.NotNull(saved.Appo_ProtocoledExamUpdatedDate);
            Assert.NotNull(saved.Appo_ActeDetailValidatedDate);
        }

        [Fact]
        public void InsertAndUpdateRefuseAStartWithinMinutesOfAnother()
        {
            var at = Day.AddHours(16);
            // The first refusal shares only the practitioner with c1, 3 minutes apart; the
            // accepted insert shares neither practitioner nor patient; the refused update shares
            // only the patient, 2 minutes apart.
            Assert.Equal("success", PodosatDataProvider.InsertAppointment(Appo("c1", "dr2", "pa1", at), "EN"));
            Assert.Equal("Already booked", PodosatDataProvider.InsertAppointment(Appo("c2", "dr2", "pa2", at.AddMinutes(-3)), "EN"));
            Assert.Equal("success", PodosatDataProvider.InsertAppointment(Appo("c2", "dr1", "pa2", at.AddMinutes(-3)), "EN"));
            Assert.Equal("Already booked", PodosatDataProvider.UpdateAppointment(Appo("c2", "dr1", "pa1", at.AddMinutes(2)), "EN"));
            var c1 = Appo("c1", "dr2", "pa1", at, "t2");
            c1.Appo_Subject = "x";
            // Updating c1 at its own start time succeeds, so an appointment is not checked against
            // itself.
            Assert.Equal("success", PodosatDataProvider.UpdateAppointment(c1, "EN"));
            Assert.Equal("success", PodosatDataProvider.UpdateAppointment(Appo("c2", "dr1", "pa2", at.AddHours(1), room: "r2"), "EN"));
            var stored = PodosatDataProvider.GetAppointmentByID("c2");
            Assert.Equal((at.AddHours(1), "r2"), (stored.Appo_StartDate.Value, stored.Appo_Room));
            stored = PodosatDataProvider.GetAppointmentByID("c1");
            Assert.Equal(("t2", "x"), (stored.Appo_TypeID, stored.Appo_Subject));
        }

        [Fact]
        public void DeletedAppointmentsAreHiddenFromTheLists()
        {
            var day = Day.AddDays(1);
            // The view-model path uses Appo_PractionerId and CreatedBy; CreatedBy becomes the
            // stored creator here.
            PodosatDataProvider.CreateAppointment(new AppointmentVM { Appo_PatientID = "pa1", Appo_StartDate = day.AddHours(9), Appo_Duration = 30, Appo_Subject = "new", Appo_Room = "r1", Appo_PractionerId = "dr1", CreatedBy = "dr2", Appo_AgenceID = "ag1" });
            Database.Add(Appo("x2", "dr1", "pa2", day.AddHours(10)));
            var filter = new AppointmentFilter { StartDate = day, EndDate = day.AddDays(1), Language = "FR" };
            var vm = PodosatDataProvider.GetAppointments(filter).Single(a => a.Appo_Subject == "new");
            Assert.Equal(("Salle 1", "Marc Durand"), (vm.Appo_Room, vm.Prac_FullName));
            vm.Appo_Subject = "changed";
            vm.Appo_PractionerId = "dr2";
            vm.CreatedBy = "dr1";
            // On update, the view model's CreatedBy is stored as the updater, while the original
            // creator and agency are kept.
            PodosatDataProvider.UpdateAppointment(vm);
            var stored = PodosatDataProvider.GetAppointmentByID(vm.Appo_ID);
            Assert.Equal(("changed", "dr2", "ag1", "dr2", "dr1"), (stored.Appo_Subject, stored.Appo_PracticionnerID, stored.Appo_AgencyID, stored.Appo_CreatedBy, stored.Appo_UpdatedBy));
            Assert.Equal(2, PodosatDataProvider.GetAppointments(filter).Count);

            // Both delete paths hide the appointment from the lists, but DeleteAppointment keeps
            // the row and records its updater, as the last assertion reads back.
            PodosatDataProvider.DeleteAppointmentById(vm.Appo_ID);
            Assert.Equal("success", PodosatDataProvider.DeleteAppointment(new Appointment { Appo_ID = "x2", Appo_UpdatedBy = "dr2" }, "FR"));
            Assert.Empty(PodosatDataProvider.GetAppointments(filter));
            // "none" switches off the practitioner and room filters, and an empty type list
            // switches off the type filter.
            Assert.Empty(PodosatDataProvider.GetAppointmentList(day, day.AddDays(1), "none", "", "none"));
            Assert.Null(PodosatDataProvider.GetVAppointmentByID("x2"));
            Assert.Equal("dr2", PodosatDataProvider.GetAppointmentByID("x2").Appo_UpdatedBy);
        }

        [Fact]
        public void AppointmentListIsFilteredByPractitionerTypesAndRoom()
        {
            var day = Day.AddDays(2);
            Database.Add(Appo("l1", "dr1", "pa1", day.AddHours(9)));
            Database.Add(Appo("l2", "dr1", "pa1", day.AddHours(10), "t2", "r2"));
            // l3's type t3 has no AppointmentType row yet is still listed, while l4 with no type
            // at all never shows up.
            Database.Add(Appo("l3", "dr2", "pa2", day.AddHours(11), "t3"));
            Database.Add(Appo("l4", "dr2", "pa2", day.AddHours(11), null));
            // Room r9's FR caption is the text "none", yet l5 stays in the unfiltered list, so the
            // "none" argument is not matched against captions.
            Database.Add(new CustomCaption { Capt_ID = "c4", Capt_Family = "Appo_Room", Capt_Code = "r9", Capt_FR = "none" });
            Database.Add(Appo("l5", "dr2", "pa2", day.AddHours(12), "t2", "r9"));
            string[] List(string prac, string types, string room) => PodosatDataProvider.GetAppointmentList(day, day.AddDays(1), prac, types, room).Select(a => a.Appo_ID).OrderBy(i => i).ToArray();
            Assert.Equal(new[] { "l1", "l2", "l3", "l5" }, List("none", "", "none"));
            Assert.Equal(new[] { "l1", "l2" }, List("dr1", "", "none"));
            // Empty entries in the comma list are ignored: "t1,,t3" keeps l1 and l3.
            Assert.Equal(new[] { "l1", "l3" }, List("none", "t1,,t3", "none"));
            Assert.Equal(new[] { "l2" }, List("none", "", "r2"));
        }

        [Fact]
        public void FreeSlotsGoAroundTheAppointmentsOfThePractitionerInTheRoom()
        {
            // Only dr1's appointment in room r5 blocks time: 08:01 is followed 36 minutes later by
            // 08:37, which would end at 09:07 inside a1, so the next slot starts when a1 ends at
            // 09:30; from there come 10:06 and 10:42, although both overlap a2 and a3 at 10:00.
            var day = DateTime.Today.AddDays(2);
            Database.Add(Appo("a1", "dr1", "pa1", day.AddHours(9), room: "r5"));
            Database.Add(Appo("a2", "dr1", "pa1", day.AddHours(10), room: "r6"));
            Database.Add(Appo("a3", "dr2", "pa1", day.AddHours(10), room: "r5"));
            var slots = PodosatDataProvider.GetAvailableSlots("dr1", "r5", 30, day.AddHours(10)).Where(s => s.Date == day);
            Assert.Equal(new[] { "08:01", "09:30", "10:06", "10:42" }, slots.Select(s => s.ToString("HH:mm")));
        }
    }
}
