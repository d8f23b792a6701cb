/*
 * Plain data record for one piece of a project, referenced by the Prpi_ProjectID string. Every
 * value-type property is nullable, so an unset field reads as null rather than zero or false.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;
namespace P7DataCenter.MultiSiteExport
{
    public class MSEProjectPieces
    {
        public string Prpi_ID { get; set; }

        public string Prpi_ProjectID { get; set; }

        public int? Prpi_PieceID { get; set; }

        public string Prpi_Foot { get; set; }

        public string Prpi_Comment { get; set; }

        public int? Prpi_MaterialID { get; set; }

        public DateTime? Prpi_Date { get; set; }

        /// <summary>
        /// Prpi_Order is a nullable int, and no ordering or uniqueness is enforced here.
        /// </summary>
        public int? Prpi_Order { get; set; }

        /// <summary>
        /// Thickness and price are decimal? values with no unit fixed here.
        /// </summary>
        public decimal? Prpi_Thickness { get; set; }

        public bool? Prpi_AboveTemplate { get; set; }

        public bool? Prpi_FromConfigSemelle { get; set; }

        public bool? Prpi_Deleted { get; set; }

        public string Prpi_StlPath { get; set; }

        public string Prpi_PieceType { get; set; }

        public string Prpi_ImagePath { get; set; }

        public string Prpi_PieceDisplay { get; set; }

        public decimal? Prpi_Price { get; set; }

        public bool? Prpi_CanPlaceAbove { get; set; }

        public string Prpi_Hardness { get; set; }

        public string Prpi_RefPieceID { get; set; }

        public bool? Prpi_PieceBySize { get; set; }

        public string Prpi_PieceCode { get; set; }
    }
}
