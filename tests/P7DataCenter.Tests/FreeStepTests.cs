/*
 * Tests FreeStepSynchroniser, which links patients in the Podosat database with FreeStep's
 * Pazienti table, kept here as a SQLite file at the path FreeStep's database is read from. A run
 * calls Initialise and then SyncroniseAsync. Unlinked FreeStep rows become Podosat patients and
 * get their new Podosat ID written back, while unsent Podosat patients are added to or updated in
 * FreeStep, with OnTick and OnReady reporting progress. Further tests cover a run whose last batch
 * fails, the effect of the current culture on dates, and finding or relinking one FreeStep row by
 * its Podosat7ID.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using P7DataCenter.ExternalSynchronisers;
using Xunit;

namespace P7DataCenter.Tests
{
    /// <summary>FreeStep's Access database (the App.config's FreeStepPath, freestep/DBase/Archivio.mdb) on the OLE DB stand-in.</summary>
    public class FreeStepTests : IClassFixture<Database>
    {
        /// <summary>
        /// This is the synchronising practitioner. Imported patients take its agency "ag", and a
        /// FreeStep doctor name that matches nobody falls back to its ID, as Rossi's does below.
        /// </summary>
        static readonly Practitioner Current = new Practitioner { Prac_ID = "fs-pr1", Prac_FirstName = "Marco", Prac_LastName = "Bianchi", Prac_AgencyID = "ag", Prac_HeadQuarterID = "hq", Prac_CreatedDate = new DateTime(2020, 1, 1) };

        // FreeStep's table with the columns the synchroniser reads and writes; rows as (…) value lists.
        static void FreeStep(params string[] rows)
        {
            // The file is deleted and rebuilt on each call, so each test starts from its own rows
            // alone.
            Directory.CreateDirectory("freestep/DBase");
            File.Delete("freestep/DBase/Archivio.mdb");
            Sql.Run("freestep/DBase/Archivio.mdb", "CREATE TABLE Pazienti (ID INTEGER PRIMARY KEY AUTOINCREMENT, Nominativo TEXT, DataRegistrazione DATETIME, Sesso TEXT, Indirizzo TEXT, Telefono TEXT, Cellulare TEXT, CAP TEXT, Citta TEXT, Email TEXT, Note TEXT, Peso REAL, Calzatura REAL, DataDiNascita DATETIME, Altezza REAL, Fax TEXT, Professione INTEGER, AttivitaFisica INTEGER, Operatore INTEGER, Visibilita INTEGER, Medico TEXT, Metrica TEXT, ShoeTAG TEXT, ShoeNum INTEGER, PesoLB REAL, AltezzaINC REAL, Podosat7ID TEXT)",
                rows.Select(r => "INSERT INTO Pazienti (ID, Nominativo, DataRegistrazione, Sesso, Citta, Peso, Altezza, Calzatura, DataDiNascita, Medico, Podosat7ID) VALUES " + r).ToArray());
        }

        [Fact]
        public async Task SynchronisationImportsFreeStepPatientsAndSendsNewAndChangedOnes()
        {
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR"); // day-first, as on FreeStep's machines
            Database.Add(Current);
            Database.Add(new Practitioner { Prac_ID = "fs-pr2", Prac_FirstName = "Luca", Prac_LastName = "Verdi", Prac_CreatedDate = new DateTime(2021, 1, 1) });
            Database.Add(new City { City_ID = "fs-c1", City_Name = "Milano" });
            // This Podosat patient has no FreeStep ID, so it is expected to be added to FreeStep
            // as row 4, the next ID after the three rows below.
            Database.Add(new Patient { Pati_ID = "fs-new", Pati_FirstName = "Giulia", Pati_LastName = "Neri", Pati_Gender = "F", Pati_Weight = 70, Pati_Height = 180, Pati_FootSize = 39, Pati_CityID = "fs-c1", Pati_PracticionerID = "fs-pr2", Pati_BirthDate = new DateTime(1990, 4, 5), Pati_CreatedDate = new DateTime(2025, 1, 2) });
            // This patient is already linked to FreeStep row 3 but not marked as sent, so the run
            // updates that row from it.
            Database.Add(new Patient { Pati_ID = "fs-old", Pati_FirstName = "Carla", Pati_LastName = "Blu", Pati_Gender = "F", Pati_FreeStepID = 3, Pati_BirthDate = new DateTime(1950, 8, 9), Pati_CreatedDate = new DateTime(2023, 6, 1) });
            // Row 1 is unlinked, its city matches fs-c1 apart from case, and its doctor is written
            // last name first. Row 2's empty Podosat7ID also counts as unlinked, and row 3 is
            // linked to fs-old.
            FreeStep("(1, 'Anna Maria De Luca', '2024-03-07', 'Female', 'milano', 60, 165, 38.5, '1980-05-17', 'Verdi Luca', NULL)",
                "(2, 'Rossi', '2024-03-08', 'Male', 'Roma', NULL, NULL, NULL, '1970-01-02', 'Nobody', '')",
                "(3, 'Carla Blu', '2023-06-01', 'Female', '', 55, 160, 37, '1950-08-09', '', 'fs-old')");

            var sync = new FreeStepSynchroniser(Current);
            int ticks = 0, ready = 0;
            sync.OnTick += () => ticks++;
            sync.OnReady += () => ready++;
            await sync.Initialise();
            // Only rows 1 and 2 need importing, so the count is 2.
            Assert.Equal(2, sync.SynchMaxCount);
            Assert.Equal(new[] { 1, 2 }, sync.GetFreeStepPatients().Select(p => p.Pati_FreeStepID.Value));
            Assert.True(await sync.SyncroniseAsync());
            // The run fires OnTick twice and OnReady once.
            Assert.Equal((2, 1), (ticks, ready));

            using (var context = Database.Context())
            {
                var anna = context.Patient.Single(p => p.Pati_FreeStepID == 1);
                // The full name comes out as first names "ANNA MARIA" and last name "DE LUCA", in
                // upper case, and Female becomes F. The city and doctor are matched, the birth
                // place is set to FreeSTEP, and the agency comes from Current.
                Assert.Equal(("ANNA MARIA", "DE LUCA", "F", "fs-c1", "fs-pr2", "FreeSTEP", "ag"), (anna.Pati_FirstName, anna.Pati_LastName, anna.Pati_Gender, anna.Pati_CityID, anna.Pati_PracticionerID, anna.Pati_BirthPlace, anna.Pati_AgencyID));
                Assert.Equal((60m, 165m, 38.5m, new DateTime(1980, 5, 17), new DateTime(2024, 3, 7), true), (anna.Pati_Weight.Value, anna.Pati_Height.Value, anna.Pati_FootSize.Value, anna.Pati_BirthDate, anna.Pati_CreatedDate, anna.Pati_SentToFreeStep.Value));
                var rossi = context.Patient.Single(p => p.Pati_FreeStepID == 2);
                // The one-word name becomes the first name. "Nobody" matches no practitioner, so
                // Current's ID is used, and NULL measurements stay null.
                Assert.Equal(("ROSSI", "M", null, "fs-pr1", null), (rossi.Pati_FirstName, rossi.Pati_Gender, rossi.Pati_CityID, rossi.Pati_PracticionerID, rossi.Pati_Weight));
                var sent = context.Patient.Single(p => p.Pati_ID == "fs-new");
                Assert.Equal((4, true), (sent.Pati_FreeStepID, sent.Pati_SentToFreeStep));
                Assert.True(context.Patient.Single(p => p.Pati_ID == "fs-old").Pati_SentToFreeStep);
                // Imported rows 1 and 2 carry their new Podosat IDs back. Row 3 keeps fs-old, and
                // the added row 4 carries fs-new.
                Assert.Equal(new[] { anna.Pati_ID, rossi.Pati_ID, "fs-old", "fs-new" }, Sql.Column("freestep/DBase/Archivio.mdb", "SELECT Podosat7ID FROM Pazienti ORDER BY ID"));
            }
            // Row 4 as written from fs-new has dates in year-month-day form and the doctor with
            // first name first. ShoeTAG, ShoeNum, PesoLB and AltezzaINC hold the values the
            // synchroniser fills in.
            Assert.Equal("Giulia Neri|2025-01-02 00:00:00|F|Milano|70.0|39.0|1990-04-05 00:00:00|180.0|Luca Verdi|W|39|154.3234|70.86618", Sql.Column("freestep/DBase/Archivio.mdb", "SELECT Nominativo||'|'||DataRegistrazione||'|'||Sesso||'|'||Citta||'|'||Peso||'|'||Calzatura||'|'||DataDiNascita||'|'||Altezza||'|'||Medico||'|'||ShoeTAG||'|'||ShoeNum||'|'||PesoLB||'|'||AltezzaINC FROM Pazienti WHERE ID = 4").Single());
            // The changed patient has no measurements: they go as 0.
            Assert.Equal("Carla Blu|2023-06-01 00:00:00|F|0.0|0.0|0.0|1950-08-09 00:00:00", Sql.Column("freestep/DBase/Archivio.mdb", "SELECT Nominativo||'|'||DataRegistrazione||'|'||Sesso||'|'||Peso||'|'||Calzatura||'|'||Altezza||'|'||DataDiNascita FROM Pazienti WHERE ID = 3").Single());

            // On a month-first machine the dates keep their day and month, sent and updated alike.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            // fs-us is new and becomes row 5, and fs-old is marked unsent again, so row 3 is
            // rewritten under en-US.
            Database.Add(new Patient { Pati_ID = "fs-us", Pati_FirstName = "Ada", Pati_LastName = "Moro", Pati_Gender = "F", Pati_BirthDate = new DateTime(1990, 4, 5), Pati_CreatedDate = new DateTime(2025, 1, 2) });
            using (var context = Database.Context())
                context.Database.ExecuteSqlCommand("UPDATE Patient SET Pati_SentToFreeStep = NULL WHERE Pati_ID = 'fs-old'");
            sync = new FreeStepSynchroniser(Current);
            await sync.Initialise();
            await sync.SyncroniseAsync();
            // 2025-01-02 must stay 2 January rather than turn into 1 February, for the added row 5
            // and the updated row 3 alike.
            Assert.Equal(new[] { "2023-06-01 00:00:00|1950-08-09 00:00:00", "2025-01-02 00:00:00|1990-04-05 00:00:00" }, Sql.Column("freestep/DBase/Archivio.mdb", "SELECT DataRegistrazione||'|'||DataDiNascita FROM Pazienti WHERE ID IN (3, 5) ORDER BY ID"));
        }

        [Fact]
        public async Task ImportWhoseLastBatchFailsIsImportedOnceOnTheNextRun()
        {
            // 251 FreeStep patients: the first 250 are saved as a batch, then the last one is refused.
            FreeStep(Enumerable.Range(100, 251).Select(i => $"({i}, 'Nome{i} {(i == 350 ? "Refused" : "Rossi")}', '2024-03-08', 'Male', '', 70, 170, 40, '1970-01-02', '', NULL)").ToArray());
            Database.Add(new Practitioner { Prac_ID = "fs-pr3", Prac_FirstName = "Gino", Prac_LastName = "Bruno", Prac_CreatedDate = new DateTime(2022, 1, 1) });
            // Imported last names are upper case, so the trigger matches REFUSED and aborts that
            // one insert during the first run.
            Sql.Run("podosat7.db", "CREATE TRIGGER refuse BEFORE INSERT ON Patient WHEN NEW.Pati_LastName = 'REFUSED' BEGIN SELECT RAISE(ABORT, 'refused'); END");
            var sync = new FreeStepSynchroniser(Current);
            await sync.Initialise();
            await sync.SyncroniseAsync();
            // Once the trigger is dropped, the second run must import the refused patient without
            // importing the 250 saved ones again.
            Sql.Run("podosat7.db", "DROP TRIGGER refuse");
            sync = new FreeStepSynchroniser(Current);
            await sync.Initialise();
            await sync.SyncroniseAsync();

            using (var context = Database.Context())
                Assert.Equal(251, context.Patient.Count(p => p.Pati_FreeStepID >= 100));
            // By the end, every FreeStep row carries a Podosat ID.
            Assert.Equal("0", Sql.Column("freestep/DBase/Archivio.mdb", "SELECT COUNT(*) FROM Pazienti WHERE Podosat7ID IS NULL").Single());
        }

        [Fact]
        public void LinkedFreeStepPatientIsFoundAndCanBeRelinked()
        {
            FreeStep("(7, 'Paolo Gialli', '2022-11-03', 'Male', 'Torino', 80, 175, 44, '1960-02-01', '', 'fs-p7')");
            var sync = new FreeStepSynchroniser(Current);

            // The row is found by its Podosat7ID and converted as on import: names in upper case,
            // Male as M, and weight, foot size and dates carried over.
            var found = Assert.Single(sync.GetFreeStepPatient("fs-p7"));
            Assert.Equal(("PAOLO", "GIALLI", "M", 7, 80m, 44m, new DateTime(1960, 2, 1), new DateTime(2022, 11, 3)), (found.Pati_FirstName, found.Pati_LastName, found.Pati_Gender, found.Pati_FreeStepID.Value, found.Pati_Weight.Value, found.Pati_FootSize.Value, found.Pati_BirthDate, found.Pati_CreatedDate));
            // These lookups answer with the strings "yes" and "no".
            Assert.Equal(("yes", "no"), (sync.IsInFreeStep("fs-p7"), sync.IsInFreeStep("fs-p8")));
            // Row 7 is relinked to fs-p8, but no row 8 exists, so that second call answers "no".
            Assert.Equal(("yes", "no"), (sync.UpateFreeStepPatientPodosat7ID(7, "fs-p8"), sync.UpateFreeStepPatientPodosat7ID(8, "fs-p9")));
            // After the relink, fs-p7 is no longer found while fs-p8 is.
            Assert.Equal(("no", "yes"), (sync.IsInFreeStep("fs-p7"), sync.IsInFreeStep("fs-p8")));
        }
    }

    /// <summary>Runs SQL on a SQLite file that stands for another program's database.</summary>
    static class Sql
    {
        public static void Run(string file, string create, params string[] statements)
        {
            // Pooling is off, so disposing the connection also closes the file.
            using (var c = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
            {
                c.Open();
                // The first statement runs ahead of the others, all on one connection.
                foreach (var s in statements.Prepend(create))
                    new SqliteCommand(s, c).ExecuteNonQuery();
            }
        }

        public static string[] Column(string file, string query)
        {
            using (var c = new SqliteConnection("Data Source=" + file + ";Pooling=False"))
            {
                c.Open();
                var r = new SqliteCommand(query, c).ExecuteReader();
                // Holds the first column of each row, with NULL read as null. Values are formatted
                // in the invariant culture, so results do not depend on the culture the tests
                // switch.
                var list = new System.Collections.Generic.List<string>();
                while (r.Read()) list.Add(r.IsDBNull(0) ? null : Convert.ToString(r.GetValue(0), CultureInfo.InvariantCulture));
                return list.ToArray();
            }
        }
    }
}
