/*
 * Checks reminders in PodosatDataProvider. AddReminderToPatient creates a reminder, or updates it
 * when the id already exists. The home list gathers a practitioner's open reminders for a chosen
 * view period, together with patient name, practitioner name and last appointment date.
 * CompleteReminder takes a reminder off that list and puts it back.
 */
using System;
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class ReminderTests : IClassFixture<Database>
    {
        /// <summary>
        /// Builds an unsaved reminder whose message is its id, assigned to and created by hp unless
        /// given.
        /// </summary>
        static Reminder Remi(string id, string patient, DateTime date, string prac = "hp", string by = "hp") =>
            new Reminder { Remi_ID = id, Remi_PatientID = patient, Remi_Date = date, Remi_Message = id, Remi_PractitionerID = prac, Remi_CreatedBy = by };

        [Fact]
        public void RemindersAreAddedUpdatedReadAndDeleted()
        {
            PodosatDataProvider.AddReminderToPatient(Remi("r1", null, new DateTime(2030, 1, 2)), "pa", "u1");
            // The same id again acts as an update. The patient stays pa and the creator stays u1,
            // while u2 becomes the updater and the date and practitioner change.
            PodosatDataProvider.AddReminderToPatient(Remi("r1", null, new DateTime(2030, 3, 4), "d2"), "pb", "u2");
            PodosatDataProvider.AddReminderToPatient(Remi("r2", null, new DateTime(2030, 2, 1)), "pa", "u1");
            Database.Add(new Reminder { Remi_ID = "r3", Remi_PatientID = "pa", Remi_AppointmentID = "ap1", Remi_Deleted = true });

            var r1 = PodosatDataProvider.GetReminder("r1");
            Assert.Equal(("pa", "u1", "u2", "d2", new DateTime(2030, 3, 4)), (r1.Remi_PatientID, r1.Remi_CreatedBy, r1.Remi_UpdatedBy, r1.Remi_PractitionerID, r1.Remi_Date.Value));
            // The reminders are ordered by date, so r2 comes before r1; the deleted r3 is not
            // listed.
            Assert.Equal(new[] { "r2", "r1" }, PodosatDataProvider.GetRemindersOfPatient("pa").Select(ro => ro.Remi_ID));
            // The appointment lookup returns r3 even though it is marked deleted.
            Assert.Equal("r3", PodosatDataProvider.getReminderOfAppointment("ap1").Remi_ID);
            PodosatDataProvider.DeleteReminder("r2", "hp");
            Assert.Null(PodosatDataProvider.GetReminder("r2"));
            Assert.Equal("r1", Assert.Single(PodosatDataProvider.GetRemindersOfPatient("pa")).Remi_ID);
        }

        [Fact]
        public void HomeListShowsOpenRemindersDueInThePeriodUntilCompleted()
        {
            DateTime today = DateTime.Today;
            Database.Add(new Practitioner { Prac_ID = "hp", Prac_FirstName = "Hugo", Prac_LastName = "Pic" });
            Database.Add(new Patient { Pati_ID = "h1", Pati_FirstName = "Ida", Pati_LastName = "Home", Pati_CreatedDate = today });
            Database.Add(new Patient { Pati_ID = "h2", Pati_FirstName = "Old", Pati_LastName = "Gone", Pati_CreatedDate = today, Pati_Deleted = true });
            Database.Add(new Appointment { Appo_ID = "a1", Appo_PatientID = "h1", Appo_StartDate = today.AddDays(-20) });
            Database.Add(new Appointment { Appo_ID = "a2", Appo_PatientID = "h1", Appo_StartDate = today.AddDays(-10) });
            Database.Add(Remi("late", "h1", today.AddDays(-3)));
            Database.Add(Remi("today", "h1", today.AddHours(9), null));
            Database.Add(Remi("tomorrow", "h1", today.AddDays(1)));
            Database.Add(Remi("later", "h1", today.AddDays(40)));
            Database.Add(Remi("gone", "h2", today));
            Database.Add(Remi("foreign", "h1", today, "other", "other"));

            var home = PodosatDataProvider.GetHomeReminders("hp", "day-view");
            // The day view holds the overdue reminder and today's. Tomorrow and later fall outside
            // it, gone belongs to a deleted patient, and foreign is neither assigned to nor
            // created by hp.
            Assert.Equal(new[] { "late", "today" }, home.Select(ro => ro.Remi_ID));
            // The last appointment date is the later of h1's two appointments. The reminder with
            // no practitioner gets a null practitioner name.
            Assert.Equal(("Ida Home", "Hugo Pic", (string)null, today.AddDays(-10)), (home[0].PatientName, home[0].PractitionerName, home[1].PractitionerName, home[0].LastAppointmentDate.Value));
            // The week view reaches tomorrow except on Sunday, so the week ends on Sunday.
            Assert.Equal(today.DayOfWeek == DayOfWeek.Sunday ? new[] { "late", "today" } : new[] { "late", "today", "tomorrow" }, PodosatDataProvider.GetHomeReminders("hp", "week-view").Select(ro => ro.Remi_ID));
            // The month view holds tomorrow only while tomorrow is in the current month.
            Assert.Equal(today.AddDays(1).Month == today.Month, PodosatDataProvider.GetHomeReminders("hp", "month-view").Any(ro => ro.Remi_ID == "tomorrow"));

            PodosatDataProvider.CompleteReminder("today", true, "hp");
            // An empty view string gives the same set as the day view here, minus the completed
            // reminder.
            Assert.Equal("late", Assert.Single(PodosatDataProvider.GetHomeReminders("hp", "")).Remi_ID);
            PodosatDataProvider.CompleteReminder("today", false, "hp");
            Assert.Equal(2, PodosatDataProvider.GetHomeReminders("hp", "").Count);
        }
    }
}
