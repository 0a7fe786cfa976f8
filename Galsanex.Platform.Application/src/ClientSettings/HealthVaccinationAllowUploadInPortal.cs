/*
 * Declares a bool client setting for allowing uploads to health vaccination records in the portal,
 * filed under Health Info. No DefaultValueForDatabase override is given, which matches the other
 * upload settings.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthVaccinationAllowUploadInPortal : ClientSettingBase<bool, HealthVaccinationAllowUploadInPortal>
    {
        public override string Title
        {
            get
            {
                return "Allow Upload to Health Vaccination in Portal";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.healthinfo.vaccination.allowupload";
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
