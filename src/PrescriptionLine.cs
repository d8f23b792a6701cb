/*
 * Holds display text and a nullable order for a line, plus the string key of a header in
 * Prli_HeaderID.
 */
using System;

namespace P7DataCenter
{
    public partial class PrescriptionLine
    {
        #region Properties
        public string Prli_ID { get; set; }
        public string Prli_HeaderID { get; set; }
        public Nullable<int> Prli_Order { get; set; }
        public string Prli_Display { get; set; }
        #endregion

    }
}
