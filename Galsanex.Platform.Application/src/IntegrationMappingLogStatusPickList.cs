/*
 * Defines mapping sync statuses and offers them with readable labels. It also provides helpers
 * that test a status: a plain string check, two LINQ expressions over
 * IApiResultBase.MappingSyncStatus, and a Validate that checks against the pick list values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
#region Web UI Lists

    public class IntegrationMappingLogStatusPickList : PickList
    {
        public const string SYNCHED = "SYNCHED";
        public const string OUT_OF_SYNC = "OUT_OF_SYNC";
        public const string NO_MAPPING_RECORD = "NO_MAPPING_RECORD";
        public const string SYNC_UNSET = "SYNC_UNSET";

        public override List<PickListItem> GetItems(object key)
        {
            return new List<PickListItem>
            {
                new PickListItem("Synched",SYNCHED),
                new PickListItem("Out of Sync",OUT_OF_SYNC),
                new PickListItem("No Mapping Record",NO_MAPPING_RECORD),
                new PickListItem("Sync Data Removed By API Call",SYNC_UNSET)
            };
        }

        /// <summary>
        /// Exact, case-sensitive comparison; anything but SYNCHED, including null, gives false.
        /// </summary>
        public static Boolean StatusIsSynched(string Status)
        {
            if (Status == SYNCHED)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Because this is an expression tree rather than a delegate, a LINQ provider can translate
        /// it into a query filter.
        /// </summary>
        public static Expression<Func<IApiResultBase, bool>> QueryStatusIsSynched
        {
            get { return p => p.MappingSyncStatus == SYNCHED; }
        }

        public static Expression<Func<IApiResultBase, bool>> QueryStatusIsNotSynched
        {
            get { return p => p.MappingSyncStatus != SYNCHED; }
        }

        public static Boolean Validate(string Value)
        {
            // Validate reads the values back from GetItems, so an entry added to the list becomes
            // valid with no other change.
            return (new IntegrationMappingLogStatusPickList().GetItems(null)).Select(x => x.Value).ToList().Contains(Value);
        }
    }
#endregion
}
