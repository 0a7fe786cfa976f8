/*
 * Lists matriculation statuses that are withdrawn but not graduated, sorted by title, leaving out
 * the one whose UniqueCode is DEFERRED. The key is not used, and an empty search yields an empty
 * list.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
    public class MatriculationStatusWithdrawnNotGraduatedOrDeferredPickList : PickList
    {
        public override List<PickListItem> GetItems(dynamic key)
        {
            var items = new List<PickListItem>();
            var matStats = MatriculationStatus.App.Search().PagedData;
            if (matStats != null && matStats.Count > 0)
            {
                var uniqueCode = "DEFERRED";
               
                foreach (var ms in matStats.OrderBy(x=>x.Title))
                {
                    if (ms.Withdrawn && !ms.Graduated)
                    {
                        // The match is exact and case-sensitive, so only a code spelled DEFERRED
                        // in upper case is left out.
                        if (ms.UniqueCode != uniqueCode)
                            items.Add(new PickListItem(ms.Title, ms.MatriculationStatusID.ToString()));
                    }
                      
                }
            }

            return items;
        }
    }
}
