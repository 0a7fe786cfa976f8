/*
 * Adapts the inherited phone-number edit form for a user's own account: picklist finders are
 * forced off, the form is resized to 600 by 400, and the items labelled System and named Note are
 * removed.
 */
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
	[PublicView]
	public class MyAccountPhoneNumberJoinView : PhoneNumberJoinView
	{
		public override bool DisablePicklistFinders { get { return true; } set { } }

		public override LayoutConfiguration EditForm
		{
			get
			{
				var form = base.EditForm;

				form.Size = SizeConfiguration.Box(600, 400);

				form.Items
						.RemoveBy(x => x.Label != null && x.Label.Text == "System")
						.RemoveBy("Note");

				return form;
			}
		}
	}
}
