/*
 * Keeps outgoing mail settings for one practitioner id string: sender, server, a password string,
 * a signature and a title.
 */
namespace P7DataCenter
{
    using System;
    
    public class MailConfiguration
    {
        public string Mail_ID { get; set; }
        public string Mail_Title { get; set; }
        public string Mail_Sender { get; set; }
        public string Mail_OutgoingServer { get; set; }
        public string Mai_Password { get; set; }
        /// <summary>
        /// Mail_SSL and Mail_Port are nullable, so any caller using them must pick a value when
        /// either is null.
        /// </summary>
        public Nullable<bool> Mail_SSL { get; set; }
        public Nullable<int> Mail_Port { get; set; }
        public string Mail_PractitionerID { get; set; }
        public string Mail_Signature { get; set; }
    }
}
