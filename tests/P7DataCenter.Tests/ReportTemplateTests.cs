/*
 * Checks report-building data in PodosatDataProvider. Entities, tabs, groups, fields, images and
 * sub-images are each labelled by a CustomCaption of their own family. They are read back as
 * nested trees whose Display, Tag and ID values are built from those captions in French or
 * English. Template rows are stored through InsertReportRows, which replaces a template's rows and
 * content as one unit, and are read back with their order. Exam, acquisition, act and project rows
 * on an appointment decide which codes the Filled lists report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace P7DataCenter.Tests
{
    public class ReportTemplateTests : IClassFixture<Database>
    {
        /// <summary>
        /// The English text is the French text with "en:" in front, so the EN assertions show which
        /// language a display came from.
        /// </summary>
        static void Caption(string family, string code, string fr) => Database.Add(new CustomCaption { Capt_ID = family + code, Capt_Family = family, Capt_Code = code, Capt_FR = fr, Capt_EN = "en:" + fr });

        /// <summary>
        /// Adds an entity with the caption "E:" plus its code, which becomes the entity's display
        /// text in the trees.
        /// </summary>
        static void Entity(string id, string code, string image = null)
        {
            Database.Add(new ZalsatiaReportEntities { Ent_ID = id, Ent_Code = code, Ent_ImageName = image });
            Caption("Report-Entities", code, "E:" + code);
        }

        [Fact]
        public void FieldTreesNestEntitiesTabsGroupsFieldsAndImages()
        {
            // These general captions label the "all", "all-filled" and "interrogatory" items that
            // the tree adds around the real tabs.
            foreach (var code in new[] { "all", "all-filled", "interrogatory" }) Caption("Exam-Field-General", code, code.ToUpper());
            Entity("e1", "walk-exam", "walk.png"); Entity("e2", "walk-exam-compare"); Entity("e3", "exams-protocoled"); Entity("e4", "scan-External"); Entity("e5", "patient");
            Database.Add(new ZalsatiaReportEntityTabs { Tab_ID = "t1", Tab_Code = "Ex_Gait", Tab_EntityID = "e1" }); Caption("Report-entity-tabs", "Ex_Gait", "Gait");
            Database.Add(new ZalsatiaReportEntityTabs { Tab_ID = "t2", Tab_Code = "Exma_CreatedDate", Tab_EntityID = "e1" }); Caption("Report-entity-tabs", "Exma_CreatedDate", "Date");
            Database.Add(new ZalsatiaReportEntityTabs { Tab_ID = "t3", Tab_Code = "tinetti", Tab_EntityID = "e3" }); Caption("Report-entity-tabs", "tinetti", "Tinetti");
            Database.Add(new ZalsatiaReportEntityTabGroups { Group_ID = "g1", Group_Code = "speed", Group_TabID = "t1" }); Caption("Report-entity-tab-groups", "speed", "Speed");
            Database.Add(new ZalsatiaReportEntityTabGroupFields { Fl_ID = "f1", Fl_Code = "Exma_Speed", Fl_GroupID = "g1" }); Caption("Report-entity-tab-group-fields", "Exma_Speed", "km/h");
            Database.Add(new ZalsatiaReportEntityImages { Img_ID = "i1", Img_Code = "gait-img", Img_ImageName = "gait.png", Img_EntityID = "e1" }); Caption("report-entity-images", "gait-img", "Gait image");
            Database.Add(new ZalsatiaReportEntityImages { Img_ID = "i2", Img_Code = "scan-img", Img_EntityID = "e4" }); Caption("report-entity-images", "scan-img", "Scan image");
            Database.Add(new ZalsatiaReportEntitySubImages { SubI_ID = "s1", SubI_Code = "heel", SubI_ImageName = "heel.png", SubI_ImageID = "i2" }); Caption("report-entity-sub-images", "heel", "Heel");

            // The first argument filters entity codes by substring: "-exam" matches walk-exam and
            // walk-exam-compare but not exams-protocoled.
            var tree = PodosatDataProvider.GetReportFieldTree("-exam", "FR");
            Assert.Equal(new[] { "walk-exam", "walk-exam-compare" }, tree.Select(e => e.Code));
            var e1 = tree[0];
            // An entity holds the two "all" items with its code in their ids, then its tabs, then
            // the interrogatory item last.
            Assert.Equal(new[] { "all-entity=walk-exam", "all-filled-entity=walk-exam", "t1", "t2", "all-interrogatory-ent=walk-exam" }, e1.Items.Select(i => i.ID));
            Assert.Equal(("E:walk-exam", "ALL", "walk-exam_interrogatory"), (e1.Display, e1.Items[0].Display, e1.Items[4].Tag));
            // t2 has no groups, so its item list is empty rather than null.
            Assert.Empty(e1.Items[3].Items);
            var tab = e1.Items[2];
            // Tabs and groups both begin with "all" and "all-filled" items before their children.
            Assert.Equal(new[] { "all", "all-filled", "speed" }, tab.Items.Select(i => i.Code));
            var group = tab.Items[2];
            Assert.Equal(new[] { "all", "all-filled", "Exma_Speed" }, group.Items.Select(i => i.Code));
            // Fields sit at level 4. The tag is two spaces followed by the entity, tab, group and
            // field captions joined by spaces.
            Assert.Equal(("km/h", 4, "  E:walk-exam Gait Speed km/h"), (group.Items[2].Display, group.Items[2].Level, group.Items[2].Tag));
            Assert.Equal("patient", Assert.Single(PodosatDataProvider.GetReportFieldTree("patient", "FR")).Code);
            // The same path in English uses each caption's Capt_EN text, in both display and tag.
            var field = PodosatDataProvider.GetReportFieldTree("-exam", "EN")[0].Items[2].Items[2].Items[2];
            Assert.Equal(("en:km/h", "  en:E:walk-exam en:Gait en:Speed en:km/h"), (field.Display, field.Tag));

            // Only the tab of exams-protocoled is returned, labelled by its caption.
            Assert.Equal("Tinetti", Assert.Single(PodosatDataProvider.GetReportFieldTreeForProtocoledExam("FR")).Display);

            var schemas = PodosatDataProvider.GetReportFieldTreeForExamSchemas("FR", false);
            // The schema tree lists the same exam entities with their image names, using an empty
            // string where there is none.
            Assert.Equal(new[] { ("walk-exam", "walk.png"), ("walk-exam-compare", "") }, schemas.Select(e => (e.Code, e.ImagePath)));
            var image = Assert.Single(schemas[0].Items);
            // An image item carries its caption as display, the entity caption as tag, and its own
            // image name.
            Assert.Equal(("Gait image", "E:walk-exam", "gait.png"), (image.Display, image.Tag, image.ImagePath));
            // With the flag set to true, entities come back without image items.
            Assert.Null(PodosatDataProvider.GetReportFieldTreeForExamSchemas("FR", true)[0].Items);

            var satellite = Assert.Single(PodosatDataProvider.GetReportFieldTreeForSatelliters("FR"));
            var img = Assert.Single(satellite.Items);
            // Image items carry the image row's id and the name of its table.
            Assert.Equal(("i2", "Scan image", "ZalsatiaReportEntityImages"), (img.ID, img.Display, img.TableName));
            var sub = Assert.Single(img.Items);
            // A sub-image's two tags hold its parent image's caption and the entity's caption.
            Assert.Equal(("Heel", "Scan image", "E:scan-External", "heel.png", "ZalsatiaReportEntitySubImages"), (sub.Display, sub.Tag, sub.Tag2, sub.ImagePath, sub.TableName));
            sub = PodosatDataProvider.GetReportFieldTreeForSatelliters("EN")[0].Items[0].Items[0];
            Assert.Equal(("en:Heel", "en:Scan image", "en:E:scan-External"), (sub.Display, sub.Tag, sub.Tag2));
        }

        /// <summary>
        /// Builds a row whose column count equals the number of content ids given. The content gets
        /// only its id here; Cont_RowID is filled in on insert.
        /// </summary>
        static ZalsatiaTemplateRows Row(string id, string template, params string[] contents)
        {
            var row = new ZalsatiaTemplateRows { Row_ID = id, Row_TemplateID = template, Row_ColumnCount = contents.Length };
            foreach (var c in contents) row.ZalsatiaRowContent.Add(new ZalsatiaRowContent { Cont_ID = c });
            return row;
        }

        [Fact]
        public void SecondInsertOfReportRowsReplacesTheRowsAndTheirContent()
        {
            Database.Add(new ZalsatiaReportTemplates { Temp_ID = "tp", Temp_ModulCode = "walking", Temp_HasHeader = true });
            Database.Add(new ZalsatiaReportTemplates { Temp_ID = "other", Temp_ModulCode = "shoe" });
            // Rows get Row_Order from their position in the list, 0 and 1.
            Assert.Equal("success", PodosatDataProvider.InsertReportRows(new List<ZalsatiaTemplateRows> { Row("r1", "tp", "c1", "c2"), Row("r2", "tp") }, "tp"));
            var rows = PodosatDataProvider.GetTemplateRows("tp");
            Assert.Equal(new[] { ("r1", 0, 2), ("r2", 1, 0) }, rows.Select(r => (r.Row_ID, r.Row_Order, r.ZalsatiaRowContent.Count)));
            // The content row's Cont_RowID is set to the owning row's id.
            Assert.Equal("r1", rows[0].ZalsatiaRowContent.First().Cont_RowID);

            // The second call replaces the template's rows. r2 and r1's old content are gone, and
            // r1 returns second with no content.
            Assert.Equal("success", PodosatDataProvider.InsertReportRows(new List<ZalsatiaTemplateRows> { Row("r3", "tp", "c3"), Row("r1", "tp") }, "tp"));
            Assert.Equal(new[] { ("r3", 0, 1), ("r1", 1, 0) }, PodosatDataProvider.GetTemplateRows("tp").Select(r => (r.Row_ID, r.Row_Order, r.ZalsatiaRowContent.Count)));
            // Only c3 is left in the content table, so replaced rows take their content with them.
            using (var db = Database.Context()) Assert.Equal(new[] { "c3" }, db.ZalsatiaRowContent.Select(c => c.Cont_ID));

            // A failing save (as on a constraint error) keeps the rows already there.
            Sql.Run("podosat7.db", "CREATE TRIGGER fail AFTER INSERT ON ZalsatiaTemplateRows WHEN NEW.Row_ID = 'bad' BEGIN SELECT RAISE(ABORT, 'refused'); END");
            // The trigger refuses the row "bad" and InsertReportRows reports "error". The earlier
            // rows survive, so the removal of old rows doesn't take effect without the insert.
            Assert.Equal("error", PodosatDataProvider.InsertReportRows(new List<ZalsatiaTemplateRows> { Row("bad", "tp") }, "tp"));
            Assert.Equal(new[] { "r3", "r1" }, PodosatDataProvider.GetTemplateRows("tp").Select(r => r.Row_ID));

            // Only the walking template comes back, since no template has the patient module code
            // and the shoe code isn't asked for.
            var template = Assert.Single(PodosatDataProvider.GetSelectedDefaultTemplates(new List<string> { "walking", "patient" }));
            Assert.Equal(("tp", true), (template.Temp_ID, template.Temp_HasHeader));
            // The template's rows come with it in their stored order, each row with its content.
            Assert.Equal(new[] { "r3", "r1" }, template.ZalsatiaTemplateRows.Select(r => r.Row_ID));
            Assert.Equal("c3", Assert.Single(template.ZalsatiaTemplateRows.First().ZalsatiaRowContent).Cont_ID);
        }

        [Fact]
        public void FilledListsNameWhatTheAppointmentHolds()
        {
            Database.Add(new ProtocoledExaminationsHeaders { Preh_ID = "h", Preh_Code = "tinetti" });
            Database.Add(new ProtocoledExaminationsChild { Prec_ID = "c", Prec_HeaderID = "h" });
            Database.Add(new ProtocoledExaminationQuestions { Preq_ID = "q1", Preq_ChildID = "c" });
            Database.Add(new ProtocoledExaminationQuestions { Preq_ID = "q2", Preq_ChildID = "c" });
            Database.Add(new ProtocoledExaminationResults { Prer_ID = "r1", Prer_QuestionID = "q1", Prer_AppointmentID = "ap" });
            Database.Add(new ProtocoledExaminationResults { Prer_ID = "r2", Prer_QuestionID = "q2", Prer_AppointmentID = "ap" });
            Database.Add(new EX_Marche { Exma_ID = "m", Exma_AppointmentID = "ap", CreatedDate = DateTime.Now });
            Database.Add(new EX_Shoe { Exsh_ID = "s", Exsh_AppointmentID = "ap", Exsh_CreatedDate = DateTime.Now });
            Database.Add(new EX_Body { Exbo_ID = "b", Exbo_AppointmentID = "other", Exbo_CreatedDate = DateTime.Now });
            Database.Add(new WorkshopAcquisitions { Acq_ID = "a1", Acq_AppointmentID = "ap", Acq_Source = "scan" });
            Database.Add(new WorkshopAcquisitions { Acq_ID = "a2", Acq_AppointmentID = "ap", Acq_Source = "scan" });
            Database.Add(new WorkshopAcquisitions { Acq_ID = "a3", Acq_AppointmentID = "ap", Acq_Source = "photo", Acq_Deleted = true });
            Database.Add(new ActeDetail { Acde_ID = "d", Acde_AppointmentID = "ap" });
            Database.Add(new ActeDetail { Acde_ID = "d2", Acde_AppointmentID = "ap2", Acde_Deleted = true });
            Database.Add(new WorkshopProject { Proj_ID = "p", Proj_AppointmentID = "ap", Proj_CreatedDate = DateTime.Now });

            // Two recorded results on the same exam still yield a single tinetti entry.
            Assert.Equal("tinetti", Assert.Single(PodosatDataProvider.GetFilledProtocoledExams("ap")).Code);
            // walking and shoe come from the marche and shoe exams on ap; the body exam belongs to
            // another appointment.
            Assert.Equal(new[] { "walking", "shoe" }, PodosatDataProvider.GetFilledExams("ap").Select(o => o.Code));
            // The two scan acquisitions give one entry, and the deleted photo acquisition gives
            // none.
            Assert.Equal("scan", Assert.Single(PodosatDataProvider.GetFilledAcquisitions("ap")).Code);
            Assert.Equal("actes", Assert.Single(PodosatDataProvider.GetFilledRecettes("ap")).Code);
            // ap2's only act is deleted, so nothing is listed.
            Assert.Empty(PodosatDataProvider.GetFilledRecettes("ap2"));
            // A workshop project on the appointment is listed under the code "projects".
            Assert.Equal("projects", Assert.Single(PodosatDataProvider.GetFilledOrthesis("ap")).Code);
        }
    }
}
