/*
 * Declares a string client setting holding the school ID number, filed under Company. Only the
 * title, key and category are overridden, and no default value is given.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class SchoolIdentification : ClientSettingBase<string, SchoolIdentification>
    {
        public override string Title
        {
            get
            {
                return "School ID Number";
            }
        }
        public override string Key
        {
            get
            {
                return @"school.identification";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Company";
            }
        }
    }
}
