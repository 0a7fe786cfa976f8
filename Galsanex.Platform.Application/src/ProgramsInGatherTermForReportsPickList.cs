/*
 * Lists the programs linked to one term, in their Order, for report parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class ProgramsInGatherTermForReportsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // A key that is not a ParameterDictionary becomes an empty one, so the term-ID lookup
            // below finds nothing and the method returns null.
            ParameterDictionary param = key as ParameterDictionary ?? new ParameterDictionary();
            if (param == null) return null;
            var returnItems = new List<PickListItem>();
            // The GatherTermID lookup is passed as the fallback for the TermID lookup.
            var termid = param.GetValueOr("TermID", param.GetValueOr<Guid?>("GatherTermID",null));
            // A missing term returns null, while a term with no linked programs returns an empty
            // list; callers may treat these two results differently.
            if (!termid.HasValue) return null;
            
            var results = TermJoinProgram.App.GetByTermID(termid.Value, null);
            if (results != null)
            {
                // Each entry shows the program title and stores the program ID as text.
                foreach (var item in results.OrderBy(x => x.Order))
                {
                    returnItems.Add(new PickListItem(item.ProgramTitle, item.ProgramID.ToString()));
                }
            }
            return returnItems;
        }
    }
}
