/*
 * Reads and writes the data behind the protocoled examination (EP) screens and the workshop
 * projects and acquisitions, each method opening its own short-lived Podosat7Entities context on
 * MyConnectionString. EP answers are listed with a per-appointment Checked flag, recorded one per
 * question by AddAnswerToReport, removed by RemoveAnswerFromReport and summed per header by
 * GetEPRresultResume. Workshop queries turn raw codes into captions of the requested language and
 * hide soft-deleted rows. Most methods catch, log and return null, an empty list or false, but a
 * few let exceptions reach the caller.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Data.Entity;
using P7DataCenter.Models;
using System;
using PodosatLogManager;
using System.Windows;

namespace P7DataCenter
{
	/// <summary>
	/// Providor pour appels à la base des données
	/// </summary>
	public partial class PodosatDataProvider
	{
		/// <summary>
		/// Retourne l'ensemble des réponses possibles d'une question
		/// </summary>
		/// <param name="questionID">question EP</param>
		/// <returns></returns>
		public static List<EpAnswerVM> GetEpAnswers(string language,string questionID,string appointmentID)
		{
			try
			{
				// The context is disposed on return, so every value handed back has already been
				// materialized with ToList or FirstOrDefault.
				using (Podosat7Entities dc = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
				{
					// The inner join drops any possible answer whose code has no caption in the
					// ep_possible_answer family, and the caption order sets the display order.
					var answersList = (from ro in dc.ProtocoledExaminationPossibleAnswers
									   join cc in dc.CustomCaption on ro.Prpa_Code equals cc.Capt_Code
									   where ro.Prpa_QuestionID==questionID && cc.Capt_Family== "ep_possible_answer"
									   orderby cc.Capt_Order
									   select new EpAnswerVM
									   {
										   Prpa_ID = ro.Prpa_ID,
										   Prpa_QuestionID = ro.Prpa_QuestionID,
										   Prpa_Code = ro.Prpa_Code,
										   Prpa_Score = ro.Prpa_Score,
										   Checked = dc.ProtocoledExaminationResults.Any(x=>x.Prer_AppointmentID==appointmentID && x.Prer_AnswerID==ro.Prpa_ID),
									   }).ToList();
					foreach (var item in answersList)
					{
						// Display is filled per row after the query, through
						// GetCaptionByFamilyAndCode with the requested language, so it costs one
						// extra lookup per answer.
						item.Display = GetCaptionByFamilyAndCode(language,"ep_possible_answer", item.Prpa_Code);
					}
					return answersList;
				}
			}
			catch (Exception ex)
			{
				// On any failure the caller gets null rather than an empty list and must check for
				// it.
				LogManager.ParseError(ex, "GetEPAnswer", false);
				return null;
			}
		}

		/// <summary>
		/// Ajout d'une réponse
		/// </summary>
		/// <param name="answerID"></param>
		/// <param name="appointmentID"></param>
		public static void AddAnswerToReport(EpAnswerVM model,string appointmentID,string userID)
		{
			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
				{
					// Answers are single-choice per question: every earlier result for this
					// question and appointment is deleted first. ExecuteSqlCommand runs at once,
					// before SaveChanges, and EF turns {0} and {1} into SQL parameters.
					dc.Database.ExecuteSqlCommand("DELETE FROM ProtocoledExaminationResults WHERE Prer_QuestionID = {0} AND Prer_AppointmentID = {1}", model.Prpa_QuestionID,appointmentID);

					// A fresh GUID string is the key, and the score is copied from the chosen
					// answer so the summary query can add it up without joining back to the
					// answers.
					dc.ProtocoledExaminationResults.Add(new ProtocoledExaminationResults
					{
						 Prer_ID=Guid.NewGuid().ToString(),
						 Prer_QuestionID=model.Prpa_QuestionID,
						 Prer_AppointmentID=appointmentID,
						 Prer_AnswerID=model.Prpa_ID,
						 Prer_CreatedDate=DateTime.Now,
						 Prer_CreatedBy=userID,
						 Prer_Score=model.Prpa_Score
					});
					//--Mise à jour de la date de création de l'examen clinique du RV
					var app=dc.Appointment.Where(ro=>ro.Appo_ID==appointmentID).FirstOrDefault();
					// Only the first answer saved stamps the appointment with its creator and
					// date; later answers leave them unchanged. If no appointment matches, app is
					// null, the exception is logged and the new row is not saved, but the DELETE
					// above has already run.
					if(string.IsNullOrEmpty(app.Appo_ProtocoledExamICreatedBy))
					{
						app.Appo_ProtocoledExamICreatedBy=userID;
						app.Appo_ProdocoledExamCreatedDate=DateTime.Now;
					}
					
					// Saves the new result row and any appointment stamp together.
					dc.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "AddAnswerToReport", false);
			}
		}

		/// <summary>
		/// Enlèvement d'une réponse
		/// </summary>
		/// <param name="answerID"></param>
		/// <param name="appointmentID"></param>
		public static void RemoveAnswerFromReport(string answerID,string appointmentID)
		{
			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(PodosatDataProvider.MyConnectionString))
				{
					// Only the first result matching this appointment and answer is looked up, so
					// at most one row is removed per call.
					var row=dc.ProtocoledExaminationResults.Where(ro=>ro.Prer_AppointmentID==appointmentID && ro.Prer_AnswerID==answerID).FirstOrDefault();
					if(row!=null)
					{
						// The row is removed by a direct DELETE on its key, so the tracked entity
						// is not marked as deleted.
						dc.Database.ExecuteSqlCommand("DELETE FROM ProtocoledExaminationResults WHERE Prer_ID = {0} ", row.Prer_ID);
					}

					// Nothing tracked was changed, so this save has no effect on the DELETE above.
					dc.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "RemoveAnswerFromReport", false);
			}
		}

		/// <summary>
		/// Pour obttenir le résume d'un option-Affiche dans la boite de dialog au lancement de l'EP
		/// </summary>
		/// <param name="appoID"></param>
		public static List<EPResumeVM> GetEPRresultResume(string appoID)
		{
			try
			{
				// Sums the saved scores per examination header for one appointment, walking
				// result, question, child and header, and labels each header with its French
				// caption from the ep_header family whatever the user's language. Headers with no
				// saved result for the appointment do not appear, and the aliases must match the
				// EPResumeVM property names for SqlQuery to map them.
				string strSql = "SELECT SUM(Prer_Score) AS Score, Preh_MaxScore AS MaxScore, Capt_FR AS Display, Preh_ID AS HeaderID, Capt_Order AS [Order] FROM ProtocoledExaminationResults INNER JOIN ProtocoledExaminationQuestions ON Prer_QuestionID = Preq_ID INNER JOIN ProtocoledExaminationsChild ON Prec_ID = Preq_ChildID INNER JOIN ProtocoledExaminationsHeaders ON Preh_ID = Prec_HeaderID INNER JOIN CustomCaption ON Capt_Code = Preh_Code AND Capt_Family = 'ep_header' WHERE Prer_AppointmentID = @appoID GROUP BY Preh_MaxScore, Preh_ID, Capt_FR, Capt_Order ORDER BY Capt_Order";
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					// A null appointment ID is sent as DBNull; the equality test then matches
					// nothing and the list comes back empty.
					List<EPResumeVM> eresult = dc.Database.SqlQuery<EPResumeVM>(strSql, new SqlParameter("@appoID", (object)appoID ?? DBNull.Value)).ToList();
					return eresult;
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "GetEPRresultResume", false);
				return null;
			}
		}



		/// <summary>
		/// Entête workshop client
		/// </summary>
		/// <returns></returns>
		public static PodosatVersions GetWorkShopClient()
		{
			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					// Without an ordering, which row comes back is up to the database when the
					// table holds more than one; null when it is empty or on error.
					var worshopClient = dc.PodosatVersions.Select(ro => ro).FirstOrDefault();

					return worshopClient;
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "GetWorkShopClient", false);
				return null;
			}
		}

		/// <summary>
		/// Mets le client en mode blackliste (facturation non payée)
		/// </summary>
		/// <param name="blackListed"></param>
		public static void UpdateBlackListInfo(bool blackListed)
		{
			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					// Every row of the table is updated, not just the first one.
					var list = dc.PodosatVersions.Select(ro => ro).ToList();
					foreach (var item in list)
					{
						// Unblocking stores null rather than false, so readers must treat null as
						// not blacklisted.
						if (blackListed)
							item.Vers_Blacklisted = true;
						else
							item.Vers_Blacklisted = null;
					}
					dc.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "UpdateBlackListInfo", false);
			}
		}
	

		/// <summary>
		/// Les piéces associées à un template de projet
		/// </summary>
		/// <param name="templateID"></param>
		/// <returns></returns>
		public static List<WorkshopProjectTemplate_Piece> GetPiecesOfTemplate(string templateID)
		{
			// No try block here: database errors reach the caller instead of being logged. A
			// template with no pieces gives an empty list.
			using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
			{
				var pieces = dc.WorkshopProjectTemplate_Piece.Where(ro => ro.Ptpi_ProjectTemplateID == templateID).ToList();
				return pieces;
			}
		}

		/// <summary>
		/// Tous les projets d'un patient
		/// </summary>
		/// <param name="patientID"></param>
		public static List<WorkShopProjectVM> GetWorkShopProjects(string patientID, string currentLanguage)
		{
			// The language cannot be a SQL parameter because it picks a column name, so it is cut
			// down to letters and digits before being put into the text; for example "FR" selects
			// Capt_FR.
			string lang = new string((currentLanguage ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
			// Proj_BrutStatus keeps the raw status code while Proj_Status becomes its caption
			// text; StatusColor falls back to 'Green' when the status caption has no tag, and
			// soft-deleted projects are left out.
			string strSQL = string.Format("SELECT Proj_ShippingDate, Proj_TransmissionDate, Proj_Name, Proj_ID, Proj_Ref, Proj_Status AS Proj_BrutStatus, Proj_PatientRef, Proj_Date, COALESCE(ccStatus.Capt_Tag, 'Green') AS StatusColor, Proj_Price, Proj_VATIncludedPrice, ccType.Capt_{0} AS Proj_Type, ccSource.Capt_{0} AS Proj_Source, ccStatus.Capt_{0} AS Proj_Status, cb.Prac_FullName AS CreatedUserName, ub.Prac_FullName AS UpdatedUserName, vb.Prac_FullName AS ValidatedUserName, cb.Prac_ProfilID AS CratedByProfilID, cp.Capt_{0} AS Proj_Manifacturing FROM WorkshopProject AS wsp LEFT OUTER JOIN CustomCaption AS ccType ON wsp.Proj_Type = ccType.Capt_Code AND ccType.Capt_Family = 'Proj_Type' LEFT OUTER JOIN CustomCaption AS ccStatus ON wsp.Proj_Status = ccStatus.Capt_Code AND ccStatus.Capt_Family = 'Proj_Status' LEFT OUTER JOIN CustomCaption AS ccSource ON wsp.Proj_Source = ccSource.Capt_Code AND ccSource.Capt_Family = 'Proj_Source' LEFT OUTER JOIN CustomCaption AS cp ON wsp.Proj_ManifacturingType = cp.Capt_Code AND cp.Capt_Family = 'Proj_ManifacturingType' LEFT OUTER JOIN Practitioner AS cb ON Proj_CreatedBy = cb.Prac_ID LEFT OUTER JOIN Practitioner AS ub ON Proj_UpdatedBy = ub.Prac_ID LEFT OUTER JOIN Practitioner AS vb ON Proj_ValidatedBy = vb.Prac_ID WHERE wsp.Proj_PatientID = @patientID AND wsp.Proj_Deleted IS NULL ORDER BY Proj_Date", lang);

			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					List<WorkShopProjectVM> projects = dc.Database.SqlQuery<WorkShopProjectVM>(strSQL, new SqlParameter("@patientID", (object)patientID ?? DBNull.Value)).ToList();
					foreach (var item in projects)
					{


						//1- gérer l'affichage de l'icone panier
						if (item.Proj_BrutStatus=="cancelled" || item.Proj_BrutStatus == "draft" || item.Proj_BrutStatus == "tosend" )
						{
							// The edit and delete icons are shown only for the cancelled, draft
							// and tosend statuses; every other status hides both.
							item.DeleteIconVisibility=Visibility.Visible;
							item.EditIconVisibility = Visibility.Visible;
						}
						else
						{
							item.DeleteIconVisibility=Visibility.Collapsed;
							item.EditIconVisibility = Visibility.Collapsed;
						}
						//---Sprint 56 : Remplacer les date d'expedition et transmission
                        if (item.Proj_BrutStatus =="shipped-by-torravex")
                        {
							// The status caption holds a placeholder that is replaced by the date
							// in dd-MM-yyyy form; with no date the placeholder stays in the text.
							// A status with no caption leaves Proj_Status null, Replace throws,
							// and the whole call returns an empty list.
							if(item.Proj_ShippingDate.HasValue)
                            {
								item.Proj_Status=item.Proj_Status.Replace("__ExpeditionDate__",item.Proj_ShippingDate.Value.ToString("dd-MM-yyyy")) ;
                            }
						}
						else if (item.Proj_BrutStatus == "transmited-to-patient")
						{
							if (item.Proj_TransmissionDate.HasValue)
							{
								item.Proj_Status = item.Proj_Status.Replace("__TransmissionDate__", item.Proj_TransmissionDate.Value.ToString("dd-MM-yyyy"));
							}
						}
					}

					return projects;
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "GetWorkshopProjects", false);
				// Failures give an empty list, so callers cannot tell an error from a patient with
				// no projects.
				return new List<WorkShopProjectVM>();
			}
		}

		/// <summary>
		/// Liste des projets d'un praticien dont le statut est : en progr chez Evderex ou envoyé à Torravex
		/// </summary>
		/// <param name="practitionerID"></param>
		/// <returns></returns>
		public static List<string> GetWorkShopProjectsWatingAtTorravex(string practitionerID)
		{
			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					// Only project IDs are returned: projects of this practitioner that are not
					// soft-deleted and carry one of the two listed status codes.
					List<string> projects = dc.WorkshopProject.Where(ro => ro.Proj_Deleted == null && ro.Proj_PractitionerID == practitionerID && (ro.Proj_Status == "in-progress-at-torravex" || ro.Proj_Status == "senttocapron")).Select(ro=>ro.Proj_ID).ToList();
					return projects;
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "GetWorkShopProjectsWatingAtTorravex", false);
				return new List<string>();
			}
		}


		/// <summary>
		/// Toutes les acquisitions d'un patient (pour projet) - filtrées arec le type de scan!
		/// </summary>
		/// <param name="patientID"></param>
		public static List<AcquisitionVM> GetWorkShopAcquisitions(string patientID, string currentLanguage, string scanType)
		{
			string addQuery = " ";
			// The value "all" drops the scan-type filter; a null scanType is not "all", so it
			// filters on DBNull and returns nothing.
			if (scanType != "all")
			{
				addQuery = "AND Acq_ScanType = @scanType ";
			}
			string lang = new string((currentLanguage ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
			// The language is filtered the same way as in GetWorkShopProjects because it picks the
			// caption column; the inner join on Patient leaves out acquisitions with no matching
			// patient, and results come newest first.
			string strSQL = string.Format("SELECT Acq_ID AS ID, Acq_Title AS Title, Acq_Date AS Date, Pati_FullName AS Patient, Acq_ObjectPath AS ObjectPath, Acq_Source AS ScanSource, Acq_ScanType AS ScanType, Capt_{0} AS AcquisitionSource FROM WorkshopAcquisitions INNER JOIN Patient ON Pati_ID = Acq_PatientID LEFT OUTER JOIN CustomCaption ON Capt_Code = Acq_Source AND Capt_Family = 'Proj_Source' WHERE Acq_Deleted IS NULL AND Acq_PatientID = @patientID " + addQuery + "ORDER BY Acq_Date DESC", lang);

			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					// @scanType is always supplied, even when the filter text does not use it.
					List<AcquisitionVM> acqs = dc.Database.SqlQuery<AcquisitionVM>(strSQL, new SqlParameter("@patientID", (object)patientID ?? DBNull.Value), new SqlParameter("@scanType", (object)scanType ?? DBNull.Value)).ToList();
					return acqs;
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "GetAcquisitions", false);
				return new List<AcquisitionVM>();
			}
		}

		/// <summary>
		/// Toutes les acquisitions d'un patient - filtrées arec le type de scan + Source!
		/// </summary>
		/// <param name="patientID"></param>
		public static List<AcquisitionVM> GetWorkShopAcquisitionsBySource(string patientID, string currentLanguage, string source)
		{
			string lang = new string((currentLanguage ?? string.Empty).Where(char.IsLetterOrDigit).ToArray());
			// Same selection as GetWorkShopAcquisitions, but filtered on the acquisition source
			// instead of the scan type.
			string strSQL = string.Format("SELECT Acq_ID AS ID, Acq_Title AS Title, Acq_Date AS Date, Pati_FullName AS Patient, Acq_ObjectPath AS ObjectPath, Acq_Source AS ScanSource, Acq_ScanType AS ScanType, Capt_{0} AS AcquisitionSource FROM WorkshopAcquisitions INNER JOIN Patient ON Pati_ID = Acq_PatientID LEFT OUTER JOIN CustomCaption ON Capt_Code = Acq_Source AND Capt_Family = 'Proj_Source' WHERE Acq_Deleted IS NULL AND Acq_PatientID = @patientID AND Acq_Source = @source ORDER BY Acq_Date DESC", lang);

			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					List<AcquisitionVM> acqs = dc.Database.SqlQuery<AcquisitionVM>(strSQL, new SqlParameter("@patientID", (object)patientID ?? DBNull.Value), new SqlParameter("@source", (object)source ?? DBNull.Value)).ToList();
					return acqs;
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "GetAcquisitions", false);
				return new List<AcquisitionVM>();
			}
		}

		/// <summary>
		/// Suppression d'une acquisition
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static bool DeleteWorkshopAcquisition(string id)
		{
			// Deletion is soft: the row stays and only Acq_Deleted is set, which the list queries
			// use to hide it.
			using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
			{
				var acq = dc.WorkshopAcquisitions.Where(ro => ro.Acq_ID == id).FirstOrDefault();
				if (acq != null)
				{
					acq.Acq_Deleted = true;
					dc.SaveChanges();
				}

				// True is returned whether or not a row matched, and exceptions are not caught
				// here.
				return true;
			}
		}

		/// <summary>
		/// Mise  à jour du titre d'une acquisition
		/// </summary>
		/// <param name="id"></param>
		/// <param name="title"></param>
		/// <returns></returns>
		public static bool UpdateWorkshopAcquisition(string id, string title)
		{
			using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
			{
				var acq = dc.WorkshopAcquisitions.Where(ro => ro.Acq_ID == id).FirstOrDefault();
				if (acq != null)
				{
					acq.Acq_Title = title;
					dc.SaveChanges();
				}

				// As with deletion, true does not mean a row was found.
				return true;
			}
		}

		/// <summary>
		/// une acquisition
		/// </summary>
		/// <param name="id"></param>
		public static WorkshopAcquisitions GetWorkshopAcquisition(string id)
		{
			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					// No Acq_Deleted filter here, so a soft-deleted acquisition is still returned
					// by ID.
					var acq = dc.WorkshopAcquisitions.Where(ro => ro.Acq_ID == id).FirstOrDefault();
					return acq;
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "GetworkshopAcquisition", false);
				return null;
			}
		}

		/// <summary>
		/// Insertion d'une acquisition
		/// </summary>
		/// <param name="acq"></param>
		public static void InsertWorkshopAcquisition(WorkshopAcquisitions acq)
		{
			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					dc.WorkshopAcquisitions.Add(acq);
					dc.SaveChanges();
				}
			}
			catch (Exception ex)
			{
				// Errors are only logged; the caller gets no sign that the insert failed.
				LogManager.ParseError(ex, "InsertWorkshopAcquisition", false);
			}
		}

		/// <summary>
		/// Insertion d'un projet
		/// </summary>
		/// <param name="project"></param>
		/// <returns>booléen OK/Nok</returns>
		public static bool InsertWorkshopProject(WorkshopProject project)
		{
			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					// Any status set by the caller is replaced: new projects always start as
					// draft.
					project.Proj_Status = "draft";
					// The project is tracked from here, so the changes made below are still picked
					// up by SaveChanges.
					dc.WorkshopProject.Add(project);
					//--on ajoute automatiquement l'info du no de compte client si disponible ds la table patient : site le 17/12/21
					if(project.Proj_ClientAccountNumber==null)
                    {
						// The account number comes from the first PodosatVersions row only when
						// the caller left it null; if that table is empty, pv is null, the call
						// fails and returns false.
						PodosatVersions pv = dc.PodosatVersions.FirstOrDefault();
						project.Proj_ClientAccountNumber = pv.Vers_AccountNumber;
					}

					//--On récupare la source stocké ds l'acqusition associée afin de l'inserer ds le projet (SP41)
					var acquisition = dc.WorkshopAcquisitions.Where(ro => ro.Acq_ID == project.Proj_AcquisitionID).FirstOrDefault();
					if (acquisition != null)
					{
						// When the linked acquisition exists, its source replaces whatever source
						// the project carried.
						project.Proj_Source = acquisition.Acq_Source;
					}
					dc.SaveChanges();
				}

				return true;
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "InsertWorkshopProject", false);
				return false;
			}
		}

		/// <summary>
		/// Un projet par son id
		/// </summary>
		/// <param name="id"></param>
		public static WorkshopProject GetWorkshopProjectByID(string id)
		{
			try
			{
				using (Podosat7Entities dc = new Podosat7Entities(MyConnectionString))
				{
					// The three child collections are loaded in the same query so they can still
					// be read after the context is disposed; each Include string must match a
					// navigation property name exactly, or the query fails and null is returned.
					var proj = dc.WorkshopProject.Include("WorkShopProject_Piece").Include("WorkshopProject_ThermoPieces").Include("WorkhshopProject_HollowingFilling").Where(ro => ro.Proj_ID == id).FirstOrDefault();
					return proj;
				}
			}
			catch (Exception ex)
			{
				LogManager.ParseError(ex, "GetWorkshopProject", false);
				return null;
			}
		}



	}
}
