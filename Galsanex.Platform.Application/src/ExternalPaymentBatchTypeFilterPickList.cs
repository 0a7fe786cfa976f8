/*
 * Returns two filter items, each using the same string as label and value, in the order No Empty
 * Batches then All. The key argument is unused.
 */
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;

namespace Galsanex.Platform.Application {
    public class ExternalPaymentBatchTypeFilterPickList : PickList {

        public const string NoEmptyBatches = "No Empty Batches";
        public const string All = "All";

        public override List<PickListItem> GetItems(object key) {
            return new List<PickListItem>() {
                new PickListItem(NoEmptyBatches, NoEmptyBatches)
                , new PickListItem(All, All)
            };
        }
    }

}
