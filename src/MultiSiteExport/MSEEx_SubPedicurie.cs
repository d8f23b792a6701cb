/*
 * Holds one positioned item tied to an exam by string ID: nullable int X, Y and index, an image
 * name, and a nullable byte size, so size stays within 0 to 255 or is null.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEEx_SubPedicurie
    {
        public string Exsp_ID { get; set; }
        public string Exsp_ExamID { get; set; }
        public Nullable<int> Exsp_XValue { get; set; }
        public Nullable<int> Exsp_YValue { get; set; }
        public string Exsp_ImageName { get; set; }
        public Nullable<byte> Exsp_Size { get; set; }
        public Nullable<int> Exsp_Index { get; set; }
    }
}
