/*
 * Declares an int client setting for how many physicians the health care providers section
 * requires.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class HealthCareProvidersPhysicianRequired : ClientSettingBase<int, HealthCareProvidersPhysicianRequired>
    {
        public override string Title
        {
            get
            {
                return "Number of Physicians required in Health Care Providers.";
            }
        }
        public override string Key
        {
            get
            {
                return @"healthcareprovider.physicians.count";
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
        /// The default is "1", the only count among the three health care provider settings
        /// (dentists, hospitals, physicians) that starts above zero.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "1";
            }
        }
    }
}
