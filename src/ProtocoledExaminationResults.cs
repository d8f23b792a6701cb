/*
 * Records the answer chosen for one question within an appointment, with its score and who created
 * or updated it and when.
 */
using System;

namespace P7DataCenter
{
    public class ProtocoledExaminationResults
    {
        public string Prer_ID { get; set; }
        public string Prer_AppointmentID { get; set; }
        public string Prer_ChildID { get; set; }
        public string Prer_QuestionID { get; set; }
        public string Prer_AnswerID { get; set; }
        public Nullable<System.DateTime> Prer_CreatedDate { get; set; }
        public string Prer_CreatedBy { get; set; }
        public string Prer_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Prer_UpdatedDate { get; set; }
        /// <summary>
        /// Nullable, so a missing score stays distinct from zero.
        /// </summary>
        public Nullable<int> Prer_Score { get; set; }
    }
}
