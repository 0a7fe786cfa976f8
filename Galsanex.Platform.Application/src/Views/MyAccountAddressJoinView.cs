/*
 * Account-facing address join view with picklist finders forced off. Its edit form is resized to a
 * 600×400 box and drops any item labelled "System".
 */
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    [PublicView]
    public class MyAccountAddressJoinView : AddressJoinView
    {
        public string PermissionableName
        {
            get { return typeof(MyAccountAddressJoinView).Name; }
        }

        public override bool DisablePicklistFinders { get => true; set { } }

        public override LayoutConfiguration EditForm
        {
            get
            {
                var retval = base.EditForm;
                retval.Size = SizeConfiguration.Box(600, 400);
                retval.Items.RemoveBy(x => x.Label != null && x.Label.Text == "System");
                return retval;
            }
        }
    }
}
