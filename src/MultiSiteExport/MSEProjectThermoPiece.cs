/*
 * Plain data record for one thermo piece of a project, tied to it by the Thpi_ProjectID string.
 * Numeric piece and material IDs, sizes and prices are nullable, so unset values read as null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
namespace P7DataCenter.MultiSiteExport
{
    public class MSEProjectThermoPiece
    {
        public string Thpi_ID { get; set; }

        public string Thpi_ProjectID { get; set; }

        public int? Thpi_PieceID { get; set; }

        public int? Thpi_MaterialCompatibilityID { get; set; }

        public int? Thpi_Order { get; set; }

        public string Thpi_Foot { get; set; }

        public string Thpi_UniqueID { get; set; }

        public string Thpi_MaterialRef { get; set; }

        public decimal? Thpi_Thickness { get; set; }

        public string Thpi_ImagePath { get; set; }

        public string Thpi_MaterialName { get; set; }

        public string Thpi_PieceDisplay { get; set; }

        /// <summary>
        /// Surface, width and length are independent decimal? values; nothing here checks that the
        /// surface matches width times length.
        /// </summary>
        public decimal? Thpi_Surface { get; set; }

        public decimal? Thpi_MaterialWidth { get; set; }

        public decimal? Thpi_MaterialLength { get; set; }

        public string Thpi_PieceType { get; set; }

        public string Thpi_Comment { get; set; }

        public decimal? Thpi_Price { get; set; }

        public string Thpi_PairID { get; set; }

        public int? ThMp_CompositionID { get; set; }
    }
}
