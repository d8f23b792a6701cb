/*
 * A template entry made of an ID and display text.
 */
namespace P7DataCenter.Models
{
    public class TemplateVM
    {
        public string ID { get; set; }
        public string Display { get; set; }
    }
}
