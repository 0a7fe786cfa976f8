/*
 * Three pick lists fill themselves from distinct values already recorded in the history log: table
 * names, change codes and users. Each one asks HistoryLog.App for those values again on every call
 * and ignores the key argument.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class HistoryLogTablesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> result = new List<PickListItem>();

            List<string> tables = HistoryLog.App.GetUniqueTables();

            foreach(string table in tables)
            {
                // Display text drops every occurrence of "tw_", so a stored table "tw_Example"
                // shows as "Example", while the value keeps the full table name.
                result.Add(new PickListItem(table.Replace("tw_",""), table));
            }
            return result;

        }
    }

    public class HistoryLogChangeCodesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> result = new List<PickListItem>();

            List<string> change_codes = HistoryLog.App.GetUniqueChangeCodes();

            foreach (string change_code in change_codes)
            {
                // A change code serves as both its label and its value.
                result.Add(new PickListItem(change_code, change_code));
            }
            return result;

        }
    }

    public class HistoryLogUsersPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> result = new List<PickListItem>();

            List<System.Web.Security.MembershipUser> users = HistoryLog.App.GetUniqueUsers();

            foreach (var user in users)
            {
                // Users are shown by user name but identified by their membership provider key
                // turned into a string.
                result.Add(new PickListItem(user.UserName, user.ProviderUserKey.ToString()));
            }
            return result;

        }
    }
}
