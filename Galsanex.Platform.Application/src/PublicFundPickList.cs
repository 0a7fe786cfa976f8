using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Offers the public funds for the campaign passed as DonationCampaignID, alongside the other
    /// public funds returned by GetPublic.
    /// </summary>
    public class PublicFundPickList : PickList {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = (key as Common.Lib.ParameterDictionary) ?? new Common.Lib.ParameterDictionary();

            //Is there a campaign?
            var campaignID = parms.GetValueOr("DonationCampaignID", (System.Guid?)null); //<-- I pass in the FK to the Campaign in the popup to narrow the results

            var items = Fund.App.GetPublic(campaignID); //<-- I filter them down to the items for the campaign if they exist, plus all the other items
            
            // The campaign suffix appears only when the fund's campaign equals the requested one.
            // A null campaign never matches, so its labels stay plain.
            return items.Select(x => new PickListItem(x.DonationCampaignID != null && x.DonationCampaignID == campaignID ? string.Format("{0} ({1} Campaign)", x.Title, x.DonationCampaignTitle) : x.Title, x.FundID.ToString())).ToList();
        }

        /// <summary>
        /// The getter always returns true; a value assigned here is passed to the base but not read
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
