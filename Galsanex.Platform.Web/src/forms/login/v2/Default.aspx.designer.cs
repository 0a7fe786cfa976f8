namespace Galsanex.Platform.Web.forms.login.v2
{
	public partial class Default
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

		protected global::System.Web.UI.HtmlControls.HtmlForm JalmeVo_Form;
	}
}
