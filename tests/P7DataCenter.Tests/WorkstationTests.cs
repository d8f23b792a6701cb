/*
 * Tests PodosatDataProvider against rows seeded through the shared Database class fixture. One
 * test saves selections from several PCs of one practitioner and checks what another PC sees. The
 * other seeds notifications and reads the newest one per PC twice.
 */
using System;
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class WorkstationTests : IClassFixture<Database>
    {
        [Fact]
        public void SelectionIsKeptPerPcAndShownOnTheOtherPcs()
        {
            Database.Add(new Patient { Pati_ID = "pa1", Pati_FirstName = "Anna", Pati_LastName = "Rossi", Pati_BirthDate = new DateTime(1980, 5, 17), Pati_CreatedDate = DateTime.Now });
            Database.Add(new Appointment { Appo_ID = "ap1", Appo_PatientID = "pa1", Appo_Subject = "check" });
            CurrentSelection Selection(string pc, string patient, string appo, string location) =>
                new CurrentSelection { Select_PractitionerID = "dr1", Select_PCName = pc, Select_PatientID = patient, Select_AppointmentID = appo, Select_Location = location };
            // pc1 is saved twice, and only its later values (pa1, ap1, agenda) are expected back,
            // so the second call must update rather than add a row.
            PodosatDataProvider.InsertOrUpdateCurrentSelection("dr1", Selection("pc1", "pa0", null, "patients"));
            PodosatDataProvider.InsertOrUpdateCurrentSelection("dr1", Selection("pc1", "pa1", "ap1", "agenda"));
            PodosatDataProvider.InsertOrUpdateCurrentSelection("dr1", Selection("pc2", "pa1", null, "agenda"));
            PodosatDataProvider.InsertOrUpdateCurrentSelection("dr1", Selection("pc3", "pa1", null, null));

            // From pc2 only pc1's selection is expected: pc2's own row is left out, and so is pc3,
            // which was saved with no location.
            var other = Assert.Single(PodosatDataProvider.GetOtherPCSelection("pc2", "dr1"));
            // The result carries the linked Patient and Appointment, and the full name joins first
            // and last name as "Anna Rossi".
            Assert.Equal(("pc1", "agenda", "Anna Rossi", "check"), (other.Select_PCName, other.Select_Location, other.Patient.Pati_FullName, other.Appointment.Appo_Subject));
            // Selections are scoped by practitioner, and nothing was saved for dr2.
            Assert.Empty(PodosatDataProvider.GetOtherPCSelection("pc2", "dr2"));
        }

        [Fact]
        public void LastNotificationIsReturnedOnceAndClearsThatPc()
        {
            var now = DateTime.Now;
            Database.Add(new Notifications { Notif_ID = "n1", Notif_PCName = "pc1", Notif_Message = "old", Notif_Date = now.AddMinutes(-5) });
            Database.Add(new Notifications { Notif_ID = "n2", Notif_PCName = "pc1", Notif_Message = "new", Notif_Date = now, Notif_SenderPC = "pc2" });
            Database.Add(new Notifications { Notif_ID = "n3", Notif_PCName = "pc2", Notif_Message = "for pc2", Notif_Date = now });

            // Of pc1's two notifications, n2 is expected because its date is five minutes later
            // than n1's.
            var last = PodosatDataProvider.GetLastNotification("pc1");
            Assert.Equal(("new", "pc2"), (last.Notif_Message, last.Notif_SenderPC));
            // Reading clears pc1, so even the older n1 is not returned on a second call.
            Assert.Null(PodosatDataProvider.GetLastNotification("pc1"));
            // pc2's notification is left in place when pc1 is cleared.
            Assert.Equal("for pc2", PodosatDataProvider.GetLastNotification("pc2").Notif_Message);
        }
    }
}
