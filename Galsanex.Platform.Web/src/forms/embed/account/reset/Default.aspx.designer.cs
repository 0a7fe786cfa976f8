namespace Galsanex.Platform.Web.forms.embed.account.reset
{
	public partial class Default
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm frmJalmeVoEmbeddedForm;
	}
}
