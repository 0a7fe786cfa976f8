/*
 * Declares a nullable-Guid client setting for the associate app role used for advisors, listed
 * under the Portal category. Beyond title, key and category it overrides nothing, so the rest of
 * its behaviour comes from ClientSettingBase.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class AssociateAdvisorAppRoleTypeID : ClientSettingBase<Guid?, AssociateAdvisorAppRoleTypeID>
    {
        public override string Title
        {
            get
            {
                return "Associate App Role for Advisors";
            }
        }
        public override string Key
        {
            get
            {
                return @"associates.advisor.id";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Portal";
            }
        }
    }
}
