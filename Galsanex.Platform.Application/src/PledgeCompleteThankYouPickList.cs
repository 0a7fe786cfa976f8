/*
 * Two thin wrappers narrow the general thank-you pick list to one type each, Pledge Complete or
 * Year-End, by setting ThankYouType before delegating.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class PledgeCompleteThankYouPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // When the key is a ParameterDictionary that same instance is written to, so the
            // caller's dictionary keeps the forced ThankYouType.
            var parms = (key as Common.Lib.ParameterDictionary) ?? new Common.Lib.ParameterDictionary();
            //Force the criteria 
            parms["ThankYouType"] = "Pledge Complete";

            return new ThankYou.ThankYouPickList().GetItems(parms);
        }
    }

    public class YearEndThankYouPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = (key as Common.Lib.ParameterDictionary) ?? new Common.Lib.ParameterDictionary();
            //Force the criteria 
            parms["ThankYouType"] = "Year-End";

            return new ThankYou.ThankYouPickList().GetItems(parms);
        }
    }
}
