/*
 * Tests appointment types: labels that must stay unique regardless of case, soft deletion through
 * the update call, the list sorted by label, and the caption-backed "none" entry prepended to the
 * display list. Types are inserted through the provider and read back by ID and as lists.
 */
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class AppointmentTypeTests : IClassFixture<Database>
    {
        [Fact]
        public void TypesAreListedSortedWithoutDeletedOnesAndLabelsStayUnique()
        {
            Database.Add(new CustomCaption { Capt_ID = "c1", Capt_Family = "display", Capt_Code = "none", Capt_EN = "(none)" });
            Assert.Equal("ok", PodosatDataProvider.InsertAppointmentType(new AppointmentType { Apty_ID = "t1", Apty_Label = "Suivi", Apty_Duration = 20 }));
            Assert.Equal("ok", PodosatDataProvider.InsertAppointmentType(new AppointmentType { Apty_ID = "t2", Apty_Label = "Bilan", Apty_Duration = 45 }));
            Assert.Equal("ok", PodosatDataProvider.InsertAppointmentType(new AppointmentType { Apty_ID = "t3", Apty_Label = "Urgence", Apty_Duration = 15 }));
            // Labels are compared regardless of case, both on insert and when an update would
            // rename t1 to an existing label; t4 is never stored.
            Assert.Equal("exists", PodosatDataProvider.InsertAppointmentType(new AppointmentType { Apty_ID = "t4", Apty_Label = "BILAN" }));
            Assert.Equal("exists", PodosatDataProvider.UpdateAppointmentType(new AppointmentType { Apty_ID = "t1", Apty_Label = "bilan" }));
            Assert.Equal("ok", PodosatDataProvider.UpdateAppointmentType(new AppointmentType { Apty_ID = "t1", Apty_Label = "Suivi", Apty_Duration = 25, Apty_RoomCode = "r1", Apty_UpdatedBy = "dr1" }));
            // Setting Apty_Deleted through the update hides t3 from both lists.
            Assert.Equal("ok", PodosatDataProvider.UpdateAppointmentType(new AppointmentType { Apty_ID = "t3", Apty_Label = "Urgence", Apty_Deleted = true }));

            var t1 = PodosatDataProvider.GetAppointmentTypeByID("t1");
            Assert.Equal(("Suivi", (short)25, "r1", "dr1"), (t1.Apty_Label, t1.Apty_Duration.Value, t1.Apty_RoomCode, t1.Apty_UpdatedBy));
            Assert.NotNull(t1.Apty_UpdatedDate);
            Assert.Null(PodosatDataProvider.GetAppointmentTypeByID("t4"));
            Assert.Equal(new[] { "t2", "t1" }, PodosatDataProvider.GetAllAppoinmentTypes().Select(t => t.Apty_ID));
            // The display list starts with the "none" caption from the "display" family with an
            // empty tag, then the types by label, with their duration as the tag.
            Assert.Equal(new[] { "none:(none):", "t2:Bilan:45", "t1:Suivi:25" }, PodosatDataProvider.GetAppoinmentTypes("EN").Select(t => $"{t.Value}:{t.Display}:{t.Tag}"));
        }
    }
}
