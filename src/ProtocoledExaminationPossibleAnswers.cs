/*
 * One possible answer with its ID, code, question ID and an optional score that is null when
 * unset.
 */
using System;

namespace P7DataCenter
{
    public class ProtocoledExaminationPossibleAnswers
    {
        public string Prpa_ID { get; set; }
        public string Prpa_Code { get; set; }
        public string Prpa_QuestionID { get; set; }
        public Nullable<int> Prpa_Score { get; set; }
    }
}
