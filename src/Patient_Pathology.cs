/*
 * A link row joining a patient ID to a pathology ID.
 */
namespace P7DataCenter
{
    public class Patient_Pathology
    {
        public string Papa_ID { get; set; }
        public string Papa_PatientID { get; set; }
        public string Papa_PathologyID { get; set; }
    }
}
