/*
 * Builds the template view for user-signup email templates, bound to the PersonUserCode system
 * class. Its new form drops the class-id and Active fields and any Fast.Horizontal items. It then
 * adds a data field and an expandable panel that shows the markers such a template can use.
 */
namespace Galsanex.Platform.Application.Views
{
    using Common.Admin.Views;
    using Common.Lib;
    using Common.Lib.Application;
    using Common.Lib.Linq;
    using System.Collections.Generic;

    public class PersonUserCodeTemplateView : TemplateView
    {
        public override int? TemplateSystemClassID => new PersonUserCode().GetSystemClassId();

        public override LabelConfiguration NewFormLabel => LabelConfiguration.TextOnly("Add New User Signup Email Html Template");

        public override LabelConfiguration EditFormLabel => LabelConfiguration.TextOnly("Edit User Signup Email Html Template");

        /// <summary>
        /// Takes its text from a new PersonUserCodeView instance; the [DataField] mark lets the
        /// form carry it as data.
        /// </summary>
        [DataField]
        public string AvailableProperties => (new PersonUserCodeView() { })?.AvailableProperties;

        public override LayoutConfiguration NewForm { get {

                var defaultval = base.NewForm;

                defaultval.Items.RemoveBy(nameof(TemplateSystemClassID));
                defaultval.Items.RemoveBy(x => x is Common.Admin.Views.Fast.Horizontal);

                // Registers AvailableProperties as form data so that the {{AvailableProperties}}
                // marker in the panel below has a value to show.
                defaultval.DataFields.Add(nameof(AvailableProperties));
                // Puts the markers panel right after the "Title" item; it starts expanded and can
                // be collapsed.
                defaultval.Items.InsertAfter("Title", new FieldSetConfiguration()
                {
                    Collapsed = false,
                    Collapsible = true,
                    Label = LabelConfiguration.TextOnly("Available Markers for User Signup Emails")
                        ,
                    Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField(@"{{AvailableProperties}}") }
                });

                // The Active field is removed last, after the panel has been inserted.
                defaultval.Items.RemoveBy("Active");

                return defaultval;
            } }
    }
}
