namespace P7DataCenter
{
    using System;
    
    public class EXPodoscopic
    {
        public string Expo_AppointmentID { get; set; }
        public string Expo_N1 { get; set; }
        public string Expo_N2 { get; set; }
        public string Expo_N3 { get; set; }
        public string Expo_N4 { get; set; }
        public string Expo_N5 { get; set; }
        public string Expo_Talonanterieur { get; set; }
        public string Expo_Hallux { get; set; }
        public string Expo_I14 { get; set; }
        public string Expo_I13 { get; set; }
        public string Expo_I23 { get; set; }
        public string Expo_I33 { get; set; }
        public string Expo_TalonPosterieur { get; set; }
        public string Expo_Causatif { get; set; }
        public string Expo_Adaptatif { get; set; }
        public string Expo_Mixte { get; set; }
        public string Expo_CreatedBy { get; set; }
        public System.DateTime Expo_CreatedDate { get; set; }
        public string Expo_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Expo_UpdatedDate { get; set; }
        public string Expo_Remarques { get; set; }
        public string Expo_Rda { get; set; }
        public string Expo_Iposture { get; set; }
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
        public string ValidatedBy { get; set; }
        public Nullable<System.DateTime> ValidationDate { get; set; }
    
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        public virtual Practitioner Practitioner2 { get; set; }
    }
}
