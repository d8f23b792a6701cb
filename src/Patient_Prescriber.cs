/*
 * Links a patient to a prescriber by ID, with a type string and a nullable main-doctor flag.
 */
using System;

namespace P7DataCenter
{
    public class Patient_Prescriber
    {
        public string Papr_ID { get; set; }
        public string Papr_Type { get; set; }
        public string Papr_PrescriberID { get; set; }
        public string Papr_PatientID { get; set; }
        public Nullable<bool> Papr_MainDoctor { get; set; }
    }
}
