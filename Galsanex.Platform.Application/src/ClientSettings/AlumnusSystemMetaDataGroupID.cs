/*
 * Declares a nullable-Guid client setting that identifies the alumni custom form. It overrides
 * only its title, key and category and supplies no default, so the value the type allows includes
 * null.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class AlumnusSystemMetaDataGroupID : ClientSettingBase<Guid?, AlumnusSystemMetaDataGroupID>
    {
        public override string Title
        {
            get
            {
                return "Alumni Custom Form";
            }
        }
        public override string Key
        {
            get
            {
                return @"alumnus.systemmetadatagroupid";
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
