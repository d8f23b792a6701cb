/*
 * A view model for one acquisition: an ID, a title, an optional date, patient text, an object
 * path, and scan source, scan type and acquisition source strings.
 */
using System;

namespace P7DataCenter.Models
{
    public class AcquisitionVM
    {
        public string ID { get; set; }
        public string Title { get; set; }
        public DateTime? Date { get; set; }
        public string Patient { get; set; }
        public string ObjectPath { get; set; }
        public string ScanSource { get; set; }
        public string ScanType { get; set; }
        public string AcquisitionSource { get; set; }
    }
}
