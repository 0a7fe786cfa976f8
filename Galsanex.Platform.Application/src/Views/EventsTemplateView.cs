namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;

    /// <summary>
    /// HTML templates for events: the template view kept to the Event system class. The event
    /// template picklist opens it as its finder.
    /// </summary>
    public class EventsTemplateView : TemplateView
    {
        public override int? TemplateSystemClassID => new Event().GetSystemClassId();

        public override LabelConfiguration NewFormLabel => LabelConfiguration.TextOnly("Add New Event Html Template");

        public override LabelConfiguration EditFormLabel => LabelConfiguration.TextOnly("Edit Event Html Template");
    }
}
