/*
 * A speech command owned by a user, with one text property per language code from FR to TR, a
 * type, audit dates and a deletion flag.
 */
using System;

namespace P7DataCenter
{
    public class Speech
    {
        public string Speech_ID { get; set; }
        public string Speech_Command { get; set; }
        public string Speech_UserID { get; set; }
        public Nullable<System.DateTime> Speech_CreatedDate { get; set; }
        public Nullable<System.DateTime> Speech_UpdatedDate { get; set; }
        public Nullable<bool> Speech_Deleted { get; set; }
        /// <summary>
        /// Each language has its own property, so supporting another language means adding a
        /// property here.
        /// </summary>
        public string Speech_FR { get; set; }
        public string Speech_EN { get; set; }
        public string Speech_ES { get; set; }
        public string Speech_CS { get; set; }
        public string Speech_IT { get; set; }
        public string Speech_DE { get; set; }
        public string Speech_NL { get; set; }
        public string Speech_PL { get; set; }
        public string Speech_PT { get; set; }
        public string Speech_TR { get; set; }
        public string Speech_Type { get; set; }
    }
}
