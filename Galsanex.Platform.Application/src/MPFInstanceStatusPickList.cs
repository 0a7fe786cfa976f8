/*
 * Offers five fixed filters on a multi-part form instance's progress, each using its constant as
 * both label and value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class MPFInstanceStatusPickList : PickList
    {
        public const string Started = "Started";
        public const string Completed = "Completed";
        public const string StartedOrCompleted = "Started or Completed";

        public const string NotStarted = "Not Started";
        public const string NotCompleted = "Not Completed";

        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            // The items follow the order Started, Completed, Started or Completed, Not Started,
            // Not Completed.
            list.Add(new PickListItem(Started, Started));
            list.Add(new PickListItem(Completed, Completed));
            list.Add(new PickListItem(StartedOrCompleted, StartedOrCompleted));
            list.Add(new PickListItem(NotStarted, NotStarted));
            list.Add(new PickListItem(NotCompleted, NotCompleted));

            return list;
        }
    }
}
