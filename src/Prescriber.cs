/*
 * Holds one prescriber's identity, profession, contact details, remark, audit values and flags,
 * plus registry numbers and country and agency IDs, as plain settable properties with no logic of
 * their own.
 */
using System;

namespace P7DataCenter
{
    public partial class Prescriber
    {
        #region Properties
        public string Pres_ID { get; set; }
        public string Pres_FirstName { get; set; }
        public string Pres_LastName { get; set; }
        /// <summary>
        /// Kept separately from the first and last name; the class does not derive or update it.
        /// </summary>
        public string Pres_FullName { get; set; }
        public string Pres_Title { get; set; }
        public string Pres_IDNumber { get; set; }
        public string Pres_Profession { get; set; }
        public string Pres_Address1 { get; set; }
        public string Pres_PostCode { get; set; }
        public string Pres_CityID { get; set; }
        public string Pres_PhoneNumber { get; set; }
        public string Pres_SecondPhoneNumber { get; set; }
        public string Pres_Fax { get; set; }
        public string Pres_MailAddress { get; set; }
        public string Pres_Remark { get; set; }
        public string Pres_CreatedBy { get; set; }
        public Nullable<System.DateTime> Pres_CreatedDate { get; set; }
        public string Pres_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Pres_UpdatedDate { get; set; }
        /// <summary>
        /// Nullable flags start as null on a new instance, so null, false and true are three
        /// separate states for callers to handle.
        /// </summary>
        public Nullable<bool> Pres_Deleted { get; set; }
        public Nullable<bool> Pres_Synchronised { get; set; }
        /// <summary>
        /// Identifier carried over from the earlier Telderex6 data; null when the record has no
        /// such counterpart.
        /// </summary>
        public Nullable<int> Pres_Telderex6ID { get; set; }
        /// <summary>
        /// RPPS and ADELI numbers are free strings here; no length or digit check is made.
        /// </summary>
        public string Pres_RPPS { get; set; }
        public string Pres_ADELI { get; set; }
        public string Pres_CountryID { get; set; }
        public string Pres_AgencyID { get; set; }
        #endregion

    }
}
