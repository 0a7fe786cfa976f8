using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class ProgramGroup
    {
        public partial class App
        {
            /// <summary>
            /// The program groups, by Order, holding an active program offered in a term covering
            /// the date (today, client time, when null): the groups school-day attendance is taken
            /// by on that day.
            /// </summary>
            public static List<ProgramGroup> GetForAttendanceOn(DateTime? Date)
            {
                var day = (Date ?? ClientSettingsHelper.ClientNow()).ToProperString();
                using (var ctx = NewDataContext)
                {
                    var programIDs = from tjp in ctx.tw_TermJoinPrograms
                                     join t in ctx.tw_Terms on tjp.TermID equals t.TermID
                                     join p in ctx.tw_Programs on tjp.ProgramID equals p.ProgramID
                                     where p.Active && string.Compare(t.BeginDate, day) <= 0 && string.Compare(t.EndDate, day) >= 0
                                     select tjp.ProgramID;
                    return ctx.tw_ProgramGroups
                        .Where(pg => ctx.tw_ProgramGroupJoinPrograms.Any(j => j.ProgramGroupID == pg.ProgramGroupID && programIDs.Contains(j.ProgramID)))
                        .OrderBy(pg => pg.Order).ThenBy(pg => pg.Title)
                        .Select(pg => new ProgramGroup(pg)).ToList();
                }
            }

            /// <summary>
            /// Of those groups, the ones with a program the signed-in associate can take attendance
            /// for (Program.App.GetForAttendanceOnForLoggedInAssociate).
            /// </summary>
            public static List<ProgramGroup> GetForAttendanceOnForLoggedInAssociate(DateTime? Date)
            {
                return GetForAttendanceOn(Date)
                    .Where(pg => (Program.App.GetForAttendanceOnForLoggedInAssociate(pg.ProgramGroupID) ?? new List<Program>()).Count > 0)
                    .ToList();
            }
        }
    }
}
