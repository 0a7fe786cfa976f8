/*
 * Integration event status values, each constant being its own label.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class IntegrationEventStatusPickList : PickList
    {
        public const string SUCCESS = "Event Succeeded";
        public const string ERROR = "Event Failed";

        /// <summary>
        /// Only SUCCESS is offered as a choice; ERROR is defined but not listed.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem(SUCCESS,SUCCESS)
            };
        }
    }
}
