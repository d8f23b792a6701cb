/*
 * Describes one thermo piece of a workshop project: material reference and name, width, length,
 * surface, thickness, price, composition, order and foot, plus Thpi_PairID, with a navigation to
 * the owning project. Thpi_PieceID is a plain int, so it defaults to 0, while the other numbers
 * are nullable and may be left unset.
 */
namespace P7DataCenter
{
    using System;
    
    public partial class WorkshopProject_ThermoPieces
    {
        public string Thpi_ID { get; set; }
        public string Thpi_ProjectID { get; set; }
        public int Thpi_PieceID { get; set; }
        public Nullable<int> Thpi_MaterialCompatibilityID { get; set; }
        public Nullable<int> Thpi_Order { get; set; }
        public string Thpi_Foot { get; set; }
        public string Thpi_UniqueID { get; set; }
        public string Thpi_MaterialRef { get; set; }
        public Nullable<decimal> Thpi_Thickness { get; set; }
        public string Thpi_ImagePath { get; set; }
        public string Thpi_MaterialName { get; set; }
        public string Thpi_PieceDisplay { get; set; }
        public Nullable<decimal> Thpi_Surface { get; set; }
        public Nullable<decimal> Thpi_MaterialWidth { get; set; }
        public Nullable<decimal> Thpi_MaterialLength { get; set; }
        public string Thpi_PieceType { get; set; }
        public string Thpi_Comment { get; set; }
        public Nullable<decimal> Thpi_Price { get; set; }
        public string Thpi_PairID { get; set; }
        public Nullable<int> ThMp_CompositionID { get; set; }
    
        public virtual WorkshopProject WorkshopProject { get; set; }
    }
}
