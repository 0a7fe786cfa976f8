/*
 * Lists every accounting item that AccountingItem.App.Search returns for an empty QueryModifier.
 * Each item is labelled with RecursiveTitleMaker, keyed by AccountingItemID, and the choices are
 * sorted by label. It reports AccountingItem as the type it works on and AccountingItemView as its
 * finder.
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
    public class AccountingItemAllPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            ParameterDictionary d = key as ParameterDictionary;
            QueryModifier qme = new QueryModifier();

            List<PickListItem> dl = new List<PickListItem>();

            List<AccountingItem.Full> ac = AccountingItem.App.Search(qme).PagedData;

            foreach (AccountingItem.Full i in ac)
            {
                // Every item goes through RecursiveTitleMaker, including items with no parent ID.
                dl.Add(new PickListItem(AccountingItem.App.RecursiveTitleMaker(i.AccountingItemID, i.ParentAccountingItemID, ac), i.AccountingItemID.ToString()));
            }

            List<PickListItem> y = dl.OrderBy(x => x.Text).ToList();
            return y;
        }

        /// <summary>
        /// The setter discards any assignment, so the type is fixed.
        /// </summary>
        public override Type OperatingOnType { get { return typeof(AccountingItem); } set { } }

        public override Type FinderType
        {
            get
            {
                return typeof(AccountingItemView);
            }
        }

    }
}
