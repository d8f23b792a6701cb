/*
 * An entity known here only by its string key, Cufi_ID.
 */
namespace P7DataCenter
{
    public class CustomFields
    {
        public string Cufi_ID { get; set; }
    }
}
