/*
 * A sub-image with an ID, a code and an image name, linked to an image by SubI_ImageID.
 */
namespace P7DataCenter
{
    public class ZalsatiaReportEntitySubImages
    {
        public string SubI_ID { get; set; }
        public string SubI_Code { get; set; }
        public string SubI_ImageName { get; set; }
        public string SubI_ImageID { get; set; }
    }
}
