/*
 * Returns the general program pick list, ignoring the given key entirely and calling it with a
 * null key.
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public class ProgramsIncludeAllAndIgnoreTermForReportsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {

            return new Program.ProgramPickList().GetItems(null);
        }
    }
}
