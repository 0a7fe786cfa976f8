/*
 * Three pick lists live here. The first offers how much of one time slot the logged-in volunteer
 * may take, counted in blocks. It reads ActivityTimeSlotID from the key, asks for the block
 * summary for that slot and volunteer, and emits one item per allowed block count. The other two
 * offer fixed choice pairs whose constants serve as both display text and stored value.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class ActivityTimeSlotBlocksNeededPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var parms = key as ParameterDictionary ?? new ParameterDictionary();

            if (parms != null)
            {
                // Without an ActivityTimeSlotID there is nothing to summarize, so control falls
                // through to the final null return.
                var activityTimeSlotID = parms.GetValueOr<Guid?>( "ActivityTimeSlotID" );

                if (activityTimeSlotID.HasValue)
                {
                    var logged = Volunteer.App.GetLoggedIn();

                    // The summary is fetched per volunteer, so a caller who is not logged in gets
                    // no list.
                    if (logged == null) return null;

                    var pack = ActivityTimeSlot.App.GetBlockSummaryFor( activityTimeSlotID.Value, logged.VolunteerID );
                    
                    if (pack != null)
                    {
                        var items = new List<PickListItem>();

                        // Counts run inclusively from YourMin to YourMax. With YourMin 1, YourMax
                        // 3 and 30-minute blocks, the items are built from 30, 60 and 90 minutes
                        // and have the values "1", "2" and "3". If YourMin is greater than
                        // YourMax, the list is empty but not null.
                        for (int i = pack.YourMin; i <= pack.YourMax; i++)
                        {
                            var minutes = pack.BlockSizeInMinutes * i;
                            
                            // The stored value is the block count i, not the minutes; only the
                            // label is the formatted duration.
                            items.Add( new PickListItem( DateTimeHelper.MakeNiceMinutesDisplay(minutes, " hour", " minute"), i.ToString() ) );
                        }

                        return items;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// The getter always reports public and the setter discards the value, so this list cannot
        /// be made non-public.
        /// </summary>
        public override bool IsPublic { get {return true;} set {} }
    }

    public class ActivityTimeSlotOccurrenceTypeChoicePickList : PickList
    {
        /// <summary>
        /// These strings are both label and stored value, so code that checks a saved choice must
        /// compare against these constants.
        /// </summary>
        public const string RecurrenceRule = "Recurrence Rule";
        public const string SingleOccurrence = "Single Occurrence";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem> { new PickListItem( SingleOccurrence, SingleOccurrence ), new PickListItem( ActivityTimeSlotOccurrenceTypeChoicePickList.RecurrenceRule, ActivityTimeSlotOccurrenceTypeChoicePickList.RecurrenceRule ) };
        }
    }

    public class ActivityTimeSlotTypeChoicePickList : PickList
    {
        public const string UseBlocks = "Use Blocks";
        public const string UseOccurrences = "Use Occurrences";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem> { new PickListItem( UseBlocks, UseBlocks ), new PickListItem( UseOccurrences, UseOccurrences ) };
        }
    }
}
