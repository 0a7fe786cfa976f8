/*
 * Extends the assessment pick list with a leading "No Assessment" choice whose value is _NONE.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using System.Web.UI.WebControls;

namespace Galsanex.Platform.Application
{
    public class AssessmentsWithNonePickList : Assessment.AssessmentPickList
    {
        public const string _NONE = "NONE";
        public override List<PickListItem> GetItems(object key)
        {
            var RetType = base.GetItems(key);

            // A null base result is returned unchanged. Otherwise the extra item is inserted at
            // index zero so it appears first.
            if (RetType != null)
            {
                RetType.Insert(0, new PickListItem("No Assessment", _NONE));
            }

            return RetType;
        }
    }
}
