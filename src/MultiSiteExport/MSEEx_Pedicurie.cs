/*
 * Holds one pedicure exam as plain properties: notes, audit fields, a nullable int color, value
 * strings for three findings and a set of per-finding comment strings. Only Botriomycome, Cor and
 * Durillon have a value property; for the other findings the comment string is the only field.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEEx_Pedicurie
    {
        public string Exsp_AppointmentID { get; set; }
        public string Exsp_CreatedBy { get; set; }
        /// <summary>
        /// Non-nullable: DateTime.MinValue when unset, unlike the nullable UpdatedDate and
        /// ValidationDate.
        /// </summary>
        public System.DateTime Exsp_CreatedDate { get; set; }
        public Nullable<int> Exsp_Podosat6ID { get; set; }
        public string Exsp_Notes { get; set; }
        public string Exsp_Botriomycome { get; set; }
        public string Exsp_Cor { get; set; }
        public string Exsp_Durillon { get; set; }
        public string Exsp_ID { get; set; }
        /// <summary>
        /// A nullable int; nothing here maps the number to a color or limits its range.
        /// </summary>
        public Nullable<int> Exsp_color { get; set; }
        public string Ex_Title { get; set; }
        public string Papillome_Comment { get; set; }
        public string Verrue_Comment { get; set; }
        public string OeilPerdrix_Comment { get; set; }
        public string OngleIncarne_Comment { get; set; }
        public string Botriomycome_Comment { get; set; }
        public string Core_Comment { get; set; }
        public string Durillon_Comment { get; set; }
        public string Inflamation_Comment { get; set; }
        public string Infection_Comment { get; set; }
        public string Keratose_Comment { get; set; }
        public string Mycose_Comment { get; set; }
        public string ValidatedBy { get; set; }
        public Nullable<System.DateTime> ValidationDate { get; set; }
        public string UpdatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
    }
}
