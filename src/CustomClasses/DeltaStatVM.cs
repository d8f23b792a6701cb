namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class DeltaStatVM
    {
        /// <summary>
        /// Gets or sets the value of TodaysCount.
        /// </summary>
        public int TodaysCount { get; set; }
        /// <summary>
        /// Gets or sets the value of YesterdaysCount.
        /// </summary>
        public int YesterdaysCount { get; set; }
        /// <summary>
        /// Gets the value of Delta.
        /// </summary>
        public int Delta { get { return this.TodaysCount - this.YesterdaysCount; } }
    }
}
