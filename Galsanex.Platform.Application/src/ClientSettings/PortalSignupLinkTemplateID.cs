/*
 * Declares a nullable-Guid client setting that selects the template for portal signup links, under
 * Templates. It pairs with the lead signup link setting and supplies no default Guid.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalSignupLinkTemplateID : ClientSettingBase<Guid?, PortalSignupLinkTemplateID>
    {
        public override string Title
        {
            get
            {
                return "Portal Signup Link Template";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.signups.link.templateid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Templates";
            }
        }
    }
}
