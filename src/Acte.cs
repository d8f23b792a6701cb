/*
 * An act with an ID, a description, a nullable Acte_TTC amount and a nullable deleted flag.
 */
using System;

namespace P7DataCenter
{
    public class Acte
    {
        public string Acte_ID { get; set; }
        public string Acte_Description { get; set; }
        public Nullable<decimal> Acte_TTC { get; set; }
        public Nullable<bool> Acte_Deleted { get; set; }
    }
}
