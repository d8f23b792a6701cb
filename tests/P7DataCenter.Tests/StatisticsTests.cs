/*
 * Checks the chart builders of PodosatDataProvider against one data set, seeded by the first fact
 * to run and reused by the others. Seed creates patients with genders, postcodes and ages,
 * pathologies, prescribers, two practitioners and five appointments with billed acts, plus the
 * captions that give the charts their English labels. Each fact compares the Text and Value pairs
 * of one or more charts, and sometimes their labels, with counts worked out from that seed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using P7DataCenter.Models;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;

namespace P7DataCenter.Tests
{
    public class StatisticsTests : IClassFixture<Database>
    {
        /// <summary>
        /// Static so that it outlives the instance xUnit creates for each fact; the Database
        /// fixture is shared by the class, so seeding twice would add the same IDs again.
        /// </summary>
        static bool seeded;
        /// <summary>
        /// An empty list, passed where no filter on practitioners, types or payment modes is
        /// wanted.
        /// </summary>
        static readonly List<string> None = new List<string>();

        // Five patients with a gender and a postcode, eight more in other regions with neither (born
        // next year); appointments of two practitioners in 2026 with their billed acts.
        static void Seed()
        {
            if (seeded) return;
            seeded = true;
            // Birth years are counted back from the current year, and r1 to r8 get next year, so
            // they are not born yet.
            int year = DateTime.Now.Year;
            // s4's gender "F " has a trailing space and still counts as a woman, giving 3 women;
            // s5's X is counted under Other, and r1 to r8 have no gender, so the shares are out of
            // 5.
            foreach (var (id, gender, post, age) in new[] { ("s1", "F", "75011", 5), ("s2", "F", "75002", 10), ("s3", "M", "13001", 11), ("s4", "F ", "69001", 35), ("s5", "X", "", 95) })
                Database.Add(new Patient { Pati_ID = id, Pati_FirstName = "P", Pati_LastName = id, Pati_Gender = gender, Pati_PostCode = post, Pati_BirthDate = new DateTime(year - age, 6, 1), Pati_CreatedDate = DateTime.Now });
            // Postcodes 01100 to 08100 add eight one-patient regions, 01 to 08, next to 75, 13 and
            // 69.
            for (int i = 1; i <= 8; i++)
                Database.Add(new Patient { Pati_ID = "r" + i, Pati_PostCode = "0" + i + "100", Pati_BirthDate = new DateTime(year + 1, 1, 1), Pati_CreatedDate = DateTime.Now });
            // The Statistics family labels the genders and the Others bucket, and Acde_PaymentMode
            // names the payment modes. Only Capt_EN is set, so the charts are read with "en".
            foreach (var (family, code, en) in new[] { ("Statistics", "Femme", "Women"), ("Statistics", "Homme", "Men"), ("Statistics", "none", "Other"), ("Statistics", "others", "Others"), ("Acde_PaymentMode", "CB", "Card"), ("Acde_PaymentMode", "CHQ", "Cheque") })
                Database.Add(new CustomCaption { Capt_ID = family + code, Capt_Family = family, Capt_Code = code, Capt_EN = en });
            Database.Add(new Pathology { Path_ID = "pt1", Path_Name = "Diabetes" });
            Database.Add(new Pathology { Path_ID = "pt2", Path_Name = "Hallux" });
            Database.Add(new Pathology { Path_ID = "pt3", Path_Name = "Unused" });
            foreach (var (pati, path) in new[] { ("s1", "pt1"), ("s2", "pt1"), ("s1", "pt2") })
                Database.Add(new Patient_Pathology { Papa_ID = pati + path, Papa_PatientID = pati, Papa_PathologyID = path });
            Database.Add(new Prescriber { Pres_ID = "d1", Pres_FirstName = "Jean", Pres_LastName = "Dupont" });
            Database.Add(new Prescriber { Pres_ID = "d2", Pres_FirstName = "Marc", Pres_LastName = "Petit" });
            // s5's link has the type treatedby and is not counted among senders.
            foreach (var (pati, pres, type) in new[] { ("s1", "d1", "sentby"), ("s2", "d1", "sentby"), ("s3", "d1", "sentby"), ("s4", "d2", "sentby"), ("s5", "d2", "treatedby") })
                Database.Add(new Patient_Prescriber { Papr_ID = pati + pres, Papr_PatientID = pati, Papr_PrescriberID = pres, Papr_Type = type });
            Database.Add(new Practitioner { Prac_ID = "pA", Prac_FirstName = "Ana", Prac_LastName = "Bell" });
            Database.Add(new Practitioner { Prac_ID = "pB", Prac_FirstName = "Bruno", Prac_LastName = "Cole" });
            Database.Add(new AppointmentType { Apty_ID = "t1", Apty_Label = "Bilan" });
            Database.Add(new AppointmentType { Apty_ID = "t2", Apty_Label = "Suivi" });
            // ap5 is deleted and ap4 has no type; every appointment is at 9:00 on the 10th of its
            // month.
            foreach (var (id, pati, prac, type, month) in new[] { ("ap1", "s1", "pA", "t1", 1), ("ap2", "s2", "pA", "t2", 2), ("ap3", "s3", "pB", "t1", 3), ("ap4", "s4", "pB", null, 4), ("ap5", "s1", "pA", "t1", 5) })
                Database.Add(new Appointment { Appo_ID = id, Appo_PatientID = pati, Appo_PracticionnerID = prac, Appo_TypeID = type, Appo_StartDate = new DateTime(2026, month, 10, 9, 0, 0), Appo_Deleted = id == "ap5" ? true : (bool?)null });
            Database.Add(new Acte { Acte_ID = "act", Acte_Description = "Soin" });
            // c4 is itself deleted, and c5 belongs to the deleted ap5; neither is counted, which
            // leaves c1 to c3.
            foreach (var (id, appo, mode, ttc) in new[] { ("c1", "ap1", "CB", 30m), ("c2", "ap2", "CHQ", 45m), ("c3", "ap3", "CB", 50m), ("c4", "ap3", "CB", 60m), ("c5", "ap5", "CB", 70m) })
                Database.Add(new ActeDetail { Acde_ID = id, Acde_AppointmentID = appo, Acde_ActeID = "act", Acde_PaymentMode = mode, Acde_TTC = ttc, Acde_Deleted = id == "c4" ? true : (bool?)null });
        }

        static IEnumerable<(string, int)> Pairs(List<ChartObject> chart) => chart.Select(c => (c.Text, c.Value));

        [Fact]
        public void AgeBandsCountPatientsBornInThePast()
        {
            Seed();
            var chart = P.ReturnAgeStat();
            // Ten bands: ages 5 and 10 go to the first, 11 to the second, 35 to the fourth and 95
            // to the last, while r1 to r8 are in none.
            Assert.Equal(new[] { 2, 1, 0, 1, 0, 0, 0, 0, 0, 1 }, chart.Select(c => c.Value));
            Assert.Equal("0-10 > 2", chart[0].LabelText);
        }

        [Fact]
        public void GendersAreCountedAsAmountAndPercent()
        {
            Seed();
            var amount = P.ReturnGendersAsAmount("en");
            Assert.Equal(new[] { ("Men", 1), ("Other", 1), ("Women", 3) }, Pairs(amount).OrderBy(p => p.Item1));
            Assert.Contains(amount, c => c.LabelText == "Women - 3");
            var percent = P.ReturnGendersAsPercent("en").OrderBy(c => c.Text).ToList();
            // DoubleValue is the share of the five gendered patients, 1/5 = 20 and 3/5 = 60; Text
            // here carries the count as well.
            Assert.Equal(new[] { ("Men - 1", 20.0), ("Other - 1", 20.0), ("Women - 3", 60.0) }, percent.Select(c => (c.Text, c.DoubleValue)));
        }

        [Fact]
        public void RegionsBeyondTheNinthAreMergedIntoOthers()
        {
            Seed();
            var chart = P.ReturnByRegion("en");
            // There are eleven regions (75, 13, 69 and 01 to 08). The nine kept plus one Others
            // entry make ten, with the largest, 75 holding two patients, first.
            Assert.Equal(10, chart.Count);
            Assert.Equal(("75", 2), Pairs(chart).First());
            // Others merges the two regions past the ninth, one patient each. s5's empty postcode
            // counts nowhere, so the total is 4 + 8 = 12.
            Assert.Equal(("Others", 2), Pairs(chart).Last());
            Assert.Equal(12, chart.Sum(c => c.Value));
        }

        [Fact]
        public void MotifsPathologiesAndSendersAreCounted()
        {
            Seed();
            // With ap5 deleted, Bilan counts ap1 and ap3, and ap4's missing type shows as the raw
            // text none, not as a caption. In the next line, pt3 is absent because no patient has
            // it.
            Assert.Equal(new[] { ("Bilan", 2), ("none", 1), ("Suivi", 1) }, Pairs(P.ReturnByMotif("en")));
            Assert.Equal(new[] { ("Diabetes", 2), ("Hallux", 1) }, Pairs(P.ReturnByPathlogy("en")).OrderBy(p => p.Item1));
            // d1 sent s1, s2 and s3, and d2 sent s4.
            Assert.Equal(new[] { ("Jean Dupont", 3), ("Marc Petit", 1) }, Pairs(P.ReturnBySender("en")));
        }

        [Fact]
        public void ConsultationsAndReceiptsFollowDatesPractitionersAndFilters()
        {
            Seed();
            CultureInfo.CurrentCulture = new CultureInfo("fr-FR"); // day-first: the dates must not reach SQL as text
            DateTime? from = new DateTime(2026, 2, 1), to = new DateTime(2026, 3, 10, 18, 0, 0); // cut to the start of March 10
            // Without dates, pA has ap1 and ap2 and pB has ap3 and ap4. With the range, to is cut
            // to midnight so ap3 at 9:00 falls out and only ap2 remains; with pB and t1, the
            // untyped ap4 drops out.
            Assert.Equal(new[] { ("Ana Bell", 2), ("Bruno Cole", 2) }, Pairs(P.ReturnConsultations("en", null, null, None, None)));
            Assert.Equal(new[] { ("Ana Bell", 1) }, Pairs(P.ReturnConsultations("en", from, to, None, None)));
            Assert.Equal(new[] { ("Bruno Cole", 1) }, Pairs(P.ReturnConsultations("en", from, null, new List<string> { "pB" }, new List<string> { "t1" })));

            // Values count billed acts, not amounts: c1 and c2 for pA, c3 for pB. Up to the
            // cut-off with CB only c1 remains, since c3 is at 9:00 on the end day.
            Assert.Equal(new[] { ("Ana Bell", 2), ("Bruno Cole", 1) }, Pairs(P.ReturnRecetteStat("en", null, null, None, None)));
            Assert.Equal(new[] { ("Ana Bell", 1) }, Pairs(P.ReturnRecetteStat("en", null, to, None, new List<string> { "CB" })));
            Assert.Equal(new[] { ("Bruno Cole", 1) }, Pairs(P.ReturnRecetteStat("en", from, null, new List<string> { "pB" }, None)));

            // Upper-case EN still picks the English captions, turning CB and CHQ into Card and
            // Cheque.
            var rows = P.ReturnRecetteList("EN", null, null, new List<string> { "pA" }, None).OrderBy(r => r.ID).ToList();
            Assert.Equal(new[] { ("c1", "Card", 30m), ("c2", "Cheque", 45m) }, rows.Select(r => (r.ID, r.PaymentMode, r.Amount.Value)));
            Assert.All(rows, r => Assert.Equal(("Ana Bell", "Soin"), (r.Prac_FullName, r.ActeLabel)));
            Assert.Equal(("P s1", new DateTime(2026, 1, 10, 9, 0, 0)), (rows[0].Pati_FullName, rows[0].AppointmentDate.Value));
            // From the start date with CB, only c3 qualifies, because c5 is dropped along with its
            // deleted appointment.
            Assert.Equal(new[] { 50m }, P.ReturnRecetteList("EN", from, null, None, new List<string> { "CB" }).Select(r => r.Amount.Value));
        }
    }
}
