/*
 * Declares an int client setting for how many dentists the health care providers section requires.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthCareProvidersDentistsRequired : ClientSettingBase<int, HealthCareProvidersDentistsRequired>
    {
        public override string Title
        {
            get
            {
                return "Number of Dentists required in Health Care Providers.";
            }
        }
        public override string Key
        {
            get
            {
                return @"healthcareprovider.dentists.count";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Health Care Providers";
            }
        }
        /// <summary>
        /// The default "0" is a required count of zero. The hospitals setting shares this default,
        /// while the physicians setting starts at "1".
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "0";
            }
        }
    }
}
