using System;
using System.Data.Linq.Mapping;

namespace Galsanex.Platform.Application.Data
{
    /// <summary>
    /// Maps to the view dbo.pCampaignDonationPage that the donation widgets chart: one row per
    /// donation or recurring template of a campaign, with its type, amounts and balances.
    /// </summary>
    [Table(Name = "dbo.pCampaignDonationPage")]
    public partial class pCampaignDonationPage
    {
        [Column(DbType = "NVarChar(50)")]
        public string DonationType { get; set; }

        [Column(DbType = "Money")]
        public decimal? Amount { get; set; }

        [Column(DbType = "Money")]
        public decimal? Paid { get; set; }

        [Column(DbType = "NVarChar(50)")]
        public string DonatedOn { get; set; }

        [Column(DbType = "NVarChar(50)")]
        public string CanceledDate { get; set; }

        [Column(DbType = "NVarChar(50)")]
        public string ExpiredDate { get; set; }

        [Column(DbType = "Money")]
        public decimal? UnpaidOverdue { get; set; }

        [Column(DbType = "Money")]
        public decimal? UnpaidFuture { get; set; }

        [Column(DbType = "Money")]
        public decimal? TotalProjectedLeft { get; set; }

        [Column(DbType = "Money")]
        public decimal? TotalProjected { get; set; }
    }

    /// <summary>
    /// One row of dbo.WidgetDashboards_GetMonthRanges: the first day of a month and its name.
    /// </summary>
    public partial class WidgetDashboards_GetMonthRangesResult
    {
        [Column(DbType = "DateTime NOT NULL")]
        public DateTime month { get; set; }

        [Column(DbType = "NVarChar(50)")]
        public string month_name { get; set; }
    }
}
