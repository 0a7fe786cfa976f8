/*
 * Declares a bool client setting that turns the non-binary gender option on or off, under the
 * Gender category.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class EnableNonBinaryGenderOption : ClientSettingBase<bool, EnableNonBinaryGenderOption>
    {
        public override string Title
        {
            get
            {
                return "Enable Non-binary gender option";
            }
        }
        public override string Key
        {
            get
            {
                return @"gender.nonbinary";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Gender";
            }
        }
        /// <summary>
        /// The default is the lowercase text "false", so the option starts switched off unless
        /// another value is stored for the key.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "false";
            }
        }
    }
}
