/*
 * Declares a nullable-Guid client setting naming the email account used to send volunteer user
 * alerts, under Volunteers. No default is supplied, so the account identifier can be absent.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class VolunteerUserAlertsEmailAccountID : ClientSettingBase<Guid?, VolunteerUserAlertsEmailAccountID>
    {
        public override string Title
        {
            get
            {
                return "Email Account to use when sending Volunteer User Alerts";
            }
        }
        public override string Key
        {
            get
            {
                return @"volunteers.alerts.emailaccountid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Volunteers";
            }
        }
    }
}
