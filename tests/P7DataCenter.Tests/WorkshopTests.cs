/*
 * Drives the workshop part of PodosatDataProvider: acquisitions, projects with their pieces,
 * thermo pieces and hollowing rows, status changes as the project list shows them, project
 * templates and cloning. The constructor seeds a version row, a patient, a practitioner and the
 * captions that name sources and statuses, once for the shared Database fixture. Each fact then
 * adds its own rows, calls the provider and reads the results back through its getters. The
 * assertions therefore show what each call writes, which rows it replaces and what it leaves
 * untouched.
 */
using System;
using System.Linq;
using System.Windows;
using Xunit;

namespace P7DataCenter.Tests
{
    public class WorkshopTests : IClassFixture<Database>
    {
        /// <summary>
        /// xUnit builds a new instance for every fact while the Database fixture is shared, so
        /// seeding is skipped once a workshop client is found.
        /// </summary>
        public WorkshopTests()
        {
            if (PodosatDataProvider.GetWorkShopClient() != null) return;
            // Its account number ACC-9 is copied into new projects as Proj_ClientAccountNumber.
            Database.Add(new PodosatVersions { Vers_ID = "v", Vers_AccountNumber = "ACC-9", Vers_InstallationDate = DateTime.Now, Vers_ReleaseDate = DateTime.Now });
            Database.Add(new Patient { Pati_ID = "pa", Pati_FirstName = "Anna", Pati_LastName = "Rossi", Pati_BirthDate = new DateTime(1980, 1, 1), Pati_CreatedDate = DateTime.Now });
            // The admin profile shows up as CratedByProfilID in the project list.
            Database.Add(new Practitioner { Prac_ID = "dr", Prac_FirstName = "Jean", Prac_LastName = "Pied", Prac_ProfilID = "admin" });
            Database.Add(new CustomCaption { Capt_ID = "c1", Capt_Family = "Proj_Source", Capt_Code = "scan", Capt_FR = "Scanner 3D" });
            // In the list, the placeholder __ExpeditionDate__ is replaced by the shipping date
            // formatted dd-MM-yyyy, and the tag Blue becomes the StatusColor.
            Database.Add(new CustomCaption { Capt_ID = "c2", Capt_Family = "Proj_Status", Capt_Code = "shipped-by-torravex", Capt_FR = "Expédié le __ExpeditionDate__", Capt_Tag = "Blue" });
            // Has no tag, and a draft is shown Green.
            Database.Add(new CustomCaption { Capt_ID = "c3", Capt_Family = "Proj_Status", Capt_Code = "draft", Capt_FR = "Brouillon" });
        }

        /// <summary>
        /// Uses the order value both as the piece number and as Prpi_Order.
        /// </summary>
        static WorkshopProject_Piece Piece(string id, string project, int order) => new WorkshopProject_Piece { Prpi_ID = id, Prpi_ProjectID = project, Prpi_PieceID = order, Prpi_Order = order };

        [Fact]
        public void AcquisitionsAreFilteredRenamedAndSoftDeleted()
        {
            PodosatDataProvider.InsertWorkshopAcquisition(new WorkshopAcquisitions { Acq_ID = "a1", Acq_PatientID = "pa", Acq_Source = "scan", Acq_ScanType = "foot", Acq_Title = "T1", Acq_Date = new DateTime(2024, 1, 1) });
            PodosatDataProvider.InsertWorkshopAcquisition(new WorkshopAcquisitions { Acq_ID = "a2", Acq_PatientID = "pa", Acq_Source = "photo", Acq_ScanType = "shoe", Acq_Date = new DateTime(2024, 2, 1) });

            // The last argument filters on Acq_ScanType (a1 is foot, a2 is shoe), and the source
            // code scan is shown through its FR caption.
            var foot = Assert.Single(PodosatDataProvider.GetWorkShopAcquisitions("pa", "FR", "foot"));
            Assert.Equal(("a1", "Scanner 3D", "Anna Rossi", "T1"), (foot.ID, foot.AcquisitionSource, foot.Patient, foot.Title));
            // With all, both are listed, the later-dated a2 first.
            Assert.Equal(new[] { "a2", "a1" }, PodosatDataProvider.GetWorkShopAcquisitions("pa", "FR", "all").Select(a => a.ID));
            Assert.Equal("a2", Assert.Single(PodosatDataProvider.GetWorkShopAcquisitionsBySource("pa", "FR", "photo")).ID);

            Assert.True(PodosatDataProvider.UpdateWorkshopAcquisition("a1", "Left foot"));
            Assert.Equal("Left foot", PodosatDataProvider.GetWorkshopAcquisition("a1").Acq_Title);
            // A soft delete: a2 is still found by ID with Acq_Deleted set, but it drops out of the
            // list.
            Assert.True(PodosatDataProvider.DeleteWorkshopAcquisition("a2"));
            Assert.True(PodosatDataProvider.GetAcquisitionByID("a2").Acq_Deleted);
            Assert.Equal("a1", Assert.Single(PodosatDataProvider.GetWorkShopAcquisitions("pa", "FR", "all")).ID);
        }

