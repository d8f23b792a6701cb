/*
 * A workshop project row for a screen: references, dates, prices, type, source and manufacturing
 * text, user names, raw and display status with a colour, and WPF Visibility values for the delete
 * and edit icons.
 */
using System;
using System.Windows;

namespace P7DataCenter.Models
{
    public class WorkShopProjectVM
    {
        public string Proj_ID { get; set; }
        public string Proj_Name { get; set; }
        public string Proj_Ref { get; set; }
        public string Proj_PatientRef { get; set; }
        public DateTime? Proj_Date { get; set; }
        public DateTime? Proj_ShippingDate { get; set; }
        public DateTime? Proj_TransmissionDate { get; set; }
        /// <summary>
        /// Proj_BrutStatus, Proj_Status and StatusColor are independent strings; this class does
        /// not derive any one of them from another.
        /// </summary>
        public string Proj_BrutStatus { get; set; }
        public string Proj_Status { get; set; }
        public string StatusColor { get; set; }
        public decimal? Proj_Price { get; set; }
        public decimal? Proj_VATIncludedPrice { get; set; }
        public string Proj_Type { get; set; }
        public string Proj_Source { get; set; }
        public string Proj_Manifacturing { get; set; }
        public string CreatedUserName { get; set; }
        public string UpdatedUserName { get; set; }
        public string ValidatedUserName { get; set; }
        public string CratedByProfilID { get; set; }
        /// <summary>
        /// Both Visibility values default to Visible, the enum's first member, until a caller sets
        /// them.
        /// </summary>
        public Visibility DeleteIconVisibility { get; set; }
        public Visibility EditIconVisibility { get; set; }
    }
}
