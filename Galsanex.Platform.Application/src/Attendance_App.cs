/*
 * Builds a status summary for an academic year (SuperTerm) and runs a scheduled pre-generation of
 * attendance records. GetDisplayStatusForSuperTerm checks three things in order: that the
 * SuperTerm exists, that both of its dates convert, and that the attendance-taken-for client
 * setting is non-empty. The first failed check appends a single message and nothing else is added.
 * Otherwise it reports school-day problems, course attendance or both, depending on the setting
 * value. PreGenerateAttendance calls PregenerateAttendanceFor for today and then tomorrow, and
 * logs any exception instead of rethrowing it.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Sql;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
namespace Galsanex.Platform.Application
{
    /// <summary>
    /// This class holds code logic that can be accessed by "static" methods.
    /// </summary>
    public partial class Attendance : GalsanexPlatformObject<Attendance, Galsanex.Platform.Application.Data.tw_Attendance>
    {
        public partial class App : GalsanexCrudApplicationLogic<Attendance, Galsanex.Platform.Application.Data.tw_Attendance, Attendance.Full, System.Guid, Attendance.App>
        {
            /// <summary>
            /// Returns HTML-bearing text for display. ShowPregenerate ends up true only when at
            /// least one school day in the year's range is marked Take Daily Attendance and has
            /// zero attendance records.
            /// </summary>
            public static string GetDisplayStatusForSuperTerm(Guid SuperTermID, out bool ShowPregenerate)
            {
                StringBuilder b = new StringBuilder();
                // An out parameter must be assigned on every path, so it is set to false first;
                // each early-message branch then returns with it still false.
                ShowPregenerate = false;
                SuperTerm st = SuperTerm.App.Get(SuperTermID);
                if (st == null)
                {
                    b.Append("The Academic School Year indicated did not exist.");
                }
                else
                {
                    var dtStart = st.BeginDate.ToDateTimeNullable();
                    var dtEnd = st.EndDate.ToDateTimeNullable();
                    // Both dates are needed because they later bound the school-day filter; if
                    // either conversion yields no value, only this message is returned.
                    if (!dtStart.HasValue || !dtEnd.HasValue)
                    {
                        b.Append("Academic Year dates are incomplete.");
                    }
                    else
                    {
                        // Only three values are acted on: SCHOOLDAYONLY, SCHOOLDAYANDCOURSE and
                        // COURSEONLY. Any other non-empty value matches neither branch below, so
                        // the method returns an empty string.
                        string taken_by = ClientSettingBase<string, ClientSettings.AttendanceTakenFor>.GetValue();
                        if (string.IsNullOrEmpty(taken_by))
                        {
                            b.Append("Attendance is not taken by your school.");
                        }
                        else
                        {
                            // SCHOOLDAYANDCOURSE satisfies both this test and the separate test
                            // further down, so it produces both the school-day section and the
                            // course line.
                            if (taken_by == "SCHOOLDAYONLY" || taken_by == "SCHOOLDAYANDCOURSE")
                            {
                                b.Append("<h4>by School Day</h4>");
                                var schooldays = SchoolDay.App.GetStatusesForSuperTerm(SuperTermID);
                                if (schooldays == null || schooldays.Count == 0)
                                {
                                    b.Append("Attendance cannot be taken until School Days are generated.  See above for instructions on generating School Days for this Academic Year.");
                                }
                                else
                                {
                                    // Keeps days whose Date string lies between the year's
                                    // BeginDate and EndDate strings inclusive, using
                                    // String.Compare on the strings rather than on converted
                                    // dates.
                                    var d2 = schooldays.Where(x => String.Compare(x.Date, st.BeginDate) >= 0)
                                        .Where(x => String.Compare(x.Date, st.EndDate) <= 0);
                                    // Each problem list holds at most five formatted days and the
                                    // counter tallies the rest. For example, 8 matching days give
                                    // 5 listed and a count of 3, which renders as "..and 3 more."
                                    var shown_deny = new List<string>();
                                    int count_deny = 0;

                                    var shown_allow = new List<string>();
                                    int count_allow = 0;

                                    foreach (var schoolday in d2)
                                    {
                                        // A day is a "deny" problem when it is marked not to take
                                        // attendance yet has records, and an "allow" problem when
                                        // it is marked to take attendance but has none. Days that
                                        // are consistent fall into neither list.
                                        if (!schoolday.TakeDailyAttendance && schoolday.AttendanceCount > 0)
                                        {
                                            if (shown_deny.Count < 5) shown_deny.Add(String.Format("{0:d} ({1}) ({2} records)", schoolday.Date.ToDateTime(), schoolday.SchoolDayTypeTitle, schoolday.AttendanceCount));
                                            else count_deny++;
                                        }
                                        else if (schoolday.TakeDailyAttendance && schoolday.AttendanceCount == 0)
                                        {
                                            if (shown_allow.Count < 5) shown_allow.Add(String.Format("{0:d} ({1})", schoolday.Date.ToDateTime(), schoolday.SchoolDayTypeTitle));
                                            else count_allow++;
                                        }
                                    }
                                    if (shown_deny.Count > 0)
                                    {
                                        b.AppendFormat("<p><span class=\"tw-strikeout\"></span> Some School Days had Attendance records but the School Day is marked as Do Not Take Daily Attendance:<br/>{0}{1}</p><p class=\"margin-left-20 tw-assessment-note alert alert-info\"><span class=\"text-danger\">Suggested Action:</span>  Use the <strong>School Days</strong> tab below to edit each day and remove its Attendance records.</p>", String.Join(", ", shown_deny), count_deny > 0 ? String.Format(" ..and {0} more.", count_deny) : "");
                                    }
                                    else
                                    {
                                        b.Append("<p><span class=\"tw-ok-check\"></span> There are no School Days marked as Do Not Take Daily Attendance with attendance records.</p>");
                                    }
                                    if (shown_allow.Count > 0)
                                    {
                                        // The same note text also appears in the all-clear branch
                                        // below, so wording changes must be made in both places.
                                        b.AppendFormat("<p><span class=\"tw-strikeout\"></span> Some School Days do not have pre-generated attendance records and are marked Take Daily Attendance:<br/>{0}{1}</p><div class=\"margin-left-20 tw-assessment-note alert alert-info\"><span class=\"text-danger\">Suggested Action:</span>  Click the <strong>Pre-Generate Attendance</strong> button to generate attendance records for all days that lack them.<br /><br />Note: <ul><li>Pre-generating attendance adds a <strong>Present</strong> status for every School Day to all currently enrolled students (minus any days for which attendance has already been taken so don't worry, this won't override any truancies you have already logged).</li><li>If a new student enrolls mid-year, you may re-run the Pre-Generate Attendance function to create a <strong>Present</strong> status for the new student as of the day they enroll and onward.</li><li>Pre-generation of attendance is not necessary to take attendance. As long as attendance is logged for each day of the school year (e.g., someone in the office logs all the attendance for the year whether they do it one day at a time or they enter it in for a week at a time or whatever, as long as it's logged) then all students will get a present status (or other status) anyway on the actual day attendance is taken. A default present status is generated on the fly for every student for every day in which attendance is logged by a staff member. The pre-generation just does this ahead of time for all days in one fell swoop to make taking attendance a little faster (then you only have to worry about overriding the present statuses on days when a student is truant), but it's not necessary.</li><li>Many schools really only care about truancies for reports. For these schools, pre-generating attendance is irrelevant but doesn't hurt either.</li></ul></div>", String.Join(", ", shown_allow), count_allow > 0 ? String.Format(" ... and {0} more.", count_allow) : "");
                                        // This is the only assignment of true to the flag, so the
                                        // pre-generate option is signalled only when some days are
                                        // missing records.
                                        ShowPregenerate = true;
                                    }
                                    else
                                    {
                                        b.Append("<div><span class=\"tw-ok-check\"></span> All School Days have pre-generated attendance records.<br /><br />Note: <ul><li>Pre-generating attendance adds a <strong>Present</strong> status for every School Day to all currently enrolled students (minus any days for which attendance has already been taken so don't worry, this won't override any truancies you have already logged).</li><li>If a new student enrolls mid-year, you may re-run the Pre-Generate Attendance function to create a <strong>Present</strong> status for the new student as of the day they enroll and onward.</li><li>Pre-generation of attendance is not necessary to take attendance. As long as attendance is logged for each day of the school year (e.g., someone in the office logs all the attendance for the year whether they do it one day at a time or they enter it in for a week at a time or whatever, as long as it's logged) then all students will get a present status (or other status) anyway on the actual day attendance is taken. A default present status is generated on the fly for every student for every day in which attendance is logged by a staff member. The pre-generation just does this ahead of time for all days in one fell swoop to make taking attendance a little faster (then you only have to worry about overriding the present statuses on days when a student is truant), but it's not necessary.</li><li>Many schools really only care about truancies for reports. For these schools, pre-generating attendance is irrelevant but doesn't hurt either.</li></ul></div>");
                                    }
                                }
                            }
                            // This test is independent of the school-day branch, so course
                            // attendance is reported even when the school-day section ended early.
                            if (taken_by == "COURSEONLY" || taken_by == "SCHOOLDAYANDCOURSE")
                            {
                                b.Append("Attendance by Course is active and can be entered in the <strong>Attendance</strong> tab in the Course Edit Form.");
                            }
                        }
                    }
                }
                return b.ToString();
            }
            [SystemWorkMethod]
            public static ValidationResultCollection PreGenerateAttendance()
            {
                // Starts from a success result, and the results of each call are merged in with
                // +=.
                ValidationResultCollection vrc = ValidationResultCollection.Success;
                try
                {
                    // Covers today and tomorrow. If the first call throws, the second is skipped,
                    // and the results gathered before the exception are returned.
                    vrc += Attendance.App.PregenerateAttendanceFor(DateTime.Now);
                    vrc += Attendance.App.PregenerateAttendanceFor(DateTime.Now.AddDays(1));
                }
                catch (Exception x)
                {
                    // Any failure while logging is swallowed, so the method always returns vrc and
                    // never throws.
                    try
                    {
                        SystemLog.App.Exception(x);
                    }
                    catch { }
                }
                return vrc;
            }
        }
    }
}
