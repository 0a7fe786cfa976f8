/*
 * Lists the payment plans of one person. The person comes from the PersonID argument, or else from
 * the logged-in person.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    public class PaymentPlanOnPortalPickList : PickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            // Named arguments arrive through key as a ParameterDictionary.
            var NamedArgs = key as Common.Lib.ParameterDictionary;

            var result = new List<PickListItem>();
            // A missing PersonID gives null, which triggers the logged-in fallback below.
            var PersonID = NamedArgs.GetValueOr<Guid?>("PersonID", null);

            if (!PersonID.HasValue)
            {
                var logged_in_person = Person.App.GetLoggedInPerson();
                PersonID = logged_in_person.PersonID;
            }
            
            // If no id is found either way, the list is returned empty.
            if (PersonID.HasValue)
            {
                var payment_plans = PaymentPlan.App.GetByPersonID(PersonID.Value);
                foreach (var item in payment_plans)
                {
                    // Each plan is shown by its Title, with its PaymentPlanID as a string value.
                    result.Add(new PickListItem(item.Title, item.PaymentPlanID.ToString()));
                }
            }

            return result;
        }
    }
}
