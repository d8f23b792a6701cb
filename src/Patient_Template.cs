/*
 * Links a patient to a template ID, with a shoe size, a default flag and a creation date.
 */
using System;

namespace P7DataCenter
{
    public class Patient_Template
    {
        public string Pate_ID { get; set; }
        public string Pate_PatientID { get; set; }
        public string Pate_TemplateID { get; set; }
        /// <summary>
        /// A nullable byte holds only whole sizes from 0 to 255, so a size such as 42.5 cannot be
        /// stored here.
        /// </summary>
        public Nullable<byte> Pate_ShoeSize { get; set; }
        public Nullable<bool> Pate_Default { get; set; }
        public Nullable<DateTime> Pate_CreatedDate { get; set; }
    }
}
