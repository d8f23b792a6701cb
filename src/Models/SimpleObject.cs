/*
 * Wraps a single Code string, which is set through the constructor or the property.
 */
namespace P7DataCenter.Models
{
    public class SimpleObject
    {
        public string Code { get; set; }

        public SimpleObject()
        {
        }

        public SimpleObject(string code)
        {
            Code = code;
        }
    }
}
