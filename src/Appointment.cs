using System;

namespace P7DataCenter
{
    /// <summary>
    /// An appointment: the columns that MSEAppointment carries for the multi-site export, and these.
    /// </summary>
    public class Appointment : MultiSiteExport.MSEAppointment
    {
        public string Appo_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Appo_UpdatedDate { get; set; }
        public Nullable<bool> Appo_Deleted { get; set; }
    }
}
