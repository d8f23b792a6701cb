/*
 * One hollowing or filling line for a workshop project and one foot, with material, thickness,
 * price and type, linked back to its WorkshopProject.
 */
using System;

namespace P7DataCenter
{
    public class WorkhshopProject_HollowingFilling
    {
        public string PrHf_ID { get; set; }
        public string PrHf_ProjectID { get; set; }
        /// <summary>
        /// Not nullable, so an unset value reads 0 rather than null, unlike the nullable material
        /// ID.
        /// </summary>
        public int PrHf_MACHollowingID { get; set; }
        public string PrHf_Foot { get; set; }
        public string PrHf_Comment { get; set; }
        public Nullable<int> PrHf_MaterialID { get; set; }
        public Nullable<decimal> PrHf_Thickness { get; set; }
        public Nullable<decimal> PrHf_Price { get; set; }
        public string PrHf_MaterialDescription { get; set; }
        public string PrHf_Type { get; set; }
    
        public virtual WorkshopProject WorkshopProject { get; set; }
    }
}
