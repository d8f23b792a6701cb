/*
 * A document entry: an ID, its appointment ID, a title, a required date and a
 * TelderexDataProvider.ExamType.
 */
using System;

namespace P7DataCenter.Models
{
    public class DocumentVM
    {
        public string ID { get; set; }
        public string AppointmentID { get; set; }
        public string Title { get; set; }
        public DateTime Date { get; set; }
        public TelderexDataProvider.ExamType Type { get; set; }
    }
}
