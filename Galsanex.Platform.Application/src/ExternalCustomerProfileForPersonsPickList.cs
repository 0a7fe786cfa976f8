/*
 * Lists external customer profiles as "First Last" items whose value is the profile ID string. It
 * first looks up the persons passed in the key, and when that yields nothing it falls back to an
 * argument-less Search. If both are empty, it returns a single "None to display" item with a null
 * value, so the list never comes back empty.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application {
    public class ExternalCustomerProfileForPersonsPickList : PickList {

        public override List<PickListItem> GetItems(object key) {
            List<PickListItem> items = new List<PickListItem>();

            // A key that is not a ParameterDictionary is replaced by an empty one, so the lookup
            // below still runs, with an empty ID list when PersonIDs is absent.
            ParameterDictionary keyDict = key as ParameterDictionary ?? new ParameterDictionary();

            if (keyDict != null) {
                List<Guid> personIds = keyDict.GetValueOr("PersonIDs", new List<Guid>());

                var profiles = ExternalCustomerProfile.App.GetCustomerProfileForPersonIDList(personIds);

                foreach (var x in profiles) {
                    items.Add(new PickListItem(string.Format("{0} {1}", x.Firstname, x.Lastname), x.ExternalCustomerProfileID.ToString()));
                }
            }

            // The fallback runs both when no persons were given and when none of the given persons
            // has a profile.
            if (items == null || items.Count == 0) {
                var profiles = ExternalCustomerProfile.App.Search();

                foreach (var x in profiles) {
                    items.Add(new PickListItem(string.Format("{0} {1}", x.Firstname, x.Lastname), x.ExternalCustomerProfileID.ToString()));
                }

                if (items == null || items.Count == 0) {
                    return new List<PickListItem>() {
                        new PickListItem("None to display", null)
                    };
                }
            }
            return items;
        }

    }

}
