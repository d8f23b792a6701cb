/*
 * Keeps patients in step in both directions between the local Podosat7 database, reached through
 * Entity Framework, and the Pazienti table of a FreeStep Access file, reached through Jet OLE DB.
 * Initialise runs on a worker thread and loads four things: local patients never sent, local
 * patients sent but still flagged as changed, and the city and practitioner lists. It must finish
 * before SyncroniseAsync, because the import and export steps read those fields. SyncroniseAsync
 * imports FreeStep rows that have no Podosat7ID, then inserts unsent local patients into FreeStep,
 * then rewrites the changed ones. The two sides are linked by the Podosat7ID column on the
 * FreeStep row and by Pati_FreeStepID and Pati_SentToFreeStep on the local row.
 */
using P7DataCenter.ExternalSynchronisers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Validation;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace P7DataCenter.ExternalSynchronisers
{
    public class FreeStepSynchroniser
    {
        /// <summary>
        /// Points the Jet 4.0 OLE DB provider at DBase\Archivio.mdb inside the folder of the
        /// FreeStepPath setting. GetDirectoryName drops the last path segment, so the setting names
        /// a file in that folder, not the folder itself. The setting is read once, when the
        /// instance is built.
        /// </summary>
        String odbcConnection = "Provider=Microsoft.Jet.OLEDB.4.0;" + "Data Source=" + Path.GetDirectoryName(System.Configuration.ConfigurationManager.AppSettings["FreeStepPath"]) + @"\DBase\Archivio.mdb";
        public delegate void Tick();
        /// <summary>
        /// Raised once for each patient handled by InsertIntoFreeStep and UpdateFreeStepPatients,
        /// whether or not its row was written. Both methods run inside Task.Run, so handlers run on
        /// a thread-pool thread and must marshal to the UI themselves.
        /// </summary>
        public event Tick OnTick;
        public delegate void ReadyToGo();
        /// <summary>
        /// Raised once at the end of every SyncroniseAsync call, including after a logged failure.
        /// </summary>
        public event ReadyToGo OnReady;

        Practitioner currentPractitioner;
        /// <summary>
        /// Local patients that are not deleted and have no FreeStep ID, filled by Initialise.
        /// InsertIntoFreeStep exports them, and InsertIntoPodosat checks imported rows against
        /// them.
        /// </summary>
        List<Patient> notSynchronisedPodosatPatients;
        /// <summary>
        /// Local patients that are not deleted, are already linked to a FreeStep row, and still
        /// have a null Pati_SentToFreeStep. UpdateFreeStepPatients rewrites their rows.
        /// </summary>
        List<Patient> updatedPodosatPatients;
        /// <summary>
        /// Full tables loaded by Initialise. Together with practitioners, they serve as in-memory
        /// lookups between names and IDs in both directions.
        /// </summary>
        public List<City> cities;
        public List<Practitioner> practitioners;

        /// <summary>
        /// Upper bound for progress reporting, since OnTick fires once per patient in each list: 3
        /// unsent plus 2 changed gives 5. Reads 0 until Initialise has filled both lists.
        /// </summary>
        public int SynchMaxCount
        {
            get
            {
                if (notSynchronisedPodosatPatients != null && updatedPodosatPatients != null)
                    return notSynchronisedPodosatPatients.Count() + updatedPodosatPatients.Count();
                else
                    return 0;
            }
        }

        public FreeStepSynchroniser(Practitioner _currentPractitioner)
        {
            currentPractitioner = _currentPractitioner;
        }

        /// <summary>
        /// Runs the four queries on a worker thread and keeps the results in fields. The context is
        /// disposed at the end, so later changes to these entities are not saved by themselves; the
        /// export methods write through raw SQL instead. Must finish before SyncroniseAsync or
        /// GetFreeStepPatients is called.
        /// </summary>
        public async Task Initialise()
        {
            await Task.Run(() =>
             {
                 using (Podosat7Entities _context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                 {
                     notSynchronisedPodosatPatients = _context.Patient.Where(ro => ro.Pati_Deleted == null && ro.Pati_FreeStepID == null).ToList();
                     updatedPodosatPatients = _context.Patient.Where(ro => ro.Pati_Deleted == null && ro.Pati_FreeStepID != null && ro.Pati_SentToFreeStep == null).ToList();
                     cities = _context.City.Select(ro => ro).ToList();
                     practitioners = _context.Practitioner.Select(ro => ro).ToList();
                 }
             });
        }

        /// <summary>
        /// The import runs first, on the caller's thread; the two exports then follow on worker
        /// threads, one after the other. An exception from the import is logged and ends the run,
        /// so both exports are skipped. The two export methods catch their own errors and return
        /// false, which is ignored here, so the update still runs after a failed insert. The result
        /// is always true, so failures show only in the log.
        /// </summary>
        public async Task<Boolean> SyncroniseAsync()
        {
            try
            {
                var fsPatientsList = GetFreeStepPatients();
                InsertIntoPodosat(fsPatientsList);
                // Patients imported just above are not in the lists loaded by Initialise. They
                // also already carry a FreeStep ID and the sent flag, so they are not sent back.
                await Task.Run(() => InsertIntoFreeStep(notSynchronisedPodosatPatients, cities, practitioners));
                await Task.Run(() => UpdateFreeStepPatients(updatedPodosatPatients, cities, practitioners)); ;
            }
            catch (Exception ex)
            {
                PodosatLogManager.LogManager.ParseError(ex, "SynchroniseFreeStep", false);
            }
            finally
            {
                // In finally so listeners hear the end even when a step throws.
                if (OnReady != null)
                    OnReady();
            }
            return true;

        }

        /// <summary>
        /// For each changed patient, rewrites the FreeStep row whose Podosat7ID equals the local
        /// Pati_ID, then marks the local row as sent. One connection and one command serve the
        /// whole list, with the parameters rebuilt per patient. There is no transaction: rows
        /// written before an exception stay written, the loop stops, the error is logged and false
        /// is returned.
        /// </summary>
        public Boolean UpdateFreeStepPatients(List<Patient> notSynchronisedPodosatPatients, List<City> cities, List<Practitioner> pracList)
        {
            using (Podosat7Entities _context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            {
                using (OleDbConnection con = new OleDbConnection(odbcConnection))
                {
                    // Jet OLE DB binds parameters by position, not by name. The Add calls below
                    // must therefore stay in the same order as the placeholders in this statement,
                    // ending with the ID for the WHERE clause. Metrica is fixed to 'M' in the text
                    // itself.
                    using (OleDbCommand cmd = new OleDbCommand("UPDATE Pazienti SET [Nominativo] = @NOM, [DataRegistrazione] = @CreatedDate, [Sesso] = @Sex, [Indirizzo] = @Addresse, [Telefono] = @Phone, [Cellulare] = @Mobile, [CAP] = @CP, [Citta] = @City, [Email] = @Email, [Note] = @Note, [Peso] = @Weigth, [Calzatura] = @NumberOfShoe, [DataDiNascita] = @BirthDate, [Altezza] = @Heigth, [Fax] = @Fax, [Professione] = @Prof, [AttivitaFisica] = @Fis, [Operatore] = @Operator, [Visibilita] = @Visibe, [Medico] = @Medico, [Metrica] = 'M', [ShoeTAG] = @ShoeTag, [ShoeNum] = @ShoeNum, [PesoLB] = @WeightLB, [AltezzaINC] = @HeightInch WHERE [Podosat7ID] = @ID", con))
                    {
                        try
                        {
                            foreach (var pt in notSynchronisedPodosatPatients)
                            {


                                // Opens on the first patient and stays open for the rest of the
                                // loop; the using block closes it.
                                if (cmd.Connection.State == ConnectionState.Closed)
                                    cmd.Connection.Open();

                                // Drops the previous patient's values so the positional list
                                // starts again at the first placeholder.
                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(new OleDbParameter("@NOM", pt.Pati_FullName));
                                DateTime dt = pt.Pati_CreatedDate;
                                // The date goes as a date value, not as text that Jet would read
                                // with the machine's regional settings.
                                cmd.Parameters.Add(new OleDbParameter("@CreatedDate", pt.Pati_CreatedDate.Date));

                                cmd.Parameters.Add(new OleDbParameter("@Sex", pt.Pati_Gender));

                                // Null text fields are replaced with an empty string on the
                                // in-memory patient, not in the local database.
                                if (pt.Pati_Address == null)
                                    pt.Pati_Address = "";

                                String Addresse = "";
                                // FreeStep receives at most 50 characters of address, so a
                                // 60-character address sends its first 50.
                                if (pt.Pati_Address.Length > 50)
                                    Addresse = pt.Pati_Address.Substring(0, 50);
                                else
                                    Addresse = pt.Pati_Address;

                                cmd.Parameters.Add(new OleDbParameter("@Addresse", Addresse));


                                if (pt.Pati_PhoneNumber == null)
                                    pt.Pati_PhoneNumber = "";

                                cmd.Parameters.Add(new OleDbParameter("@Phone", pt.Pati_PhoneNumber));


                                if (pt.Pati_MobileNumber == null)
                                    pt.Pati_MobileNumber = "";

                                // Mobile numbers of 15 characters or more are cut to their first
                                // 15, so a 16-character number sends 15 and a 14-character one
                                // passes unchanged.
                                if (pt.Pati_MobileNumber.Length < 15)
                                    cmd.Parameters.Add(new OleDbParameter("@Mobile", pt.Pati_MobileNumber));
                                else
                                    cmd.Parameters.Add(new OleDbParameter("@Mobile", pt.Pati_MobileNumber.Substring(0, 15)));

                                if (pt.Pati_PostCode == null)
                                    pt.Pati_PostCode = "";
                                cmd.Parameters.Add(new OleDbParameter("@CP", pt.Pati_PostCode));

                                // The city name comes from the cached list by ID; a missing or
                                // unknown ID sends an empty name.
                                if (!String.IsNullOrEmpty(pt.Pati_CityID))
                                {
                                    var cc = cities.FirstOrDefault(ro => ro.City_ID == pt.Pati_CityID);
                                    if (cc != null)
                                        cmd.Parameters.Add(new OleDbParameter("@City", cc.City_Name));
                                    else
                                        cmd.Parameters.Add(new OleDbParameter("@City", ""));
                                }
                                else
                                    cmd.Parameters.Add(new OleDbParameter("@City", ""));

                                if (pt.Pati_MailAddress == null)
                                    pt.Pati_MailAddress = "";

                                if (pt.Pati_MailAddress != null)
                                {
                                    // Addresses shorter than 70 characters pass unchanged; longer
                                    // ones are cut to their first 70.
                                    if (pt.Pati_MailAddress.Length < 70)
                                        cmd.Parameters.Add(new OleDbParameter("@Email", pt.Pati_MailAddress));
                                    else
                                        cmd.Parameters.Add(new OleDbParameter("@Email", pt.Pati_MailAddress.Substring(0, 70)));
                                }
                                else
                                    cmd.Parameters.Add(new OleDbParameter("@Email", ""));

                                if (pt.Pati_Memo == null)
                                    pt.Pati_Memo = "";
                                cmd.Parameters.Add(new OleDbParameter("@Note", pt.Pati_Memo));

                                // Weight, foot size and height are sent as whole numbers, and a
                                // missing value is sent as 0.
                                if (pt.Pati_Weight.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@Weigth", Convert.ToInt32(pt.Pati_Weight)));
                                else
                                    cmd.Parameters.AddWithValue("@Weigth", 0);

                                if (pt.Pati_FootSize.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@NumberOfShoe", Convert.ToInt32(pt.Pati_FootSize)));
                                else
                                    cmd.Parameters.AddWithValue("@NumberOfShoe", 0);

                                DateTime dtf = pt.Pati_BirthDate;
                                // Only the date part is sent. A patient imported without a birth
                                // date holds DateTime.MinValue here, which is sent as it is.
                                cmd.Parameters.Add(new OleDbParameter("@BirthDate", pt.Pati_BirthDate.Date));

                                if (pt.Pati_Height.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@Heigth", Convert.ToInt32(pt.Pati_Height)));
                                else
                                    cmd.Parameters.AddWithValue("@Heigth", 0);

                                // Columns with no local counterpart are sent as empty text or 0.
                                cmd.Parameters.AddWithValue("@Fax", "");
                                cmd.Parameters.AddWithValue("@Prof", 0);
                                cmd.Parameters.AddWithValue("@Fis", 0);
                                cmd.Parameters.AddWithValue("@Operator", 0);
                                cmd.Parameters.AddWithValue("@Visible", 0);

                                // The FreeStep doctor column takes the practitioner's full name;
                                // an empty or unknown practitioner ID sends an empty string.
                                String Prac = "";
                                if (!String.IsNullOrEmpty(pt.Pati_PracticionerID))
                                {
                                    var da = pracList.FirstOrDefault(ro => ro.Prac_ID == pt.Pati_PracticionerID);
                                    if (da != null)
                                        Prac = da.Prac_FullName;
                                }
                                cmd.Parameters.Add(new OleDbParameter("@Medico", Prac));


                                // The shoe tag is W only for gender F; M, null and anything else
                                // send M.
                                if (pt.Pati_Gender == "F")
                                    cmd.Parameters.Add(new OleDbParameter("@ShoeTag", "W"));
                                else
                                    cmd.Parameters.Add(new OleDbParameter("@ShoeTag", "M"));

                                if (pt.Pati_FootSize.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@ShoeNum", Convert.ToInt32(pt.Pati_FootSize)));
                                else
                                    cmd.Parameters.AddWithValue("@ShoeNum", 0);

                                // Pounds are computed from the weight rounded to a whole number:
                                // 70 kg gives 70 × 2.20462 = 154.3234.
                                if (pt.Pati_Weight.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@WeightLB", Convert.ToInt32(pt.Pati_Weight) * 2.20462));
                                else
                                    cmd.Parameters.AddWithValue("@WeightLB", 0);

                                // Inches here use the height without rounding: 170 cm gives 170 ×
                                // 0.393701 = 66.93917.
                                if (pt.Pati_Height.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@AltezzaINC", Convert.ToDouble(pt.Pati_Height) * 0.393701));
                                else
                                    cmd.Parameters.AddWithValue("@AltezzaINC", 0);

                                // The local Pati_ID is the key that links the two rows, so it goes
                                // last, for the WHERE clause.
                                cmd.Parameters.Add(new OleDbParameter("@ID", pt.Pati_ID));

                                // ExecuteNonQuery returns the number of rows changed, and
                                // Convert.ToBoolean is true for any non-zero count. The local flag
                                // is therefore set only when a FreeStep row with this Podosat7ID
                                // existed. Otherwise the patient stays unsent and is picked up
                                // again by the next Initialise.
                                if (Convert.ToBoolean(cmd.ExecuteNonQuery()))
                                    _context.Database.ExecuteSqlCommand("UPDATE Patient SET Pati_SentToFreeStep = {0} WHERE Pati_ID = {1}", true, pt.Pati_ID);

                                // Fires even when no row matched, so progress counts patients
                                // handled, not rows written.
                                if (OnTick != null)
                                    OnTick();
                            }

                            return true;
                        }
                        catch (Exception ex)
                        {
                            PodosatLogManager.LogManager.ParseError(ex, "UpdateFreeStepPatients", false);
                            return false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a FreeStep row for each local patient with no FreeStep ID, storing the local
        /// Pati_ID in Podosat7ID. It then reads back the ID FreeStep gave that row and writes it,
        /// with the sent flag, to the local row. There is no transaction: an exception midway
        /// leaves earlier inserts in place, stops the loop and returns false. Entity Framework
        /// validation errors also return false, but without being logged.
        /// </summary>
        public Boolean InsertIntoFreeStep(List<Patient> notSynchronisedPodosatPatients, List<City> cities, List<Practitioner> pracList)
        {
            int counter = 0;
            using (Podosat7Entities _context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            {
                using (OleDbConnection con = new OleDbConnection(odbcConnection))
                {
                    // As in UpdateFreeStepPatients, parameters bind by position, so the Add order
                    // below must follow this column list, with Podosat7ID last.
                    using (OleDbCommand cmd = new OleDbCommand("INSERT INTO Pazienti ([Nominativo], [DataRegistrazione], [Sesso], [Indirizzo], [Telefono], [Cellulare], [CAP], [Citta], [Email], [Note], [Peso], [Calzatura], [DataDiNascita], [Altezza], [Fax], [Professione], [AttivitaFisica], [Operatore], [Visibilita], [Medico], [Metrica], [ShoeTAG], [ShoeNum], [PesoLB], [AltezzaINC],[Podosat7ID]) VALUES (@NOM, @CreatedDate, @Sex, @Addresse, @Phone, @Mobile, @CP, @City, @Email, @Note, @Wgth, @NumberOfShoe, @BirthDate, @Heigth, @Fax, @Prof, @Fis, @Operator, @Visibe, @Medico, 'M', @ShoeTag, @ShoeNum, @WeightLB, @HeightInch,@Podosat7ID) ", con))
                    {
                        try
                        {
                            foreach (var pt in notSynchronisedPodosatPatients)
                            {
                                counter++;

                                if (cmd.Connection.State == ConnectionState.Closed)
                                    cmd.Connection.Open();

                                cmd.Parameters.Clear();
                                cmd.Parameters.Add(new OleDbParameter("@NOM", pt.Pati_FullName));
                                DateTime dt = pt.Pati_CreatedDate;
                                cmd.Parameters.Add(new OleDbParameter("@CreatedDate", pt.Pati_CreatedDate.Date));

                                // A missing sex becomes an empty string on the entity, so the
                                // later check against F sees "" and the shoe tag falls to M.
                                if (pt.Pati_Gender == null)
                                    pt.Pati_Gender = "";
                                cmd.Parameters.Add(new OleDbParameter("@Sex", (pt.Pati_Gender)));

                                String Addresse = "";
                                if (pt.Pati_Address == null)
                                    pt.Pati_Address = "";
                                if (pt.Pati_Address.Length > 50)
                                    Addresse = pt.Pati_Address.Substring(0, 50);
                                else
                                    Addresse = pt.Pati_Address;

                                cmd.Parameters.Add(new OleDbParameter("@Addresse", Addresse));



                                if (pt.Pati_PhoneNumber == null)
                                    pt.Pati_PhoneNumber = "";

                                cmd.Parameters.Add(new OleDbParameter("@Phone", pt.Pati_PhoneNumber));

                                if (pt.Pati_MobileNumber == null)
                                    pt.Pati_MobileNumber = "";


                                if (pt.Pati_MobileNumber.Length < 15)
                                    cmd.Parameters.Add(new OleDbParameter("@Mobile", pt.Pati_MobileNumber));
                                else
                                    cmd.Parameters.Add(new OleDbParameter("@Mobile", pt.Pati_MobileNumber.Substring(0, 15)));

                                if (pt.Pati_PostCode == null)
                                    pt.Pati_PostCode = "";

                                cmd.Parameters.Add(new OleDbParameter("@CP", pt.Pati_PostCode));

                                if (!String.IsNullOrEmpty(pt.Pati_CityID))
                                {
                                    var cc = cities.FirstOrDefault(ro => ro.City_ID == pt.Pati_CityID);
                                    if (cc != null)
                                        cmd.Parameters.Add(new OleDbParameter("@City", cc.City_Name));
                                    else
                                        cmd.Parameters.Add(new OleDbParameter("@City", ""));
                                }
                                else
                                    cmd.Parameters.Add(new OleDbParameter("@City", ""));

                                if (pt.Pati_MailAddress == null)
                                    pt.Pati_MailAddress = "";

                                if (pt.Pati_MailAddress != null)
                                {
                                    if (pt.Pati_MailAddress.Length < 70)
                                        cmd.Parameters.Add(new OleDbParameter("@Email", pt.Pati_MailAddress));
                                    else
                                        cmd.Parameters.Add(new OleDbParameter("@Email", pt.Pati_MailAddress.Substring(0, 70)));
                                }
                                else
                                    cmd.Parameters.Add(new OleDbParameter("@Email", ""));

                                // A null memo is sent as empty text without changing the entity,
                                // unlike the other text fields here.
                                cmd.Parameters.Add(new OleDbParameter("@Note", pt.Pati_Memo != null ? pt.Pati_Memo : ""));

                                // Weight goes into Peso as a double, without rounding to a whole
                                // number.
                                if (pt.Pati_Weight.HasValue)
                                    cmd.Parameters.AddWithValue("@Wght", Convert.ToDouble(pt.Pati_Weight));
                                else
                                    cmd.Parameters.AddWithValue("@Wgth", 0);

                                if (pt.Pati_FootSize.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@NumberOfShoe", Convert.ToInt32(pt.Pati_FootSize)));
                                else
                                    cmd.Parameters.AddWithValue("@NumberOfShoe", 0);

                                DateTime dtf = pt.Pati_BirthDate;
                                cmd.Parameters.Add(new OleDbParameter("@BirthDate", pt.Pati_BirthDate.Date));

                                if (pt.Pati_Height.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@Heigth", Convert.ToInt32(pt.Pati_Height)));
                                else
                                    cmd.Parameters.AddWithValue("@Heigth", 0);

                                cmd.Parameters.AddWithValue("@Fax", "");
                                cmd.Parameters.AddWithValue("@Prof", 0);
                                cmd.Parameters.AddWithValue("@Fis", 0);
                                cmd.Parameters.AddWithValue("@Operator", 0);
                                cmd.Parameters.AddWithValue("@Visible", 0);

                                String Prac = "";
                                if (!String.IsNullOrEmpty(pt.Pati_PracticionerID))
                                {
                                    var da = pracList.FirstOrDefault(ro => ro.Prac_ID == pt.Pati_PracticionerID);
                                    if (da != null)
                                        Prac = da.Prac_FullName;
                                }
                                cmd.Parameters.Add(new OleDbParameter("@Medico", Prac));

                                if (pt.Pati_Gender == null)
                                    pt.Pati_Gender = "";

                                if (pt.Pati_Gender == "F")
                                    cmd.Parameters.Add(new OleDbParameter("@ShoeTag", "W"));
                                else
                                    cmd.Parameters.Add(new OleDbParameter("@ShoeTag", "M"));

                                if (pt.Pati_FootSize.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@ShoeNum", Convert.ToInt32(pt.Pati_FootSize)));
                                else
                                    cmd.Parameters.AddWithValue("@ShoeNum", "0");

                                // Pounds are derived from the weight rounded to a whole number,
                                // while Peso above gets the unrounded value.
                                if (pt.Pati_Weight.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@WeightLB", Convert.ToInt32(pt.Pati_Weight) * 2.20462));
                                else
                                    cmd.Parameters.AddWithValue("@WeightLB", 0);

                                // Inches use the height rounded to a whole number first: 170 cm
                                // gives 170 × 0.393701 = 66.93917.
                                if (pt.Pati_Height.HasValue)
                                    cmd.Parameters.Add(new OleDbParameter("@AltezzaINC", Convert.ToInt32(pt.Pati_Height) * 0.393701));
                                else
                                    cmd.Parameters.AddWithValue("@AltezzaINC", 0);

                                // The local ID goes into Podosat7ID, which the read-back below and
                                // later updates use to find this row.
                                cmd.Parameters.Add(new OleDbParameter("@Podosat7ID", pt.Pati_ID));

                                // The read-back runs only when a row was inserted. It matches on
                                // Podosat7ID, so it depends on the Pati_ID appearing in one
                                // FreeStep row only; ExecuteScalar returns the ID of the first
                                // match.
                                if (Convert.ToBoolean(cmd.ExecuteNonQuery()))
                                {

                                    // Reuses the connection that is already open for the insert.
                                    using (OleDbCommand sql = new OleDbCommand(@"SELECT ID FROM Pazienti WHERE Podosat7ID = @P7ID", con))
                                    {
                                        if (sql.Connection.State == ConnectionState.Closed)
                                            sql.Connection.Open();

                                        sql.Parameters.Add(new OleDbParameter("@P7ID", pt.Pati_ID));

                                        pt.Pati_FreeStepID = Convert.ToInt32(sql.ExecuteScalar());
                                        // Pati_Synchronised changes only the in-memory object. The
                                        // database gets the FreeStep ID and the sent flag through
                                        // the raw SQL below, where Entity Framework passes the
                                        // values as parameters.
                                        pt.Pati_Synchronised = true;

                                        _context.Database.ExecuteSqlCommand("UPDATE Patient SET Pati_FreeStepID = {0}, Pati_SentToFreeStep = {1} WHERE Pati_ID = {2}", pt.Pati_FreeStepID, true, pt.Pati_ID);
                                    }
                                }


                                // Fires once per patient, inserted or not.
                                if (OnTick != null)
                                    OnTick();
                            }

                            return true;
                        }
                        catch (DbEntityValidationException)
                        {
                            return false;
                        }
                        catch (Exception ex)
                        {
                            PodosatLogManager.LogManager.ParseError(ex, "InsertIntoFreeStep", false);
                            return false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the FreeStep patients to the local database inside one transaction, then stamps
        /// each FreeStep row with its new local ID. There is no catch here, so an exception reaches
        /// SyncroniseAsync, which logs it and skips both exports.
        /// </summary>
        private void InsertIntoPodosat(List<Patient> fsPatients)
        {
            using (Podosat7Entities _context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            using (var transaction = _context.Database.BeginTransaction())
            {
                var counter = 0;
                foreach (var item in fsPatients)
                {
                    // An item is added unless a patient in notSynchronisedPodosatPatients already
                    // carries the same FreeStep ID.
                    if (!notSynchronisedPodosatPatients.Any(ro => ro.Pati_FreeStepID == item.Pati_FreeStepID))
                    {
                        _context.Patient.Add(item);
                        counter++;
                    }

                    // Saves in batches so the context does not grow without limit. The counter
                    // starts at zero, so the first item also saves when it is skipped. A skipped
                    // item leaves the counter unchanged, so a save can repeat on a multiple of
                    // 250. The batches share one transaction: if a save fails, none is kept.
                    if (counter % 250 == 0)
                        _context.SaveChanges();
                }
                // Picks up the items added after the last batch save; Commit then makes every
                // batch permanent together.
                _context.SaveChanges();
                transaction.Commit();

                // The FreeStep row is stamped with the new local ID only after the transaction
                // has been committed. The next GetFreeStepPatients call then no longer
                // selects it. This runs for every imported record, including ones skipped above.
                foreach (Patient pt in fsPatients)
                    SetFreeStepPatientSynchronised(pt.Pati_FreeStepID, pt.Pati_ID);
            }
        }

        /// <summary>
        /// Writes the local ID into Podosat7ID of the FreeStep row with the given ID, opening a new
        /// connection per call. A missing row changes nothing and raises no error, but a failure to
        /// connect or run throws to the caller.
        /// </summary>
        private void SetFreeStepPatientSynchronised(int? pati_FreeStepID, string pati_ID)
        {
            using (OleDbConnection con = new OleDbConnection(odbcConnection))
            {
                using (OleDbCommand cmd = new OleDbCommand("UPDATE Pazienti SET Podosat7ID = @PID WHERE ID = @ID ", con))
                {
                    con.Open();
                    cmd.Parameters.AddWithValue("@PID", pati_ID);
                    cmd.Parameters.AddWithValue("@ID", pati_FreeStepID);

                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Reads every FreeStep row whose Podosat7ID is null or empty and turns each into a new
        /// local Patient. Each gets a fresh GUID as its ID, keeps the FreeStep ID in
        /// Pati_FreeStepID, and takes creator, agency and head-quarter from the current
        /// practitioner. City and doctor names are resolved through the cached lists, so Initialise
        /// must have run. Nothing is written here; InsertIntoPodosat saves the list.
        /// </summary>
        public List<Patient> GetFreeStepPatients()
        {
            List<Patient> fsPatients = new List<Patient>();

            using (OleDbConnection con = new OleDbConnection(odbcConnection))
            {
                // IS NULL covers rows never linked, and LEN covers rows whose Podosat7ID holds an
                // empty string.
                using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM Pazienti WHERE Podosat7ID IS NULL OR LEN(Podosat7ID) = 0 ", con))
                {
                    con.Open();
                    OleDbDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        Patient pt = new Patient();
                        pt.Pati_ID = Guid.NewGuid().ToString();
                        pt.Pati_BirthPlace = "FreeSTEP";
                        // The name is split at every single space and uppercased. "Mario Rossi"
                        // gives first MARIO, last ROSSI, and "Anna Maria De Luca" gives first ANNA
                        // MARIA, last DE LUCA; a sixth word and beyond is dropped. A one-word name
                        // becomes the first name with an empty last name, so the full name ends
                        // with a space. Two spaces in a row yield an empty word that counts as
                        // one.
                        String temp = dr["Nominativo"].ToString();
                        if (temp.Contains(" "))
                        {
                            if (temp.Split(' ').Length > 2)
                            {
                                pt.Pati_FirstName = temp.Split(' ')[0].ToUpper() + " " + temp.Split(' ')[1].ToUpper();
                                pt.Pati_LastName = temp.Split(' ')[2].ToUpper();

                                if (temp.Split(' ').Length > 3)
                                    pt.Pati_LastName = pt.Pati_LastName + " " + temp.Split(' ')[3].ToUpper();

                                if (temp.Split(' ').Length > 4)
                                    pt.Pati_LastName = pt.Pati_LastName + " " + temp.Split(' ')[4].ToUpper();
                            }
                            else
                            {
                                pt.Pati_FirstName = temp.Split(' ')[0].ToUpper();
                                pt.Pati_LastName = temp.Split(' ')[1].ToUpper();
                            }
                        }
                        else
                        {
                            pt.Pati_FirstName = temp.ToUpper();
                            pt.Pati_LastName = "";
                        }

                        pt.Pati_FullName = pt.Pati_FirstName + " " + pt.Pati_LastName;
                        pt.Pati_CreatedDate = Convert.ToDateTime(dr["DataRegistrazione"]);
                        pt.Pati_CreatedBy = currentPractitioner.Prac_ID;

                        // Only the exact text "Female" becomes F; everything else, including an
                        // empty value, becomes M.
                        if (dr["Sesso"].ToString() == "Female")
                            pt.Pati_Gender = "F";
                        else
                            pt.Pati_Gender = "M";

                        pt.Pati_Address = dr["Indirizzo"].ToString();
                        pt.Pati_PostCode = dr["CAP"].ToString();
                        // Uppercased because GetCityFromName compares against uppercased city
                        // names; no match leaves the city ID null.
                        var cityName = dr["Citta"].ToString().ToUpper();
                        pt.Pati_CityID = GetCityFromName(cityName);

                        pt.Pati_PhoneNumber = dr["Telefono"].ToString();
                        pt.Pati_MobileNumber = dr["Cellulare"].ToString();
                        pt.Pati_MailAddress = dr["Email"].ToString();
                        pt.Pati_Memo = dr["Note"].ToString();

                        int pws, pww;
                        decimal dc;

                        pws = 0; pww = 0; dc = 0M;
                        // Height and weight must parse as whole numbers, so text such as 72.5 or
                        // an empty field leaves 0, and 0 is treated as missing so the property
                        // stays null. Foot size parses as a decimal with the current culture, and
                        // 0 is treated the same way.
                        Int32.TryParse(Convert.ToString(dr["Altezza"]), out pws);
                        Int32.TryParse(Convert.ToString(dr["Peso"]), out pww);
                        decimal.TryParse(Convert.ToString(dr["Calzatura"]), out dc);

                        if (pws != 0)
                            pt.Pati_Height = pws;
                        if (pww != 0)
                            pt.Pati_Weight = pww;
                        if (dc != decimal.Zero)
                            pt.Pati_FootSize = dc;

                        // A missing birth date becomes DateTime.MinValue, since the property holds
                        // a plain DateTime.
                        if (dr["DataDiNascita"] != DBNull.Value)
                            pt.Pati_BirthDate = Convert.ToDateTime(dr["DataDiNascita"]);
                        else
                            pt.Pati_BirthDate = DateTime.MinValue;

                        pt.Pati_FreeStepID = Convert.ToInt32(dr["ID"]);

                        // A DBNull doctor becomes an empty string, which GetPractitionerByName
                        // resolves to its default practitioner.
                        var practName = dr["Medico"].ToString();
                        if (practName != null)
                        {
                            pt.Pati_PracticionerID = GetPractitionerByName(practName);
                        }

                        pt.Pati_AgencyID = currentPractitioner.Prac_AgencyID;
                        pt.Pati_HeadQuarterID = currentPractitioner.Prac_HeadQuarterID;

                        // Marking the new patient as sent keeps it out of the changed list that
                        // Initialise builds next time, so it is not written straight back to
                        // FreeStep.
                        pt.Pati_SentToFreeStep = true;

                        fsPatients.Add(pt);
                    }
                }
            }

            return fsPatients;
        }

        /// <summary>
        /// Maps the FreeStep rows whose Podosat7ID equals the given ID in the same way as
        /// GetFreeStepPatients, but leaves city and practitioner unresolved. Each result gets a
        /// fresh GUID rather than the ID passed in. It reads none of the cached lists, so it does
        /// not depend on Initialise. An unknown ID returns an empty list.
        /// </summary>
        public List<Patient> GetFreeStepPatient(String podosatID)
        {
            List<Patient> fsPatients = new List<Patient>();

            using (OleDbConnection con = new OleDbConnection(odbcConnection))
            {
                using (OleDbCommand cmd = new OleDbCommand("SELECT * FROM Pazienti WHERE Podosat7ID = @PodosatID", con))
                {
                    cmd.Parameters.AddWithValue("@PodosatID", podosatID);
                    con.Open();
                    OleDbDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        Patient pt = new Patient();
                        pt.Pati_ID = System.Guid.NewGuid().ToString();
                        pt.Pati_BirthPlace = "FreeSTEP";
                        String temp = dr["Nominativo"].ToString();
                        if (temp.Contains(" "))
                        {
                            if (temp.Split(' ').Length > 2)
                            {
                                pt.Pati_FirstName = temp.Split(' ')[0].ToUpper() + " " + temp.Split(' ')[1].ToUpper();
                                pt.Pati_LastName = temp.Split(' ')[2].ToUpper();

                                if (temp.Split(' ').Length > 3)
                                    pt.Pati_LastName = pt.Pati_LastName + " " + temp.Split(' ')[3].ToUpper();

                                if (temp.Split(' ').Length > 4)
                                    pt.Pati_LastName = pt.Pati_LastName + " " + temp.Split(' ')[4].ToUpper();
                            }
                            else
                            {
                                pt.Pati_FirstName = temp.Split(' ')[0].ToUpper();
                                pt.Pati_LastName = temp.Split(' ')[1].ToUpper();
                            }
                        }
                        else
                        {
                            pt.Pati_FirstName = temp.ToUpper();
                            pt.Pati_LastName = "";
                        }


                        pt.Pati_FullName = pt.Pati_FirstName + " " + pt.Pati_LastName;
                        pt.Pati_CreatedDate = Convert.ToDateTime(dr["DataRegistrazione"]);
                        pt.Pati_CreatedBy = currentPractitioner.Prac_ID;

                        if (dr["Sesso"].ToString() == "Female")
                            pt.Pati_Gender = "F";
                        else
                            pt.Pati_Gender = "M";


                        pt.Pati_Address = dr["Indirizzo"].ToString();
                        pt.Pati_PostCode = dr["CAP"].ToString();
                        var cityName = dr["Citta"].ToString().ToUpper();

                        pt.Pati_PhoneNumber = dr["Telefono"].ToString();
                        pt.Pati_MobileNumber = dr["Cellulare"].ToString();
                        pt.Pati_MailAddress = dr["Email"].ToString();
                        pt.Pati_Memo = dr["Note"].ToString();


                        int pws, pww;
                        decimal dc;

                        pws = 0; pww = 0; dc = 0M;
                        Int32.TryParse(Convert.ToString(dr["Altezza"]), out pws);
                        Int32.TryParse(Convert.ToString(dr["Peso"]), out pww);
                        decimal.TryParse(Convert.ToString(dr["Calzatura"]), out dc);

                        if (pws != 0)
                            pt.Pati_Height = pws;
                        if (pww != 0)
                            pt.Pati_Weight = pww;
                        if (dc != decimal.Zero)
                            pt.Pati_FootSize = dc;


                        if (dr["DataDiNascita"] != DBNull.Value)
                            pt.Pati_BirthDate = Convert.ToDateTime(dr["DataDiNascita"]);
                        else
                            pt.Pati_BirthDate = DateTime.MinValue;



                        pt.Pati_FreeStepID = Convert.ToInt32(dr["ID"]);

                        var practName = dr["Medico"].ToString();

                        pt.Pati_AgencyID = currentPractitioner.Prac_AgencyID;
                        pt.Pati_HeadQuarterID = currentPractitioner.Prac_HeadQuarterID;

                        pt.Pati_SentToFreeStep = true;

                        fsPatients.Add(pt);
                    }
                }
            }
            return fsPatients;
        }

        /// <summary>
        /// Splits the doctor name at spaces and looks for a practitioner whose first and last names
        /// match in either order, ignoring case. Because &amp;&amp; binds tighter than ||, each
        /// order is tested as a pair, so "Rossi Mario" matches a practitioner stored as Mario
        /// Rossi. Only the first two words are used, and a name without a space is compared as both
        /// first and last name.
        /// </summary>
        private String GetPractitionerByName(String practitioner)
        {
            String practitionerID = null;

            String fistName = practitioner.ToUpper();
            String lastName = practitioner.ToUpper();

            if (practitioner.Contains(" "))
            {
                fistName = practitioner.Split(' ')[0].ToUpper();
                lastName = practitioner.Split(' ')[1].ToUpper();
            }

            // The fallback is the earliest-created practitioner that is not deleted. The name
            // search below covers deleted practitioners as well.
            var dprac = practitioners.Where(ro => ro.Prac_Deleted == null).OrderBy(ro => ro.Prac_CreatedDate).FirstOrDefault();

            var p = practitioners.Where(ro => ro.Prac_FirstName.ToUpper() == fistName && ro.Prac_LastName.ToUpper() == lastName || ro.Prac_FirstName.ToUpper() == lastName && ro.Prac_LastName.ToUpper() == fistName).FirstOrDefault();
            if (p != null)
                practitionerID = p.Prac_ID;
            else
                practitionerID = dprac.Prac_ID;

            return practitionerID;
        }

        /// <summary>
        /// Finds a city in the list loaded by Initialise by comparing its uppercased name with the
        /// given name, which callers pass already uppercased. The first match wins, and no match
        /// returns null.
        /// </summary>
        private String GetCityFromName(String cityName)
        {
            using (Podosat7Entities _context = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
            {
                var temp = cities.Where(ro => ro.City_Name.ToUpper() == cityName).FirstOrDefault();
                if (temp == null)
                    return null;
                else
                    return temp.City_ID;
            }
        }

        /// <summary>
        /// Counts FreeStep rows that carry the given local ID and answers with text. It returns
        /// "yes" for one or more, "no" for none, and "error" after logging any exception, so
        /// callers compare strings rather than catch.
        /// </summary>
        public String IsInFreeStep(String patientID)
        {
            try
            {
                using (OleDbConnection con = new OleDbConnection(odbcConnection))
                {
                    using (OleDbCommand cmd = new OleDbCommand("SELECT COUNT(*) FROM Pazienti WHERE Podosat7ID = @id", con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@id", patientID);

                        if (Convert.ToInt16(cmd.ExecuteScalar()) > 0)
                            return "yes";
                        else
                            return "no";
                    }
                }
            }
            catch (Exception ex)
            {
                PodosatLogManager.LogManager.ParseError(ex, "IsInFreeStep", false);
                return "error";
            }
        }

        /// <summary>
        /// Sets Podosat7ID on the FreeStep row with the given ID. It answers "yes" when a row
        /// changed, "no" when no row has that ID, and "error" after logging an exception; unlike
        /// SetFreeStepPatientSynchronised, it never throws.
        /// </summary>
        public String UpateFreeStepPatientPodosat7ID(int? freeStepID, String patientIDP7)
        {
            try
            {
                using (OleDbConnection con = new OleDbConnection(odbcConnection))
                {
                    using (OleDbCommand cmd = new OleDbCommand("UPDATE Pazienti SET Podosat7ID = @id WHERE ID = @fsid", con))
                    {
                        con.Open();
                        cmd.Parameters.AddWithValue("@id", patientIDP7);
                        cmd.Parameters.AddWithValue("@fsid", freeStepID);

                        if (Convert.ToInt16(cmd.ExecuteNonQuery()) > 0)
                            return "yes";
                        else
                            return "no";
                    }
                }
            }
            catch (Exception ex)
            {
                PodosatLogManager.LogManager.ParseError(ex, "UpateFreeStepPatientPodosat7ID", false);
                return "error";
            }
        }
    }
}
