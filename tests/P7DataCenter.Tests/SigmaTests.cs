/*
 * Builds a fresh database under sigma/Data for each fact and checks how SigmaRS reads patients and
 * exams from it and writes local patients back. The Sigma helper fixes the culture, makes sure
 * practitioner sg-pr exists, recreates the Patient and Examen tables and returns a SigmaRS on that
 * root. The first fact covers lookups by key, by name and by date. The second follows a full
 * round: choosing which local patients to send, bulk and single inserts, updates, importing the
 * rows marked by DATE_PAT, and emptying the table.
 */
using System;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using P7DataCenter.SigmaRS;
using Xunit;

namespace P7DataCenter.Tests
{
    /// <summary>SigmaRS's Paradox folder (the root given to SigmaRS, plus Data\) on the OLE DB stand-in.</summary>
    public class SigmaTests : IClassFixture<Database>
    {
        /// <summary>
        /// Deleted and recreated by every call to Sigma, so each fact sees only its own rows.
        /// </summary>
        const string Db = "sigma/Data/paradox.db";

        // A Sigma root with the tables Patient and Examen, the rows given as (…) value lists, and the practitioner.
        static SigmaRS.SigmaRS Sigma(string patients, string exams = null)
        {
            // Under fr-FR the decimal separator is a comma, which is why a weight of 61.5 is later
            // stored as "61,5".
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            // Both facts share the Database fixture, so the practitioner is added only on the
            // first call.
            if (PodosatDataProvider.GetPractitionerByID("sg-pr") == null)
                Database.Add(new Practitioner { Prac_ID = "sg-pr", Prac_FirstName = "Marc", Prac_LastName = "Roux", Prac_AgencyID = "ag", Prac_HeadQuarterID = "hq" });
            Directory.CreateDirectory("sigma/Data");
            File.Delete(Db);
            // The patient insert leaves POIDS out, so each value list passed as patients holds
            // eight entries: key, last name, first name, birth date, foot size, height, sex and
            // DATE_PAT.
            Sql.Run(Db, "CREATE TABLE Patient (PK_PAT INTEGER PRIMARY KEY, NOM TEXT, PRENOM TEXT, POIDS TEXT, BIRTHDT DATE, POINTURE TEXT, TAILLE TEXT, SEXE TEXT, DATE_PAT DATE)",
                "CREATE TABLE Examen (PK_EXA INTEGER PRIMARY KEY, FK_PAT INTEGER, DATE_EXA DATETIME, POIDS TEXT, POINTURE TEXT, TAILLE TEXT)",
                "INSERT INTO Patient (PK_PAT, NOM, PRENOM, BIRTHDT, POINTURE, TAILLE, SEXE, DATE_PAT) VALUES " + patients);
            if (exams != null)
                Sql.Run(Db, "INSERT INTO Examen (PK_EXA, FK_PAT, DATE_EXA, POIDS, POINTURE, TAILLE) VALUES " + exams);
            // The practitioner ID given here is the one that imported patients are assigned.
            return new SigmaRS.SigmaRS("sigma/", "sg-pr");
        }

        [Fact]
        public void SigmaPatientsAndExamsAreRead()
        {
            var sigma = Sigma("(10, 'DUPONT', 'Jean', '1970-02-03 00:00:00', '43', '180', 'M', NULL), (11, 'Martin', 'Éloïse', '1982-09-10 00:00:00', NULL, NULL, NULL, NULL)",
                "(1, 10, '2024-01-15 09:00:00', '80', '43', '180'), (2, 10, '2024-06-01 10:30:00', '78', '43', '181'), (3, 11, '2024-07-01 08:00:00', '55', NULL, NULL)");

            // GetAllSigmaPatientIDs works on a connection the caller builds from connStr, and
            // names come back as stored, including the upper-case DUPONT.
            using (var conn = new OleDbConnection(sigma.connStr))
                Assert.Equal(new[] { "10 DUPONT Jean 1970-02-03", "11 Martin Éloïse 1982-09-10" }, sigma.GetAllSigmaPatientIDs(conn).Select(p => $"{p.PatientID} {p.LastName} {p.FirstName} {p.BirthDate:yyyy-MM-dd}"));
            var pt = sigma.GetPatientFromSigma(10);
            Assert.Equal(("43", "180", "M"), (pt.Pointure, pt.Taille, pt.Gender));
            Assert.Null(sigma.GetPatientFromSigma(12));
            // Patient 10 has a January exam and a June exam, and the later June one is returned;
            // its PatientID holds the exam key 2, not the patient key 10.
            var exam = sigma.GetLastAppointmentFromSigma(10);
            Assert.Equal((2, "78", "43", "181", new DateTime(2024, 6, 1, 10, 30, 0)), (exam.PatientID, exam.Poids, exam.Pointure, exam.Taille, exam.CreatedDate));
            Assert.Null(sigma.GetLastAppointmentFromSigma(12));
            // The largest PK_PAT of 10 and 11; in the name lookups below, a birth day one day off
            // means no match, reported as -1.
            Assert.Equal(11, sigma.GetMaxSigmatPatientID());
            // Names ignore case, the time of the birth date is dropped.
            Assert.Equal((10, 11, -1), (sigma.GetSigmaPatientID("jean", "dupont", new DateTime(1970, 2, 3, 15, 0, 0)), sigma.GetSigmaPatientID("éloïse", "MARTIN", new DateTime(1982, 9, 10)), sigma.GetSigmaPatientID("Jean", "Dupont", new DateTime(1970, 2, 4))));
        }

