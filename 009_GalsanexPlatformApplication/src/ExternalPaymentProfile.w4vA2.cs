using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class ExternalPaymentProfile
    {
        public partial class App
        {
            /// <summary>
            /// The person's active payment profiles whose latest log entry is a reported error (a
            /// later entry, such as the one Resolve writes, clears it): that entry per profile,
            /// with its error text and a button opening the profile for resolution.
            /// </summary>
            public static List<ExternalPaymentProfileLog.Full> GetPaymentProfileErrorsForPerson(Guid? PersonID)
            {
                var list = new List<ExternalPaymentProfileLog.Full>();
                if (!PersonID.HasValue) return list;
                foreach (var profile in GetForPerson(PersonID.Value, true))
                {
                    var last = ExternalPaymentProfileLog.App.GetByExternalPaymentProfileID(profile.ExternalPaymentProfileID).PagedData
                        .OrderByDescending(l => l.LogDateTime).FirstOrDefault();
                    if (last == null || !last.Error || last.DoNotReport) continue;

                    last.TypeOfPayment = profile.TypeOfPayment;
                    last.SubType = profile.SubType;
                    last.QuickIdentifier = profile.QuickIdentifier;
                    last.ErrorString = string.Format("{0} {1} ({2}): {3}{4}", profile.SubType, profile.TypeOfPayment, profile.QuickIdentifier, last.Status,
                        string.IsNullOrEmpty(last.Notes) ? "" : " - " + last.Notes);
                    last.AppButtonTitle = "<button style='min-width: 124px; width: auto; min-height: 33px; padding: 0px 8px; margin: 0px;' class='btn btn-app btn-xs btn-danger'>Resolve</button>";
                    last.CommandForAction = "EditForResolution";
                    last.ViewNameForAction = Galsanex.Common.Lib.Extension.GetFullName(typeof(Galsanex.Platform.Application.Views.ExternalPaymentProfileView));
                    list.Add(last);
                }
                return list;
            }
        }
    }
}
