/*
 * Lists the line item types that apply to a behavior type given in the key, leaving out the
 * payment schedule fee and discount types.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class LeadContractLineItemTypesPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A key that is not a ParameterDictionary becomes an empty one, so BehaviorType is
            // missing and null is returned.
            var prms = key as ParameterDictionary ?? new ParameterDictionary();
            if (prms != null)
            {
                var typename = prms.GetValueOr<string>("BehaviorType", null);
                if (!string.IsNullOrEmpty(typename))
                {
                    // The fee and discount types are removed by matching Code against fresh
                    // instances; the remaining types are kept when AppliesToBehaviorType equals
                    // the name.
                    var alltypes = LeadContractLineItemTypeBase.GetAllTypes();
                    alltypes = alltypes.RemoveBy(x => x.Code == new PaymentScheduleFee().Code);
                    alltypes = alltypes.RemoveBy(x => x.Code == new PaymentScheduleDiscount().Code);
                    var result = alltypes.Where(x => x.AppliesToBehaviorType == typename).Select(x => new PickListItem(x.Title, x.Code)).ToList();
                    return result;
                }
            }
            // A missing BehaviorType gives null, while an unmatched BehaviorType gives an empty
            // list.
            return null;
        }
    }
}
