/*
 * Builds nested ReportItemVM trees from the report entity, tab, group, field, image and sub-image
 * tables, taking each caption from the CustomCaption column for the requested language. It also
 * replaces and reads the rows of a report template, and lists which kinds of data exist for one
 * appointment. Each public method opens its own Podosat7Entities context on MyConnectionString. On
 * any exception it passes the error to ParseError with its own method name and returns what it
 * holds: the list built so far, an empty list or "error". The language is cut down by
 * ToLanguageColumn before it is spliced into a Capt_ column name, while most row values go in as
 * {0} parameters. InsertReportRows sets Row_Order from each row's list position, and
 * GetTemplateRows and GetSelectedDefaultTemplates read rows back in that order.
 */
using P7DataCenter.Models;
using PodosatLogManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {
        /// <summary>
        /// Turns a language code into the suffix of a CustomCaption column by keeping only letters
        /// and digits, so "fr-FR" becomes "frFR" and the queries read Capt_frFR. A null language is
        /// treated as an empty string.
        /// </summary>
        private static string ToLanguageColumn(string language)
        {
            return new string((language ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
        }

        /// <summary>
        /// Returns entities at the top, then tabs, groups and fields, adding "all" and "all-filled"
        /// pick items at each level. Tags hold the path of captions, and each level is read with
        /// its own query inside one context.
        /// </summary>
        public static List<ReportItemVM> GetReportFieldTree(string endsWith, string language)
        {
            List<ReportItemVM> tList = new List<ReportItemVM>();

            try
            {
                // The captions are looked up with the language as given, before the next line
                // reduces it to a column suffix, so this order must stay.
                var schemaText = GetCaptionByFamilyAndCode(language, "Exam-Field-General", "schema");
                var photoText = GetCaptionByFamilyAndCode(language, "Exam-Field-General", "imported-image");
                var inqText = GetCaptionByFamilyAndCode(language, "Exam-Field-General", "interrogatory");
                var allText = GetCaptionByFamilyAndCode(language, "Exam-Field-General", "all");
                var allFilledText = GetCaptionByFamilyAndCode(language, "Exam-Field-General", "all-filled");
                language = ToLanguageColumn(language);
              
                var rootSchema = new ReportItemVM("3", "schema", schemaText, 2);
                var photoSchema = new ReportItemVM("4", "imported-image", photoText, 2);
                var inqSchema = new ReportItemVM("5", "interrogatory", inqText, 2);
                var allSchema = new ReportItemVM("6", "all", allText, 3);
                var allFilledSchema = new ReportItemVM("7", "all-filled", allFilledText, 3);

                // The doubled braces leave {0} for SqlQuery to bind as a parameter, while {0} of
                // Format inserts the column suffix. With endsWith "-exam", entities whose code
                // ends in "-exam" are matched.
                string query = string.Format("SELECT Ent_ID AS ID, Ent_Code AS Code, Capt_{0} AS Display, 1 AS Level FROM ZalsatiaReportEntities INNER JOIN CustomCaption ON Ent_Code = Capt_Code AND Capt_Family = 'Report-Entities' WHERE Ent_Code LIKE '%' + {{0}} ", language);
                // Appended after the LIKE, this OR also brings in codes ending in "-exam-compare",
                // but only when endsWith is exactly "-exam".
                if (endsWith == "-exam") query += " OR Ent_Code LIKE '%-exam-compare' ";
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    // tList is assigned here, so if a later query throws, the catch returns the
                    // entities already loaded with only part of their children filled.
                    tList = db3.Database.SqlQuery<ReportItemVM>(query, endsWith ?? string.Empty).ToList();
                    foreach (var entity in tList)
                    {
                        query = string.Format("SELECT Tab_ID AS ID, Tab_Code AS Code, Capt_{0} AS Display, 2 AS Level FROM ZalsatiaReportEntityTabs INNER JOIN CustomCaption ON Tab_Code = Capt_Code AND Capt_Family = 'Report-entity-tabs' WHERE Tab_EntityID = {{0}} ", language);
                        entity.Items = db3.Database.SqlQuery<ReportItemVM>(query, entity.ID).ToList();

                        entity.Items.Insert(0, new ReportItemVM("all-filled-entity=" + entity.Code, "all-filled", allFilledText, 3) { Tag = allFilledText + " parmi " + entity.Display });
                        entity.Items.Insert(0, new ReportItemVM("all-entity=" + entity.Code, entity.Code, allText, 3) { Tag = allText + " parmi " + entity.Display });
                        entity.Items.Add(new ReportItemVM("all-interrogatory-ent=" + entity.Code, "interrogatory", inqText, 2) { Tag = entity.Code + "_interrogatory" });

                        // Items whose ID starts with "all-" are skipped, including the
                        // interrogatory item because its ID also begins "all-". Only the queried
                        // tabs get a Tag and groups.
                        foreach (var tab in entity.Items.Where(ro => !ro.ID.StartsWith("all-")))
                        {
                            // Tags grow by one caption per level. With entity "A", tab "B", group
                            // "C" and field "D", the tab Tag is "A B", the group Tag " A B C" and
                            // the field Tag "  A B C D", with the leading spaces kept.
                            tab.Tag = entity.Display + " " + tab.Display;
                            query = string.Format("SELECT Group_ID AS ID, Group_Code AS Code, Capt_{0} AS Display, 3 AS Level FROM ZalsatiaReportEntityTabGroups INNER JOIN CustomCaption ON Group_Code = Capt_Code AND Capt_Family = 'Report-entity-tab-groups' WHERE Group_TabID = {{0}} ", language);
                            tab.Items = db3.Database.SqlQuery<ReportItemVM>(query, tab.ID).ToList();

                            // Tabs whose code ends in "createddate" or "createddate_compare"
                            // (compared in lower case) or starts with "Ex_Title" or
                            // "Ex_PhotoDescription" get no tab-level "all" and "all-filled" items.
                            if (!tab.Code.ToLower().EndsWith("createddate") && !tab.Code.StartsWith("Ex_Title") && !tab.Code.StartsWith("Ex_PhotoDescription") && !tab.Code.ToLower().EndsWith("createddate_compare"))
                            {
                                // The pick ID carries the path as
                                // "all-filled-entity=<entity>&tab=<tab>", and the group level
                                // appends "&group=<group>".
                                tab.Items.Insert(0, new ReportItemVM("all-filled-entity=" + entity.Code + "&tab=" + tab.Code, "all-filled", allFilledText, 3) { Tag = allFilledText + " parmi " + entity.Display + " > " + tab.Display });
                                tab.Items.Insert(0, new ReportItemVM("all-entity=" + entity.Code + "&tab=" + tab.Code, "all", allText, 3) { Tag = allText + " parmi " + entity.Display + " > " + tab.Display });
                            }

                            // As at tab level, the "all-" prefix keeps the inserted pick items out
                            // of the group loop.
                            foreach (var group in tab.Items.Where(ro => !ro.ID.StartsWith("all-")))
                            {
                                group.Tag = " "+ tab.Tag +" "+ group.Display;
                                query = string.Format("SELECT Fl_ID AS ID, Fl_Code AS Code, Capt_{0} AS Display, 4 AS Level FROM ZalsatiaReportEntityTabGroupFields INNER JOIN CustomCaption ON Fl_Code = Capt_Code AND Capt_Family = 'Report-entity-tab-group-fields' WHERE Fl_GroupID = {{0}} ", language);
                                group.Items = db3.Database.SqlQuery<ReportItemVM>(query, group.ID).ToList();

                                group.Items.Insert(0, new ReportItemVM("all-filled-entity=" + entity.Code + "&tab=" + tab.Code + "&group=" + group.Code, "all-filled", allFilledText, 3) { Tag = allFilledText + " parmi " + entity.Display + " < " + tab.Display + " > " + group.Display });
                                group.Items.Insert(0, new ReportItemVM("all-entity=" + entity.Code + "&tab=" + tab.Code + "&group=" + group.Code, "all", allText, 3) { Tag = allText + " parmi " + entity.Display + " > " + tab.Display + " > " + group.Display });
                                foreach (var field in group.Items)
                                {
                                    field.Tag = " " + group.Tag + " " + field.Display;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetReportFieldTree");
            }
            return tList;
        }

        /// <summary>
        /// Returns only the tabs of the entity coded "exams-protocoled", as a flat list at level 2.
        /// If no such entity exists, reading Ent_ID throws, the catch logs it and the empty list is
        /// returned.
        /// </summary>
        public static List<ReportItemVM> GetReportFieldTreeForProtocoledExam(string language)
        {
            List<ReportItemVM> tList = new List<ReportItemVM>();

            try
            {
                language = ToLanguageColumn(language);
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    ZalsatiaReportEntities protocoledExamEntity = db3.ZalsatiaReportEntities.Where(ro => ro.Ent_Code == "exams-protocoled").FirstOrDefault();
                    var query = string.Format("SELECT Tab_ID AS ID, Tab_Code AS Code, Capt_{0} AS Display, 2 AS Level FROM ZalsatiaReportEntityTabs INNER JOIN CustomCaption ON Tab_Code = Capt_Code AND Capt_Family = 'Report-entity-tabs' WHERE Tab_EntityID = {{0}} ", language);
                    tList = db3.Database.SqlQuery<ReportItemVM>(query, protocoledExamEntity.Ent_ID).ToList();
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetReportFieldTreeForProtocoledExam");
            }
            return tList;
        }

        /// <summary>
        /// Lists entities whose code ends in "-exam" or "-exam-compare", each with its image name
        /// or an empty string when the column is null. Images are loaded beneath each entity only
        /// when photos is false.
        /// </summary>
        public static List<ReportItemVM> GetReportFieldTreeForExamSchemas(string language, bool photos)
        {
            List<ReportItemVM> tList = new List<ReportItemVM>();

            try
            {
                language = ToLanguageColumn(language);
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    ZalsatiaReportEntities protocoledExamEntity = db3.ZalsatiaReportEntities.Where(ro => ro.Ent_Code == "exams-protocoled").FirstOrDefault();
                    // The two suffixes are written into the SQL text by Format rather than bound,
                    // so this query takes no parameters.
                    var query = string.Format("SELECT Ent_ID AS ID, Ent_Code AS Code, Capt_{0} AS Display, COALESCE(Ent_ImageName, '') AS ImagePath, 1 AS Level FROM ZalsatiaReportEntities INNER JOIN CustomCaption ON Ent_Code = Capt_Code AND Capt_Family = 'Report-Entities' WHERE Ent_Code LIKE '%{1}' OR Ent_Code LIKE  '%{2}'", language, "-exam", "-exam-compare");
                    tList = db3.Database.SqlQuery<ReportItemVM>(query).ToList();

                    if (!photos)
                    {
                        foreach (var entity in tList)
                        {
                            // Images come back sorted by their caption, and each Tag carries the
                            // owning entity's caption, read through a second CustomCaption join.
                            query = string.Format("SELECT Img_ID AS ID,  Img_Code AS Code,  ccImage.Capt_{0} AS Display,  1 AS Level,  ccEntity.Capt_{0} AS Tag, COALESCE(Img_ImageName, '') AS ImagePath FROM  ZalsatiaReportEntityImages INNER JOIN CustomCaption AS ccImage ON Img_Code = ccImage.Capt_Code AND ccImage.Capt_Family = 'report-entity-images' INNER JOIN ZalsatiaReportEntities ON Ent_ID = Img_EntityID INNER JOIN CustomCaption AS ccEntity ON Ent_Code = ccEntity.Capt_Code AND ccEntity.Capt_Family = 'Report-Entities' WHERE Img_EntityID = {{0}} ORDER BY ccImage.Capt_{0}", language);
                            entity.Items = db3.Database.SqlQuery<ReportItemVM>(query, entity.ID).ToList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetReportFieldTreeForExamSchemas");
            }
            return tList;
        }

        /// <summary>
        /// Builds a three-level tree: entities whose code ends in "-External", their images, and
        /// each image's sub-images. It runs one query per entity and one per image.
        /// </summary>
        public static List<ReportItemVM> GetReportFieldTreeForSatelliters(string language)
        {
            List<ReportItemVM> tList = new List<ReportItemVM>();

            try
            {
                language = ToLanguageColumn(language);
                var query = string.Format("SELECT Ent_ID AS ID, Ent_Code AS Code, Capt_{0} AS Display, 1 AS Level FROM ZalsatiaReportEntities INNER JOIN CustomCaption ON Ent_Code = Capt_Code AND Capt_Family = 'Report-Entities' WHERE Ent_Code LIKE '%{1}' ", language, "-External");
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    tList = db3.Database.SqlQuery<ReportItemVM>(query).ToList();
                    foreach (var entity in tList)
                    {
                        // TableName records which table an item came from,
                        // "ZalsatiaReportEntityImages" here and "ZalsatiaReportEntitySubImages"
                        // one level down. Tag holds the entity caption.
                        query = string.Format("SELECT ccImage.Capt_{0} AS Display, ccEntity.Capt_{0} AS Tag, COALESCE(Img_ImageName, '') AS ImagePath, Img_Code AS Code, Img_ID AS ID,  'ZalsatiaReportEntityImages' AS TableName FROM ZalsatiaReportEntityImages INNER JOIN ZalsatiaReportEntities ON Ent_ID = Img_EntityID INNER JOIN CustomCaption AS ccImage ON ccImage.Capt_Code = Img_Code AND ccImage.Capt_Family = 'report-entity-images' INNER JOIN CustomCaption AS ccEntity ON ccEntity.Capt_Code = Ent_Code AND ccEntity.Capt_Family = 'Report-Entities'WHERE Img_EntityID = {{0}} ", language);
                        entity.Items = db3.Database.SqlQuery<ReportItemVM>(query, entity.ID).ToList();
                        foreach (var image in entity.Items)
                        {
                            // Tag2 holds the entity caption.
                            query = string.Format("SELECT ccSubImage.Capt_{0} AS Display, ccImage.Capt_{0} AS Tag, ccEntity.Capt_{0} AS Tag2,COALESCE(SubI_ImageName, '') AS ImagePath,  SubI_Code AS Code, SubI_ID AS ID,  'ZalsatiaReportEntitySubImages' AS TableName FROM ZalsatiaReportEntitySubImages INNER JOIN ZalsatiaReportEntityImages ON SubI_ImageID = Img_ID INNER JOIN CustomCaption AS ccSubImage ON ccSubImage.Capt_Code = SubI_Code AND ccSubImage.Capt_Family = 'report-entity-sub-images'  INNER JOIN ZalsatiaReportEntities ON Ent_ID = Img_EntityID INNER JOIN CustomCaption AS ccImage ON ccImage.Capt_Code = Img_Code AND ccImage.Capt_Family = 'report-entity-images' INNER JOIN CustomCaption AS ccEntity ON ccEntity.Capt_Code = Ent_Code AND ccEntity.Capt_Family = 'Report-Entities' WHERE SubI_ImageID = {{0}}", language);
                            image.Items = db3.Database.SqlQuery<ReportItemVM>(query, image.ID).ToList();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetReportFieldTreeForSatelliters");
            }
            return tList;
        }

        /// <summary>
        /// Replaces every row of a template with the given rows and returns "success" or "error".
        /// Any exception rolls the transaction back through disposal, because Commit is never
        /// reached.
        /// </summary>
        public static string InsertReportRows(List<ZalsatiaTemplateRows> rows, string templateID)
        {
            try
            {
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    // The deletes and the inserts share one transaction, so a failing save keeps
                    // the old rows.
                    using var transaction = db3.Database.BeginTransaction();
                    // The content rows are deleted before their parent row on the lines below, one
                    // row at a time. Read untracked, so rows sent again with their IDs can be added.
                    var templateRows = db3.ZalsatiaTemplateRows.Include("ZalsatiaRowContent").AsNoTracking().Where(ro => ro.Row_TemplateID == templateID).ToList();
                    foreach (var row in templateRows)
                    {
                        // These raw deletes run straight away in the transaction; they are not
                        // staged for the SaveChanges call below.
                        db3.Database.ExecuteSqlCommand("DELETE FROM ZalsatiaRowContent WHERE Cont_RowID = {0}", row.Row_ID);
                        db3.Database.ExecuteSqlCommand("DELETE FROM ZalsatiaTemplateRows WHERE Row_ID = {0}", row.Row_ID);
                    }
                    db3.SaveChanges();

                    foreach (var row in rows)
                    {
                        // Row_Order becomes the row's position in the list as found by IndexOf, so
                        // the third row gets 2. GetTemplateRows sorts on this value.
                        row.Row_Order = rows.IndexOf(row);
                    }
                    // The rows are added with the contents attached to them and are written by the
                    // following SaveChanges, then committed.
                    db3.ZalsatiaTemplateRows.AddRange(rows);
                    db3.SaveChanges();
                    transaction.Commit();
                }

                return "success";
            }
            catch (Exception ex)
            {
                ex.ParseError("InsertReportRows");
                return "error";
            }
        }

        /// <summary>
        /// Returns a template's rows with their contents loaded through Include, sorted by
        /// Row_Order. The content is already loaded when the context is disposed on return. An
        /// error gives an empty list.
        /// </summary>
        public static List<ZalsatiaTemplateRows> GetTemplateRows(string templateID)
        {
            try
            {
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    return db3.ZalsatiaTemplateRows.Include("ZalsatiaRowContent").Where(ro => ro.Row_TemplateID == templateID).OrderBy(ro => ro.Row_Order).ToList();
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetTemplateRows");
                return new List<ZalsatiaTemplateRows>();
            }
        }

        /// <summary>
        /// Returns the distinct header codes of protocoled exams that have at least one result for
        /// the appointment. The join runs from results through questions and children to headers. A
        /// null appointment ID is bound as an empty string.
        /// </summary>
        public static List<SimpleObject> GetFilledProtocoledExams(string appointmentID)
        {
            List<SimpleObject> tList = new List<SimpleObject>();

            try
            {
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    var query = "SELECT DISTINCT Preh_Code AS Code FROM ProtocoledExaminationResults INNER JOIN ProtocoledExaminationQuestions ON Prer_QuestionID = Preq_ID INNER JOIN ProtocoledExaminationsChild ON Preq_ChildID = Prec_ID INNER JOIN  ProtocoledExaminationsHeaders ON Prec_HeaderID = Preh_ID WHERE Prer_AppointmentID = {0} ";
                    tList = db3.Database.SqlQuery<SimpleObject>(query, appointmentID ?? string.Empty).ToList();
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetFilledProtocoledExams");
            }

            return tList;
        }

        /// <summary>
        /// Adds one fixed code for each exam table that has a row for the appointment. The result
        /// follows the order walking, body, shoe, plumbline, podoscopic, pedicure, and an empty
        /// list means no exam data.
        /// </summary>
        public static List<SimpleObject> GetFilledExams(string appointmentID)
        {
            List<SimpleObject> tList = new List<SimpleObject>();

            try
            {
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    if (db3.EX_Marche.Where(ro => ro.Exma_AppointmentID == appointmentID).Count() > 0) tList.Add(new SimpleObject("walking"));
                    if (db3.EX_Body.Where(ro => ro.Exbo_AppointmentID == appointmentID).Count() > 0) tList.Add(new SimpleObject("body"));
                    if (db3.EX_Shoe.Where(ro => ro.Exsh_AppointmentID == appointmentID).Count() > 0) tList.Add(new SimpleObject("shoe"));
                    if (db3.EX_PlumbLine.Where(ro => ro.Expl_AppointmentID == appointmentID).Count() > 0) tList.Add(new SimpleObject("plumbline"));
                    if (db3.EXPodoscopic.Where(ro => ro.Expo_AppointmentID == appointmentID).Count() > 0) tList.Add(new SimpleObject("podoscopic"));
                    if (db3.EX_Pedicurie.Where(ro => ro.Exsp_AppointmentID == appointmentID).Count() > 0) tList.Add(new SimpleObject("pedicure"));
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetFilledExams");
            }

            return tList;
        }

        /// <summary>
        /// Each distinct Acq_Source among the appointment's acquisitions with a null Acq_Deleted
        /// becomes one SimpleObject, so two acquisitions from one source give a single entry.
        /// </summary>
        public static List<SimpleObject> GetFilledAcquisitions(string appointmentID)
        {
            List<SimpleObject> tList = new List<SimpleObject>();

            try
            {
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    foreach (string res in db3.WorkshopAcquisitions.Where(ro => ro.Acq_Deleted == null && ro.Acq_AppointmentID == appointmentID).Select(ro => ro.Acq_Source).Distinct().ToList())
                    {
                        tList.Add(new SimpleObject(res));
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetFilledAcquisitions");
            }

            return tList;
        }

        /// <summary>
        /// Gives a single "actes" entry when the appointment has any ActeDetail row whose
        /// Acde_Deleted is null, and otherwise an empty list.
        /// </summary>
        public static List<SimpleObject> GetFilledRecettes(string appointmentID)
        {
            List<SimpleObject> tList = new List<SimpleObject>();

            try
            {
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    if (db3.ActeDetail.Where(ro => ro.Acde_Deleted == null && ro.Acde_AppointmentID == appointmentID).Count() > 0) tList.Add(new SimpleObject("actes"));
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetFilledRecettes");
            }

            return tList;
        }

        /// <summary>
        /// Gives a single "projects" entry when the appointment has any WorkshopProject row whose
        /// Proj_Deleted is null, and otherwise an empty list.
        /// </summary>
        public static List<SimpleObject> GetFilledOrthesis(string appointmentID)
        {
            List<SimpleObject> tList = new List<SimpleObject>();

            try
            {
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    if (db3.WorkshopProject.Where(ro => ro.Proj_Deleted == null && ro.Proj_AppointmentID == appointmentID).Count() > 0) tList.Add(new SimpleObject("projects"));
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetFilledOrthesis");
            }

            return tList;
        }

        /// <summary>
        /// Returns new template objects for the module codes in typeList, built by copying fields
        /// rather than returning tracked entities. Each holds its rows in Row_Order and each row's
        /// contents. An empty typeList yields an empty list.
        /// </summary>
        public static List<ZalsatiaReportTemplates> GetSelectedDefaultTemplates(List<string> typeList)
        {
            try
            {
                using (var db3 = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
                {
                    // The Contains call is sent to the database as a test against the list's
                    // values.
                    var defaultTemplates = db3.ZalsatiaReportTemplates.Where(ro => typeList.Contains(ro.Temp_ModulCode)).ToList();
                    List<ZalsatiaReportTemplates> selectedDefaultTemplates = new List<ZalsatiaReportTemplates>();
                    foreach (var item in defaultTemplates)
                    {
                        selectedDefaultTemplates.Add(new ZalsatiaReportTemplates { Temp_DefaultTemplate = item.Temp_DefaultTemplate, Temp_HasFooter = item.Temp_HasFooter, Temp_HasHeader = item.Temp_HasHeader, Temp_ID = item.Temp_ID, Temp_ModulCode = item.Temp_ModulCode, ZalsatiaTemplateRows = new List<ZalsatiaTemplateRows>() });
                    }

                    foreach (ZalsatiaReportTemplates item in selectedDefaultTemplates)
                    {
                        foreach (var row in db3.ZalsatiaTemplateRows.Where(ro => ro.Row_TemplateID == item.Temp_ID).OrderBy(ro => ro.Row_Order).ToList())
                        {
                            item.ZalsatiaTemplateRows.Add(new ZalsatiaTemplateRows { Row_ColumnCount = row.Row_ColumnCount, Row_ID = row.Row_ID, Row_Order = row.Row_Order, Row_TemplateID = item.Temp_ID });
                        }
                    }

                    foreach (ZalsatiaReportTemplates item in selectedDefaultTemplates)
                    {
                        foreach (var row in item.ZalsatiaTemplateRows)
                        {
                            // One query per row fetches its content records by Cont_RowID.
                            row.ZalsatiaRowContent = db3.ZalsatiaRowContent.Where(ro => ro.Cont_RowID == row.Row_ID).ToList();

                        }
                    }

                    return selectedDefaultTemplates;
                }
            }
            catch (Exception ex)
            {
                ex.ParseError("GetSelectedDefaultTemplates");
                return new List<ZalsatiaReportTemplates>();
            }
        }

    }
}
