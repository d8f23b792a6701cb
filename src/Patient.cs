/*
 * A patient record reached through the Podosat7Entities.Patient set. It holds identity and contact
 * details, clinical and lifestyle text, audit and sync flags, several external IDs, and navigation
 * properties to CurrentSelection, two Foyer collections, PatientEvents and three Practitioner
 * references. The constructor gives each of the four collections an empty set, so a new Patient
 * can take related items before it is saved. Scalar fields start at their defaults, which is null
 * for strings and nullables.
 */
using System;
using System.Collections.Generic;

namespace P7DataCenter
{
    public class Patient
    {
        public Patient()
        {
            // Sets are used rather than lists. PatientEvents defines no equality of its own, so
            // adding the same PatientEvents object twice leaves only one entry.
            this.CurrentSelection = new HashSet<CurrentSelection>();
            this.Foyer = new HashSet<Foyer>();
            this.Foyer1 = new HashSet<Foyer>();
            this.PatientEvents = new HashSet<PatientEvents>();
        }

        /// <summary>
        /// The key is a string with no default value, so a new Patient has a null ID until one is
        /// assigned.
        /// </summary>
        public string Pati_ID { get; set; }
        public string Pati_FirstName { get; set; }
        public string Pati_BirthName { get; set; }
        public string Pati_LastName { get; set; }
        /// <summary>
        /// Not nullable: if the birth date is never assigned it reads DateTime.MinValue rather than
        /// null, so a null check cannot detect a missing date.
        /// </summary>
        public System.DateTime Pati_BirthDate { get; set; }
        public string Pati_Gender { get; set; }
        public string Pati_Address { get; set; }
        public string Pati_PostCode { get; set; }
        public string Pati_CityID { get; set; }
        public string Pati_PhoneNumber { get; set; }
        public string Pati_MobileNumber { get; set; }
        public string Pati_Sport1 { get; set; }
        public string Pati_Sport2 { get; set; }
        public string Pati_Profession { get; set; }
        public string Pati_Title { get; set; }
        public string Pati_FirstNameIfDiff { get; set; }
        public string Pati_LastNameIfDiff { get; set; }
        public string Pati_SecurityNumber { get; set; }
        public string Pati_MailAddress { get; set; }
        public string Pati_PracticionerID { get; set; }
        public string Pati_Remark { get; set; }
        public string Pati_CreatedBy { get; set; }
        public System.DateTime Pati_CreatedDate { get; set; }
        public string Pati_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Pati_UpdatedDate { get; set; }
        /// <summary>
        /// Nullable flags have three states. In C#, Pati_Deleted == false skips rows that hold
        /// null, while Pati_Deleted != true keeps them.
        /// </summary>
        public Nullable<bool> Pati_Deleted { get; set; }
        public Nullable<bool> Pati_Synchronised { get; set; }
        public Nullable<int> Pati_Podosat6ID { get; set; }
        public string Pati_AgencyID { get; set; }
        /// <summary>
        /// Decimals hold values such as 42.5 exactly. Pati_IMC, by contrast, is plain text, and
        /// this class does not compute it from Pati_Weight and Pati_Height.
        /// </summary>
        public Nullable<decimal> Pati_Weight { get; set; }
        public Nullable<decimal> Pati_FootSize { get; set; }
        public Nullable<decimal> Pati_Height { get; set; }
        public string Pati_HeadQuarterID { get; set; }
        public string Pati_RedFlags { get; set; }
        public string Pati_Contrindications { get; set; }
        public string Pati_Precautions { get; set; }
        public string Pati_IMC { get; set; }
        public string Pati_Alimentation { get; set; }
        public string Pati_FamilialCadre { get; set; }
        public string Pati_PhysicalActivitys { get; set; }
        public string Pati_Hobbies { get; set; }
        public string Pati_ProfessionelCadre { get; set; }
        public string Pati_Sleeping { get; set; }
        public string Pati_LifeLine { get; set; }
        /// <summary>
        /// Pati_FullName is a stored value in its own right. Nothing in this class keeps it in step
        /// when the first or last name changes.
        /// </summary>
        public string Pati_FullName { get; set; }
        public string Pati_RemindNote { get; set; }
        public string Pati_OfficeNumber { get; set; }
        public string Pati_Memo { get; set; }
        public string Pati_AnamnesisMemo { get; set; }
        public string Pati_CountryCode { get; set; }
        public Nullable<bool> Pati_SentToSigmaRS { get; set; }
        public Nullable<bool> Pati_SentToFreeStep { get; set; }
        public Nullable<int> Pati_FreeStepID { get; set; }
        public string Pati_Status { get; set; }
        public string Pati_Reason { get; set; }
        public string Pati_Various1 { get; set; }
        public string Pati_Various2 { get; set; }
        public string Pati_Various3 { get; set; }
        public string Pati_Various4 { get; set; }
        public string Pati_BirthPlace { get; set; }
        public string Pati_CarteVitaleID { get; set; }
        public Nullable<int> Pati_SigmaID { get; set; }
        public string Pati_UsedName { get; set; }
        public string Pati_ValidatedBy { get; set; }
        public Nullable<System.DateTime> Pati_ValidationDate { get; set; }
        public string Pati_ClikodocID { get; set; }
        public string Pati_DoctolibID { get; set; }

        /// <summary>
        /// Virtual, so Entity Framework can override it in a proxy subclass and load the related
        /// rows on first access. Lazy loading is on by default in EF6, and Podosat7Entities does
        /// not change that setting.
        /// </summary>
        public virtual ICollection<CurrentSelection> CurrentSelection { get; set; }
        public virtual ICollection<Foyer> Foyer { get; set; }
        public virtual ICollection<Foyer> Foyer1 { get; set; }
        public virtual ICollection<PatientEvents> PatientEvents { get; set; }
        /// <summary>
        /// Three separate relationships to Practitioner. This class does not tie any of them to a
        /// particular ID field, so check the model before relying on one.
        /// </summary>
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        public virtual Practitioner Practitioner2 { get; set; }
    }
}
