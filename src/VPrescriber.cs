/*
 * A flat prescriber row with names, title, ID number, speciality, address, city name, phones, fax,
 * mail, country and the RPPS and ADELI values, all held as strings.
 */
namespace P7DataCenter
{
    public class VPrescriber
    {
        public string Pres_ID { get; set; }
        public string Pres_FirstName { get; set; }
        public string Pres_LastName { get; set; }
        public string Pres_FullName { get; set; }
        public string Pres_Title { get; set; }
        public string Pres_IDNumber { get; set; }
        public string Pres_Speciality { get; set; }
        public string Pres_Address1 { get; set; }
        public string Pres_PostCode { get; set; }
        /// <summary>
        /// The city is held as a name, not an ID, unlike Prac_CityID on VPractitioner.
        /// </summary>
        public string City_Name { get; set; }
        public string Pres_PhoneNumber { get; set; }
        public string Pres_SecondPhoneNumber { get; set; }
        public string Pres_Fax { get; set; }
        public string Pres_MailAddress { get; set; }
        public string Pres_RPPS { get; set; }
        public string Pres_ADELI { get; set; }
        public string Pres_Country { get; set; }
    }
}
