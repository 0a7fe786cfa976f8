/*
 * Returns three completion-status choices valued by the strings "true" and "false", and by a null
 * value for ignoring the status. A selection therefore stores boolean text or nothing.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class HealthVaccinationDoseStatusPickList : PickList
    {
        public const string COMPLETE = "true";
        public const string INCOMPLETE = "false";
        public const string IGNORE = null;

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>() { new PickListItem("Completed All Required Doses", COMPLETE), new PickListItem("Not Completed All Required Doses", INCOMPLETE), new PickListItem("Ignore Completion Status", IGNORE) };
        }
    }
}
