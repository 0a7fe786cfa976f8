namespace Galsanex.Platform.Web
{
	public partial class qb
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;

		protected global::System.Web.UI.WebControls.Literal litQB;

		protected global::System.Web.UI.WebControls.Button btnAuthenticate;

		protected global::System.Web.UI.WebControls.Button btnClear;
	}
}
