/*
 * Builds the report pick list of programs linked to the term found in the key, ordered by their
 * Order value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class ProgramsInTermForReportsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A non-dictionary key becomes an empty dictionary, which leads to the null return
            // below.
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();
            if (param == null) return null;
            var returnItems = new List<PickListItem>();
            // Both the lookup and its fallback read the key "TermID".
            var gatherTermID = param.GetValueOr("TermID", param.GetValueOr<Guid?>("TermID", null));
            // Without a term ID the result is null. When the term exists but GetByTermID returns
            // null, the result is an empty list instead.
            if (!gatherTermID.HasValue) return null;

            var results = TermJoinProgram.App.GetByTermID(gatherTermID.Value, null);
            if (results != null)
            {
                foreach (var item in results.OrderBy(x => x.Order))
                {
                    // The label is the program title and the value is the program ID converted to
                    // a string.
                    returnItems.Add(new PickListItem(item.ProgramTitle, item.ProgramID.ToString()));
                }
            }
            return returnItems;
        }
    }
}
