/*
 * A reminder for a patient that carries practitioner, payment and appointment IDs, a message, a
 * due date, audit fields and status flags.
 */
using System;

namespace P7DataCenter
{
    public class Reminder
    {
        public string Remi_ID { get; set; }
        public string Remi_PatientID { get; set; }
        public Nullable<System.DateTime> Remi_Date { get; set; }
        public string Remi_Message { get; set; }
        public string Remi_CreatedBy { get; set; }
        public Nullable<System.DateTime> Remi_CreatedDate { get; set; }
        public string Remi_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Remi_UpdatedDate { get; set; }
        /// <summary>
        /// Deleted and completed are nullable booleans, so code that reads them must treat null as
        /// a separate case.
        /// </summary>
        public Nullable<bool> Remi_Deleted { get; set; }
        public string Remi_PractitionerID { get; set; }
        public Nullable<bool> Remi_Completed { get; set; }
        public string Remi_PaymentID { get; set; }
        public string Remi_AppointmentID { get; set; }
    }
}
