/*
 * Exposes invoice line items in the account area by reusing the base grid and replacing its
 * security with a VIEW permission keyed to this class's own name.
 */
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class MyAccountInvoiceLineItemView : InvoiceLineItemView
    {
        public string PermissionableName
        {
            get { return typeof(MyAccountInvoiceLineItemView).Name; }
            set { }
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
    }
}
