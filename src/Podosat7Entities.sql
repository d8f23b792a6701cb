-- The database of Podosat7Entities: one table per entity set of the model (src/Podosat7Entities.ssdl),
-- then the views. Plain T-SQL as SQL Server runs it.

CREATE TABLE [dbo].[Acte] (
    [Acte_ID] nvarchar(128) NOT NULL,
    [Acte_Description] nvarchar(max) NULL,
    [Acte_TTC] decimal(18, 2) NULL,
    [Acte_Deleted] bit NULL,
    CONSTRAINT [PK_Acte] PRIMARY KEY ([Acte_ID])
);
GO

CREATE TABLE [dbo].[ActeDetail] (
    [Acde_ID] nvarchar(128) NOT NULL,
    [Acde_AppointmentID] nvarchar(max) NULL,
    [Acde_ActeID] nvarchar(max) NULL,
    [Acde_LineDescription] nvarchar(max) NULL,
    [Acde_Quantity] int NULL,
    [Acde_TTC] decimal(18, 2) NULL,
    [Acde_PaymentMode] nvarchar(max) NULL,
    [Acde_CreatedBy] nvarchar(max) NULL,
    [Acde_CreatedDate] datetime NULL,
    [Acde_UpdatedBy] nvarchar(max) NULL,
    [Acde_UpdatedDate] datetime NULL,
    [Acde_Deleted] bit NULL,
    CONSTRAINT [PK_ActeDetail] PRIMARY KEY ([Acde_ID])
);
GO

CREATE TABLE [dbo].[Agency] (
    [Agen_ID] nvarchar(128) NOT NULL,
    [Agen_Name] nvarchar(max) NULL,
    [Agen_Type] nvarchar(max) NULL,
    [Agen_Address] nvarchar(max) NULL,
    [Agen_PostCode] nvarchar(max) NULL,
    [Agen_PhoneNumber] nvarchar(max) NULL,
    [Agen_MobileNumber] nvarchar(max) NULL,
    [Agen_MailAddress] nvarchar(max) NULL,
    CONSTRAINT [PK_Agency] PRIMARY KEY ([Agen_ID])
);
GO

CREATE TABLE [dbo].[Antecedents] (
    [Ante_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_Antecedents] PRIMARY KEY ([Ante_ID])
);
GO

CREATE TABLE [dbo].[Appointment] (
    [Appo_ID] nvarchar(128) NOT NULL,
    [Appo_PatientID] nvarchar(max) NULL,
    [Appo_StartDate] datetime NULL,
    [Appo_Duration] int NULL,
    [Appo_Subject] nvarchar(max) NULL,
    [Appo_TypeID] nvarchar(max) NULL,
    [Appo_Status] nvarchar(max) NULL,
    [Appo_CreatedBy] nvarchar(max) NULL,
    [Appo_CreatedDate] datetime NULL,
    [Appo_Synchronised] bit NULL,
    [Appo_AgencyID] nvarchar(max) NULL,
    [Appo_PracticionnerID] nvarchar(max) NULL,
    [Appo_Room] nvarchar(max) NULL,
    [Appo_Order] int NULL,
    [Appo_ProtocoloedExamValidatedBy] nvarchar(max) NULL,
    [Appo_ProtocoledExamValidatedDate] datetime NULL,
    [Appo_ProtocoledExamICreatedBy] nvarchar(max) NULL,
    [Appo_ProdocoledExamCreatedDate] datetime NULL,
    [Appo_ProtocoledExamUpdatedBy] nvarchar(max) NULL,
    [Appo_ProtocoledExamUpdatedDate] datetime NULL,
    [Appo_ActeDetailValidatedBy] nvarchar(max) NULL,
    [Appo_ActeDetailValidatedDate] datetime NULL,
    [Appo_ActeDetailCreatedBy] nvarchar(max) NULL,
    [Appo_ActeDetailCreatedDate] datetime NULL,
    [Appo_ActeDetailUpdatedBy] nvarchar(max) NULL,
    [Appo_ActeDetailUpdatedDate] datetime NULL,
    [Appo_UpdatedBy] nvarchar(max) NULL,
    [Appo_UpdatedDate] datetime NULL,
    [Appo_Deleted] bit NULL,
    CONSTRAINT [PK_Appointment] PRIMARY KEY ([Appo_ID])
);
GO

CREATE TABLE [dbo].[AppointmentType] (
    [Apty_ID] nvarchar(128) NOT NULL,
    [Apty_Label] nvarchar(max) NULL,
    [Apty_Duration] smallint NULL,
    [Apty_Deleted] bit NULL,
    [Apty_RoomCode] nvarchar(max) NULL,
    [Apty_UpdatedBy] nvarchar(max) NULL,
    [Apty_UpdatedDate] datetime NULL,
    CONSTRAINT [PK_AppointmentType] PRIMARY KEY ([Apty_ID])
);
GO

