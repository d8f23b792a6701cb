/*
 * Checks practitioner and prescriber storage in PodosatDataProvider. A second save with an
 * existing id acts as an update that changes names and mail but not the agency. Reads come back as
 * admin lists, as dropdown lists with a leading "none" entry, and as per-patient lookups through
 * Patient_Prescriber links. The constructor seeds the captions that the dropdowns and medical team
 * labels rely on.
 */
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class PractitionerTests : IClassFixture<Database>
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this runs each time. The Any check writes
        /// the captions only when the table is still empty.
        /// </summary>
        public PractitionerTests()
        {
            using (var ctx = Database.Context())
            {
                if (ctx.CustomCaption.Any()) return;
                ctx.CustomCaption.Add(new CustomCaption { Capt_ID = "n", Capt_Family = "display", Capt_Code = "none", Capt_FR = "Aucun", Capt_EN = "None" });
                ctx.CustomCaption.Add(new CustomCaption { Capt_ID = "t", Capt_Family = "PatiPres_Title", Capt_Code = "gp", Capt_FR = "Médecin traitant" });
                ctx.CustomCaption.Add(new CustomCaption { Capt_ID = "s", Capt_Family = "speciality", Capt_Code = "podo", Capt_FR = "Podologue" });
                ctx.SaveChanges();
            }
        }

        /// <summary>
        /// Builds an unsaved prescriber in agency "ag" unless another is given. Its profession is
        /// "podo", which the seeded speciality caption turns into the profession label.
        /// </summary>
        static Prescriber Pres(string id, string first, string last, string agency = "ag", bool? deleted = null) =>
            new Prescriber { Pres_ID = id, Pres_FirstName = first, Pres_LastName = last, Pres_AgencyID = agency, Pres_Profession = "podo", Pres_Deleted = deleted };

        [Fact]
        public void PractitionersAreSavedUpdatedAndListed()
        {
            PodosatDataProvider.SavePractitioner(new Practitioner { Prac_ID = "d1", Prac_FirstName = "Eva", Prac_LastName = "Blanc", Prac_AgencyID = "ag", Prac_Status = "active", Prac_Type = "practitioner" });
            PodosatDataProvider.SavePractitioner(new Practitioner { Prac_ID = "d2", Prac_FirstName = "Abel", Prac_LastName = "Noir", Prac_AgencyID = "ag", Prac_Status = "inactive", Prac_Type = "admin" });
            PodosatDataProvider.SavePractitioner(new Practitioner { Prac_ID = "d3", Prac_FirstName = "Al", Prac_LastName = "Gris", Prac_AgencyID = "ag", Prac_Status = "active", Prac_Type = "practitioner", Prac_Deleted = true });
            // Re-saving d1 updates its name and mail. The next assertion expects it to keep its
            // original agency and type, even though this copy sets another agency and no type.
            PodosatDataProvider.SavePractitioner(new Practitioner { Prac_ID = "d1", Prac_FirstName = "Eve", Prac_LastName = "Blanc", Prac_AgencyID = "other", Prac_Status = "actif", Prac_MailAddress = "eve@example.org" });

            var d1 = PodosatDataProvider.GetPractitionerByID("d1");
            Assert.Equal(("Eve Blanc", "eve@example.org", "ag", "practitioner"), (d1.Prac_FullName, d1.Prac_MailAddress, d1.Prac_AgencyID, d1.Prac_Type));
            // The dropdown starts with the "none" entry, whose text comes from the display caption
            // in the requested language. d2 and the deleted d3 are left out.
            Assert.Equal(new[] { "none:None", "d1:Eve Blanc" }, PodosatDataProvider.GetPractitioners("ag", "en").Select(ro => ro.Value + ":" + ro.Display));
            // The admin list includes the inactive admin d2 but not the deleted d3. Putting d2
            // before d1 follows the first names, not the last names.
            Assert.Equal(new[] { "d2", "d1" }, PodosatDataProvider.GetPractitionersForAdmin("ag").Select(ro => ro.Prac_ID));
            // No order is expected from the raw list, so the ids are sorted before comparing; the
            // deleted d3 is absent.
            Assert.Equal(new[] { "d1", "d2" }, PodosatDataProvider.GetPractitionersRaw().Select(ro => ro.Prac_ID).OrderBy(ro => ro));
        }

        [Fact]
        public void PrescribersAreSavedListedAndFoundForPatient()
        {
            PodosatDataProvider.SavePrescriber(Pres("r1", "Jean", "Mart"));
            PodosatDataProvider.SavePrescriber(Pres("r2", "Alice", "Roy"));
            PodosatDataProvider.SavePrescriber(Pres("r3", "Aaron", "Zed", deleted: true));
            var moved = Pres("r1", "Jean", "Martin", "other");
            moved.Pres_MailAddress = "jm@example.org";
            // As with practitioners, this second save updates the name and mail of r1 while its
            // agency stays "ag".
            PodosatDataProvider.SavePrescriber(moved);
            Database.Add(new Patient_Prescriber { Papr_ID = "l1", Papr_PatientID = "m1", Papr_PrescriberID = "r1", Papr_Type = "gp" });
            Database.Add(new Patient_Prescriber { Papr_ID = "l2", Papr_PatientID = "m1", Papr_PrescriberID = "r2", Papr_Type = "kine" });

            var r1 = PodosatDataProvider.GetPrescriberByIDAdmin("r1");
            Assert.Equal(("Jean Martin", "jm@example.org", "ag"), (r1.Pres_FullName, r1.Pres_MailAddress, r1.Pres_AgencyID));
            // r3 is deleted and left out, and r2 sorts before r1 by first name.
            Assert.Equal(new[] { "r2", "r1" }, PodosatDataProvider.GetPrescribersForAdmin("ag").Select(ro => ro.Pres_ID));
            // In French the "none" entry takes its text from Capt_FR.
            Assert.Equal(new[] { "none:Aucun", "r2:Alice Roy", "r1:Jean Martin" }, PodosatDataProvider.GetPrescribers("ag", "fr").Select(ro => ro.Value + ":" + ro.Display));
            Assert.Equal(new[] { "r1", "r2" }, PodosatDataProvider.GetPrescriberLinksOfPatient("m1").OrderBy(ro => ro));
            // The second argument picks the link by its Papr_Type, and an unknown type gives null.
            Assert.Equal("Alice Roy", PodosatDataProvider.GetPrescriberOfPatient("m1", "kine").Pres_FullName);
            Assert.Equal("Jean Martin", PodosatDataProvider.GetPrescriberOfSelectedPatient("m1", "gp").Pres_FullName);
            Assert.Null(PodosatDataProvider.GetPrescriberOfPatient("m1", "surgeon"));
        }

        [Fact]
        public void DefaultDoctorMovesFromOnePrescriberToAnother()
        {
            // These prescribers are written straight to the database in agency "ag2" for patient
            // m2, so they stay out of the "ag" lists of the other test.
            Database.Add(Pres("t1", "Paul", "Vert", "ag2"));
            Database.Add(Pres("t2", "Lea", "Bleu", "ag2"));
            Database.Add(new Patient_Prescriber { Papr_ID = "k1", Papr_PatientID = "m2", Papr_PrescriberID = "t1", Papr_Type = "gp", Papr_MainDoctor = true });
            Database.Add(new Patient_Prescriber { Papr_ID = "k2", Papr_PatientID = "m2", Papr_PrescriberID = "t2", Papr_Type = "gp" });

            var team = PodosatDataProvider.GetMedicalTeamOfPatient("m2", "fr");
            // Type comes from the PatiPres_Title caption for "gp" and profession from the
            // speciality caption. t2 is listed before t1 although t1 is the main doctor.
            Assert.Equal(new[] { "t2:Lea Bleu:Médecin traitant:Podologue:False", "t1:Paul Vert:Médecin traitant:Podologue:True" },
                team.Select(ro => $"{ro.PrescriptorID}:{ro.FullName}:{ro.Type}:{ro.Profession}:{ro.MainDoctor}"));

            // Making t2 the main doctor also clears the flag on t1, which leaves one main doctor;
            // the order stays t2, t1.
            PodosatDataProvider.UpdateDefaultDoctorOfMedicalTeam("t2", "m2", true);
            Assert.Equal(new[] { true, false }, PodosatDataProvider.GetMedicalTeamOfPatient("m2", "fr").Select(ro => ro.MainDoctor));
            // Passing false clears t2's flag without moving it to another member, so no one is
            // main.
            PodosatDataProvider.UpdateDefaultDoctorOfMedicalTeam("t2", "m2", false);
            Assert.DoesNotContain(PodosatDataProvider.GetMedicalTeamOfPatient("m2", "fr"), ro => ro.MainDoctor);
        }
    }
}
