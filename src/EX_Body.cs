namespace P7DataCenter
{
    /// <summary>
    /// The body examination: its columns are those that MSEEx_Body carries for the multi-site export.
    /// </summary>
    public class EX_Body : MultiSiteExport.MSEEx_Body
    {
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        public virtual Practitioner Practitioner2 { get; set; }
        public virtual Practitioner Practitioner3 { get; set; }
    }
}
