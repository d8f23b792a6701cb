/*
 * Four free-text fields for each ID. The second one is named pedi_Other2, in lower case, and has
 * to be referenced with that exact case.
 */
namespace P7DataCenter
{
    public class PedicurieOther
    {
        public string Pedi_ID { get; set; }
        public string Pedi_Other1 { get; set; }
        public string pedi_Other2 { get; set; }
        public string Pedi_Other3 { get; set; }
        public string Pedi_Other4 { get; set; }
    }
}
