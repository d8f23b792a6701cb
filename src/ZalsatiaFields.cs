/*
 * An entity known here only by its string key, Field_ID.
 */
namespace P7DataCenter
{
    public class ZalsatiaFields
    {
        public string Field_ID { get; set; }
    }
}
