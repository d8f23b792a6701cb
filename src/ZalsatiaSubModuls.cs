/*
 * An entity known here only by its string key, SubM_ID.
 */
namespace P7DataCenter
{
    public class ZalsatiaSubModuls
    {
        public string SubM_ID { get; set; }
    }
}