        [Fact]
        public void ProjectIsInsertedAsDraftThenSavedWithItsPieces()
        {
            PodosatDataProvider.InsertWorkshopAcquisition(new WorkshopAcquisitions { Acq_ID = "a3", Acq_PatientID = "pa", Acq_Source = "scan" });
            // The status sent is not kept: the insert stores draft, takes the account number from
            // the version row and takes the source from acquisition a3.
            Assert.True(PodosatDataProvider.InsertWorkshopProject(new WorkshopProject { Proj_ID = "p1", Proj_Status = "sent", Proj_AcquisitionID = "a3", Proj_Type = "THERMO-NATURAL", Proj_CreatedDate = DateTime.Now }));
            // p2 does not exist yet, so saving adds it, with the same account number and source
            // filled in.
            PodosatDataProvider.SaveWorkshopProject(new WorkshopProject { Proj_ID = "p2", Proj_AcquisitionID = "a3", Proj_CreatedDate = DateTime.Now });
            var p1 = PodosatDataProvider.GetWorkshopProjectByID("p1");
            Assert.Equal(("draft", "ACC-9", "scan"), (p1.Proj_Status, p1.Proj_ClientAccountNumber, p1.Proj_Source));
            var p2 = PodosatDataProvider.GetWorkshopProjectByID("p2");
            Assert.Equal(("ACC-9", "scan"), (p2.Proj_ClientAccountNumber, p2.Proj_Source));

            Database.Add(Piece("x1", "p1", 1)); Database.Add(Piece("x2", "p1", 2));
            Database.Add(new WorkshopProject_ThermoPieces { Thpi_ID = "t1", Thpi_ProjectID = "p1" });
            Database.Add(new WorkhshopProject_HollowingFilling { PrHf_ID = "h1", PrHf_ProjectID = "p1" });
            p1 = PodosatDataProvider.GetWorkshopProjectByID("p1");
            // GetWorkshopProjectByID returns the project with all three child collections loaded.
            Assert.Equal((2, 1, 1), (p1.WorkshopProject_Piece.Count, p1.WorkshopProject_ThermoPieces.Count, p1.WorkhshopProject_HollowingFilling.Count));

            // the full lists are sent: x1 changed, x2 dropped, x3 new; t1 replaced by t2; h1 by h2
            p1.Proj_Name = "Semelles";
            p1.WorkshopProject_Piece.Remove(p1.WorkshopProject_Piece.Single(x => x.Prpi_ID == "x2"));
            p1.WorkshopProject_Piece.Single().Prpi_Comment = "kept";
            p1.WorkshopProject_Piece.Add(Piece("x3", "p1", 0));
            p1.WorkshopProject_ThermoPieces.Clear(); p1.WorkshopProject_ThermoPieces.Add(new WorkshopProject_ThermoPieces { Thpi_ID = "t2", Thpi_ProjectID = "p1", Thpi_Order = 2 });
            p1.WorkhshopProject_HollowingFilling.Clear(); p1.WorkhshopProject_HollowingFilling.Add(new WorkhshopProject_HollowingFilling { PrHf_ID = "h2", PrHf_ProjectID = "p1" });
            // A single call saves the project's own fields together with all three child lists.
            PodosatDataProvider.SaveWorkshopProject(p1);

            Assert.Equal("Semelles", PodosatDataProvider.GetWorkshopProjectByID("p1").Proj_Name);
            var pieces = PodosatDataProvider.GetPiecesOfProject("p1");
            // Pieces come back in Prpi_Order: x3 with 0 before x1 with 1.
            Assert.Equal(new[] { "x3", "x1" }, pieces.Select(x => x.Prpi_ID));
            Assert.Equal("kept", pieces[1].Prpi_Comment);
            Assert.Equal("t2", Assert.Single(PodosatDataProvider.GetThermoPiecesOfProject("p1")).Thpi_ID);

            // Updates h2 in place through its ID, with the foot and thickness as given.
            PodosatDataProvider.UpdateHollowing(new WorkhshopProject_HollowingFilling { PrHf_ID = "h2", PrHf_ProjectID = "p1", PrHf_Foot = "L", PrHf_Thickness = 2.5m });
            var h = Assert.Single(PodosatDataProvider.GetWorkshopProjectByID("p1").WorkhshopProject_HollowingFilling);
            Assert.Equal(("h2", "L", 2.5m), (h.PrHf_ID, h.PrHf_Foot, h.PrHf_Thickness));

            PodosatDataProvider.DeleteWorkshopProjectPieceByID("x3");
            Assert.Equal("x1", Assert.Single(PodosatDataProvider.GetPiecesOfProject("p1")).Prpi_ID);
            PodosatDataProvider.ClearThermoPiecesOfProject("p1");
            Assert.Empty(PodosatDataProvider.GetThermoPiecesOfProject("p1"));

            // Records the validating practitioner and the current time, checked to lie within the
            // last five minutes.
            PodosatDataProvider.SaveWorkshopProjectValidation("p1", "dr");
            var validated = PodosatDataProvider.GetWorkshopProjectByID("p1");
            Assert.Equal("dr", validated.Proj_ValidatedBy);
            Assert.InRange(validated.Proj_ValidatedDate.Value, DateTime.Now.AddMinutes(-5), DateTime.Now);
        }

