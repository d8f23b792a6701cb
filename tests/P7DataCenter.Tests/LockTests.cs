/*
 * Checks record locking. A practitioner's lock on an entity name and object ID is reported to
 * other practitioners as a message built from the "locked-by" caption in the requested language
 * plus the holder's name. The holder gets an empty string, and the report stops once
 * Lock_LockedUntil has passed. A consultation lock also covers the appointment's patient, and
 * locks can be cleared per entity name or all at once.
 */
using System;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;

namespace P7DataCenter.Tests
{
    public class LockTests : IClassFixture<Database>
    {
        /// <summary>
        /// The class fixture database outlives each test instance, so this seeding runs only while
        /// the "ann" row is missing.
        /// </summary>
        public LockTests()
        {
            using (var context = Database.Context())
                if (context.Practitioner.Find("ann") != null) return;
            Database.Add(new Practitioner { Prac_ID = "ann", Prac_FirstName = "Ann", Prac_LastName = "Lee" });
            Database.Add(new Practitioner { Prac_ID = "tom", Prac_FirstName = "Tom", Prac_LastName = "Roy" });
            Database.Add(new CustomCaption { Capt_ID = "c1", Capt_Family = "messages", Capt_Code = "locked-by", Capt_FR = "Verrouillé par", Capt_EN = "Locked by" });
        }

        [Fact]
        public void RecordLockedBySomeoneElseIsReportedUntilItExpires()
        {
            P.LockRecord("ann", "patient", "x1");
            Assert.Equal("Locked by Ann Lee.", P.LockedBy("tom", "patient", "x1", "EN"));
            Assert.Equal("Verrouillé par Ann Lee.", P.LockedBy("tom", "patient", "x1", "FR"));
            Assert.Equal("", P.LockedBy("ann", "patient", "x1", "EN"));
            Assert.Equal("", P.LockedBy("tom", "patient", "x2", "EN"));
            Assert.Equal("Lee", P.GetLockedObjectBy("ann", "patient", "x1").Prac_LastName);
            Assert.Null(P.GetLockedObjectBy("tom", "patient", "x1"));

            // Taking a lock on x2 drops the one on x1, as the next assert shows.
            P.LockRecord("ann", "patient", "x2"); // a practitioner holds one lock at a time
            Assert.Equal("", P.LockedBy("tom", "patient", "x1", "EN"));
            Assert.Equal("Locked by Ann Lee.", P.LockedBy("tom", "patient", "x2", "EN"));

            // This lock, added directly, expired a minute ago. LockedBy no longer reports it to
            // others, while GetLockedObjectBy still returns its holder.
            Database.Add(new LockedRecords { Lock_ID = "old", Lock_PractitionerID = "tom", Lock_EntityName = "acte", Lock_LockedObjectID = "a1", Lock_LockingDate = DateTime.Now.AddHours(-3), Lock_LockedUntil = DateTime.Now.AddMinutes(-1) });
            Assert.Equal("", P.LockedBy("ann", "acte", "a1", "EN"));
            Assert.Equal("tom", P.GetLockedObjectBy("tom", "acte", "a1").Prac_ID);
        }

        [Fact]
        public void ConsultationLockCoversItsPatientAndLocksAreCleared()
        {
            Database.Add(new Appointment { Appo_ID = "ap1", Appo_PatientID = "pat1" });
            // Locking appointment ap1 also makes its patient pat1 report as locked.
            P.LockConsultation("tom", "ap1");
            Assert.Equal("Locked by Tom Roy.", P.LockedBy("ann", "consultation", "ap1", "EN"));
            Assert.Equal("Locked by Tom Roy.", P.LockedBy("ann", "patient", "pat1", "EN"));

            // Clearing only the "consultation" entity leaves the patient lock in place;
            // ClearLockRecords then removes every lock the practitioner holds.
            P.ClearLockRecordsByEntityName("tom", "consultation");
            Assert.Equal("", P.LockedBy("ann", "consultation", "ap1", "EN"));
            Assert.Equal("Locked by Tom Roy.", P.LockedBy("ann", "patient", "pat1", "EN"));

            P.ClearLockRecords("tom");
            Assert.Null(P.GetLockedObjectBy("tom", "patient", "pat1"));
        }
    }
}
