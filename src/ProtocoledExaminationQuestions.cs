/*
 * A question holding only three strings: an ID, a child ID and a code.
 */
namespace P7DataCenter
{
    public class ProtocoledExaminationQuestions
    {
        public string Preq_ID { get; set; }
        public string Preq_ChildID { get; set; }
        public string Preq_Code { get; set; }
    }
}
