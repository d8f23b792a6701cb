/*
 * A diagram record with a name, a principal ID, a diagram ID, an optional version and raw
 * definition bytes.
 */
using System;

namespace P7DataCenter
{
    public class sysdiagrams
    {
        public string name { get; set; }
        public int principal_id { get; set; }
        public int diagram_id { get; set; }
        public Nullable<int> version { get; set; }
        public byte[] definition { get; set; }
    }
}
