/*
 * Tests captions: per-language reads of CustomCaption rows, family and text lookups, orderings,
 * and the editing calls through the alias P. CaptionTests seeds a small country and message set
 * once; CaptionEditTests adds its own families. Deleted rows are expected to stay out of lists and
 * lookups, and a missing translation yields null or "?" depending on the call.
 */
using System.Collections.Generic;
using System.Linq;
using P7DataCenter.CustomClasses;
using P7DataCenter.Helpers;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;

namespace P7DataCenter.Tests
{
    public class CaptionTests : IClassFixture<Database>
    {
        /// <summary>
        /// The Find on "fr" keeps the seed from being added again when xUnit runs the constructor
        /// before each test.
        /// </summary>
        public CaptionTests()
        {
            using (var context = Database.Context())
                if (context.CustomCaption.Find("fr") != null) return;
            Database.Add(new CustomCaption { Capt_ID = "fr", Capt_Family = "country", Capt_Code = "FR", Capt_Order = 1, Capt_FR = "France", Capt_EN = "France", Capt_DE = "Frankreich" });
            Database.Add(new CustomCaption { Capt_ID = "be", Capt_Family = "country", Capt_Code = "BE", Capt_Order = 2, Capt_FR = "Belgique", Capt_EN = "Belgium" });
            // Deleted with order 0, so it would come first if deleted rows were not excluded.
            Database.Add(new CustomCaption { Capt_ID = "xx", Capt_Family = "country", Capt_Code = "XX", Capt_Order = 0, Capt_FR = "Atlantide", Capt_Deleted = true });
            Database.Add(new CustomCaption { Capt_ID = "hi", Capt_Family = "messages", Capt_Code = "hello", Capt_Order = 3, Capt_FR = "Bonjour", Capt_EN = "Hello" });
        }

        internal static IEnumerable<string> Codes(IEnumerable<CustomCaption> captions) => captions.Select(c => c.Capt_Code);

        [Fact]
        public void CaptionsAreReadInTheAskedLanguage()
        {
            // Rows come in Capt_Order: France (1), Belgium (2), Hello (3).
            Assert.Equal(new[] { "France", "Belgium", "Hello" }, P.GetCurrentContent("EN").Select(c => c.Display));
            // Belgium has no DE text, and the display is null rather than another language's text.
            Assert.Equal(new[] { "Frankreich", null }, P.GetCaptionsByFamily("DE", "country").Select(c => c.Display));
            Assert.Equal(new[] { "Frankreich", null }, P.GetCountries("DE").Select(c => c.Display));
            Assert.Equal(new[] { "FR", "BE" }, Codes(P.GetCaptionsByFamily("country")));
            // Sorted by the FR text: Belgique before France.
            Assert.Equal(new[] { "BE", "FR" }, Codes(P.GetCaptionsByFamilyAlphabetique("country", "FR")));
            // The search text is matched regardless of case, so "BELG" finds Belgique/Belgium.
            Assert.Equal(new[] { "BE" }, Codes(P.GetCaptionsByText("BELG")));
            Assert.Equal("Frankreich", P.GetCaption("country", "FR").Capt_DE);
            Assert.Null(P.GetCaption("country", "XX"));
            Assert.Equal("Belgium", P.GetCaptionByFamilyAndCode("en", "country", "BE"));
            // The two lookups take code and family in opposite order.
            Assert.Equal("Belgium", P.GetCaptionByCodeAndFamily("EN", "BE", "country"));
            // Although EN is asked, the displays are the FR texts; the IDs below still include the
            // deleted "xx".
            Assert.Equal(new[] { "Belgique", "Bonjour", "France" }, P.GetAllCaptions("EN").Select(c => c.Display).OrderBy(d => d));
            Assert.Equal(new[] { "be", "fr", "hi", "xx" }, P.GetAllCaptionIDs().OrderBy(i => i));
        }

