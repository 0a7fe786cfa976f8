/*
 * Declares a bool client setting for allowing uploads to health conditions in the portal, under
 * Health Info. It is one of three upload settings (conditions, medication, vaccination), and none
 * of them overrides the default.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthConditionAllowUploadInPortal : ClientSettingBase<bool, HealthConditionAllowUploadInPortal>
    {
        public override string Title
        {
            get
            {
                return "Allow Upload to Health Condition in Portal";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.healthinfo.condition.allowupload";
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
