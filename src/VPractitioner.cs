/*
 * A flat practitioner row that puts the practitioner's identity, contact, login, agenda, language
 * and audit fields beside the name, type, address and contact fields of an agency and the name and
 * status of a head quarter. One row therefore answers both without any navigation.
 */
using System;

namespace P7DataCenter
{
    public class VPractitioner
    {
        public string Prac_ID { get; set; }
        public string Prac_FirstName { get; set; }
        public string Prac_LastName { get; set; }
        /// <summary>
        /// The full name sits beside the first and last names as its own property, and nothing in
        /// this class keeps the three in step.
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
        /// The created and updated dates and the deleted and synchronised flags are nullable, so
        /// null is a third state for each.
        /// </summary>
        public Nullable<System.DateTime> Prac_CreatedDate { get; set; }
        public string Prac_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Prac_UpdatedDate { get; set; }
        public Nullable<bool> Prac_Deleted { get; set; }
        public Nullable<bool> Prac_Synchronised { get; set; }
        public string Prac_Password { get; set; }
        public string Prac_Type { get; set; }
        public string Prac_AgencyID { get; set; }
        /// <summary>
        /// A nullable int ID, unlike the string IDs elsewhere on the row.
        /// </summary>
        public Nullable<int> Prac_Podosat6ID { get; set; }
        public string Prac_HeadQuarterID { get; set; }
        /// <summary>
        /// The Agen_ and Head_ fields have no ID of their own on this row; Prac_AgencyID and
        /// Prac_HeadQuarterID are the only keys for them.
        /// </summary>
        public string Agen_Name { get; set; }
        public string Agen_Type { get; set; }
        public string Head_Name { get; set; }
        public string Head_Status { get; set; }
        public string Agen_Address { get; set; }
        public string Agen_MailAddress { get; set; }
        public string Agen_MobileNumber { get; set; }
        public string Agen_PhoneNumber { get; set; }
        public string Agen_PostCode { get; set; }
    }
}
