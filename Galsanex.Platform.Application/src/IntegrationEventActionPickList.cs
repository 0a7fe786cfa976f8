/*
 * Fixed list of integration event actions, where each constant is both label and stored value.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class IntegrationEventActionPickList : PickList
    {
        public const string BATCH = "Send Batch to Sync";
        public const string JALMEVO_CHANGE = "JalmeVo Record Changed";
        public const string JALMEVO_CREATE = "JalmeVo Record Created";
        /// <summary>
        /// Unlike the other three values, this one is an upper-case code, so its label also appears
        /// that way.
        /// </summary>
        public const string EXTERNAL_NEW_RECORD = "EXTERNAL_NEW_RECORD";

        public override List<PickListItem> GetItems(object key)
        {

            return new List<PickListItem> {
                new PickListItem(BATCH, BATCH),
                new PickListItem(JALMEVO_CHANGE, JALMEVO_CHANGE),
                new PickListItem(JALMEVO_CREATE, JALMEVO_CREATE),
                new PickListItem(EXTERNAL_NEW_RECORD, EXTERNAL_NEW_RECORD)
            };
        }
    }
}