        [Fact]
        public void ProjectListShowsEditAndDeleteIconsOnlyWhileTheStatusAllowsIt()
        {
            Database.Add(new WorkshopProject { Proj_ID = "s1", Proj_PatientID = "pl", Proj_CreatedBy = "dr", Proj_Status = "draft", Proj_Date = new DateTime(2024, 1, 1), Proj_CreatedDate = DateTime.Now });
            Database.Add(new WorkshopProject { Proj_ID = "s2", Proj_PatientID = "pl", Proj_PractitionerID = "dr", Proj_Date = new DateTime(2024, 2, 1), Proj_CreatedDate = DateTime.Now });
            // s1 is a draft created by dr, s2 names dr as its practitioner, and s3 has no status;
            // all three share patient pl.
            Database.Add(new WorkshopProject { Proj_ID = "s3", Proj_PatientID = "pl", Proj_Date = new DateTime(2024, 3, 1), Proj_CreatedDate = DateTime.Now });
            // Sets Proj_Ref, Proj_OrderNo and the requested delivery date of s2, after which s2 is
            // the only ID in dr's waiting list.
            PodosatDataProvider.UpdateWorkshopProjectTorravexRef("s2", "TX-1", "ORD-1", new DateTime(2024, 6, 1), "dr");
            Assert.Equal(new[] { "s2" }, PodosatDataProvider.GetWorkShopProjectsWatingAtTorravex("dr"));
            // The date passed is null; the shipping date that the caption shows is written
            // straight through the context two lines below.
            PodosatDataProvider.UpdateWorkshopProjectStatus("s2", "shipped-by-torravex", null, "dr");
            // After this, s3 no longer appears in the list below.
            PodosatDataProvider.DeleteWorkshopProject("s3", "dr");
            using (var db = Database.Context()) { db.WorkshopProject.Find("s2").Proj_ShippingDate = new DateTime(2024, 3, 5); db.SaveChanges(); }

            var list = PodosatDataProvider.GetWorkShopProjects("pl", "fr");
            Assert.Equal(new[] { "s1", "s2" }, list.Select(p => p.Proj_ID));
            var (draft, shipped) = (list[0], list[1]);
            // A draft keeps its edit and delete icons, the caption Brouillon replaces the code,
            // and the creator's name and profile come from practitioner dr.
            Assert.Equal(("Brouillon", "Green", "Jean Pied", "admin", Visibility.Visible, Visibility.Visible), (draft.Proj_Status, draft.StatusColor, draft.CreatedUserName, draft.CratedByProfilID, draft.EditIconVisibility, draft.DeleteIconVisibility));
            // Once shipped, both icons are collapsed, and Proj_Ref shows the external reference
            // TX-1 set earlier.
            Assert.Equal(("Expédié le 05-03-2024", "Blue", "TX-1", "Jean Pied", Visibility.Collapsed, Visibility.Collapsed), (shipped.Proj_Status, shipped.StatusColor, shipped.Proj_Ref, shipped.UpdatedUserName, shipped.EditIconVisibility, shipped.DeleteIconVisibility));
            var s2 = PodosatDataProvider.GetWorkshopProjectByID("s2");
            Assert.Equal(("ORD-1", new DateTime(2024, 6, 1)), (s2.Proj_OrderNo, s2.Proj_RequestedDeliveryDate));

            // With this status, the given date replaces the requested delivery date and the
            // transmission date is set to now.
            PodosatDataProvider.UpdateWorkshopProjectStatus("s2", "transmited-to-patient", new DateTime(2024, 7, 1), "dr");
            s2 = PodosatDataProvider.GetWorkshopProjectByID("s2");
            Assert.Equal(new DateTime(2024, 7, 1), s2.Proj_RequestedDeliveryDate);
            Assert.InRange(s2.Proj_TransmissionDate.Value, DateTime.Now.AddMinutes(-5), DateTime.Now);
            // Sets the raw status alone. With no caption for tosend, Proj_BrutStatus holds the
            // code and the delete icon is visible again; FR in upper case reads the same captions
            // as fr.
            PodosatDataProvider.SetProjectStatus("s2", "tosend");
            var resent = PodosatDataProvider.GetWorkShopProjects("pl", "FR")[1];
            Assert.Equal(("tosend", Visibility.Visible), (resent.Proj_BrutStatus, resent.DeleteIconVisibility));
        }

