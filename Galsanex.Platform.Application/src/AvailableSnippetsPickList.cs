using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Returns a picklist of available snippets once they are registered
    /// with the DashboardParts
    /// </summary>
    public class AvailableSnippetsPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            // SnippetNames keys become values and their mapped names become labels, sorted by
            // label.
            return Snippet.App.SnippetNames.Keys.Select(x => new PickListItem(Snippet.App.SnippetNames[x], x)).OrderBy(x => x.Text).ToList();
        }
    }
}