        [Fact]
        public void LocalPatientsAreSentAndMarkedSigmaPatientsImported()
        {
            // Only 11 and 12 have DATE_PAT set, the mark that MustSynchroniseSigma acts on further
            // down.
            var sigma = Sigma("(10, 'DUPONT', 'Jean', '1970-02-03 00:00:00', NULL, NULL, 'M', NULL), (11, 'MARTIN', 'Eloise', '1982-09-10 00:00:00', NULL, NULL, 'F', '2024-01-01'), (12, 'DURAND', 'Paul', '1991-03-04 00:00:00', '42', '175', 'M', '2024-02-02')");
            Database.Add(new Patient { Pati_ID = "sg-1", Pati_SigmaID = 20, Pati_FirstName = "Hélène", Pati_LastName = "Lefèvre", Pati_Gender = "F", Pati_Weight = 60, Pati_FootSize = 38, Pati_Height = 165, Pati_BirthDate = new DateTime(1985, 6, 7), Pati_CreatedDate = DateTime.Now });
            Database.Add(new Patient { Pati_ID = "sg-2", Pati_SigmaID = 21, Pati_FirstName = "Léa", Pati_LastName = "O'Neil", Pati_Gender = "F", Pati_BirthDate = new DateTime(2001, 2, 3), Pati_CreatedDate = DateTime.Now });
            Database.Add(new Patient { Pati_ID = "sg-3", Pati_SigmaID = 10, Pati_FirstName = "Jean", Pati_LastName = "Dupont", Pati_BirthDate = new DateTime(1970, 2, 3), Pati_CreatedDate = DateTime.Now });
            Database.Add(new Patient { Pati_ID = "sg-4", Pati_SigmaID = 30, Pati_FirstName = "eloise", Pati_LastName = "Martin", Pati_BirthDate = new DateTime(1982, 9, 10, 14, 0, 0), Pati_CreatedDate = DateTime.Now });
            // sg-3 shares Sigma key 10, sg-4 matches Sigma 11 by name (ignoring case) and birth
            // day (ignoring 14:00) although its key 30 is new, and sg-5 has no Sigma key, so none
            // of these three is chosen for sending.
            Database.Add(new Patient { Pati_ID = "sg-5", Pati_FirstName = "Luc", Pati_LastName = "Petit", Pati_BirthDate = new DateTime(1990, 1, 1), Pati_CreatedDate = DateTime.Now });

            using (var conn = new OleDbConnection(sigma.connStr))
            {
                var toInsert = sigma.GetPatientsToInsert(sigma.GetAllSigmaPatientIDs(conn)).OrderBy(p => p.PatientID).ToList();
                Assert.Equal(new[] { 20, 21 }, toInsert.Select(p => p.PatientID));
                // The bulk path writes names in upper case with accents removed (è and é become
                // E), whereas InsertPatientToParadox stores 21's names as typed.
                sigma.InsertBulkToParadox(conn, toInsert.Take(1).ToList());
                Assert.True(sigma.InsertPatientToParadox(toInsert[1]));
                // 21 is already in Sigma: the failed insert leaves sg-2 unflagged.
                sigma.InsertBulkToParadox(conn, toInsert.Skip(1).ToList());
                Assert.Equal(new[] { "20|LEFEVRE|HELENE|1985-06-07 00:00:00|F", "21|O'Neil|Léa|2001-02-03 00:00:00|F" }, Sql.Column(Db, "SELECT PK_PAT||'|'||NOM||'|'||PRENOM||'|'||BIRTHDT||'|'||SEXE FROM Patient WHERE PK_PAT >= 20"));
                // Read as numbers: SQL Server casts decimal(18,2) to text as 60.00, the stand-in as 60.
                Assert.Equal("60.0 38.0 165.0", Sql.Column(Db, "SELECT CAST(POIDS AS REAL)||' '||CAST(POINTURE AS REAL)||' '||CAST(TAILLE AS REAL) FROM Patient WHERE PK_PAT = 20").Single());
                // Exactly one local patient carries the sent flag: sg-1, written by the bulk
                // insert.
                using (var context = Database.Context())
                    Assert.Equal("sg-1", context.Patient.Where(p => p.Pati_SentToSigmaRS == true).Select(p => p.Pati_ID).Single());

                var changed = PodosatDataProvider.GetPatientByID("sg-1");
                (changed.Pati_LastName, changed.Pati_Gender, changed.Pati_Weight, changed.Pati_BirthDate) = ("Lefèvre-Roy", "M", 61.5m, new DateTime(1985, 6, 8));
                // The row is found through Pati_SigmaID 20. The new surname is upper-cased without
                // its accent, and the weight is written with the fr-FR comma.
                sigma.UpdatePatientInSigma(changed);
                Assert.Equal("LEFEVRE-ROY|61,5|1985-06-08 00:00:00|M", Sql.Column(Db, "SELECT NOM||'|'||POIDS||'|'||BIRTHDT||'|'||SEXE FROM Patient WHERE PK_PAT = 20").Single());
                // The apostrophe is stored as typed; no gender is sent as NULL.
                var oneil = PodosatDataProvider.GetPatientByID("sg-2");
                oneil.Pati_Gender = null;
                sigma.UpdatePatientInSigma(oneil);
                // Empty strings for the measures do not stop the insert, and a patient with no
                // gender gets a NULL sex.
                Assert.True(sigma.InsertPatientToParadox(new SigmaRSPatient { PatientID = 22, LastName = "Petit", FirstName = "Luc", Poids = "", Pointure = "", Taille = "" }));
                Assert.Equal(new[] { "21|O'NEIL|", "22|Petit|" }, Sql.Column(Db, "SELECT PK_PAT||'|'||NOM||'|'||IFNULL(SEXE, '') FROM Patient WHERE PK_PAT IN (21, 22)"));

                // Clearing DATE_PAT of 11 leaves only 12 to import.
                sigma.SetPatientDate(conn, 11);
                // Imports the one Sigma patient whose DATE_PAT is still set (12), and leaves
                // DATE_PAT empty on rows 10 to 12.
                sigma.MustSynchroniseSigma(conn);
                Assert.Equal(new string[] { null, null, null }, Sql.Column(Db, "SELECT DATE_PAT FROM Patient WHERE PK_PAT <= 12"));
                using (var context = Database.Context())
                {
                    // Imported patients are told apart by the birth place Patient Sigma, and
                    // Single also proves that 10 and 11 were not imported.
                    var imported = context.Patient.Single(p => p.Pati_BirthPlace == "Patient Sigma");
                    // Names keep Sigma's case. The practitioner comes from the SigmaRS
                    // constructor, and the headquarters hq comes from that practitioner's record.
                    Assert.Equal((12, "Paul", "DURAND", new DateTime(1991, 3, 4), "M", "sg-pr", "hq"), (imported.Pati_SigmaID.Value, imported.Pati_FirstName, imported.Pati_LastName, imported.Pati_BirthDate, imported.Pati_Gender, imported.Pati_PracticionerID, imported.Pati_HeadQuarterID));
                }

                sigma.TestSendingPatientToParadox(conn);
                Assert.Equal(new[] { "7907 Dupont Jean", "7908 Lemoine Marc" }, Sql.Column(Db, "SELECT PK_PAT||' '||NOM||' '||PRENOM FROM Patient WHERE PK_PAT > 7000"));
            }
            // Called after the connection is disposed: it needs none from the caller and empties
            // the whole Patient table.
            sigma.DeleteAllSigmaPatients();
            Assert.Empty(Sql.Column(Db, "SELECT PK_PAT FROM Patient"));
        }
    }
}
