/*
 * Named, ordered prescription header for an agency, with audit fields and a nullable deleted flag;
 * Prhe_Order is nullable, so any sort on it must decide where unset values go.
 */
using System;

namespace P7DataCenter
{
    public partial class PrescriptionHeader
    {
        #region Properties
        public string Prhe_ID { get; set; }
        public string Prhe_Display { get; set; }
        public Nullable<int> Prhe_Order { get; set; }
        public string Prhe_AgencyID { get; set; }
        public string Prhe_CreatedBy { get; set; }
        public Nullable<System.DateTime> Prhe_CreatedDate { get; set; }
        public string Prhe_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Prhe_UpdatedDate { get; set; }
        public Nullable<bool> Prhe_Deleted { get; set; }
        #endregion

    }
}
