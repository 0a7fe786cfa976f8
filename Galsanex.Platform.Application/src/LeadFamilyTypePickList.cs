/*
 * Lists the lead family types returned by the lookup, skipping blank ones, and sets AllowNew and
 * DontUseFinder on the configuration.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class LeadFamilyTypePickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var list = new List<PickListItem>();

            foreach (var fam in Lead.App.GetUniqueLeadFamilyTypes())
            {
                // Null, empty or whitespace-only entries are skipped; kept entries are added
                // untrimmed, e.g. " Foster" keeps its space.
                if (string.IsNullOrEmpty((fam ?? "").Trim()))
                    continue;
                list.Add(new PickListItem(fam, fam));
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
