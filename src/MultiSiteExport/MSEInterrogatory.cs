/*
 * Holds one answer row with an ID, appointment ID, header ID and comment, all strings with no
 * checks.
 */
namespace P7DataCenter.MultiSiteExport
{
    public class MSEInterrogatory
    {
        public string Inter_ID { get; set; }
        public string Inter_AppointmentID { get; set; }
        public string Inter_Comment { get; set; }
        public string Inter_HeaderID { get; set; }
    }
}
