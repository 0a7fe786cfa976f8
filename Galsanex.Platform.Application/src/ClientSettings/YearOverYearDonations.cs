/*
 * Boolean client setting under key dashboard.donations.yearoveryear in the Portal category that
 * controls the year-over-year donations display. Its database default is "false".
 */
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class YearOverYearDonations : ClientSettingBase<bool, YearOverYearDonations>
    {
        public override string Title => "Show Year Over Year Donations";
        public override string Key => "dashboard.donations.yearoveryear";
        public override string CategoryTitle => "Portal";
        public override string DefaultValueForDatabase => "false";
    }
}
