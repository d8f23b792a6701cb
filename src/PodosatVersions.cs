/*
 * Record of one program version seen on one computer for one account: version number, install and
 * release dates, a beta flag, and nullable reminder date, blacklist flag and last connection date.
 */
using System;

namespace P7DataCenter
{
    public class PodosatVersions
    {
        #region Properties
        public string Vers_ID { get; set; }
        public string Vers_AccountNumber { get; set; }
        public string Vers_ComputerName { get; set; }
        public string Vers_Number { get; set; }
        public DateTime Vers_InstallationDate { get; set; }
        public bool Vers_IsBeta { get; set; }
        public DateTime Vers_ReleaseDate { get; set; }
        public DateTime? Vers_RemindDate { get; set; }
        public bool? Vers_Blacklisted { get; set; }
        public DateTime? Vers_LastConnectionDate { get; set; }
        #endregion
    }
}
