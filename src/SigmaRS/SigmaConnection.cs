/*
 * Synchronises patients between the local database, reached through the Podosat7Entities context,
 * and the Patient table of a Paradox database read over OLE DB. Outbound, GetAllSigmaPatientIDs
 * lists what Paradox holds, GetPatientsToInsert picks the local patients with a Sigma id that it
 * lacks, and InsertBulkToParadox writes them and flags each local row as sent. Inbound,
 * MustSynchroniseSigma imports the Paradox rows whose DATE_PAT is set as new local patients, then
 * clears DATE_PAT so each row is not read again. Other methods insert, update, look up or delete
 * single Paradox rows. Failures are mostly logged through LogManager.ParseError and not rethrown,
 * so callers get null, false, -1, 0 or a partial list instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using PodosatLogManager;
using P7DataCenter;
using System.Data.Sql;

namespace P7DataCenter.SigmaRS
{
    /// <summary>
    /// Methods that take an OleDbConnection use the caller's connection and never close it; only
    /// GetAllSigmaPatientIDs and SetPatientDate open it when it is closed. The other Paradox
    /// methods create and dispose their own connection.
    /// </summary>
    public class SigmaRS
    {
        #region Properties

        public string PractitionerID { get; set; }
        public Practitioner CurrentPractitioner { get; set; }

        /// <summary>
        /// Built once by the constructor from SigmaRoot, so setting SigmaRoot afterwards leaves
        /// this pointing at the old folder unless it is rebuilt.
        /// </summary>
        public string connStr;

        /// <summary>
        /// Must end with a directory separator, because "Data\" is appended to it directly:
        /// "C:\Sigma\" gives "C:\Sigma\Data\", while "C:\Sigma" gives "C:\SigmaData\".
        /// </summary>
        public string SigmaRoot { get; set; }
        #endregion Properties

        #region Constructor
        public SigmaRS(string _sigmaRoot, string _practitionerID)
        {
            SigmaRoot = _sigmaRoot;
            PractitionerID = _practitionerID;

            // Looked up once and not refreshed; InsertPatientToPodosat reads its headquarter and
            // agency ids for every imported patient, and if it is null that method throws inside
            // its try and returns 0.
            CurrentPractitioner = PodosatDataProvider.GetPractitionerByID(_practitionerID);
            connStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SigmaRoot + "Data\\;Extended Properties=Paradox 4.x;";
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// Reads every row of the Paradox Patient table for GetPatientsToInsert to compare against.
        /// There is no catch here, so any read or conversion error reaches the caller.
        /// </summary>
        public List<SigmaRSPatient> GetAllSigmaPatientIDs(OleDbConnection oConn)
        {
            List<SigmaRSPatient> ids = new List<SigmaRSPatient>();

            using (OleDbCommand cmd = new OleDbCommand("SELECT NOM, PRENOM, BIRTHDT, PK_PAT FROM Patient", oConn))
            {
                if (oConn.State == ConnectionState.Closed)
                {
                    oConn.Open();
                }

                using OleDbDataReader dr = cmd.ExecuteReader();

                while (dr.Read())
                {
                    SigmaRSPatient pt = new SigmaRSPatient();
                    // A null BIRTHDT makes Convert.ToDateTime throw, which ends the whole read
                    // with an exception.
                    pt.BirthDate = Convert.ToDateTime(dr["BIRTHDT"]);
                    // Names are trimmed here, but GetPatientsToInsert compares them with local
                    // names that are only lower-cased, not trimmed.
                    pt.FirstName = dr["PRENOM"].ToString().Trim();
                    pt.LastName = dr["NOM"].ToString().Trim();
                    pt.PatientID = Convert.ToInt32(dr["PK_PAT"]);
                    ids.Add(pt);
                }
            }

            return ids;
        }

        /// <summary>
        /// Returns the non-deleted local patients with a Sigma id that Sigma does not already hold,
        /// matched on Sigma id or on name and birth date.
        /// </summary>
        public List<SigmaRSPatient> GetPatientsToInsert(List<SigmaRSPatient> existingPatients)
        {
            // Despite its name, this list is filled from the local database with patients that
            // already carry a Sigma id.
            var ptInSigma = new List<SigmaRSPatient>();
            var ptsToInsert = new List<SigmaRSPatient>();

            using (var dc = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            {
                // Only a null Pati_Deleted passes, so a row whose flag is false is left out too;
                // Pati_SigmaID.Value cannot meet a null because the same filter drops null ids.
                ptInSigma = (from ro in dc.Patient
                             where ro.Pati_Deleted == null && ro.Pati_SigmaID != null
                             select new SigmaRSPatient
                             {
                                 FirstName = ro.Pati_FirstName,
                                 LastName = ro.Pati_LastName,
                                 BirthDate = ro.Pati_BirthDate,
                                 PatientID = ro.Pati_SigmaID.Value,
                                 Pointure = ro.Pati_FootSize.ToString(),
                                 Poids = ro.Pati_Weight.ToString(),
                                 Taille = ro.Pati_Height.ToString(),
                                 Gender = ro.Pati_Gender
                             }).ToList();
            }

            foreach (var item in ptInSigma)
            {
                // A local patient is left out as soon as one Paradox row shares its Sigma id, or
                // shares last name and first name (compared lower-cased) and the calendar date of
                // birth. For example, a local patient with Sigma id 12 born 1980-02-01 14:00 is
                // skipped when Paradox has id 30 with the same names in another case and a birth
                // date of 1980-02-01. Because || short-circuits, names are only compared when the
                // ids differ, and a null name on either side then throws. Each local patient scans
                // the whole Paradox list.
                if (!existingPatients.Any(ro => ro.PatientID == item.PatientID || (
                    ro.LastName.ToLower() == item.LastName.ToLower() &&
                    ro.FirstName.ToLower() == item.FirstName.ToLower() &&
                    ro.BirthDate.Date == item.BirthDate.Date)))
                {
                    ptsToInsert.Add(item);
                }
            }

            return ptsToInsert;
        }

        /// <summary>
        /// Each insert is tried independently, and the local patient is flagged as sent only when
        /// its Paradox insert succeeded; a failed insert is logged.
        /// </summary>
        public void InsertBulkToParadox(OleDbConnection oConn, List<SigmaRSPatient> patientsToInsert)
        {
            // The connection is never opened here, so it must already be open; otherwise every
            // insert throws and is logged. One context serves all the flag updates.
            using (var dc = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            {
                foreach (var item in patientsToInsert)
                {                    
                    // Names pass through Replace, which strips some accents and uppercases, and then
                    // have their quotes doubled; the date uses the current culture with dots turned
                    // into slashes. For example, "01.02.1980 00:00:00" becomes "01/02/1980 00:00:00".
                    using (OleDbCommand cmd = new OleDbCommand("INSERT INTO Patient (PK_PAT, Nom, PRENOM, POIDS, BIRTHDT, POINTURE, TAILLE, SEXE) VALUES(" + item.PatientID.ToString() + ", '" + Replace(item.LastName).Replace("'", "''") + "','" + Replace(item.FirstName).Replace("'", "''") + "','" + item.Poids.Replace("'", "''") + "','" + item.BirthDate.ToString().Replace(".","/")  + "','" + item.Pointure.Replace("'", "''") + "','" + item.Taille.Replace("'", "''") + "','" + item.Gender?.Replace("'", "''") + "')", oConn))
                    {
                        // The try covers only execution and flagging. The SQL text is built before
                        // it, so a null LastName, FirstName, Poids, Pointure or Taille throws out
                        // of the whole method and ends the batch, while a null Gender becomes ''.
                        try
                        {
                            cmd.ExecuteNonQuery();
                            // If writing the flag fails, the Paradox row already exists but the
                            // local patient stays unflagged, and the error is logged like a failed
                            // insert.
                            UpdatePatientInPodosat(item.PatientID, dc);
                        }
                        catch (Exception ex)
                        {
                            LogManager.ParseError(ex, "InsertBulkToParadox", false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike InsertBulkToParadox, this opens its own connection, passes values as parameters
        /// and does not send names through Replace, so accents and case reach Paradox unchanged.
        /// Nothing is flagged locally.
        /// </summary>
        public bool InsertPatientToParadox(SigmaRSPatient item)
        {
            using (var dc = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            {
                using (OleDbConnection oConn = new OleDbConnection(connStr))
                {
                    oConn.Open();
                    using (OleDbCommand cmd = new OleDbCommand("INSERT INTO Patient (PK_PAT, Nom, PRENOM, POIDS, BIRTHDT, POINTURE, TAILLE, SEXE) VALUES(@PatientID, @LastName, @FirstName, @Weight, @BirthDate, @ShoeSize, @Height, @Gender)", oConn))
                    {
                        try
                        {
                            // OLE DB binds these parameters by position and ignores their names,
                            // so the AddWithValue calls must stay in the order of the placeholders
                            // in the VALUES list.
                            cmd.Parameters.AddWithValue("@PatientID", item.PatientID);
                            cmd.Parameters.AddWithValue("@LastName", item.LastName);
                            cmd.Parameters.AddWithValue("@FirstName", item.FirstName);
                            cmd.Parameters.AddWithValue("@Weight", item.Poids);
                            cmd.Parameters.AddWithValue("@BirthDate", item.BirthDate);
                            cmd.Parameters.AddWithValue("@ShoeSize", item.Pointure); 
                            cmd.Parameters.AddWithValue("@Height", item.Taille); 
                            // Only Gender is turned into DBNull when null; the other values are
                            // handed to AddWithValue as they are.
                            cmd.Parameters.AddWithValue("@Gender", (object)item.Gender ?? DBNull.Value);     
                            cmd.ExecuteNonQuery();
                            return true;
                        }
                        catch (Exception ex)
                        {
                            LogManager.ParseError(ex, "InsertPatientToParadox", false);
                            return false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties the whole Paradox PATIENT table. A failure is logged and not rethrown, so the
        /// caller cannot tell whether anything was deleted.
        /// </summary>
        public void DeleteAllSigmaPatients()
        {
            using (OleDbConnection oConn = new OleDbConnection(connStr))
            {
                using (OleDbCommand cmd = new OleDbCommand("DELETE FROM PATIENT", oConn))
                {
                    try
                    {
                        oConn.Open();
                        cmd.ExecuteNonQuery();
                        oConn.Close();
                    }
                    catch (Exception ex)
                    {
                        LogManager.ParseError(ex, "DeleteAllSigmaPatients", false);
                    }
                }
            }
        }

        private void UpdatePatientInPodosat(int patientID, Podosat7Entities dc)
        {
            // ExecuteSqlCommand turns {0} and {1} into command parameters and runs at once,
            // outside SaveChanges. Every local row sharing that Sigma id is flagged, not just one.
            dc.Database.ExecuteSqlCommand("UPDATE Patient SET Pati_SentToSigmaRS = {0} WHERE Pati_SigmaID = {1}", true, patientID);
        }

        public void MustSynchroniseSigma(OleDbConnection oConn)
        {
            List<SigmaRSPatient> pts = new List<SigmaRSPatient>();

            #region Récupérer les patients dans Sigma

            try
            {
                // The caller's connection is used as given; if it is closed, ExecuteReader throws,
                // the error is logged and nothing is imported. Rows come in ascending PK_PAT
                // order, and names are not trimmed here.
                using (OleDbCommand cmd = new OleDbCommand("SELECT PK_PAT, Nom, PRENOM, BIRTHDT, SEXE FROM PATIENT WHERE DATE_PAT IS NOT NULL ORDER BY PK_PAT", oConn))
                {
                    using OleDbDataReader dr = cmd.ExecuteReader();

                    while (dr.Read())
                    {
                        SigmaRSPatient pt = new SigmaRSPatient();
                        pt.PatientID = Convert.ToInt32(dr["PK_PAT"]);
                        pt.FirstName = dr["PRENOM"].ToString();
                        pt.LastName = dr["NOM"].ToString();
                        pt.BirthDate = Convert.ToDateTime(dr["BIRTHDT"]);
                        if (dr["SEXE"] != DBNull.Value && dr["SEXE"] != null)
                        {
                            pt.Gender = dr["SEXE"].ToString();
                        }
                        pts.Add(pt);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows read before an exception stay in pts and are still imported below; if the
                // fifth row has a null BIRTHDT, the first four are synchronised.
                LogManager.ParseError(ex, "MustSynchroniseSigma", false);
            }

            #endregion Récupérer les patients dans Sigma

            #region Les synchroniser

            foreach (var item in pts)
            {
                int pt = InsertPatientToPodosat(item);

                // A return of 0 means the local save threw, so DATE_PAT is kept and the row is
                // read again on the next call.
                if (pt > 0)
                {
                    // This call has no try, so an exception here leaves the loop and reaches the
                    // caller. Earlier rows are already saved and cleared, while the failing row is
                    // saved locally but keeps DATE_PAT, so the next call imports it again.
                    SetPatientDate(oConn, item.PatientID);
                }
            }

            #endregion Les synchroniser
        }
        
        /// <summary>
        /// Récupérer un patient dans SigmaRS à partir de son identifiant
        /// </summary>
        /// <param name="id">Identifiant pk_pat du patient dans sigma</param>
        /// <returns></returns>
        public SigmaRSPatient GetPatientFromSigma(int id)
        {
            // Only Pointure, Taille and Gender are filled; PatientID stays 0 and the names and
            // birth date keep their defaults. No matching row, or an error before any row is read,
            // gives null. With several matches, the last row read wins.
            SigmaRSPatient pt = null;
            try
            {
                using (OleDbConnection oConn = new OleDbConnection(connStr))
                {
                    oConn.Open();
                    using (OleDbCommand cmd = new OleDbCommand("SELECT POINTURE, TAILLE, SEXE FROM PATIENT WHERE PK_PAT = @ID", oConn))
                    {
                        cmd.Parameters.AddWithValue("@ID", id);
                        OleDbDataReader dr = cmd.ExecuteReader();

                        while (dr.Read())
                        {
                            pt = new SigmaRSPatient();

                            if (dr["POINTURE"] != DBNull.Value && dr["POINTURE"] != null)
                            {
                                pt.Pointure = dr["POINTURE"].ToString();
                            }

                            if (dr["TAILLE"] != DBNull.Value && dr["TAILLE"] != null)
                            {
                                pt.Taille = dr["TAILLE"].ToString();
                            }

                            if (dr["SEXE"] != DBNull.Value && dr["SEXE"] != null)
                            {
                                pt.Gender = dr["SEXE"].ToString();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetPatientFromSigma", false);
            }
            return pt;
        }

        /// <summary>
        /// Récupération d'un patien et de tous ses rendez-vous dans Sigma
        /// À partir de l'identifiant du patient dans Sigma
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public SigmaRSPatient GetLastAppointmentFromSigma(int id)
        {
            SigmaRSPatient pt = null;

            // Les patients
            List<SigmaRSPatient> pts = new List<SigmaRSPatient>();

            try
            {
                using OleDbConnection oConn = new OleDbConnection(connStr);

                using (OleDbCommand command = new OleDbCommand("SELECT * FROM Examen WHERE FK_PAT = @ID", oConn))
                {
                    command.Parameters.AddWithValue("@ID", id);
                    
                    if (command.Connection.State == ConnectionState.Closed)
                    {
                       command.Connection.Open();
                    }

                    using OleDbDataReader dr = command.ExecuteReader();

                    while (dr.Read())
                    {
                        pt = new SigmaRSPatient();
                        // SELECT * is used, so this takes the first column of the Examen row,
                        // whatever that table's column order puts there, not the patient id passed
                        // in.
                        pt.PatientID = Convert.ToInt32(dr[0]);

                        if (dr["POINTURE"] != DBNull.Value && dr["POINTURE"] != null)
                        {
                            pt.Pointure = dr["POINTURE"].ToString();
                        }

                        if (dr["TAILLE"] != DBNull.Value && dr["TAILLE"] != null)
                        {
                            pt.Taille = dr["TAILLE"].ToString();
                        }

                        if (dr["POIDS"] != DBNull.Value && dr["POIDS"] != null)
                        {
                            pt.Poids = dr["POIDS"].ToString();
                        }

                        // A null DATE_EXA throws here, and the catch then makes the whole call
                        // return null even if earlier rows were read.
                        pt.CreatedDate = Convert.ToDateTime(dr["DATE_EXA"]);

                        pts.Add(pt);
                    }
                }

                if (pts.Count > 0)
                {
                    // The row kept is the one with the largest first-column value; for rows
                    // holding 12 and 15 there, 15 is returned. DATE_EXA is only copied into
                    // CreatedDate and plays no part in the choice.
                    return pts.OrderByDescending(ro => ro.PatientID).First();
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetAppointmentFromSigma", false);
                return null;
            }
        }

        /// <summary>
        /// Saves a Patient built from the Sigma one and returns its Sigma id, or 0 if an exception
        /// occurs.
        /// </summary>
        int InsertPatientToPodosat(SigmaRSPatient pt)
        {
            // Each call uses its own context and SaveChanges, so each imported patient is
            // committed on its own. Nothing checks for a local patient that already has this Sigma
            // id; each call adds a new row under a fresh GUID. Exceptions return 0 without being
            // logged.
            try
            {
                Patient pa = new Patient();
                pa.Pati_LastName = pt.LastName;
                pa.Pati_BirthPlace = "Patient Sigma";
                pa.Pati_FirstName = pt.FirstName;
                pa.Pati_FullName = pt.FirstName + " " + pt.LastName;
                pa.Pati_BirthDate = pt.BirthDate;
                pa.Pati_Gender = pt.Gender;
                pa.Pati_PracticionerID = this.PractitionerID;
                pa.Pati_ID = Guid.NewGuid().ToString();
                pa.Pati_SigmaID = pt.PatientID;
                pa.Pati_HeadQuarterID = this.CurrentPractitioner.Prac_HeadQuarterID;
                pa.Pati_AgencyID = this.CurrentPractitioner.Prac_AgencyID;
                pa.Pati_CreatedDate = DateTime.Now;
                using (var dc = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    dc.Patient.Add(pa);
                    dc.SaveChanges();
                }

                // On success the result is the Sigma id itself, so MustSynchroniseSigma can tell
                // success from failure only for ids above 0.
                return pt.PatientID;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Clearing DATE_PAT takes the row out of MustSynchroniseSigma's next read. An id that
        /// matches no row changes nothing and raises no error.
        /// </summary>
        public void SetPatientDate(OleDbConnection oConn, int pk)
        {
            List<int> ids = new List<int>();

            using (OleDbCommand cmd = new OleDbCommand("UPDATE Patient SET DATE_PAT = NULL WHERE PK_PAT = " + pk.ToString(), oConn))
            {
                if (oConn.State == ConnectionState.Closed)
                {
                    oConn.Open();
                }

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts two rows with the fixed PK_PAT values 7907 and 7908 through the caller's
        /// connection, which must already be open. If the first insert throws, the second is
        /// skipped and the error is logged under "Temp_Sigma".
        /// </summary>
        public void TestSendingPatientToParadox(OleDbConnection oConn)
        {
            try
            {
                using (OleDbCommand cmd1 = new OleDbCommand("INSERT INTO PATIENT (PK_PAT, NOM, PRENOM) VALUES (7907, 'Dupont', 'Jean') ", oConn))
                {
                    cmd1.Parameters.AddWithValue("@Date", DateTime.Now.Date);
                    cmd1.ExecuteNonQuery();
                }
                using (OleDbCommand cmd2 = new OleDbCommand("INSERT INTO PATIENT (PK_PAT, NOM, PRENOM) VALUES (7908, 'Lemoine', 'Marc') ", oConn))
                {
                    cmd2.Parameters.AddWithValue("@Date", DateTime.Now.Date);
                    cmd2.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "Temp_Sigma", false);
            }
        }

        /// <summary>
        /// Méthode pour remplacer les caractères spéciaux
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private string Replace(string param)
        {
            // Only the listed lowercase accented letters are mapped, and then the whole string is
            // upper-cased with the current culture: "crème brûlée" becomes "CREME BRÛLEE", because
            // û and uppercase accented letters are not in the list. A null argument throws
            // NullReferenceException.
            return param.Replace("é", "e").Replace("è", "e").Replace("à", "a").Replace("ç", "c")
                .Replace("ê", "e").Replace("â", "a").Replace("ë", "e").Replace("ä", "a").Replace("ï", "i").ToUpper();
        }

        /// <summary>
        /// Writes the local patient's fields over the Paradox row whose PK_PAT equals Pati_SigmaID.
        /// A null Sigma id becomes 0, and an update that matches no row changes nothing. Names go
        /// through Replace, so a null name throws inside the try and is logged like any other
        /// failure.
        /// </summary>
        public void UpdatePatientInSigma(Patient patient)
        {
            try
            {
                using (OleDbConnection oConn = new OleDbConnection(connStr))
                {
                    using (OleDbCommand cmd = new OleDbCommand("UPDATE Patient SET Nom = @Nom, " +
                        "PRENOM = @Prenom, POIDS = @Poids, BIRTHDT = @Birth, POINTURE = @Pointure, " +
                        "TAILLE = @Taille, SEXE = @Sexe WHERE PK_PAT = @ID", oConn))
                    {
                        cmd.Connection.Open();
                        
                        // As in InsertPatientToParadox, binding is positional, so these calls
                        // follow the SQL text's order: Nom, Prenom, Poids, Birth, Pointure,
                        // Taille, Sexe, ID.
                        cmd.Parameters.AddWithValue("@Nom", Replace(patient.Pati_LastName));
                        cmd.Parameters.AddWithValue("@Prenom", Replace(patient.Pati_FirstName));
                        cmd.Parameters.AddWithValue("@Poids", patient.Pati_Weight.ToString().Replace("'", "''"));
                        // The birth date is sent as text built from the current culture's short
                        // date with dots turned into slashes: a culture writing "01.02.1980" sends
                        // "01/02/1980".
                        cmd.Parameters.AddWithValue("@Birth", patient.Pati_BirthDate.ToShortDateString().Replace(".", "/"));
                        cmd.Parameters.AddWithValue("@Pointure", patient.Pati_FootSize.ToString().Replace("'", "''"));
                        cmd.Parameters.AddWithValue("@Taille", patient.Pati_Height.ToString().Replace("'", "''"));
                        cmd.Parameters.AddWithValue("@Sexe", (object)patient.Pati_Gender ?? DBNull.Value);
                        cmd.Parameters.AddWithValue("@ID", patient.Pati_SigmaID ?? 0);

                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "UpdatePatientInSigma", false);
            }
        }

        /// <summary>
        /// Récupérer le dernier identifiant attribué au patient Sigmat
        /// </summary>
        /// <returns></returns>
        public int GetMaxSigmatPatientID()
        {
            // With ids 5, 9 and 12 the result is 12. An empty table yields a NULL maximum, which
            // Convert.ToInt32 cannot convert, so that case is logged and also returns -1.
            int sigmaPatientID = -1;

            try
            {
                using (OleDbConnection oConn = new OleDbConnection(connStr))
                {
                    oConn.Open();
                    using (OleDbCommand cmd = new OleDbCommand(" SELECT MAX(PK_PAT) FROM PATIENT", oConn))
                    {
                        OleDbDataReader dr = cmd.ExecuteReader();

                        while (dr.Read())
                        {
                            sigmaPatientID = Convert.ToInt32(dr[0]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetMaxSigmaPatientID", false);
            }

            return sigmaPatientID;
        }

        /// <summary>
        /// Récupérer l'identifiant SigmaRS d'un patient
        /// </summary>
        /// <param name="firstname"></param>
        /// <param name="lastname"></param>
        /// <param name="birthdate"></param>
        /// <returns></returns>
        public int GetSigmaPatientID(string firstName, string lastName, DateTime birthDate)
        {
            int sigmaPatientID = -1;
            // Builds its own connection string from the current SigmaRoot instead of using
            // connStr, and this one names Paradox 5.x where connStr names 4.x.
            string sigmaRSPath = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + SigmaRoot + "Data\\;Extended Properties=Paradox 5.x;";

            // Both sides are upper-cased, so the name match ignores case but not accents or
            // surrounding spaces. The birth date is passed without its time of day and must equal
            // BIRTHDT.
            string sqlS = "SELECT PK_PAT FROM PATIENT WHERE UCase(NOM) = @Nom AND UCase(Prenom) = @Prenom AND BIRTHDT = @BirthDate ";
            
            try
            {
                using (OleDbConnection oConn = new OleDbConnection(sigmaRSPath))
                {
                    oConn.Open();
                    using (OleDbCommand cmd = new OleDbCommand(sqlS, oConn))
                    {
                        cmd.Parameters.AddWithValue("@Nom", lastName.ToUpper());
                        cmd.Parameters.AddWithValue("@Prenom", firstName.ToUpper());
                        cmd.Parameters.AddWithValue("@BirthDate", birthDate.Date);

                        OleDbDataReader dr = cmd.ExecuteReader();

                        // When several rows match, the last one read wins; no match or an error
                        // leaves -1.
                        while (dr.Read())
                        {
                            sigmaPatientID = Convert.ToInt32(dr["PK_PAT"]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetSigmaPatientID", false);
            }

            return sigmaPatientID;
        }

        #endregion Methods
    }

    /// <summary>
    /// Carries one patient between the two stores. Measurements are kept as text, BirthDate cannot
    /// be null and holds DateTime's default when unset, and CreatedDate is only filled by
    /// GetLastAppointmentFromSigma. PatientID is PK_PAT in most methods but the first Examen column
    /// in GetLastAppointmentFromSigma.
    /// </summary>
    public class SigmaRSPatient
    {
        public int PatientID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Poids { get; set; }
        public string Pointure { get; set; }
        public string Taille { get; set; }
        public string Gender { get; set; }
        public DateTime BirthDate { get; set; }
        public DateTime? CreatedDate { get; set; }
    }
}
