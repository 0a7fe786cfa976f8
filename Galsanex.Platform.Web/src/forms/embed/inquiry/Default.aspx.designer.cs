namespace Galsanex.Platform.Web.forms.embed.inquiry
{
	public partial class Default
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm frmJalmeVoEmbeddedForm;
	}
}
