/*
 * Stores one header with a code, a text, an agency id string, a nullable order value, a deleted
 * flag and audit fields.
 */
namespace P7DataCenter
{
    using System;
    
    public class InterrogatoryHeader
    {
        public string Inhe_ID { get; set; }
        public string Inhe_Code { get; set; }
        public string Inhe_Text { get; set; }
        public string Inhe_CreatedBy { get; set; }
        public Nullable<System.DateTime> Inhe_CreatedDate { get; set; }
        public string Inhe_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Inhe_UpdatedDate { get; set; }
        public Nullable<bool> Inhe_Deleted { get; set; }
        public Nullable<int> Inhe_Podosat6ID { get; set; }
        /// <summary>
        /// Under the default comparer for int?, a header with a null Inhe_Order sorts ahead of
        /// every numbered header.
        /// </summary>
        public Nullable<int> Inhe_Order { get; set; }
        public string Inhe_AgencyID { get; set; }
    }
}
