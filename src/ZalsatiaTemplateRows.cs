/*
 * A template row with an order, a column count and a set of content items.
 */
using System.Collections.Generic;

namespace P7DataCenter
{
    public class ZalsatiaTemplateRows
    {
        /// <summary>
        /// The content set starts as an empty HashSet; the public setter can still replace it.
        /// </summary>
        public ZalsatiaTemplateRows()
        {
            this.ZalsatiaRowContent = new HashSet<ZalsatiaRowContent>();
        }

        public string Row_ID { get; set; }
        public string Row_TemplateID { get; set; }
        public int Row_Order { get; set; }
        public int Row_ColumnCount { get; set; }

        public virtual ICollection<ZalsatiaRowContent> ZalsatiaRowContent { get; set; }
    }
}
