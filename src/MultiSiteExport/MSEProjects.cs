/*
 * Plain data record for one project, holding its scalar properties plus two child lists,
 * ProjectPieces and ProjectThermoPieces, so a project and its pieces can travel as one object
 * graph. The lists are not initialized here and stay null until assigned. Every value-type
 * property is nullable, so unset dates, prices, flags and numeric IDs read as null rather than a
 * default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
namespace P7DataCenter.MultiSiteExport
{
    public class MSEProjects
    {
        public string Proj_ID { get; set; }

        public string Proj_PractitionerID { get; set; }

        public string Proj_PatientID { get; set; }

        public DateTime? Proj_CreatedDate { get; set; }

        public string Proj_CreatedBy { get; set; }

        public DateTime? Proj_UpdatedDate { get; set; }

        public string Proj_UpdatedBy { get; set; }

        public string Proj_Ref { get; set; }

        public string Proj_PatientRef { get; set; }

        public DateTime? Proj_Date { get; set; }

        public string Proj_Type { get; set; }

        public string Proj_Source { get; set; }

        public string Proj_Status { get; set; }

        /// <summary>
        /// Proj_Price and Proj_VATIncludedPrice are stored independently; nothing here derives one
        /// from the other or checks that they agree.
        /// </summary>
        public decimal? Proj_Price { get; set; }

        public decimal? Proj_VATIncludedPrice { get; set; }

        public bool? Proj_Deleted { get; set; }

        public string Proj_ManifacturingType { get; set; }

        public string Proj_ClientID { get; set; }

        public string Proj_Description { get; set; }

        /// <summary>
        /// A byte?, so it holds 0 to 255 or null.
        /// </summary>
        public byte? Proj_ShoeNumber { get; set; }

        public string Proj_Template { get; set; }

        public string Proj_AcquisitionID { get; set; }

        public int? Proj_MACTemplateID { get; set; }

        public string Proj_TemplateSurface { get; set; }

        public decimal? Proj_TemplateThickness { get; set; }

        public string Proj_TemplateComment { get; set; }

        public bool? Proj_Recover { get; set; }

        public int? Proj_RecoverMaterialID { get; set; }

        public decimal? Proj_RecoverMaterialThickness { get; set; }

        public string Proj_RecoverComment { get; set; }

        public int? Proj_TemplateMaterialID { get; set; }

        public bool? Proj_VelcroBand { get; set; }

        public int? Proj_FinitionID { get; set; }

        public int? Proj_ModelID { get; set; }

        public string Proj_ThermoFormingType { get; set; }

        public string Proj_AppointmentID { get; set; }

        /// <summary>
        /// Left and right template orders are separate nullable ints with no shared rule applied
        /// here.
        /// </summary>
        public int? Proj_LeftTemplateOrder { get; set; }

        public int? Proj_RightTemplateOrder { get; set; }

        public string Proj_ModelName { get; set; }

        public int? Proj_MillingBlockID { get; set; }

        public string Proj_MillingBlockImageName { get; set; }

        public string Proj_MillingBlockName { get; set; }

        public int? Proj_ConfigurateurSemellesConfigID { get; set; }

        public int? Proj_SubTemplateID { get; set; }

        public string Proj_Name { get; set; }

        public int? Proj_FormID { get; set; }

        public string Proj_MillingBlockDeliveryStatus { get; set; }

        public bool? Proj_SendPositifsToClient { get; set; }

        public bool? Proj_ThermoModelModified { get; set; }

        public string Proj_ClientAccountNumber { get; set; }

        public DateTime? Proj_ShippingDate { get; set; }

        public DateTime? Proj_TransmissionDate { get; set; }

        public string Proj_LeftBaseHardness { get; set; }

        public string Proj_RightBaseHardness { get; set; }

        public string Proj_ARC { get; set; }

        public DateTime? Proj_RequestedDeliveryDate { get; set; }

        public string Proj_OrderNo { get; set; }

        public string Proj_BlockComment { get; set; }

        public DateTime? Proj_ValidatedDate { get; set; }

        public string Proj_ValidatedBy { get; set; }

        public string Proj_RecoverMaterialRef { get; set; }

        public string Proj_RecoverMaterialName { get; set; }

        /// <summary>
        /// Each child also carries its own project ID string; nothing here checks that it matches
        /// the Proj_ID of the project holding it.
        /// </summary>
        public List<MSEProjectPieces> ProjectPieces { get; set; }

        public List<MSEProjectThermoPiece> ProjectThermoPieces { get; set; }
    }
}
