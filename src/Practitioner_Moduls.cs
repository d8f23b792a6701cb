/*
 * Links a practitioner to one menu button, with a nullable order byte (0 to 255) and a nullable
 * required flag.
 */
using System;

namespace P7DataCenter
{
    public partial class Practitioner_Moduls
    {
        #region Properties
        public string PrMd_ID { get; set; }
        public string PrMd_PractitionerID { get; set; }
        public string PrMd_MenuButtonID { get; set; }
        public Nullable<byte> PrMd_Order { get; set; }
        public Nullable<bool> PrMd_Required { get; set; }
        #endregion

    }
}
