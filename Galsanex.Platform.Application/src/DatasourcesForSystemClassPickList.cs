/*
 * Builds a pick list from the datasource set returned by DatasourceHelper, mapping each datasource
 * to its title and its ID string.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Lists every datasource sorted by title, with the datasource ID as value; a null set gives an
    /// empty list.
    /// </summary>
    public class DatasourcesForSystemClassPickList : PickList
    {
        

        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> items = new List<PickListItem>();

            // Any key that is not a ParameterDictionary, including null, becomes an empty
            // dictionary, so the lookups below find nothing instead of failing.
            var keyParams = key as Galsanex.Common.Lib.ParameterDictionary ?? new Galsanex.Common.Lib.ParameterDictionary();

            // SystemClassID wins when present, TemplateSystemClassID is the fallback, and the
            // result is null when neither key exists.
            var system_class_id = keyParams.GetValueOr("SystemClassID", keyParams.GetValueOr("TemplateSystemClassID",(int?)null)) ;

            var datasources = DatasourceHelper.GetAllDatasources();

            if (datasources != null)
            {
                // Sorting runs after the projection, on the display text, so the order follows the
                // strings produced by DatasourceTitle.
                items = datasources.Select(x => new PickListItem(x.DatasourceTitle(), x.DatasourceID().ToString())).OrderBy(x => x.Text).ToList();
            }

            return items;
        }
    }
}
