/*
 * Actions recorded in the integration mapping log, each constant used as its own label and value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;


namespace Galsanex.Platform.Application
{
    public class IntegrationMappingLogActionPickList : PickList
    {
        public const string CREATE_MAPPING = "Create Mapping";
        public const string UPDATE_MAPPING = "Update Mapping";
        public const string REMOVE_MAPPING = "Remove Mapping";
        public const string DISABLE_SYNC = "Disable Sync";

        /// <summary>
        /// The list offers create, update and remove; DISABLE_SYNC is defined but is not among the
        /// choices.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem(CREATE_MAPPING,CREATE_MAPPING),
                new PickListItem(UPDATE_MAPPING,UPDATE_MAPPING),
                new PickListItem(REMOVE_MAPPING,REMOVE_MAPPING),
            };
        }
    }
}
