using System;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class SchoolDay
    {
        public partial class App
        {
            /// <summary>
            /// The school day on the given date (today, client time, when null) of the academic
            /// year or term whose dates cover it; null when there is none. Dates are yyyy-MM-dd
            /// text and compare as text.
            /// </summary>
            public static SchoolDay.Full TodayForTerm(DateTime? Day)
            {
                var day = (Day ?? ClientSettingsHelper.ClientNow()).ToProperString();
                using (var ctx = NewDataContext)
                {
                    var superTermIDs = ctx.tw_SuperTerms.Where(st => string.Compare(st.BeginDate, day) <= 0 && string.Compare(st.EndDate, day) >= 0).Select(st => st.SuperTermID);
                    var termIDs = ctx.tw_Terms.Where(t => string.Compare(t.BeginDate, day) <= 0 && string.Compare(t.EndDate, day) >= 0).Select(t => t.TermID);
                    return search_query(ctx, null)
                        .Where(sd => sd.Date == day && (superTermIDs.Contains(sd.ParentID) || termIDs.Contains(sd.ParentID)))
                        .FirstOrDefault();
                }
            }
        }
    }
}
