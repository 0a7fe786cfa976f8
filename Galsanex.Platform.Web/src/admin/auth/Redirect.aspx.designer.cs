namespace Galsanex.Platform.Web.admin.auth
{

    public partial class Redirect
    {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
