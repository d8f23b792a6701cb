namespace P7DataCenter
{
    /// <summary>
    /// The Agen_ columns are those VPractitioner joins in.
    /// </summary>
    public class Agency
    {
        public string Agen_ID { get; set; }
        public string Agen_Name { get; set; }
        public string Agen_Type { get; set; }
        public string Agen_Address { get; set; }
        public string Agen_PostCode { get; set; }
        public string Agen_PhoneNumber { get; set; }
        public string Agen_MobileNumber { get; set; }
        public string Agen_MailAddress { get; set; }
    }
}
