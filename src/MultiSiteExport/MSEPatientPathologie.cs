/*
 * Plain link record pairing a patient ID string with a pathology ID string under its own ID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEPatientPathologie
    {
        public string Papa_ID { get; set; }

        public string Papa_PatientID { get; set; }

        public string Papa_PathologyID { get; set; }
    }
}
