/*
 * A child record with its ID, header ID and code.
 */
namespace P7DataCenter
{
    public class ProtocoledExaminationsChild
    {
        public string Prec_ID { get; set; }
        public string Prec_HeaderID { get; set; }
        public string Prec_Code { get; set; }
    }
}
