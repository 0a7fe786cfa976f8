namespace Galsanex.Platform.Web.forms.embed.leadinquiry
{
	public partial class _default
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm frmJalmeVoEmbeddedForm;
	}
}
