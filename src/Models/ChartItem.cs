/*
 * Pairs a Display label with an integer Quantity.
 */
namespace P7DataCenter.Models
{
    public class ChartItem
    {
        public string Display { get; set; }
        public int Quantity { get; set; }
    }
}
