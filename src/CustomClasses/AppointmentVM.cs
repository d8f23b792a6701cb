using System;

namespace P7DataCenter.CustomClasses
{
    /// <summary>
    /// Custom class.
    /// </summary>
    public class AppointmentVM
    {
        /// <summary>
        /// Gets or sets the value of Appo_ID.
        /// </summary>
        public string Appo_ID { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_AgenceID.
        /// </summary>
        public string Appo_AgenceID { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_PatientID.
        /// </summary>
        public string Appo_PatientID { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_StartDate.
        /// </summary>
        public DateTime? Appo_StartDate { get; set; } 
        /// <summary>
        /// Gets or sets the value of Appo_Duration.
        /// </summary>
        public int? Appo_Duration { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_Subject.
        /// </summary>
        public string Appo_Subject { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_Order.
        /// </summary>
        public int? Appo_Order { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_FullName.
        /// </summary>
        public string Appo_FullName { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_Room.
        /// </summary>
        public string Appo_Room { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_Status.
        /// </summary>
        public string Appo_Status { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_Motif.
        /// </summary>
        public string Appo_Motif { get; set; }
        /// <summary>
        /// Gets or sets the value of Prac_FullName.
        /// </summary>
        public string Prac_FullName { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_EndDate.
        /// </summary>
        public DateTime? Appo_EndDate { get; set; }
        /// <summary>
        /// Gets or sets the value of Notes.
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// Gets or sets the value of Name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Gets or sets the value of AllDay.
        /// </summary>
        public virtual bool AllDay { get; set; }
        /// <summary>
        /// Gets or sets the value of FirstVisit.
        /// </summary>
        public virtual bool FirstVisit { get; set; }
        /// <summary>
        /// Gets or sets the value of StatusId.
        /// </summary>
        public virtual int StatusId { get; set; }
        /// <summary>
        /// Gets or sets the value of LabelId.
        /// </summary>
        public virtual int? LabelId { get; set; }
        /// <summary>
        /// Gets or sets the value of AppointmentType.
        /// </summary>
        public int AppointmentType { get; set; }
        /// <summary>
        /// Gets or sets the value of Recurrence.
        /// </summary>
        public string Recurrence { get; set; }
        /// <summary>
        /// Gets or sets the value of Accepted.
        /// </summary>
        public bool Accepted { get; set; }
        /// <summary>
        /// Gets or sets the value of CreatedBy.
        /// </summary>
        public string CreatedBy { get; set; }
        /// <summary>
        /// Gets or sets the value of Appo_PractionerId.
        /// </summary>
        public string Appo_PractionerId { get; set; }
        /// <summary>
        /// Gets or sets the value of ColorCode.
        /// </summary>
        public string ColorCode { get; set; }
    }
}
