namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;

    /// <summary>
    /// HTML templates for emails: the template view kept to the Email system class. The email
    /// picklists open it as their finder.
    /// </summary>
    public class EmailsTemplateView : TemplateView
    {
        public override int? TemplateSystemClassID => new Email().GetSystemClassId();

        public override LabelConfiguration NewFormLabel => LabelConfiguration.TextOnly("Add New Email Html Template");

        public override LabelConfiguration EditFormLabel => LabelConfiguration.TextOnly("Edit Email Html Template");
    }
}
