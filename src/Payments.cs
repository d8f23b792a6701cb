/*
 * A payment tied to an appointment ID, with method, status, cheque number, amount and date.
 */
using System;

namespace P7DataCenter
{
    public class Payments
    {
        public string Paym_ID { get; set; }
        public string Paym_Method { get; set; }
        public string Paym_AppointmentID { get; set; }
        public string Paym_Status { get; set; }        
        /// <summary>
        /// A decimal keeps amounts exact: 0.10 + 0.20 gives 0.30, which a double would not.
        /// </summary>
        public decimal? Paym_Amount { get; set; }
        public string Paym_CheckNumber { get; set; }
        public DateTime? Paym_Date { get; set; }
    }
}
