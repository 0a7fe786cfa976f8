/*
 * Lists every vaccination from a search with no query modifier, labelled by title and valued by
 * id.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class HealthVaccinationPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
                        PagedResult<HealthVaccination.Full> allItems = HealthVaccination.App.Search(null);
            // A null search result returns null rather than an empty list.
            if (allItems == null) return null;

            return allItems.Select(x => new PickListItem(x.Title, x.HealthVaccinationID.ToString())).ToList();
        }
    }
}
