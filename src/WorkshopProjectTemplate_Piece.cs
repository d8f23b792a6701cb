/*
 * Describes one piece placed on a workshop project template: foot, material, thickness, order,
 * whether it sits above the template, file and image paths, code and hardness, with a navigation
 * back to the owning template. Ptpi_PieceID is a plain int and so always holds a value, 0 when
 * unset, while the other numbers, dates and flags are nullable.
 */
namespace P7DataCenter
{
    using System;
    
    public partial class WorkshopProjectTemplate_Piece
    {
        public string Ptpi_ID { get; set; }
        public string Ptpi_ProjectTemplateID { get; set; }
        public int Ptpi_PieceID { get; set; }
        public string Ptpi_Foot { get; set; }
        public string Ptpi_Comment { get; set; }
        public Nullable<int> Ptpi_MaterialID { get; set; }
        public Nullable<System.DateTime> Ptpi_Date { get; set; }
        public Nullable<int> Ptpi_Order { get; set; }
        public Nullable<decimal> Ptpi_Thickness { get; set; }
        public Nullable<bool> Ptpi_AboveTemplate { get; set; }
        public Nullable<bool> Ptpi_FromConfigSemelle { get; set; }
        public string Ptpi_StlPath { get; set; }
        public string Ptpi_PieceType { get; set; }
        public string Ptpi_ImagePath { get; set; }
        public string Ptpi_PieceDisplay { get; set; }
        public Nullable<bool> Ptpi_CanPlaceAbove { get; set; }
        public string Ptpi_InitialPieceID { get; set; }
        public Nullable<bool> Ptpi_PieceBySize { get; set; }
        public string Ptpi_PieceCode { get; set; }
        public string Ptpi_Hardness { get; set; }
    
        public virtual WorkshopProjectTemplate WorkshopProjectTemplate { get; set; }
    }
}
