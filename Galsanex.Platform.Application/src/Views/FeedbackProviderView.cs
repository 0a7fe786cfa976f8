/*
 * Configures the admin screens for feedback-provider records: attributes on the properties
 * describe each field, overrides shape the default grid, new form and edit form, and extra
 * properties define state and layout pairs for showing providers under a feedback receiver or a
 * student. Each state sets a Command string, names an App method that loads the rows, and names
 * the property that rows are matched on. Its LayoutCommand must equal the LayoutCommand of the
 * layout that renders it. The student variants start from RunAdjustment applied to the base Grid,
 * New, Edit and Delete configurations. They then rename commands, drop the StudentID field, and
 * point toolbar and context-menu items at the other ForStudent commands, so those commands lead to
 * one another.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;

using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The Guid key argument matches the type of FeedbackProviderID, the only property marked as
    /// primary key.
    /// </summary>
    public class FeedbackProviderView : CrudViewBaseSimple<FeedbackProvider, FeedbackProvider.Full, FeedbackProvider.App, tw_FeedbackProvider, Guid>
    {
        /// <summary>
        /// A new configuration is built on each read, so callers can change the result without
        /// affecting later reads. Its LayoutCommand equals the one set in
        /// AdminForFeedbackReceiverForm, which ties the two together. Unlike ForFeedbackReceiver,
        /// it loads rows through GetProvidersSubView and uses its own form instead of the grid
        /// layout.
        /// </summary>
        public static StateConfiguration AdminForFeedbackReceiver
        {
            get
            {
                var state = new StateConfiguration();

                state.Command = "AdminForFeedbackReceiver";
                state.LayoutCommand = "AdminForFeedbackReceiverForm";
                state.Method = MethodConfiguration.MethodInvoke(typeof(FeedbackProvider.App), nameof(FeedbackProvider.App.GetProvidersSubView));
                state.OperatingOnTypeMatchPropertyName = nameof(FeedbackProvider.FeedbackReceiverID);

                return state;
            }
        }

        /// <summary>
        /// Built from an empty FormConfiguration rather than from a base layout, so nothing from
        /// the default grid form (sort, bottom toolbar, context menu) carries over.
        /// </summary>
        public static LayoutConfiguration AdminForFeedbackReceiverForm
        {
            get
            {
                var layout = new FormConfiguration();

                layout.LayoutCommand = "AdminForFeedbackReceiverForm";
                // FullName is written as a literal while the other names use nameof, so the
                // compiler does not check it and a rename elsewhere will not be caught here. It
                // appears again in the column setup below.
                layout.DataFields = new List<string> { nameof(FeedbackReceiverID), nameof(StudentTitle), nameof(Feedback), nameof(FeedbackProviderID), "FullName" };
                layout.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Edit") };
                layout.Items = new List<LayoutFieldConfiguration>
                {
                    new GridConfiguration
                    {
                        // The key column gets width 0, following the GridColumns override.
                        // Double-clicking a row runs the same Edit action as the toolbar button.
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple(nameof(FeedbackProviderID), 0),
                            GridColumnConfiguration.Simple("FullName", 100),
                            GridColumnConfiguration.Simple(nameof(Feedback), 100)
                        },
                        DoubleClickPropertyName = "Edit"
                    }
                };

                return layout;
            }
        }

        /// <summary>
        /// The key is hidden and disabled, so users never type it. A new record gets its value from
        /// the NewTempKey2 special value.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewTempKey2)]
        [IsRequired]
        [NiceName("Feedback Provider")]
        [Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid FeedbackProviderID { get; set; }

        [PicklistField(PicklistName = typeof(FeedbackReceiver.FeedbackReceiverPickList), Mode = PicklistMode.PrimaryKeyShowKeyValue)]
        [IsRequired]
        [NiceName("Feedback Receiver")]
        [Sortable, DataField, DoNotEncode]
        public virtual Guid FeedbackReceiverID { get; set; }

        /// <summary>
        /// The ForeignKey attribute links this key to Student and names StudentTitle, so the grid
        /// and forms can show the student's title next to the key.
        /// </summary>
        [PicklistField(PicklistName = typeof(Student.StudentPickList), Mode = PicklistMode.PrimaryKeyShowKeyValue)]
        [ForeignKey(typeof(Student), null, nameof(StudentTitle), "Student")]
        [IsRequired]
        [NiceName("Student")]
        [Sortable, DataField, DoNotEncode]
        public virtual Guid StudentID { get; set; }

        [Sortable, Searchable, DataField]
        [NiceName("Student")]
        public string StudentTitle { get; set; }

        [NiceName("Feedback")]
        [DataField, DoNotEncode, Searchable, IsTextArea]
        [NewValue("")]
        public virtual string Feedback { get; set; }

        /// <summary>
        /// The third BoolDisplay string is the text shown when the value is neither true nor false.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable, DataField, DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Created and Modified cannot be edited and are filled from Now on a new record. They
        /// reach the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }


        /// <summary>
        /// The providers of one feedback receiver: the tab of the receiver's edit form, in the
        /// grid's layout.
        /// </summary>
        public virtual StateConfiguration ForFeedbackReceiver
        {
            get
            {
                // No LayoutCommand is set, so whatever layout the base Grid state names is kept.
                var state = this.RunAdjustment(base.Grid);
                state.Command = "FORFEEDBACKRECEIVER";
                state.Method = MethodConfiguration.MethodInvoke(typeof(FeedbackProvider.App), nameof(FeedbackProvider.App.GetByFeedbackReceiverID));
                state.OperatingOnTypeMatchPropertyName = nameof(FeedbackProvider.FeedbackReceiverID);
                return state;
            }
        }

        // FeedbackProvider for Student command

        public virtual StateConfiguration ForStudent
        {
            get
            {
                var state = this.RunAdjustment(base.Grid);

                // FORSTUDENTFORM is the LayoutCommand that ForStudentForm sets, so this state
                // renders with that layout.
                state.Command = "FORSTUDENT";
                state.LayoutCommand = "FORSTUDENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(FeedbackProvider.App), nameof(FeedbackProvider.App.GetByStudentID));
                state.OperatingOnTypeMatchPropertyName = nameof(FeedbackProvider.StudentID);

                return state;
            }
        }

        public virtual LayoutConfiguration ForStudentForm
        {
            get
            {
                var layout = this.RunAdjustment(base.GridForm);

                layout.LayoutCommand = "FORSTUDENTFORM";

                // Applied to every grid item in the layout. StudentTitle is dropped because the
                // rows come from GetByStudentID matched on StudentID. The EditForStudent entry is
                // inserted after the original Edit entry, which is found by PropertyName. The
                // retitle afterwards matches only the original entry, because the new one is named
                // EditForStudent. The trailing spaces in both titles are kept exactly as written.
                layout.Items.ChangeBy(f => f is GridConfiguration, f =>
                {
                    var item = f as GridConfiguration;

                    item.ColumnSetup.RemoveBy(nameof(StudentTitle));
                    item.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForStudent"; x.Title = "Remove"; return x; });
                    item.DoubleClickPropertyName = "EditForStudent";
                    item.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForStudent", Title = "Edit " });
                    item.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });

                    return item;
                });

                // Renamed so that the New button opens NewForStudent instead of the plain New
                // state.
                layout.TopToolbar.ChangePropertyName("New", "NewForStudent");

                // AdjustGridSort runs only when the base layout has no initial sort, so an
                // existing sort is left alone.
                if (layout.InitialSort == null)
                    AdjustGridSort(layout);

                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForStudent");

                layout.Label = LabelConfiguration.TextOnly("Feedback Providers");

                // BottomToolbar may be null here, which is why it is checked before the Tree item
                // is removed.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");

                // Computed after all item changes, so focus goes to a field that is still present
                // in the final list.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        /// <summary>
        /// Placed at the top of NewForStudentForm by its property name.
        /// </summary>
        [TemplateField]
        public string NewForStudentTemplate => "<div class='tw-info-header'>Add Feedback Provider to Student <b>{{#with __view}}{{null}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForStudent
        {
            get
            {
                var state = this.RunAdjustment(base.New);

                state.Command = "NEWFORSTUDENT";
                state.LayoutCommand = "NEWFORSTUDENTFORM";
                // The label text is null, so only the icon is shown.
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return state;
            }
        }

        public virtual LayoutConfiguration NewForStudentForm
        {
            get
            {
                var layout = this.RunAdjustment(base.NewForm);
                var parameter = new ParameterMap("FeedbackProviderTitle", "FeedbackProviderTitle");

                // Matches the LayoutCommand set in NewForStudent.
                layout.LayoutCommand = "NEWFORSTUDENTFORM";

                // The student is not chosen on this form, so the picker field is removed.
                layout.Items.RemoveBy(nameof(StudentID));

                layout.Label.Text = "Add Feedback Provider to Student";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForStudentTemplate)));

                // An item whose PropertyName is FeedbackProviderID is replaced by a horizontal
                // fieldset that holds the same field at Anchor95 size.
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(FeedbackProviderID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Feedback Provider or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto(nameof(FeedbackProviderID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    });

                // The continue-save button is renamed to SaveNewAndNew. The Enter key is then
                // bound to it, so pressing Enter runs that command.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");

                layout.FocusPropertyName = FirstFocusableField(layout.Items);

                return layout;
            }
        }

        public virtual StateConfiguration EditForStudent
        {
            get
            {
                // EDITFORSTUDENTFORM matches the LayoutCommand set in EditForStudentForm, and it
                // is also the command behind the grid's double-click in ForStudentForm.
                var state = this.RunAdjustment(base.Edit);

                state.Command = "EDITFORSTUDENT";
                state.LayoutCommand = "EDITFORSTUDENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return state;
            }
        }

        public virtual LayoutConfiguration EditForStudentForm
        {
            get
            {
                var layout = this.RunAdjustment(base.EditForm);

                layout.LayoutCommand = "EDITFORSTUDENTFORM";

                // As in NewForStudentForm, the student picker is removed from the edit form.
                layout.Items.RemoveBy(nameof(StudentID));

                MarkFirstFocusField(layout.Items);

                return layout;
            }
        }

        public virtual ActionConfiguration DeleteForStudent
        {
            get
            {
                // The Remove label matches the context-menu title that ForStudentForm gives to
                // this command.
                var state = this.RunAdjustment(base.Delete);

                state.Command = "DELETEFORSTUDENT";
                state.Label.Text = "Remove";

                return state;
            }
        }

        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Key columns get width 0. FeedbackReceiverTitle is named through
                // FeedbackProvider.Full, but only the string name is used.
                var columns = new FastColumnList();

                columns.Add(nameof(FeedbackProviderID), 0);
                columns.Add(nameof(FeedbackProvider.Full.FeedbackReceiverTitle), 120);
                columns.Add(nameof(FeedbackReceiverID), 0);
                // ForStudentForm removes this column by name in the student context.
                columns.Add(nameof(StudentTitle), 120);
                columns.Add(nameof(StudentID), 0);
                columns.Add(nameof(Feedback), 120);
                columns.Add(nameof(Active), 54);

                return columns;
            }
        }

        public override string GridLabelText => "Feedback Providers";

        /// <summary>
        /// The default sort. ForStudentForm leaves it in place, because it only adjusts the sort
        /// when none exists.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy { PropertyName = nameof(StudentTitle), Direction = SortDirection.Ascending };

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbars = base.GridTopToolbar();

            // Inserted directly after the grid's Filter item, so the active-status picklist sits
            // next to the standard filter.
            toolbars.InsertAfter(t => t.Type == ToolbarItemType.Filter, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.Bool, "By Active Status", 120, false, false, false, true, "true"));

            return toolbars;
        }

        public override string EditFormTitle => "Edit Feedback Provider";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems takes precedence when it is not null. Otherwise the
                // adjusted NewFormFields are used. Either way, the edit form gets the new-form
                // fields plus one modifiable fieldset keyed on FeedbackProviderID.
                var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);

                fields.Add(GetModifiableFieldset(nameof(FeedbackProviderID)));

                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Copied to a list so it can grow. Each name is added only if missing, so the
                // result has no duplicates. With the current NewFormAdditionalDataFields the
                // result is FeedbackProviderID, Created, CreatedBy, Modified, ModifiedBy,
                // StudentTitle.
                var fields = this.NewFormAdditionalDataFields.ToList();

                if (!fields.Contains(nameof(Created)))
                    fields.Add(nameof(Created));
                if (!fields.Contains(nameof(CreatedBy)))
                    fields.Add(nameof(CreatedBy));
                if (!fields.Contains(nameof(Modified)))
                    fields.Add(nameof(Modified));
                if (!fields.Contains(nameof(ModifiedBy)))
                    fields.Add(nameof(ModifiedBy));
                if (!fields.Contains(nameof(StudentTitle)))
                    fields.Add(nameof(StudentTitle));

                return fields.ToArray();
            }
        }

        public override string NewFormTitle => "Add Feedback Provider";

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // A new list is returned on each read, and its order is the order of fields on the
                // form. The student forms remove StudentID from the forms built from this.
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(FeedbackReceiverID)),
                    FieldConfiguration.Auto(nameof(StudentID)),
                    FieldConfiguration.Auto(nameof(Feedback)),
                    FieldConfiguration.Auto(nameof(Active))
                };
            }
        }

        /// <summary>
        /// The key is sent with the form data even though NewFormFields has no input for it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new[] { nameof(FeedbackProviderID) };
    }
}
