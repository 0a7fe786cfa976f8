namespace Galsanex.Platform.Web.forms.login.external
{
	public partial class do_jwt
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
	}
}
