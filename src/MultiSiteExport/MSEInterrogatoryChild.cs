/*
 * Holds one child entry with a header ID, a label and a nullable int order; duplicate orders are
 * not prevented.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEInterrogatoryChild
    {
        public string Inch_ID { get; set; }
        public string Inch_HeaderID { get; set; }
        public string Inch_Label { get; set; }
        public Nullable<int> Inch_Order { get; set; }
    }
}
