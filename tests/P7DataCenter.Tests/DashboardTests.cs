/*
 * Checks the dashboard figures that PodosatDataProvider builds from today's appointments and
 * patients: which colleagues are busy or free, the current practitioner's next consultations, and
 * counts for today and yesterday. The constructor seeds one patient, one appointment type and the
 * display captions. A lookup guards the seeding because every test of the class shares one
 * database. Tests that depend on "today" first wait until the clock is away from midnight. They
 * then place appointments at offsets from that moment, so every expected time can be computed from
 * it.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

namespace P7DataCenter.Tests
{
    public class DashboardTests : IClassFixture<Database>
    {
        /// <summary>
        /// Every appointment lasts 60 minutes and is for patient pa1, with type t1 in room r1; only
        /// the ID, practitioner and start vary.
        /// </summary>
        static Appointment Appo(string id, string prac, DateTime start) =>
            new Appointment { Appo_ID = id, Appo_PracticionnerID = prac, Appo_PatientID = "pa1", Appo_StartDate = start, Appo_Duration = 60, Appo_TypeID = "t1", Appo_Room = "r1" };

        // The dashboard reads the clock: a test starts a minute or more away from midnight, so its today stays the dashboard's today.
        static DateTime AwayFromMidnight()
        {
            while (DateTime.Now.AddMinutes(1).Date != DateTime.Now.AddMinutes(-1).Date) Thread.Sleep(1000);
            return DateTime.Now;
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. The early
        /// return keeps a second run from inserting pa1 and the captions again.
        /// </summary>
        public DashboardTests()
        {
            if (PodosatDataProvider.GetPatientByID("pa1") != null) return;
            Database.Add(new Patient { Pati_ID = "pa1", Pati_FirstName = "Anna", Pati_LastName = "Rossi", Pati_BirthDate = new DateTime(1980, 5, 17), Pati_CreatedDate = DateTime.Now, Pati_MobileNumber = "0611" });
            Database.Add(new AppointmentType { Apty_ID = "t1", Apty_Label = "Bilan" });
            // The status and consultation texts asserted below are assembled from these captions,
            // and r1's caption is what shows as the room name.
            foreach (var (code, family, text) in new[] { ("r1", "Appo_Room", "Room 1"), ("busy-until", "display", "Busy until"), ("consultation-type", "display", "Type:"),
                ("room", "display", "Room:"), ("available", "display", "Available"), ("no-appointment-today", "display", "Nothing today") })
                Database.Add(new CustomCaption { Capt_ID = code, Capt_Code = code, Capt_Family = family, Capt_EN = text, Capt_FR = text });
        }

        [Fact]
        public void TeamStatusAndTheRestOfTodaysConsultations()
        {
            // Adam's "actif" counts as active just as "active" does. Bob's "inactive" keeps him
            // off the list, and "me" is the practitioner asking, so only Adam and Zoe are
            // expected.
            foreach (var (id, first, status) in new[] { ("dr1", "Zoe", "active"), ("dr2", "Adam", "actif"), ("dr3", "Bob", "inactive"), ("me", "Me", "active") })
                Database.Add(new Practitioner { Prac_ID = id, Prac_FirstName = first, Prac_LastName = "Roy", Prac_Status = status });
            var now = AwayFromMidnight();
            // b1 started 30 seconds ago, so Zoe is busy now. It ends 60 minutes after its start,
            // which is now plus 3570 seconds.
            Database.Add(Appo("b1", "dr1", now.AddSeconds(-30)));
            // b2 starts 30 seconds from now, so it is the only consultation still to come for
            // "me"; it ends at now plus 3630 seconds.
            Database.Add(Appo("b2", "me", now.AddSeconds(30)));

            var team = PodosatDataProvider.GetTeamAvailibility("me", "EN");
            Assert.Equal(new[] { "Adam Roy:available:Available • Nothing today", $"Zoe Roy:busy:Busy until {now.AddSeconds(3570):HH:mm}  • Type: Bilan • Room: Room 1" },
                team.Select(t => $"{t.Practitioner}:{t.Status}:{t.StatusText}"));
            var next = Assert.Single(PodosatDataProvider.GetConsultationsToFollow("me"));
            // Times read as hours, "h", minutes, from start to end. The first line joins type and
            // room, and the second joins the patient's name and mobile number.
            Assert.Equal(($"{now.AddSeconds(30):HH}h{now.AddSeconds(30):mm} - {now.AddSeconds(3630):HH}h{now.AddSeconds(3630):mm}", "Bilan - Room 1", "Anna Rossi • 0611"), (next.Time, next.FirstLine, next.SecondLine));
        }

        [Fact]
        public void CountsOfTodayAndYesterdayAndConsultationsSinceADate()
        {
            var today = AwayFromMidnight().Date;
            // Baselines are read first because the other test may already have added appointments
            // for today.
            var appointments = PodosatDataProvider.GetAppointmentStat();
            var patients = PodosatDataProvider.GetPatientStat();
            // Taking today as midnight: s1 falls yesterday at noon and s3 yesterday at 04:00,
            // while s2 falls today at 00:00:01. The deleted s4 is not counted, so today rises by 1
            // and yesterday by 2.
            Database.Add(Appo("s1", "dr9", today.AddHours(-12)));
            Database.Add(Appo("s2", "dr9", today.AddSeconds(1)));
            Database.Add(Appo("s3", "dr9", today.AddHours(-20)));
            var deleted = Appo("s4", "dr9", today.AddSeconds(2));
            deleted.Appo_Deleted = true;
            Database.Add(deleted);
            // pa2 was created at 23:00 yesterday, so it raises only yesterday's patient count.
            Database.Add(new Patient { Pati_ID = "pa2", Pati_FirstName = "Luc", Pati_LastName = "Petit", Pati_BirthDate = new DateTime(1990, 1, 2), Pati_CreatedDate = today.AddHours(-1) });

            var a = PodosatDataProvider.GetAppointmentStat();
            Assert.Equal((appointments.TodaysCount + 1, appointments.YesterdaysCount + 2), (a.TodaysCount, a.YesterdaysCount));
            var p = PodosatDataProvider.GetPatientStat();
            Assert.Equal((patients.TodaysCount, patients.YesterdaysCount + 1), (p.TodaysCount, p.YesterdaysCount));
            // Counting from yesterday at 11:00, s1 and s2 qualify; s3 is earlier and s4 is
            // deleted. The "s" prefix drops b1 and b2, which the other test adds.
            var from = PodosatDataProvider.GetConsultationsFrom(today.AddHours(-13)).Where(c => c.AppointmentID.StartsWith("s"));
            Assert.Equal(new[] { "s1", "s2" }, from.Select(c => c.AppointmentID));
            // A consultation carries its patient's name, birth date and ID, together with the
            // appointment's duration.
            Assert.Equal(("Anna Rossi", new DateTime(1980, 5, 17), 60, "pa1"), (from.First().Patient, from.First().BirthDate.Value, from.First().Duration, from.First().PatientID));
        }
    }
}
