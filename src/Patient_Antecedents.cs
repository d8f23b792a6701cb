/*
 * Links a patient ID to an antecedent ID with a text value and a treatment. Every field is a
 * string that may be null.
 */
namespace P7DataCenter
{
    public class Patient_Antecedents
    {
        public string PaAn_ID { get; set; }
        public string PaAn_PatientID { get; set; }
        public string PaAn_Value { get; set; }
        public string PaAn_Treatment { get; set; }
        public string PaAn_AntecedentID { get; set; }
    }
}
