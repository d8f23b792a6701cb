/*
 * One examination: an ID, a title, a comment and a date that cannot be null.
 */
using System;

namespace P7DataCenter.Models
{
    public class ExaminationVM
    {
        public string ExamID { get; set; }
        public string Title { get; set; }
        public string Comment { get; set; }
        public DateTime ExamDate { get; set; }
    }
}
