using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormInstanceData
    {
        public partial class App
        {
            /// <summary>
            /// The answers given on the multi-page forms of the system class, each with its
            /// question (the page item's title) and form title.
            /// </summary>
            public static List<Full> GetMPFInstanceDataItemByMPFSystemClassIDs(int SystemClassID)
            {
                using (var ctx = NewDataContext)
                {
                    return (from d in ctx.tw_MultiPartFormInstanceDatas
                            let form = d.tw_MultiPartFormPageItem.tw_MultiPartFormPage.tw_MultiPartForm
                            where form.SystemClassID == SystemClassID
                            select new Full(d)
                            {
                                MultiPartFormTitle = form.Title,
                                Question = d.tw_MultiPartFormPageItem.Title
                            }).ToList();
                }
            }
        }
    }
}
