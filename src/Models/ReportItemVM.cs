/*
 * A node of a report item tree: each node has an ID, code, display text, level, two tags, an image
 * path, a table name and child Items.
 */
using System.Collections.Generic;

namespace P7DataCenter.Models
{
    public class ReportItemVM
    {
        public string ID { get; set; }
        public string Code { get; set; }
        public string Display { get; set; }
        public int Level { get; set; }
        public string Tag { get; set; }
        public string Tag2 { get; set; }
        public string ImagePath { get; set; }
        public string TableName { get; set; }
        public List<ReportItemVM> Items { get; set; }

        public ReportItemVM()
        {
        }

        /// <summary>
        /// Sets only four values; Items stays null here, as it does with the empty constructor,
        /// until a caller assigns a list.
        /// </summary>
        public ReportItemVM(string id, string code, string display, int level)
        {
            ID = id;
            Code = code;
            Display = display;
            Level = level;
        }
    }
}
