/*
 * Declares a bool client setting deciding whether people may add a self-applicant inquiry in the
 * portal.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalAllowAddSelfInquiry : ClientSettingBase<bool, PortalAllowAddSelfInquiry>
    {
        public override string Title
        {
            get
            {
                return "Allow people to add self-applicant inquiry in the portal";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.leads.addinquiry.self";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Leads";
            }
        }
        /// <summary>
        /// The default is "false", the opposite of the general add-inquiry setting, whose key is
        /// this one without the trailing ".self".
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "false";
            }
        }
    }
}
