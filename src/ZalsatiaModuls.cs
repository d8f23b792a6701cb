/*
 * An entity known here only by its string key, Mod_ID.
 */
namespace P7DataCenter
{
    public class ZalsatiaModuls
    {
        public string Mod_ID { get; set; }
    }
}
