/*
 * A summary line: a nullable score and maximum score, display text, a header ID and a short order.
 */
namespace P7DataCenter.Models
{
    public class EPResumeVM
    {
        public int? Score { get; set; }
        public int? MaxScore { get; set; }
        public string Display { get; set; }
        public string HeaderID { get; set; }
        public short? Order { get; set; }
    }
}
