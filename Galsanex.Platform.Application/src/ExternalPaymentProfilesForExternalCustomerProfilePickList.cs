/*
 * Lists the payment profiles linked to one external customer profile, whose ID is taken from the
 * key, using the payment profile ID string as each item's value. A missing ID, or no matches,
 * gives one "None to display" item with a null value.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
    public class ExternalPaymentProfilesForExternalCustomerProfilePickList : PickList {

        public override List<PickListItem> GetItems(object key) {
            List<PickListItem> items = new List<PickListItem>();

            ParameterDictionary keyDict = key as ParameterDictionary ?? new ParameterDictionary();

            if (keyDict != null) {

                // The nullable default lets an absent ExternalCustomerProfileID be told apart from
                // a present one, and the placeholder is returned at once without any lookup.
                Guid? customerProfileId = keyDict.GetValueOr<Guid?>("ExternalCustomerProfileID", null);

                if (!customerProfileId.HasValue) {
                    return new List<PickListItem>() {
                        new PickListItem("None to display", null)
                    };
                }

                var paymentProfiles = ExternalPaymentProfile.App.GetByExternalCustomerProfileID(customerProfileId.Value).PagedData;

                foreach (var x in paymentProfiles) {
                    // The two label formats differ only in a prefix. With the nickname Home, the
                    // label starts "Home: " and then gives the identifier, the subtype in
                    // parentheses and the person's name. Without a nickname, that prefix is
                    // dropped.
                    if (string.IsNullOrEmpty(x.Nickname))
                        items.Add(new PickListItem(string.Format("{0} ({1}) for {2} {3}", x.QuickIdentifier, x.SubType, x.PersonFirstname, x.PersonLastname), x.ExternalPaymentProfileID.ToString()));
                    else
                        items.Add(new PickListItem(string.Format("{0}: {1} ({2}) for {3} {4}", x.Nickname, x.QuickIdentifier, x.SubType, x.PersonFirstname, x.PersonLastname), x.ExternalPaymentProfileID.ToString()));
                }
            }

            if (items == null || items.Count == 0) {
                return new List<PickListItem>() {
                    new PickListItem("None to display", null)
                };
            }
            return items;
        }

    }
}
