/*
 * Builds the payment choices for online payment in the order saved method, credit card, eCheck.
 * Each choice is included only when its condition holds, so the list can be empty.
 */
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class PaymentTypeForOnlinePickList : Galsanex.Common.Admin.Views.PickList
    {
        #region Public Methods
        public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
        {
            Galsanex.Common.Lib.ParameterDictionary pd = (key as Galsanex.Common.Lib.ParameterDictionary) ?? new Galsanex.Common.Lib.ParameterDictionary();


            List < Galsanex.Common.Admin.Views.PickListItem > items = new List< Galsanex.Common.Admin.Views.PickListItem >();

            // Saved Payment Method appears only when GetLoggedInPersonIfPortal returns a person
            // who has external payment profiles.
            Person loggedInPerson = Person.App.GetLoggedInPersonIfPortal();
            if (loggedInPerson != null && ExternalPaymentProfile.App.PersonHasPaymentProfiles(loggedInPerson.PersonID))
                items.Add(new Common.Admin.Views.PickListItem("Saved Payment Method", "Saved Payment Method"));

            if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowCreditCards)
                items.Add(new Common.Admin.Views.PickListItem("Credit Card", "Credit Card"));

            // The eCheck entry shows eCheck/ACH but stores eCheck, the same value the other
            // payment pick lists use for eCheck.
            if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.AllowEChecks)
                items.Add(new Common.Admin.Views.PickListItem("eCheck/ACH", "eCheck"));

            return items;
        }

        #endregion

    }
}
