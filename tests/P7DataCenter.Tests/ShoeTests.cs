/*
 * Exercises brand and shoe model storage through PodosatDataProvider against the shared Database
 * fixture: inserts, partial updates and soft deletion, then checks what the list readers and the
 * by-ID readers return.
 */
using System.Linq;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;

namespace P7DataCenter.Tests
{
    public class ShoeTests : IClassFixture<Database>
    {
        [Fact]
        public void BrandsAndModelsAreListedByNameWithoutDeletedOnes()
        {
            P.InsertBrand(new Ex_ShoeBrands { Brand_ID = "b1", Brand_Name = "Zeta" });
            P.InsertBrand(new Ex_ShoeBrands { Brand_ID = "b2", Brand_Name = "alpha" });
            P.InsertBrand(new Ex_ShoeBrands { Brand_ID = "b3", Brand_Name = "Gone" });
            var brand = P.GetBrandByID("b3");
            brand.Brand_Deleted = true;
            P.UpdateBrand(brand);
            P.UpdateBrand(new Ex_ShoeBrands { Brand_ID = "b1", Brand_Name = "Beta" });
            // Ordinal order would put "Beta" (B, 66) before "alpha" (a, 97), so this expects a
            // case-insensitive sort by name; b3 is left out as deleted, and b1 shows the name
            // given by the update.
            Assert.Equal(new[] { "alpha", "Beta" }, P.GetAllBrands().Select(b => b.Brand_Name));
            Assert.True(P.GetBrandByID("b3").Brand_Deleted);

            P.InsertShoeModel(new Ex_ShoeModels { Model_ID = "m1", Model_BrandID = "b1", Model_Name = "Runner" });
            P.InsertShoeModel(new Ex_ShoeModels { Model_ID = "m2", Model_BrandID = "b1", Model_Name = "Old" });
            P.InsertShoeModel(new Ex_ShoeModels { Model_ID = "m3", Model_BrandID = "b2", Model_Name = "Boot" });
            // Only the ID and name are given, yet m1 still has brand b1 below, so this update does
            // not clear Model_BrandID.
            P.UpdateShoeModel(new Ex_ShoeModels { Model_ID = "m1", Model_Name = "Hiker" });
            P.UpdateShoeModel(new Ex_ShoeModels { Model_ID = "m2", Model_Name = "Old", Model_Deleted = true });
            Assert.Equal(new[] { "m1" }, P.GetAllModels("b1").Select(m => m.Model_ID));
            var model = P.GetModelByID("m1");
            Assert.Equal(("Hiker", "b1"), (model.Model_Name, model.Model_BrandID));
        }
    }
}
