/*
 * Checks the interrogatory calls of the data provider against the shared Database fixture. It
 * covers headers filtered by profile and kept in their saved order, children filtered by the
 * parameters of a practitioner's profile, and answers that are appended or replaced per
 * appointment and header. Each test seeds rows through the provider or directly with Database.Add,
 * reads them back through PodosatDataProvider, and compares ID lists built by Ids.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;

namespace P7DataCenter.Tests
{
    public class InterrogatoryTests : IClassFixture<Database>
    {
        /// <summary>
        /// Projects items to their IDs, so content and order are checked together by one
        /// Assert.Equal against an array.
        /// </summary>
        static List<string> Ids<T>(IEnumerable<T> items, System.Func<T, string> id) => items.Select(id).ToList();

        [Fact]
        public void HeadersAreShownByProfileAndKeepTheSavedOrder()
        {
            // All three headers are inserted for profile "prof", yet the asserts below expect only
            // h1 and h3 to be listed for it.
            foreach (var (id, code) in new[] { ("h1", "pain"), ("h2", "walking-exam"), ("h3", "history") })
                P.InsertInterrogatoryHeader(new InterrogatoryHeader { Inhe_ID = id, Inhe_Code = code, Inhe_AgencyID = "ag", Inhe_CreatedBy = "u" }, "prof");
            // h4 is added directly, so it never appears in a profile-filtered list but does appear
            // in the unfiltered personalisation list.
            Database.Add(new InterrogatoryHeader { Inhe_ID = "h4", Inhe_Code = "hidden", Inhe_Order = 9 }); // no parameter for it

            Assert.Equal(new[] { "h1", "h3" }, Ids(P.GetInterrogatoryHeaders("prof"), h => h.Inhe_ID));
            Assert.Empty(P.GetInterrogatoryHeaders("other"));
            Assert.Equal(new[] { "h1", "h3", "h4" }, Ids(P.GetAllInterrogatoryHeadersForPersonnalisation(), h => h.Inhe_ID));
            Assert.Equal("history", P.GetInterrogatoryHeaderByID("h3").Inhe_Code);
            Assert.Equal("h2", P.GetInterrogatoryHeaderByCode("walking-exam").Inhe_ID);

            // The headers are fetched by ID in the new order. After saving, GetInterrogatoryFields
            // returns all three in that order, and the "prof" list keeps the same relative order
            // with h2 still absent.
            P.UpdateInterrogatoryHeaderOrder(new[] { "h3", "h2", "h1" }.Select(P.GetInterrogatoryHeaderByID).ToList());
            Assert.Equal(new[] { "h3", "h2", "h1" }, Ids(P.GetInterrogatoryFields("ag"), h => h.Inhe_ID));
            Assert.Equal(new[] { "h3", "h1" }, Ids(P.GetInterrogatoryHeaders("prof"), h => h.Inhe_ID));
        }

        [Fact]
        public void ChildrenAreShownByTheProfileOfThePractitionerInTheSavedOrder()
        {
            // The header is flagged deleted, yet its children are still returned by header ID and
            // by code below.
            Database.Add(new InterrogatoryHeader { Inhe_ID = "hc", Inhe_Code = "sport", Inhe_Deleted = true });
            Database.Add(new Practitioner { Prac_ID = "pr", Prac_FirstName = "Lea", Prac_LastName = "Blanc", Prac_ProfilID = "cprof" });
            foreach (var id in new[] { "c1", "c2", "c3" })
            {
                // Inch_Order comes from the digit in the ID, so c1 gets 1 and c3 gets 3. Only c1
                // and c2 get a "True" parameter on profile cprof, named after the child, so the
                // practitioner-filtered query returns those two.
                Database.Add(new InterrogatoryChild { Inch_ID = id, Inch_HeaderID = "hc", Inch_Label = id, Inch_Order = int.Parse(id.Substring(1)) });
                if (id != "c3") Database.Add(new Parameter { Param_ID = "p" + id, Param_Name = id, Param_ProfilID = "cprof", Param_Value = "True" });
            }

            Assert.Equal(new[] { "c1", "c2" }, Ids(P.GetInterrogatoryChildren("hc", "pr"), c => c.Inch_ID));
            // The children by code come back c1, c2, c3; saving them reversed makes c3 first. The
            // filtered query then gives c2, c1, while the query by code gives all three.
            P.UpdateInterrogatoryChildOrder(P.GetInterrogatoryChildrenByCode("sport").AsEnumerable().Reverse().ToList());
            Assert.Equal(new[] { "c2", "c1" }, Ids(P.GetInterrogatoryChildren("hc", "pr"), c => c.Inch_ID));
            Assert.Equal(new[] { "c3", "c2", "c1" }, Ids(P.GetInterrogatoryChildrenByCode("sport"), c => c.Inch_ID));

            P.DeleteInterrogatoryChild("c2");
            Assert.Equal(new[] { "c3", "c1" }, Ids(P.GetInterrogatoryChildrenByCode("sport"), c => c.Inch_ID));
        }

        [Fact]
        public void AnswersAreAppendedOrReplacedPerAppointmentAndHeader()
        {
            // Two answers for the same appointment and header are joined by a newline into one
            // row; a second header makes a second row.
            P.InsertInterrogatory("a1", "u", "hx", "Pain left");
            P.InsertInterrogatory("a1", "u", "hx", "since May");
            P.InsertInterrogatory("a1", "u", "hy", "none");
            var answer = P.GetInterrogatory("a1", "hx");
            Assert.Equal("Pain left\nsince May", answer.Inter_Comment);
            // With replace: true the comment is overwritten, not appended, and Inter_UpdatedBy
            // becomes the new user. The row keeps its Inter_ID, since it is re-read by that ID.
            P.InsertInterrogatory("a1", "v", "hx", "Pain right", replace: true);
            answer = P.GetInterrogatoryByID(answer.Inter_ID);
            Assert.Equal("Pain right", answer.Inter_Comment);
            Assert.Equal("v", answer.Inter_UpdatedBy);
            Assert.Equal(2, P.GetInterrogatoriesOfAppointment("a1").Count);

            // After deletion, lookup by ID gives null and only the answer for the other header
            // remains.
            P.DeleteInterrogatory(answer.Inter_ID);
            Assert.Null(P.GetInterrogatoryByID(answer.Inter_ID));
            Assert.Equal("none", Assert.Single(P.GetInterrogatoriesOfAppointment("a1")).Inter_Comment);
        }
    }
}
