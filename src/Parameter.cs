/*
 * A named setting whose value is a string. It can be tied to an agency, a Param_ProfilID or a
 * practitioner ID, and carries created and updated audit fields and a nullable deletion flag.
 */
using System;

namespace P7DataCenter
{
    public class Parameter
    {
        public string Param_ID { get; set; }
        public string Param_Name { get; set; }
        /// <summary>
        /// Every value is kept as text, so a number or a date has to be converted by whatever reads
        /// it.
        /// </summary>
        public string Param_Value { get; set; }
        public string Param_CreatedBy { get; set; }
        public Nullable<DateTime> Param_CreatedDate { get; set; }
        public string Param_UpdatedBy { get; set; }
        public Nullable<DateTime> Param_UpdatedDate { get; set; }
        public Nullable<bool> Param_Deleted { get; set; }
        public string Param_AgencyID { get; set; }
        public string Param_ProfilID { get; set; }
        public string Param_PractitionerID { get; set; }
    }
}
