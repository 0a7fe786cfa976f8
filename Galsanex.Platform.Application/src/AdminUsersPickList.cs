/*
 * Lists admin users sorted by person title and then by user name. The label is "Title (UserName)",
 * or just the user name when the title is null, and the value is the user ID.
 */
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class AdminUsersPickList : PickList
    {
        public override System.Collections.Generic.List<PickListItem> GetItems(object key)
        {
            var adminUsers = User.App.GetAdminUsers();

            if (adminUsers == null) return null;

            // The default string ordering puts null before any text, so users with no person title
            // sort first.
            return adminUsers.OrderBy( x => x.PersonTitle ).ThenBy( x => x.UserName ).Select( x => new PickListItem( ( x.PersonTitle == null ? x.UserName : string.Format( "{0} ({1})", x.PersonTitle, x.UserName ) ), x.UserID.ToString() ) ).ToList();
        }
    }
}
