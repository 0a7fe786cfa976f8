/*
 * Declares a bool client setting deciding whether leads are used for re-enrollment, filed under
 * Leads.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class UseLeadsForReenrollment : ClientSettingBase<bool, UseLeadsForReenrollment>
    {
        public override string Title
        {
            get
            {
                return "Use Leads for Re-enrollment";
            }
        }
        public override string Key
        {
            get
            {
                return @"leads.use.reenrollment";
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
        /// The default is lowercase "false", so re-enrollment does not go through leads unless
        /// another value is stored under the key.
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
