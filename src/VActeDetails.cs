/*
 * A flat row that combines an act's date, the patient and practitioner names, amounts, payment
 * mode and status, and has no object references.
 */
using System;

namespace P7DataCenter
{
    public class VActeDetails
    {
        public string ID { get; set; }
        public Nullable<System.DateTime> AppointmentDate { get; set; }
        public string Pati_FullName { get; set; }
        public string Prac_FullName { get; set; }
        /// <summary>
        /// Amount and AmountToPay are separate nullable decimals, and neither is computed from the
        /// other here.
        /// </summary>
        public Nullable<decimal> Amount { get; set; }
        public string PaymentMode { get; set; }
        public string Label { get; set; }
        public string PaymentStatus { get; set; }
        public Nullable<decimal> AmountToPay { get; set; }
        public string Acde_PaymentMode { get; set; }
        public string Appo_PracticionnerID { get; set; }
    }
}
