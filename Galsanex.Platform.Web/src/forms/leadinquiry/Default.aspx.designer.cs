namespace Galsanex.Platform.Web.forms.leadinquiry
{
	public partial class Default
	{
		protected global::System.Web.UI.WebControls.Literal OurTitle;

		protected global::System.Web.UI.WebControls.Literal OurPageHeader;
	}
}
