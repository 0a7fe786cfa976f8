using System.Collections.Generic;


using Newtonsoft.Json;


namespace Galsanex.Common.Admin.Views
{
    /// <summary>
    /// A named list of grid columns, adding no behaviour of its own.
    /// </summary>
    public class ColumnSetup : List<GridColumnConfiguration>
    {
    }
}
