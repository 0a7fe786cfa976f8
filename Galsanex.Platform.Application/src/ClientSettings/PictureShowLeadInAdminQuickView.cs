/*
 * Declares a bool client setting deciding whether pictures appear in the lead quick view in admin,
 * filed under Pictures.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PictureShowLeadInAdminQuickView : ClientSettingBase<bool, PictureShowLeadInAdminQuickView>
    {
        public override string Title
        {
            get
            {
                return "Show picture in the Lead quick view";
            }
        }
        public override string Key
        {
            get
            {
                return @"picture.admin.lead.quickviews";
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
        /// The default is lowercase "true". Its key differs from the person quick-view setting only
        /// in the "lead" segment.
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
