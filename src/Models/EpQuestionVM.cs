/*
 * A question linked by a child ID, with a code, a nullable score, display text and response text.
 */
namespace P7DataCenter.Models
{
    public class EpQuestionVM
    {
        public string Preq_ID { get; set; }
        public string Preq_ChildID { get; set; }
        public string Preq_Code { get; set; }
        public int? Score { get; set; }
        public string Display { get; set; }
        public string ResponseText { get; set; }
    }
}
