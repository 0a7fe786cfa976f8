/*
 * Lists the page items of the multi-part form named by the key's MultiPartFormID parameter. Each
 * item is labelled "page title - item title" and valued by its item ID. Subclasses override
 * FilterByMPFBaseID to keep only one element type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class MultiPartFormPageItemsForMPFPickList : Galsanex.Common.Admin.Views.PickList
    {
        /// <summary>
        /// Null means no filtering. A value keeps only the items whose MPFBaseID equals it, and the
        /// property is read again for each item.
        /// </summary>
        public virtual Guid? FilterByMPFBaseID { get { return null; } }

        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            Galsanex.Common.Lib.ParameterDictionary pd = (key as Galsanex.Common.Lib.ParameterDictionary) ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (pd == null)
                return null;

            var mpfID = pd.GetValueOr<Guid?>("MultiPartFormID", null);
            if (!mpfID.HasValue)
                return null;

            var pages = MultiPartFormPageItem.App.GetForMultiPartForm(mpfID.Value);
            return pages.Where(x=> !FilterByMPFBaseID.HasValue || x.MPFBaseID == FilterByMPFBaseID.Value)
                        .Select(x => new Common.Admin.Views.PickListItem(String.Format("{0} - {1}", x.MultiPartFormPageTitle, x.Title), x.MultiPartFormPageItemID.ToString())).ToList();
        }
    }

}
