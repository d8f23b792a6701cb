namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class CaptionVM
    {
        /// <summary>
        /// Gets or sets the value of Family.
        /// </summary>
        public string Family { get; set; }
        /// <summary>
        /// Gets or sets the value of Code.
        /// </summary>
        public string Code { get; set; }
        /// <summary>
        /// Gets or sets the value of Display.
        /// </summary>
        public string Display { get; set; }
        /// <summary>
        /// Gets or sets the value of Order.
        /// </summary>
        public int Order { get; set; }
    }
}
