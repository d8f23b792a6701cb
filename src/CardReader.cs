/*
 * An entity known here only by its string key, Card_ID.
 */
namespace P7DataCenter
{
    public class CardReader
    {
        public string Card_ID { get; set; }
    }
}
