/*
 * Implements IPicklistDatabaseAccess over two sources of items: pick lists stored under an id, and
 * code-defined PickList types created by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Platform.Application;
using Galsanex.Common.Admin.Interfaces;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public class DatabasePicklistAccess : IPicklistDatabaseAccess
    {

        #region IPicklistDatabaseAccess Members

        /// <summary>
        /// Reads a stored list's active items in ascending Order and returns an empty list, never
        /// null, when the lookup returns null.
        /// </summary>
        public List<PickListItem> GetPickListItems(Guid PicklistID)
        {
            var has_items = new List<PickListItem>();

            var q = new Galsanex.Common.Lib.QueryModifier();
            q.AddColumnFilter(new Common.Lib.Linq.ColumnFilter("Active", "System.Boolean", "true"));
            q.AddSort(new Common.Lib.Linq.SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending });

            var pl = Galsanex.Platform.Application.PicklistItem.App.GetByPicklistID(PicklistID, q);

            if (pl != null)
            {
                foreach (var i in pl)
                {
                    has_items.Add(new PickListItem(i.Title, i.Value));
                }
            }
            return has_items;
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor. A type that is not a
        /// PickList yields an empty list. The null key means lists that read key parameters get
        /// none.
        /// </summary>
        public List<PickListItem> GetPickListItems(Type PicklistType)
        {
            var pl = Activator.CreateInstance(PicklistType) as PickList;

            if (pl != null)
            {
                return pl.GetPickList(null);
            }
            return new List<PickListItem>();
        }

        /// <summary>
        /// Unlike the item lookup, this applies no Active filter or sort. It returns the first item
        /// flagged Default in the lookup's order, or null when no item is flagged.
        /// </summary>
        public string GetDefault(Guid PicklistID)
        {
            var picklist_items = Galsanex.Platform.Application.PicklistItem.App.GetByPicklistID(PicklistID);
            if (picklist_items != null && picklist_items.PagedData != null)
            {
                var default_value = picklist_items.PagedData.Where(i => i.Default).FirstOrDefault();
                if (default_value != null)
                    return default_value.Value;
            }
            return null;
        }

        /// <summary>
        /// A code-defined list has no default flag, so the first item's value is used. The result
        /// is null when the type is not a PickList or the list is empty.
        /// </summary>
        public string GetDefault(Type PicklistType)
        {
            var pl = Activator.CreateInstance(PicklistType) as PickList;

            if (pl != null)
            {
                var list = pl.GetPickList(null);

                if (list.Count > 0)
                    return list[0].Value;
            }
            return null;
        }

        #endregion
    }


}
