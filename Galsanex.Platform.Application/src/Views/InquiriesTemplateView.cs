namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;

    /// <summary>
    /// HTML templates for inquiries: the template view kept to the Inquiry system class. The
    /// inquiry template picklist opens it as its finder, under the NEWINTRO/EDITINTRO and
    /// NEWSUCCESS/EDITSUCCESS states that MultiPartFormsTemplateView holds.
    /// </summary>
    public class InquiriesTemplateView : MultiPartFormsTemplateView
    {
        public override int? TemplateSystemClassID => new Inquiry().GetSystemClassId();

        public override LabelConfiguration NewFormLabel => LabelConfiguration.TextOnly("Add New Inquiry Html Template");

        public override LabelConfiguration EditFormLabel => LabelConfiguration.TextOnly("Edit Inquiry Html Template");
    }
}
