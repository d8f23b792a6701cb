/*
 * A child item linked by a header ID, with a code and display text.
 */
namespace P7DataCenter.Models
{
    public class EpChildVM
    {
        public string Prec_ID { get; set; }
        public string Prec_HeaderID { get; set; }
        public string Prec_Code { get; set; }
        public string Display { get; set; }
    }
}
