/*
 * Holds one comment string for an appointment id, with a header id string, audit fields and two
 * status flags.
 */
namespace P7DataCenter
{
    using System;
    
    public class Interrogatory
    {
        public string Inter_ID { get; set; }
        public string Inter_AppointmentID { get; set; }
        public string Inter_Comment { get; set; }
        public string Inter_CreatedBy { get; set; }
        public Nullable<System.DateTime> Inter_CreatedDate { get; set; }
        public string Inter_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Inter_UpdatedDate { get; set; }
        /// <summary>
        /// Both flags are nullable bools, so a row can be true, false or unset. Code that tests
        /// them must handle null separately, for example by comparing with == true.
        /// </summary>
        public Nullable<bool> Inter_Deleted { get; set; }
        public Nullable<bool> Inter_Synchronised { get; set; }
        public string Inter_HeaderID { get; set; }
        public Nullable<int> Inter_Podosat6ID { get; set; }
    }
}
