/*
 * Per-practitioner setting for one column: which column, its nullable display order (0 to 255) and
 * its nullable width.
 */
using System;

namespace P7DataCenter
{
    public class Practitioner_Columns
    {
        #region Properties
        public string Prco_ID { get; set; }
        public string Prco_PractitionerID { get; set; }
        public string Prco_ColumnID { get; set; }
        public Nullable<byte> Prco_Order { get; set; }
        public Nullable<int> Prco_Width { get; set; }

        #endregion
    }
}
