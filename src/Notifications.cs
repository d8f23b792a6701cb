/*
 * A message from a sender PC to a named PC. Its date is not nullable, so it reads
 * DateTime.MinValue until it is set.
 */
using System;

namespace P7DataCenter
{
    public class Notifications
    {
        public string Notif_ID { get; set; }
        public string Notif_PCName { get; set; }
        public string Notif_Message { get; set; }
        public System.DateTime Notif_Date { get; set; }
        public string Notif_SenderPC { get; set; }
    }
}
