namespace Galsanex.Platform.Web.admin.reports.designer
{
    public partial class saved
    {
        protected global::System.Web.UI.WebControls.TextBox txtTitle;

        protected global::System.Web.UI.HtmlControls.HtmlInputCheckBox txtIsPublic;

        protected global::System.Web.UI.WebControls.Button btnSave;

        protected global::System.Web.UI.WebControls.PlaceHolder phSaveSuccess;

        protected global::System.Web.UI.WebControls.PlaceHolder phSaveError;

        protected global::System.Web.UI.WebControls.Literal txtErrorMessage;
    }
}
