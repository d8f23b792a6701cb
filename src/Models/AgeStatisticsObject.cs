/*
 * Pairs an integer Display value with an integer Quantity.
 */
namespace P7DataCenter.Models
{
    public class AgeStatisticsObject
    {
        public int Display { get; set; }
        public int Quantity { get; set; }
    }
}
