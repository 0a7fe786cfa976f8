namespace Galsanex.Platform.Web.Templates
{
	public partial class JalmeVo_Template
	{
		protected global::System.Web.UI.WebControls.ContentPlaceHolder cntTitle;

		protected global::System.Web.UI.WebControls.ContentPlaceHolder cntHead;

		protected global::System.Web.UI.WebControls.HyperLink hypClientImage;

		protected global::System.Web.UI.WebControls.Label lblClientName;

		protected global::System.Web.UI.WebControls.ContentPlaceHolder cntPageHeader;

		protected global::System.Web.UI.HtmlControls.HtmlForm frmJalmeVoEmbeddedForm;

		protected global::System.Web.UI.WebControls.ContentPlaceHolder cntBody;
	}
}
