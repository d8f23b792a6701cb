using System;

namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class ReminderVM : Reminder
    {
        /// <summary>
        /// Gets or sets the value of PatientName.
        /// </summary>
        public string PatientName { get; set; }
        /// <summary>
        /// Gets or sets the value of PractitionerName.
        /// </summary>
        public string PractitionerName { get; set; }
        /// <summary>
        /// Gets or sets the value of LastAppointmentDate.
        /// </summary>
        public DateTime? LastAppointmentDate { get; set; }
    }
}
