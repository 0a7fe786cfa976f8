/*
 * Builds the choices for picking a parent accounting class. It loads every class from
 * AccountingClass.App.Search, drops the class named by the AccountingClassID parameter, and labels
 * each remaining class with a title from RecursiveTitleMaker. The choices come back sorted by
 * label, with one placeholder when none are left.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Web;

namespace Galsanex.Platform.Application
{
    public class AccountingClassParentPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            List<PickListItem> dl = new List<PickListItem>();
            ParameterDictionary p = key as ParameterDictionary;

            List<AccountingClass.Full> ac = AccountingClass.App.Search(null).PagedData;

            Guid? thisItem = p.GetValueOr<Guid?>("AccountingClassID", null);
            // Without an AccountingClassID parameter, every class stays in the list.
            if (thisItem.HasValue)
                ac = ac.RemoveBy(x => x.AccountingClassID == thisItem.Value);

            foreach (AccountingClass.Full i in ac)
            {
                string FullName = i.Title;

                // Top-level classes keep their plain Title. The others get a title built by
                // RecursiveTitleMaker from the same filtered list.
                if (i.ParentAccountingClassID != null)
                    FullName = AccountingClass.App.RecursiveTitleMaker(i.AccountingClassID, i.ParentAccountingClassID, ac);

                dl.Add(new PickListItem(FullName, i.AccountingClassID.ToString()));
            }

            // The placeholder carries a null value rather than an ID.
            if (dl.Count == 0)
                dl.Add(new PickListItem("No Parents Found", null));

            List<PickListItem> y = dl.OrderBy(x => x.Text).ToList();
            return y;
        }
    }
}
