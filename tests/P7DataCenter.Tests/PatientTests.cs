using System;
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class PatientTests : IClassFixture<Database>
    {
        [Fact]
        public void SavedPatientIsFoundByIdAndByFilter()
        {
            Database.Add(new Patient { Pati_ID = "p1", Pati_FirstName = "Anna", Pati_LastName = "Rossi", Pati_BirthDate = new DateTime(1980, 5, 17), Pati_CreatedDate = DateTime.Now });

            var patient = PodosatDataProvider.GetPatientByID("p1");
            Assert.Equal("Anna Rossi", patient.Pati_FullName);
            Assert.Equal(new DateTime(1980, 5, 17), patient.Pati_BirthDate);
            var found = PodosatDataProvider.GetPatientsByFilter("rossi anna");
            Assert.Equal("p1", Assert.Single(found).Pati_ID);
        }
    }
}
