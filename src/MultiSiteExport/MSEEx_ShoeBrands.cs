/*
 * Holds one shoe brand: a string ID, a name and a nullable deleted flag.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEEx_ShoeBrands
    {
        public string Brand_ID { get; set; }
        public string Brand_Name { get; set; }
        public Nullable<bool> Brand_Deleted { get; set; }
    }
}
