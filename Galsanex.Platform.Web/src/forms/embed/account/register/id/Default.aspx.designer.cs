namespace Galsanex.Platform.Web.forms.embed.account.register.id
{
	public partial class Default
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm frmJalmeVoEmbeddedForm;
	}
}
