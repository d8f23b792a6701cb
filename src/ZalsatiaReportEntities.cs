/*
 * A report entity with an ID, a code and an image name.
 */
namespace P7DataCenter
{
    public class ZalsatiaReportEntities
    {
        public string Ent_ID { get; set; }
        public string Ent_Code { get; set; }
        public string Ent_ImageName { get; set; }
    }
}
