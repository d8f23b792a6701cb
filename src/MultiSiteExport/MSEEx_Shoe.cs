/*
 * Holds one shoe exam as plain properties: wear observation strings, each with a _Comment
 * companion, notes, audit fields, shoe details and a validation pair. Shoe details are free text,
 * so there is no enforced link to the brand or model lists.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEEx_Shoe
    {
        public string Exsh_Supination { get; set; }
        public string Exsh_Medial { get; set; }
        public string Exsh_Pronation { get; set; }
        public string Exsh_Empeigne { get; set; }
        public string Exsh_CExtern { get; set; }
        public string Exsh_CIntern { get; set; }
        public string Exsh_Interne { get; set; }
        public string Exsh_Externe { get; set; }
        public string Exsh_InterneBas { get; set; }
        public string Exsh_ExterneBas { get; set; }
        public string Exsh_MedialBas { get; set; }
        public string Exsh_Notes { get; set; }
        /// <summary>
        /// Non-nullable: DateTime.MinValue when unset, unlike the nullable update and validation
        /// dates.
        /// </summary>
        public System.DateTime Exsh_CreatedDate { get; set; }
        public string Exsh_CreatedBy { get; set; }
        public Nullable<System.DateTime> Exsh_UpdatedDate { get; set; }
        public string Exsh_UpdatedBy { get; set; }
        public string Exsh_AppointmentID { get; set; }
        public Nullable<int> Exsh_Podosat6ID { get; set; }
        public string Exsh_ID { get; set; }
        public string Ex_Title { get; set; }
        public string Exsh_Supination_Comment { get; set; }
        public string Exsh_Medial_Comment { get; set; }
        public string Exsh_Pronation_Comment { get; set; }
        public string Exsh_Empeigne_Comment { get; set; }
        public string Exsh_CExtern_Comment { get; set; }
        public string Exsh_CIntern_Comment { get; set; }
        public string Exsh_Interne_Comment { get; set; }
        public string Exsh_Externe_Comment { get; set; }
        public string Exsh_InterneBas_Comment { get; set; }
        public string Exsh_ExterneBas_Comment { get; set; }
        public string Exsh_MedialBas_Comment { get; set; }
        /// <summary>
        /// Brand and Model are plain strings; nothing here requires them to match an
        /// MSEEx_ShoeBrands or MSEEx_ShoeModels ID or name, and they are not checked against each
        /// other.
        /// </summary>
        public string Brand { get; set; }
        public string Model { get; set; }
        public string InsoleType { get; set; }
        public string ShoeType { get; set; }
        /// <summary>
        /// Unprefixed validation pair, set independently of each other.
        /// </summary>
        public string ValidatedBy { get; set; }
        public Nullable<System.DateTime> ValidationDate { get; set; }
    }
}
