/*
 * A flat appointment row that places the patient's name, phone and birth date and the
 * practitioner's name beside the appointment's own fields (agency, start, duration, subject,
 * order, room, status, motive and type). It also holds created, updated and validated audit pairs
 * for the protocoled exam and for the act detail. It has no object references, so each value sits
 * directly on the row.
 */
using System;

namespace P7DataCenter
{
    public class VAppointment
    {
        public string Pati_FullName { get; set; }
        public string PatientPhone { get; set; }
        public string Appo_AgencyID { get; set; }
        public string Appo_ID { get; set; }
        public string Appo_PatientID { get; set; }
        public Nullable<System.DateTime> Appo_StartDate { get; set; }
        /// <summary>
        /// Duration and order are nullable ints, so sorting or summing them needs a rule for null.
        /// </summary>
        public Nullable<int> Appo_Duration { get; set; }
        public string Appo_Subject { get; set; }
        public Nullable<int> Appo_Order { get; set; }
        public string Prac_FullName { get; set; }
        public string Appo_Room { get; set; }
        public string Appo_Status { get; set; }
        public string Appo_Motif { get; set; }
        public string Appo_PracticionnerID { get; set; }
        public string Appo_TypeID { get; set; }
        public string RoomID { get; set; }
        /// <summary>
        /// Not nullable, so a row with no birth date set reads DateTime.MinValue.
        /// </summary>
        public System.DateTime Pati_BirthDate { get; set; }
        public string StatusID { get; set; }
        public string Appo_ProtocoloedExamValidatedBy { get; set; }
        public string Appo_ProtocoledExamICreatedBy { get; set; }
        /// <summary>
        /// Audit dates here are nullable DateTimes, while the matching user fields are plain
        /// strings.
        /// </summary>
        public Nullable<System.DateTime> Appo_ProtocoledExamValidatedDate { get; set; }
        public Nullable<System.DateTime> Appo_ProdocoledExamCreatedDate { get; set; }
        public string Appo_ProtocoledExamUpdatedBy { get; set; }
        public Nullable<System.DateTime> Appo_ProtocoledExamUpdatedDate { get; set; }
        public string Appo_ActeDetailValidatedBy { get; set; }
        public Nullable<System.DateTime> Appo_ActeDetailValidatedDate { get; set; }
        public string Appo_ActeDetailCreatedBy { get; set; }
        public Nullable<System.DateTime> Appo_ActeDetailCreatedDate { get; set; }
        public string Appo_ActeDetailUpdatedBy { get; set; }
        public Nullable<System.DateTime> Appo_ActeDetailUpdatedDate { get; set; }
    }
}
