/*
 * Account variant of payments applied to invoices. Permissions built through GetSecureWith are
 * keyed to this class's name. The invoice form loses its top toolbar and the double-click action
 * on its first grid.
 */
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class MyAccountPaymentAppliedToInvoiceView : PaymentAppliedToInvoiceView
    {

        public string PermissionableName
        {
            get { return typeof(MyAccountPaymentAppliedToInvoiceView).Name; }
        }

        public override ViewSecurity GetSecureWith(string PermissionCode)
        {
            return new ViewSecurity(PermissionableName, PermissionCode);
        }

        public override LayoutConfiguration ForInvoiceForm
        {
            get
            {
                var form = base.ForInvoiceForm;
                var grid = form.Items.GetFirstGrid();
                grid.DoubleClickPropertyName = null;
                form.TopToolbar = null;
                return form;
            }
        }
    }
}
