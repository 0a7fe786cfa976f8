using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public partial class Enrollment
    {
        public partial class App
        {
            /// <summary>
            /// The admission's enrollments in terms that begin after the given date: the ones a
            /// graduation or attrition on that date leaves in the future (the change-status form
            /// lists them). Term dates are stored as yyyy-MM-dd text, so they compare as text.
            /// </summary>
            public static List<Full> GetFutureEnrollmentsFor(Guid AdmissionID, string Date)
            {
                var date = Convert.ToDateTime(Date).ToProperString();
                List<Guid> futureTermIDs;
                using (var ctx = Enrollment.NewDataContext)
                    futureTermIDs = ctx.tw_Terms.Where(t => string.Compare(t.BeginDate, date) > 0).Select(t => t.TermID).ToList();
                return GetByAdmissionID(AdmissionID).PagedData.Where(e => e.TermID.HasValue && futureTermIDs.Contains(e.TermID.Value)).ToList();
            }
        }
    }
}
