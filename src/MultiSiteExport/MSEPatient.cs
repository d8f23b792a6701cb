/*
 * Plain data record for one patient: auto-properties only, with no logic, validation or defaults.
 * Identifiers and references to other records are strings, except Pati_Podosat6ID, Pati_FreeStepID
 * and Pati_SigmaID, which are nullable ints. Pati_BirthDate and Pati_CreatedDate are the only
 * non-nullable value-type properties, so they hold DateTime.MinValue until assigned. Every other
 * date, flag and measure is nullable and stays null when unset.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
namespace P7DataCenter.MultiSiteExport
{
    public class MSEPatient
    {
        public string Pati_ID { get; set; }

        public string Pati_FirstName { get; set; }

        public string Pati_BirthName { get; set; }

        public string Pati_LastName { get; set; }

        /// <summary>
        /// Non-nullable, so a record whose birth date was never set still carries
        /// DateTime.MinValue, which a reader cannot tell apart from an assigned value.
        /// </summary>
        public DateTime Pati_BirthDate { get; set; }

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

        public DateTime Pati_CreatedDate { get; set; }

        public string Pati_UpdatedBy { get; set; }

        public DateTime? Pati_UpdatedDate { get; set; }

        /// <summary>
        /// Deleted and synchronised are three-state flags (null, false or true), so code reading
        /// them has to decide how null counts.
        /// </summary>
        public bool? Pati_Deleted { get; set; }

        public bool? Pati_Synchronised { get; set; }

        public int? Pati_Podosat6ID { get; set; }

        public string Pati_AgencyID { get; set; }

        /// <summary>
        /// Weight, foot size and height are decimal? with no unit or range fixed here.
        /// </summary>
        public decimal? Pati_Weight { get; set; }

        public decimal? Pati_FootSize { get; set; }

        public decimal? Pati_Height { get; set; }

        public string Pati_HeadQuarterID { get; set; }

        public string Pati_RedFlags { get; set; }

        public string Pati_Contrindications { get; set; }

        public string Pati_Precautions { get; set; }

        /// <summary>
        /// Pati_IMC is a string, stored as given; nothing here computes it from weight and height.
        /// </summary>
        public string Pati_IMC { get; set; }

        public string Pati_Alimentation { get; set; }

        public string Pati_FamilialCadre { get; set; }

        public string Pati_PhysicalActivitys { get; set; }

        public string Pati_Hobbies { get; set; }

        public string Pati_ProfessionelCadre { get; set; }

        public string Pati_Sleeping { get; set; }

        public string Pati_LifeLine { get; set; }

        /// <summary>
        /// Pati_FullName is stored separately; nothing here derives it from the name properties or
        /// keeps it in step with them.
        /// </summary>
        public string Pati_FullName { get; set; }

        public string Pati_RemindNote { get; set; }

        public string Pati_OfficeNumber { get; set; }

        public string Pati_Memo { get; set; }

        public string Pati_AnamnesisMemo { get; set; }

        public string Pati_CountryCode { get; set; }

        public bool? Pati_SentToSigmaRS { get; set; }

        public bool? Pati_SentToFreeStep { get; set; }

        public int? Pati_FreeStepID { get; set; }

        public string Pati_Status { get; set; }

        public string Pati_Reason { get; set; }

        public string Pati_Various1 { get; set; }

        public string Pati_Various2 { get; set; }

        public string Pati_Various3 { get; set; }

        public string Pati_Various4 { get; set; }

        public string Pati_BirthPlace { get; set; }

        public string Pati_CarteVitaleID { get; set; }

        public int? Pati_SigmaID { get; set; }

        public string Pati_UsedName { get; set; }

        public string Pati_ValidatedBy { get; set; }

        public DateTime? Pati_ValidationDate { get; set; }
    }
}
