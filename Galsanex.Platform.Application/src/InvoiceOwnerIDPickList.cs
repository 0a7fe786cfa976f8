/*
 * Offers owner choices for an invoice based on its owner class. When OwnerSystemClassID matches
 * the Person class ID, it hands off to Person's picker, with PersonID taken from OwnerID. For any
 * other class, it returns an empty list.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;
using System;
using System.Collections.Generic;
using System.Data.Linq.SqlClient;
using System.Linq.Expressions;
using System.Web;

namespace Galsanex.Platform.Application
{
    public class InvoiceOwnerIDPickList : PickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            // A key that is not a ParameterDictionary is replaced by an empty one, so each lookup
            // falls back to its default.
            ParameterDictionary p = key as ParameterDictionary ?? new ParameterDictionary();

            if (p == null) return null;

            List<PickListItem> pl = new List<PickListItem>();
            int SystemClassID = p.GetValueOr<int>("OwnerSystemClassID", 0);

            if (SystemClassID == new Person().GetSystemClassId())
            {
                // When the caller passed a dictionary, this writes into it, so PersonID stays set
                // after the call.
                p["PersonID"] = p.GetValueOr<Guid?>("OwnerID", null);
                return new Person.PersonPickListWithPersonIDSearch().GetItems(p);
            }
            else
                return pl;
        }
    }
}
