/*
 * Defines the platform's admin view: a bound user name, a single-option search picklist whose JSON
 * parameters name this view's own type, and a client name that always comes from company settings.
 */
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    public partial class GalsanexPlatformAdminView : AdminViewBase
    {
        [DataField]
        public string Username { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(AdminSearchPickList), EmptyText = "Search Menu...", Mode = PicklistMode.SingleOption,
            AdditionalJSONParameters = "{\"AdminType\":\"Galsanex.Platform.Application.Views.GalsanexPlatformAdminView,Galsanex.Platform.Application\"}")]
        public override string SearchPickList { get; set; }

        public override string ClientName
        {
            get
            {
                // Read from company settings on every get, so assignments never change the
                // returned name.
                return ClientSettings.CompanyName.GetValue();
            }
            // The setter is empty, so any value assigned is dropped.
            set
            {

            }
        }
    }
}
