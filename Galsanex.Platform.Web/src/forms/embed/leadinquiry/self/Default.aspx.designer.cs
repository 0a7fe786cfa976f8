namespace Galsanex.Platform.Web.forms.embed.leadinquiry.self
{
	public partial class _default
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm frmJalmeVoEmbeddedForm;
	}
}
