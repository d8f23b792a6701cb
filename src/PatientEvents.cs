/*
 * A single event for one patient, with a type, free text, an optional document path, audit fields
 * and a navigation property to its Patient.
 */
using System;

namespace P7DataCenter
{
    public class PatientEvents
    {
        public string Event_ID { get; set; }
        public string Event_PatientID { get; set; }
        public string Event_Type { get; set; }
        public Nullable<System.DateTime> Event_Date { get; set; }
        public string Event_Info { get; set; }
        public string Event_CreatedBy { get; set; }
        public Nullable<System.DateTime> Event_CreatedDate { get; set; }
        public string Event_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Event_UpdatedDate { get; set; }
        public Nullable<bool> Event_Deleted { get; set; }
        public string Event_DocumentPath { get; set; }
        /// <summary>
        /// Alongside Event_Date, a month is stored as text and a year as a nullable int. Each of
        /// the three can be set or null on its own.
        /// </summary>
        public string Event_Month { get; set; }
        public Nullable<int> Event_Year { get; set; }
        public Nullable<byte> Event_DateType { get; set; }

        public virtual Patient Patient { get; set; }
    }
}
