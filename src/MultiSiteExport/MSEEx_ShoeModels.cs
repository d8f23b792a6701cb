/*
 * Holds one shoe model with its own ID, a brand ID string, a name and a nullable deleted flag; the
 * brand link is not checked here.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEEx_ShoeModels
    {
        public string Model_ID { get; set; }
        public string Model_BrandID { get; set; }
        public string Model_Name { get; set; }
        public Nullable<bool> Model_Deleted { get; set; }
    }
}
