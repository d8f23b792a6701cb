/*
 * One act line of an appointment: it holds appointment and act IDs, a line description, quantity,
 * Acde_TTC amount, payment mode, created and updated audit fields and a deleted flag, with every
 * non-string value nullable.
 */
using System;

namespace P7DataCenter
{
    public class ActeDetail
    {
        public string Acde_ID { get; set; }
        public string Acde_AppointmentID { get; set; }
        public string Acde_ActeID { get; set; }
        public string Acde_LineDescription { get; set; }
        public Nullable<int> Acde_Quantity { get; set; }
        public Nullable<decimal> Acde_TTC { get; set; }
        public string Acde_PaymentMode { get; set; }
        public string Acde_CreatedBy { get; set; }
        public Nullable<System.DateTime> Acde_CreatedDate { get; set; }
        public string Acde_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Acde_UpdatedDate { get; set; }
        public Nullable<bool> Acde_Deleted { get; set; }
    }
}
