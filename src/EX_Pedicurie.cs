/*
 * Stores one appointment-linked record with a few named string fields, eleven _Comment strings, a
 * nullable colour integer and audit fields, and owns a set of EX_SubPedicurie rows. The
 * constructor creates that set empty, so a new instance can take child rows at once. Each child
 * points back through its own EX_Pedicurie reference, which this class does not set.
 */
namespace P7DataCenter
{
    using System;
    using System.Collections.Generic;
    
    public class EX_Pedicurie
    {
        public EX_Pedicurie()
        {
            // The HashSet compares EX_SubPedicurie items by reference because that class does not
            // override Equals. Adding the same instance twice keeps one entry, while two instances
            // with equal Exsp_ID values both stay.
            this.EX_SubPedicurie = new HashSet<EX_SubPedicurie>();
        }
    
        public string Exsp_AppointmentID { get; set; }
        public string Exsp_CreatedBy { get; set; }
        public System.DateTime Exsp_CreatedDate { get; set; }
        public Nullable<int> Exsp_Podosat6ID { get; set; }
        public string Exsp_Notes { get; set; }
        public string Exsp_Botriomycome { get; set; }
        public string Exsp_Cor { get; set; }
        public string Exsp_Durillon { get; set; }
        public string Exsp_ID { get; set; }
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
    
        public virtual ICollection<EX_SubPedicurie> EX_SubPedicurie { get; set; }
        public virtual Appointment Appointment { get; set; }
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        public virtual Practitioner Practitioner2 { get; set; }
    }
}
