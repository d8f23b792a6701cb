/*
 * Checks how PodosatDataProvider replaces a patient's associated templates and reads templates and
 * their dimension coefficients, using rows added straight to the shared Database fixture.
 */
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class TemplateTests : IClassFixture<Database>
    {
        [Fact]
        public void AssociatedTemplatesAreReplaced()
        {
            Database.Add(new Patient_Template { Pate_ID = "old", Pate_PatientID = "p1", Pate_TemplateID = "t0" });
            // Belongs to p2, so resetting p1 must leave it in place.
            Database.Add(new Patient_Template { Pate_ID = "kept", Pate_PatientID = "p2", Pate_TemplateID = "t0" });

            // The new rows carry no Pate_CreatedDate. The reset drops p1's row old and stores t1
            // and t2, and the date is shown filled in below.
            PodosatDataProvider.ResetAssociatedTemplates(new[] { "t1", "t2" }.Select(ro => new Patient_Template { Pate_PatientID = "p1", Pate_TemplateID = ro, Pate_ShoeSize = 40 }).ToList(), "p1");
            var templates = PodosatDataProvider.GetAssociatedTemplates("p1");
            Assert.Equal(new[] { "t1", "t2" }, templates.Select(ro => ro.Pate_TemplateID).OrderBy(ro => ro));
            Assert.All(templates, ro => Assert.NotNull(ro.Pate_CreatedDate));
            // An empty list clears all of p1's templates.
            PodosatDataProvider.ResetAssociatedTemplates(new System.Collections.Generic.List<Patient_Template>(), "p1");
            Assert.Empty(PodosatDataProvider.GetAssociatedTemplates("p1"));
            Assert.Single(PodosatDataProvider.GetAssociatedTemplates("p2"));
        }

        [Fact]
        public void TemplatesAndCoefficientsAreRead()
        {
            Database.Add(new TemplateDimensionCoeficients { Coef_ID = "k1", Coef_Size = 42, Coef_LengthExpansionRate = 1.5m });
            Database.Add(new TemplateDimensionCoeficients { Coef_ID = "k2", Coef_Size = 36 });
            Database.Add(new Templates { Temp_ID = "t1", Temp_Name = "Sport", Temp_MonAtelierTorravexID = 7 });
            Database.Add(new Templates { Temp_ID = "t2", Temp_Name = "Plain" });

            // k2 (size 36) comes before k1 (size 42) although it was added after it.
            // Coef_LengthExpansionRate is a plain decimal, so k2's unset rate prints as 0.
            Assert.Equal(new[] { "k2:0", "k1:1.5" }, PodosatDataProvider.GetTemplateCoeficients().Select(ro => ro.Coef_ID + ":" + ro.Coef_LengthExpansionRate.ToString(System.Globalization.CultureInfo.InvariantCulture)));
            // Found by the integer key 7 set on t1, not by Temp_ID; ID and Display carry t1's key
            // and name.
            var vm = PodosatDataProvider.GetTemplateByID(7);
            Assert.Equal(("t1", "Sport"), (vm.ID, vm.Display));
            Assert.Null(PodosatDataProvider.GetTemplateByID(8));
            Assert.Equal("t1", PodosatDataProvider.GetTemplate(7).Temp_ID);
            // A null key finds t2, the template that has no such integer key.
            Assert.Equal("t2", PodosatDataProvider.GetTemplate(null).Temp_ID);
        }
    }
}
