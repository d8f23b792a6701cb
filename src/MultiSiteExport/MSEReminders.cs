/*
 * Plain data record for one reminder, tied to patient, practitioner, payment and appointment
 * records by ID strings. Its date and flags are nullable, so null means unset.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
namespace P7DataCenter.MultiSiteExport
{
    public class MSEReminders
    {
        public string Remi_ID { get; set; }

        public string Remi_PatientID { get; set; }

        public DateTime? Remi_Date { get; set; }

        public string Remi_Message { get; set; }

        public string Remi_CreatedBy { get; set; }

        public DateTime? Remi_CreatedDate { get; set; }

        public string Remi_UpdatedBy { get; set; }

        public DateTime? Remi_UpdatedDate { get; set; }

        public bool? Remi_Deleted { get; set; }

        public string Remi_PractitionerID { get; set; }

        /// <summary>
        /// Remi_Completed and Remi_Deleted are separate three-state flags, each of which may be
        /// null.
        /// </summary>
        public bool? Remi_Completed { get; set; }

        public string Remi_PaymentID { get; set; }

        public string Remi_AppointmentID { get; set; }
    }
}
