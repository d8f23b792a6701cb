/*
 * Checks protocoled exams in PodosatDataProvider. A tree of headers, children, questions and
 * possible answers is seeded once, and answers are recorded per appointment with
 * AddAnswerToReport. Header scores, question texts, checked answers and the result summary are
 * then read back from those answers. Display texts and sort order come from CustomCaption rows
 * matched by family and code, so H3, which has no caption, is not listed. Each test records
 * answers on its own appointment because the seeded tree is shared.
 */
using System;
using System.Linq;
using Xunit;
using P = P7DataCenter.PodosatDataProvider;

namespace P7DataCenter.Tests
{
    public class ProtocoledExamTests : IClassFixture<Database>
    {
        /// <summary>
        /// The flag is static, so it survives the new instance xUnit creates per test; the seed
        /// runs once and both tests share its rows.
        /// </summary>
        static bool seeded;

        public ProtocoledExamTests()
        {
            if (seeded) return;
            seeded = true;
            // The caption id is family plus code, and the order value sets where the labelled item
            // is listed.
            void Caption(string family, string code, short order, string fr) =>
                Database.Add(new CustomCaption { Capt_ID = family + code, Capt_Family = family, Capt_Code = code, Capt_Order = order, Capt_FR = fr });
            Database.Add(new ProtocoledExaminationsHeaders { Preh_ID = "H1", Preh_Code = "h1", Preh_MaxScore = 10, InfoLink = "link" });
            Database.Add(new ProtocoledExaminationsHeaders { Preh_ID = "H2", Preh_Code = "h2", Preh_MaxScore = 4 });
            Database.Add(new ProtocoledExaminationsHeaders { Preh_ID = "H3", Preh_Code = "nocaption" });
            Caption("ep_header", "h1", 2, "Posture");
            Caption("ep_header", "h2", 1, "Balance");
            Database.Add(new ProtocoledExaminationsChild { Prec_ID = "C1", Prec_HeaderID = "H1", Prec_Code = "c1" });
            Database.Add(new ProtocoledExaminationsChild { Prec_ID = "C2", Prec_HeaderID = "H2", Prec_Code = "c2" });
            Caption("ep_child", "c1", 1, "Standing");
            Caption("ep_child", "c2", 1, "Walking");
            Database.Add(new ProtocoledExaminationQuestions { Preq_ID = "Q1", Preq_ChildID = "C1", Preq_Code = "q1" });
            Database.Add(new ProtocoledExaminationQuestions { Preq_ID = "Q2", Preq_ChildID = "C1", Preq_Code = "q2" });
            Caption("ep_question", "q1", 2, "Knees?");
            Caption("ep_question", "q2", 1, "Hips?");
            // Each answer's caption order equals its score, so the answers list by score.
            foreach (var (id, q, score, text) in new[] { ("A1", "Q1", 3, "Valgus"), ("A2", "Q1", 5, "Varus"), ("A3", "Q2", 2, "Tilted") })
            {
                Database.Add(new ProtocoledExaminationPossibleAnswers { Prpa_ID = id, Prpa_QuestionID = q, Prpa_Code = id.ToLower(), Prpa_Score = score });
                Caption("ep_possible_answer", id.ToLower(), (short)score, text);
            }
            Database.Add(new Appointment { Appo_ID = "ap1" });
            Database.Add(new Appointment { Appo_ID = "ap2" });
        }

        /// <summary>
        /// Picks the answer view model for one possible answer, as the provider shows it for that
        /// question and appointment.
        /// </summary>
        static Models.EpAnswerVM Answer(string question, string id, string appo) => P.GetEpAnswers("fr", question, appo).Single(a => a.Prpa_ID == id);

        [Fact]
        public void AnsweredExamIsReadThroughHeadersChildrenQuestionsAndResume()
        {
            P.AddAnswerToReport(Answer("Q1", "A1", "ap1"), "ap1", "u1");
            P.AddAnswerToReport(Answer("Q2", "A3", "ap1"), "ap1", "u1");

            var headers = P.GetEPHeaders("fr", "ap1");
            // H2 comes first because its caption order is 1 against 2 for H1.
            Assert.Equal(new[] { "H2", "H1" }, headers.Select(h => h.Preh_ID));
            var h1 = headers[1];
            // A1 scores 3 and A3 scores 2, and both sit under C1 of H1. That gives H1 a score of 5
            // and a coefficient of 5 / 10 = 0.5.
            Assert.Equal(("Posture", 5, 10, 0.5m, "link"), (h1.Display, h1.CalculatedScore, h1.Preh_MaxScore, h1.ResponseCoef, h1.InfoLink));
            // H2 has no answers, so its score is null and its coefficient is 0.
            Assert.Equal((null, 0m), (headers[0].CalculatedScore, headers[0].ResponseCoef));

            var child = Assert.Single(P.GetEPChildren("fr", "H1"));
            Assert.Equal(("C1", "Standing"), (child.Prec_ID, child.Display));

            var questions = P.GetEpQuestions("fr", "C1", "ap1");
            // Questions list by caption order, q2 before q1, each with the score and text of its
            // recorded answer.
            Assert.Equal(new[] { ("Q2", "Hips?", 2, "Tilted"), ("Q1", "Knees?", 3, "Valgus") },
                questions.Select(q => (q.Preq_ID, q.Display, q.Score.Value, q.ResponseText)));

            var answers = P.GetEpAnswers("fr", "Q1", "ap1");
            Assert.Equal(new[] { ("A1", "Valgus", 3, true), ("A2", "Varus", 5, false) },
                answers.Select(a => (a.Prpa_ID, a.Display, a.Prpa_Score.Value, a.Checked)));

            // Only H1 has answers on ap1, so the summary holds it alone, with its caption order 2.
            var resume = Assert.Single(P.GetEPRresultResume("ap1"));
            Assert.Equal(("H1", "Posture", 5, 10, (short)2), (resume.HeaderID, resume.Display, resume.Score.Value, resume.MaxScore.Value, resume.Order.Value));
            // Recording an answer also stamps the user on the appointment.
            using (var db = Database.Context())
                Assert.Equal("u1", db.Appointment.Single(a => a.Appo_ID == "ap1").Appo_ProtocoledExamICreatedBy);
        }

        [Fact]
        public void ReansweringReplacesTheAnswerAndRemovingOneLowersTheScore()
        {
            P.AddAnswerToReport(Answer("Q1", "A1", "ap2"), "ap2", "u2");
            // A2 answers Q1 again and replaces A1 rather than adding to it: 5 from A2 plus 2 from
            // A3 gives 7.
            P.AddAnswerToReport(Answer("Q1", "A2", "ap2"), "ap2", "u2");
            P.AddAnswerToReport(Answer("Q2", "A3", "ap2"), "ap2", "u2");
            Assert.Equal(7, P.GetCalculatedScoreOfEPHeader("H1", "ap2"));
            Assert.False(Answer("Q1", "A1", "ap2").Checked);

            // Removing A2 leaves only A3's 2, and the summary follows.
            P.RemoveAnswerFromReport("A2", "ap2");
            Assert.Equal(2, P.GetCalculatedScoreOfEPHeader("H1", "ap2"));
            Assert.Equal(2, P.GetEPRresultResume("ap2").Single().Score);
            P.RemoveAnswerFromReport("A3", "ap2");
            // With no answers left, the score is null rather than 0 and the header drops out of
            // the summary.
            Assert.Null(P.GetCalculatedScoreOfEPHeader("H1", "ap2"));
            Assert.Empty(P.GetEPRresultResume("ap2"));
        }
    }
}
