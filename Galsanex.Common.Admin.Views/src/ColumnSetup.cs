using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// A named list of grid columns, adding no behaviour of its own.
    /// </summary>
    public class ColumnSetup : List<GridColumnConfiguration>
    {
        /// <summary>The collection-initializer forms: { name, width } and { name, width, title }.</summary>
        public void Add(string property_name, int width) { Add(GridColumnConfiguration.Simple(property_name, width)); }
        public void Add(string property_name, int width, string title) { Add(GridColumnConfiguration.Simple(property_name, width, title)); }
    }
}
