/*
 * Lists the lead sources returned by the lookup, skipping blank ones, and sets AllowNew and
 * DontUseFinder on the configuration.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadSourcePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            foreach (var source in Lead.App.GetUniqueLeadSources())
            {
                // Null or whitespace-only sources are dropped; kept sources are added untrimmed,
                // with the label equal to the value.
                if (string.IsNullOrEmpty((source ?? "").Trim()))
                    continue;

                list.Add(new PickListItem(source, source));
            }

            return list;
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            // The passed config is changed in place and returned.
            config.AllowNew = true;
            config.DontUseFinder = true;

            return config;
        }

    }
}
