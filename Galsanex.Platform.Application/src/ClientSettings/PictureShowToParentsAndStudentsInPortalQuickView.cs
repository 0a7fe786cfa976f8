/*
 * Declares a bool client setting deciding whether students and guardians see pictures in the
 * portal.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PictureShowToParentsAndStudentsInPortalQuickView : ClientSettingBase<bool, PictureShowToParentsAndStudentsInPortalQuickView>
    {
        public override string Title
        {
            get
            {
                return "Show pictures to students and parents in portal";
            }
        }
        public override string Key
        {
            get
            {
                return @"picture.student.portal.guardiansandstudents";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Pictures";
            }
        }
        /// <summary>
        /// The default is "false", the only picture setting here that starts off. The
        /// employee-facing counterpart defaults to "true", and the two share the
        /// "picture.student.portal" key prefix.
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
