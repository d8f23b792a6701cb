/*
 * Stores a named record with creation audit fields and a status string, and Head_Deleted is a
 * nullable bool that reads true, false or null.
 */
namespace P7DataCenter
{
    using System;
    
    public class HeadQuarter
    {
        public string Head_ID { get; set; }
        public string Head_Name { get; set; }
        public Nullable<System.DateTime> Head_CreatedDate { get; set; }
        public string Head_CreatedBy { get; set; }
        public Nullable<bool> Head_Deleted { get; set; }
        public string Head_Status { get; set; }
    }
}
