/*
 * One member of a patient's medical team: IDs for the row, the patient and the prescriptor, a full
 * name, type code and type text, a profession and a main-doctor flag.
 */
namespace P7DataCenter.Models
{
    public class MedicalTeamVM
    {
        public string ID { get; set; }
        public string PatientID { get; set; }
        public string PrescriptorID { get; set; }
        public string FullName { get; set; }
        public string TypeCode { get; set; }
        public string Type { get; set; }
        public string Profession { get; set; }
        public bool MainDoctor { get; set; }
    }
}
