/*
 * Holds one appointment type as plain properties: ID, label, room code, a nullable short duration
 * and a nullable deleted flag.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEAppointmentType
    {
        public string Apty_ID { get; set; }
        public string Apty_Label { get; set; }
        public Nullable<short> Apty_Duration { get; set; }
        public Nullable<bool> Apty_Deleted { get; set; }
        public string Apty_RoomCode { get; set; }
    }
}
