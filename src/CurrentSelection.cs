/*
 * A selection row keyed by Select_ID that holds practitioner, PC name, patient, appointment and
 * location values, plus Patient and Appointment navigation properties.
 */
namespace P7DataCenter
{
    public class CurrentSelection
    {
        public string Select_ID { get; set; }
        public string Select_PractitionerID { get; set; }
        public string Select_PCName { get; set; }
        public string Select_PatientID { get; set; }
        public string Select_AppointmentID { get; set; }
        public string Select_Location { get; set; }
    
        public virtual Patient Patient { get; set; }
        public virtual Appointment Appointment { get; set; }
    }
}
