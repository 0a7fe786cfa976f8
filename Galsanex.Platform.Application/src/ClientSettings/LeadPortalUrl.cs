/*
 * Declares a string client setting holding the leads portal URL, filed under Urls beside the admin
 * URL. No default is supplied, so it overrides only title, key and category.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class LeadPortalUrl : ClientSettingBase<string, LeadPortalUrl>
    {
        public override string Title
        {
            get
            {
                return "Leads Portal Url";
            }
        }
        public override string Key
        {
            get
            {
                return @"url.portal.leads";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Urls";
            }
        }
    }
}
