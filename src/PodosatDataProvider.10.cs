/*
 * Builds the list of protocoled examination questions for one child ID and one appointment, each
 * with its display caption, summed score and answer text. One query joins questions to their
 * "ep_question" captions for ordering and totals the scores per question. A loop then fills the
 * display and answer text with caption lookups and further queries for each question. Any failure
 * is logged and the caller gets null instead of a partial list.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Entity;
using System.Data;
using PodosatLogManager;
using P7DataCenter.Models;
using System.Collections.Generic;

namespace P7DataCenter
{
    public partial class PodosatDataProvider
    {

        #region Protocoled Examinations

        public static List<EpQuestionVM> GetEpQuestions(string language, string childID, string appointmentID)
        {
            try
            {
                using (var dc = new Podosat7Entities(MyConnectionString))
                {
                    // The caption join is used only to filter and order by Capt_Order; the shown
                    // text comes later from GetCaptionByFamilyAndCode in the requested language.
                    var res = dc.ProtocoledExaminationQuestions
                        .Join(dc.CustomCaption, ro => ro.Preq_Code, cc => cc.Capt_Code, (ro, cc) => new { ro, cc })
                        .Where(obj => obj.ro.Preq_ChildID == childID && obj.cc.Capt_Family == "ep_question")
                        .OrderBy(obj => obj.cc.Capt_Order)
                        .Select(obj => new EpQuestionVM()
                        {
                            Preq_ID = obj.ro.Preq_ID,
                            Preq_ChildID = obj.ro.Preq_ChildID,
                            Preq_Code = obj.ro.Preq_Code,
                            Score = dc.ProtocoledExaminationResults
                                    .Where(x => x.Prer_QuestionID == obj.ro.Preq_ID && x.Prer_AppointmentID == appointmentID)
                                    .Sum(ro => ro.Prer_Score)
                        })
                        .ToList();

                    foreach(var item in res)
                    {
                        item.Display = GetCaptionByFamilyAndCode(language, "ep_question", item.Preq_Code);
                        // Only the first result row for this question and appointment sets the
                        // answer text, while Score above adds up every such row.
                        var response = dc.ProtocoledExaminationResults.Where(x => x.Prer_QuestionID == item.Preq_ID && x.Prer_AppointmentID == appointmentID).FirstOrDefault();
                        // With no recorded result, ResponseText keeps its default value.
                        if(response != null)
                        {

                            var answer = dc.ProtocoledExaminationPossibleAnswers.Where(ro => ro.Prpa_ID == response.Prer_AnswerID).FirstOrDefault();
                            if (answer != null)
                            {
                                var responseText = GetCaptionByFamilyAndCode(language, "ep_possible_answer", answer.Prpa_Code);

                                item.ResponseText = responseText;
                            }
                        }
                        
                        
                    }

                    return res;
                }
            }
            catch (Exception ex)
            {
                LogManager.ParseError(ex, "GetEPQuestions", false);
                // Errors are not rethrown, so callers must check for null.
                return null;
            }
        }

        #endregion
    }
}
