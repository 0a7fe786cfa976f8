namespace Galsanex.Platform.Web.admin
{

    public partial class Default
    {

        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm JalmeVo_Form;
    }
}
