/*
 * Declares a string client setting naming the lead source given to public inquiries, grouped under
 * Leads. No default is supplied, so the string can be unset.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PublicInquiryLeadSource : ClientSettingBase<string, PublicInquiryLeadSource>
    {
        public override string Title
        {
            get
            {
                return "Public Inquiry Lead Source";
            }
        }
        public override string Key
        {
            get
            {
                return @"inquiry.public.lead.source";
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
