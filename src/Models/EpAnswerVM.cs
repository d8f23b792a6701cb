/*
 * One answer: its ID, question ID and code, a nullable score, a checked flag and display text.
 */
namespace P7DataCenter.Models
{
    public class EpAnswerVM
    {
        public string Prpa_ID { get; set; }
        public string Prpa_QuestionID { get; set; }
        public string Prpa_Code { get; set; }
        public int? Prpa_Score { get; set; }
        public bool Checked { get; set; }
        public string Display { get; set; }
    }
}
