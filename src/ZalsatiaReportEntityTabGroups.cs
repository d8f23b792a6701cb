/*
 * A group with an ID and a code, linked to a tab by Group_TabID.
 */
namespace P7DataCenter
{
    public class ZalsatiaReportEntityTabGroups
    {
        public string Group_ID { get; set; }
        public string Group_Code { get; set; }
        public string Group_TabID { get; set; }
    }
}
