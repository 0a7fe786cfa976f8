/*
 * Offers three ways to define a pledge schedule and limits the picker to a single choice.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class PledgeScheduleTypePickList : PickList
    {
        public const string Periodic = "Periodic";
        public const string DaysOfMonth = "DaysOfMonth";
        public const string Simple = "Simple";
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            // Display order is Periodic, Simple, Days of Month, unlike the order of the constants.
            items.Add(new PickListItem("Periodic (Per Week/Month/Year)",Periodic));
            // The label embeds the configured system name, read on each call.
            items.Add(new PickListItem("Simple (" + RebrandingConfig.SystemName + " will calculate Total Pledge Amount)", Simple));
            items.Add(new PickListItem("Days of Month (ex: On the 1st, 15th of each month)", DaysOfMonth));
            
            return items;
        }

        public override PicklistConfiguration SetDefaults(PicklistConfiguration config)
        {
            // Single mode is set on the passed configuration, and that same object is returned.
            config.Mode = PicklistMode.Single;
            return config;
        }
    }
}
