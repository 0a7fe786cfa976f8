/*
 * Configures how notes appear when listed under one note type: a grid state and its layout, new
 * and edit states with their forms, and a delete action labelled Remove. Each state's
 * LayoutCommand string matches the LayoutCommand its form sets (FORNOTETYPE with FORNOTETYPEFORM,
 * NEWFORNOTETYPE with NEWFORNOTETYPEFORM, EDITFORNOTETYPE with EDITFORNOTETYPEFORM), so renaming
 * one side alone breaks the pairing. Every getter starts from the matching base configuration
 * passed through RunAdjustment and then changes that result.
 */
using Galsanex.Common.Lib.Application;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Security;

namespace Galsanex.Platform.Application.Views
{
    public partial class NoteView
    {
        /// <summary>
        /// Lists notes through Note.App.GetByNoteTypeID, bound by name, and names NoteTypeID as the
        /// property used to match the operating-on type.
        /// </summary>
        public virtual StateConfiguration ForNoteType
        {
            get
            {
                var state = RunAdjustment(Grid);
                state.Command = "FORNOTETYPE";
                state.LayoutCommand = "FORNOTETYPEFORM";

                state.Method = MethodConfiguration.MethodInvoke(typeof(Note.App), "GetByNoteTypeID");

                state.OperatingOnTypeMatchPropertyName = "NoteTypeID";

                return state;
            }
        }

        /// <summary>
        /// The grid opens the parent's editor on double-click through EditParentDynamic, and both
        /// the row context menu and the top toolbar are switched from Delete to DeleteForNoteType.
        /// </summary>
        public virtual LayoutConfiguration ForNoteTypeForm
        {
            get
            {
                LayoutConfiguration submit = RunAdjustment(GridForm);
                submit.LayoutCommand = "FORNOTETYPEFORM";

                var grid = submit.Items;
                grid.ChangeBy(
                    a => a is GridConfiguration,
                    a =>
                    {
                        var grid2 = a as GridConfiguration;
                        // The type title column is dropped, as this form is shown for a single
                        // note type.
                        grid2.ColumnSetup.RemoveBy("NoteTypeTitle");

                        // Only the menu item whose PropertyName is Delete changes; its title
                        // becomes Remove to match DeleteForNoteType's label.
                        grid2.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                        {
                            x.PropertyName = "DeleteForNoteType";
                            x.Title = "Remove";

                            return x;
                        });

                        grid2.DoubleClickPropertyName = "EditParentDynamic";

                        return grid2;
                    });

                // Sort defaults are applied only when the adjusted layout has no initial sort, so
                // a sort already set by RunAdjustment or an override is kept.
                if (submit.InitialSort == null)
                    AdjustGridSort(submit);

                submit.TopToolbar.ChangePropertyName("Delete", "DeleteForNoteType");

                submit.Label = LabelConfiguration.TextOnly("Notes");

                // The bottom toolbar may be absent, hence the null check before removing the Tree
                // item.
                if(submit.BottomToolbar != null)
                    submit.BottomToolbar.RemoveBy("Tree");

                // Focus is chosen last, after all item changes, so it points at a field still on
                // the form.
                submit.FocusPropertyName = FirstFocusableField(submit.Items);

                return submit;
            }
        }

        /// <summary>
        /// Header template for the new-note form; the {{#with __view}} block renders, in bold, the
        /// Title of the __view object in the template data.
        /// </summary>
        [TemplateField]
        public string NewForNoteTypeTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Note to Note Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// Icon-only label: the text is null and only the add-new icon is given.
        /// </summary>
        public virtual StateConfiguration NewForNoteType
        {
            get
            {
                var state = RunAdjustment(New);
                state.Command = "NEWFORNOTETYPE";
                state.LayoutCommand = "NEWFORNOTETYPEFORM";

                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        /// <summary>
        /// Builds the form for adding a note from a note-type context: NoteTypeID is taken out, the
        /// header template goes first, and Enter is bound to SaveNewAndNew.
        /// </summary>
        public virtual LayoutConfiguration NewForNoteTypeForm
        {
            get
            {
                LayoutConfiguration submit = RunAdjustment(NewForm);
                ParameterMap parameterMap = new ParameterMap("NoteTitle", "NoteTitle");
                submit.LayoutCommand = "NEWFORNOTETYPEFORM";
                submit.Items.RemoveBy("NoteTypeID");
                submit.Label.Text = "Add Note to Note Type";
                submit.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForNoteTypeTemplate"));

                var newItems = submit.Items;
                // An item named NoteID is swapped for a fieldset that wraps a NoteID field at 95
                // percent anchor width under a find-or-create label.
                newItems.ReplaceBy(x => x.PropertyName == "NoteID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Note or create a new one..."),
                    Layout = FieldSetLayout.Normal,
                    Items = new List<LayoutFieldConfiguration>(new[] {
                                FieldConfiguration.Auto("NoteID").WithSize(SizeConfiguration.Anchor95)
                            })
                });

                // The save-and-continue button becomes save-and-new, and SetEnter makes Enter
                // trigger that same action.
                submit.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                submit.TopToolbar.SetEnter("SaveNewAndNew");

                // Focus is chosen after the template and fieldset changes, so it lands on the
                // first focusable field of the final list.
                submit.FocusPropertyName = FirstFocusableField(submit.Items);

                return submit;
            }
        }

        /// <summary>
        /// Same pattern as NewForNoteType, with the edit icon and the EDITFORNOTETYPE commands.
        /// </summary>
        public virtual StateConfiguration EditForNoteType
        {
            get
            {
                var state = RunAdjustment(Edit);
                state.Command = "EDITFORNOTETYPE";
                state.LayoutCommand = "EDITFORNOTETYPEFORM";

                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        /// <summary>
        /// Removes NoteTypeID from the edit form and then marks the first focusable remaining
        /// field, so focus cannot fall on the removed field.
        /// </summary>
        public virtual LayoutConfiguration EditForNoteTypeForm
        {
            get
            {
                LayoutConfiguration submit = RunAdjustment(EditForm);
                submit.LayoutCommand = "EDITFORNOTETYPEFORM";
                submit.Items.RemoveBy("NoteTypeID");

                MarkFirstFocusField(submit.Items);

                return submit;
            }
        }

        /// <summary>
        /// Keeps the base delete behaviour but gives it its own command and the label Remove,
        /// matching the renamed grid menu item.
        /// </summary>
        public virtual ActionConfiguration DeleteForNoteType
        {
            get
            {
                var delete = RunAdjustment(Delete);
                delete.Command = "DELETEFORNOTETYPE";
                delete.Label.Text = "Remove";
                return delete;
            }
        }
    }
}
