using System;

namespace P7DataCenter
{
    public class Appointment
    {
        public string Appo_ID { get; set; }
        public string Appo_PatientID { get; set; }
        public Nullable<System.DateTime> Appo_StartDate { get; set; }
        public Nullable<int> Appo_Duration { get; set; }
        public string Appo_Subject { get; set; }
        public string Appo_TypeID { get; set; }
        public string Appo_Status { get; set; }
        public string Appo_CreatedBy { get; set; }
        public Nullable<System.DateTime> Appo_CreatedDate { get; set; }
        public string Appo_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Appo_UpdatedDate { get; set; }
        public Nullable<bool> Appo_Deleted { get; set; }
        public Nullable<bool> Appo_Synchronised { get; set; }
        public string Appo_AgencyID { get; set; }
        public string Appo_PracticionnerID { get; set; }
        public string Appo_Room { get; set; }
        public Nullable<int> Appo_Order { get; set; }
        public string Appo_ProtocoloedExamValidatedBy { get; set; }
        public Nullable<System.DateTime> Appo_ProtocoledExamValidatedDate { get; set; }
        public string Appo_ProtocoledExamICreatedBy { get; set; }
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
