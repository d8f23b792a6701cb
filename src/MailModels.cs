/*
 * Stores subject and body text keyed by practitioner and agency id strings, with no check on any
 * value.
 */
namespace P7DataCenter
{
    public class MailModels
    {
        public string Mamo_ID { get; set; }
        public string Mamo_PractitionerID { get; set; }
        public string Mamo_Subject { get; set; }
        public string Mamo_Body { get; set; }
        public string Mamo_AgencyID { get; set; }
    }
}
