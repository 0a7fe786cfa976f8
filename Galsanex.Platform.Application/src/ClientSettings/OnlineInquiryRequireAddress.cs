/*
 * Declares a bool client setting for requiring an address on online inquiries, grouped under
 * Inquiries. Only the title, key and category are overridden, so no default value is supplied
 * here.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class OnlineInquiryRequireAddress : ClientSettingBase<bool, OnlineInquiryRequireAddress>
    {
        public override string Title
        {
            get
            {
                return "Online Inquiry Require Address";
            }
        }
        public override string Key
        {
            get
            {
                return @"inquiry.online.dob.address";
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
