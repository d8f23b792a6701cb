/*
 * Checks prescription templates and appointment prescriptions in PodosatDataProvider. The
 * order-update methods rewrite the order of headers and lines from each item's position in the
 * list passed in, and the lists come back in that order. Appointment prescriptions are inserted,
 * partly updated and counted as text. They are also cloned from one appointment to another and
 * reset, while the source appointment keeps its rows.
 */
using System;
using System.Linq;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;

namespace P7DataCenter.Tests
{
    public class PrescriptionTests : IClassFixture<Database>
    {
        [Fact]
        public void HeaderAndLineOrderIsSavedAndLinesDeleted()
        {
            foreach (var id in new[] { "ph1", "ph2", "ph3" })
                P.InsertPrescriptionHeader(new PrescriptionHeader { Prhe_ID = id, Prhe_Display = id.ToUpper(), Prhe_AgencyID = "ag", Prhe_Order = int.Parse(id.Substring(2)) });
            foreach (var id in new[] { "pl1", "pl2", "pl3" })
                P.InsertPrescriptionLine(new PrescriptionLine { Prli_ID = id, Prli_HeaderID = "ph1", Prli_Display = id, Prli_Order = int.Parse(id.Substring(2)) });
            Assert.Equal("PH2", P.GetPrescriptionHeaderByID("ph2").Prhe_Display);
            Assert.Equal(new[] { "ph1", "ph2", "ph3" }, P.GetPrescriptionHeaders("ag").Select(h => h.Prhe_ID));

            // The headers are passed back in reverse, and the new order follows their position in
            // that list.
            P.UpdatePrescriptionHeaderOrder(P.GetPrescriptionHeaders("ag").AsEnumerable().Reverse().ToList());
            Assert.Equal(new[] { "ph3", "ph2", "ph1" }, P.GetPrescriptionHeaders("ag").Select(h => h.Prhe_ID));
            // Only the ids are filled in, so the id and the list position are all the provider
            // needs to reorder lines.
            P.UpdatePrescriptionChildOrder(new[] { "pl2", "pl3", "pl1" }.Select(id => new PrescriptionLine { Prli_ID = id }).ToList());
            Assert.Equal(new[] { "pl2", "pl3", "pl1" }, P.GetPrescriptionLines("ph1").Select(l => l.Prli_ID));
            P.DeletePrescriptionChild("pl3");
            Assert.Equal(new[] { "pl2", "pl1" }, P.GetPrescriptionLines("ph1").Select(l => l.Prli_ID));
        }

        [Fact]
        public void PrescriptionsOfAnAppointmentAreUpdatedDeletedAndCounted()
        {
            P.InsertPrescription(new Prescriptions { Prit_ID = "rx1", Pres_AppointmentID = "ap1", Prit_LineID = "l1", Prit_Quantity = 1, Prit_CreatedDate = new DateTime(2024, 1, 1) });
            P.InsertPrescription(new Prescriptions { Prit_ID = "rx2", Pres_AppointmentID = "ap1", Prit_LineID = "l2", Prit_CreatedDate = new DateTime(2024, 1, 2) });
            // The update object leaves Prit_LineID unset, yet the saved line id stays l1
            // afterwards.
            P.UpdatePrescription(new Prescriptions { Prit_ID = "rx1", Prit_Quantity = 3, Prit_Unit = "box", Pres_Morning = true, Pres_Comment = "after meals", Prit_UpdatedBy = "u" });

            var list = P.GetPrescriptionsOfAppointment("ap1");
            Assert.Equal(new[] { "rx1", "rx2" }, list.Select(p => p.Prit_ID));
            Assert.Equal((3, "box", true, "after meals", "l1"), (list[0].Prit_Quantity.Value, list[0].Prit_Unit, list[0].Pres_Morning.Value, list[0].Pres_Comment, list[0].Prit_LineID));
            // The count comes back as text, and an appointment with no prescriptions gives "0".
            Assert.Equal("2", P.GetPrescriptionCount("ap1"));
            P.DeletePrescription("rx2");
            Assert.Equal("1", P.GetPrescriptionCount("ap1"));
            Assert.Equal("0", P.GetPrescriptionCount("none"));
        }

        [Fact]
        public void PrescriptionsAreClonedToAnotherAppointmentAndReset()
        {
            Database.Add(new Patient { Pati_ID = "pa", Pati_FirstName = "Ugo", Pati_LastName = "Neri", Pati_CreatedDate = DateTime.Now });
            foreach (var (id, day) in new[] { ("old1", 1), ("old2", 2), ("cur", 3), ("gone", 4) })
                Database.Add(new Appointment { Appo_ID = id, Appo_PatientID = "pa", Appo_StartDate = new DateTime(2024, 3, day), Appo_Deleted = id == "gone" ? true : (bool?)null });
            foreach (var (id, appo) in new[] { ("s1", "old2"), ("s2", "old2"), ("s3", "old1"), ("s4", "gone") })
                Database.Add(new Prescriptions { Prit_ID = id, Pres_AppointmentID = appo, Prit_LineID = "line-" + id, Prit_Quantity = 2, Pres_Comment = "c-" + id, Prit_CreatedDate = new DateTime(2024, 3, 1).AddMinutes(id[1]) });

            // gone is left out even though s4 points at it, since it is deleted; cur is the
            // excluded appointment.
            Assert.Equal(new[] { "old1", "old2" }, P.GetPrescriptionHistory("pa", "cur").Select(a => a.Appo_ID).OrderBy(x => x));
            // Cloning copies line and quantity into new rows under cur, drops the comment and sets
            // the creating user. Both source rows stay in place.
            P.ClonePrescriptions("old2", "cur", "u");
            var copies = P.GetPrescriptionsOfAppointment("cur");
            Assert.Equal(new[] { "line-s1", "line-s2" }, copies.Select(c => c.Prit_LineID).OrderBy(x => x));
            Assert.All(copies, c => Assert.True(c.Prit_Quantity == 2 && c.Pres_Comment == null && c.Prit_CreatedBy == "u" && !c.Prit_ID.StartsWith("s")));
            Assert.Equal("2", P.GetPrescriptionCount("old2"));

            // Cloning a single row keeps its comment, unlike the whole-appointment clone above.
            P.ClonePrescriptionLine(P.GetPrescriptionsOfAppointment("old1").Single(), "cur", "v");
            Assert.Contains(P.GetPrescriptionsOfAppointment("cur"), c => c.Prit_LineID == "line-s3" && c.Pres_Comment == "c-s3" && c.Prit_CreatedBy == "v");
            // With another appointment excluded, cur now appears alongside old1 and old2.
            Assert.Equal(new[] { "cur", "old1", "old2" }, P.GetPrescriptionHistory("pa", "x").Select(a => a.Appo_ID).OrderBy(x => x));

            // Reset empties cur only, and old2 still has its two rows.
            P.ResetPrescription("cur");
            Assert.Equal("0", P.GetPrescriptionCount("cur"));
            Assert.Equal("2", P.GetPrescriptionCount("old2"));
        }
    }
}
