/*
 * Holds one workshop project: who created, updated and validated it, the patient, practitioner and
 * client it concerns, its prices and dates, and many template, milling block, thermoforming and
 * recovering settings. Its constructor starts three child collections as empty HashSets, and the
 * hollowing-filling child type carries a WorkshopProject reference back to it. The project also
 * links to an Appointment and to two Practitioner objects.
 */
using System;
using System.Collections.Generic;

namespace P7DataCenter
{
    public class WorkshopProject
    {
        /// <summary>
        /// Empty sets let callers add pieces at once, though a setter can still replace a set,
        /// including with null.
        /// </summary>
        public WorkshopProject()
        {
            this.WorkhshopProject_HollowingFilling = new HashSet<WorkhshopProject_HollowingFilling>();
            this.WorkshopProject_Piece = new HashSet<WorkshopProject_Piece>();
            this.WorkshopProject_ThermoPieces = new HashSet<WorkshopProject_ThermoPieces>();
        }
    
        public string Proj_ID { get; set; }
        public string Proj_PractitionerID { get; set; }
        public string Proj_PatientID { get; set; }
        /// <summary>
        /// This is the only non-nullable date on the project, so an unset creation date reads
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime Proj_CreatedDate { get; set; }
        public string Proj_CreatedBy { get; set; }
        public Nullable<System.DateTime> Proj_UpdatedDate { get; set; }
        public string Proj_UpdatedBy { get; set; }
        public string Proj_Ref { get; set; }
        public string Proj_PatientRef { get; set; }
        public Nullable<System.DateTime> Proj_Date { get; set; }
        public string Proj_Type { get; set; }
        public string Proj_Source { get; set; }
        public string Proj_Status { get; set; }
        /// <summary>
        /// The price and the VAT-included price are separate nullable decimals, and nothing here
        /// derives one from the other.
        /// </summary>
        public Nullable<decimal> Proj_Price { get; set; }
        public Nullable<decimal> Proj_VATIncludedPrice { get; set; }
        public Nullable<bool> Proj_Deleted { get; set; }
        public string Proj_ManifacturingType { get; set; }
        public string Proj_ClientID { get; set; }
        public string Proj_Description { get; set; }
        /// <summary>
        /// A nullable byte, so a shoe number is either null or from 0 to 255.
        /// </summary>
        public Nullable<byte> Proj_ShoeNumber { get; set; }
        public string Proj_Template { get; set; }
        public string Proj_AcquisitionID { get; set; }
        /// <summary>
        /// Numeric IDs like this one are nullable ints, while the project's links to patient,
        /// practitioner, client, acquisition and appointment are strings.
        /// </summary>
        public Nullable<int> Proj_MACTemplateID { get; set; }
        public string Proj_TemplateSurface { get; set; }
        public Nullable<decimal> Proj_TemplateThickness { get; set; }
        public string Proj_TemplateComment { get; set; }
        /// <summary>
        /// The recover settings form a group: a flag, a material ID, a thickness and a comment,
        /// with the material ref and name further down.
        /// </summary>
        public Nullable<bool> Proj_Recover { get; set; }
        public Nullable<int> Proj_RecoverMaterialID { get; set; }
        public Nullable<decimal> Proj_RecoverMaterialThickness { get; set; }
        public string Proj_RecoverComment { get; set; }
        public Nullable<int> Proj_TemplateMaterialID { get; set; }
        public Nullable<bool> Proj_VelcroBand { get; set; }
        public Nullable<int> Proj_FinitionID { get; set; }
        public Nullable<int> Proj_ModelID { get; set; }
        public string Proj_ThermoFormingType { get; set; }
        public string Proj_AppointmentID { get; set; }
        /// <summary>
        /// The left and right template orders are kept apart, as are the left and right base
        /// hardness strings.
        /// </summary>
        public Nullable<int> Proj_LeftTemplateOrder { get; set; }
        public Nullable<int> Proj_RightTemplateOrder { get; set; }
        public string Proj_ModelName { get; set; }
        /// <summary>
        /// The milling block ID, image name, name and delivery status are independent properties
        /// with no consistency check between them.
        /// </summary>
        public Nullable<int> Proj_MillingBlockID { get; set; }
        public string Proj_MillingBlockImageName { get; set; }
        public string Proj_MillingBlockName { get; set; }
        public Nullable<int> Proj_ConfigurateurSemellesConfigID { get; set; }
        public Nullable<int> Proj_SubTemplateID { get; set; }
        public string Proj_Name { get; set; }
        public Nullable<int> Proj_FormID { get; set; }
        public string Proj_MillingBlockDeliveryStatus { get; set; }
        public Nullable<bool> Proj_SendPositifsToClient { get; set; }
        public Nullable<bool> Proj_ThermoModelModified { get; set; }
        public string Proj_ClientAccountNumber { get; set; }
        public Nullable<System.DateTime> Proj_ShippingDate { get; set; }
        public Nullable<System.DateTime> Proj_TransmissionDate { get; set; }
        public string Proj_LeftBaseHardness { get; set; }
        public string Proj_RightBaseHardness { get; set; }
        public string Proj_ARC { get; set; }
        public Nullable<System.DateTime> Proj_RequestedDeliveryDate { get; set; }
        public string Proj_OrderNo { get; set; }
        public string Proj_BlockComment { get; set; }
        public Nullable<System.DateTime> Proj_ValidatedDate { get; set; }
        public string Proj_ValidatedBy { get; set; }
        public string Proj_RecoverMaterialRef { get; set; }
        public string Proj_RecoverMaterialName { get; set; }
    
        public virtual Appointment Appointment { get; set; }
        /// <summary>
        /// Two Practitioner references sit beside one Proj_PractitionerID, and this class does not
        /// say which reference matches it.
        /// </summary>
        public virtual Practitioner Practitioner { get; set; }
        public virtual Practitioner Practitioner1 { get; set; }
        /// <summary>
        /// The collections are virtual like the references, so a derived class may override them.
        /// </summary>
        public virtual ICollection<WorkhshopProject_HollowingFilling> WorkhshopProject_HollowingFilling { get; set; }
        public virtual ICollection<WorkshopProject_Piece> WorkshopProject_Piece { get; set; }
        public virtual ICollection<WorkshopProject_ThermoPieces> WorkshopProject_ThermoPieces { get; set; }
    }
}
