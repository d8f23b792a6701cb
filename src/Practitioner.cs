/*
 * Holds one practitioner's identity, contact, login, agenda and account fields as plain settable
 * properties. It also holds navigation collections to the exams, appointments, patients, acts,
 * workshop projects, templates, selections and locked records tied to that practitioner. The
 * constructor is the only logic: it gives every collection an empty set, so the object is usable
 * as soon as it is built. Nothing here checks or links the ID fields; they are plain strings whose
 * consistency is left to whoever fills them.
 */
using System;
using System.Collections.Generic;

namespace P7DataCenter
{
    public  class Practitioner
    {
        /// <summary>
        /// Every ICollection property below gets its own empty HashSet here, so callers can Add to
        /// or enumerate any of them on a fresh instance without a null check; Profils, the one
        /// single-valued navigation, is not set and starts null.
        /// </summary>
        public Practitioner()
        {
            this.CurrentSelection = new HashSet<CurrentSelection>();
            this.ZalsatiaReportTemplateStaticContent = new HashSet<ZalsatiaReportTemplateStaticContent>();
            this.WorkshopProjectTemplate = new HashSet<WorkshopProjectTemplate>();
            this.ActeDetail = new HashSet<ActeDetail>();
            // ActeDetail, ActeDetail1 and ActeDetail2 are separate sets of the same element type,
            // and the same pattern repeats for EX_Body, EX_Marche, EX_Pedicurie, EX_PlumbLine,
            // EX_Shoe, EXPodoscopic, Patient and Appointment; each numbered collection is filled
            // on its own and none reflects the others.
            this.ActeDetail1 = new HashSet<ActeDetail>();
            this.ActeDetail2 = new HashSet<ActeDetail>();
            this.Appointment = new HashSet<Appointment>();
            this.EX_Body = new HashSet<EX_Body>();
            this.EX_Body1 = new HashSet<EX_Body>();
            this.EX_Body2 = new HashSet<EX_Body>();
            this.EX_Body3 = new HashSet<EX_Body>();
            this.EX_Marche = new HashSet<EX_Marche>();
            this.EX_Marche1 = new HashSet<EX_Marche>();
            this.EX_Marche2 = new HashSet<EX_Marche>();
            this.EX_Pedicurie = new HashSet<EX_Pedicurie>();
            this.EX_Pedicurie1 = new HashSet<EX_Pedicurie>();
            this.EX_Pedicurie2 = new HashSet<EX_Pedicurie>();
            this.EX_PlumbLine = new HashSet<EX_PlumbLine>();
            this.EX_PlumbLine1 = new HashSet<EX_PlumbLine>();
            this.EX_PlumbLine2 = new HashSet<EX_PlumbLine>();
            this.EX_Shoe = new HashSet<EX_Shoe>();
            this.EX_Shoe1 = new HashSet<EX_Shoe>();
            this.EX_Shoe2 = new HashSet<EX_Shoe>();
            this.EXPodoscopic = new HashSet<EXPodoscopic>();
            this.EXPodoscopic1 = new HashSet<EXPodoscopic>();
            this.EXPodoscopic2 = new HashSet<EXPodoscopic>();
            this.Patient = new HashSet<Patient>();
            this.Patient1 = new HashSet<Patient>();
            this.Patient2 = new HashSet<Patient>();
            this.Appointment1 = new HashSet<Appointment>();
            this.Appointment2 = new HashSet<Appointment>();
            this.Appointment4 = new HashSet<Appointment>();
            this.Appointment5 = new HashSet<Appointment>();
            this.Appointment6 = new HashSet<Appointment>();
            this.LockedRecords = new HashSet<LockedRecords>();
            this.WorkshopProject = new HashSet<WorkshopProject>();
            this.WorkshopProject1 = new HashSet<WorkshopProject>();
        }

