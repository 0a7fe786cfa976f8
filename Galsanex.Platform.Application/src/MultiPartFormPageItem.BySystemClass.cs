using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormPageItem
    {
        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormPageItem, tw_MultiPartFormPageItem, Full, System.Guid, App>
        {
            /// <summary>
            /// Every page item of every form made for the given system class, ordered as
            /// GetForMultiPartForm orders them: by page Order, then item Order.
            /// </summary>
            public static List<Full> GetForMultiPartFormSystemClassID(int SystemClassID)
            {
                using (PlatformDataContext db = NewDataContext)
                {
                    var items = from i in db.tw_MultiPartFormPageItems
                                where i.tw_MultiPartFormPage.tw_MultiPartForm.SystemClassID == SystemClassID
                                select new Full(i)
                                {
                                    Order = i.Order,
                                    PageOrder = i.tw_MultiPartFormPage.Order,
                                };
                    return items.OrderBy(x => x.PageOrder).ThenBy(x => x.Order).ToList();
                }
            }
        }
    }
}
