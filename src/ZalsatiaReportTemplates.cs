/*
 * A report template for a module code, with nullable default, header and footer flags and its
 * rows.
 */
using System;
using System.Collections.Generic;

namespace P7DataCenter
{
    public class ZalsatiaReportTemplates
    {
        /// <summary>
        /// Rows start as an empty HashSet, so the same row object added twice is kept only once.
        /// </summary>
        public ZalsatiaReportTemplates()
        {
            this.ZalsatiaTemplateRows = new HashSet<ZalsatiaTemplateRows>();
        }

        public string Temp_ID { get; set; }
        public string Temp_ModulCode { get; set; }
        public Nullable<bool> Temp_DefaultTemplate { get; set; }
        public Nullable<bool> Temp_HasHeader { get; set; }
        public Nullable<bool> Temp_HasFooter { get; set; }

        public virtual ICollection<ZalsatiaTemplateRows> ZalsatiaTemplateRows { get; set; }
    }
}
