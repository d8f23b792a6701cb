/*
 * Describes one thermo piece of a workshop project template: material reference and name, width,
 * length, surface and thickness, display, type, composition and order per foot, with a navigation
 * back to the template. Unlike the template's plain pieces, even ThMp_PieceID is nullable, so
 * every numeric field here may be null.
 */
namespace P7DataCenter
{
    using System;
    
    public partial class WorkshopProjectTemplate_ThermoPieces
    {
        public string ThMp_ID { get; set; }
        public string ThMp_TemplateID { get; set; }
        public Nullable<int> ThMp_PieceID { get; set; }
        public Nullable<int> ThMp_MaterialCompatibilityID { get; set; }
        public Nullable<int> ThMp_Order { get; set; }
        public string ThMp_Foot { get; set; }
        public string ThMp_UniqueID { get; set; }
        public string ThMp_MaterialRef { get; set; }
        public Nullable<decimal> ThMp_Thickness { get; set; }
        public string ThMp_ImagePath { get; set; }
        public string ThMp_MaterialName { get; set; }
        public string ThMp_PieceDisplay { get; set; }
        public Nullable<decimal> ThMp_Surface { get; set; }
        public Nullable<decimal> ThMp_MaterialWidth { get; set; }
        public Nullable<decimal> ThMp_MaterialLength { get; set; }
        public string ThMp_PieceType { get; set; }
        public string ThMp_Comment { get; set; }
        public Nullable<int> ThMp_CompositionID { get; set; }
    
        public virtual WorkshopProjectTemplate WorkshopProjectTemplate { get; set; }
    }
}
