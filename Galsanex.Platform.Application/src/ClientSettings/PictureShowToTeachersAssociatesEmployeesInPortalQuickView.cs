/*
 * Declares a bool client setting deciding whether teachers, associates and employees see pictures
 * in the portal.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PictureShowToTeachersAssociatesEmployeesInPortalQuickView : ClientSettingBase<bool, PictureShowToTeachersAssociatesEmployeesInPortalQuickView>
    {
        public override string Title
        {
            get
            {
                return "Show pictures to Teachers, Associates, and Employees";
            }
        }
        public override string Key
        {
            get
            {
                return @"picture.student.portal.employees";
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
        /// The default is "true", unlike the parent and student setting, which defaults to "false".
        /// Both keys start with "picture.student.portal" and differ only in the last segment.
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
