/*
 * An entity known here only by its string key, Bank_ID.
 */
namespace P7DataCenter
{
    public class Bank
    {
        public string Bank_ID { get; set; }
    }
}