        [Fact]
        public void AppliedTemplateReplacesThePiecesOfTheProject()
        {
            // Carries one correction piece and one thermo piece, and its model and template values
            // are what an apply copies onto a project.
            var template = new WorkshopProjectTemplate { Prtm_ID = "tm", Prtm_PractitionerID = "dr", Prtm_ManifacturingType = "mill", Prtm_Type = "THERMO-NATURAL", Prtm_Description = "B", Prtm_ModelID = 7, Prtm_Template = "sport" };
            template.WorkshopProjectTemplate_Piece.Add(new WorkshopProjectTemplate_Piece { Ptpi_ID = "tp1", Ptpi_PieceID = 41, Ptpi_Foot = "L", Ptpi_Order = 1, Ptpi_InitialPieceID = "ref41" });
            template.WorkshopProjectTemplate_ThermoPieces.Add(new WorkshopProjectTemplate_ThermoPieces { ThMp_ID = "tt1", ThMp_PieceID = 51, ThMp_MaterialName = "EVA" });
            PodosatDataProvider.InsertProjectTemplate(template);
            PodosatDataProvider.InsertProjectTemplate(new WorkshopProjectTemplate { Prtm_ID = "tm0", Prtm_PractitionerID = "dr", Prtm_ManifacturingType = "mill", Prtm_Type = "THERMO-NATURAL", Prtm_Description = "A" });
            // Listed by practitioner, manufacturing type and project type; tm0, added second with
            // description A, comes before tm, whose description is B.
            Assert.Equal(new[] { "tm0", "tm" }, PodosatDataProvider.GetProjectTemplates("dr", "mill", "THERMO-NATURAL").Select(t => t.Prtm_ID));
            Assert.Equal(41, Assert.Single(PodosatDataProvider.GetPiecesOfTemplate("tm")).Ptpi_PieceID);
            Assert.Equal("EVA", Assert.Single(PodosatDataProvider.GetWorkShopTemplateByID("tm").WorkshopProjectTemplate_ThermoPieces).ThMp_MaterialName);

            Database.Add(new WorkshopProject { Proj_ID = "ap", Proj_Type = "THERMO-NATURAL", Proj_CreatedDate = DateTime.Now });
            Database.Add(Piece("old", "ap", 1));
            Database.Add(new WorkshopProject_ThermoPieces { Thpi_ID = "oldt", Thpi_ProjectID = "ap" });
            // The project already holds piece old and thermo piece oldt. Applying tm replaces
            // both, copies model 7 and template sport, and returns the updated project.
            var applied = PodosatDataProvider.ApplyWorkshopTemplate("tm", "ap");
            Assert.Equal((7, "sport"), (applied.Proj_ModelID, applied.Proj_Template));
            Assert.Equal(51, Assert.Single(applied.WorkshopProject_ThermoPieces).Thpi_PieceID);
            var piece = Assert.Single(PodosatDataProvider.GetPiecesOfProject("ap"));
            // The template's Ptpi_InitialPieceID lands in Prpi_RefPieceID, and the new piece gets
            // an ID starting with CorrectionPiece_.
            Assert.Equal((41, "L", "ref41"), (piece.Prpi_PieceID, piece.Prpi_Foot, piece.Prpi_RefPieceID));
            Assert.StartsWith("CorrectionPiece_", piece.Prpi_ID);
            var thermo = Assert.Single(PodosatDataProvider.GetThermoPiecesOfProject("ap"));
            Assert.Equal((51, "EVA"), (thermo.Thpi_PieceID, thermo.Thpi_MaterialName));
            // Read back from the store, so the apply was saved, not only returned.
            Assert.Equal(7, PodosatDataProvider.GetWorkshopProjectByID("ap").Proj_ModelID);

            PodosatDataProvider.DeleteWorkshopProjectTemplate("tm0");
            Assert.Equal("tm", Assert.Single(PodosatDataProvider.GetProjectTemplates("dr", "mill", "THERMO-NATURAL")).Prtm_ID);

            // A template thermo piece without a piece ID fails the apply, and the project stays as it was.
            var noPieceID = new WorkshopProjectTemplate { Prtm_ID = "tn", Prtm_PractitionerID = "dr", Prtm_Type = "THERMO-NATURAL", Prtm_ModelID = 9 };
            noPieceID.WorkshopProjectTemplate_ThermoPieces.Add(new WorkshopProjectTemplate_ThermoPieces { ThMp_ID = "tt2", ThMp_MaterialName = "PU" });
            PodosatDataProvider.InsertProjectTemplate(noPieceID);
            // The failure shows as a null result, not an exception.
            Assert.Null(PodosatDataProvider.ApplyWorkshopTemplate("tn", "ap"));
            Assert.Equal(7, PodosatDataProvider.GetWorkshopProjectByID("ap").Proj_ModelID);
            Assert.Equal(piece.Prpi_ID, Assert.Single(PodosatDataProvider.GetPiecesOfProject("ap")).Prpi_ID);
            Assert.Equal("EVA", Assert.Single(PodosatDataProvider.GetThermoPiecesOfProject("ap")).Thpi_MaterialName);
        }

