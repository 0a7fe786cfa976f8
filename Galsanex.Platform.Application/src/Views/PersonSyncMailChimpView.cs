/*
 * Person-specific MailChimp sync view that reuses SyncMailChimpViewBase and names its bulk action
 * property "SyncMailChimp".
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class PersonSyncMailChimpView : SyncMailChimpViewBase
    {
        public override string BulkActionPropertyName
        {
            get { return "SyncMailChimp"; }
        }
    }
}
