/*
 * Declares a nullable-Guid client setting that selects the template for the public inquiry intro
 * text. Its key starts with "inquiry" while its category is Leads, and it overrides no default.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PublicInquiryIntroTextTemplateID : ClientSettingBase<Guid?, PublicInquiryIntroTextTemplateID>
    {
        public override string Title
        {
            get
            {
                return "Public Inquiry Intro Text Template";
            }
        }
        public override string Key
        {
            get
            {
                return @"inquiry.public.intro.templateid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Leads";
            }
        }
    }
}
