/*
 * Account variant of payment schedules. The grid is secured by a VIEW permission under this view's
 * name, and the invoice form drops its top toolbar and the first grid's double-click action.
 */
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class MyAccountPaymentScheduleView : PaymentScheduleView
    {

        public string PermissionableName
        {
            // GetType() returns the runtime type, so a subclass would be secured under its own
            // name rather than this class's.
            get { return this.GetType().Name; }
        }

        public override StateConfiguration Grid
        {
            get
            {
                StateConfiguration gridState = base.Grid;
                gridState.SecureWith = new ViewSecurity(PermissionableName, "VIEW");
                return gridState;
            }
        }

        public override LayoutConfiguration ForInvoiceForm
        {
            get
            {
                var form = base.ForInvoiceForm;
                form.TopToolbar = null;
                var grid = form.Items.GetFirstGrid();
                grid.DoubleClickPropertyName = null;
                return form;
            }
        }
    }
}
