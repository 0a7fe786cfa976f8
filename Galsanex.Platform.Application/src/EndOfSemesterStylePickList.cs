/*
 * Offers four layouts for end-of-semester output, each described by how courses are ordered, with
 * the layout index stored as a string.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class EndOfSemesterStylePickList : PickList
    {
        /// <summary>Style 1's value: block courses first, then by department.</summary>
        public const string BlockClasses = "0";

        public override List<PickListItem> GetItems(object key)
        {
            // Each value is the style's zero-based index as text, so Style 1 stores "0" (matching
            // BlockClasses) and Style 4 stores "3"; a new style should take the next number.
            List<PickListItem> items = new List<PickListItem>()
            { 
                new PickListItem("Style 1: Ordered by block courses first (if any), then by department", 0.ToString()),
                new PickListItem("Style 2: Ordered by block courses first (if any) then by block start date, then by non-block courses", 1.ToString()),
                new PickListItem("Style 3: Ordered by course title only", 2.ToString()),
                new PickListItem("Style 4: Ordered by block courses first (if any) then by course title, then non-block courses by course title.", 3.ToString())
            };
            
            return items;
        }
    }
}
