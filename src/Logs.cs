/*
 * Holds one log entry as plain strings for method name, type, message, details and support type,
 * with a nullable date that stays null unless set.
 */
namespace P7DataCenter
{
    using System;
    
    public class Logs
    {
        public string Log_ID { get; set; }
        public string Log_MethodName { get; set; }
        public string Log_Type { get; set; }
        public string Log_Message { get; set; }
        public string Log_Details { get; set; }
        public Nullable<System.DateTime> Log_Date { get; set; }
        public string Log_SupportType { get; set; }
    }
}
