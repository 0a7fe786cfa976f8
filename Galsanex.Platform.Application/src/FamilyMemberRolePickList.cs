/*
 * Defines the family member roles, their labels, a display order and a lookup from role to label.
 * PersonInFamilyPickList uses these to sort and label family members.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class FamilyMemberRolePickList : PickList
    {
        public const string HEADOFHOUSEHOLD = "HEADOFHOUSEHOLD";
        public const string DEPENDENT = "DEPENDENT";
        public const string RELATIVE = "RELATIVE";
        public const string UNKNOWN = "UNKNOWN";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>(new PickListItem[] {

                new PickListItem("Head of Household", HEADOFHOUSEHOLD),
                new PickListItem("Dependent", DEPENDENT),
                new PickListItem("Relative", RELATIVE),
                new PickListItem("Unknown", UNKNOWN)
            });
        }

        /// <summary>
        /// This order differs from the pick-list order: Relative comes before Dependent here.
        /// Sorting code depends on it.
        /// </summary>
        public static List<string> Ordering()
        {
            return new List<string> { HEADOFHOUSEHOLD, RELATIVE, DEPENDENT, UNKNOWN };
        }

        /// <summary>
        /// Builds the item list again on each call and returns the label whose value exactly
        /// matches Role. An unknown or null role returns null.
        /// </summary>
        public static string NiceName(string Role)
        {
            List<PickListItem> items = new FamilyMemberRolePickList().GetItems(null);

            return items.Where(x => x.Value == Role).Select(x => x.Text).FirstOrDefault();
        }
    }
}
