/*
 * A header with a code, nullable maximum and calculated scores, an info link, display text and a
 * non-nullable decimal ResponseCoef.
 */
namespace P7DataCenter.Models
{
    public class EpHeaderVM
    {
        public string Preh_ID { get; set; }
        public string Preh_Code { get; set; }
        public int? Preh_MaxScore { get; set; }
        public int? CalculatedScore { get; set; }
        public string InfoLink { get; set; }
        public string Display { get; set; }
        public decimal ResponseCoef { get; set; }
    }
}
