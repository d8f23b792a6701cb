/*
 * Reads protocoled-examination headers and their child items for display, joining each to its
 * caption rows by code and ordering by caption order. Header rows also carry a score summed from
 * the score view for one appointment. They also carry a response coefficient, which is that score
 * divided by the header's maximum. Display text is filled in after the query by
 * GetCaptionByFamilyAndCode for the given language. Each method opens its own entity context, so
 * the per-row helper calls open further contexts.
 */
using P7DataCenter.Models;
using PodosatLogManager;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace P7DataCenter
{
  public partial class PodosatDataProvider
  {
    #region EP Header

    public static List<EpHeaderVM> GetEPHeaders(string language, string appointmentID)
    {
      try
      {
        using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
        {
          // The join yields one row per matching caption, so a code with several ep_header
          // captions produces several header items.
          List<EpHeaderVM> res = context.ProtocoledExaminationsHeaders
            .Join(
                  context.CustomCaption,
                  ro => ro.Preh_Code,
                  cc => cc.Capt_Code,
                  (ro, cc) => new
                  {
                    ro,
                    cc
                  })
            .Where(h => h.cc.Capt_Family == "ep_header")
            .OrderBy(h => h.cc.Capt_Order)
            .Select(h => new EpHeaderVM
            {
              Preh_ID = h.ro.Preh_ID,
              Preh_Code = h.ro.Preh_Code,
              Preh_MaxScore = h.ro.Preh_MaxScore,
              CalculatedScore = context.VProtocoledExamenScore.Where(y => y.Preh_ID == h.ro.Preh_ID && y.Prer_AppointmentID == appointmentID).Sum(x => x.Prer_Score),
              InfoLink = h.ro.InfoLink
            }).ToList();

          // Caption and coefficient are computed per item after ToList, each with separate
          // queries; the coefficient re-runs the same score sum already stored in CalculatedScore.
          foreach (EpHeaderVM item in res)
          {
            item.Display = GetCaptionByFamilyAndCode(language, "ep_header", item.Preh_Code);
            item.ResponseCoef = GetResponseCoef(item.Preh_ID, appointmentID);
          }

          return res;
        }
      }
      catch (Exception _e)
      {
        // Any failure, including one thrown by the per-item helpers, is logged and reported as
        // null rather than as an empty list.
        LogManager.ParseError(_e, "GetEPHeaders", false);
        return null;
      }
    }

    public static int? GetCalculatedScoreOfEPHeader(string headerID, string appointmentID)
    {
      using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
      {
        // SQL SUM over no matching rows gives null, so an appointment with no recorded scores
        // returns null, not 0.
        return context.VProtocoledExamenScore.Where(ro => ro.Preh_ID == headerID && ro.Prer_AppointmentID == appointmentID).Sum(x => x.Prer_Score);
      }
    }

    public static decimal GetResponseCoef(string headerID, string appointmentID)
    {
      // Exceptions are not caught here; when called from GetEPHeaders they reach that method's
      // handler.
      using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
      {
        // The header's score for this appointment as a share of its maximum score.
        int? max = context.ProtocoledExaminationsHeaders.Where(ro => ro.Preh_ID == headerID).Select(ro => ro.Preh_MaxScore).FirstOrDefault();
        int? score = GetCalculatedScoreOfEPHeader(headerID, appointmentID);
        // Example: a score of 6 and a max of 8 give 0.75; a missing header, a max of 0 or below,
        // or no scores give 0.
        return max > 0 && score != null ? (decimal)score.Value / max.Value : 0;
      }
    }

    #endregion

    #region EP Child

    public static List<EpChildVM> GetEPChildren(string language, string headerID)
    {
      try
      {
        using (Podosat7Entities context = new Podosat7Entities(MyConnectionString))
        {

          // Children are filtered by header only, with no appointment, and come back in caption
          // order.
          List<EpChildVM> res = context.ProtocoledExaminationsChild
            .Join(
                  context.CustomCaption,
                  ro => ro.Prec_Code,
                  cc => cc.Capt_Code,
                  (ro, cc) => new
                  {
                    ro,
                    cc
                  })
            .Where(h => h.ro.Prec_HeaderID == headerID && h.cc.Capt_Family == "ep_child")
            .OrderBy(h => h.cc.Capt_Order)
            .Select(h => new EpChildVM
            {
              Prec_ID = h.ro.Prec_ID,
              Prec_HeaderID = h.ro.Prec_HeaderID,
              Prec_Code = h.ro.Prec_Code
            }).ToList();

          foreach (EpChildVM item in res)
          {
            item.Display = GetCaptionByFamilyAndCode(language, "ep_child", item.Prec_Code);
          }

          return res;
        }
      }
      catch (Exception _e)
      {
        LogManager.ParseError(_e, "GetEPChildren", false);
        return null;
      }
    }

    #endregion
  }
}
