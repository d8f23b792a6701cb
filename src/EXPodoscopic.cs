namespace P7DataCenter
{
    /// <summary>
    /// The podoscopic examination: its columns are those that MSEEx_Podoscopique carries for the
    /// multi-site export.
    /// </summary>
    public class EXPodoscopic : MultiSiteExport.MSEEx_Podoscopique
    {
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        public virtual Practitioner Practitioner2 { get; set; }
    }
}
