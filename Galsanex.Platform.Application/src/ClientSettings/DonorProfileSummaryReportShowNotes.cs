/*
 * Declares a bool client setting deciding whether notes show in the donor profile summary report.
 * Its key sits under a "reports" prefix while its category is Donations, and no default override
 * is given.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DonorProfileSummaryReportShowNotes : ClientSettingBase<bool, DonorProfileSummaryReportShowNotes>
    {
        public override string Title
        {
            get
            {
                return "Donor Profile Summary Report: Show Notes?";
            }
        }
        public override string Key
        {
            get
            {
                return @"reports.donorprofilesummary.shownotes";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Donations";
            }
        }
    }
}
