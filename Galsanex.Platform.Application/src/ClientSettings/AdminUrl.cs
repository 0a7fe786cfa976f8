/*
 * Declares the admin URL as a string-typed client setting by giving its display title, key and
 * "Urls" category. The class passes itself as the second type argument of ClientSettingBase, and
 * everything else comes from that base.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class AdminUrl : ClientSettingBase<string, AdminUrl>
    {
        public override string Title
        {
            get
            {
                return "Admin Url";
            }
        }
        public override string Key
        {
            get
            {
                return @"url.admin";
            }
        }
        public override string CategoryTitle
        {
            get
            {
                return "Urls";
            }
        }
    }
}
