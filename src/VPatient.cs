namespace P7DataCenter
{
    /// <summary>
    /// Read-only patient view.
    /// </summary>
    public class VPatient
    {
        public string Pati_ID { get; set; }
    }
}
