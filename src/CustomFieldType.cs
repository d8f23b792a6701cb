/*
 * An entity known here only by its string key, Cuft_ID.
 */
namespace P7DataCenter
{
    public class CustomFieldType
    {
        public string Cuft_ID { get; set; }
    }
}
