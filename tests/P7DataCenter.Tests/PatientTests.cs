/*
 * Checks the patient part of PodosatDataProvider against a database shared through the Database
 * class fixture. Rows are written straight through Database.Add and then read back through the
 * provider's lookup, filter, list, update and household methods. Each test uses its own id prefix,
 * so rows left by the other tests of the fixture don't change the expected results.
 */
using System;
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class PatientTests : IClassFixture<Database>
    {
        /// <summary>
        /// Builds an unsaved patient with a fixed birth date and the current time as creation date.
        /// Deleted stays null unless given, and the filter and list tests treat null as not
        /// deleted.
        /// </summary>
        static Patient New(string id, string first, string last, bool? deleted = null) =>
            new Patient { Pati_ID = id, Pati_FirstName = first, Pati_LastName = last, Pati_BirthDate = new DateTime(1980, 5, 17), Pati_CreatedDate = DateTime.Now, Pati_Deleted = deleted };
        static void Add(string id, string first, string last, bool? deleted = null) => Database.Add(New(id, first, last, deleted));

        [Fact]
        public void SavedPatientIsFoundByIdAndByFilter()
        {
            Database.Add(new Patient { Pati_ID = "p1", Pati_FirstName = "Anna", Pati_LastName = "Rossi", Pati_BirthDate = new DateTime(1980, 5, 17), Pati_CreatedDate = DateTime.Now });

            var patient = PodosatDataProvider.GetPatientByID("p1");
            Assert.Equal("Anna Rossi", patient.Pati_FullName);
            Assert.Equal(new DateTime(1980, 5, 17), patient.Pati_BirthDate);
            // The words come in reverse order and in lower case, yet the patient is still the
            // single match.
            var found = PodosatDataProvider.GetPatientsByFilter("rossi anna");
            Assert.Equal("p1", Assert.Single(found).Pati_ID);
        }

        [Fact]
        public void FilterMatchesFirstThenLastNameAndSkipsDeleted()
        {
            Add("f1", "Marc", "Dupont");
            Add("f2", "Marc", "Dupontel", true);

            // f2 would also match on first name and last-name prefix, so its deleted flag is what
            // leaves f1 as the only result.
            Assert.Equal("f1", Assert.Single(PodosatDataProvider.GetPatientsByFilter("MARC DUP")).Pati_ID);
            // A fragment inside the last name is enough to match.
            Assert.Equal("f1", Assert.Single(PodosatDataProvider.GetPatientsByFilter("upon")).Pati_ID);
        }

        [Fact]
        public void AllPatientsCarryCityStatusAndShoeSize()
        {
            Database.Add(new City { City_ID = "c1", City_Name = "Lyon", City_PostCode = "69000" });
            Database.Add(new CustomCaption { Capt_ID = "s1", Capt_Family = "Pati_Status", Capt_Code = "vip", Capt_FR = "Prioritaire" });
            Add("a1", "Yves", "Zola");
            var p = New("a2", "Zoe", "Zola");
            p.Pati_CityID = "c1"; p.Pati_Status = "vip"; p.Pati_FootSize = 38.5m;
            Database.Add(p);
            Add("a3", "Zack", "Zola", true);

            // Only ids starting with "a" are kept, which hides other tests' patients; a3 drops out
            // because it is deleted.
            var all = PodosatDataProvider.GetAllPatients().Where(ro => ro.Pati_ID.StartsWith("a")).ToList();
            Assert.Equal(new[] { "a1", "a2" }, all.Select(ro => ro.Pati_ID));
            // A patient without city, status or foot size yields null texts and a shoe size of
            // zero.
            Assert.Equal((null, null, 0), (all[0].City_Name, all[0].Status, all[0].ShoeSize));
            // The city name comes from the linked City row and the status text from the
            // Pati_Status caption; a foot size of 38.5 is expected as 38.
            Assert.Equal(("Lyon", "Prioritaire", 38), (all[1].City_Name, all[1].Status, all[1].ShoeSize));
        }

        [Fact]
        public void UpdatesSetRemarkSigmaIdAndValidation()
        {
            Add("u1", "Ugo", "Urbain");
            var next = PodosatDataProvider.GetNextSigmaID("u1");
            // Before any sigma id is stored, the provider reports this marker pair instead of an
            // id.
            Assert.Equal(("no-sigma-id-found", "-1"), (next.Display, next.Value));

            PodosatDataProvider.UpdatePatientRemark("u1", "allergic", "d1");
            // The remark update also passes a user, but the later user d2 is what Pati_UpdatedBy
            // holds afterwards. The validation user goes only to Pati_ValidatedBy.
            PodosatDataProvider.UpdatePatientSigmaID("u1", 42, "d2");
            PodosatDataProvider.UpdatePatientValidationDate("u1", "d3");

            var p = PodosatDataProvider.GetPatientByID("u1");
            Assert.Equal(("allergic", 42, true, "d2", "d3"), (p.Pati_Remark, p.Pati_SigmaID, p.Pati_SentToSigmaRS, p.Pati_UpdatedBy, p.Pati_ValidatedBy));
            // The validation date is expected to be the current time, and the window allows one
            // minute of test runtime.
            Assert.InRange(p.Pati_ValidationDate.Value, DateTime.Now.AddMinutes(-1), DateTime.Now);
            next = PodosatDataProvider.GetNextSigmaID("u1");
            Assert.Equal(("exists", "42"), (next.Display, next.Value));
        }

        [Fact]
        public void HouseholdMemberIsAddedOnceChangedAndRemoved()
        {
            Assert.True(PodosatDataProvider.InsertFoyer("h1", "h2", "mother"));
            // A second insert for the same pair is refused even with a different role, so a role
            // changes only through UpdateFoyer.
            Assert.False(PodosatDataProvider.InsertFoyer("h1", "h2", "sister"));
            var foyer = Assert.Single(PodosatDataProvider.GetFoyersOfPatient("h1"));
            Assert.Equal(("h2", "mother"), (foyer.Foy_MemberID, foyer.Foy_Role));

            Assert.True(PodosatDataProvider.UpdateFoyer(foyer.Foy_ID, "sister"));
            Assert.Equal("sister", Assert.Single(PodosatDataProvider.GetFoyersOfPatient("h1")).Foy_Role);
            Assert.True(PodosatDataProvider.DeleteFoyer(foyer.Foy_ID));
            Assert.Empty(PodosatDataProvider.GetFoyersOfPatient("h1"));
            // Deleting an id that is already gone returns false.
            Assert.False(PodosatDataProvider.DeleteFoyer(foyer.Foy_ID));
        }
    }
}
