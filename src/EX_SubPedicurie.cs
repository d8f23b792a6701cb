/*
 * Holds one child row of an EX_Pedicurie record, with nullable X and Y integers, an image name, a
 * size and an index.
 */
namespace P7DataCenter
{
    using System;
    
    public class EX_SubPedicurie
    {
        public string Exsp_ID { get; set; }
        public string Exsp_ExamID { get; set; }
        public Nullable<int> Exsp_XValue { get; set; }
        public Nullable<int> Exsp_YValue { get; set; }
        public string Exsp_ImageName { get; set; }
        /// <summary>
        /// Size is a nullable byte, so it holds 0 to 255 or null, and an unchecked cast of 300
        /// would store 44.
        /// </summary>
        public Nullable<byte> Exsp_Size { get; set; }
        public Nullable<int> Exsp_Index { get; set; }
    
        public virtual EX_Pedicurie EX_Pedicurie { get; set; }
    }
}
