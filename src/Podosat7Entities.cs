/*
 * The Entity Framework 6 context for the whole model. Each DbSet property is a queryable,
 * change-tracked set of one entity type, and the constructor takes the connection to use. Queries
 * against these sets are translated to SQL when they are enumerated. New, changed and removed
 * entities stay in memory until SaveChanges on the context writes them. OnModelCreating throws, so
 * the model has to come from mapping metadata named in the connection string rather than from code
 * conventions.
 */
namespace P7DataCenter
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    /// <summary>
    /// A DbContext holds a database connection and a change tracker. Dispose each instance after
    /// use, for example in a using block, and do not share one instance across threads.
    /// </summary>
    public class Podosat7Entities : DbContext
    {
        /// <summary>
        /// The argument can be a full connection string or the name of a configuration entry. With
        /// an EF metadata connection string, the model is loaded from that metadata and
        /// OnModelCreating is never called.
        /// </summary>
        public Podosat7Entities(string connectionString)
            : base(connectionString)
        {
        }
    
        /// <summary>
        /// Entity Framework calls this only when it builds the model from code. Without the throw
        /// it would infer keys by convention, and that would fail, for example, on Notes: Note_ID
        /// matches neither Id nor NotesId. With the throw, a plain database connection string fails
        /// here on first use.
        /// </summary>
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            throw new UnintentionalCodeFirstException();
        }
    
        /// <summary>
        /// EF6 assigns every DbSet property when the context is constructed, so none of them is
        /// null on a new instance. They are virtual so that a subclass can override them.
        /// </summary>
        public virtual DbSet<Acte> Acte { get; set; }
        public virtual DbSet<ActeDetail> ActeDetail { get; set; }
        public virtual DbSet<Agency> Agency { get; set; }
        public virtual DbSet<Antecedents> Antecedents { get; set; }
        public virtual DbSet<Appointment> Appointment { get; set; }
        public virtual DbSet<AppointmentType> AppointmentType { get; set; }
        public virtual DbSet<Bank> Bank { get; set; }
        public virtual DbSet<ZalsatiaModuls> ZalsatiaModuls { get; set; }
        public virtual DbSet<City> City { get; set; }
        public virtual DbSet<CurrentSelection> CurrentSelection { get; set; }
        public virtual DbSet<CustomCaption> CustomCaption { get; set; }
        public virtual DbSet<CustomColumns> CustomColumns { get; set; }
        public virtual DbSet<CustomFields> CustomFields { get; set; }
        public virtual DbSet<CustomFieldType> CustomFieldType { get; set; }
        public virtual DbSet<Documents> Documents { get; set; }
        public virtual DbSet<Entitiy> Entitiy { get; set; }
        public virtual DbSet<EX_Body> EX_Body { get; set; }
        public virtual DbSet<EX_Marche> EX_Marche { get; set; }
        public virtual DbSet<EX_Pedicurie> EX_Pedicurie { get; set; }
        public virtual DbSet<EX_PlumbLine> EX_PlumbLine { get; set; }
        public virtual DbSet<EX_Shoe> EX_Shoe { get; set; }
        public virtual DbSet<Ex_ShoeBrands> Ex_ShoeBrands { get; set; }
        public virtual DbSet<Ex_ShoeModels> Ex_ShoeModels { get; set; }
        public virtual DbSet<EX_SubPedicurie> EX_SubPedicurie { get; set; }
        public virtual DbSet<ExamGlobal> ExamGlobal { get; set; }
        public virtual DbSet<EXPodoscopic> EXPodoscopic { get; set; }
        public virtual DbSet<Foyer> Foyer { get; set; }
        public virtual DbSet<HeadQuarter> HeadQuarter { get; set; }
        public virtual DbSet<Interrogatory> Interrogatory { get; set; }
        public virtual DbSet<InterrogatoryChild> InterrogatoryChild { get; set; }
        public virtual DbSet<InterrogatoryHeader> InterrogatoryHeader { get; set; }
        public virtual DbSet<Logs> Logs { get; set; }
        public virtual DbSet<MailConfiguration> MailConfiguration { get; set; }
        public virtual DbSet<MailModels> MailModels { get; set; }
        public virtual DbSet<Moduls> Moduls { get; set; }
        /// <summary>
        /// Calling Add on a set marks the entity as Added. Nothing reaches the database until
        /// SaveChanges runs.
        /// </summary>
        public virtual DbSet<Notes> Notes { get; set; }
        /// <summary>
        /// Notifications for one machine can be selected by filtering on Notif_PCName.
        /// </summary>
        public virtual DbSet<Notifications> Notifications { get; set; }
        /// <summary>
        /// Patient_Pathology links pathologies to patients by string IDs only, with no navigation
        /// properties, so a query has to join the two sets on Papa_PathologyID.
        /// </summary>
        public virtual DbSet<Pathology> Pathology { get; set; }
        /// <summary>
        /// The Patient_* sets are keyed to a patient only through string fields such as
        /// PaAn_PatientID. Loading them means filtering on that field, for example
        /// Patient_Lifeline.Where(l =&gt; l.PaLi_PatientID == id).
        /// </summary>
        public virtual DbSet<Patient_Antecedents> Patient_Antecedents { get; set; }
        public virtual DbSet<Patient_Lifeline> Patient_Lifeline { get; set; }
        public virtual DbSet<Patient_OtherValues> Patient_OtherValues { get; set; }
        public virtual DbSet<Patient_Pathology> Patient_Pathology { get; set; }
        public virtual DbSet<Patient_Prescriber> Patient_Prescriber { get; set; }
        public virtual DbSet<Patient_Template> Patient_Template { get; set; }
        /// <summary>
        /// Payments are linked to appointments only through Paym_AppointmentID. Because Paym_Amount
        /// is nullable, Sum over it skips null amounts.
        /// </summary>
        public virtual DbSet<Payments> Payments { get; set; }
        /// <summary>
        /// Rows of PedicurieOther, with four free-text fields each.
        /// </summary>
        public virtual DbSet<PedicurieOther> PedicurieOther { get; set; }
        public virtual DbSet<PodosatGridViewFilter> PodosatGridViewFilter { get; set; }
        public virtual DbSet<PodosatGridViewGroup> PodosatGridViewGroup { get; set; }
        public virtual DbSet<PodosatGridViewGroupDetails> PodosatGridViewGroupDetails { get; set; }
        public virtual DbSet<PodosatVersions> PodosatVersions { get; set; }
        public virtual DbSet<Practitioner> Practitioner { get; set; }
        public virtual DbSet<Practitioner_Columns> Practitioner_Columns { get; set; }
        public virtual DbSet<Practitioner_Moduls> Practitioner_Moduls { get; set; }
        public virtual DbSet<Prescriber> Prescriber { get; set; }
        public virtual DbSet<PrescriptionHeader> PrescriptionHeader { get; set; }
        public virtual DbSet<PrescriptionLine> PrescriptionLine { get; set; }
        public virtual DbSet<Prescriptions> Prescriptions { get; set; }
        public virtual DbSet<ProtocoledExaminationPossibleAnswers> ProtocoledExaminationPossibleAnswers { get; set; }
        public virtual DbSet<ProtocoledExaminationQuestions> ProtocoledExaminationQuestions { get; set; }
        public virtual DbSet<ProtocoledExaminationResults> ProtocoledExaminationResults { get; set; }
        public virtual DbSet<ProtocoledExaminationsChild> ProtocoledExaminationsChild { get; set; }
        public virtual DbSet<ProtocoledExaminationsHeaders> ProtocoledExaminationsHeaders { get; set; }
        public virtual DbSet<Reminder> Reminder { get; set; }
        public virtual DbSet<SessionTrace> SessionTrace { get; set; }
        public virtual DbSet<SmsLog> SmsLog { get; set; }
        public virtual DbSet<Speech> Speech { get; set; }
        public virtual DbSet<sysdiagrams> sysdiagrams { get; set; }
        public virtual DbSet<Templates> Templates { get; set; }
        public virtual DbSet<WorkshopAcquisitions> WorkshopAcquisitions { get; set; }
        public virtual DbSet<CardReader> CardReader { get; set; }
        public virtual DbSet<EX_Equipment> EX_Equipment { get; set; }
        public virtual DbSet<VActeDetails> VActeDetails { get; set; }
        public virtual DbSet<VAppointment> VAppointment { get; set; }
        public virtual DbSet<VProtocoledExamenScore> VProtocoledExamenScore { get; set; }
        public virtual DbSet<ZalsatiaReportTemplateStaticContent> ZalsatiaReportTemplateStaticContent { get; set; }
        public virtual DbSet<ZalsatiaRowContent> ZalsatiaRowContent { get; set; }
        public virtual DbSet<ZalsatiaTemplateRows> ZalsatiaTemplateRows { get; set; }
        public virtual DbSet<TemplateDimensionCoeficients> TemplateDimensionCoeficients { get; set; }
        public virtual DbSet<ZalsatiaFields> ZalsatiaFields { get; set; }
        public virtual DbSet<ZalsatiaSubModuls> ZalsatiaSubModuls { get; set; }
        /// <summary>
        /// Include(p =&gt; p.PatientEvents) loads events in the same query. Loading 100 patients
        /// this way takes 1 query, where lazy loading would take 101.
        /// </summary>
        public virtual DbSet<Patient> Patient { get; set; }
        public virtual DbSet<VPractitioner> VPractitioner { get; set; }
        public virtual DbSet<VPrescriber> VPrescriber { get; set; }
        public virtual DbSet<ZalsatiaReportTemplates> ZalsatiaReportTemplates { get; set; }
        public virtual DbSet<ZalsatiaReportEntities> ZalsatiaReportEntities { get; set; }
        public virtual DbSet<ZalsatiaReportEntityTabGroupFields> ZalsatiaReportEntityTabGroupFields { get; set; }
        public virtual DbSet<ZalsatiaReportEntityTabGroups> ZalsatiaReportEntityTabGroups { get; set; }
        public virtual DbSet<ZalsatiaReportEntityTabs> ZalsatiaReportEntityTabs { get; set; }
        public virtual DbSet<WorkhshopProject_HollowingFilling> WorkhshopProject_HollowingFilling { get; set; }
        public virtual DbSet<WorkshopProject_Piece> WorkshopProject_Piece { get; set; }
        public virtual DbSet<WorkshopProject_ThermoPieces> WorkshopProject_ThermoPieces { get; set; }
        public virtual DbSet<WorkshopProjectTemplate_Piece> WorkshopProjectTemplate_Piece { get; set; }
        public virtual DbSet<WorkshopProjectTemplate_ThermoPieces> WorkshopProjectTemplate_ThermoPieces { get; set; }
        /// <summary>
        /// PatientEvents can be queried directly or through Patient.PatientEvents. Within one
        /// context both paths return the same tracked object for a given key.
        /// </summary>
        public virtual DbSet<PatientEvents> PatientEvents { get; set; }
        public virtual DbSet<WorkshopProjectTemplate> WorkshopProjectTemplate { get; set; }
        public virtual DbSet<ZalsatiaReportEntityImages> ZalsatiaReportEntityImages { get; set; }
        public virtual DbSet<ZalsatiaReportEntitySubImages> ZalsatiaReportEntitySubImages { get; set; }
        public virtual DbSet<Profils> Profils { get; set; }
        /// <summary>
        /// Param_Value is text, so filters and ordering compare strings: "10" sorts before "9".
        /// </summary>
        public virtual DbSet<Parameter> Parameter { get; set; }
        public virtual DbSet<VReportEntityRelations> VReportEntityRelations { get; set; }
        public virtual DbSet<ProfilFieldConfiguration> ProfilFieldConfiguration { get; set; }
        public virtual DbSet<PrintingQueue> PrintingQueue { get; set; }
        public virtual DbSet<ProfilScreenConfiguration> ProfilScreenConfiguration { get; set; }
        public virtual DbSet<LockedRecords> LockedRecords { get; set; }
        public virtual DbSet<WorkshopProject> WorkshopProject { get; set; }
        /// <summary>
        /// Each PatientsToExport row holds one nullable flag per section for a patient ID.
        /// </summary>
        public virtual DbSet<PatientsToExport> PatientsToExport { get; set; }
        public virtual DbSet<AppointmentsToSendToClikodoc> AppointmentsToSendToClikodoc { get; set; }
        public virtual DbSet<AppointmentsToSendToDoctolib> AppointmentsToSendToDoctolib { get; set; }
        /// <summary>
        /// Both queue sets carry a LastUpdatedDate, so Where(p =&gt; p.LastUpdatedDate &gt; since)
        /// finds rows updated after a given moment. Objects created in code without a time carry
        /// DateTime.MinValue.
        /// </summary>
        public virtual DbSet<PatientsToSendToClikodoc> PatientsToSendToClikodoc { get; set; }
        public virtual DbSet<PatientsToSendToDoctolib> PatientsToSendToDoctolib { get; set; }
        public virtual DbSet<VPatient> VPatient { get; set; }
    }
}
