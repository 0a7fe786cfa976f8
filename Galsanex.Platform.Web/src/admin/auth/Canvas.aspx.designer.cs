namespace Galsanex.Platform.Web.admin.auth
{

    public partial class Canvas
    {

        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
