/*
 * Declares a bool client setting recording whether the client uses the health conditions
 * sub-system.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthConditionsUsedByClient : ClientSettingBase<bool, HealthConditionsUsedByClient>
    {
        public override string Title
        {
            get
            {
                return "Client uses the Health Conditions sub-system";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.healthinfo.condition.used";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Health Info";
            }
        }
        /// <summary>
        /// The default is lowercase "true", the same as the other "used by client" health settings,
        /// so the sub-system starts enabled.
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
