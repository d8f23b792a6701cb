/*
 * Foy_PatientID and Foy_MemberID store two id strings with a Foy_Role string, while Patient and
 * Patient1 hold objects that are set independently of those ids.
 */
namespace P7DataCenter
{
    public class Foyer
    {
        public string Foy_ID { get; set; }
        public string Foy_PatientID { get; set; }
        public string Foy_Role { get; set; }
        public string Foy_MemberID { get; set; }
    
        public virtual Patient Patient { get; set; }
        public virtual Patient Patient1 { get; set; }
    }
}
