namespace Galsanex.Platform.Web.forms.login
{
	public partial class _default
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

		protected global::System.Web.UI.HtmlControls.HtmlForm JalmeVo_Form;
	}
}
