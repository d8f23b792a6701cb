/*
 * An image with an ID, a code and an image name, linked to an entity by Img_EntityID.
 */
namespace P7DataCenter
{
    public class ZalsatiaReportEntityImages
    {
        public string Img_ID { get; set; }
        public string Img_Code { get; set; }
        public string Img_ImageName { get; set; }
        public string Img_EntityID { get; set; }
    }
}
