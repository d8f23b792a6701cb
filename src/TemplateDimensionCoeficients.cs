/*
 * Length and width expansion and collapsing rates for one size.
 */
namespace P7DataCenter
{
    public class TemplateDimensionCoeficients
    {
        public string Coef_ID { get; set; }
        /// <summary>
        /// A byte, so sizes run from 0 to 255.
        /// </summary>
        public byte Coef_Size { get; set; }
        public decimal Coef_LengthExpansionRate { get; set; }
        public decimal Coef_LengthCollapsingRate { get; set; }
        public decimal Coef_WidthExpansionRate { get; set; }
        public decimal Coef_WidthCollapsingRate { get; set; }
    }
}
