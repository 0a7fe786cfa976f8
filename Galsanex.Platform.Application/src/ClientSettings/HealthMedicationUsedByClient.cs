/*
 * Declares a bool client setting recording whether the client uses the health medication
 * sub-system.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthMedicationUsedByClient : ClientSettingBase<bool, HealthMedicationUsedByClient>
    {
        public override string Title
        {
            get
            {
                return "Client uses the Health Medication sub-system";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.healthinfo.medication.used";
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
        /// The default is lowercase "true". The key differs from the medication upload setting only
        /// in its last segment, "used" versus "allowupload".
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
