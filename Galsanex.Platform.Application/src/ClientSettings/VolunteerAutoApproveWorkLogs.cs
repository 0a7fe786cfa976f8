/*
 * Declares a bool client setting deciding whether volunteer work logs are approved automatically,
 * under Volunteers. Only its title, key and category are overridden, so no default value is given
 * here.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class VolunteerAutoApproveWorkLogs : ClientSettingBase<bool, VolunteerAutoApproveWorkLogs>
    {
        public override string Title
        {
            get
            {
                return "Auto Approve Work Logs?";
            }
        }
        public override string Key
        {
            get
            {
                return @"volunteers.worklogs.autoapprove";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Volunteers";
            }
        }
    }
}
