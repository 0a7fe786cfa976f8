namespace Galsanex.Platform.Web.portal
{
	public partial class Default
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm JalmeVo_Form;
	}
}
