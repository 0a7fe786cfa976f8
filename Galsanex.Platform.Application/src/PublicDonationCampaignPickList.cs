/*
 * Lists public donation campaigns by title, with the campaign ID string as value, and reports
 * itself as public. Its getter always returns true, whatever the setter passes to the base.
 */
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application {
    public class PublicDonationCampaignPickList : PickList {

        public override List<PickListItem> GetItems(object key) {
            List<DonationCampaign> campaigns = DonationCampaign.App.GetPublic();
            return campaigns.Select(x => new PickListItem(x.Title, x.DonationCampaignID.ToString())).ToList();
        }

        public override bool IsPublic { get => true; set => base.IsPublic = value; }
    }

}
