/*
 * A template with a code, name, gender, image path, an optional size range and an optional integer
 * ID.
 */
using System;

namespace P7DataCenter
{
    public class Templates
    {
        public string Temp_ID { get; set; }
        public string Temp_Code { get; set; }
        /// <summary>
        /// Both size bounds are nullable bytes, each either null or from 0 to 255.
        /// </summary>
        public Nullable<byte> Temp_MinSize { get; set; }
        public Nullable<byte> Temp_MaxSize { get; set; }
        public string Temp_ImagePath { get; set; }
        public string Temp_Gender { get; set; }
        public Nullable<int> Temp_MonAtelierTorravexID { get; set; }
        public string Temp_Name { get; set; }
    }
}
