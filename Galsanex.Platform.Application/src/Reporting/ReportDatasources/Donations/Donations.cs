/*
 * Carries a list of full donations with nullable gift, pledge, paid and overall totals; nothing
 * here computes those totals from DonationList.
 */
namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Donations
{
    using Galsanex.Common.Lib.Validation;
    using System.Collections.Generic;
	using Galsanex.Common.Lib;

    public class Donations
    {
        public decimal? TotalGifts { get; set; }
        public decimal? TotalPledges { get; set; }
        public decimal? TotalPaid { get; set; }
        public decimal? TotalDonations { get; set; }
        public List<Donation.Full> DonationList { get; set; }
    }
}
