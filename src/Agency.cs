namespace P7DataCenter
{
    /// <summary>
    /// An agency (site); the table's other columns are read by the VPractitioner view alone.
    /// </summary>
    public class Agency
    {
        public string Agen_ID { get; set; }
    }
}
