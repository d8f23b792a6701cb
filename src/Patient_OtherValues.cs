/*
 * Holds a value for one patient and one field ID, in separate typed columns for text, number,
 * yes/no, radio choice and date.
 */
using System;

namespace P7DataCenter
{
    public class Patient_OtherValues
    {
        public string PaOt_ID { get; set; }
        public string PaOt_PatientID { get; set; }
        public string PaOt_FieldID { get; set; }
        public string PaOt_TextValue { get; set; }
        /// <summary>
        /// The numeric, boolean and date columns are nullable, so the columns a given field does
        /// not use can stay null.
        /// </summary>
        public Nullable<decimal> PaOt_NumericValue { get; set; }
        public Nullable<bool> PaOt_BoolValue { get; set; }
        public string PaOt_RadioValue { get; set; }
        public Nullable<System.DateTime> PaOt_DateValue { get; set; }
    }
}
