using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class SuperTerm
    {
        public partial class App
        {
            /// <summary>
            /// The academic years holding a term the admission is enrolled in.
            /// </summary>
            private static IQueryable<tw_SuperTerm> enrolled_super_terms(PlatformDataContext ctx, Guid AdmissionID)
            {
                return (from e in ctx.tw_Enrollments
                        join tjp in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals tjp.TermJoinProgramID
                        join t in ctx.tw_Terms on tjp.TermID equals t.TermID
                        join st in ctx.tw_SuperTerms on t.SuperTermID equals st.SuperTermID
                        where e.AdmissionID == AdmissionID
                        select st).Distinct();
            }

            /// <summary>
            /// Of the admission's academic years that have begun by the given date, the latest ones
            /// (as Term.App.GetLatestFor does for terms). Dates are yyyy-MM-dd text.
            /// </summary>
            public static List<SuperTerm> GetLatestFor(Guid AdmissionID, string Date)
            {
                var date = Convert.ToDateTime(Date).ToProperString();
                using (var ctx = NewDataContext)
                {
                    var begun = enrolled_super_terms(ctx, AdmissionID).Where(st => string.Compare(st.BeginDate, date) <= 0).ToList();
                    var latest = begun.Select(st => st.BeginDate).OrderByDescending(d => d).FirstOrDefault();
                    return begun.Where(st => st.BeginDate == latest).OrderBy(st => st.Title).Select(st => new SuperTerm(st)).ToList();
                }
            }

            /// <summary>
            /// The admission's academic years whose begin and end dates cover the given date.
            /// </summary>
            public static List<SuperTerm> GetByDateFor(Guid AdmissionID, string Date)
            {
                var date = Convert.ToDateTime(Date).ToProperString();
                using (var ctx = NewDataContext)
                {
                    return enrolled_super_terms(ctx, AdmissionID)
                        .Where(st => string.Compare(st.BeginDate, date) <= 0 && string.Compare(st.EndDate, date) >= 0)
                        .ToList().OrderBy(st => st.Title).Select(st => new SuperTerm(st)).ToList();
                }
            }
        }
    }
}
