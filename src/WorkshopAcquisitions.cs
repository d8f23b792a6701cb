/*
 * An acquisition record for a patient and an appointment, with source, object path, title, scan
 * type, an optional date and a deletion flag, plus an Appointment reference.
 */
using System;

namespace P7DataCenter
{
    public class WorkshopAcquisitions
    {
        public string Acq_ID { get; set; }
        public Nullable<System.DateTime> Acq_Date { get; set; }
        public string Acq_PatientID { get; set; }
        public string Acq_Source { get; set; }
        public string Acq_ObjectPath { get; set; }
        public Nullable<bool> Acq_Deleted { get; set; }
        public string Acq_Title { get; set; }
        public string Acq_ScanType { get; set; }
        /// <summary>
        /// This ID sits beside the Appointment reference below, and nothing in this class ties the
        /// two together.
        /// </summary>
        public string Acq_AppointmentID { get; set; }

        public virtual Appointment Appointment { get; set; }
    }
}
