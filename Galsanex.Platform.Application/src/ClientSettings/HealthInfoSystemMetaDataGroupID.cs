/*
 * Declares a nullable-Guid client setting that identifies the health info custom form, grouped
 * under Custom Forms. Only its title, key and category are overridden, and no default Guid is
 * given.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthInfoSystemMetaDataGroupID : ClientSettingBase<Guid?, HealthInfoSystemMetaDataGroupID>
    {
        public override string Title
        {
            get
            {
                return "Health Info Custom Form";
            }
        }
        public override string Key
        {
            get
            {
                return @"healthinfo.systemmetadatagroupid";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Custom Forms";
            }
        }
    }
}
