/*
 * An entity known here only by its string key, Enti_ID.
 */
namespace P7DataCenter
{
    public class Entitiy
    {
        public string Enti_ID { get; set; }
    }
}
