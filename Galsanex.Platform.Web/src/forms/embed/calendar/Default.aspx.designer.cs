namespace Galsanex.Platform.Web.forms.embed.calendar
{
	public partial class Default
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm frmJalmeVoEmbeddedForm;
	}
}
