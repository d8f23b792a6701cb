/*
 * Holds one header with ID, code, text and a nullable int order; nothing here prevents two headers
 * sharing an order.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEInterrogatoryHeader
    {
        public string Inhe_ID { get; set; }
        public string Inhe_Code { get; set; }
        public string Inhe_Text { get; set; }
        public Nullable<int> Inhe_Order { get; set; }
    }
}
