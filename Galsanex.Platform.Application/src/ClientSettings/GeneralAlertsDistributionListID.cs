/*
 * Declares a nullable-Guid client setting naming the distribution list that general alerts go to,
 * filed under Alerts. It supplies no default, so the list identifier can be absent.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class GeneralAlertsDistributionListID : ClientSettingBase<Guid?, GeneralAlertsDistributionListID>
    {
        public override string Title
        {
            get
            {
                return "Distribution list general alerts are sent to";
            }
        }
        public override string Key
        {
            get
            {
                return @"alerts.general.distributionlistid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Alerts";
            }
        }
    }
}
