/*
 * Keeps one appointment-linked record of six named string fields, a 5 by 3 grid of Expl_Norm
 * strings, remarks, a title and created, updated and validated audit fields. Every named field and
 * every grid cell has a _Comment string beside it. An Appointment reference and three Practitioner
 * references sit alongside the matching id and name strings. No code here reads, converts or
 * validates any value, so every field accepts any string or null.
 */
namespace P7DataCenter
{
    using System;
    
    public class EX_PlumbLine
    {
        public string Expl_Scapulum { get; set; }
        public string Expl_Ceinturescapulaire { get; set; }
        public string Expl_Bassin { get; set; }
        public string Expl_Flexum { get; set; }
        public string Expl_Recurvatum { get; set; }
        public string Expl_Ceinturepelvienne { get; set; }
        /// <summary>
        /// The grid cells run from l1m1 to l5m3, with l from 1 to 5 and m from 1 to 3, giving 15
        /// separate properties. There is no indexer, so a loop over the grid must map each (l, m)
        /// pair to its property by name. In declared order the position is (l-1)*3+m, so l3m2 is
        /// cell 8.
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
        public string Expl_Remarques { get; set; }
        public string Expl_CreatedBy { get; set; }
        /// <summary>
        /// Expl_CreatedDate is non-nullable, so if it is never set it holds DateTime.MinValue,
        /// while Expl_UpdatedDate and Expl_ValidatedDate stay null.
        /// </summary>
        public System.DateTime Expl_CreatedDate { get; set; }
        public string Expl_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Expl_UpdatedDate { get; set; }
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
        public string Expl_ValidatedBy { get; set; }
        public Nullable<System.DateTime> Expl_ValidatedDate { get; set; }
    
        public virtual Appointment Appointment { get; set; }
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        public virtual Practitioner Practitioner2 { get; set; }
    }
}
