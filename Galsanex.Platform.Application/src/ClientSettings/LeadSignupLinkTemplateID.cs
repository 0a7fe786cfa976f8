/*
 * Declares a nullable-Guid client setting that selects the template for lead signup links, under
 * Templates. Its key mirrors the portal signup link setting with a "leads" prefix, and no default
 * is given.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class LeadSignupLinkTemplateID : ClientSettingBase<Guid?, LeadSignupLinkTemplateID>
    {
        public override string Title
        {
            get
            {
                return "Lead Signup Link Template";
            }
        }
        public override string Key
        {
            get
            {
                return @"leads.signups.link.templateid";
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
