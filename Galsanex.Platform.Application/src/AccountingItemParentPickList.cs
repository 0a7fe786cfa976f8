/*
 * Builds the choice list for an accounting item's parent. When the key carries an invoice line
 * item type, it loads the items of that type, drops the item being edited, and labels each
 * remaining item with a title built from its parent chain. An empty result gets a single
 * placeholder, and the list is sorted by text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
namespace Galsanex.Platform.Application
{
    public class AccountingItemParentPickList : PickList
    {
        public override List<PickListItem> GetItems(Object key)
        {
            List<PickListItem> result = new List<PickListItem>();
            // A null key or a key of another type falls back to an empty dictionary, so no type is
            // found and only the placeholder is returned.
            ParameterDictionary queryParms = key as ParameterDictionary ?? new ParameterDictionary();
            string InvoiceLineItemType = queryParms.GetValueOr<string>("InvoiceLineItemType", null);
            List<AccountingItem.Full> allAccountingItems;
            if (!String.IsNullOrEmpty(InvoiceLineItemType))
            {
                allAccountingItems = AccountingItem.App.GetByInvoiceLineItemType(InvoiceLineItemType, null).PagedData;
                Guid? thisItem = queryParms.GetValueOr<Guid?>("AccountingItemID", null);
                if (thisItem.HasValue)
                {
                    // The item being edited is removed so it is not offered as its own parent. It
                    // is also left out of the list that RecursiveTitleMaker receives below.
                    allAccountingItems = allAccountingItems.RemoveBy(x => x.AccountingItemID == thisItem.Value);
                }
                foreach (var acctItem in allAccountingItems)
                {
                    result.Add(new PickListItem(
                        AccountingItem.App.RecursiveTitleMaker(
                            acctItem.AccountingItemID,
                            acctItem.ParentAccountingItemID,
                            allAccountingItems), acctItem.AccountingItemID.ToString()));
                }
            }
            // The placeholder's value is null, which sets it apart from the real entries, whose
            // values are GUID strings.
            if (result.Count == 0) result.Add(new PickListItem("No Parents Found", null));
            var _result = result.OrderBy(x => x.Text).ToList();
            return _result;
        }
    }
}
