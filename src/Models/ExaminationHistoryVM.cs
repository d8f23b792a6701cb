/*
 * Groups the examinations of one appointment in a list, together with the appointment's optional
 * date.
 */
using System;
using System.Collections.Generic;

namespace P7DataCenter.Models
{
    public class ExaminationHistoryVM
    {
        public string AppointmentID { get; set; }
        public DateTime? Date { get; set; }
        public List<ExaminationVM> ExaminationList { get; set; }
    }
}