        [Fact]
        public void CaptionMissingInTheAskedLanguageShowsAQuestionMark()
        {
            // With no DE text, GetCaptionByFamilyAndCode gives "?" while GetCaptionByCodeAndFamily
            // gives null.
            Assert.Equal("?", P.GetCaptionByFamilyAndCode("DE", "country", "BE"));
            Assert.Null(P.GetCaptionByCodeAndFamily("DE", "BE", "country"));
        }

        [Fact]
        public void LanguagesOfferedAreThoseWithSomeCaption()
        {
            // Only languages with some caption text are offered, sorted by code; ContentHelper
            // shows the first one as "Deutsch".
            Assert.Equal(new[] { "DE", "EN", "FR" }, P.GetAvailableLanguages().Select(l => l.Value));
            Assert.Equal("Deutsch", ContentHelper.GetDisponibleLanguages()[0].Display);
        }
    }

    public class CaptionEditTests : IClassFixture<Database>
    {
        [Fact]
        public void CaptionsAreInsertedUpdatedOrderedAndDeleted()
        {
            // Capt_Order is assigned on insert, so the second caption of the family gets 2.
            Assert.True(P.InsertCaption(new CustomCaption { Capt_ID = "a", Capt_Family = "side", Capt_Code = "L", Capt_FR = "Gauche" }));
            Assert.True(P.InsertCaption(new CustomCaption { Capt_ID = "b", Capt_Family = "side", Capt_Code = "R", Capt_FR = "Droite" }));
            Assert.Equal((short?)2, P.GetCaption("side", "R").Capt_Order);
            // The update finds the row by family and code, with no ID given.
            Assert.True(P.UpdateCaption(new CustomCaption { Capt_Family = "side", Capt_Code = "R", Capt_FR = "Droit", Capt_EN = "Right" }));
            Assert.Equal(("Droit", "Right"), (P.GetCaption("side", "R").Capt_FR, P.GetCaption("side", "R").Capt_EN));

            // Order follows list position, so R now comes before L.
            P.UpdateCaptionOrder(new List<CaptionVM> { new CaptionVM { Family = "side", Code = "R" }, new CaptionVM { Family = "side", Code = "L" } });
            Assert.Equal(new[] { "R", "L" }, CaptionTests.Codes(P.GetCaptionsByFamily("side")));
            // SetCaptionsOrder takes the captions themselves; passing the list reversed puts L
            // first again.
            P.SetCaptionsOrder(P.GetCaptionsByFamily("side").AsEnumerable().Reverse().ToList());
            Assert.Equal(new[] { "L", "R" }, CaptionTests.Codes(P.GetCaptionsByFamily("side")));

            Assert.True(P.DeleteCaption("side", "L"));
            Assert.Equal(new[] { "R" }, CaptionTests.Codes(P.GetCaptionsByFamily("side")));
            // Deleting an unknown code reports false.
            Assert.False(P.DeleteCaption("side", "none"));
        }

        [Fact]
        public void CaptionsAreSortedAsTheLanguageSortsThem()
        {
            Database.Add(new CustomCaption { Capt_ID = "ch", Capt_Family = "alpine", Capt_Code = "CH", Capt_DE = "Schweiz" });
            Database.Add(new CustomCaption { Capt_ID = "at", Capt_Family = "alpine", Capt_Code = "AT", Capt_DE = "Österreich" });
            Database.Add(new CustomCaption { Capt_ID = "de", Capt_Family = "alpine", Capt_Code = "DE", Capt_DE = "deutschland" });
            // The German sort puts lowercase "deutschland" first and Ö next to O, giving
            // deutschland, Österreich, Schweiz; an ordinal sort would put "deutschland" after
            // Schweiz and Österreich last.
            Assert.Equal(new[] { "DE", "AT", "CH" }, CaptionTests.Codes(P.GetCaptionsByFamilyAlphabetique("alpine", "DE")));
        }
    }
}
