/*
 * Declares the data shape of a payment widget view. Every public property except
 * UnresolvedTransactions is marked as a data field, and attributes on several of them choose how
 * the admin layer shows or edits them. Campaign, fund and appeal identifiers are bound to
 * picklists with the finder turned off. Chart settings (Data, Categories, size and tooltip font)
 * sit beside the payment fields.
 */
namespace Galsanex.Platform.Application.Views
{
    using Common.Admin;
    using Common.Admin.Views;
    using Common.Lib;
    using Common.Lib.Charts;
    using System;
    using System.Collections.Generic;

    public class ExternalPaymentsWidgetView : ViewConfiguration
    {
        [DataField]
        public bool HasUnresolved { get; set; }

        [DataField]
        public Guid PaymentID { get; set; }

        [DataField]
        public Guid PrimaryKeyID { get; set; }

        [DataField]
        public string EditCommand { get; set; }

        [DataField]
        public string EditViewName { get; set; }

        [DataField]
        public Guid DonationID { get; set; }

        [DataField]
        [DonationWidgetShowByPickList]
        public string ShowBy { get; set; }


        /// <summary>
        /// Displayed through the template text rather than as a raw decimal, so the shown value is
        /// formatted by the money helper the template names.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public decimal Amount { get; set; }


        /// <summary>
        /// Both this and PreviousDonationCampaignID draw from the same campaign picklist; being
        /// nullable, an empty value means no campaign is chosen.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(DonationCampaignsNoANYPickList), DisableFinder = true)]
        public Guid? DonationCampaignID { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(DonationCampaignsNoANYPickList), DisableFinder = true)]
        public Guid? PreviousDonationCampaignID { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(Fund.FundPickList), DisableFinder = true)]
        public Guid? DonationFundID { get; set; }

        /// <summary>
        /// Unlike the nullable campaign and fund IDs, this is a plain Guid, so an unset appeal
        /// reads as Guid.Empty rather than null.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), DisableFinder = true)]
        public Guid DonationAppealID { get; set; }

        [DataField]
        [NiceName("Tied To")]
        public string ParentTitle { get; set; }

        [DataField]
        public List<PieChartData> Data { get; set; }

        [DataField]
        public string[] Categories { get; set; }


        /// <summary>
        /// Held as a string even though the display attribute asks for a date-only rendering.
        /// </summary>
        [DataField]
        [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.DateOnly)]
        public string PaymentDate { get; set; }

        [DataField]
        [NiceName("TransactionId from Authnet")]
        public string TransactionId { get; set; }

        [DataField]
        [NiceName("InvoiceNumber in JalmeVo")]
        public string InvoiceNumber { get; set; }

        [DataField]
        public string PaymentType { get; set; }

        [DataField]
        public string otid { get; set; }

        [DataField]
        public string DonationCampaignTitle { get; set; }

        [DataField]
        public string PreviousDonationCampaignTitle { get; set; }

        [DataField]
        public bool IsDashboardWidget { get; set; }


        [DataField]
        public string BarChartWidgetType { get; set; }

        [DataField]
        public int ChartWidth { get; set; }

        [DataField]
        public int ChartHeight { get; set; }

        [DataField]
        public int ChartTooltipFontSize { get; set; }


        /// <summary>
        /// Expression-bodied, so each read builds a fresh StateConfiguration with nothing set on it
        /// here.
        /// </summary>
        public StateConfiguration UnresolvedTransactions => new StateConfiguration();
    }
}
