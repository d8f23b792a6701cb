/*
 * An entity known here only by its string key, Ante_ID.
 */
namespace P7DataCenter
{
    public class Antecedents
    {
        public string Ante_ID { get; set; }
    }
}
