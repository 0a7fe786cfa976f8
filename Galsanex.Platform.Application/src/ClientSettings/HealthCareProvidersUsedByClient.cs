/*
 * Declares a bool client setting recording whether the client uses the health care providers
 * sub-system, filed under Health Info.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthCareProvidersUsedByClient : ClientSettingBase<bool, HealthCareProvidersUsedByClient>
    {
        public override string Title
        {
            get
            {
                return "Client uses the Health Care Providers sub-system";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.healthinfo.providers.used";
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
        /// The default is lowercase "true", so the sub-system counts as in use unless a different
        /// value is stored under the key.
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
