/*
 * Covers patient events and the exam list built from a patient's appointments. Events for one
 * patient are listed without the deleted one, read back, and have their document path cleared. A
 * Documents row is saved and then looked up in a fresh context. Exams of six kinds on one
 * appointment come back as a flat list, while exams on a deleted appointment or another patient's
 * appointment are left out.
 */
using System;
using System.Linq;
using Xunit;
using ExamType = P7DataCenter.TelderexDataProvider.ExamType;

namespace P7DataCenter.Tests
{
    public class EventTests : IClassFixture<Database>
    {
        [Fact]
        public void EventsAreListedReadAndLoseTheirDocument()
        {
            Database.Add(new PatientEvents { Event_ID = "e1", Event_PatientID = "p1", Event_Date = new DateTime(2020, 1, 1), Event_Info = "fracture", Event_DocumentPath = "x.pdf" });
            Database.Add(new PatientEvents { Event_ID = "e2", Event_PatientID = "p1", Event_Date = new DateTime(2022, 1, 1) });
            // Because e3 is deleted, it must not appear in the list.
            Database.Add(new PatientEvents { Event_ID = "e3", Event_PatientID = "p1", Event_Date = new DateTime(2023, 1, 1), Event_Deleted = true });

            // Events come newest first, so e2 from 2022 precedes e1 from 2020.
            Assert.Equal(new[] { "e2", "e1" }, PodosatDataProvider.GetEventsOfPatient("p1").Select(ro => ro.Event_ID));
            Assert.Equal(("fracture", "x.pdf"), (PodosatDataProvider.GetEventByID("e1").Event_Info, PodosatDataProvider.GetEventByID("e1").Event_DocumentPath));
            // Only the document path is cleared; the event itself can still be read afterwards.
            PodosatDataProvider.DeleteDocumentOfEvent("e1");
            Assert.Null(PodosatDataProvider.GetEventByID("e1").Event_DocumentPath);

            PodosatDataProvider.AddDocumentToEvent(new Documents { Docu_ID = "doc1" });
            // A new context reads from the database itself, which shows the row was saved and not
            // just tracked.
            using (var ctx = Database.Context())
                Assert.NotNull(ctx.Documents.Find("doc1"));
        }

        [Fact]
        public void AllExamsOfPatientComeFromItsActiveAppointments()
        {
            DateTime day = new DateTime(2024, 3, 5);
            Database.Add(new Appointment { Appo_ID = "a1", Appo_PatientID = "x1" });
            // a2 is deleted and a3 belongs to x2, so exams s2 and w3 are excluded.
            Database.Add(new Appointment { Appo_ID = "a2", Appo_PatientID = "x1", Appo_Deleted = true });
            Database.Add(new Appointment { Appo_ID = "a3", Appo_PatientID = "x2" });
            Database.Add(new EX_Marche { Exma_ID = "w1", Exma_AppointmentID = "a1", Ex_Title = "gait", CreatedDate = day });
            // One body exam gives two entries with ID b1: Front with Ex_Title and Back with
            // Ex_BackTitle.
            Database.Add(new EX_Body { Exbo_ID = "b1", Exbo_AppointmentID = "a1", Ex_Title = "front", Ex_BackTitle = "back", Exbo_CreatedDate = day });
            Database.Add(new EX_Shoe { Exsh_ID = "s1", Exsh_AppointmentID = "a1", Ex_Title = "shoe", Exsh_CreatedDate = day });
            Database.Add(new EX_PlumbLine { Expl_ID = "l1", Expl_AppointmentID = "a1", Ex_Title = "plumb", Expl_CreatedDate = day });
            Database.Add(new EXPodoscopic { Expo_ID = "o1", Expo_AppointmentID = "a1", Ex_Title = "podo", Expo_CreatedDate = day });
            Database.Add(new EX_Pedicurie { Exsp_ID = "c1", Exsp_AppointmentID = "a1", Ex_Title = "pedi", Exsp_CreatedDate = day });
            Database.Add(new EX_Shoe { Exsh_ID = "s2", Exsh_AppointmentID = "a2", Exsh_CreatedDate = day });
            Database.Add(new EX_Marche { Exma_ID = "w3", Exma_AppointmentID = "a3", CreatedDate = day });

            var docs = TelderexDataProvider.GetAllExamOfPatients("x1");
            Assert.Equal(new[] { "Walking:w1:gait", "Shoes:s1:shoe", "Front:b1:front", "Back:b1:back", "PlumbLine:l1:plumb", "Podoscopic:o1:podo", "Pedicury:c1:pedi" },
                docs.Select(ro => $"{ro.Type}:{ro.ID}:{ro.Title}"));
            // Each entry takes the appointment ID and the exam's creation date.
            Assert.All(docs, ro => Assert.Equal(("a1", day), (ro.AppointmentID, ro.Date)));
        }
    }
}
