/*
 * Sends one HTML mail over SMTP with SSL. The server, port, sender and encrypted password come
 * from PodosatDataProvider.GetMailConfig, and recipients, subject, body and attachment file paths
 * come from a MailModel. The outcome comes back as a string rather than an exception: 'ok',
 * 'no-mail-config', or the error text. An IsTest app setting redirects the mail to the TestMail
 * address.
 */
using P7DataCenter.CustomClasses;
using PodosatLogManager;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using PasswordEncryption;


namespace P7DataCenter.Helpers
{
    public static class MailHelper
    {
        public static string SendMail(MailModel mailModel)
        {
            MailConfiguration mailConfig = PodosatDataProvider.GetMailConfig();

            if (mailConfig != null)
            {
                using SmtpClient smtpClient = new SmtpClient(mailConfig.Mail_OutgoingServer);
                using MailMessage mail = new MailMessage();

                mail.From = new MailAddress(mailConfig.Mail_Sender, mailConfig.Mail_Title);
                mail.Subject = mailModel.Subject;
                mail.IsBodyHtml = true;
                // Newlines become <br/> because the body is sent as HTML. Body must be set: this
                // runs before the try block, so a failure here is not turned into a returned
                // string.
                mail.Body = mailModel.Body.Replace("\n", "<br/>");
                mail.BodyEncoding = Encoding.GetEncoding("iso-8859-1");

                try
                {
                    // In test mode the mail goes only to TestMail, the subject gets a 'TEST - '
                    // prefix, and the real To list is appended to the body; Cc and Bcc are not
                    // added. Convert.ToBoolean gives false when the setting is missing.
                    bool isTest = Convert.ToBoolean(ConfigurationManager.AppSettings["IsTest"]);
                    string testMail = Convert.ToString(ConfigurationManager.AppSettings["TestMail"]);
                    // Test Mail
                    if (isTest)
                    {
                        mail.Subject = "TEST - " + mail.Subject;
                        mail.To.Add(testMail);
                        mail.Body = mail.Body + "</br></br></br> Original Mail Address: " + mailModel.To;
                    }
                    else // Real Mail
                    {
                        if (!string.IsNullOrEmpty(mailModel.To))
                        {
                            // To, Cc and Bcc each hold addresses separated by ';', and each piece
                            // is added one by one.
                            var mail_to = mailModel.To.Split(';');
                            foreach (var item in mail_to)
                                mail.To.Add(item);
                        }

                        if (!string.IsNullOrEmpty(mailModel.Bcc))
                        {
                            var mail_bcc = mailModel.Bcc.Split(';');
                            foreach (var item in mail_bcc)
                                mail.Bcc.Add(item);
                        }

                        if (!string.IsNullOrEmpty(mailModel.Cc))
                        {
                            var mail_cc = mailModel.Cc.Split(';');
                            foreach (var item in mail_cc)
                                mail.CC.Add(item);
                        }
                    }

                    // Mail_Port must have a value; an empty one throws inside the try and comes
                    // back as the error text.
                    smtpClient.Port = mailConfig.Mail_Port.Value;
                    smtpClient.UseDefaultCredentials = false;
                    smtpClient.Credentials = new NetworkCredential(mailConfig.Mail_Sender, PasswordEncyripter.Decrypt(mailConfig.Mai_Password));
                    smtpClient.EnableSsl = true;

                    foreach (var attch in mailModel.Attachments)
                    {
                        if (!string.IsNullOrEmpty(attch))
                            mail.Attachments.Add(new Attachment(attch));
                    }

                    smtpClient.Send(mail);
                }
                catch (Exception ex)
                {
                    LogManager.ParseError(ex, "SendMail", false);
                    // The returned text joins the exception message and any inner message with no
                    // separator.
                    return ex.Message + (ex.InnerException != null ? ex.InnerException.Message : "");
                }
                finally
                {
                    // Runs whether sending succeeded or failed, releasing the attachment file
                    // streams.
                    mail.Attachments.ToList().ForEach(x => x.ContentStream.Dispose());
                }

                return "ok";
            }
            else
                return "no-mail-config";
        }
    }

    public class MailModel
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Cc { get; set; }
        public string Bcc { get; set; }
        public DateTime? SentDate { get; set; }

        public List<string> Attachments { get; set; }


        /// <summary>
        /// Attachments starts as an empty list, so the loop in SendMail works when the caller adds
        /// none.
        /// </summary>
        public MailModel(string to, string subject, string body)
        {
            Attachments = new List<string>();
            Body = body;
            To = to;
            Subject = subject;
        }
    }
}
