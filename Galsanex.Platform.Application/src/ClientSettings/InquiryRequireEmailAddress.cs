/*
 * Declares a bool client setting deciding whether the public inquiry form requires an email
 * address, under Inquiries.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class InquiryRequireEmailAddress : ClientSettingBase<bool, InquiryRequireEmailAddress>
    {
        public override string Title
        {
            get
            {
                return "Public Inquiry: Require Email Address";
            }
        }
        public override string Key
        {
            get
            {
                return @"inquiry.emailaddress.require";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Inquiries";
            }
        }
        /// <summary>
        /// true.ToString() produces "True" with a capital letter, whereas most sibling bool
        /// settings return the lowercase literal "true".
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return true.ToString();
            }
        }
    }
}
