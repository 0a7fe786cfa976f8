namespace Galsanex.Platform.Web.forms.embed.donation
{
	public partial class Default
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm frmJalmeVoEmbeddedForm;
	}
}
