/*
 * Plain data record for one patient event, tied to its patient by the Event_PatientID string. All
 * of its dates and flags are nullable, so null means unset.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
using System.Security.Cryptography.X509Certificates;
namespace P7DataCenter.MultiSiteExport
{
    public class MSEPatientEvents
    {
        public string Event_ID { get; set; }

        public string Event_PatientID { get; set; }

        public string Event_Type { get; set; }

        public DateTime? Event_Date { get; set; }

        public string Event_Info { get; set; }

        public string Event_CreatedBy { get; set; }

        public DateTime? Event_CreatedDate { get; set; }

        public string Event_UpdatedBy { get; set; }

        public DateTime? Event_UpdatedDate { get; set; }

        public bool? Event_Deleted { get; set; }

        public string Event_DocumentPath { get; set; }

        /// <summary>
        /// Event_Month is a string and Event_Year a nullable int, held beside the nullable
        /// Event_Date; nothing here keeps them consistent.
        /// </summary>
        public string Event_Month { get; set; }

        public int? Event_Year { get; set; }

        public byte? Event_DateType { get; set; }
    }
}
