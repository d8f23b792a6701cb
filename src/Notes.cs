/*
 * A note row with its text, deletion flag, practitioner ID and date, read and saved through the
 * Podosat7Entities.Notes set.
 */
using System;

namespace P7DataCenter
{
    public class Notes
    {
        public string Note_ID { get; set; }
        public string Note_Note { get; set; }
        public Nullable<bool> Note_Deleted { get; set; }
        public string Note_PractitionerID { get; set; }
        public Nullable<System.DateTime> Note_Date { get; set; }
    }
}
