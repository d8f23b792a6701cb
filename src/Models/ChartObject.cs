/*
 * Carries two text values together with an integer value and a double value.
 */
namespace P7DataCenter.Models
{
    public class ChartObject
    {
        public string Text { get; set; }
        public string LabelText { get; set; }
        public int Value { get; set; }
        public double DoubleValue { get; set; }
    }
}
