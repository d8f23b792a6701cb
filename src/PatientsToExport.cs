/*
 * For one patient ID, holds a nullable flag for each section: appointment, anamnesis, exam,
 * pedicure, protocoled exam, acquisitions and projects. Both null and false fail a test for ==
 * true.
 */
using System;

namespace P7DataCenter
{
    public class PatientsToExport
    {
        public string Exp_ID { get; set; }
        public string Exp_PatientID { get; set; }
        public Nullable<bool> Exp_Appointment { get; set; }
        public Nullable<bool> Exp_Anamnesis { get; set; }
        public Nullable<bool> Exp_Exam { get; set; }
        public Nullable<bool> Exp_Pedicure { get; set; }
        public Nullable<bool> Exp_ProtocoledExam { get; set; }
        public Nullable<bool> Exp_Acquisitions { get; set; }
        public Nullable<bool> Exp_Projects { get; set; }
    }
}
