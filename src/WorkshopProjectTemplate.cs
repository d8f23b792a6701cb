/*
 * Holds one workshop project template as an entity. Its scalar properties carry the template's
 * reference, type, manufacturing and thermoforming choices, materials, thicknesses, milling block,
 * and per-side order and hardness. Its virtual navigation properties link it to a practitioner and
 * to its pieces and thermo pieces. Every numeric, date and flag property is nullable.
 */
namespace P7DataCenter
{
    using System;
    using System.Collections.Generic;
    
    public partial class WorkshopProjectTemplate
    {
        /// <summary>
        /// Both child collections start as empty HashSets, so pieces can be added to a new template
        /// right away. A HashSet skips an item already present under the piece type's equality.
        /// </summary>
        public WorkshopProjectTemplate()
        {
            this.WorkshopProjectTemplate_Piece = new HashSet<WorkshopProjectTemplate_Piece>();
            this.WorkshopProjectTemplate_ThermoPieces = new HashSet<WorkshopProjectTemplate_ThermoPieces>();
        }
    
        public string Prtm_ID { get; set; }
        public Nullable<System.DateTime> Prtm_CreatedDate { get; set; }
        public string Prtm_CreatedBy { get; set; }
        public string Prtm_Ref { get; set; }
        public string Prtm_Type { get; set; }
        public string Prtm_PractitionerID { get; set; }
        public string Prtm_ManifacturingType { get; set; }
        public string Prtm_Description { get; set; }
        public string Prtm_Template { get; set; }
        public Nullable<int> Prtm_MACTemplateID { get; set; }
        public string Prtm_TemplateSurface { get; set; }
        public Nullable<decimal> Prtm_TemplateThickness { get; set; }
        public string Prtm_TemplateComment { get; set; }
        public Nullable<bool> Prtm_Recover { get; set; }
        public Nullable<int> Prtm_RecoverMaterialID { get; set; }
        public Nullable<decimal> Prtm_RecoverMaterialThickness { get; set; }
        public Nullable<int> Prtm_TemplateMaterialID { get; set; }
        public Nullable<bool> Prtm_VelcroBand { get; set; }
        public Nullable<int> Prtm_FinitionID { get; set; }
        public Nullable<int> Prtm_ModelID { get; set; }
        public string Prtm_ThermoFormingType { get; set; }
        public string Prtm_ImagePath { get; set; }
        public Nullable<int> Prtm_LeftTemplateOrder { get; set; }
        public Nullable<int> Prtm_RightTemplateOrder { get; set; }
        public string Prtm_ARC { get; set; }
        public string Prtm_ModelName { get; set; }
        public Nullable<int> Prtm_MillingBlockID { get; set; }
        public string Prtm_MillingBlockImageName { get; set; }
        public string Prtm_MillingBlockName { get; set; }
        public Nullable<int> Prtm_ConfigurateurSemellesConfigID { get; set; }
        public Nullable<int> Prtm_SubTemplateID { get; set; }
        public string Prtm_Name { get; set; }
        public Nullable<int> Prtm_FormID { get; set; }
        public string Prtm_MillingBlockDeliveryStatus { get; set; }
        public Nullable<bool> Prtm_SendPositifsToClient { get; set; }
        public Nullable<bool> Prtm_ThermoModelModified { get; set; }
        /// <summary>
        /// A nullable byte, so a reference shoe size is limited to 0 through 255.
        /// </summary>
        public Nullable<byte> Prtm_RefShoeSize { get; set; }
        public Nullable<bool> Prtm_Deleted { get; set; }
        public string Prtm_LeftBaseHardness { get; set; }
        public string Prtm_RightBaseHardness { get; set; }
    
        /// <summary>
        /// These navigation properties are virtual so that a derived proxy can override them, as
        /// Entity Framework does for lazy loading. The collection setters are public, so the
        /// HashSets created by the constructor can be replaced, even by null.
        /// </summary>
        public virtual Practitioner Practitioner { get; set; }
        public virtual ICollection<WorkshopProjectTemplate_Piece> WorkshopProjectTemplate_Piece { get; set; }
        public virtual ICollection<WorkshopProjectTemplate_ThermoPieces> WorkshopProjectTemplate_ThermoPieces { get; set; }
    }
}
