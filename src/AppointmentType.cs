using System;

namespace P7DataCenter
{
    /// <summary>
    /// An appointment type: the columns that MSEAppointmentType carries for the multi-site export,
    /// and these.
    /// </summary>
    public class AppointmentType : MultiSiteExport.MSEAppointmentType
    {
        public string Apty_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Apty_UpdatedDate { get; set; }
    }
}
