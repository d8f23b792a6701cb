/*
 * An entity known here only by its string key, Exgl_ID.
 */
namespace P7DataCenter
{
    public class ExamGlobal
    {
        public string Exgl_ID { get; set; }
    }
}
