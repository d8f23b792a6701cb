/*
 * Holds one print entry with two exam IDs and dates, plus references to an Appointment and to two
 * other PrintingQueue objects.
 */
using System;

namespace P7DataCenter
{
    public class PrintingQueue
    {
        public string Print_ID { get; set; }
        public string Print_AppointmentID { get; set; }
        public string Print_ExamType { get; set; }
        public string Print_Exam1ID { get; set; }
        public string Print_Exam2ID { get; set; }
        /// <summary>
        /// Not nullable, so an unset exam date reads as DateTime.MinValue rather than null.
        /// </summary>
        public System.DateTime Print_Exam1Date { get; set; }
        public System.DateTime Print_Exam2Date { get; set; }
    
        public virtual Appointment Appointment { get; set; }
        public virtual PrintingQueue PrintingQueue1 { get; set; }
        public virtual PrintingQueue PrintingQueue2 { get; set; }
    }
}
