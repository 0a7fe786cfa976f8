/*
 * Declares a bool client setting deciding whether the public inquiry form shows address fields.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class InquiryShowAddresses : ClientSettingBase<bool, InquiryShowAddresses>
    {
        public override string Title
        {
            get
            {
                return "Public Inquiry: Show Addresses";
            }
        }
        public override string Key
        {
            get
            {
                return @"inquiry.addresses.show";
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
        /// The default comes from true.ToString(), which is "True", capitalised. It is the same
        /// form used by the other public inquiry settings.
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
