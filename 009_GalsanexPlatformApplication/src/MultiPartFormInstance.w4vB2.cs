using System;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    public partial class MultiPartFormInstance : GalsanexPlatformObject<MultiPartFormInstance, tw_MultiPartFormInstance>
    {
        public partial class App : GalsanexCrudApplicationLogic<MultiPartFormInstance, tw_MultiPartFormInstance, Full, Guid, App>
        {
            /// <summary>
            /// The status of the latest invoice the form instance owns; null when it owns none yet.
            /// </summary>
            public static InvoiceLatestStatus GetLatestInvoiceStatus(Guid MultiPartFormInstanceID)
            {
                var invoice = Invoice.App.GetByOwnerID(MultiPartFormInstanceID).OrderByDescending(i => i.Created).FirstOrDefault();
                return invoice == null ? null : Invoice.App.GetLatestStatus(invoice.InvoiceID);
            }
        }
    }
}
