using System;

namespace P7DataCenter
{
    public class AppointmentType
    {
        public string Apty_ID { get; set; }
        public string Apty_Label { get; set; }
        public Nullable<short> Apty_Duration { get; set; }
        public Nullable<bool> Apty_Deleted { get; set; }
        public string Apty_RoomCode { get; set; }
        public string Apty_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Apty_UpdatedDate { get; set; }
    }
}
