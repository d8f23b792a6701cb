/*
 * A profile with an ID and a code that owns two collections, which the constructor fills with
 * empty HashSets.
 */
using System.Collections.Generic;

namespace P7DataCenter
{
    public class Profils
    {
        /// <summary>
        /// Starting with empty sets lets callers add items at once without a null check.
        /// </summary>
        public Profils()
        {
            this.Practitioner = new HashSet<Practitioner>();
            this.ProfilFieldConfiguration = new HashSet<ProfilFieldConfiguration>();
        }
    
        public string Prof_ID { get; set; }
        public string Prof_Code { get; set; }
    
        public virtual ICollection<Practitioner> Practitioner { get; set; }
        public virtual ICollection<ProfilFieldConfiguration> ProfilFieldConfiguration { get; set; }
    }
}
