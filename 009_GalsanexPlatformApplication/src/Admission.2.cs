#pragma warning disable CS0105 // using directive appeared previously in this namespace
using System.Linq;
using System.Collections.Generic;
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public partial class Admission : GalsanexPlatformObject<Admission, tw_Admission>, IFilterable
    {
        public partial class App : GalsanexCrudApplicationLogic<Admission, tw_Admission, Admission.Full, Guid, App>
        {
            /// <summary>
            /// Returns the extra columns keyed by name, built fresh on each call against the given
            /// Context.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_Admission, object>>> AdditionalSelections(DataContext Context)
            {
                // Computed once per call and captured by every expression below, so all columns
                // share this value no matter when the query runs. Dates are compared as strings
                // with string.Compare, so this value and the stored BeginDate and LeftDate must
                // sort in date order as text.
                var today_str = ClientSettingsHelper.ClientNow().ToProperString();

                // Each entry is translated into a subquery per admission row. The status columns
                // use the latest log entry that begins on or before today. The left status wins
                // only when LeftStatusID is set and LeftDate is empty or not after today. For
                // example, with an entry that began yesterday and has LeftDate tomorrow, the start
                // status shows today and the left status from tomorrow. CurrentlyLeft checks only
                // LeftStatusID, and it is false when no entry has begun yet.
                return new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_Admission, object>>> {

                    { "SearchName", a => a.tw_Student.tw_Person.Firstname + " " + a.tw_Student.tw_Person.Lastname }
                    ,{ "MatriculationStatusID", a =>
                            ( Guid? ) Context.GetTable<tw_AdmissionLog>()
                            .Where(al => al.AdmissionID == a.AdmissionID && string.Compare(al.BeginDate, today_str) <= 0)
                            .OrderByDescending(x => x.BeginDate)
                            .Select( al => (al.LeftStatusID == null ||
                                        (( al.LeftDate != null ) && (al.LeftDate != "") && (string.Compare(al.LeftDate, today_str) > 0))
                                        ? al.MatriculationStatusID
                                        : al.LeftStatusID))
                            .FirstOrDefault()
                    }
                    ,{ "MatriculationStatusTitle", a => Context.GetTable<tw_AdmissionLog>()
                            .Where(al => al.AdmissionID == a.AdmissionID && string.Compare(al.BeginDate, today_str) <= 0)
                            .OrderByDescending(x => x.BeginDate)
                            .Select( al => (al.LeftStatusID == null ||
                                        (( al.LeftDate != null ) && (al.LeftDate != "") && (string.Compare(al.LeftDate, today_str) > 0))
                                        ? al.tw_MatriculationStatusStart.Title
                                        : al.tw_MatriculationStatusLeft.Title ) )
                            .FirstOrDefault()
                    }
                    ,{ "CurrentlyLeft", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where(al => al.AdmissionID == a.AdmissionID && string.Compare(al.BeginDate, today_str) <= 0)
                            .OrderByDescending(x=>x.BeginDate)
                            .Select( al => (bool?) (al.LeftStatusID != null) )
                            .FirstOrDefault() ?? false

                    }
                    ,{ "LastLeftDate", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where( al => al.AdmissionID == a.AdmissionID && al.LeftDate != null && al.LeftDate != "")
                            .OrderByDescending( x => x.LeftDate)
                            .Select( x => x.LeftDate)
                            .FirstOrDefault()

                    }
                    ,{ "NextReadmitDate", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where( al => al.AdmissionID == a.AdmissionID && string.Compare( today_str, al.BeginDate) < 0 )
                            .OrderByDescending(x => x.BeginDate)
                            .Select( x => x.BeginDate)
                            .FirstOrDefault()

                    },
                    {"HasFutureLeft", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where( al => al.AdmissionID == a.AdmissionID && al.LeftDate != null && al.LeftDate != "" )
                            .Where( al => string.Compare( today_str, al.LeftDate) < 0 )
                            .Count() > 0
                                },
                    { "HasFutureReadmit", a =>
                            Context.GetTable<tw_AdmissionLog>()
                            .Where( al => al.AdmissionID == a.AdmissionID && al.LeftStatusID == null )
                            .Where( al => string.Compare(today_str, al.BeginDate) < 0 )
                            .Count() > 0
                        }
                    ,{ "LeadID", a =>
                            Context.GetTable<tw_Lead>().Where( l => l.AdmissionID == (Guid?) a.AdmissionID)
                            .Select( x => x.LeadID)
                            .FirstOrDefault()
                    }
                };
            }
        }
    }
}
