/*
 * An appointment reduced to an ID, an optional start date, practitioner text and type text.
 */
using System;

namespace P7DataCenter.Models
{
    public class AppointmentDisplayVM
    {
        public string ID { get; set; }
        public DateTime? StartDate { get; set; }
        public string Practitioner { get; set; }
        public string AppointmentType { get; set; }
    }
}
