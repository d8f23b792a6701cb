using System;

namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class AppointmentSlot
    {
        /// <summary>
        /// Gets or sets the value of Start Date.
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Gets or sets the value of Duration.
        /// </summary>
        public int Duration { get; set; }
        /// <summary>
        /// Gets or sets the value of End Date.
        /// </summary>
        public DateTime EndDate { get; set; }
    }
}
