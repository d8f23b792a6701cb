/*
 * One session entry with a user name, a computer name and an optional date, keyed by a string ID.
 */
using System;

namespace P7DataCenter
{
    public class SessionTrace
    {
        public string Sess_ID { get; set; }
        public string Sess_UserName { get; set; }
        public Nullable<System.DateTime> Sess_Date { get; set; }
        public string Sess_ComputerName { get; set; }
    }
}
