/*
 * Pairs an ID with an external ID and a last-updated time that cannot be null.
 */
using System;

namespace P7DataCenter
{
    public class AppointmentsToSendToClikodoc
    {
        public string ID { get; set; }
        public string ClikodocID { get; set; }
        public DateTime LastUpdatedDate { get; set; }
    }
}
