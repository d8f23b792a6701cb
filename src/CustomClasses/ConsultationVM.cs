namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class ConsultationVM
    {
        /// <summary>
        /// Gets or sets the value of Time.
        /// </summary>
        public string Time { get; set; }
        /// <summary>
        /// Gets or sets the value of FirstLine.
        /// </summary>
        public string FirstLine { get; set; }
        /// <summary>
        /// Gets or sets the value of SecondLine.
        /// </summary>
        public string SecondLine { get; set; }
    }
}
