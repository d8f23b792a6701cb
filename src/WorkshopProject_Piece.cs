/*
 * Describes one piece placed on a workshop project, with the same kind of fields as a template
 * piece plus a price, Prpi_RefPieceID and a deleted flag, and a navigation to the owning project.
 * Prpi_PieceID is a plain int, 0 when unset. Prpi_Deleted is a nullable bool, so a piece can be
 * marked true, false or not at all.
 */
namespace P7DataCenter
{
    using System;
    
    public partial class WorkshopProject_Piece
    {
        public string Prpi_ID { get; set; }
        public string Prpi_ProjectID { get; set; }
        public int Prpi_PieceID { get; set; }
        public string Prpi_Foot { get; set; }
        public string Prpi_Comment { get; set; }
        public Nullable<int> Prpi_MaterialID { get; set; }
        public Nullable<System.DateTime> Prpi_Date { get; set; }
        public Nullable<int> Prpi_Order { get; set; }
        public Nullable<decimal> Prpi_Thickness { get; set; }
        public Nullable<bool> Prpi_AboveTemplate { get; set; }
        public Nullable<bool> Prpi_FromConfigSemelle { get; set; }
        public Nullable<bool> Prpi_Deleted { get; set; }
        public string Prpi_StlPath { get; set; }
        public string Prpi_PieceType { get; set; }
        public string Prpi_ImagePath { get; set; }
        public string Prpi_PieceDisplay { get; set; }
        public Nullable<decimal> Prpi_Price { get; set; }
        public Nullable<bool> Prpi_CanPlaceAbove { get; set; }
        public string Prpi_Hardness { get; set; }
        public string Prpi_RefPieceID { get; set; }
        public Nullable<bool> Prpi_PieceBySize { get; set; }
        public string Prpi_PieceCode { get; set; }
    
        public virtual WorkshopProject WorkshopProject { get; set; }
    }
}
