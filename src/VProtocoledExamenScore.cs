/*
 * A flat row that pairs one result's score with its header's maximum score, along with the result,
 * appointment, question, answer, header and child IDs.
 */
using System;

namespace P7DataCenter
{
    public class VProtocoledExamenScore
    {
        public string Prer_ID { get; set; }
        public string Prer_AppointmentID { get; set; }
        public string Prer_QuestionID { get; set; }
        public string Prer_AnswerID { get; set; }
        public string Preh_ID { get; set; }
        public string Prec_ID { get; set; }
        public Nullable<int> Preh_MaxScore { get; set; }
        public Nullable<int> Prer_Score { get; set; }
    }
}
