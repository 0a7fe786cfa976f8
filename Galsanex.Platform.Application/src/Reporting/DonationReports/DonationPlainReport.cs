using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Reporting.DonationReports
{
    /// <summary>
    /// A donation report that came without a designer file: the plain layout over its datasource's
    /// rows, its form a field for each property of the datasource's parameters, where the campaign,
    /// fund, appeal, donor profile and school year are picked from their lists and the donation
    /// choices from theirs, as the tax receipt (DonationTaxReceiptByDonorProfileReport) asks for them.
    /// </summary>
    public abstract class DonationPlainReport : DevExpressReportWrapper
    {
        protected DonationPlainReport()
        {
            ReportNew.PlainDetailLayout.Build(this);
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                return new Dictionary<string, Type>
                {
                    { "CampaignID", typeof(DonationCampaign.DonationCampaignPickList) },
                    { "CampaignIDOpposite", typeof(DonationCampaign.DonationCampaignPickList) },
                    { "DonationCampaignID", typeof(DonationCampaign.DonationCampaignPickList) },
                    { "FundID", typeof(Fund.FundPickList) },
                    { "FundIDOpposite", typeof(Fund.FundPickList) },
                    { "AppealID", typeof(DonationAppeal.DonationAppealPickList) },
                    { "AppealIDOpposite", typeof(DonationAppeal.DonationAppealPickList) },
                    { "DonorProfileID", typeof(DonorProfile.DonorProfilePickList) },
                    { "SuperTermID", typeof(SuperTerm.SuperTermPickList) },
                };
            }
        }

        public override Dictionary<string, List<PickListItem>> RadioGroups
        {
            get
            {
                return new Dictionary<string, List<PickListItem>>
                {
                    { "DonationType", new TopDonorDonationTypesPickList().GetItems(null) },
                    { "AnonymousDonationChoice", new IncludeExcludeOnlyChoicePickList().GetItems(null) },
                    { "InKindChoice", new IncludeExcludeOnlyChoicePickList().GetItems(null) },
                    { "SortByChoice", new TopDonorsChoicePickList().GetItems(null) },
                };
            }
        }
    }
}
