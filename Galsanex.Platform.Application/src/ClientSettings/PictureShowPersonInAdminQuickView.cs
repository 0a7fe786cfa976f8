/*
 * Declares a bool client setting deciding whether pictures appear in the admin quick views for
 * people, under Pictures.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class PictureShowPersonInAdminQuickView : ClientSettingBase<bool, PictureShowPersonInAdminQuickView>
    {
        public override string Title
        {
            get
            {
                return "Show pictures in the Admin quick views";
            }
        }
        public override string Key
        {
            get
            {
                return @"picture.admin.person.quickviews";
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
        /// The default is lowercase "true", matching the lead quick-view setting. The two portal
        /// picture settings have different defaults.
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
