using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public partial class Admission
    {
        public partial class App
        {
            /// <summary>
            /// The student's admissions with at least one log, each with its logs (newest first) and
            /// its latest log. Log dates are yyyy-MM-dd text, so they compare as text.
            /// </summary>
            static List<Full> GetWithLogs(Guid StudentID)
            {
                var admissions = GetByStudentID(StudentID).PagedData ?? new List<Full>();
                foreach (var a in admissions)
                {
                    a.Logs = AdmissionLog.App.GetListForUI(a.AdmissionID);
                    a.LatestAdmissionLog = a.Logs.FirstOrDefault();
                }
                return admissions.Where(a => a.LatestAdmissionLog != null).ToList();
            }

            static bool HasBegun(Full a, string today) { return a.Logs.Any(l => string.Compare(l.BeginDate, today) <= 0); }

            static bool IsOpenOn(Full a, string today)
            {
                return a.Logs.Any(l => string.Compare(l.BeginDate, today) <= 0 && (string.IsNullOrEmpty(l.LeftDate) || string.Compare(l.LeftDate, today) > 0));
            }

            /// <summary>
            /// The student's admissions open today: a log began on or before today and has not left yet.
            /// </summary>
            public static List<Full> GetCurrentlyOpenFor(Guid StudentID)
            {
                var today = ClientSettingsHelper.ClientNow().ToProperString();
                return GetWithLogs(StudentID).Where(a => IsOpenOn(a, today)).ToList();
            }

            /// <summary>
            /// The student's admissions that began in the past and are closed today.
            /// </summary>
            public static List<Full> GetPastClosed(Guid StudentID)
            {
                var today = ClientSettingsHelper.ClientNow().ToProperString();
                return GetWithLogs(StudentID).Where(a => HasBegun(a, today) && !IsOpenOn(a, today)).ToList();
            }

            /// <summary>
            /// The student's admission that begins soonest after today, or null when none is waiting.
            /// </summary>
            public static Full GetFirstFutureAdmission(Guid StudentID)
            {
                var today = ClientSettingsHelper.ClientNow().ToProperString();
                return GetWithLogs(StudentID).Where(a => !HasBegun(a, today)).OrderBy(a => a.Logs.Min(l => l.BeginDate)).FirstOrDefault();
            }
        }
    }
}
