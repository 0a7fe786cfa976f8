/*
 * Supplies pick-list entries for choosing a PaymentTypeCreditCard, sorted by NameOnCard, labelled
 * by the name on the card and valued by the record's Guid. OperatingOnType and FinderType tie the
 * list to PaymentTypeCreditCard and its admin view.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

using Galsanex.Common.Admin.Views;

using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application
{
    public partial class PaymentTypeCreditCard
    {
        public class PaymentTypeCreditCardPickList : PickList
        {
            /// <summary>
            /// Ignores the key; each record that App.Search returns under the default NameOnCard
            /// sort becomes one item.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var picklist = new List<PickListItem>();

                var modifier = QueryModifier.EnsureDefaultSorting(null, "NameOnCard");
                
				PagedResult<PaymentTypeCreditCard.Full> child_objs = null; 

				bool do_search = true;

                if (do_search)
                    child_objs = App.Search(modifier);

				// An empty or null result yields one "None to display" item whose value is null,
				// never an empty list.
				if (child_objs == null || child_objs.TotalRecords == 0)
                {
                    return new List<PickListItem> { new PickListItem("None to display", null) };
                }
                else
                {
					foreach (PaymentTypeCreditCard.Full obj in child_objs)
                    {
                        // For example, a card named "J Smith" is shown as that text and selects
                        // the record's Guid string.
                        picklist.Add(new PickListItem(obj.NameOnCard.ToString(), obj.PaymentTypeCreditCardID.ToString()));
                    }

                    return picklist;
                }
            }

            public override Type OperatingOnType
            {
                get
                {
                    return typeof(PaymentTypeCreditCard);
                }
                // The setter discards any value, so OperatingOnType always reports
                // PaymentTypeCreditCard.
                set
                {
                }
            }

            /// <summary>
            /// The type of the default view finder used in the admin site.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Galsanex.Platform.Application.Views.PaymentTypeCreditCardView);
                }
            }
        }
    }
}
