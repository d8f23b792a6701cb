/*
 * Holds one plumb line exam as plain properties: six named observations, a grid of numbered norm
 * strings, remarks, audit fields and a validation pair. Every value property has a same-named
 * _Comment companion, and none of them are checked or linked to one another.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEEx_PlumbLine
    {
        public string Expl_Scapulum { get; set; }
        public string Expl_Ceinturescapulaire { get; set; }
        public string Expl_Bassin { get; set; }
        public string Expl_Flexum { get; set; }
        public string Expl_Recurvatum { get; set; }
        public string Expl_Ceinturepelvienne { get; set; }
        /// <summary>
        /// The norm cells are named by two indices, l from 1 to 5 and m from 1 to 3, giving 15
        /// separate strings rather than an array; code walking the grid must list them or build the
        /// name, e.g. l2 with m3 gives Expl_Norm_l2m3.
        /// </summary>
        public string Expl_Norm_l1m1 { get; set; }
        public string Expl_Norm_l1m2 { get; set; }
        public string Expl_Norm_l1m3 { get; set; }
        public string Expl_Norm_l2m1 { get; set; }
        public string Expl_Norm_l2m2 { get; set; }
        public string Expl_Norm_l2m3 { get; set; }
        public string Expl_Norm_l3m1 { get; set; }
        public string Expl_Norm_l3m2 { get; set; }
        public string Expl_Norm_l3m3 { get; set; }
        public string Expl_Norm_l4m1 { get; set; }
        public string Expl_Norm_l4m2 { get; set; }
        public string Expl_Norm_l4m3 { get; set; }
        public string Expl_Norm_l5m1 { get; set; }
        public string Expl_Norm_l5m2 { get; set; }
        public string Expl_Norm_l5m3 { get; set; }
        /// <summary>
        /// Remarks have no _Comment companion, unlike every observation and grid cell.
        /// </summary>
        public string Expl_Remarques { get; set; }
        public string Expl_CreatedBy { get; set; }
        /// <summary>
        /// Non-nullable: DateTime.MinValue when unset, so a null check cannot detect a missing
        /// creation date.
        /// </summary>
        public System.DateTime Expl_CreatedDate { get; set; }
        public string Expl_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Expl_UpdatedDate { get; set; }
        /// <summary>
        /// Plain string link to an appointment, not checked here.
        /// </summary>
        public string Expl_AppointmentID { get; set; }
        public Nullable<int> Expl_Podosat6ID { get; set; }
        public string Expl_ID { get; set; }
        public string Ex_Title { get; set; }
        public string Expl_Scapulum_Comment { get; set; }
        public string Expl_Ceinturescapulaire_Comment { get; set; }
        public string Expl_Bassin_Comment { get; set; }
        public string Expl_Flexum_Comment { get; set; }
        public string Expl_Recurvatum_Comment { get; set; }
        public string Expl_Ceinturepelvienne_Comment { get; set; }
        /// <summary>
        /// The comment grid mirrors the norm grid cell for cell, 15 strings with the same l and m
        /// indices.
        /// </summary>
        public string Expl_Norm_l1m1_Comment { get; set; }
        public string Expl_Norm_l1m2_Comment { get; set; }
        public string Expl_Norm_l1m3_Comment { get; set; }
        public string Expl_Norm_l2m1_Comment { get; set; }
        public string Expl_Norm_l2m2_Comment { get; set; }
        public string Expl_Norm_l2m3_Comment { get; set; }
        public string Expl_Norm_l3m1_Comment { get; set; }
        public string Expl_Norm_l3m2_Comment { get; set; }
        public string Expl_Norm_l3m3_Comment { get; set; }
        public string Expl_Norm_l4m1_Comment { get; set; }
        public string Expl_Norm_l4m2_Comment { get; set; }
        public string Expl_Norm_l4m3_Comment { get; set; }
        public string Expl_Norm_l5m1_Comment { get; set; }
        public string Expl_Norm_l5m2_Comment { get; set; }
        public string Expl_Norm_l5m3_Comment { get; set; }
        /// <summary>
        /// Name and date are independent; either can be set while the other stays null.
        /// </summary>
        public string Expl_ValidatedBy { get; set; }
        public Nullable<System.DateTime> Expl_ValidatedDate { get; set; }
    }
}
