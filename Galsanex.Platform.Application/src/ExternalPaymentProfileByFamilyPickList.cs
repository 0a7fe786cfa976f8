/*
 * Lists a family's payment profiles as items whose value is the profile ID string. Each is labeled
 * by its nickname, or, when it has none, by identifier, subtype in parentheses and person name.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
    public class ExternalPaymentProfileByFamilyPickList : PickList {
        public override List<PickListItem> GetItems(object key) {

            var indictionary = key as ParameterDictionary;

            var resultsToReturn = new List<PickListItem>();
            // Anything other than a ParameterDictionary that holds FamilyID yields an empty list,
            // with no placeholder item. Only the PagedData of the lookup result is turned into
            // items.
            if (indictionary != null && indictionary.ContainsKey("FamilyID")) {
                var results = ExternalPaymentProfile.App.GetForFamily(indictionary.GetValueOr<Guid>("FamilyID", Guid.Empty)).PagedData;
                foreach (var result in results) {
                    if (string.IsNullOrEmpty(result.Nickname))
                        resultsToReturn.Add(new PickListItem(result.QuickIdentifier + " (" + result.SubType + ") for " + result.PersonFirstname + " " + result.PersonLastname, result.ExternalPaymentProfileID.ToString()));
                    else
                        resultsToReturn.Add(new PickListItem(result.Nickname, result.ExternalPaymentProfileID.ToString()));
                }

            }
            return resultsToReturn;
        }
    }

}
