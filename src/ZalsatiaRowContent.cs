/*
 * Content keyed by Cont_ID and placed in a row by Cont_RowID.
 */
namespace P7DataCenter
{
    public class ZalsatiaRowContent
    {
        public string Cont_ID { get; set; }
        public string Cont_RowID { get; set; }
    }
}
