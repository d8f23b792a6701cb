using System;

namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class ReportLegendVM
    {
        /// <summary>
        /// Gets or sets the value of Display.
        /// </summary>
        public string Display { get; set; }
        /// <summary>
        /// Gets or sets the value of Type.
        /// </summary>
        public string Type { get; set; }
    }
}
