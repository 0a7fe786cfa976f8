/*
 * Declares a bool client setting deciding whether guardians see teacher addresses and phones in
 * the portal, filed under Portal.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PortalShowTeacherInfoToGuardians : ClientSettingBase<bool, PortalShowTeacherInfoToGuardians>
    {
        public override string Title
        {
            get
            {
                return "Show Teacher Address and Phones to Guardians in the Portal";
            }
        }
        public override string Key
        {
            get
            {
                return @"portal.show.teacherinfo.to.guardians";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Portal";
            }
        }
        /// <summary>
        /// The default is lowercase "true", so the teacher details start visible unless another
        /// value is stored.
        /// </summary>
        public override string DefaultValueForDatabase
        {
            get
            {
                return "true";
            }
        }
    }
}
