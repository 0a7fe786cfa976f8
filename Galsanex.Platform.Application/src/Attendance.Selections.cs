/*
 * Supplies named extra columns for attendance queries. Each one is an expression tree over a
 * tw_Attendance row. Most of them are correlated lookups into the status and status-group tables
 * of the given DataContext. Only the date column reads the row alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform;
using System.Data.Linq;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class Attendance : GalsanexPlatformObject<Attendance, Data.tw_Attendance>, IFilterable
    {
        public partial class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Attendance, Data.tw_Attendance, Attendance.Full, Guid, Attendance.App>
        {
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_Attendance, object>>> AdditionalSelections(DataContext Context)
            {
                var add_sels = new Dictionary<string, System.Linq.Expressions.Expression<Func<Data.tw_Attendance, object>>>();
                // Finds the group of the arrival status. If no status row matches ArrivalStatusID,
                // FirstOrDefault yields the default group ID.
                add_sels.Add("ArrivalAttendanceStatusGroupID", (a => (Context.GetTable<Data.tw_AttendanceStatus>()).Where(x => x.AttendanceStatusID == a.ArrivalStatusID).Select(x => x.AttendanceStatusGroupID).FirstOrDefault()));
                add_sels.Add("DepartureAttendanceStatusGroupID", (a => (Context.GetTable<Data.tw_AttendanceStatus>()).Where(x => x.AttendanceStatusID == a.DepartureStatusID).Select(x => x.AttendanceStatusGroupID).FirstOrDefault()));
                // Takes two hops, from status to group to ShowTime. The cast to bool? lets "??
                // false" turn a missing group row into false instead of null.
                add_sels.Add("ShowArrivalTime", (a => (bool?)(Context.GetTable<Data.tw_AttendanceStatusGroup>()).Where(x => x.AttendanceStatusGroupID == (Context.GetTable<Data.tw_AttendanceStatus>()).Where(y => y.AttendanceStatusID == a.ArrivalStatusID).FirstOrDefault().AttendanceStatusGroupID).Select(x => x.ShowTime).FirstOrDefault() ?? false));
                add_sels.Add("ShowDepartureTime", (a => (bool?)(Context.GetTable<Data.tw_AttendanceStatusGroup>()).Where(x => x.AttendanceStatusGroupID == (Context.GetTable<Data.tw_AttendanceStatus>()).Where(y => y.AttendanceStatusID == a.DepartureStatusID).FirstOrDefault().AttendanceStatusGroupID).Select(x => x.ShowTime).FirstOrDefault() ?? false));
                // Builds an unpadded month/day/year string. Month 3 and day 7 give "3/7/" followed
                // by the year.
                add_sels.Add("SearchDate", (a => Convert.ToDateTime(a.AttendedOn).Month + "/" + Convert.ToDateTime(a.AttendedOn).Day + "/" + Convert.ToDateTime(a.AttendedOn).Year));
                // Joins the group title and the status title with " - ". A group "Absent" with
                // status "Excused" gives "Absent - Excused".
                add_sels.Add("FullArrivalStatus", (a => (Context.GetTable<Data.tw_AttendanceStatus>()).Where(st => st.AttendanceStatusID == a.ArrivalStatusID).Select(st => st.tw_AttendanceStatusGroup.Title + " - " + st.Title).FirstOrDefault()));
                add_sels.Add("FullDepartureStatus", (a => (Context.GetTable<Data.tw_AttendanceStatus>()).Where(st => st.AttendanceStatusID == a.DepartureStatusID).Select(st => st.tw_AttendanceStatusGroup.Title + " - " + st.Title).FirstOrDefault()));

                // The dictionary keys are the names under which these selections are exposed.
                return add_sels;
            }
        }
    }
}
