/*
 * An entity known here only by its string key, Docu_ID.
 */
namespace P7DataCenter
{
    public class Documents
    {
        public string Docu_ID { get; set; }
    }
}
