/*
 * Declares a bool client setting for allowing uploads to health medication records in the portal,
 * under Health Info. Its key shares the "portal.healthinfo" prefix with its siblings, and no
 * default override is given.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthMedicationAllowUploadInPortal : ClientSettingBase<bool, HealthMedicationAllowUploadInPortal>
    {
        public override string Title
        {
            get
            {
                return "Allow Upload to Health Medication in Portal";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.healthinfo.medication.allowupload";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Health Info";
            }
        }
    }
}