        /// <summary>
        /// Key of the record as a string; the class puts no format or non-empty rule on it.
        /// </summary>
        public string Prac_ID { get; set; }
        public string Prac_FirstName { get; set; }
        public string Prac_LastName { get; set; }
        /// <summary>
        /// Stored on its own beside the first and last name; nothing here rebuilds it when either
        /// of them changes, so all three must be set together.
        /// </summary>
        public string Prac_FullName { get; set; }
        public string Prac_MailAddress { get; set; }
        public string Prac_Title { get; set; }
        public string Prac_Status { get; set; }
        public string Prac_IDNumber { get; set; }
        public string Prac_Speciality { get; set; }
        public string Prac_Address1 { get; set; }
        public string Prac_Address2 { get; set; }
        public string Prac_PostCode { get; set; }
        public string Prac_CityID { get; set; }
        public string Prac_PhoneNumber { get; set; }
        public string Prac_MobileNumber { get; set; }
        public string Prac_Fax { get; set; }
        public string Prac_Login { get; set; }
        public string Prac_AgendaColor { get; set; }
        public string Prac_Language { get; set; }
        public string Prac_CreatedBy { get; set; }
        /// <summary>
        /// Audit values are nullable, so a record may carry none of them; the class does not fill
        /// them itself.
        /// </summary>
        public Nullable<System.DateTime> Prac_CreatedDate { get; set; }
        public string Prac_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Prac_UpdatedDate { get; set; }
        /// <summary>
        /// Nullable flags have three states (null, false, true); the class gives no default, so a
        /// fresh instance has null in each.
        /// </summary>
        public Nullable<bool> Prac_Deleted { get; set; }
        public Nullable<bool> Prac_Synchronised { get; set; }
        public string Prac_Password { get; set; }
        public string Prac_Type { get; set; }
        /// <summary>
        /// Agency and headquarters are held only as string IDs; this class has no navigation object
        /// for them.
        /// </summary>
        public string Prac_AgencyID { get; set; }
        /// <summary>
        /// Identifier carried over from the earlier Telderex6 data; null when the record has no
        /// such counterpart.
        /// </summary>
        public Nullable<int> Prac_Telderex6ID { get; set; }
        public string Prac_HeadQuarterID { get; set; }
        public string Prac_Signature { get; set; }
        public string Prac_Gender { get; set; }
        public Nullable<bool> Prac_IsAdmin { get; set; }
        public string Prac_Country { get; set; }
        public string Prac_RPPSNumber { get; set; }
        public string Prac_ProfilID { get; set; }
        public string Prac_ClientAccountNumber { get; set; }

        /// <summary>
        /// Collections are virtual and typed as ICollection, so a subclass may override them, and
        /// any ICollection, or null, can be assigned over the HashSet set in the constructor.
        /// </summary>
        public virtual ICollection<CurrentSelection> CurrentSelection { get; set; }
        public virtual ICollection<ZalsatiaReportTemplateStaticContent> ZalsatiaReportTemplateStaticContent { get; set; }
        public virtual ICollection<WorkshopProjectTemplate> WorkshopProjectTemplate { get; set; }
        /// <summary>
        /// Single related Profils object; left null by the constructor, so check it before use.
        /// </summary>
        public virtual Profils Profils { get; set; }
        public virtual ICollection<ActeDetail> ActeDetail { get; set; }
        public virtual ICollection<ActeDetail> ActeDetail1 { get; set; }
        public virtual ICollection<ActeDetail> ActeDetail2 { get; set; }
        public virtual ICollection<Appointment> Appointment { get; set; }
        public virtual ICollection<EX_Body> EX_Body { get; set; }
        public virtual ICollection<EX_Body> EX_Body1 { get; set; }
        public virtual ICollection<EX_Body> EX_Body2 { get; set; }
        public virtual ICollection<EX_Body> EX_Body3 { get; set; }
        public virtual ICollection<EX_Marche> EX_Marche { get; set; }
        public virtual ICollection<EX_Marche> EX_Marche1 { get; set; }
        public virtual ICollection<EX_Marche> EX_Marche2 { get; set; }
        public virtual ICollection<EX_Pedicurie> EX_Pedicurie { get; set; }
        public virtual ICollection<EX_Pedicurie> EX_Pedicurie1 { get; set; }
        public virtual ICollection<EX_Pedicurie> EX_Pedicurie2 { get; set; }
        public virtual ICollection<EX_PlumbLine> EX_PlumbLine { get; set; }
        public virtual ICollection<EX_PlumbLine> EX_PlumbLine1 { get; set; }
        public virtual ICollection<EX_PlumbLine> EX_PlumbLine2 { get; set; }
        public virtual ICollection<EX_Shoe> EX_Shoe { get; set; }
        public virtual ICollection<EX_Shoe> EX_Shoe1 { get; set; }
        public virtual ICollection<EX_Shoe> EX_Shoe2 { get; set; }
        public virtual ICollection<EXPodoscopic> EXPodoscopic { get; set; }
        public virtual ICollection<EXPodoscopic> EXPodoscopic1 { get; set; }
        public virtual ICollection<EXPodoscopic> EXPodoscopic2 { get; set; }
        public virtual ICollection<Patient> Patient { get; set; }
        public virtual ICollection<Patient> Patient1 { get; set; }
        public virtual ICollection<Patient> Patient2 { get; set; }
        public virtual ICollection<Appointment> Appointment1 { get; set; }
        public virtual ICollection<Appointment> Appointment2 { get; set; }
        public virtual ICollection<Appointment> Appointment4 { get; set; }
        public virtual ICollection<Appointment> Appointment5 { get; set; }
        public virtual ICollection<Appointment> Appointment6 { get; set; }
        /// <summary>
        /// Locked records attached to this practitioner; like the other sets it starts empty, not
        /// null, until reassigned.
        /// </summary>
        public virtual ICollection<LockedRecords> LockedRecords { get; set; }
        public virtual ICollection<WorkshopProject> WorkshopProject { get; set; }
        public virtual ICollection<WorkshopProject> WorkshopProject1 { get; set; }
    }
}
