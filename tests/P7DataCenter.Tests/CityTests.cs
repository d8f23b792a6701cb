/*
 * Checks PodosatDataProvider's city lookups against the database that this class's tests share.
 * Cities are inserted, then found by ID, by partial postcode, by a name fragment, and by exact
 * name plus postcode. A patient's new city is added only when no matching city already exists.
 */
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class CityTests : IClassFixture<Database>
    {
        [Fact]
        public void InsertedCitiesAreFoundByIdPostcodeAndName()
        {
            // InsertCity hands back the city it saved, so its name can be checked straight away.
            Assert.Equal("Saint-Denis", PodosatDataProvider.InsertCity(new City { City_ID = "c1", City_Name = "Saint-Denis", City_PostCode = "93200" }).City_Name);
            PodosatDataProvider.InsertCity(new City { City_ID = "c2", City_Name = "Saint-Denis", City_PostCode = "97400" });
            PodosatDataProvider.InsertCity(new City { City_ID = "c3", City_Name = "Paris", City_PostCode = "75001" });

            Assert.Equal("Paris", PodosatDataProvider.GetCityByID("c3").City_Name);
            // The other test in this class adds Nice to the same database, and test order is not
            // fixed, so Nice is filtered out before the IDs are compared.
            Assert.Equal(new[] { "c1", "c2", "c3" }, PodosatDataProvider.GetAllCities().Where(ro => ro.City_Name != "Nice").Select(ro => ro.City_ID).OrderBy(ro => ro));
            // The partial postcode "93" matches c1 only. The result carries the ID as Value, the
            // name as Display, the postcode as Tag, and "postcode-name" as CombinedValue.
            var byCode = Assert.Single(PodosatDataProvider.GetCitiesByPostcode("93"));
            Assert.Equal(("c1", "Saint-Denis", "93200", "93200-Saint-Denis"), (byCode.Value, byCode.Display, byCode.Tag, byCode.CombinedValue));
            // "DENIS" in upper case finds both Saint-Denis cities, so this search ignores case and
            // matches part of the name.
            Assert.Equal(new[] { "c1", "c2" }, PodosatDataProvider.GetCitiesByName("DENIS").Select(ro => ro.Value).OrderBy(ro => ro));
            Assert.Equal("c2", PodosatDataProvider.GetCityByNameAndPostCode("saint-denis", "97400").City_ID);
            // "9740" is only part of c2's postcode, and here it gives null: this lookup needs the
            // whole postcode.
            Assert.Null(PodosatDataProvider.GetCityByNameAndPostCode("saint-denis", "9740"));
        }

        [Fact]
        public void NewCityForPatientIsInsertedOnlyOnce()
        {
            var city = PodosatDataProvider.InsertNewCityForPatient(new City { City_ID = "c9", City_Name = "Nice", City_PostCode = "06000" });
            Assert.Equal("c9", city.City_ID);
            Assert.Equal("Nice", PodosatDataProvider.GetCityByID("c9").City_Name);

            // The name and postcode differ from c9's only by case and surrounding spaces, yet the
            // city counts as existing. The returned City carries "exist" as its ID, and c10 is
            // never saved.
            Assert.Equal("exist", PodosatDataProvider.InsertNewCityForPatient(new City { City_ID = "c10", City_Name = " NICE ", City_PostCode = "06000 " }).City_ID);
            Assert.Null(PodosatDataProvider.GetCityByID("c10"));
        }
    }
}
