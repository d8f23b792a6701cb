/*
 * Tests the account side of PodosatDataProvider against the shared Database fixture, adding rows
 * with Database.Add and reading them back through the provider or a raw context. They cover the
 * connection strings, version rows keyed by account and computer, the registered practitioner, the
 * blacklist flag, mail-based login and per-computer session traces. Each test asserts mostly on
 * rows it inserts itself, under ids, mail addresses and computer names of its own.
 */
using System;
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    /// <summary>
    /// xUnit creates one Database for the whole class, and the tests reach it through static
    /// Database.Add and Database.Context calls.
    /// </summary>
    public class AccountTests : IClassFixture<Database>
    {
        /// <summary>
        /// Every call gets a fresh Guid as Vers_ID, so two rows built for the same account and
        /// computer differ in ID; UpdateVersion below is expected to find the row by account and
        /// computer, not by ID.
        /// </summary>
        static PodosatVersions Version(string account, string computer, string number) => new PodosatVersions
        {
            Vers_ID = Guid.NewGuid().ToString(), Vers_AccountNumber = account, Vers_ComputerName = computer, Vers_Number = number,
            Vers_InstallationDate = DateTime.Now, Vers_ReleaseDate = new DateTime(2024, 3, 1)
        };

        [Fact]
        public void ConnectionStringCarriesTheProgramsLogin()
        {
            // The entity-style string, GetConnectionString and the plain GenerateConnectionString
            // are expected to carry the same login, with podosat7.db as the server.
            var constr = PodosatDataProvider.MyConnectionString;
            Assert.Contains("user id=p7user;password=p7password;", constr);
            Assert.StartsWith("metadata=res://*/Podosat7Entities.csdl", constr);
            Assert.Equal(constr, PodosatDataProvider.GetConnectionString());
            Assert.Equal("podosat7.db", PodosatDataProvider.ServerAddress);
            Assert.Equal("data source=podosat7.db;initial catalog=Podosat7;user id=p7user;password=p7password;MultipleActiveResultSets=True;App=EntityFramework", PodosatDataProvider.GenerateConnectionString);
        }

        [Fact]
        public void InstallationsAreRecordedPerAccountAndComputer()
        {
            Assert.Null(PodosatDataProvider.GetRegisteredPractitioner());
            Assert.Equal("ok", PodosatDataProvider.InsertVersion(Version("A-17", "PC1", "7.1")));
            // The deleted practitioner shares the account number and is added before the live one,
            // so the next assertions show that deleted practitioners are passed over.
            Database.Add(new Practitioner { Prac_ID = "gone", Prac_ClientAccountNumber = "A-17", Prac_Deleted = true });
            Database.Add(new Practitioner { Prac_ID = "owner", Prac_LastName = "Owner", Prac_ClientAccountNumber = "A-17" });

            Assert.Equal("A-17", PodosatDataProvider.GetAccountNumber("PC1"));
            // An unknown computer yields an empty string, not null.
            Assert.Equal("", PodosatDataProvider.GetAccountNumber("PC9"));
            Assert.Equal("owner", PodosatDataProvider.GetRegisteredPractitioner().Prac_ID);

            // PC1 already has a row, so this update overwrites its number and beta flag; PC2 has
            // none, and the provider still answers "ok" and creates the row that GetVersion reads
            // back.
            var update = Version("A-17", "PC1", "7.2");
            update.Vers_IsBeta = true;
            Assert.Equal("ok", PodosatDataProvider.UpdateVersion(update));
            Assert.Equal("ok", PodosatDataProvider.UpdateVersion(Version("A-17", "PC2", "7.0")));
            var pc1 = PodosatDataProvider.GetVersion("A-17", "PC1");
            Assert.Equal(("7.2", true), (pc1.Vers_Number, pc1.Vers_IsBeta));
            Assert.Equal("7.0", PodosatDataProvider.GetVersion("A-17", "PC2").Vers_Number);
            // The lookup needs both keys: a known computer under another account finds nothing.
            Assert.Null(PodosatDataProvider.GetVersion("B-1", "PC1"));
            Assert.Equal("A-17", PodosatDataProvider.GetWorkShopClient().Vers_AccountNumber);

            // True marks every stored version row, while false writes null rather than false.
            PodosatDataProvider.UpdateBlackListInfo(true);
            using (var context = Database.Context())
                Assert.All(context.PodosatVersions.ToList(), v => Assert.True(v.Vers_Blacklisted));
            PodosatDataProvider.UpdateBlackListInfo(false);
            using (var context = Database.Context())
                Assert.All(context.PodosatVersions.ToList(), v => Assert.Null(v.Vers_Blacklisted));
        }

        [Fact]
        public void UsersLogInByMailAndLeaveSessionTraces()
        {
            Database.Add(new Practitioner { Prac_ID = "u1", Prac_MailAddress = "Jane@Clinic.org", Prac_Password = "pw" });
            Database.Add(new Practitioner { Prac_ID = "u2", Prac_MailAddress = "bob@clinic.org" });
            Database.Add(new Practitioner { Prac_ID = "u3", Prac_MailAddress = "old@clinic.org", Prac_Deleted = true });

            Assert.Equal("u1", PodosatDataProvider.GetUser("jane@clinic.org", "pw").Prac_ID);
            Assert.Null(PodosatDataProvider.GetUser("jane@clinic.org", "PW2"));
            Assert.Equal("u1", PodosatDataProvider.GetUserByUserName("JANE@clinic.org").Prac_ID);
            Assert.True(PodosatDataProvider.UserExists("JANE@CLINIC.ORG"));
            Assert.False(PodosatDataProvider.UserExists("nobody@clinic.org"));

            PodosatDataProvider.UpdateClientPassword("Jane@Clinic.org", "pw2");
            Assert.Equal("u1", PodosatDataProvider.GetUser("jane@clinic.org", "pw2").Prac_ID);

            // PC1 gets four traces: bob twice, and the deleted user old once; LastSessions lists
            // bob and Jane once each, leaves out the deleted user, and keeps PC2 separate.
            foreach (var user in new[] { "bob@clinic.org", "Jane@Clinic.org", "old@clinic.org", "bob@clinic.org" })
                PodosatDataProvider.TraceSession(user, "PC1");
            PodosatDataProvider.TraceSession("bob@clinic.org", "PC2");
            Assert.Equal(new[] { "bob@clinic.org", "Jane@Clinic.org" }, PodosatDataProvider.LastSessions("PC1"));
            Assert.Equal(new[] { "bob@clinic.org" }, PodosatDataProvider.LastSessions("PC2"));
        }
    }
}
