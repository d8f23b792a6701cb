/*
 * Plain data record linking appointment, child, question and answer ID strings, with a nullable
 * int Prer_Score and created/updated audit fields. It holds no logic.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
namespace P7DataCenter.MultiSiteExport
{
    public class MSEProtocoledExaminationResults
    {
        public string Prer_ID { get; set; }

        public string Prer_AppointmentID { get; set; }

        public string Prer_ChildID { get; set; }

        public string Prer_QuestionID { get; set; }

        public string Prer_AnswerID { get; set; }

        public DateTime? Prer_CreatedDate { get; set; }

        public string Prer_CreatedBy { get; set; }

        public string Prer_UpdatedBy { get; set; }

        public DateTime? Prer_UpdatedDate { get; set; }

        public int? Prer_Score { get; set; }
    }
}