CREATE TABLE [dbo].[Bank] (
    [Bank_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_Bank] PRIMARY KEY ([Bank_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaModuls] (
    [Mod_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_ZalsatiaModuls] PRIMARY KEY ([Mod_ID])
);
GO

CREATE TABLE [dbo].[City] (
    [City_ID] nvarchar(128) NOT NULL,
    [City_Name] nvarchar(max) NULL,
    [City_PostCode] nvarchar(max) NULL,
    CONSTRAINT [PK_City] PRIMARY KEY ([City_ID])
);
GO

CREATE TABLE [dbo].[CurrentSelection] (
    [Select_ID] nvarchar(128) NOT NULL,
    [Select_PractitionerID] nvarchar(max) NULL,
    [Select_PCName] nvarchar(max) NULL,
    [Select_PatientID] nvarchar(max) NULL,
    [Select_AppointmentID] nvarchar(max) NULL,
    [Select_Location] nvarchar(max) NULL,
    CONSTRAINT [PK_CurrentSelection] PRIMARY KEY ([Select_ID])
);
GO

CREATE TABLE [dbo].[CustomCaption] (
    [Capt_Family] nvarchar(max) NULL,
    [Capt_Deleted] bit NULL,
    [Capt_Order] smallint NULL,
    [Capt_ID] nvarchar(128) NOT NULL,
    [Capt_FR] nvarchar(max) NULL,
    [Capt_EN] nvarchar(max) NULL,
    [Capt_CS] nvarchar(max) NULL,
    [Capt_ES] nvarchar(max) NULL,
    [Capt_IT] nvarchar(max) NULL,
    [Capt_PT] nvarchar(max) NULL,
    [Capt_PL] nvarchar(max) NULL,
    [Capt_NL] nvarchar(max) NULL,
    [Capt_DE] nvarchar(max) NULL,
    [Capt_TR] nvarchar(max) NULL,
    [Capt_CH] nvarchar(max) NULL,
    [Capt_JA] nvarchar(max) NULL,
    [Capt_Tag] nvarchar(max) NULL,
    [Capt_Code] nvarchar(max) NULL,
    CONSTRAINT [PK_CustomCaption] PRIMARY KEY ([Capt_ID])
);
GO

CREATE TABLE [dbo].[CustomColumns] (
    [Cuco_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_CustomColumns] PRIMARY KEY ([Cuco_ID])
);
GO

CREATE TABLE [dbo].[CustomFields] (
    [Cufi_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_CustomFields] PRIMARY KEY ([Cufi_ID])
);
GO

CREATE TABLE [dbo].[CustomFieldType] (
    [Cuft_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_CustomFieldType] PRIMARY KEY ([Cuft_ID])
);
GO

CREATE TABLE [dbo].[Documents] (
    [Docu_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_Documents] PRIMARY KEY ([Docu_ID])
);
GO

CREATE TABLE [dbo].[Entitiy] (
    [Enti_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_Entitiy] PRIMARY KEY ([Enti_ID])
);
GO

CREATE TABLE [dbo].[EX_Body] (
    [Exbo_Headincline] nvarchar(max) NULL,
    [Exbo_Headheight] nvarchar(max) NULL,
    [Exbo_Shouldertranslation] nvarchar(max) NULL,
    [Exbo_Scolattitude] nvarchar(max) NULL,
    [Exbo_Epineiliaq] nvarchar(max) NULL,
    [Exbo_Bassintranslation] nvarchar(max) NULL,
    [Exbo_Genuvarrum] nvarchar(max) NULL,
    [Exbo_Genuvalgum] nvarchar(max) NULL,
    [Exbo_Inequality] nvarchar(max) NULL,
    [Exbo_Sterno] nvarchar(max) NULL,
    [Exbo_Scalene] nvarchar(max) NULL,
    [Exbo_Iliopsoa] nvarchar(max) NULL,
    [Exbo_Gmcadductors] nvarchar(max) NULL,
    [Exbo_Sartorius] nvarchar(max) NULL,
    [Exbo_Tenser] nvarchar(max) NULL,
    [Exbo_Quadriceps] nvarchar(max) NULL,
    [Exbo_Gracile] nvarchar(max) NULL,
    [Exbo_Tendon] nvarchar(max) NULL,
    [Exbo_Ligament] nvarchar(max) NULL,
    [Exbo_Patte] nvarchar(max) NULL,
    [Exbo_Tibial] nvarchar(max) NULL,
    [Exbo_Extensor] nvarchar(max) NULL,
    [Exbo_Valgus] nvarchar(max) NULL,
    [Exbo_Varus] nvarchar(max) NULL,
    [Exbo_Splenius] nvarchar(max) NULL,
    [Exbo_Trapez] nvarchar(max) NULL,
    [Exbo_Angulaire] nvarchar(max) NULL,
    [Exbo_Rhomboide] nvarchar(max) NULL,
    [Exbo_Dentele] nvarchar(max) NULL,
    [Exbo_Dorsal] nvarchar(max) NULL,
    [Exbo_Gouttier] nvarchar(max) NULL,
    [Exbo_Lombe] nvarchar(max) NULL,
    [Exbo_Gluteal] nvarchar(max) NULL,
    [Exbo_Piriforme] nvarchar(max) NULL,
    [Exbo_Semitendieux] nvarchar(max) NULL,
    [Exbo_Bicepsfemoral] nvarchar(max) NULL,
    [Exbo_Tenseurfl] nvarchar(max) NULL,
    [Exbo_Poplite] nvarchar(max) NULL,
    [Exbo_Gastroclateral] nvarchar(max) NULL,
    [Exbo_Gastrocmedial] nvarchar(max) NULL,
    [Exbo_Tendoncalceneen] nvarchar(max) NULL,
    [Exbo_Tibialposterieur] nvarchar(max) NULL,
    [Exbo_Longflechisseur] nvarchar(max) NULL,
    [Exbo_Aponevrose] nvarchar(max) NULL,
    [Exbo_Fibulaire] nvarchar(max) NULL,
    [Exbo_Abducteurhallux] nvarchar(max) NULL,
    [Exbo_Abductorv] nvarchar(max) NULL,
    [Exbo_Flechisseurorteil] nvarchar(max) NULL,
    [Exbo_CreatedBy] nvarchar(max) NULL,
    [Exbo_CreatedDate] datetime NOT NULL,
    [Exbo_UpdatedBy] nvarchar(max) NULL,
    [Exbo_UpdatedDate] datetime NULL,
    [Exbo_IeType] nvarchar(max) NULL,
    [Exbo_Remarques_Back] nvarchar(max) NULL,
    [Exbo_Remarques_Front] nvarchar(max) NULL,
    [Exbo_AppointmentID] nvarchar(max) NULL,
    [Exbo_Podosat6ID] int NULL,
    [Exbo_ID] nvarchar(128) NOT NULL,
    [Exbo_curExam] nvarchar(max) NULL,
    [Exbo_txtIneqFront] nvarchar(max) NULL,
    [Exbo_txtIneqBack] nvarchar(max) NULL,
    [Ex_Title] nvarchar(max) NULL,
    [Ex_BackTitle] nvarchar(max) NULL,
    [Exbo_Headincline_Comment] nvarchar(max) NULL,
    [Exbo_Headheight_Comment] nvarchar(max) NULL,
    [Exbo_Shouldertranslation_Comment] nvarchar(max) NULL,
    [Exbo_Scolattitude_Comment] nvarchar(max) NULL,
    [Exbo_Epineiliaq_Comment] nvarchar(max) NULL,
    [Exbo_Bassintranslation_Comment] nvarchar(max) NULL,
    [Exbo_Genuvarrum_Comment] nvarchar(max) NULL,
    [Exbo_Genuvalgum_Comment] nvarchar(max) NULL,
    [Exbo_Inequality_Comment] nvarchar(max) NULL,
    [Exbo_Sterno_Comment] nvarchar(max) NULL,
    [Exbo_Scalene_Comment] nvarchar(max) NULL,
    [Exbo_Iliopsoa_Comment] nvarchar(max) NULL,
    [Exbo_Gmcadductors_Comment] nvarchar(max) NULL,
    [Exbo_Sartorius_Comment] nvarchar(max) NULL,
    [Exbo_Tenser_Comment] nvarchar(max) NULL,
    [Exbo_Quadriceps_Comment] nvarchar(max) NULL,
    [Exbo_Gracile_Comment] nvarchar(max) NULL,
    [Exbo_Tendon_Comment] nvarchar(max) NULL,
    [Exbo_Ligament_Comment] nvarchar(max) NULL,
    [Exbo_Patte_Comment] nvarchar(max) NULL,
    [Exbo_Tibial_Comment] nvarchar(max) NULL,
    [Exbo_Extensor_Comment] nvarchar(max) NULL,
    [Exbo_Valgus_Comment] nvarchar(max) NULL,
    [Exbo_Varus_Comment] nvarchar(max) NULL,
    [Exbo_Splenius_Comment] nvarchar(max) NULL,
    [Exbo_Trapez_Comment] nvarchar(max) NULL,
    [Exbo_Angulaire_Comment] nvarchar(max) NULL,
    [Exbo_Rhomboide_Comment] nvarchar(max) NULL,
    [Exbo_Dentele_Comment] nvarchar(max) NULL,
    [Exbo_Dorsal_Comment] nvarchar(max) NULL,
    [Exbo_Gouttier_Comment] nvarchar(max) NULL,
    [Exbo_Lombe_Comment] nvarchar(max) NULL,
    [Exbo_Gluteal_Comment] nvarchar(max) NULL,
    [Exbo_Piriforme_Comment] nvarchar(max) NULL,
    [Exbo_Semitendieux_Comment] nvarchar(max) NULL,
    [Exbo_Bicepsfemoral_Comment] nvarchar(max) NULL,
    [Exbo_Tenseurfl_Comment] nvarchar(max) NULL,
    [Exbo_Poplite_Comment] nvarchar(max) NULL,
    [Exbo_Gastroclateral_Comment] nvarchar(max) NULL,
    [Exbo_Gastrocmedial_Comment] nvarchar(max) NULL,
    [Exbo_Tendoncalceneen_Comment] nvarchar(max) NULL,
    [Exbo_Tibialposterieur_Comment] nvarchar(max) NULL,
    [Exbo_Longflechisseur_Comment] nvarchar(max) NULL,
    [Exbo_Aponevrose_Comment] nvarchar(max) NULL,
    [Exbo_Fibulaire_Comment] nvarchar(max) NULL,
    [Exbo_Abducteurhallux_Comment] nvarchar(max) NULL,
    [Exbo_Abductorv_Comment] nvarchar(max) NULL,
    [Exbo_Flechisseurorteil_Comment] nvarchar(max) NULL,
    [Exbo_FrontalExamValidatedBy] nvarchar(max) NULL,
    [Exbo_FrontalExamValidationtDate] datetime NULL,
    [Exbo_BackExamValidatedBy] nvarchar(max) NULL,
    [Exbo_BackExamValidatedDate] datetime NULL,
    CONSTRAINT [PK_EX_Body] PRIMARY KEY ([Exbo_ID])
);
GO

CREATE TABLE [dbo].[EX_Marche] (
    [Exma_AppointmentID] nvarchar(max) NULL,
    [Mediopied] nvarchar(max) NULL,
    [Neutre] nvarchar(max) NULL,
    [Instabilite] nvarchar(max) NULL,
    [Lateral] nvarchar(max) NULL,
    [Posterieure] nvarchar(max) NULL,
    [Mediale] nvarchar(max) NULL,
    [Antalgique] nvarchar(max) NULL,
    [Withcanne] nvarchar(max) NULL,
    [Boiterie] nvarchar(max) NULL,
    [Steppage] nvarchar(max) NULL,
    [Externe] nvarchar(max) NULL,
    [Physiologique] nvarchar(max) NULL,
    [Parallele] nvarchar(max) NULL,
    [Interne] nvarchar(max) NULL,
    [Hyperpronation] nvarchar(max) NULL,
    [Physiologiquedigit] nvarchar(max) NULL,
    [Supination] nvarchar(max) NULL,
    [Remarques] nvarchar(max) NULL,
    [UpdatedBy] nvarchar(max) NULL,
    [CreatedBy] nvarchar(max) NULL,
    [UpdatedDate] datetime NULL,
    [CreatedDate] datetime NOT NULL,
    [Podosat6ID] int NULL,
    [Exma_ID] nvarchar(128) NOT NULL,
    [Ex_Title] nvarchar(max) NULL,
    [Mediopied_Comment] nvarchar(max) NULL,
    [Neutre_Comment] nvarchar(max) NULL,
    [Instabilite_Comment] nvarchar(max) NULL,
    [Lateral_Comment] nvarchar(max) NULL,
    [Posterieure_Comment] nvarchar(max) NULL,
    [Mediale_Comment] nvarchar(max) NULL,
    [Antalgique_Comment] nvarchar(max) NULL,
    [Withcanne_Comment] nvarchar(max) NULL,
    [Boiterie_Comment] nvarchar(max) NULL,
    [Steppage_Comment] nvarchar(max) NULL,
    [Externe_Comment] nvarchar(max) NULL,
    [Physiologique_Comment] nvarchar(max) NULL,
    [Parallele_Comment] nvarchar(max) NULL,
    [Interne_Comment] nvarchar(max) NULL,
    [Hyperpronation_Comment] nvarchar(max) NULL,
    [Physiologiquedigit_Comment] nvarchar(max) NULL,
    [Supination_Comment] nvarchar(max) NULL,
    [ValidatedBy] nvarchar(max) NULL,
    [ValidationDate] datetime NULL,
    CONSTRAINT [PK_EX_Marche] PRIMARY KEY ([Exma_ID])
);
GO

CREATE TABLE [dbo].[EX_Pedicurie] (
    [Exsp_AppointmentID] nvarchar(max) NULL,
    [Exsp_CreatedBy] nvarchar(max) NULL,
    [Exsp_CreatedDate] datetime NOT NULL,
    [Exsp_Podosat6ID] int NULL,
    [Exsp_Notes] nvarchar(max) NULL,
    [Exsp_Botriomycome] nvarchar(max) NULL,
    [Exsp_Cor] nvarchar(max) NULL,
    [Exsp_Durillon] nvarchar(max) NULL,
    [Exsp_ID] nvarchar(128) NOT NULL,
    [Exsp_color] int NULL,
    [Ex_Title] nvarchar(max) NULL,
    [Papillome_Comment] nvarchar(max) NULL,
    [Verrue_Comment] nvarchar(max) NULL,
    [OeilPerdrix_Comment] nvarchar(max) NULL,
    [OngleIncarne_Comment] nvarchar(max) NULL,
    [Botriomycome_Comment] nvarchar(max) NULL,
    [Core_Comment] nvarchar(max) NULL,
    [Durillon_Comment] nvarchar(max) NULL,
    [Inflamation_Comment] nvarchar(max) NULL,
    [Infection_Comment] nvarchar(max) NULL,
    [Keratose_Comment] nvarchar(max) NULL,
    [Mycose_Comment] nvarchar(max) NULL,
    [ValidatedBy] nvarchar(max) NULL,
    [ValidationDate] datetime NULL,
    [UpdatedBy] nvarchar(max) NULL,
    [UpdatedDate] datetime NULL,
    CONSTRAINT [PK_EX_Pedicurie] PRIMARY KEY ([Exsp_ID])
);
GO

CREATE TABLE [dbo].[EX_PlumbLine] (
    [Expl_Scapulum] nvarchar(max) NULL,
    [Expl_Ceinturescapulaire] nvarchar(max) NULL,
    [Expl_Bassin] nvarchar(max) NULL,
    [Expl_Flexum] nvarchar(max) NULL,
    [Expl_Recurvatum] nvarchar(max) NULL,
    [Expl_Ceinturepelvienne] nvarchar(max) NULL,
    [Expl_Norm_l1m1] nvarchar(max) NULL,
    [Expl_Norm_l1m2] nvarchar(max) NULL,
    [Expl_Norm_l1m3] nvarchar(max) NULL,
    [Expl_Norm_l2m1] nvarchar(max) NULL,
    [Expl_Norm_l2m2] nvarchar(max) NULL,
    [Expl_Norm_l2m3] nvarchar(max) NULL,
    [Expl_Norm_l3m1] nvarchar(max) NULL,
    [Expl_Norm_l3m2] nvarchar(max) NULL,
    [Expl_Norm_l3m3] nvarchar(max) NULL,
    [Expl_Norm_l4m1] nvarchar(max) NULL,
    [Expl_Norm_l4m2] nvarchar(max) NULL,
    [Expl_Norm_l4m3] nvarchar(max) NULL,
    [Expl_Norm_l5m1] nvarchar(max) NULL,
    [Expl_Norm_l5m2] nvarchar(max) NULL,
    [Expl_Norm_l5m3] nvarchar(max) NULL,
    [Expl_Remarques] nvarchar(max) NULL,
    [Expl_CreatedBy] nvarchar(max) NULL,
    [Expl_CreatedDate] datetime NOT NULL,
    [Expl_UpdatedBy] nvarchar(max) NULL,
    [Expl_UpdatedDate] datetime NULL,
    [Expl_AppointmentID] nvarchar(max) NULL,
    [Expl_Podosat6ID] int NULL,
    [Expl_ID] nvarchar(128) NOT NULL,
    [Ex_Title] nvarchar(max) NULL,
    [Expl_Scapulum_Comment] nvarchar(max) NULL,
    [Expl_Ceinturescapulaire_Comment] nvarchar(max) NULL,
    [Expl_Bassin_Comment] nvarchar(max) NULL,
    [Expl_Flexum_Comment] nvarchar(max) NULL,
    [Expl_Recurvatum_Comment] nvarchar(max) NULL,
    [Expl_Ceinturepelvienne_Comment] nvarchar(max) NULL,
    [Expl_Norm_l1m1_Comment] nvarchar(max) NULL,
    [Expl_Norm_l1m2_Comment] nvarchar(max) NULL,
    [Expl_Norm_l1m3_Comment] nvarchar(max) NULL,
    [Expl_Norm_l2m1_Comment] nvarchar(max) NULL,
    [Expl_Norm_l2m2_Comment] nvarchar(max) NULL,
    [Expl_Norm_l2m3_Comment] nvarchar(max) NULL,
    [Expl_Norm_l3m1_Comment] nvarchar(max) NULL,
    [Expl_Norm_l3m2_Comment] nvarchar(max) NULL,
    [Expl_Norm_l3m3_Comment] nvarchar(max) NULL,
    [Expl_Norm_l4m1_Comment] nvarchar(max) NULL,
    [Expl_Norm_l4m2_Comment] nvarchar(max) NULL,
    [Expl_Norm_l4m3_Comment] nvarchar(max) NULL,
    [Expl_Norm_l5m1_Comment] nvarchar(max) NULL,
    [Expl_Norm_l5m2_Comment] nvarchar(max) NULL,
    [Expl_Norm_l5m3_Comment] nvarchar(max) NULL,
    [Expl_ValidatedBy] nvarchar(max) NULL,
    [Expl_ValidatedDate] datetime NULL,
    CONSTRAINT [PK_EX_PlumbLine] PRIMARY KEY ([Expl_ID])
);
GO

CREATE TABLE [dbo].[EX_Shoe] (
    [Exsh_Supination] nvarchar(max) NULL,
    [Exsh_Medial] nvarchar(max) NULL,
    [Exsh_Pronation] nvarchar(max) NULL,
    [Exsh_Empeigne] nvarchar(max) NULL,
    [Exsh_CExtern] nvarchar(max) NULL,
    [Exsh_CIntern] nvarchar(max) NULL,
    [Exsh_Interne] nvarchar(max) NULL,
    [Exsh_Externe] nvarchar(max) NULL,
    [Exsh_InterneBas] nvarchar(max) NULL,
    [Exsh_ExterneBas] nvarchar(max) NULL,
    [Exsh_MedialBas] nvarchar(max) NULL,
    [Exsh_Notes] nvarchar(max) NULL,
    [Exsh_CreatedDate] datetime NOT NULL,
    [Exsh_CreatedBy] nvarchar(max) NULL,
    [Exsh_UpdatedDate] datetime NULL,
    [Exsh_UpdatedBy] nvarchar(max) NULL,
    [Exsh_AppointmentID] nvarchar(max) NULL,
    [Exsh_Podosat6ID] int NULL,
    [Exsh_ID] nvarchar(128) NOT NULL,
    [Ex_Title] nvarchar(max) NULL,
    [Exsh_Supination_Comment] nvarchar(max) NULL,
    [Exsh_Medial_Comment] nvarchar(max) NULL,
    [Exsh_Pronation_Comment] nvarchar(max) NULL,
    [Exsh_Empeigne_Comment] nvarchar(max) NULL,
    [Exsh_CExtern_Comment] nvarchar(max) NULL,
    [Exsh_CIntern_Comment] nvarchar(max) NULL,
    [Exsh_Interne_Comment] nvarchar(max) NULL,
    [Exsh_Externe_Comment] nvarchar(max) NULL,
    [Exsh_InterneBas_Comment] nvarchar(max) NULL,
    [Exsh_ExterneBas_Comment] nvarchar(max) NULL,
    [Exsh_MedialBas_Comment] nvarchar(max) NULL,
    [Brand] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [InsoleType] nvarchar(max) NULL,
    [ShoeType] nvarchar(max) NULL,
    [ValidatedBy] nvarchar(max) NULL,
    [ValidationDate] datetime NULL,
    CONSTRAINT [PK_EX_Shoe] PRIMARY KEY ([Exsh_ID])
);
GO

CREATE TABLE [dbo].[Ex_ShoeBrands] (
    [Brand_ID] nvarchar(128) NOT NULL,
    [Brand_Name] nvarchar(max) NULL,
    [Brand_Deleted] bit NULL,
    CONSTRAINT [PK_Ex_ShoeBrands] PRIMARY KEY ([Brand_ID])
);
GO

CREATE TABLE [dbo].[Ex_ShoeModels] (
    [Model_ID] nvarchar(128) NOT NULL,
    [Model_BrandID] nvarchar(max) NULL,
    [Model_Name] nvarchar(max) NULL,
    [Model_Deleted] bit NULL,
    CONSTRAINT [PK_Ex_ShoeModels] PRIMARY KEY ([Model_ID])
);
GO

CREATE TABLE [dbo].[EX_SubPedicurie] (
    [Exsp_ID] nvarchar(128) NOT NULL,
    [Exsp_ExamID] nvarchar(max) NULL,
    [Exsp_XValue] int NULL,
    [Exsp_YValue] int NULL,
    [Exsp_ImageName] nvarchar(max) NULL,
    [Exsp_Size] tinyint NULL,
    [Exsp_Index] int NULL,
    CONSTRAINT [PK_EX_SubPedicurie] PRIMARY KEY ([Exsp_ID])
);
GO

CREATE TABLE [dbo].[ExamGlobal] (
    [Exgl_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_ExamGlobal] PRIMARY KEY ([Exgl_ID])
);
GO

CREATE TABLE [dbo].[EXPodoscopic] (
    [Expo_AppointmentID] nvarchar(max) NULL,
    [Expo_N1] nvarchar(max) NULL,
    [Expo_N2] nvarchar(max) NULL,
    [Expo_N3] nvarchar(max) NULL,
    [Expo_N4] nvarchar(max) NULL,
    [Expo_N5] nvarchar(max) NULL,
    [Expo_Talonanterieur] nvarchar(max) NULL,
    [Expo_Hallux] nvarchar(max) NULL,
    [Expo_I14] nvarchar(max) NULL,
    [Expo_I13] nvarchar(max) NULL,
    [Expo_I23] nvarchar(max) NULL,
    [Expo_I33] nvarchar(max) NULL,
    [Expo_TalonPosterieur] nvarchar(max) NULL,
    [Expo_Causatif] nvarchar(max) NULL,
    [Expo_Adaptatif] nvarchar(max) NULL,
    [Expo_Mixte] nvarchar(max) NULL,
    [Expo_CreatedBy] nvarchar(max) NULL,
    [Expo_CreatedDate] datetime NOT NULL,
    [Expo_UpdatedBy] nvarchar(max) NULL,
    [Expo_UpdatedDate] datetime NULL,
    [Expo_Remarques] nvarchar(max) NULL,
    [Expo_Rda] nvarchar(max) NULL,
    [Expo_Iposture] nvarchar(max) NULL,
    [Expo_Podosat6ID] int NULL,
    [Expo_ID] nvarchar(128) NOT NULL,
    [Ex_Title] nvarchar(max) NULL,
    [Expo_N1_Comment] nvarchar(max) NULL,
    [Expo_N2_Comment] nvarchar(max) NULL,
    [Expo_N3_Comment] nvarchar(max) NULL,
    [Expo_N4_Comment] nvarchar(max) NULL,
    [Expo_N5_Comment] nvarchar(max) NULL,
    [Expo_Talonanterieur_Comment] nvarchar(max) NULL,
    [Expo_Hallux_Comment] nvarchar(max) NULL,
    [Expo_I14_Comment] nvarchar(max) NULL,
    [Expo_I13_Comment] nvarchar(max) NULL,
    [Expo_I23_Comment] nvarchar(max) NULL,
    [Expo_I33_Comment] nvarchar(max) NULL,
    [Expo_TalonPosterieur_Comment] nvarchar(max) NULL,
    [Expo_Causatif_Comment] nvarchar(max) NULL,
    [Expo_Adaptatif_Comment] nvarchar(max) NULL,
    [Expo_Mixte_Comment] nvarchar(max) NULL,
    [Expo_Rda_Comment] nvarchar(max) NULL,
    [Expo_Iposture_Comment] nvarchar(max) NULL,
    [ValidatedBy] nvarchar(max) NULL,
    [ValidationDate] datetime NULL,
    CONSTRAINT [PK_EXPodoscopic] PRIMARY KEY ([Expo_ID])
);
GO

CREATE TABLE [dbo].[Foyer] (
    [Foy_ID] nvarchar(128) NOT NULL,
    [Foy_PatientID] nvarchar(max) NULL,
    [Foy_Role] nvarchar(max) NULL,
    [Foy_MemberID] nvarchar(max) NULL,
    CONSTRAINT [PK_Foyer] PRIMARY KEY ([Foy_ID])
);
GO

CREATE TABLE [dbo].[HeadQuarter] (
    [Head_ID] nvarchar(128) NOT NULL,
    [Head_Name] nvarchar(max) NULL,
    [Head_CreatedDate] datetime NULL,
    [Head_CreatedBy] nvarchar(max) NULL,
    [Head_Deleted] bit NULL,
    [Head_Status] nvarchar(max) NULL,
    CONSTRAINT [PK_HeadQuarter] PRIMARY KEY ([Head_ID])
);
GO

CREATE TABLE [dbo].[Interrogatory] (
    [Inter_ID] nvarchar(128) NOT NULL,
    [Inter_AppointmentID] nvarchar(max) NULL,
    [Inter_Comment] nvarchar(max) NULL,
    [Inter_CreatedBy] nvarchar(max) NULL,
    [Inter_CreatedDate] datetime NULL,
    [Inter_UpdatedBy] nvarchar(max) NULL,
    [Inter_UpdatedDate] datetime NULL,
    [Inter_Deleted] bit NULL,
    [Inter_Synchronised] bit NULL,
    [Inter_HeaderID] nvarchar(max) NULL,
    [Inter_Podosat6ID] int NULL,
    CONSTRAINT [PK_Interrogatory] PRIMARY KEY ([Inter_ID])
);
GO

CREATE TABLE [dbo].[InterrogatoryChild] (
    [Inch_ID] nvarchar(128) NOT NULL,
    [Inch_HeaderID] nvarchar(max) NULL,
    [Inch_Label] nvarchar(max) NULL,
    [Inch_CreatedBy] nvarchar(max) NULL,
    [Inch_CreatedDate] datetime NULL,
    [Inch_UpdatedBy] nvarchar(max) NULL,
    [Inch_UpdatedDate] datetime NULL,
    [Inch_Deleted] bit NULL,
    [Inch_Podosat6ID] int NULL,
    [Inch_Order] int NULL,
    CONSTRAINT [PK_InterrogatoryChild] PRIMARY KEY ([Inch_ID])
);
GO

CREATE TABLE [dbo].[InterrogatoryHeader] (
    [Inhe_ID] nvarchar(128) NOT NULL,
    [Inhe_Code] nvarchar(max) NULL,
    [Inhe_Text] nvarchar(max) NULL,
    [Inhe_CreatedBy] nvarchar(max) NULL,
    [Inhe_CreatedDate] datetime NULL,
    [Inhe_UpdatedBy] nvarchar(max) NULL,
    [Inhe_UpdatedDate] datetime NULL,
    [Inhe_Deleted] bit NULL,
    [Inhe_Podosat6ID] int NULL,
    [Inhe_Order] int NULL,
    [Inhe_AgencyID] nvarchar(max) NULL,
    CONSTRAINT [PK_InterrogatoryHeader] PRIMARY KEY ([Inhe_ID])
);
GO

CREATE TABLE [dbo].[Logs] (
    [Log_ID] nvarchar(128) NOT NULL,
    [Log_MethodName] nvarchar(max) NULL,
    [Log_Type] nvarchar(max) NULL,
    [Log_Message] nvarchar(max) NULL,
    [Log_Details] nvarchar(max) NULL,
    [Log_Date] datetime NULL,
    [Log_SupportType] nvarchar(max) NULL,
    CONSTRAINT [PK_Logs] PRIMARY KEY ([Log_ID])
);
GO

CREATE TABLE [dbo].[MailConfiguration] (
    [Mail_ID] nvarchar(128) NOT NULL,
    [Mail_Title] nvarchar(max) NULL,
    [Mail_Sender] nvarchar(max) NULL,
    [Mail_OutgoingServer] nvarchar(max) NULL,
    [Mai_Password] nvarchar(max) NULL,
    [Mail_SSL] bit NULL,
    [Mail_Port] int NULL,
    [Mail_PractitionerID] nvarchar(max) NULL,
    [Mail_Signature] nvarchar(max) NULL,
    CONSTRAINT [PK_MailConfiguration] PRIMARY KEY ([Mail_ID])
);
GO

CREATE TABLE [dbo].[MailModels] (
    [Mamo_ID] nvarchar(128) NOT NULL,
    [Mamo_PractitionerID] nvarchar(max) NULL,
    [Mamo_Subject] nvarchar(max) NULL,
    [Mamo_Body] nvarchar(max) NULL,
    [Mamo_AgencyID] nvarchar(max) NULL,
    CONSTRAINT [PK_MailModels] PRIMARY KEY ([Mamo_ID])
);
GO

CREATE TABLE [dbo].[Moduls] (
    [Modu_ID] nvarchar(128) NOT NULL,
    [Modu_ButtonName] nvarchar(max) NULL,
    [Modu_Type] nvarchar(max) NULL,
    [Modu_ImagePath] nvarchar(max) NULL,
    [Modu_ActionName] nvarchar(max) NULL,
    [Modu_ControllerName] nvarchar(max) NULL,
    [Modu_Name] nvarchar(max) NULL,
    [Modu_OrderableByPrac] bit NULL,
    CONSTRAINT [PK_Moduls] PRIMARY KEY ([Modu_ID])
);
GO

CREATE TABLE [dbo].[Notes] (
    [Note_ID] nvarchar(128) NOT NULL,
    [Note_Note] nvarchar(max) NULL,
    [Note_Deleted] bit NULL,
    [Note_PractitionerID] nvarchar(max) NULL,
    [Note_Date] datetime NULL,
    CONSTRAINT [PK_Notes] PRIMARY KEY ([Note_ID])
);
GO

CREATE TABLE [dbo].[Notifications] (
    [Notif_ID] nvarchar(128) NOT NULL,
    [Notif_PCName] nvarchar(max) NULL,
    [Notif_Message] nvarchar(max) NULL,
    [Notif_Date] datetime NOT NULL,
    [Notif_SenderPC] nvarchar(max) NULL,
    CONSTRAINT [PK_Notifications] PRIMARY KEY ([Notif_ID])
);
GO

CREATE TABLE [dbo].[Pathology] (
    [Path_ID] nvarchar(128) NOT NULL,
    [Path_Name] nvarchar(max) NULL,
    [Path_Podosat6ID] nvarchar(max) NULL,
    [Path_R] tinyint NULL,
    [Path_G] tinyint NULL,
    [Path_B] tinyint NULL,
    [Path_AgencyID] nvarchar(max) NULL,
    [Path_CreatedBy] nvarchar(max) NULL,
    [Path_CreatedDate] datetime NULL,
    [Path_UpdatedBy] nvarchar(max) NULL,
    [Path_UpdatedDate] datetime NULL,
    [Path_Deleted] bit NULL,
    CONSTRAINT [PK_Pathology] PRIMARY KEY ([Path_ID])
);
GO

CREATE TABLE [dbo].[Patient_Antecedents] (
    [PaAn_ID] nvarchar(128) NOT NULL,
    [PaAn_PatientID] nvarchar(max) NULL,
    [PaAn_Value] nvarchar(max) NULL,
    [PaAn_Treatment] nvarchar(max) NULL,
    [PaAn_AntecedentID] nvarchar(max) NULL,
    CONSTRAINT [PK_Patient_Antecedents] PRIMARY KEY ([PaAn_ID])
);
GO

CREATE TABLE [dbo].[Patient_Lifeline] (
    [PaLi_ID] nvarchar(128) NOT NULL,
    [PaLi_PatientID] nvarchar(max) NULL,
    [PaLi_Event] nvarchar(max) NULL,
    [PaLi_Support] nvarchar(max) NULL,
    [PaLi_Order] tinyint NULL,
    CONSTRAINT [PK_Patient_Lifeline] PRIMARY KEY ([PaLi_ID])
);
GO

CREATE TABLE [dbo].[Patient_OtherValues] (
    [PaOt_ID] nvarchar(128) NOT NULL,
    [PaOt_PatientID] nvarchar(max) NULL,
    [PaOt_FieldID] nvarchar(max) NULL,
    [PaOt_TextValue] nvarchar(max) NULL,
    [PaOt_NumericValue] decimal(18, 2) NULL,
    [PaOt_BoolValue] bit NULL,
    [PaOt_RadioValue] nvarchar(max) NULL,
    [PaOt_DateValue] datetime NULL,
    CONSTRAINT [PK_Patient_OtherValues] PRIMARY KEY ([PaOt_ID])
);
GO

CREATE TABLE [dbo].[Patient_Pathology] (
    [Papa_ID] nvarchar(128) NOT NULL,
    [Papa_PatientID] nvarchar(max) NULL,
    [Papa_PathologyID] nvarchar(max) NULL,
    CONSTRAINT [PK_Patient_Pathology] PRIMARY KEY ([Papa_ID])
);
GO

CREATE TABLE [dbo].[Patient_Prescriber] (
    [Papr_ID] nvarchar(128) NOT NULL,
    [Papr_Type] nvarchar(max) NULL,
    [Papr_PrescriberID] nvarchar(max) NULL,
    [Papr_PatientID] nvarchar(max) NULL,
    [Papr_MainDoctor] bit NULL,
    CONSTRAINT [PK_Patient_Prescriber] PRIMARY KEY ([Papr_ID])
);
GO

CREATE TABLE [dbo].[Patient_Template] (
    [Pate_ID] nvarchar(128) NOT NULL,
    [Pate_PatientID] nvarchar(max) NULL,
    [Pate_TemplateID] nvarchar(max) NULL,
    [Pate_ShoeSize] tinyint NULL,
    [Pate_Default] bit NULL,
    [Pate_CreatedDate] datetime NULL,
    CONSTRAINT [PK_Patient_Template] PRIMARY KEY ([Pate_ID])
);
GO

CREATE TABLE [dbo].[Payments] (
    [Paym_ID] nvarchar(128) NOT NULL,
    [Paym_Method] nvarchar(max) NULL,
    [Paym_AppointmentID] nvarchar(max) NULL,
    [Paym_Status] nvarchar(max) NULL,
    [Paym_Amount] decimal(18, 2) NULL,
    [Paym_CheckNumber] nvarchar(max) NULL,
    [Paym_Date] datetime NULL,
    CONSTRAINT [PK_Payments] PRIMARY KEY ([Paym_ID])
);
GO

CREATE TABLE [dbo].[PedicurieOther] (
    [Pedi_ID] nvarchar(128) NOT NULL,
    [Pedi_Other1] nvarchar(max) NULL,
    [pedi_Other2] nvarchar(max) NULL,
    [Pedi_Other3] nvarchar(max) NULL,
    [Pedi_Other4] nvarchar(max) NULL,
    CONSTRAINT [PK_PedicurieOther] PRIMARY KEY ([Pedi_ID])
);
GO

CREATE TABLE [dbo].[PodosatGridViewFilter] (
    [Filt_ID] nvarchar(128) NOT NULL,
    [Filt_Member] nvarchar(max) NULL,
    [Filt_Type] nvarchar(max) NULL,
    [Filt_Operator] nvarchar(max) NULL,
    [Filt_Direction] nvarchar(max) NULL,
    [Filt_CaseSenstive] bit NULL,
    [Filt_Value2] nvarchar(max) NULL,
    [Filt_CaseSensitive2] bit NULL,
    [Filt_Operator2] nvarchar(max) NULL,
    [Filt_LogicalOperator] nvarchar(max) NULL,
    [Filt_Value] varbinary(max) NULL,
    [Filt_PracticionnerID] nvarchar(max) NULL,
    [Filt_GridName] nvarchar(max) NULL,
    CONSTRAINT [PK_PodosatGridViewFilter] PRIMARY KEY ([Filt_ID])
);
GO

CREATE TABLE [dbo].[PodosatGridViewGroup] (
    [Group_ID] nvarchar(128) NOT NULL,
    [Group_Screen] nvarchar(max) NULL,
    [Group_PracticionnerID] nvarchar(max) NULL,
    CONSTRAINT [PK_PodosatGridViewGroup] PRIMARY KEY ([Group_ID])
);
GO

CREATE TABLE [dbo].[PodosatGridViewGroupDetails] (
    [Grde_ID] nvarchar(128) NOT NULL,
    [Grde_ColumnName] nvarchar(max) NULL,
    [Grde_GroupID] nvarchar(max) NULL,
    [Grde_Order] tinyint NULL,
    CONSTRAINT [PK_PodosatGridViewGroupDetails] PRIMARY KEY ([Grde_ID])
);
GO

CREATE TABLE [dbo].[PodosatVersions] (
    [Vers_ID] nvarchar(128) NOT NULL,
    [Vers_AccountNumber] nvarchar(max) NULL,
    [Vers_ComputerName] nvarchar(max) NULL,
    [Vers_Number] nvarchar(max) NULL,
    [Vers_InstallationDate] datetime NOT NULL,
    [Vers_IsBeta] bit NOT NULL,
    [Vers_ReleaseDate] datetime NOT NULL,
    [Vers_RemindDate] datetime NULL,
    [Vers_Blacklisted] bit NULL,
    [Vers_LastConnectionDate] datetime NULL,
    CONSTRAINT [PK_PodosatVersions] PRIMARY KEY ([Vers_ID])
);
GO

CREATE TABLE [dbo].[Practitioner] (
    [Prac_ID] nvarchar(128) NOT NULL,
    [Prac_FirstName] nvarchar(max) NULL,
    [Prac_LastName] nvarchar(max) NULL,
    [Prac_FullName] AS ([Prac_FirstName] + ' ' + [Prac_LastName]),
    [Prac_MailAddress] nvarchar(max) NULL,
    [Prac_Title] nvarchar(max) NULL,
    [Prac_Status] nvarchar(max) NULL,
    [Prac_IDNumber] nvarchar(max) NULL,
    [Prac_Speciality] nvarchar(max) NULL,
    [Prac_Address1] nvarchar(max) NULL,
    [Prac_Address2] nvarchar(max) NULL,
    [Prac_PostCode] nvarchar(max) NULL,
    [Prac_CityID] nvarchar(max) NULL,
    [Prac_PhoneNumber] nvarchar(max) NULL,
    [Prac_MobileNumber] nvarchar(max) NULL,
    [Prac_Fax] nvarchar(max) NULL,
    [Prac_Login] nvarchar(max) NULL,
    [Prac_AgendaColor] nvarchar(max) NULL,
    [Prac_Language] nvarchar(max) NULL,
    [Prac_CreatedBy] nvarchar(max) NULL,
    [Prac_CreatedDate] datetime NULL,
    [Prac_UpdatedBy] nvarchar(max) NULL,
    [Prac_UpdatedDate] datetime NULL,
    [Prac_Deleted] bit NULL,
    [Prac_Synchronised] bit NULL,
    [Prac_Password] nvarchar(max) NULL,
    [Prac_Type] nvarchar(max) NULL,
    [Prac_AgencyID] nvarchar(max) NULL,
    [Prac_Telderex6ID] int NULL,
    [Prac_HeadQuarterID] nvarchar(max) NULL,
    [Prac_Signature] nvarchar(max) NULL,
    [Prac_Gender] nvarchar(max) NULL,
    [Prac_IsAdmin] bit NULL,
    [Prac_Country] nvarchar(max) NULL,
    [Prac_RPPSNumber] nvarchar(max) NULL,
    [Prac_ProfilID] nvarchar(max) NULL,
    [Prac_ClientAccountNumber] nvarchar(max) NULL,
    CONSTRAINT [PK_Practitioner] PRIMARY KEY ([Prac_ID])
);
GO

CREATE TABLE [dbo].[Practitioner_Columns] (
    [Prco_ID] nvarchar(128) NOT NULL,
    [Prco_PractitionerID] nvarchar(max) NULL,
    [Prco_ColumnID] nvarchar(max) NULL,
    [Prco_Order] tinyint NULL,
    [Prco_Width] int NULL,
    CONSTRAINT [PK_Practitioner_Columns] PRIMARY KEY ([Prco_ID])
);
GO

CREATE TABLE [dbo].[Practitioner_Moduls] (
    [PrMd_ID] nvarchar(128) NOT NULL,
    [PrMd_PractitionerID] nvarchar(max) NULL,
    [PrMd_MenuButtonID] nvarchar(max) NULL,
    [PrMd_Order] tinyint NULL,
    [PrMd_Required] bit NULL,
    CONSTRAINT [PK_Practitioner_Moduls] PRIMARY KEY ([PrMd_ID])
);
GO

CREATE TABLE [dbo].[Prescriber] (
    [Pres_ID] nvarchar(128) NOT NULL,
    [Pres_FirstName] nvarchar(max) NULL,
    [Pres_LastName] nvarchar(max) NULL,
    [Pres_FullName] AS ([Pres_FirstName] + ' ' + [Pres_LastName]),
    [Pres_Title] nvarchar(max) NULL,
    [Pres_IDNumber] nvarchar(max) NULL,
    [Pres_Profession] nvarchar(max) NULL,
    [Pres_Address1] nvarchar(max) NULL,
    [Pres_PostCode] nvarchar(max) NULL,
    [Pres_CityID] nvarchar(max) NULL,
    [Pres_PhoneNumber] nvarchar(max) NULL,
    [Pres_SecondPhoneNumber] nvarchar(max) NULL,
    [Pres_Fax] nvarchar(max) NULL,
    [Pres_MailAddress] nvarchar(max) NULL,
    [Pres_Remark] nvarchar(max) NULL,
    [Pres_CreatedBy] nvarchar(max) NULL,
    [Pres_CreatedDate] datetime NULL,
    [Pres_UpdatedBy] nvarchar(max) NULL,
    [Pres_UpdatedDate] datetime NULL,
    [Pres_Deleted] bit NULL,
    [Pres_Synchronised] bit NULL,
    [Pres_Telderex6ID] int NULL,
    [Pres_RPPS] nvarchar(max) NULL,
    [Pres_ADELI] nvarchar(max) NULL,
    [Pres_CountryID] nvarchar(max) NULL,
    [Pres_AgencyID] nvarchar(max) NULL,
    CONSTRAINT [PK_Prescriber] PRIMARY KEY ([Pres_ID])
);
GO

CREATE TABLE [dbo].[PrescriptionHeader] (
    [Prhe_ID] nvarchar(128) NOT NULL,
    [Prhe_Display] nvarchar(max) NULL,
    [Prhe_Order] int NULL,
    [Prhe_AgencyID] nvarchar(max) NULL,
    [Prhe_CreatedBy] nvarchar(max) NULL,
    [Prhe_CreatedDate] datetime NULL,
    [Prhe_UpdatedBy] nvarchar(max) NULL,
    [Prhe_UpdatedDate] datetime NULL,
    [Prhe_Deleted] bit NULL,
    CONSTRAINT [PK_PrescriptionHeader] PRIMARY KEY ([Prhe_ID])
);
GO

CREATE TABLE [dbo].[PrescriptionLine] (
    [Prli_ID] nvarchar(128) NOT NULL,
    [Prli_HeaderID] nvarchar(max) NULL,
    [Prli_Order] int NULL,
    [Prli_Display] nvarchar(max) NULL,
    CONSTRAINT [PK_PrescriptionLine] PRIMARY KEY ([Prli_ID])
);
GO

CREATE TABLE [dbo].[Prescriptions] (
    [Prit_ID] nvarchar(128) NOT NULL,
    [Prit_LineID] nvarchar(max) NULL,
    [Prit_Quantity] int NULL,
    [Prit_Unit] nvarchar(max) NULL,
    [Prit_CreatedBy] nvarchar(max) NULL,
    [Prit_CreatedDate] datetime NULL,
    [Prit_UpdatedBy] nvarchar(max) NULL,
    [Prit_UpdatedDate] datetime NULL,
    [Pres_AppointmentID] nvarchar(max) NULL,
    [Pres_HeaderID] nvarchar(max) NULL,
    [Pres_Way] nvarchar(max) NULL,
    [Pres_During] nvarchar(max) NULL,
    [Pres_Comment] nvarchar(max) NULL,
    [Pres_Morning] bit NULL,
    [Pres_Noon] bit NULL,
    [Pres_Evening] bit NULL,
    [Pres_WhenHurts] bit NULL,
    CONSTRAINT [PK_Prescriptions] PRIMARY KEY ([Prit_ID])
);
GO

CREATE TABLE [dbo].[ProtocoledExaminationPossibleAnswers] (
    [Prpa_ID] nvarchar(128) NOT NULL,
    [Prpa_Code] nvarchar(max) NULL,
    [Prpa_QuestionID] nvarchar(max) NULL,
    [Prpa_Score] int NULL,
    CONSTRAINT [PK_ProtocoledExaminationPossibleAnswers] PRIMARY KEY ([Prpa_ID])
);
GO

CREATE TABLE [dbo].[ProtocoledExaminationQuestions] (
    [Preq_ID] nvarchar(128) NOT NULL,
    [Preq_ChildID] nvarchar(max) NULL,
    [Preq_Code] nvarchar(max) NULL,
    CONSTRAINT [PK_ProtocoledExaminationQuestions] PRIMARY KEY ([Preq_ID])
);
GO

CREATE TABLE [dbo].[ProtocoledExaminationResults] (
    [Prer_ID] nvarchar(128) NOT NULL,
    [Prer_AppointmentID] nvarchar(max) NULL,
    [Prer_ChildID] nvarchar(max) NULL,
    [Prer_QuestionID] nvarchar(max) NULL,
    [Prer_AnswerID] nvarchar(max) NULL,
    [Prer_CreatedDate] datetime NULL,
    [Prer_CreatedBy] nvarchar(max) NULL,
    [Prer_UpdatedBy] nvarchar(max) NULL,
    [Prer_UpdatedDate] datetime NULL,
    [Prer_Score] int NULL,
    CONSTRAINT [PK_ProtocoledExaminationResults] PRIMARY KEY ([Prer_ID])
);
GO

CREATE TABLE [dbo].[ProtocoledExaminationsChild] (
    [Prec_ID] nvarchar(128) NOT NULL,
    [Prec_HeaderID] nvarchar(max) NULL,
    [Prec_Code] nvarchar(max) NULL,
    CONSTRAINT [PK_ProtocoledExaminationsChild] PRIMARY KEY ([Prec_ID])
);
GO

CREATE TABLE [dbo].[ProtocoledExaminationsHeaders] (
    [Preh_ID] nvarchar(128) NOT NULL,
    [Preh_Code] nvarchar(max) NULL,
    [Preh_MaxScore] int NULL,
    [InfoLink] nvarchar(max) NULL,
    CONSTRAINT [PK_ProtocoledExaminationsHeaders] PRIMARY KEY ([Preh_ID])
);
GO

CREATE TABLE [dbo].[Reminder] (
    [Remi_ID] nvarchar(128) NOT NULL,
    [Remi_PatientID] nvarchar(max) NULL,
    [Remi_Date] datetime NULL,
    [Remi_Message] nvarchar(max) NULL,
    [Remi_CreatedBy] nvarchar(max) NULL,
    [Remi_CreatedDate] datetime NULL,
    [Remi_UpdatedBy] nvarchar(max) NULL,
    [Remi_UpdatedDate] datetime NULL,
    [Remi_Deleted] bit NULL,
    [Remi_PractitionerID] nvarchar(max) NULL,
    [Remi_Completed] bit NULL,
    [Remi_PaymentID] nvarchar(max) NULL,
    [Remi_AppointmentID] nvarchar(max) NULL,
    CONSTRAINT [PK_Reminder] PRIMARY KEY ([Remi_ID])
);
GO

CREATE TABLE [dbo].[SessionTrace] (
    [Sess_ID] nvarchar(128) NOT NULL,
    [Sess_UserName] nvarchar(max) NULL,
    [Sess_Date] datetime NULL,
    [Sess_ComputerName] nvarchar(max) NULL,
    CONSTRAINT [PK_SessionTrace] PRIMARY KEY ([Sess_ID])
);
GO

CREATE TABLE [dbo].[SmsLog] (
    [Sms_ID] nvarchar(128) NOT NULL,
    [Sms_PatientID] nvarchar(max) NULL,
    [Sms_AppointmentID] nvarchar(max) NULL,
    [Sms_Log] nvarchar(max) NULL,
    [Sms_Result] nvarchar(max) NULL,
    [Sms_Date] datetime NULL,
    CONSTRAINT [PK_SmsLog] PRIMARY KEY ([Sms_ID])
);
GO

CREATE TABLE [dbo].[Speech] (
    [Speech_ID] nvarchar(128) NOT NULL,
    [Speech_Command] nvarchar(max) NULL,
    [Speech_UserID] nvarchar(max) NULL,
    [Speech_CreatedDate] datetime NULL,
    [Speech_UpdatedDate] datetime NULL,
    [Speech_Deleted] bit NULL,
    [Speech_FR] nvarchar(max) NULL,
    [Speech_EN] nvarchar(max) NULL,
    [Speech_ES] nvarchar(max) NULL,
    [Speech_CS] nvarchar(max) NULL,
    [Speech_IT] nvarchar(max) NULL,
    [Speech_DE] nvarchar(max) NULL,
    [Speech_NL] nvarchar(max) NULL,
    [Speech_PL] nvarchar(max) NULL,
    [Speech_PT] nvarchar(max) NULL,
    [Speech_TR] nvarchar(max) NULL,
    [Speech_Type] nvarchar(max) NULL,
    CONSTRAINT [PK_Speech] PRIMARY KEY ([Speech_ID])
);
GO

CREATE TABLE [dbo].[sysdiagrams] (
    [name] nvarchar(max) NULL,
    [principal_id] int NOT NULL,
    [diagram_id] int IDENTITY(1,1) NOT NULL,
    [version] int NULL,
    [definition] varbinary(max) NULL,
    CONSTRAINT [PK_sysdiagrams] PRIMARY KEY ([diagram_id])
);
GO

CREATE TABLE [dbo].[Templates] (
    [Temp_ID] nvarchar(128) NOT NULL,
    [Temp_Code] nvarchar(max) NULL,
    [Temp_MinSize] tinyint NULL,
    [Temp_MaxSize] tinyint NULL,
    [Temp_ImagePath] nvarchar(max) NULL,
    [Temp_Gender] nvarchar(max) NULL,
    [Temp_MonAtelierTorravexID] int NULL,
    [Temp_Name] nvarchar(max) NULL,
    CONSTRAINT [PK_Templates] PRIMARY KEY ([Temp_ID])
);
GO

CREATE TABLE [dbo].[WorkshopAcquisitions] (
    [Acq_ID] nvarchar(128) NOT NULL,
    [Acq_Date] datetime NULL,
    [Acq_PatientID] nvarchar(max) NULL,
    [Acq_Source] nvarchar(max) NULL,
    [Acq_ObjectPath] nvarchar(max) NULL,
    [Acq_Deleted] bit NULL,
    [Acq_Title] nvarchar(max) NULL,
    [Acq_ScanType] nvarchar(max) NULL,
    [Acq_AppointmentID] nvarchar(max) NULL,
    CONSTRAINT [PK_WorkshopAcquisitions] PRIMARY KEY ([Acq_ID])
);
GO

CREATE TABLE [dbo].[CardReader] (
    [Card_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_CardReader] PRIMARY KEY ([Card_ID])
);
GO

CREATE TABLE [dbo].[EX_Equipment] (
    [Exeq_Img_1] nvarchar(128) NOT NULL,
    [Exeq_Img_2] nvarchar(max) NULL,
    [Exeq_Img_3] nvarchar(max) NULL,
    [Exeq_Img_4] nvarchar(max) NULL,
    [Exeq_Img_5] nvarchar(max) NULL,
    [Exeq_Img_6] nvarchar(max) NULL,
    [Exeq_Img_7] nvarchar(max) NULL,
    [Exeq_Img_8] nvarchar(max) NULL,
    [Exeq_Img_9] nvarchar(max) NULL,
    [Exeq_Img_10] nvarchar(max) NULL,
    [Exeq_Img_11] nvarchar(max) NULL,
    [Exeq_Img_12] nvarchar(max) NULL,
    [Exeq_Img_13] nvarchar(max) NULL,
    [Exeq_Img_14] nvarchar(max) NULL,
    [Exeq_Img_15] nvarchar(max) NULL,
    [Exeq_Img_16] nvarchar(max) NULL,
    [Exeq_Img_17] nvarchar(max) NULL,
    [Exeq_Img_18] nvarchar(max) NULL,
    [Exeq_Img_19] nvarchar(max) NULL,
    [Exeq_Img_20] nvarchar(max) NULL,
    [Exeq_Img_21] nvarchar(max) NULL,
    [Exeq_Img_22] nvarchar(max) NULL,
    [Exeq_Img_23] nvarchar(max) NULL,
    [Exeq_Img_24] nvarchar(max) NULL,
    [Exeq_Img_25] nvarchar(max) NULL,
    [Exeq_Img_26] nvarchar(max) NULL,
    [Exeq_Img_27] nvarchar(max) NULL,
    [Exeq_Img_28] nvarchar(max) NULL,
    [Exeq_Img_29] nvarchar(max) NULL,
    [Exeq_Img_30] nvarchar(max) NULL,
    [Exeq_Img_31] nvarchar(max) NULL,
    [Exeq_Img_32] nvarchar(max) NULL,
    [Exeq_Img_33] nvarchar(max) NULL,
    [Exeq_Img_34] nvarchar(max) NULL,
    [Exeq_Img_35] nvarchar(max) NULL,
    [Exeq_Img_36] nvarchar(max) NULL,
    [Exeq_Img_37] nvarchar(max) NULL,
    [Exeq_Img_38] nvarchar(max) NULL,
    [Exeq_Img_39] nvarchar(max) NULL,
    [Exeq_Img_40] nvarchar(max) NULL,
    [Exeq_Img_41] nvarchar(max) NULL,
    [Exeq_Img_42] nvarchar(max) NULL,
    [Exeq_Img_43] nvarchar(max) NULL,
    [Exeq_Img_44] nvarchar(max) NULL,
    [Exeq_Img_45] nvarchar(max) NULL,
    [Exeq_Img_46] nvarchar(max) NULL,
    [Exeq_Img_47] nvarchar(max) NULL,
    [Exeq_Img_48] nvarchar(max) NULL,
    [Exeq_Img_49] nvarchar(max) NULL,
    [Exeq_CreatedDate] datetime NULL,
    [Exeq_CreatedBy] nvarchar(max) NULL,
    [Exeq_UpdatedDate] datetime NULL,
    [Exeq_UpdatedBy] nvarchar(max) NULL,
    [Exeq_Rem_Left] nvarchar(max) NULL,
    [Exeq_Rem_Right] nvarchar(max) NULL,
    [Exeq_Notes] nvarchar(max) NULL,
    [Exeq_AppointmentID] nvarchar(max) NULL,
    [Exeq_Podosat6ID] int NULL,
    [Ex_Title] nvarchar(max) NULL,
    CONSTRAINT [PK_EX_Equipment] PRIMARY KEY ([Exeq_Img_1])
);
GO

CREATE TABLE [dbo].[ZalsatiaReportTemplateStaticContent] (
    [Stat_ID] nvarchar(128) NOT NULL,
    [Stat_PractitionerID] nvarchar(max) NULL,
    CONSTRAINT [PK_ZalsatiaReportTemplateStaticContent] PRIMARY KEY ([Stat_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaRowContent] (
    [Cont_ID] nvarchar(128) NOT NULL,
    [Cont_RowID] nvarchar(max) NULL,
    CONSTRAINT [PK_ZalsatiaRowContent] PRIMARY KEY ([Cont_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaTemplateRows] (
    [Row_ID] nvarchar(128) NOT NULL,
    [Row_TemplateID] nvarchar(max) NULL,
    [Row_Order] int NOT NULL,
    [Row_ColumnCount] int NOT NULL,
    CONSTRAINT [PK_ZalsatiaTemplateRows] PRIMARY KEY ([Row_ID])
);
GO

CREATE TABLE [dbo].[TemplateDimensionCoeficients] (
    [Coef_ID] nvarchar(128) NOT NULL,
    [Coef_Size] tinyint NOT NULL,
    [Coef_LengthExpansionRate] decimal(18, 2) NOT NULL,
    [Coef_LengthCollapsingRate] decimal(18, 2) NOT NULL,
    [Coef_WidthExpansionRate] decimal(18, 2) NOT NULL,
    [Coef_WidthCollapsingRate] decimal(18, 2) NOT NULL,
    CONSTRAINT [PK_TemplateDimensionCoeficients] PRIMARY KEY ([Coef_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaFields] (
    [Field_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_ZalsatiaFields] PRIMARY KEY ([Field_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaSubModuls] (
    [SubM_ID] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_ZalsatiaSubModuls] PRIMARY KEY ([SubM_ID])
);
GO

CREATE TABLE [dbo].[Patient] (
    [Pati_ID] nvarchar(128) NOT NULL,
    [Pati_FirstName] nvarchar(max) NULL,
    [Pati_BirthName] nvarchar(max) NULL,
    [Pati_LastName] nvarchar(max) NULL,
    [Pati_BirthDate] datetime NOT NULL,
    [Pati_Gender] nvarchar(max) NULL,
    [Pati_Address] nvarchar(max) NULL,
    [Pati_PostCode] nvarchar(max) NULL,
    [Pati_CityID] nvarchar(max) NULL,
    [Pati_PhoneNumber] nvarchar(max) NULL,
    [Pati_MobileNumber] nvarchar(max) NULL,
    [Pati_Sport1] nvarchar(max) NULL,
    [Pati_Sport2] nvarchar(max) NULL,
    [Pati_Profession] nvarchar(max) NULL,
    [Pati_Title] nvarchar(max) NULL,
    [Pati_FirstNameIfDiff] nvarchar(max) NULL,
    [Pati_LastNameIfDiff] nvarchar(max) NULL,
    [Pati_SecurityNumber] nvarchar(max) NULL,
    [Pati_MailAddress] nvarchar(max) NULL,
    [Pati_PracticionerID] nvarchar(max) NULL,
    [Pati_Remark] nvarchar(max) NULL,
    [Pati_CreatedBy] nvarchar(max) NULL,
    [Pati_CreatedDate] datetime NOT NULL,
    [Pati_UpdatedBy] nvarchar(max) NULL,
    [Pati_UpdatedDate] datetime NULL,
    [Pati_Deleted] bit NULL,
    [Pati_Synchronised] bit NULL,
    [Pati_Podosat6ID] int NULL,
    [Pati_AgencyID] nvarchar(max) NULL,
    [Pati_Weight] decimal(18, 2) NULL,
    [Pati_FootSize] decimal(18, 2) NULL,
    [Pati_Height] decimal(18, 2) NULL,
    [Pati_HeadQuarterID] nvarchar(max) NULL,
    [Pati_RedFlags] nvarchar(max) NULL,
    [Pati_Contrindications] nvarchar(max) NULL,
    [Pati_Precautions] nvarchar(max) NULL,
    [Pati_IMC] nvarchar(max) NULL,
    [Pati_Alimentation] nvarchar(max) NULL,
    [Pati_FamilialCadre] nvarchar(max) NULL,
    [Pati_PhysicalActivitys] nvarchar(max) NULL,
    [Pati_Hobbies] nvarchar(max) NULL,
    [Pati_ProfessionelCadre] nvarchar(max) NULL,
    [Pati_Sleeping] nvarchar(max) NULL,
    [Pati_LifeLine] nvarchar(max) NULL,
    [Pati_FullName] AS ([Pati_FirstName] + ' ' + [Pati_LastName]),
    [Pati_RemindNote] nvarchar(max) NULL,
    [Pati_OfficeNumber] nvarchar(max) NULL,
    [Pati_Memo] nvarchar(max) NULL,
    [Pati_AnamnesisMemo] nvarchar(max) NULL,
    [Pati_CountryCode] nvarchar(max) NULL,
    [Pati_SentToSigmaRS] bit NULL,
    [Pati_SentToFreeStep] bit NULL,
    [Pati_FreeStepID] int NULL,
    [Pati_Status] nvarchar(max) NULL,
    [Pati_Reason] nvarchar(max) NULL,
    [Pati_Various1] nvarchar(max) NULL,
    [Pati_Various2] nvarchar(max) NULL,
    [Pati_Various3] nvarchar(max) NULL,
    [Pati_Various4] nvarchar(max) NULL,
    [Pati_BirthPlace] nvarchar(max) NULL,
    [Pati_CarteVitaleID] nvarchar(max) NULL,
    [Pati_SigmaID] int NULL,
    [Pati_UsedName] nvarchar(max) NULL,
    [Pati_ValidatedBy] nvarchar(max) NULL,
    [Pati_ValidationDate] datetime NULL,
    [Pati_ClikodocID] nvarchar(max) NULL,
    [Pati_DoctolibID] nvarchar(max) NULL,
    CONSTRAINT [PK_Patient] PRIMARY KEY ([Pati_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaReportTemplates] (
    [Temp_ID] nvarchar(128) NOT NULL,
    [Temp_ModulCode] nvarchar(max) NULL,
    [Temp_DefaultTemplate] bit NULL,
    [Temp_HasHeader] bit NULL,
    [Temp_HasFooter] bit NULL,
    CONSTRAINT [PK_ZalsatiaReportTemplates] PRIMARY KEY ([Temp_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaReportEntities] (
    [Ent_ID] nvarchar(128) NOT NULL,
    [Ent_Code] nvarchar(max) NULL,
    [Ent_ImageName] nvarchar(max) NULL,
    CONSTRAINT [PK_ZalsatiaReportEntities] PRIMARY KEY ([Ent_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaReportEntityTabGroupFields] (
    [Fl_ID] nvarchar(128) NOT NULL,
    [Fl_Code] nvarchar(max) NULL,
    [Fl_GroupID] nvarchar(max) NULL,
    CONSTRAINT [PK_ZalsatiaReportEntityTabGroupFields] PRIMARY KEY ([Fl_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaReportEntityTabGroups] (
    [Group_ID] nvarchar(128) NOT NULL,
    [Group_Code] nvarchar(max) NULL,
    [Group_TabID] nvarchar(max) NULL,
    CONSTRAINT [PK_ZalsatiaReportEntityTabGroups] PRIMARY KEY ([Group_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaReportEntityTabs] (
    [Tab_ID] nvarchar(128) NOT NULL,
    [Tab_Code] nvarchar(max) NULL,
    [Tab_EntityID] nvarchar(max) NULL,
    CONSTRAINT [PK_ZalsatiaReportEntityTabs] PRIMARY KEY ([Tab_ID])
);
GO

CREATE TABLE [dbo].[WorkhshopProject_HollowingFilling] (
    [PrHf_ID] nvarchar(128) NOT NULL,
    [PrHf_ProjectID] nvarchar(max) NULL,
    [PrHf_MACHollowingID] int NOT NULL,
    [PrHf_Foot] nvarchar(max) NULL,
    [PrHf_Comment] nvarchar(max) NULL,
    [PrHf_MaterialID] int NULL,
    [PrHf_Thickness] decimal(18, 2) NULL,
    [PrHf_Price] decimal(18, 2) NULL,
    [PrHf_MaterialDescription] nvarchar(max) NULL,
    [PrHf_Type] nvarchar(max) NULL,
    CONSTRAINT [PK_WorkhshopProject_HollowingFilling] PRIMARY KEY ([PrHf_ID])
);
GO

CREATE TABLE [dbo].[WorkshopProject_Piece] (
    [Prpi_ID] nvarchar(128) NOT NULL,
    [Prpi_ProjectID] nvarchar(max) NULL,
    [Prpi_PieceID] int NOT NULL,
    [Prpi_Foot] nvarchar(max) NULL,
    [Prpi_Comment] nvarchar(max) NULL,
    [Prpi_MaterialID] int NULL,
    [Prpi_Date] datetime NULL,
    [Prpi_Order] int NULL,
    [Prpi_Thickness] decimal(18, 2) NULL,
    [Prpi_AboveTemplate] bit NULL,
    [Prpi_FromConfigSemelle] bit NULL,
    [Prpi_Deleted] bit NULL,
    [Prpi_StlPath] nvarchar(max) NULL,
    [Prpi_PieceType] nvarchar(max) NULL,
    [Prpi_ImagePath] nvarchar(max) NULL,
    [Prpi_PieceDisplay] nvarchar(max) NULL,
    [Prpi_Price] decimal(18, 2) NULL,
    [Prpi_CanPlaceAbove] bit NULL,
    [Prpi_Hardness] nvarchar(max) NULL,
    [Prpi_RefPieceID] nvarchar(max) NULL,
    [Prpi_PieceBySize] bit NULL,
    [Prpi_PieceCode] nvarchar(max) NULL,
    CONSTRAINT [PK_WorkshopProject_Piece] PRIMARY KEY ([Prpi_ID])
);
GO

CREATE TABLE [dbo].[WorkshopProject_ThermoPieces] (
    [Thpi_ID] nvarchar(128) NOT NULL,
    [Thpi_ProjectID] nvarchar(max) NULL,
    [Thpi_PieceID] int NOT NULL,
    [Thpi_MaterialCompatibilityID] int NULL,
    [Thpi_Order] int NULL,
    [Thpi_Foot] nvarchar(max) NULL,
    [Thpi_UniqueID] nvarchar(max) NULL,
    [Thpi_MaterialRef] nvarchar(max) NULL,
    [Thpi_Thickness] decimal(18, 2) NULL,
    [Thpi_ImagePath] nvarchar(max) NULL,
    [Thpi_MaterialName] nvarchar(max) NULL,
    [Thpi_PieceDisplay] nvarchar(max) NULL,
    [Thpi_Surface] decimal(18, 2) NULL,
    [Thpi_MaterialWidth] decimal(18, 2) NULL,
    [Thpi_MaterialLength] decimal(18, 2) NULL,
    [Thpi_PieceType] nvarchar(max) NULL,
    [Thpi_Comment] nvarchar(max) NULL,
    [Thpi_Price] decimal(18, 2) NULL,
    [Thpi_PairID] nvarchar(max) NULL,
    [ThMp_CompositionID] int NULL,
    CONSTRAINT [PK_WorkshopProject_ThermoPieces] PRIMARY KEY ([Thpi_ID])
);
GO

CREATE TABLE [dbo].[WorkshopProjectTemplate_Piece] (
    [Ptpi_ID] nvarchar(128) NOT NULL,
    [Ptpi_ProjectTemplateID] nvarchar(max) NULL,
    [Ptpi_PieceID] int NOT NULL,
    [Ptpi_Foot] nvarchar(max) NULL,
    [Ptpi_Comment] nvarchar(max) NULL,
    [Ptpi_MaterialID] int NULL,
    [Ptpi_Date] datetime NULL,
    [Ptpi_Order] int NULL,
    [Ptpi_Thickness] decimal(18, 2) NULL,
    [Ptpi_AboveTemplate] bit NULL,
    [Ptpi_FromConfigSemelle] bit NULL,
    [Ptpi_StlPath] nvarchar(max) NULL,
    [Ptpi_PieceType] nvarchar(max) NULL,
    [Ptpi_ImagePath] nvarchar(max) NULL,
    [Ptpi_PieceDisplay] nvarchar(max) NULL,
    [Ptpi_CanPlaceAbove] bit NULL,
    [Ptpi_InitialPieceID] nvarchar(max) NULL,
    [Ptpi_PieceBySize] bit NULL,
    [Ptpi_PieceCode] nvarchar(max) NULL,
    [Ptpi_Hardness] nvarchar(max) NULL,
    CONSTRAINT [PK_WorkshopProjectTemplate_Piece] PRIMARY KEY ([Ptpi_ID])
);
GO

CREATE TABLE [dbo].[WorkshopProjectTemplate_ThermoPieces] (
    [ThMp_ID] nvarchar(128) NOT NULL,
    [ThMp_TemplateID] nvarchar(max) NULL,
    [ThMp_PieceID] int NULL,
    [ThMp_MaterialCompatibilityID] int NULL,
    [ThMp_Order] int NULL,
    [ThMp_Foot] nvarchar(max) NULL,
    [ThMp_UniqueID] nvarchar(max) NULL,
    [ThMp_MaterialRef] nvarchar(max) NULL,
    [ThMp_Thickness] decimal(18, 2) NULL,
    [ThMp_ImagePath] nvarchar(max) NULL,
    [ThMp_MaterialName] nvarchar(max) NULL,
    [ThMp_PieceDisplay] nvarchar(max) NULL,
    [ThMp_Surface] decimal(18, 2) NULL,
    [ThMp_MaterialWidth] decimal(18, 2) NULL,
    [ThMp_MaterialLength] decimal(18, 2) NULL,
    [ThMp_PieceType] nvarchar(max) NULL,
    [ThMp_Comment] nvarchar(max) NULL,
    [ThMp_CompositionID] int NULL,
    CONSTRAINT [PK_WorkshopProjectTemplate_ThermoPieces] PRIMARY KEY ([ThMp_ID])
);
GO

CREATE TABLE [dbo].[PatientEvents] (
    [Event_ID] nvarchar(128) NOT NULL,
    [Event_PatientID] nvarchar(max) NULL,
    [Event_Type] nvarchar(max) NULL,
    [Event_Date] datetime NULL,
    [Event_Info] nvarchar(max) NULL,
    [Event_CreatedBy] nvarchar(max) NULL,
    [Event_CreatedDate] datetime NULL,
    [Event_UpdatedBy] nvarchar(max) NULL,
    [Event_UpdatedDate] datetime NULL,
    [Event_Deleted] bit NULL,
    [Event_DocumentPath] nvarchar(max) NULL,
    [Event_Month] nvarchar(max) NULL,
    [Event_Year] int NULL,
    [Event_DateType] tinyint NULL,
    CONSTRAINT [PK_PatientEvents] PRIMARY KEY ([Event_ID])
);
GO

CREATE TABLE [dbo].[WorkshopProjectTemplate] (
    [Prtm_ID] nvarchar(128) NOT NULL,
    [Prtm_CreatedDate] datetime NULL,
    [Prtm_CreatedBy] nvarchar(max) NULL,
    [Prtm_Ref] nvarchar(max) NULL,
    [Prtm_Type] nvarchar(max) NULL,
    [Prtm_PractitionerID] nvarchar(max) NULL,
    [Prtm_ManifacturingType] nvarchar(max) NULL,
    [Prtm_Description] nvarchar(max) NULL,
    [Prtm_Template] nvarchar(max) NULL,
    [Prtm_MACTemplateID] int NULL,
    [Prtm_TemplateSurface] nvarchar(max) NULL,
    [Prtm_TemplateThickness] decimal(18, 2) NULL,
    [Prtm_TemplateComment] nvarchar(max) NULL,
    [Prtm_Recover] bit NULL,
    [Prtm_RecoverMaterialID] int NULL,
    [Prtm_RecoverMaterialThickness] decimal(18, 2) NULL,
    [Prtm_TemplateMaterialID] int NULL,
    [Prtm_VelcroBand] bit NULL,
    [Prtm_FinitionID] int NULL,
    [Prtm_ModelID] int NULL,
    [Prtm_ThermoFormingType] nvarchar(max) NULL,
    [Prtm_ImagePath] nvarchar(max) NULL,
    [Prtm_LeftTemplateOrder] int NULL,
    [Prtm_RightTemplateOrder] int NULL,
    [Prtm_ARC] nvarchar(max) NULL,
    [Prtm_ModelName] nvarchar(max) NULL,
    [Prtm_MillingBlockID] int NULL,
    [Prtm_MillingBlockImageName] nvarchar(max) NULL,
    [Prtm_MillingBlockName] nvarchar(max) NULL,
    [Prtm_ConfigurateurSemellesConfigID] int NULL,
    [Prtm_SubTemplateID] int NULL,
    [Prtm_Name] nvarchar(max) NULL,
    [Prtm_FormID] int NULL,
    [Prtm_MillingBlockDeliveryStatus] nvarchar(max) NULL,
    [Prtm_SendPositifsToClient] bit NULL,
    [Prtm_ThermoModelModified] bit NULL,
    [Prtm_RefShoeSize] tinyint NULL,
    [Prtm_Deleted] bit NULL,
    [Prtm_LeftBaseHardness] nvarchar(max) NULL,
    [Prtm_RightBaseHardness] nvarchar(max) NULL,
    CONSTRAINT [PK_WorkshopProjectTemplate] PRIMARY KEY ([Prtm_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaReportEntityImages] (
    [Img_ID] nvarchar(128) NOT NULL,
    [Img_Code] nvarchar(max) NULL,
    [Img_ImageName] nvarchar(max) NULL,
    [Img_EntityID] nvarchar(max) NULL,
    CONSTRAINT [PK_ZalsatiaReportEntityImages] PRIMARY KEY ([Img_ID])
);
GO

CREATE TABLE [dbo].[ZalsatiaReportEntitySubImages] (
    [SubI_ID] nvarchar(128) NOT NULL,
    [SubI_Code] nvarchar(max) NULL,
    [SubI_ImageName] nvarchar(max) NULL,
    [SubI_ImageID] nvarchar(max) NULL,
    CONSTRAINT [PK_ZalsatiaReportEntitySubImages] PRIMARY KEY ([SubI_ID])
);
GO

CREATE TABLE [dbo].[Profils] (
    [Prof_ID] nvarchar(128) NOT NULL,
    [Prof_Code] nvarchar(max) NULL,
    CONSTRAINT [PK_Profils] PRIMARY KEY ([Prof_ID])
);
GO

CREATE TABLE [dbo].[Parameter] (
    [Param_ID] nvarchar(128) NOT NULL,
    [Param_Name] nvarchar(max) NULL,
    [Param_Value] nvarchar(max) NULL,
    [Param_CreatedBy] nvarchar(max) NULL,
    [Param_CreatedDate] datetime NULL,
    [Param_UpdatedBy] nvarchar(max) NULL,
    [Param_UpdatedDate] datetime NULL,
    [Param_Deleted] bit NULL,
    [Param_AgencyID] nvarchar(max) NULL,
    [Param_ProfilID] nvarchar(max) NULL,
    [Param_PractitionerID] nvarchar(max) NULL,
    CONSTRAINT [PK_Parameter] PRIMARY KEY ([Param_ID])
);
GO

CREATE TABLE [dbo].[ProfilFieldConfiguration] (
    [Conf_ID] nvarchar(128) NOT NULL,
    [Conf_ProfilID] nvarchar(max) NULL,
    [Conf_FieldName] nvarchar(max) NULL,
    [Conf_View] bit NULL,
    [Conf_Edit] bit NULL,
    [Conf_Required] bit NULL,
    CONSTRAINT [PK_ProfilFieldConfiguration] PRIMARY KEY ([Conf_ID])
);
GO

CREATE TABLE [dbo].[PrintingQueue] (
    [Print_ID] nvarchar(128) NOT NULL,
    [Print_AppointmentID] nvarchar(max) NULL,
    [Print_ExamType] nvarchar(max) NULL,
    [Print_Exam1ID] nvarchar(max) NULL,
    [Print_Exam2ID] nvarchar(max) NULL,
    [Print_Exam1Date] datetime NOT NULL,
    [Print_Exam2Date] datetime NOT NULL,
    CONSTRAINT [PK_PrintingQueue] PRIMARY KEY ([Print_ID])
);
GO

CREATE TABLE [dbo].[ProfilScreenConfiguration] (
    [Screen_ID] nvarchar(128) NOT NULL,
    [Scren_ProfilID] nvarchar(max) NULL,
    [Screen_Name] nvarchar(max) NULL,
    [Screen_View] bit NULL,
    [Screen_Create] bit NULL,
    [Screen_Edit] bit NULL,
    [Screen_Delete] bit NULL,
    CONSTRAINT [PK_ProfilScreenConfiguration] PRIMARY KEY ([Screen_ID])
);
GO

CREATE TABLE [dbo].[LockedRecords] (
    [Lock_ID] nvarchar(128) NOT NULL,
    [Lock_PractitionerID] nvarchar(max) NULL,
    [Lock_EntityName] nvarchar(max) NULL,
    [Lock_LockingDate] datetime NOT NULL,
    [Lock_LockedObjectID] nvarchar(max) NULL,
    [Lock_LockedUntil] datetime NOT NULL,
    CONSTRAINT [PK_LockedRecords] PRIMARY KEY ([Lock_ID])
);
GO

CREATE TABLE [dbo].[WorkshopProject] (
    [Proj_ID] nvarchar(128) NOT NULL,
    [Proj_PractitionerID] nvarchar(max) NULL,
    [Proj_PatientID] nvarchar(max) NULL,
    [Proj_CreatedDate] datetime NOT NULL,
    [Proj_CreatedBy] nvarchar(max) NULL,
    [Proj_UpdatedDate] datetime NULL,
    [Proj_UpdatedBy] nvarchar(max) NULL,
    [Proj_Ref] nvarchar(max) NULL,
    [Proj_PatientRef] nvarchar(max) NULL,
    [Proj_Date] datetime NULL,
    [Proj_Type] nvarchar(max) NULL,
    [Proj_Source] nvarchar(max) NULL,
    [Proj_Status] nvarchar(max) NULL,
    [Proj_Price] decimal(18, 2) NULL,
    [Proj_VATIncludedPrice] decimal(18, 2) NULL,
    [Proj_Deleted] bit NULL,
    [Proj_ManifacturingType] nvarchar(max) NULL,
    [Proj_ClientID] nvarchar(max) NULL,
    [Proj_Description] nvarchar(max) NULL,
    [Proj_ShoeNumber] tinyint NULL,
    [Proj_Template] nvarchar(max) NULL,
    [Proj_AcquisitionID] nvarchar(max) NULL,
    [Proj_MACTemplateID] int NULL,
    [Proj_TemplateSurface] nvarchar(max) NULL,
    [Proj_TemplateThickness] decimal(18, 2) NULL,
    [Proj_TemplateComment] nvarchar(max) NULL,
    [Proj_Recover] bit NULL,
    [Proj_RecoverMaterialID] int NULL,
    [Proj_RecoverMaterialThickness] decimal(18, 2) NULL,
    [Proj_RecoverComment] nvarchar(max) NULL,
    [Proj_TemplateMaterialID] int NULL,
    [Proj_VelcroBand] bit NULL,
    [Proj_FinitionID] int NULL,
    [Proj_ModelID] int NULL,
    [Proj_ThermoFormingType] nvarchar(max) NULL,
    [Proj_AppointmentID] nvarchar(max) NULL,
    [Proj_LeftTemplateOrder] int NULL,
    [Proj_RightTemplateOrder] int NULL,
    [Proj_ModelName] nvarchar(max) NULL,
    [Proj_MillingBlockID] int NULL,
    [Proj_MillingBlockImageName] nvarchar(max) NULL,
    [Proj_MillingBlockName] nvarchar(max) NULL,
    [Proj_ConfigurateurSemellesConfigID] int NULL,
    [Proj_SubTemplateID] int NULL,
    [Proj_Name] nvarchar(max) NULL,
    [Proj_FormID] int NULL,
    [Proj_MillingBlockDeliveryStatus] nvarchar(max) NULL,
    [Proj_SendPositifsToClient] bit NULL,
    [Proj_ThermoModelModified] bit NULL,
    [Proj_ClientAccountNumber] nvarchar(max) NULL,
    [Proj_ShippingDate] datetime NULL,
    [Proj_TransmissionDate] datetime NULL,
    [Proj_LeftBaseHardness] nvarchar(max) NULL,
    [Proj_RightBaseHardness] nvarchar(max) NULL,
    [Proj_ARC] nvarchar(max) NULL,
    [Proj_RequestedDeliveryDate] datetime NULL,
    [Proj_OrderNo] nvarchar(max) NULL,
    [Proj_BlockComment] nvarchar(max) NULL,
    [Proj_ValidatedDate] datetime NULL,
    [Proj_ValidatedBy] nvarchar(max) NULL,
    [Proj_RecoverMaterialRef] nvarchar(max) NULL,
    [Proj_RecoverMaterialName] nvarchar(max) NULL,
    CONSTRAINT [PK_WorkshopProject] PRIMARY KEY ([Proj_ID])
);
GO

CREATE TABLE [dbo].[PatientsToExport] (
    [Exp_ID] nvarchar(128) NOT NULL,
    [Exp_PatientID] nvarchar(max) NULL,
    [Exp_Appointment] bit NULL,
    [Exp_Anamnesis] bit NULL,
    [Exp_Exam] bit NULL,
    [Exp_Pedicure] bit NULL,
    [Exp_ProtocoledExam] bit NULL,
    [Exp_Acquisitions] bit NULL,
    [Exp_Projects] bit NULL,
    CONSTRAINT [PK_PatientsToExport] PRIMARY KEY ([Exp_ID])
);
GO

CREATE TABLE [dbo].[AppointmentsToSendToClikodoc] (
    [ID] nvarchar(128) NOT NULL,
    [ClikodocID] nvarchar(max) NULL,
    [LastUpdatedDate] datetime NOT NULL,
    CONSTRAINT [PK_AppointmentsToSendToClikodoc] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [dbo].[AppointmentsToSendToDoctolib] (
    [ID] nvarchar(128) NOT NULL,
    [DoctolibID] nvarchar(max) NULL,
    [LastUpdatedDate] datetime NOT NULL,
    CONSTRAINT [PK_AppointmentsToSendToDoctolib] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [dbo].[PatientsToSendToClikodoc] (
    [ID] nvarchar(128) NOT NULL,
    [ClikodocID] nvarchar(max) NULL,
    [LastUpdatedDate] datetime NOT NULL,
    CONSTRAINT [PK_PatientsToSendToClikodoc] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [dbo].[PatientsToSendToDoctolib] (
    [ID] nvarchar(128) NOT NULL,
    [DoctolibID] nvarchar(max) NULL,
    [LastUpdatedDate] datetime NOT NULL,
    CONSTRAINT [PK_PatientsToSendToDoctolib] PRIMARY KEY ([ID])
);
GO
CREATE VIEW [dbo].[VAppointment] AS
SELECT Pati_FullName, COALESCE(Pati_MobileNumber, Pati_PhoneNumber) AS PatientPhone, Appo_AgencyID, Appo_ID, Appo_PatientID,
    Appo_StartDate, Appo_Duration, Appo_Subject, Appo_Order, Prac_FullName, COALESCE(ccRoom.Capt_FR, '') AS Appo_Room, COALESCE(ccStatus.Capt_FR, '') AS Appo_Status, Apty_Label AS Appo_Motif,
    Appo_PracticionnerID, Appo_TypeID, Appo_Room AS RoomID, Pati_BirthDate, Appo_Status AS StatusID,
    Appo_ProtocoloedExamValidatedBy, Appo_ProtocoledExamICreatedBy, Appo_ProtocoledExamValidatedDate, Appo_ProdocoledExamCreatedDate,
    Appo_ProtocoledExamUpdatedBy, Appo_ProtocoledExamUpdatedDate, Appo_ActeDetailValidatedBy, Appo_ActeDetailValidatedDate,
    Appo_ActeDetailCreatedBy, Appo_ActeDetailCreatedDate, Appo_ActeDetailUpdatedBy, Appo_ActeDetailUpdatedDate
FROM Appointment
INNER JOIN Patient ON Pati_ID = Appo_PatientID
LEFT OUTER JOIN Practitioner ON Prac_ID = Appo_PracticionnerID
LEFT OUTER JOIN AppointmentType ON Apty_ID = Appo_TypeID
LEFT OUTER JOIN CustomCaption AS ccRoom ON ccRoom.Capt_Code = Appo_Room AND ccRoom.Capt_Family = 'Appo_Room'
LEFT OUTER JOIN CustomCaption AS ccStatus ON ccStatus.Capt_Code = Appo_Status AND ccStatus.Capt_Family = 'Appo_Status'
WHERE Appo_Deleted IS NULL;
GO

CREATE VIEW [dbo].[VActeDetails] AS
SELECT Acde_ID AS ID, Appo_StartDate AS AppointmentDate, Pati_FullName, Prac_FullName, Acde_TTC AS Amount,
    Acde_PaymentMode AS PaymentMode, Acte_Description AS Label,
    (SELECT TOP 1 Paym_Status FROM Payments WHERE Paym_AppointmentID = Acde_AppointmentID) AS PaymentStatus,
    Acde_TTC - (SELECT SUM(Paym_Amount) FROM Payments WHERE Paym_AppointmentID = Acde_AppointmentID) AS AmountToPay,
    Acde_PaymentMode, Appo_PracticionnerID
FROM ActeDetail
INNER JOIN Acte ON Acte_ID = Acde_ActeID
INNER JOIN Appointment ON Appo_ID = Acde_AppointmentID
LEFT OUTER JOIN Patient ON Pati_ID = Appo_PatientID
LEFT OUTER JOIN Practitioner ON Prac_ID = Appo_PracticionnerID
WHERE Acde_Deleted IS NULL AND Appo_Deleted IS NULL;
GO

CREATE VIEW [dbo].[VPractitioner] AS
SELECT Prac_ID, Prac_FirstName, Prac_LastName, Prac_FullName, Prac_MailAddress, Prac_Title, Prac_Status, Prac_IDNumber,
    Prac_Speciality, Prac_Address1, Prac_Address2, Prac_PostCode, Prac_CityID, Prac_PhoneNumber, Prac_MobileNumber, Prac_Fax,
    Prac_Login, Prac_AgendaColor, Prac_Language, Prac_CreatedBy, Prac_CreatedDate, Prac_UpdatedBy, Prac_UpdatedDate, Prac_Deleted,
    Prac_Synchronised, Prac_Password, Prac_Type, Prac_AgencyID, Prac_Telderex6ID AS Prac_Podosat6ID, Prac_HeadQuarterID,
    Agen_Name, Agen_Type, Head_Name, Head_Status, Agen_Address, Agen_MailAddress, Agen_MobileNumber, Agen_PhoneNumber, Agen_PostCode
FROM Practitioner
LEFT OUTER JOIN Agency ON Agen_ID = Prac_AgencyID
LEFT OUTER JOIN HeadQuarter ON Head_ID = Prac_HeadQuarterID;
GO

CREATE VIEW [dbo].[VPrescriber] AS
SELECT Pres_ID, Pres_FirstName, Pres_LastName, Pres_FullName, Pres_Title, Pres_IDNumber, Pres_Profession AS Pres_Speciality,
    Pres_Address1, Pres_PostCode, City_Name, Pres_PhoneNumber, Pres_SecondPhoneNumber, Pres_Fax, Pres_MailAddress, Pres_RPPS,
    Pres_ADELI, Pres_CountryID AS Pres_Country
FROM Prescriber
LEFT OUTER JOIN City ON City_ID = Pres_CityID;
GO

CREATE VIEW [dbo].[VPatient] AS
SELECT Pati_ID, Pati_FullName
FROM Patient
WHERE Pati_Deleted IS NULL;
GO

CREATE VIEW [dbo].[VProtocoledExamenScore] AS
SELECT Prer_ID, Prer_AppointmentID, Prer_QuestionID, Prer_AnswerID, Preh_ID, Prec_ID, Preh_MaxScore, Prer_Score
FROM ProtocoledExaminationResults
INNER JOIN ProtocoledExaminationQuestions ON Preq_ID = Prer_QuestionID
INNER JOIN ProtocoledExaminationsChild ON Prec_ID = Preq_ChildID
INNER JOIN ProtocoledExaminationsHeaders ON Preh_ID = Prec_HeaderID;
GO

CREATE VIEW [dbo].[VReportEntityRelations] AS
SELECT Ent_ID, Tab_ID, Group_ID, Fl_ID, Ent_Code AS EntityCode, Ent_Code AS EntityDisplay, Tab_Code AS TabCode,
    Tab_Code AS TabDisplay, Group_Code AS GroupCode, Group_Code AS GroupDisplay, Fl_Code AS FieldCode, Fl_Code AS FieldDisplay
FROM ZalsatiaReportEntities
LEFT OUTER JOIN ZalsatiaReportEntityTabs ON Tab_EntityID = Ent_ID
LEFT OUTER JOIN ZalsatiaReportEntityTabGroups ON Group_TabID = Tab_ID
LEFT OUTER JOIN ZalsatiaReportEntityTabGroupFields ON Fl_GroupID = Group_ID;
GO
