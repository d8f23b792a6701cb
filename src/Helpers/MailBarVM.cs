/*
 * Holds three mail address strings: patient, family doctor and practitioner.
 */
namespace P7DataCenter.Helpers
{
    public class MailBarVM
    {
        public string PatientMail { get; set; }
        public string FamilyDoctorMail { get; set; }
        public string PractitionerMail { get; set; }
    }
}
