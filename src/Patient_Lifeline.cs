/*
 * One lifeline entry for a patient. PaLi_Order is a nullable byte, so positions run from 0 to 255.
 */
using System;

namespace P7DataCenter
{
    public class Patient_Lifeline
    {
        public string PaLi_ID { get; set; }
        public string PaLi_PatientID { get; set; }
        public string PaLi_Event { get; set; }
        public string PaLi_Support { get; set; }
        public Nullable<byte> PaLi_Order { get; set; }
    }
}
