namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class CustomItem
    {
        /// <summary>
        /// Gets or sets the value of Value.
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// Gets or sets the value of Display.
        /// </summary>
        public string Display { get; set; }
        /// <summary>
        /// Gets or sets the value of CombinedValue.
        /// </summary>
        public string CombinedValue { get; set; }
        /// <summary>
        /// Gets or sets the value of Tag.
        /// </summary>
        public string Tag { get; set; }
        /// <summary>
        /// Gets or sets the value of AnyValue.
        /// </summary>
        public object AnyValue { get; set; }
        /// <summary>
        /// Initializes a new instance of the P7DataCenter.CustomClasses.CustomItem class.
        /// </summary>
        public CustomItem(string value, string display)
        {
            // Only Value and Display are set here. CombinedValue, Tag and AnyValue stay null until
            // a caller assigns them, so code reading those members must cope with null on items
            // built through this constructor.
            this.Value = value;
            this.Display = display;
        }
        /// <summary>
        /// Initializes a new instance of the P7DataCenter.CustomClasses.CustomItem class.
        /// </summary>
        public CustomItem()
        {
        }
    }
}
