/*
 * Declares a bool client setting recording whether the client uses the health vaccinations
 * sub-system.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthVaccinationUsedByClient : ClientSettingBase<bool, HealthVaccinationUsedByClient>
    {
        public override string Title
        {
            get
            {
                return "Client uses the Health Vaccinations sub-system";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.healthinfo.vaccination.used";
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
        /// The default is lowercase "true". Its key follows the
        /// "portal.healthinfo.&lt;area&gt;.used" pattern shared by the other sub-system switches.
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
