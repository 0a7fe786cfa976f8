/*
 * Declares a bool client setting recording whether the client uses the health permissions
 * sub-system.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthPermissionsUsedByClient : ClientSettingBase<bool, HealthPermissionsUsedByClient>
    {
        public override string Title
        {
            get
            {
                return "Client uses the Health Permissions sub-system";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.healthinfo.permission.used";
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
        /// The default is lowercase "true", so permissions start enabled. Unlike conditions,
        /// medication and vaccination, there is no matching upload setting for permissions.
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
