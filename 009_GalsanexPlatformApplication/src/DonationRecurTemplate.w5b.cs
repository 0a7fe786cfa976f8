using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class DonationRecurTemplate
    {
        public partial class App : GalsanexCrudApplicationLogic<DonationRecurTemplate, tw_DonationRecurTemplate, DonationRecurTemplate.Full, Guid, App>
        {
            /// <summary>
            /// The titles of the recurring gift's campaign, appeal and fund (null where it has none).
            /// </summary>
            public static Tuple<string, string, string> GetCampaignAppealFund(Guid DonationRecurTemplateID)
            {
                var t = GetFull(DonationRecurTemplateID);
                if (t == null)
                    return Tuple.Create<string, string, string>(null, null, null);
                return Tuple.Create(t.DonationCampaignTitle, t.DonationAppealTitle, t.FundTitle);
            }
        }
    }
}
