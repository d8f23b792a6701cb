/*
 * A tab with an ID and a code, linked to an entity by Tab_EntityID.
 */
namespace P7DataCenter
{
    public class ZalsatiaReportEntityTabs
    {
        public string Tab_ID { get; set; }
        public string Tab_Code { get; set; }
        public string Tab_EntityID { get; set; }
    }
}
