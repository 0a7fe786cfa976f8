/*
 * Declares a bool client setting deciding whether people may add an inquiry from the portal, filed
 * under Leads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalAllowAddInquiry : ClientSettingBase<bool, PortalAllowAddInquiry>
    {
        public override string Title
        {
            get
            {
                return "Allow people to add inquiry in the portal";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.leads.addinquiry";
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
        /// The default is lowercase "true". The self-applicant setting extends this key with
        /// ".self" but defaults to "false".
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "true";
            }
        }
    }
}
