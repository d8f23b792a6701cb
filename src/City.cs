/*
 * A city with a string ID, a name and a postcode.
 */
namespace P7DataCenter
{
    public class City
    {
        public string City_ID { get; set; }
        public string City_Name { get; set; }
        public string City_PostCode { get; set; }
    }
}
