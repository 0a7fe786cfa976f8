/*
 * Declares a bool client setting deciding whether the public inquiry form shows the heard-about
 * question.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class InquiryShowHeardAbout : ClientSettingBase<bool, InquiryShowHeardAbout>
    {
        public override string Title
        {
            get
            {
                return "Public Inquiry: Show Heard About";
            }
        }
        public override string Key
        {
            get
            {
                return @"inquiry.heardabout.show";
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
        /// true.ToString() gives "True". This matches the email and address inquiry settings but
        /// not the lowercase literals used elsewhere.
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
