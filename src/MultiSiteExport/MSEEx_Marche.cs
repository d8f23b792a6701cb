/*
 * Holds one gait exam as plain properties: string observations, each mirrored by a same-named
 * _Comment string, plus remarks, audit fields and a validation pair. Unlike the other exam
 * classes, only the appointment ID and the record ID carry the Exma_ prefix; every other property
 * has a bare name, so prefix-based mapping would find just those two.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEEx_Marche
    {
        public string Exma_AppointmentID { get; set; }
        /// <summary>
        /// Observation values are free strings with no allowed set; each has a companion string
        /// ending in _Comment below, set independently.
        /// </summary>
        public string Mediopied { get; set; }
        public string Neutre { get; set; }
        public string Instabilite { get; set; }
        public string Lateral { get; set; }
        public string Posterieure { get; set; }
        public string Mediale { get; set; }
        public string Antalgique { get; set; }
        public string Withcanne { get; set; }
        public string Boiterie { get; set; }
        public string Steppage { get; set; }
        public string Externe { get; set; }
        public string Physiologique { get; set; }
        public string Parallele { get; set; }
        public string Interne { get; set; }
        public string Hyperpronation { get; set; }
        public string Physiologiquedigit { get; set; }
        public string Supination { get; set; }
        public string Remarques { get; set; }
        public string UpdatedBy { get; set; }
        public string CreatedBy { get; set; }
        public Nullable<System.DateTime> UpdatedDate { get; set; }
        /// <summary>
        /// Non-nullable: if never assigned it holds DateTime.MinValue, whereas UpdatedDate can be
        /// null.
        /// </summary>
        public System.DateTime CreatedDate { get; set; }
        public Nullable<int> Podosat6ID { get; set; }
        public string Exma_ID { get; set; }
        public string Ex_Title { get; set; }
        public string Mediopied_Comment { get; set; }
        public string Neutre_Comment { get; set; }
        public string Instabilite_Comment { get; set; }
        public string Lateral_Comment { get; set; }
        public string Posterieure_Comment { get; set; }
        public string Mediale_Comment { get; set; }
        public string Antalgique_Comment { get; set; }
        public string Withcanne_Comment { get; set; }
        public string Boiterie_Comment { get; set; }
        public string Steppage_Comment { get; set; }
        public string Externe_Comment { get; set; }
        public string Physiologique_Comment { get; set; }
        public string Parallele_Comment { get; set; }
        public string Interne_Comment { get; set; }
        public string Hyperpronation_Comment { get; set; }
        public string Physiologiquedigit_Comment { get; set; }
        public string Supination_Comment { get; set; }
        /// <summary>
        /// Validator name and date are independent, so a name with a null date is possible.
        /// </summary>
        public string ValidatedBy { get; set; }
        public Nullable<System.DateTime> ValidationDate { get; set; }
    }
}