        [Fact]
        public void ClonedProjectIsADraftWithItsPiecesUnderANewID()
        {
            // The source is shipped, with a reference and an old creation date, so the clone must
            // drop the status and the reference.
            Database.Add(new WorkshopProject { Proj_ID = "c1", Proj_Name = "Orig", Proj_Status = "shipped-by-torravex", Proj_Ref = "R", Proj_CreatedDate = new DateTime(2020, 1, 1) });
            Database.Add(Piece("cp", "c1", 3));
            Database.Add(new WorkshopProject_ThermoPieces { Thpi_ID = "ct", Thpi_ProjectID = "c1", Thpi_PieceID = 8 });
            Database.Add(new WorkhshopProject_HollowingFilling { PrHf_ID = "ch", PrHf_ProjectID = "c1", PrHf_Foot = "R" });

            // Returns the new project's ID; for an unknown source it returns the text not-found
            // instead, as the last assertion shows.
            var id = PodosatDataProvider.CloneWorkshopProject("c1", "dr");
            var clone = PodosatDataProvider.GetWorkshopProjectByID(id);
            Assert.Equal(("Orig", "draft", null, "dr"), (clone.Proj_Name, clone.Proj_Status, clone.Proj_Ref, clone.Proj_CreatedBy));
            var piece = Assert.Single(clone.WorkshopProject_Piece);
            // The copied piece keeps its number 3 but points to the clone and has an ID of its
            // own, while c1 keeps cp.
            Assert.Equal((3, id), (piece.Prpi_PieceID, piece.Prpi_ProjectID));
            Assert.NotEqual("cp", piece.Prpi_ID);
            Assert.Equal(8, Assert.Single(clone.WorkshopProject_ThermoPieces).Thpi_PieceID);
            Assert.Equal("R", Assert.Single(clone.WorkhshopProject_HollowingFilling).PrHf_Foot);
            Assert.Equal("cp", Assert.Single(PodosatDataProvider.GetPiecesOfProject("c1")).Prpi_ID);
            Assert.Equal("not-found", PodosatDataProvider.CloneWorkshopProject("none", "dr"));
        }
    }
}
