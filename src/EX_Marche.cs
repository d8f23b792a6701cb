/*
 * Carries one appointment-linked record of seventeen named string fields, each paired with a
 * _Comment string, plus remarks, a title and created, updated and validated audit fields. Next to
 * the id and name strings it holds references to an Appointment and three Practitioners. The class
 * never links a reference to its id string, so either side can be set alone.
 */
namespace P7DataCenter
{
    using System;
    
    public class EX_Marche
    {
        public string Exma_AppointmentID { get; set; }
        public string Mediopied { get; set; }
        public string Neutre { get; set; }
        public string Instabilite { get; set; }
        public string Lateral { get; set; }
        public string Posterieure { get; set; }
        public string Mediale { get; set; }
        public string Antalgique { get; set; }
        public string Withcanne { get; set; }
        public string Boiterie { get; set; }
        public string Steppage { get; set; }
        public string Externe { get; set; }
        public string Physiologique { get; set; }
        public string Parallele { get; set; }
        public string Interne { get; set; }
        public string Hyperpronation { get; set; }
        public string Physiologiquedigit { get; set; }
        public string Supination { get; set; }
        public string Remarques { get; set; }
        public string UpdatedBy { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        /// <summary>
        /// CreatedDate is non-nullable, so a record built without setting it carries
        /// DateTime.MinValue instead of null, unlike UpdatedDate and ValidationDate.
        /// </summary>
        public System.DateTime CreatedDate { get; set; }
        public Nullable<int> Podosat6ID { get; set; }
        public string Exma_ID { get; set; }
        public string Ex_Title { get; set; }
        /// <summary>
        /// Each _Comment property pairs by name with the field of the same stem, such as Mediopied
        /// with Mediopied_Comment. The pairing is only a naming rule, so renaming one side leaves
        /// the other unchanged.
        /// </summary>
        public string Mediopied_Comment { get; set; }
        public string Neutre_Comment { get; set; }
        public string Instabilite_Comment { get; set; }
        public string Lateral_Comment { get; set; }
        public string Posterieure_Comment { get; set; }
        public string Mediale_Comment { get; set; }
        public string Antalgique_Comment { get; set; }
        public string Withcanne_Comment { get; set; }
        public string Boiterie_Comment { get; set; }
        public string Steppage_Comment { get; set; }
        public string Externe_Comment { get; set; }
        public string Physiologique_Comment { get; set; }
        public string Parallele_Comment { get; set; }
        public string Interne_Comment { get; set; }
        public string Hyperpronation_Comment { get; set; }
        public string Physiologiquedigit_Comment { get; set; }
        public string Supination_Comment { get; set; }
        public string ValidatedBy { get; set; }
        public Nullable<System.DateTime> ValidationDate { get; set; }
    
        /// <summary>
        /// These references are declared virtual, so a derived type can override them.
        /// Practitioner, Practitioner1 and Practitioner2 are distinct slots, and nothing here says
        /// which one matches CreatedBy, UpdatedBy or ValidatedBy.
        /// </summary>
        public virtual Appointment Appointment { get; set; }
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        public virtual Practitioner Practitioner2 { get; set; }
    }
}
