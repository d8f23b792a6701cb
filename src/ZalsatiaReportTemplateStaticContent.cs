/*
 * Static content keyed by Stat_ID and tied to a practitioner ID.
 */
namespace P7DataCenter
{
    public class ZalsatiaReportTemplateStaticContent
    {
        public string Stat_ID { get; set; }
        public string Stat_PractitionerID { get; set; }
    }
}
