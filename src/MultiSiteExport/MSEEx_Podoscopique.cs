/*
 * Holds one podoscopic exam as plain properties: numbered and named observation strings, three
 * Causatif, Adaptatif and Mixte strings, remarks, audit fields and a validation pair. Every
 * observation, including Rda and Iposture, has a same-named _Comment companion; remarks do not.
 * Values are untyped strings, so nothing limits them to a set.
 */
using System;

namespace P7DataCenter.MultiSiteExport
{
    public class MSEEx_Podoscopique
    {
        public string Expo_AppointmentID { get; set; }
        /// <summary>
        /// Five numbered strings, N1 to N5, each independent; their order exists only in the names.
        /// </summary>
        public string Expo_N1 { get; set; }
        public string Expo_N2 { get; set; }
        public string Expo_N3 { get; set; }
        public string Expo_N4 { get; set; }
        public string Expo_N5 { get; set; }
        public string Expo_Talonanterieur { get; set; }
        public string Expo_Hallux { get; set; }
        /// <summary>
        /// Index-named strings kept as they stand; each has its own comment property below.
        /// </summary>
        public string Expo_I14 { get; set; }
        public string Expo_I13 { get; set; }
        public string Expo_I23 { get; set; }
        public string Expo_I33 { get; set; }
        public string Expo_TalonPosterieur { get; set; }
        public string Expo_Causatif { get; set; }
        public string Expo_Adaptatif { get; set; }
        public string Expo_Mixte { get; set; }
        public string Expo_CreatedBy { get; set; }
        /// <summary>
        /// Non-nullable: DateTime.MinValue when unset, while Expo_UpdatedDate can be null.
        /// </summary>
        public System.DateTime Expo_CreatedDate { get; set; }
        public string Expo_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Expo_UpdatedDate { get; set; }
        public string Expo_Remarques { get; set; }
        public string Expo_Rda { get; set; }
        public string Expo_Iposture { get; set; }
        /// <summary>
        /// Nullable int alongside the string appointment link; neither is checked against anything
        /// here.
        /// </summary>
        public Nullable<int> Expo_Podosat6ID { get; set; }
        public string Expo_ID { get; set; }
        public string Ex_Title { get; set; }
        public string Expo_N1_Comment { get; set; }
        public string Expo_N2_Comment { get; set; }
        public string Expo_N3_Comment { get; set; }
        public string Expo_N4_Comment { get; set; }
        public string Expo_N5_Comment { get; set; }
        public string Expo_Talonanterieur_Comment { get; set; }
        public string Expo_Hallux_Comment { get; set; }
        public string Expo_I14_Comment { get; set; }
        public string Expo_I13_Comment { get; set; }
        public string Expo_I23_Comment { get; set; }
        public string Expo_I33_Comment { get; set; }
        public string Expo_TalonPosterieur_Comment { get; set; }
        public string Expo_Causatif_Comment { get; set; }
        public string Expo_Adaptatif_Comment { get; set; }
        public string Expo_Mixte_Comment { get; set; }
        public string Expo_Rda_Comment { get; set; }
        public string Expo_Iposture_Comment { get; set; }
        /// <summary>
        /// Unprefixed, unlike the rest of the class, so prefix-based mapping would skip these two.
        /// </summary>
        public string ValidatedBy { get; set; }
        public Nullable<System.DateTime> ValidationDate { get; set; }
    }
}
