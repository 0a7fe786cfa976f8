/*
 * Declares a bool client setting deciding whether health care provider records require an address,
 * under Health Info. No DefaultValueForDatabase override is given, unlike several sibling health
 * settings.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthCareProviderAddressIsRequired : ClientSettingBase<bool, HealthCareProviderAddressIsRequired>
    {
        public override string Title
        {
            get
            {
                return "Require Address in Health Care Provider records.";
            }
        }
        public override string Key
        {
            get
            {
                return @"healthinfo.provider.address.require";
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
