namespace Galsanex.Platform.Web.forms.donation
{
	public partial class Default
	{
		protected global::System.Web.UI.WebControls.Literal OurTitle;

		protected global::System.Web.UI.WebControls.Literal OurPageHeader;
	}
}
