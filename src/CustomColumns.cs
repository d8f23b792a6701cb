/*
 * An entity known here only by its string key, Cuco_ID.
 */
namespace P7DataCenter
{
    public class CustomColumns
    {
        public string Cuco_ID { get; set; }
    }
}
