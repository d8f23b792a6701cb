/*
 * Checks that InsertOrUpdateParameter finds a parameter by name and profile, creating it with the
 * given user as creator or updating it in place. Also checks that SetParametersToFalseByFamily
 * sets to "False" those parameters of one practitioner whose names match caption codes of the
 * given family.
 */
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class ParameterTests : IClassFixture<Database>
    {
        [Fact]
        public void ParameterIsInsertedThenUpdatedForOneProfile()
        {
            PodosatDataProvider.InsertOrUpdateParameter(new Parameter { Param_Name = "agenda-start", Param_Value = "08", Param_ProfilID = "pr1" }, "dr1");
            PodosatDataProvider.InsertOrUpdateParameter(new Parameter { Param_Name = "agenda-start", Param_Value = "09", Param_ProfilID = "pr2" }, "dr2");
            // The lookup is by profile and name; the same name on pr2 is a separate row.
            var first = PodosatDataProvider.GetParameterByProfil("pr1", "agenda-start");
            Assert.Equal(("08", "dr1"), (first.Param_Value, first.Param_CreatedBy));

            // The second save for pr1 keeps the row's ID and Param_CreatedBy and changes only the
            // value and the updater.
            PodosatDataProvider.InsertOrUpdateParameter(new Parameter { Param_Name = "agenda-start", Param_Value = "10", Param_ProfilID = "pr1", Param_UpdatedBy = "dr3" }, "dr3");
            var updated = PodosatDataProvider.GetParameterByProfil("pr1", "agenda-start");
            Assert.Equal((first.Param_ID, "10", "dr1", "dr3"), (updated.Param_ID, updated.Param_Value, updated.Param_CreatedBy, updated.Param_UpdatedBy));
            Assert.Equal("09", PodosatDataProvider.GetParameterByProfil("pr2", "agenda-start").Param_Value);
            // A name with no row for the profile gives null.
            Assert.Null(PodosatDataProvider.GetParameterByProfil("pr1", "agenda-end"));
        }

        [Fact]
        public void ParametersOfAFamilyAreSetToFalseForOnePractitioner()
        {
            Database.Add(new CustomCaption { Capt_ID = "c1", Capt_Family = "widgets", Capt_Code = "w1" });
            Database.Add(new CustomCaption { Capt_ID = "c2", Capt_Family = "widgets", Capt_Code = "w2" });
            // p1 and p2 match the family's codes for dr1. p3 has no caption in the family, and p4
            // belongs to dr2, so both stay "True".
            foreach (var (id, name, prac) in new[] { ("p1", "w1", "dr1"), ("p2", "w2", "dr1"), ("p3", "w3", "dr1"), ("p4", "w1", "dr2") })
                Database.Add(new Parameter { Param_ID = id, Param_Name = name, Param_PractitionerID = prac, Param_Value = "True" });

            PodosatDataProvider.SetParametersToFalseByFamily("dr1", "widgets");
            // Ordered by ID so the expected values line up with p1 to p4.
            using (var ctx = Database.Context())
                Assert.Equal(new[] { "False", "False", "True", "True" }, ctx.Parameter.Where(p => p.Param_ID.StartsWith("p")).OrderBy(p => p.Param_ID).Select(p => p.Param_Value));
        }
    }
}
