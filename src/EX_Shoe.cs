/*
 * Holds one appointment-linked record of eleven named string fields, each with a matching _Comment
 * string, plus notes, brand, model, insole type, shoe type and audit fields. Brand and Model are
 * plain strings with no reference to Ex_ShoeBrands or Ex_ShoeModels. Nothing here checks that a
 * value matches a listed brand or model, and the other fields are equally unchecked.
 */
namespace P7DataCenter
{
    using System;
    
    public class EX_Shoe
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
        /// This date is non-nullable, so an unset creation date is DateTime.MinValue rather than
        /// null, whereas Exsh_UpdatedDate and ValidationDate are nullable.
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
        public string Brand { get; set; }
        public string Model { get; set; }
        public string InsoleType { get; set; }
        public string ShoeType { get; set; }
        public string ValidatedBy { get; set; }
        public Nullable<System.DateTime> ValidationDate { get; set; }
    
        /// <summary>
        /// Three Practitioner slots sit beside the Exsh_CreatedBy, Exsh_UpdatedBy and ValidatedBy
        /// strings, and the class keeps no link between a slot and a string.
        /// </summary>
        public virtual Appointment Appointment { get; set; }
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        public virtual Practitioner Practitioner2 { get; set; }
    }
}
