/*
 * Offers a fixed filter between initial enrollment leads and re-enrollment leads; each constant is
 * both label and value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadIsReenrollmentPickList : PickList
    {
        public const string Initial = "Initial Enrollment Leads";
        public const string Reenrollment = "Re-enrollment Leads";

        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            // Initial enrollment leads come first.
            list.Add(new PickListItem(Initial, Initial));
            list.Add(new PickListItem(Reenrollment, Reenrollment));

            return list;
        }
    }
}
