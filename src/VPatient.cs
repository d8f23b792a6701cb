namespace P7DataCenter
{
    /// <summary>
    /// Read-only patient view; nothing in this library reads its columns yet.
    /// </summary>
    public class VPatient
    {
        public string Pati_ID { get; set; }
        public string Pati_FullName { get; set; }
    }
}
