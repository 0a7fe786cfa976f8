/*
 * Lists the core requirement joins of one core requirement, sorted by title. Each join is titled
 * by its program group or its program, depending on its capture type. A missing requirement id, or
 * a lookup with no data, gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class CoreRequirementJoinsForCoreRequirementPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var key_params = key as Galsanex.Common.Lib.ParameterDictionary;

            var requirement_id = key_params?.GetValueOr("CoreRequirementID", (Guid?)null);

            if (requirement_id == null)
                return null;

            var requirements = CoreRequirementJoin.App.GetByCoreRequirementID(requirement_id.Value).PagedData;

            if (requirements == null)
                return null;

            var items = new List<PickListItem>();

            foreach (var requirement in requirements)
            {
                // Only the exact text "Program Group" picks the group title. Any other capture
                // type, including null, falls back to the program title.
                var title = requirement.CaptureType == "Program Group" ? requirement.ProgramGroupTitle : requirement.ProgramTitle;
                items.Add(new PickListItem(title, requirement.CoreRequirementJoinID.ToString()));
            }

            return items.OrderBy(x => x.Text).ToList();
        }
    }
}
