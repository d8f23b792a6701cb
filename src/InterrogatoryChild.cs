/*
 * Stores one label under an Inch_HeaderID string, with audit fields, a deleted flag and an order
 * value.
 */
namespace P7DataCenter
{
    using System;
    
    public class InterrogatoryChild
    {
        public string Inch_ID { get; set; }
        public string Inch_HeaderID { get; set; }
        public string Inch_Label { get; set; }
        public string Inch_CreatedBy { get; set; }
        public Nullable<System.DateTime> Inch_CreatedDate { get; set; }
        public string Inch_UpdatedBy { get; set; }
        public Nullable<System.DateTime> Inch_UpdatedDate { get; set; }
        public Nullable<bool> Inch_Deleted { get; set; }
        public Nullable<int> Inch_Podosat6ID { get; set; }
        /// <summary>
        /// Inch_Order is nullable, and null compares lower than any int. Sorting with LINQ OrderBy
        /// therefore puts items with no order before an item ordered 0.
        /// </summary>
        public Nullable<int> Inch_Order { get; set; }
    }
}
