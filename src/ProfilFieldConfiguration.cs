/*
 * Per-field view, edit and required flags for one profile, with a reference back to its Profils
 * object.
 */
using System;

namespace P7DataCenter
{
    public class ProfilFieldConfiguration
    {
        public string Conf_ID { get; set; }
        public string Conf_ProfilID { get; set; }
        public string Conf_FieldName { get; set; }
        /// <summary>
        /// These flags have three states, so null is distinct from false.
        /// </summary>
        public Nullable<bool> Conf_View { get; set; }
        public Nullable<bool> Conf_Edit { get; set; }
        public Nullable<bool> Conf_Required { get; set; }
    
        public virtual Profils Profils { get; set; }
    }
}
