using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Offers the public donation appeals for the campaign passed as DonationCampaignID, plus the
    /// other public appeals returned by GetPublic.
    /// </summary>
    public class PublicDonationAppealPickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = (key as Common.Lib.ParameterDictionary) ?? new Common.Lib.ParameterDictionary();

            //Is there a campaign?
            var campaignID = parms.GetValueOr("DonationCampaignID", (System.Guid?)null); //<-- I pass in the FK to the Campaign in the popup to narrow the results

            var items = DonationAppeal.App.GetPublic(campaignID); //<-- I filter them down to the items for the campaign if they exist, plus all the other items
            
            // Only appeals tied to the requested campaign get the suffix, e.g. "Gala (Spring
            // Campaign)". With no campaign given, no label gets one.
            return items.Select(x => new PickListItem(x.DonationCampaignID != null && x.DonationCampaignID == campaignID ? string.Format("{0} ({1} Campaign)", x.Title, x.DonationCampaignTitle) : x.Title, x.DonationAppealID.ToString())).ToList();
        }

        /// <summary>
        /// The getter always reports public; a value set here reaches the base but is not read back
        /// by this getter.
        /// </summary>
        public override bool IsPublic
        {
            get
            {
                return true;
            }
            set
            {
                base.IsPublic = value;
            }
        }
    }
}
