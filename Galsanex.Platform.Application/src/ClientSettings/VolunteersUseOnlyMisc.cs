/*
 * Declares a bool client setting deciding whether volunteers use only miscellaneous work in the
 * portal, filed under Volunteers. Only its title, key and category are overridden, so no default
 * value is supplied here.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class VolunteersUseOnlyMisc : ClientSettingBase<bool, VolunteersUseOnlyMisc>
    {
        public override string Title
        {
            get
            {
                return "Volunteers use only Misc Work in Portal.";
            }
        }
        public override string Key
        {
            get
            {
                return @"volunteer.miscwork.only";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Volunteers";
            }
        }
    }
}
