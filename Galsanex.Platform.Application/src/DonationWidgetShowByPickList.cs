/*
 * Offers three grouping choices, Campaign, Fund and Appeal.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class DonationWidgetShowByPickList : PickList {
        /// <summary>
        /// Each constant is both label and stored value, so renaming one changes what is saved as
        /// well as what is shown.
        /// </summary>
        public const string CAMPAIGN = "Campaign";
        public const string FUND = "Fund";
        public const string APPEAL = "Appeal";
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem(CAMPAIGN, CAMPAIGN),
                new PickListItem(FUND, FUND),
                new PickListItem(APPEAL, APPEAL)
            };
        }
    }
}
