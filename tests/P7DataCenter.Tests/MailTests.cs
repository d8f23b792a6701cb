/*
 * Runs a node SMTP server script for the test class and checks that MailHelper.SendMail sends
 * through the mail configuration saved by the provider. The send test checks recipients, headers,
 * quoted-printable body and attachment, plus the redirect applied when the IsTest app setting is
 * "true". Other tests cover mail models listed by subject and the mail bar that picks a patient's
 * address and the main doctor's address. SmtpStandIn is a class fixture, so one node process and
 * one temporary folder serve every test in the class and are removed in Dispose.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using P7DataCenter.Helpers;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;

namespace P7DataCenter.Tests
{
    /// <summary>The SMTP stand-in (stubs/smtp/server.js), run with node for the test class.</summary>
    public sealed class SmtpStandIn : IDisposable
    {
        /// <summary>
        /// Free loopback port, found by starting a listener on port 0, reading the port it was
        /// given and stopping it before node starts.
        /// </summary>
        public readonly int Port;
        /// <summary>
        /// The server writes each received message here as a numbered .eml file; the send test also
        /// puts its attachment here.
        /// </summary>
        public readonly string Folder = Directory.CreateTempSubdirectory("smtp").FullName;
        readonly Process node;

        public SmtpStandIn()
        {
            var root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "stubs/smtp/server.js"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The server gets the script path, the port, the message folder, then the sender and
            // password that the test's mail configuration also uses.
            node = Process.Start(new ProcessStartInfo("node") { ArgumentList = { Path.Combine(root, "stubs/smtp/server.js"), Port.ToString(), Folder, "desk@clinic.org", "s3cret" }, RedirectStandardOutput = true });
            // ReadLine blocks until the server prints its first line, so no test connects before
            // it is listening.
            Assert.Equal("listening", node.StandardOutput.ReadLine());
        }

        /// <summary>
        /// Text of the n-th received message, counting from 1.
        /// </summary>
        public string Received(int n) => File.ReadAllText(Path.Combine(Folder, n + ".eml"));

        public void Dispose()
        {
            node.Kill();
            node.WaitForExit();
            // Resets the process-wide certificate callback that the send test sets.
            ServicePointManager.ServerCertificateValidationCallback = null;
            Directory.Delete(Folder, true);
        }
    }

    public class MailTests : IClassFixture<Database>, IClassFixture<SmtpStandIn>
    {
        readonly SmtpStandIn smtp;

        public MailTests(SmtpStandIn smtp) { this.smtp = smtp; }

        /// <summary>
        /// Writes the IsTest app setting into the exe configuration file, then refreshes the
        /// section so the next read through ConfigurationManager sees the new value.
        /// </summary>
        static void SetIsTest(string value)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["IsTest"].Value = value;
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
        }

        [Fact]
        public void SendMailGoesThroughTheConfiguredServer()
        {
            var model = new MailModel("ann@x.org;bob@x.org", "Rapport", "Bonjour\nVoir pièce jointe") { Cc = "cc@x.org", Bcc = "bcc@x.org" };
            var attachment = Path.Combine(smtp.Folder, "report.txt");
            File.WriteAllText(attachment, "ROM 30 degrees");
            model.Attachments.Add(attachment);
            // With no mail configuration saved, SendMail returns "no-mail-config" and sends
            // nothing.
            Assert.Equal("no-mail-config", MailHelper.SendMail(model));
            Assert.Null(P.GetMailConfig());

            // The password is stored Base64-encoded. This first save uses port 1; the second save
            // with the same Mail_ID must replace it, as the port check shows.
            var config = new MailConfiguration { Mail_ID = "m1", Mail_Sender = "desk@clinic.org", Mail_Title = "Clinic", Mail_OutgoingServer = "127.0.0.1", Mail_Port = 1, Mai_Password = Convert.ToBase64String(Encoding.UTF8.GetBytes("s3cret")) };
            Assert.Same(config, P.InserOrUpdateMailConfig(config));
            P.InserOrUpdateMailConfig(new MailConfiguration { Mail_ID = "m1", Mail_Sender = "desk@clinic.org", Mail_Title = "Clinic", Mail_OutgoingServer = "127.0.0.1", Mail_Port = smtp.Port, Mai_Password = config.Mai_Password });
            Assert.Equal(smtp.Port, P.GetMailConfig().Mail_Port);

            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) => true; // the stand-in's self-signed certificate
            Assert.Equal("ok", MailHelper.SendMail(model));
            var mail = smtp.Received(1);
            // The envelope lists the semicolon-separated To addresses first, then Bcc, then Cc;
            // From carries the configured title and sender.
            Assert.Contains("X-Envelope-To: ann@x.org, bob@x.org, bcc@x.org, cc@x.org\r\n", mail);
            Assert.Contains("From: \"Clinic\" <desk@clinic.org>\r\nTo: ann@x.org, bob@x.org\r\nCc: cc@x.org\r\n", mail);
            Assert.Contains("Subject: Rapport\r\n", mail);
            // Body newlines become <br/>, and the non-ASCII character appears quoted-printable
            // encoded.
            Assert.Contains("Bonjour<br/>Voir pi=E8ce jointe\r\n", mail);
            Assert.Contains("name=report.txt", mail);
            Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("ROM 30 degrees")), mail);

            // The finally restores IsTest even if the send fails.
            SetIsTest("true");
            try { Assert.Equal("ok", MailHelper.SendMail(model)); }
            finally { SetIsTest("false"); }
            // Removes quoted-printable soft line breaks so long lines can be matched whole. With
            // IsTest on, the mail goes to one fixed test address, the subject gets a "TEST - "
            // prefix, and the body names the original recipients.
            mail = smtp.Received(2).Replace("=\r\n", "");
            Assert.Contains("X-Envelope-To: test@example.org\r\n", mail);
            Assert.Contains("Subject: TEST - Rapport\r\n", mail);
            Assert.Contains("Original Mail Address: ann@x.org;bob@x.org", mail);
        }

        [Fact]
        public void MailModelsAreKeptBySubject()
        {
            P.InsertMailModel("Rappel", "Votre rendez-vous");
            P.InsertMailModel("Facture", "Ci-joint");
            // Models come back sorted by subject, so index 0 is "Facture"; deleting it leaves only
            // the "Rappel" body.
            Assert.Equal(new[] { "Facture", "Rappel" }, P.GetMailModels().Select(m => m.Mamo_Subject));
            P.DeleteMailModel(P.GetMailModels()[0].Mamo_ID);
            Assert.Equal("Votre rendez-vous", Assert.Single(P.GetMailModels()).Mamo_Body);
        }

        [Fact]
        public void MailBarOffersValidAddressesOfPatientAndMainDoctor()
        {
            // p1's address is trimmed and lowercased in the bar. p2's address is not a valid
            // address form, so the bar gives null for it.
            Database.Add(new Patient { Pati_ID = "p1", Pati_MailAddress = " Anna@Mail.COM ", Pati_BirthDate = DateTime.Today, Pati_CreatedDate = DateTime.Today });
            Database.Add(new Patient { Pati_ID = "p2", Pati_MailAddress = "anna(at)mail", Pati_BirthDate = DateTime.Today, Pati_CreatedDate = DateTime.Today });
            Database.Add(new Prescriber { Pres_ID = "d1", Pres_MailAddress = "Dr.Lee@Med.org " });
            Database.Add(new Prescriber { Pres_ID = "d2", Pres_MailAddress = "other@med.org" });
            Database.Add(new Patient_Prescriber { Papr_ID = "l1", Papr_PatientID = "p1", Papr_PrescriberID = "d2" });
            // p1 is linked to two prescribers, and only the one flagged Papr_MainDoctor supplies
            // the doctor address. p2's only prescriber is not flagged, so its doctor address is
            // null.
            Database.Add(new Patient_Prescriber { Papr_ID = "l2", Papr_PatientID = "p1", Papr_PrescriberID = "d1", Papr_MainDoctor = true });
            Database.Add(new Patient_Prescriber { Papr_ID = "l3", Papr_PatientID = "p2", Papr_PrescriberID = "d2" });

            var bar = P.GetMailBarOfPatient("p1");
            Assert.Equal(("anna@mail.com", "dr.lee@med.org"), (bar.PatientMail, bar.FamilyDoctorMail));
            bar = P.GetMailBarOfPatient("p2");
            Assert.Equal((null, null), (bar.PatientMail, bar.FamilyDoctorMail));
        }
    }
}
