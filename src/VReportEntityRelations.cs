/*
 * A flat row that names an entity, a tab, a group and a field together, each as an ID, a code and
 * a display string.
 */
namespace P7DataCenter
{
   public class VReportEntityRelations
    {
        /// <summary>
        /// The IDs use short prefixes, while the code and display properties use full words.
        /// </summary>
        public string Ent_ID { get; set; }
        public string Tab_ID { get; set; }
        public string Group_ID { get; set; }
        public string Fl_ID { get; set; }
        public string EntityCode { get; set; }
        public string EntityDisplay { get; set; }
        public string TabCode { get; set; }
        public string TabDisplay { get; set; }
        public string GroupCode { get; set; }
        public string GroupDisplay { get; set; }
        public string FieldCode { get; set; }
        public string FieldDisplay { get; set; }
    }
}
