/*
 * Tests billing data through the alias P for PodosatDataProvider: the catalogue of acts, the act
 * lines of an appointment and its payments, and the rule that an act line whose appointment has
 * payments cannot be deleted. Rows are inserted through the provider or seeded with Database.Add,
 * then read back through the provider's list methods.
 */
using System;
using System.Linq;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;

namespace P7DataCenter.Tests
{
    public class ActeTests : IClassFixture<Database>
    {
        [Fact]
        public void ActesAreListedByDescriptionAndUpdated()
        {
            // The ID set here is expected to be replaced, and the new ID is written back into the
            // same object, which is why care.Acte_ID is used for the later updates.
            var care = new Acte { Acte_ID = "given", Acte_Description = "Soin", Acte_TTC = 30m };
            P.InsertActe(care);
            P.InsertActe(new Acte { Acte_Description = "Bilan", Acte_TTC = 45m });
            Assert.NotEqual("given", care.Acte_ID);
            // The list is ordered by description, so "Bilan" comes before "Soin".
            Assert.Equal(new[] { "Bilan", "Soin" }, P.GetActeList().Select(a => a.Acte_Description));

            P.UpdateActe(new Acte { Acte_ID = care.Acte_ID, Acte_Description = "Ablation", Acte_TTC = 32.5m });
            Assert.Equal((32.5m, "Ablation"), P.GetActeList().Select(a => (a.Acte_TTC.Value, a.Acte_Description)).First());
            // Setting Acte_Deleted through UpdateActe hides the act from GetActeList, so the
            // update path doubles as a soft delete.
            P.UpdateActe(new Acte { Acte_ID = care.Acte_ID, Acte_Description = "Ablation", Acte_Deleted = true });
            Assert.Equal("Bilan", Assert.Single(P.GetActeList()).Acte_Description);
        }

        [Fact]
        public void DetailsAreMergedCountedAndDeleted()
        {
            Database.Add(new Appointment { Appo_ID = "ad", Appo_PatientID = "x" });
            // AddMinutes(id[1]) converts the character to its code, so "d1", "d2" and "d3" are
            // stamped 49, 50 and 51 minutes ahead and later lines carry later dates; only d1 is
            // created by u1.
            ActeDetail Detail(string id, string text) => new ActeDetail { Acde_ID = id, Acde_AppointmentID = "ad", Acde_LineDescription = text, Acde_TTC = 30m, Acde_Quantity = 1, Acde_CreatedBy = id == "d1" ? "u1" : "u2", Acde_CreatedDate = DateTime.Now.AddMinutes(id[1]) };
            P.InsertActeDetail(Detail("d1", "Soin"));
            // d2 has the same description as d1, so it is merged into d1 with quantity 2 rather
            // than stored as a second line.
            P.InsertActeDetail(Detail("d2", "Soin"));
            P.InsertActeDetail(Detail("d3", "Bilan"));
            var appointment = P.GetAppointmentByID("ad");
            // The appointment takes its creator from the first act line (u1) and its last updater
            // from the latest one (u2).
            Assert.Equal(("u1", "u2"), (appointment.Appo_ActeDetailCreatedBy, appointment.Appo_ActeDetailUpdatedBy));
            Assert.Equal(new[] { ("d1", 2), ("d3", 1) }, P.GetActeDetails("ad").Select(d => (d.Acde_ID, d.Acde_Quantity.Value)));

            // The last argument is added to the quantity: 2 - 1 = 1 and 1 + 4 = 5.
            P.ChangeActeQuantity("d1", "u3", -1);
            P.ChangeActeQuantity("d3", "u3", 4);
            Assert.Equal(new[] { 1, 5 }, P.GetActeDetails("ad").Select(d => d.Acde_Quantity.Value));
            P.DeleteActeDetail("d3", "u3");
            Assert.Equal("d1", Assert.Single(P.GetActeDetails("ad")).Acde_ID);
            // Once d3 is deleted, a new "Bilan" line is stored under its own ID d4 instead of
            // reviving d3.
            P.InsertActeDetail(Detail("d4", "Bilan"));
            Assert.Equal(new[] { "d1", "d4" }, P.GetActeDetails("ad").Select(d => d.Acde_ID));
        }

        [Fact]
        public void ActeInUseByAPaidAppointmentCannotBeDeleted()
        {
            Database.Add(new ActeDetail { Acde_ID = "paid", Acde_AppointmentID = "ap" });
            Database.Add(new ActeDetail { Acde_ID = "free", Acde_AppointmentID = "aq" });
            // InsertPayment returns the stored payment, keeping the ID it was given.
            var first = P.InsertPayment(new Payments { Paym_ID = "y1", Paym_AppointmentID = "ap", Paym_Amount = 20m, Paym_Method = "CB", Paym_Date = new DateTime(2024, 5, 2) });
            P.InsertPayment(new Payments { Paym_ID = "y2", Paym_AppointmentID = "ap", Paym_Amount = 10m, Paym_Method = "ESP", Paym_Date = new DateTime(2024, 5, 1) });
            Assert.Equal("y1", first.Paym_ID);
            // CanDeleteActe takes an act line ID and answers false once that line's appointment
            // has payments; an unknown ID also gives false.
            Assert.False(P.CanDeleteActe("paid"));
            Assert.True(P.CanDeleteActe("free"));
            Assert.False(P.CanDeleteActe("unknown"));

            // The update changes amount, method, status and cheque number, but the payment stays
            // listed under "ap", so the appointment ID is not taken from the update.
            P.UpdatePayment(new Payments { Paym_ID = "y1", Paym_Amount = 25m, Paym_Method = "CHQ", Paym_Status = "paid", Paym_CheckNumber = "123", Paym_AppointmentID = "other" });
            var payments = P.GetPaymentsOfAppointment("ap");
            // Payments come back by date: y2 (1 May) before y1 (2 May).
            Assert.Equal(new[] { "y2", "y1" }, payments.Select(p => p.Paym_ID));
            Assert.Equal((25m, "CHQ", "paid", "123"), (payments[1].Paym_Amount.Value, payments[1].Paym_Method, payments[1].Paym_Status, payments[1].Paym_CheckNumber));

            Assert.True(P.DeletePayment("y1"));
            Assert.True(P.DeletePayment("y2"));
            // A second delete of the same payment reports false.
            Assert.False(P.DeletePayment("y2"));
            Assert.Empty(P.GetPaymentsOfAppointment("ap"));
            // With no payments left, the paid line can be deleted again.
            Assert.True(P.CanDeleteActe("paid"));
        }
    }
}
