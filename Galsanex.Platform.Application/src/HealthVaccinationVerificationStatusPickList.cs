/*
 * Offers three verification choices valued by the text "true", "false" and "null". Unlike the dose
 * status list, ignoring is stored as the literal string "null" rather than a null value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    class HealthVaccinationVerificationStatusPickList : PickList
    {
        public const string YES = "true";
        public const string NO = "false";
        public const string IGNORE = "null";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() { new PickListItem("Yes", YES), new PickListItem("No", NO), new PickListItem("Ignore Verrification", IGNORE) };
        }
    }
}
