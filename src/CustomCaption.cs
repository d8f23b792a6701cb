namespace P7DataCenter
{
    /// <summary>
    /// A caption in every language: the columns that MSECustomCaption carries for the multi-site
    /// export, and its code.
    /// </summary>
    public class CustomCaption : MultiSiteExport.MSECustomCaption
    {
        public string Capt_Code { get; set; }
    }
}
