/*
 * Holds one record of 49 numbered image strings, left and right remark text, notes, an appointment
 * id string, a nullable integer Exeq_Podosat6ID and created/updated audit fields. It is a plain
 * property bag. No code here reads or checks any value. Nothing ties Exeq_AppointmentID to an
 * object or requires any field to be set. Every string property starts as null, and each Nullable
 * property starts with no value until it is assigned.
 */
namespace P7DataCenter
{
    using System;
    
    public class EX_Equipment
    {
        /// <summary>
        /// Exeq_Img_1 through Exeq_Img_49 are 49 separate properties with no indexer or collection
        /// over them. Code that visits all of them has to name each one or use reflection, and
        /// adding a 50th image means adding a new property here.
        /// </summary>
        public string Exeq_Img_1 { get; set; }
        public string Exeq_Img_2 { get; set; }
        public string Exeq_Img_3 { get; set; }
        public string Exeq_Img_4 { get; set; }
        public string Exeq_Img_5 { get; set; }
        public string Exeq_Img_6 { get; set; }
        public string Exeq_Img_7 { get; set; }
        public string Exeq_Img_8 { get; set; }
        public string Exeq_Img_9 { get; set; }
        public string Exeq_Img_10 { get; set; }
        public string Exeq_Img_11 { get; set; }
        public string Exeq_Img_12 { get; set; }
        public string Exeq_Img_13 { get; set; }
        public string Exeq_Img_14 { get; set; }
        public string Exeq_Img_15 { get; set; }
        public string Exeq_Img_16 { get; set; }
        public string Exeq_Img_17 { get; set; }
        public string Exeq_Img_18 { get; set; }
        public string Exeq_Img_19 { get; set; }
        public string Exeq_Img_20 { get; set; }
        public string Exeq_Img_21 { get; set; }
        public string Exeq_Img_22 { get; set; }
        public string Exeq_Img_23 { get; set; }
        public string Exeq_Img_24 { get; set; }
        public string Exeq_Img_25 { get; set; }
        public string Exeq_Img_26 { get; set; }
        public string Exeq_Img_27 { get; set; }
        public string Exeq_Img_28 { get; set; }
        public string Exeq_Img_29 { get; set; }
        public string Exeq_Img_30 { get; set; }
        public string Exeq_Img_31 { get; set; }
        public string Exeq_Img_32 { get; set; }
        public string Exeq_Img_33 { get; set; }
        public string Exeq_Img_34 { get; set; }
        public string Exeq_Img_35 { get; set; }
        public string Exeq_Img_36 { get; set; }
        public string Exeq_Img_37 { get; set; }
        public string Exeq_Img_38 { get; set; }
        public string Exeq_Img_39 { get; set; }
        public string Exeq_Img_40 { get; set; }
        public string Exeq_Img_41 { get; set; }
        public string Exeq_Img_42 { get; set; }
        public string Exeq_Img_43 { get; set; }
        public string Exeq_Img_44 { get; set; }
        public string Exeq_Img_45 { get; set; }
        public string Exeq_Img_46 { get; set; }
        public string Exeq_Img_47 { get; set; }
        public string Exeq_Img_48 { get; set; }
        public string Exeq_Img_49 { get; set; }
        /// <summary>
        /// This date is nullable, so an unset creation date reads as null rather than
        /// DateTime.MinValue, and Exeq_UpdatedDate behaves the same way.
        /// </summary>
        public Nullable<System.DateTime> Exeq_CreatedDate { get; set; }
        public string Exeq_CreatedBy { get; set; }
        public Nullable<System.DateTime> Exeq_UpdatedDate { get; set; }
        public string Exeq_UpdatedBy { get; set; }
        public string Exeq_Rem_Left { get; set; }
        public string Exeq_Rem_Right { get; set; }
        public string Exeq_Notes { get; set; }
        public string Exeq_AppointmentID { get; set; }
        public Nullable<int> Exeq_Podosat6ID { get; set; }
        public string Ex_Title { get; set; }
    }
}
