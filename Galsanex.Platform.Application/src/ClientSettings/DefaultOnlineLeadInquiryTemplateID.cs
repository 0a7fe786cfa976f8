/*
 * Declares a nullable-Guid client setting that selects the default template for online inquiries,
 * filed under Inquiries. Only the title, key and category are overridden, and no default is
 * supplied.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class DefaultOnlineLeadInquiryTemplateID : ClientSettingBase<Guid?, DefaultOnlineLeadInquiryTemplateID>
    {
        public override string Title
        {
            get
            {
                return "Default Online Inquiry Template";
            }
        }
        public override string Key
        {
            get
            {
                return @"leadinquiry.defaultonline";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Inquiries";
            }
        }
    }
}
