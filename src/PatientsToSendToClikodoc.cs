/*
 * Pairs an ID with a ClikodocID and a last-updated time, which reads DateTime.MinValue when never
 * set.
 */
using System;

namespace P7DataCenter
{
    public class PatientsToSendToClikodoc
    {
        public string ID { get; set; }
        public string ClikodocID { get; set; }
        public DateTime LastUpdatedDate { get; set; }
    }
}
