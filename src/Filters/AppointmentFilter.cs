/*
 * Criteria for an appointment query: optional start and end dates, practitioner and patient IDs, a
 * language and AffichageIds, each null until set.
 */
using System;
using System.Collections.Generic;

namespace P7DataCenter.Filters
{
    public class AppointmentFilter
    {
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public string PractitionerId { get; set; }
        public string PatientId { get; set; }
        public string Language { get; set; }
        public IEnumerable<string> AffichageIds { get; set; }
    }
}
