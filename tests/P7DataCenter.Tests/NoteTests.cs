/*
 * Checks that notes are inserted or updated by Note_ID, listed per practitioner with the newest
 * date first, and deleted by ID.
 */
using System;
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class NoteTests : IClassFixture<Database>
    {
        [Fact]
        public void NotesOfAPractitionerAreSavedNewestFirstAndDeleted()
        {
            var day = new DateTime(2025, 3, 1);
            PodosatDataProvider.InsertOrUpdateNote(new Notes { Note_ID = "n1", Note_Note = "call lab", Note_PractitionerID = "dr1", Note_Date = day });
            PodosatDataProvider.InsertOrUpdateNote(new Notes { Note_ID = "n2", Note_Note = "order soles", Note_PractitionerID = "dr1", Note_Date = day.AddDays(1) });
            PodosatDataProvider.InsertOrUpdateNote(new Notes { Note_ID = "n3", Note_Note = "other", Note_PractitionerID = "dr2", Note_Date = day });
            // Reusing n1 updates that note. n1 stays listed for dr1 even though this call sets no
            // practitioner, and its later date now puts it ahead of n2.
            PodosatDataProvider.InsertOrUpdateNote(new Notes { Note_ID = "n1", Note_Note = "lab called", Note_Date = day.AddDays(2) });
            // n3 belongs to dr2, so it is left out.
            Assert.Equal(new[] { "n1:lab called", "n2:order soles" }, PodosatDataProvider.GetNotesOfPractitioner("dr1").Select(n => n.Note_ID + ":" + n.Note_Note));

            PodosatDataProvider.DeleteNote("n2");
            Assert.Equal("n1", Assert.Single(PodosatDataProvider.GetNotesOfPractitioner("dr1")).Note_ID);
        }
    }
}
