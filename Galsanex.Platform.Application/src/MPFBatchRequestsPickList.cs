/*
 * Lists the existing request batches for the batch type given by the key's BatchTypeID parameter,
 * as items of title and batch ID, ordered by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public class MPFBatchRequestsPickList : Galsanex.Common.Admin.Views.PickList
    {
        public override List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            Galsanex.Common.Lib.ParameterDictionary pd = (key as Galsanex.Common.Lib.ParameterDictionary) ?? new Galsanex.Common.Lib.ParameterDictionary();

            if (pd == null)
                return null;

            // Null is returned when BatchTypeID is absent, which includes a key that is not a
            // ParameterDictionary, and also when the batch lookup returns null.
            Guid? mpfRequestTypeID = pd.GetValueOr<Guid?>("BatchTypeID", null);
            if (!mpfRequestTypeID.HasValue)
                return null;

            var batchs = MultiPartFormRequestBatch.App.GetExistingFor(mpfRequestTypeID.Value);
            if (batchs != null)
            {
                return batchs.OrderBy(x=>x.Title).Select(x => new Common.Admin.Views.PickListItem(x.Title, x.MultiPartFormRequestBatchID.ToString())).ToList();
            }

            return null;
        }
    }
}
