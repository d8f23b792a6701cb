/*
 * Holds one appointment record as a flat set of auto-implemented properties with no logic or
 * validation, so every string and every Nullable value stays null until assigned. Several classes
 * in this folder carry a string ending in AppointmentID, but nothing here ties them to Appo_ID;
 * any matching is left to the code that fills them.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEAppointment
    {
        public string Appo_ID { get; set; }
        public string Appo_PatientID { get; set; }
        public Nullable<DateTime> Appo_StartDate { get; set; }
        /// <summary>
        /// Nullable int here, while MSEAppointmentType keeps its duration as a nullable short:
        /// copying a type's duration in widens without a cast, but copying back needs an explicit
        /// cast that overflows above 32767.
        /// </summary>
        public Nullable<int> Appo_Duration { get; set; }
        public string Appo_Subject { get; set; }
        public string Appo_TypeID { get; set; }
        public string Appo_Status { get; set; }
        public string Appo_CreatedBy { get; set; }
        public Nullable<DateTime> Appo_CreatedDate { get; set; }
        /// <summary>
        /// Three states (true, false, null), so readers must decide what null means before testing
        /// it.
        /// </summary>
        public Nullable<bool> Appo_Synchronised { get; set; }
        public string Appo_AgencyID { get; set; }
        public string Appo_PracticionnerID { get; set; }
        public string Appo_Room { get; set; }
        public Nullable<int> Appo_Order { get; set; }
        public string Appo_ProtocoloedExamValidatedBy { get; set; }
        public Nullable<DateTime> Appo_ProtocoledExamValidatedDate { get; set; }
        public string Appo_ProtocoledExamICreatedBy { get; set; }
        public Nullable<DateTime> Appo_ProdocoledExamCreatedDate { get; set; }
        public string Appo_ProtocoledExamUpdatedBy { get; set; }
        public Nullable<DateTime> Appo_ProtocoledExamUpdatedDate { get; set; }
        public string Appo_ActeDetailValidatedBy { get; set; }
        public Nullable<DateTime> Appo_ActeDetailValidatedDate { get; set; }
        public string Appo_ActeDetailCreatedBy { get; set; }
        public Nullable<DateTime> Appo_ActeDetailCreatedDate { get; set; }
        public string Appo_ActeDetailUpdatedBy { get; set; }
        public Nullable<DateTime> Appo_ActeDetailUpdatedDate { get; set; }
    }
}
