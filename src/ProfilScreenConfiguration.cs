/*
 * Per-screen view, create, edit and delete flags for one profile; unlike the field configuration,
 * it holds no object reference.
 */
using System;

namespace P7DataCenter
{
    public class ProfilScreenConfiguration
    {
        public string Screen_ID { get; set; }
        public string Scren_ProfilID { get; set; }
        public string Screen_Name { get; set; }
        public Nullable<bool> Screen_View { get; set; }
        public Nullable<bool> Screen_Create { get; set; }
        public Nullable<bool> Screen_Edit { get; set; }
        public Nullable<bool> Screen_Delete { get; set; }
    }
}
