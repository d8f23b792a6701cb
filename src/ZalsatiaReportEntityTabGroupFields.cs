/*
 * A field with an ID and a code, linked to a group by Fl_GroupID.
 */
namespace P7DataCenter
{
    public class ZalsatiaReportEntityTabGroupFields
    {
        public string Fl_ID { get; set; }
        public string Fl_Code { get; set; }
        public string Fl_GroupID { get; set; }
    }
}
