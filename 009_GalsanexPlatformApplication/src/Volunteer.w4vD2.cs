using System;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
  public partial class Volunteer
  {
    public partial class App
    {
      /// <summary>
      /// The logged-in volunteer's totals for the year starting at the given date: minutes of
      /// completed signups, of misc. work log entries clocked out in that year, both together, and
      /// of signups made in that year that are still open (not completed, excused or withdrawn).
      /// </summary>
      public static VolunteerTotalsShape GetTotalsForLoggedIn(string CheckOneYearFromDate)
      {
        var volunteer = GetLoggedIn();
        if (volunteer == null) return null;

        var from = Convert.ToDateTime(CheckOneYearFromDate);
        var to = from.AddYears(1);

        using (var ctx = NewDataContext)
        {
          var signups = ctx.tw_VolunteerSignups.Where(vs => vs.VolunteerID == volunteer.VolunteerID);
          var signupMinutes = signups.Where(vs => vs.CompletedOn >= from && vs.CompletedOn < to).Sum(vs => (int?)vs.NumberOfMinutes) ?? 0;
          var outstanding = signups.Where(vs => vs.CompletedOn == null && vs.ExcusedOn == null && vs.WithdrawnOn == null && vs.Created >= from && vs.Created < to).Sum(vs => (int?)vs.NumberOfMinutes) ?? 0;
          var miscMinutes = ctx.tw_VolunteerWorkLogMiscs.Where(m => m.VolunteerID == volunteer.VolunteerID && m.ClockedOut >= from && m.ClockedOut < to).Sum(m => (int?)m.MinutesWorked) ?? 0;

          return new VolunteerTotalsShape
          {
            VolunteerTotalsTitle = string.Format("{0:d} - {1:d}", from, to),
            CheckOneYearFromDate = CheckOneYearFromDate,
            TotalSignupsOnly = signupMinutes,
            TotalSignupsOnlyDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(signupMinutes),
            TotalMisc = miscMinutes,
            TotalMiscDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(miscMinutes),
            TotalOverallCompleted = signupMinutes + miscMinutes,
            TotalOverallCompletedDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(signupMinutes + miscMinutes),
            Outstanding = outstanding,
            OutstandingDisplay = DateTimeHelper.MakeHumanTimeSpanFromMinutesOmitLeadingZeros(outstanding)
          };
        }
      }
    }
  }
}
