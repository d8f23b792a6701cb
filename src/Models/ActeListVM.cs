/*
 * One row of an act list: the appointment date, patient and practitioner full names, the amount,
 * the payment mode and the act label.
 */
using System;

namespace P7DataCenter.Models
{
    public class ActeListVM
    {
        public string ID { get; set; }
        public DateTime? AppointmentDate { get; set; }
        public string Pati_FullName { get; set; }
        public string Prac_FullName { get; set; }
        public decimal? Amount { get; set; }
        public string PaymentMode { get; set; }
        public string ActeLabel { get; set; }
    }
}
