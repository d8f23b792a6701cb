using System;

namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class ImpressionConsultationVM
    {
        /// <summary>
        /// Gets or sets the value of AppointmentID.
        /// </summary>
        public string AppointmentID { get; set; }
        /// <summary>
        /// Gets or sets the value of PatientID.
        /// </summary>
        public string PatientID { get; set; }
        /// <summary>
        /// Gets or sets the value of Patient.
        /// </summary>
        public string Patient { get; set; }
        /// <summary>
        /// Gets or sets the value of BirthDate.
        /// </summary>
        public DateTime? BirthDate { get; set; }
        /// <summary>
        /// Gets the value of Display.
        /// </summary>
        public string Display { get { return this.Patient + " (" + string.Format("{0:dd/MM/yyyy}", this.BirthDate) + ")"; } }
        /// <summary>
        /// Gets or sets the value of Start.
        /// </summary>
        public DateTime Start { get; set; }
        /// <summary>
        /// Gets or sets the value of Duration.
        /// </summary>
        public int Duration { get; set; }
        /// <summary>
        /// Gets the value of SearchColumn.
        /// </summary>
        public string SearchColumn
        {
            // Concatenation turns a null Patient into an empty string, so the result then starts
            // with a single space instead of throwing.
            get
            {
                // The 24-hour HH:mm part lets two appointments for the same patient on one day
                // still differ in this search text. In a .NET custom format, "/" is replaced by
                // the current culture's date separator, so the separator shown can vary by
                // culture.
                return this.Patient + " " + string.Format("{0:dd/MM/yyyy HH:mm}", this.Start);
            }

        }
    }
}
