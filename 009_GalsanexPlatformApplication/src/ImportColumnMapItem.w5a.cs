using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class ImportColumnMapItem
    {
        public partial class App
        {
            /// <summary>
            /// The code of the import type of the item's column map, or null when the item is unknown.
            /// </summary>
            public static string GetImportTypeCodeFor(Guid ImportColumnMapItemID)
            {
                using (var ctx = NewDataContext)
                {
                    return (from i in ctx.tw_ImportColumnMapItems
                            join m in ctx.tw_ImportColumnMaps on i.ImportColumnMapID equals m.ImportColumnMapID
                            join t in ctx.tw_ImportTypes on m.ImportTypeID equals t.ImportTypeID
                            where i.ImportColumnMapItemID == ImportColumnMapItemID
                            select t.Code).FirstOrDefault();
                }
            }
        }
    }
}
