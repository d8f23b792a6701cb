/*
 * Holds a shoe brand with a nullable deleted flag and owns its Ex_ShoeModels. The constructor
 * creates that set empty, so models can be added to a new brand at once.
 */
namespace P7DataCenter
{
    using System;
    using System.Collections.Generic;
    
    public class Ex_ShoeBrands
    {
        public Ex_ShoeBrands()
        {
            this.Ex_ShoeModels = new HashSet<Ex_ShoeModels>();
        }
    
        public string Brand_ID { get; set; }
        public string Brand_Name { get; set; }
        public Nullable<bool> Brand_Deleted { get; set; }
    
        public virtual ICollection<Ex_ShoeModels> Ex_ShoeModels { get; set; }
    }
}
