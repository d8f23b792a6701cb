namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class to show the team status.
    /// </summary>
    public class TeamStatusVM
    {
        /// <summary>
        /// Gets or sets the value of Practitioner.
        /// </summary>
        public string Practitioner { get; set; }
        /// <summary>
        /// Gets or sets the value of Status.
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Gets or sets the value of StatusText.
        /// </summary>
        public string StatusText { get; set; }
    }
}
