/*
 * Holds one pathology with a name, a nullable deleted flag and three nullable bytes, so each of R,
 * G and B is within 0 to 255 or null.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEPathologie
    {
        public string Path_ID { get; set; }
        public string Path_Name { get; set; }
        public Nullable<byte> Path_R { get; set; }
        public Nullable<byte> Path_G { get; set; }
        public Nullable<byte> Path_B { get; set; }
        public Nullable<bool> Path_Deleted { get; set; }
    }
}
