/*
 * Model_BrandID keeps the brand id as a string while Ex_ShoeBrands holds the object, and each can
 * be set without the other.
 */
namespace P7DataCenter
{
    using System;
    
    public class Ex_ShoeModels
    {
        public string Model_ID { get; set; }
        public string Model_BrandID { get; set; }
        public string Model_Name { get; set; }
        public Nullable<bool> Model_Deleted { get; set; }
    
        public virtual Ex_ShoeBrands Ex_ShoeBrands { get; set; }
    }
}
