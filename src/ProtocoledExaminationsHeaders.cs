/*
 * A header record with an ID, a code, an optional maximum score and an InfoLink string.
 */
using System;

namespace P7DataCenter
{
    public class ProtocoledExaminationsHeaders
    {
        public string Preh_ID { get; set; }
        public string Preh_Code { get; set; }
        public Nullable<int> Preh_MaxScore { get; set; }
        public string InfoLink { get; set; }
    }
}
