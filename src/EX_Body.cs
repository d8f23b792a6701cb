namespace P7DataCenter
{
    using System;
    
    public class EX_Body
    {
        public string Exbo_Headincline { get; set; }
        public string Exbo_Headheight { get; set; }
        public string Exbo_Shouldertranslation { get; set; }
        public string Exbo_Scolattitude { get; set; }
        public string Exbo_Epineiliaq { get; set; }
        public string Exbo_Bassintranslation { get; set; }
        public string Exbo_Genuvarrum { get; set; }
        public string Exbo_Genuvalgum { get; set; }
        public string Exbo_Inequality { get; set; }
        public string Exbo_Sterno { get; set; }
        public string Exbo_Scalene { get; set; }
        public string Exbo_Iliopsoa { get; set; }
        public string Exbo_Gmcadductors { get; set; }
        public string Exbo_Sartorius { get; set; }
        public string Exbo_Tenser { get; set; }
        public string Exbo_Quadriceps { get; set; }
        public string Exbo_Gracile { get; set; }
        public string Exbo_Tendon { get; set; }
        public string Exbo_Ligament { get; set; }
        public string Exbo_Patte { get; set; }
        public string Exbo_Tibial { get; set; }
        public string Exbo_Extensor { get; set; }
        public string Exbo_Valgus { get; set; }
        public string Exbo_Varus { get; set; }
        public string Exbo_Splenius { get; set; }
        public string Exbo_Trapez { get; set; }
        public string Exbo_Angulaire { get; set; }
        public string Exbo_Rhomboide { get; set; }
        public string Exbo_Dentele { get; set; }
        public string Exbo_Dorsal { get; set; }
        public string Exbo_Gouttier { get; set; }
        public string Exbo_Lombe { get; set; }
        public string Exbo_Gluteal { get; set; }
        public string Exbo_Piriforme { get; set; }
        public string Exbo_Semitendieux { get; set; }
        public string Exbo_Bicepsfemoral { get; set; }
        public string Exbo_Tenseurfl { get; set; }
        public string Exbo_Poplite { get; set; }
        public string Exbo_Gastroclateral { get; set; }
        public string Exbo_Gastrocmedial { get; set; }
        public string Exbo_Tendoncalceneen { get; set; }
        public string Exbo_Tibialposterieur { get; set; }
        public string Exbo_Longflechisseur { get; set; }
        public string Exbo_Aponevrose { get; set; }
        public string Exbo_Fibulaire { get; set; }
        public string Exbo_Abducteurhallux { get; set; }
        public string Exbo_Abductorv { get; set; }
        public string Exbo_Flechisseurorteil { get; set; }
        public string Exbo_CreatedBy { get; set; }
        public System.DateTime Exbo_CreatedDate { get; set; }
        public string Exbo_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Exbo_UpdatedDate { get; set; }
        public string Exbo_IeType { get; set; }
        public string Exbo_Remarques_Back { get; set; }
        public string Exbo_Remarques_Front { get; set; }
        public string Exbo_AppointmentID { get; set; }
        public Nullable<int> Exbo_Podosat6ID { get; set; }
        public string Exbo_ID { get; set; }
        public string Exbo_curExam { get; set; }
        public string Exbo_txtIneqFront { get; set; }
        public string Exbo_txtIneqBack { get; set; }
        public string Ex_Title { get; set; }
        public string Ex_BackTitle { get; set; }
        public string Exbo_Headincline_Comment { get; set; }
        public string Exbo_Headheight_Comment { get; set; }
        public string Exbo_Shouldertranslation_Comment { get; set; }
        public string Exbo_Scolattitude_Comment { get; set; }
        public string Exbo_Epineiliaq_Comment { get; set; }
        public string Exbo_Bassintranslation_Comment { get; set; }
        public string Exbo_Genuvarrum_Comment { get; set; }
        public string Exbo_Genuvalgum_Comment { get; set; }
        public string Exbo_Inequality_Comment { get; set; }
        public string Exbo_Sterno_Comment { get; set; }
        public string Exbo_Scalene_Comment { get; set; }
        public string Exbo_Iliopsoa_Comment { get; set; }
        public string Exbo_Gmcadductors_Comment { get; set; }
        public string Exbo_Sartorius_Comment { get; set; }
        public string Exbo_Tenser_Comment { get; set; }
        public string Exbo_Quadriceps_Comment { get; set; }
        public string Exbo_Gracile_Comment { get; set; }
        public string Exbo_Tendon_Comment { get; set; }
        public string Exbo_Ligament_Comment { get; set; }
        public string Exbo_Patte_Comment { get; set; }
        public string Exbo_Tibial_Comment { get; set; }
        public string Exbo_Extensor_Comment { get; set; }
        public string Exbo_Valgus_Comment { get; set; }
        public string Exbo_Varus_Comment { get; set; }
        public string Exbo_Splenius_Comment { get; set; }
        public string Exbo_Trapez_Comment { get; set; }
        public string Exbo_Angulaire_Comment { get; set; }
        public string Exbo_Rhomboide_Comment { get; set; }
        public string Exbo_Dentele_Comment { get; set; }
        public string Exbo_Dorsal_Comment { get; set; }
        public string Exbo_Gouttier_Comment { get; set; }
        public string Exbo_Lombe_Comment { get; set; }
        public string Exbo_Gluteal_Comment { get; set; }
        public string Exbo_Piriforme_Comment { get; set; }
        public string Exbo_Semitendieux_Comment { get; set; }
        public string Exbo_Bicepsfemoral_Comment { get; set; }
        public string Exbo_Tenseurfl_Comment { get; set; }
        public string Exbo_Poplite_Comment { get; set; }
        public string Exbo_Gastroclateral_Comment { get; set; }
        public string Exbo_Gastrocmedial_Comment { get; set; }
        public string Exbo_Tendoncalceneen_Comment { get; set; }
        public string Exbo_Tibialposterieur_Comment { get; set; }
        public string Exbo_Longflechisseur_Comment { get; set; }
        public string Exbo_Aponevrose_Comment { get; set; }
        public string Exbo_Fibulaire_Comment { get; set; }
        public string Exbo_Abducteurhallux_Comment { get; set; }
        public string Exbo_Abductorv_Comment { get; set; }
        public string Exbo_Flechisseurorteil_Comment { get; set; }
        public string Exbo_FrontalExamValidatedBy { get; set; }
        public Nullable<System.DateTime> Exbo_FrontalExamValidationtDate { get; set; }
        public string Exbo_BackExamValidatedBy { get; set; }
        public Nullable<System.DateTime> Exbo_BackExamValidatedDate { get; set; }
    
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        public virtual Practitioner Practitioner2 { get; set; }
        public virtual Practitioner Practitioner3 { get; set; }
    }
}
