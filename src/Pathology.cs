/*
 * A pathology name with a Path_Podosat6ID, three nullable colour bytes, an agency ID, audit fields
 * and a nullable deletion flag.
 */
using System;

namespace P7DataCenter
{
    public class Pathology
    {
        public string Path_ID { get; set; }
        public string Path_Name { get; set; }
        public string Path_Podosat6ID { get; set; }
        /// <summary>
        /// Path_R, Path_G and Path_B are each a nullable byte, so each one holds a value from 0 to
        /// 255 or null.
        /// </summary>
        public Nullable<byte> Path_R { get; set; }
        public Nullable<byte> Path_G { get; set; }
        public Nullable<byte> Path_B { get; set; }
        public string Path_AgencyID { get; set; }
        public string Path_CreatedBy { get; set; }
        public Nullable<DateTime> Path_CreatedDate { get; set; }
        public string Path_UpdatedBy { get; set; }
        public Nullable<DateTime> Path_UpdatedDate { get; set; }
        public Nullable<bool> Path_Deleted { get; set; }
    }
}
