using System;

namespace P7DataCenter.MultiSiteExport
{
    /// <summary>
    /// Compte rendu d'une acquisition en provenance d'un centre de numérisation
    /// </summary>
    public class MSEAcquisitions
    {
        /// <summary>
        /// Unique identifier
        /// </summary>
        public string Acq_ID { get; set; }

        /// <summary>
        /// Acquisition (numérisation) Date
        /// </summary>
        public DateTime? Acq_Date { get; set; }

        /// <summary>
        /// Patient identifier
        /// </summary>
        public string Acq_PatientID { get; set; }

        /// <summary>
        /// Appointment identifier
        /// </summary>
        public string Acq_AppointmentID { get; set; }

        /// <summary>
        /// Scanner source (ex: OptoSCAN@site, etc.)
        /// </summary>
        public string Acq_Source { get; set; }

        /// <summary>
        /// Object path (exemple: TOP\patientID-apptID-date_PIED_D.obj)
        /// </summary>
        public string Acq_ObjectPath { get; set; }

        /// <summary>
        /// Flag to represent delete compte rendu
        /// </summary>
        public bool? Acq_Deleted { get; set; }

        /// <summary>
        /// Acquisition title
        /// </summary>
        public string Acq_Title { get; set; }

        /// <summary>
        /// typescan table (3D or 2D or Other???)
        /// </summary>
        public string Acq_ScanType { get; set; }

    }
}
