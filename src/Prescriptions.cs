/*
 * One prescribed item: a quantity and unit for a line, the appointment and header it belongs to,
 * how and for how long it is taken, a comment and timing flags, with audit fields.
 */
using System;

namespace P7DataCenter
{
    public partial class Prescriptions
    {
        #region Properties
        public string Prit_ID { get; set; }
        public string Prit_LineID { get; set; }
        public Nullable<int> Prit_Quantity { get; set; }
        public string Prit_Unit { get; set; }
        public string Prit_CreatedBy { get; set; }
        public Nullable<System.DateTime> Prit_CreatedDate { get; set; }
        public string Prit_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Prit_UpdatedDate { get; set; }
        public string Pres_AppointmentID { get; set; }
        public string Pres_HeaderID { get; set; }
        public string Pres_Way { get; set; }
        public string Pres_During { get; set; }
        public string Pres_Comment { get; set; }
        /// <summary>
        /// Each timing flag is a nullable bool set independently, so any mix of them, or none, may
        /// be true.
        /// </summary>
        public Nullable<bool> Pres_Morning { get; set; }
        public Nullable<bool> Pres_Noon { get; set; }
        public Nullable<bool> Pres_Evening { get; set; }
        public Nullable<bool> Pres_WhenHurts { get; set; }
        #endregion

    }
}
