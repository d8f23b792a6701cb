/*
 * Logs an SMS for a patient and an appointment, with the log text, a result string and an optional
 * date.
 */
using System;

namespace P7DataCenter
{
    public class SmsLog
    {
        public string Sms_ID { get; set; }
        public string Sms_PatientID { get; set; }
        public string Sms_AppointmentID { get; set; }
        public string Sms_Log { get; set; }
        public string Sms_Result { get; set; }
        public Nullable<System.DateTime> Sms_Date { get; set; }
    }
}
