/*
 * Builds the choices for a setting's parent. Two fixed levels come first, followed by every user
 * in the three Galsanex roles, merged without duplicates, sorted by name, and valued by their
 * membership key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using System.Web.Security;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Returns a picklist containing valid parent of settings.
    /// </summary>
    public class SettingParentPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();
            list.Add(new PickListItem("Elrolio: Top Level Setting", "GALSANEX"));
            list.Add(new PickListItem("Client: Second Level Setting", "CLIENT"));

            //Dynammically determine the list of Users
            var admins = Roles.GetUsersInRole("Galsanex Administrator");
            var powerusers = Roles.GetUsersInRole("Galsanex Power User");
            var basicusers = Roles.GetUsersInRole("Galsanex Basic User");

            List<string> items = new List<string>();
            // A user who is in more than one role is added only once; the Contains check uses
            // exact, case-sensitive string equality.
            foreach (var item in admins)
                if (!items.Contains(item))
                    items.Add(item);

            foreach (var item in powerusers)
                if (!items.Contains(item))
                    items.Add(item);

            foreach (var item in basicusers)
                if (!items.Contains(item))
                    items.Add(item);

            // Sorting happens after the merge, so the order of the roles has no effect on the
            // final list.
            items = items.AsQueryable().OrderBy(item => item).ToList();

            //create the Users
            foreach (var item in items)
            {
                var user = Membership.GetUser(item);
                // The value is the user's ProviderUserKey as a string; when Membership.GetUser
                // finds no user, the user name itself becomes the value.
                list.Add(new PickListItem(item, user != null ? user.ProviderUserKey.ToString() : item));
            }

            return list;

        }
    }
}
