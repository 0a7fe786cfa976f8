/*
 * Configures the admin screens for the records that link one Attendance to one Punishment. The
 * data fields and their attributes drive the grid, the new form, the edit form and the delete
 * action. Two mirrored groups of states give a grid of links for one Punishment and one for one
 * Attendance. Each derived configuration starts from a base one fetched through RunAdjustment
 * (Grid, GridForm, New, NewForm or Delete) and then rewrites its commands, toolbar and
 * context-menu entries. Each state's LayoutCommand string must equal the LayoutCommand of its
 * layout, and the toolbar and menu property names must match property names in this class, so a
 * rename must update those strings too.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie the view to the entity, its Full and App types and the
    /// tw_AttendanceJoinPunishment data type, with a Guid key.
    /// </summary>
    public class AttendanceJoinPunishmentView : CrudViewBaseSimple<AttendanceJoinPunishment, AttendanceJoinPunishment.Full, AttendanceJoinPunishment.App, Data.tw_AttendanceJoinPunishment, Guid>
    {
		#region Data

		#region DataFields

		/// <summary>
		/// A new record gets a fresh Guid as its key. Because the field is Hidden and Disabled,
		/// users cannot edit it, but NewFormAdditionalDataFields still carries it with the form.
		/// </summary>
		[PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Attendance Join Punishment"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid AttendanceJoinPunishmentID { get; set; } 
/// <summary>
/// This foreign key to Attendance shows AttendanceTitle as its display text. Its picklist runs in
/// New mode.
/// </summary>
[PicklistField(PicklistName=typeof(Attendance.AttendancePickList), Mode=PicklistMode.New), ForeignKey(typeof(Attendance), "AttendanceID", "AttendanceTitle", "Attendance"), IsRequired, NiceName("Attendance"), Sortable, DataField, DoNotEncode]
        public virtual Guid AttendanceID { get; set; } 
/// <summary>
/// The display title of the linked Attendance. It is the default sort column, and HeaderForEdit
/// needs it, which is why EditFormAdditionalDataFields adds it.
/// </summary>
[DataField, Sortable, Searchable, NiceName("Attendance")]
        public string AttendanceTitle { get; set; } 
/// <summary>
/// This foreign key to Punishment passes "Reason" as the key column name and PunishmentTitle as its
/// display text. NewForPunishmentTemplate also reads Reason.
/// </summary>
[PicklistField(PicklistName=typeof(Punishment.PunishmentPickList), Mode=PicklistMode.New), ForeignKey(typeof(Punishment), "Reason", "PunishmentTitle", "Discipline"), IsRequired, NiceName("Discipline"), Sortable, DataField, DoNotEncode]
        public virtual Guid PunishmentID { get; set; } 
/// <summary>
/// The display title of the linked Punishment. ForPunishmentForm removes it from its grid by this
/// exact name.
/// </summary>
[DataField, Sortable, Searchable, NiceName("Discipline")]
        public string PunishmentTitle { get; set; } 
/// <summary>
/// New records start with this flag set to true.
/// </summary>
[NewValue(true), IsRequired, NiceName("Is Closed"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        public virtual bool IsClosed { get; set; } 
/// <summary>
/// New records also start with Mute set to true. It gets the narrowest grid column, 36.
/// </summary>
[NewValue(true), IsRequired, NiceName("Mute"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        public virtual bool Mute { get; set; } 
/// <summary>
/// Set to the current time on new records and disabled in forms. The edit form gets it through
/// EditFormAdditionalDataFields.
/// </summary>
[DatetimeDisplay(Display=Common.Lib.DatetimeDisplayEnum.DateAndTimeWithSeconds), NewValue(NewValue.SpecialValue.Now), IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual DateTime Created { get; set; } 
[NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; } 
/// <summary>
/// Like Created, this defaults to now and is only added as data on the edit form.
/// </summary>
[DatetimeDisplay(Display=Common.Lib.DatetimeDisplayEnum.DateAndTimeWithSeconds), NewValue(NewValue.SpecialValue.Now), IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual DateTime Modified { get; set; } 
[NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; } 
		#endregion DataFields

		#region AdditionalFields

		#endregion AdditionalFields


		#endregion Data

		#region View

		#region Configuration

		#region ForPunishment


        /// <summary>
        /// The grid state for one Punishment's links. It copies the adjusted base grid state and
        /// swaps in its own command, layout command and data method.
        /// </summary>
        public virtual StateConfiguration ForPunishment
        {
            get
            {
                StateConfiguration cfg = RunAdjustment(this.Grid);

                cfg.Command = "FORPUNISHMENT";
                cfg.LayoutCommand = "FORPUNISHMENTFORM";
                // Rows come from the App type's GetByPunishmentID method, which is named by
                // string, so renaming that method breaks the grid only at run time.
                cfg.Method = MethodConfiguration.MethodInvoke(typeof(AttendanceJoinPunishment.App), "GetByPunishmentID");

                // PunishmentID is the property matched against the Punishment this state operates
                // on.
                cfg.OperatingOnTypeMatchPropertyName = "PunishmentID";
                var types = cfg.OperatingOnTypes ?? new List<Type>();
                // The Contains checks keep each of the two types listed at most once, even when
                // the base grid state already lists it.
                if (!types.Contains(typeof(Punishment))) types.Add(typeof(Punishment));
                if (!types.Contains(typeof(Attendance))) types.Add(typeof(Attendance));

                return cfg;
            }
        }

        /// <summary>
        /// The layout for the FORPUNISHMENTFORM command. It reshapes the base grid layout so its
        /// actions go to the per-Punishment variants.
        /// </summary>
        public virtual LayoutConfiguration ForPunishmentForm
        {
            get
            {
                LayoutConfiguration cfg = RunAdjustment(this.GridForm);

                cfg.LayoutCommand = "FORPUNISHMENTFORM";

                // Each GridConfiguration item is rewritten in place. Its Delete menu entry becomes
                // DeleteForPunishment, double-click opens EditForPunishmentForm, and a new entry
                // for EditForPunishmentForm goes right after Edit.
                cfg.Items.ChangeBy(a => (a is GridConfiguration), a =>
                {
                    var g = a as GridConfiguration;
                    // This grid is scoped to one Punishment, so its PunishmentTitle column is
                    // dropped.
                    g.ColumnSetup.RemoveBy("PunishmentTitle");
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForPunishment";
                        x.Title = "Remove";

                        return x;
                    });
                    g.DoubleClickPropertyName = "EditForPunishmentForm";
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForPunishmentForm", Title = "Edit Punishment" });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Punishment";
                        return x;
                    });

                    return g;
                });


                // The toolbar's New button is redirected so adding a row goes through the
                // NEWFORPUNISHMENT state.
                cfg.TopToolbar.ChangePropertyName("New", "NewForPunishment");

                // A sort already present is kept. AdjustGridSort is called only when InitialSort
                // is null.
                if (cfg.InitialSort == null) AdjustGridSort(cfg);
                // The button for EditForPunishmentForm is placed just before the existing Edit
                // button.
                cfg.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForPunishmentForm"));

                cfg.TopToolbar.ChangePropertyName("Delete", "DeleteForPunishment");

                cfg.Label = LabelConfiguration.TextOnly("Belongs to Attendances");

                // Some layouts have no bottom toolbar, so the null check avoids an exception when
                // removing its Tree entry.
                if (cfg.BottomToolbar != null) cfg.BottomToolbar.RemoveBy("Tree");

                // Focus is set last because FirstFocusableField inspects the items as they are
                // after all the edits above.
                cfg.FocusPropertyName = FirstFocusableField(cfg.Items);

                return cfg;
            }
        }

        /// <summary>
        /// The {{#with __view}} block reads Reason from the __view object to name the Punishment in
        /// the header.
        /// </summary>
        [TemplateField]
        public string NewForPunishmentTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Punishment <b>{{#with __view}}{{Reason}}{{/with}}</b> to Attendance</div>";
            }
        }
        /// <summary>
        /// The create state used by ForPunishmentForm's New button. Its Command and LayoutCommand
        /// pair it with NewForPunishmentForm, and its label is an icon with null text.
        /// </summary>
        public virtual StateConfiguration NewForPunishment
        {
            get
            {
                StateConfiguration cfg = RunAdjustment(this.New);

                cfg.Command = "NEWFORPUNISHMENT";
                cfg.LayoutCommand = "NEWFORPUNISHMENTFORM";
                cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return cfg;
            }
        }

        /// <summary>
        /// The new-record form shown inside the per-Punishment grid. It removes the PunishmentID
        /// field, puts the template header first and wraps AttendanceID in a horizontal fieldset
        /// with a search hint.
        /// </summary>
        public virtual LayoutConfiguration NewForPunishmentForm
        {
            get
            {
                LayoutConfiguration cfg = RunAdjustment(this.NewForm);
                var pm = new ParameterMap("AttendanceID", "AttendanceTitle");

                cfg.LayoutCommand = "NEWFORPUNISHMENTFORM";
                cfg.Items.RemoveBy("PunishmentID");
                cfg.Label.Text = "Add Attendance to Punishment";
                // The template is inserted at index 0 so the header sits above every field.
                cfg.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPunishmentTemplate"));

                // The ReplaceBy swaps the AttendanceID field for a fieldset that holds that same
                // field at Anchor95 width.
                cfg.Items.ReplaceBy(x => x.PropertyName == "AttendanceID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Attendance or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("AttendanceID").WithSize(SizeConfiguration.Anchor95),
                        }
                    });

                // do not show "new and continue" because since we are adding them to the relationship, they 
                // obviously are not done with it
                cfg.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // Enter triggers the same SaveNewAndNew action that the toolbar now shows.
                cfg.TopToolbar.SetEnter("SaveNewAndNew");

                cfg.FocusPropertyName = FirstFocusableField(cfg.Items);

                return cfg;
            }
        }

        /// <summary>
        /// this.Delete resolves to the override below, so this action keeps the "Removing..." mask
        /// and adds its own command and label.
        /// </summary>
        public virtual ActionConfiguration DeleteForPunishment
        {
            get
            {
                ActionConfiguration cfg = RunAdjustment(this.Delete);
                cfg.Command = "DELETEFORPUNISHMENT";
                cfg.Label.Text = "Remove";

                return cfg;
            }
        }

        /// <summary>
        /// Opens AttendanceView's EDIT command in a window and needs a selected row. The
        /// double-click handler, the context menu and the toolbar of ForPunishmentForm use it, as
        /// does a button on the edit form.
        /// </summary>
        public virtual ViewLinkConfiguration EditForPunishmentForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AttendanceView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Attendance", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()

                };
            }
        }
        /// <summary>
        /// Opens PunishmentView's NEW command in a window, with "*" as its only IgnoreParameters
        /// entry.
        /// </summary>
        public virtual ViewLinkConfiguration NewAttendanceForPunishment
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PunishmentView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Attendance", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" },
                };
            }
        }
		#endregion ForPunishment

		#region ForAttendance


        /// <summary>
        /// Mirrors ForPunishment for one Attendance. Rows come from GetByAttendanceID and are
        /// matched on AttendanceID.
        /// </summary>
        public virtual StateConfiguration ForAttendance
        {
            get
            {
                StateConfiguration cfg = RunAdjustment(this.Grid);

                cfg.Command = "FORATTENDANCE";
                cfg.LayoutCommand = "FORATTENDANCEFORM";
                cfg.Method = MethodConfiguration.MethodInvoke(typeof(AttendanceJoinPunishment.App), "GetByAttendanceID");

                cfg.OperatingOnTypeMatchPropertyName = "AttendanceID";
                var types = cfg.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof(Punishment))) types.Add(typeof(Punishment));
                if (!types.Contains(typeof(Attendance))) types.Add(typeof(Attendance));

                return cfg;
            }
        }

        /// <summary>
        /// Mirrors ForPunishmentForm, so every action goes to the ForAttendance variants.
        /// </summary>
        public virtual LayoutConfiguration ForAttendanceForm
        {
            get
            {
                LayoutConfiguration cfg = RunAdjustment(this.GridForm);

                cfg.LayoutCommand = "FORATTENDANCEFORM";

                cfg.Items.ChangeBy(a => (a is GridConfiguration), a =>
                {
                    var g = a as GridConfiguration;
                    // This grid is scoped to one Attendance, so its AttendanceTitle column is
                    // dropped.
                    g.ColumnSetup.RemoveBy("AttendanceTitle");
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForAttendance";
                        x.Title = "Remove";

                        return x;
                    });
                    g.DoubleClickPropertyName = "EditForAttendanceForm";
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForAttendanceForm", Title = "Edit Punishment" });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Punishment";
                        return x;
                    });

                    return g;
                });


                // New, Edit and Delete on the toolbar are rewired to the per-Attendance states in
                // the same order as ForPunishmentForm.
                cfg.TopToolbar.ChangePropertyName("New", "NewForAttendance");

                if (cfg.InitialSort == null) AdjustGridSort(cfg);
                cfg.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForAttendanceForm"));

                cfg.TopToolbar.ChangePropertyName("Delete", "DeleteForAttendance");

                // This label replaces the base layout's label entirely, unlike the text-only edits
                // on the new forms.
                cfg.Label = LabelConfiguration.TextOnly("Using this Attendance");

                if (cfg.BottomToolbar != null) cfg.BottomToolbar.RemoveBy("Tree");

                cfg.FocusPropertyName = FirstFocusableField(cfg.Items);

                return cfg;
            }
        }

        /// <summary>
        /// The template reads AttendanceID from __view, so the header shows that value itself.
        /// </summary>
        [TemplateField]
        public string NewForAttendanceTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Punishment to Attendance <b>{{#with __view}}{{AttendanceID}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// The create state for ForAttendanceForm. Its LayoutCommand must stay
        /// "NEWFORATTENDANCEFORM" to match NewForAttendanceForm.
        /// </summary>
        public virtual StateConfiguration NewForAttendance
        {
            get
            {
                StateConfiguration cfg = RunAdjustment(this.New);

                cfg.Command = "NEWFORATTENDANCE";
                cfg.LayoutCommand = "NEWFORATTENDANCEFORM";
                cfg.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return cfg;
            }
        }

        /// <summary>
        /// Mirrors NewForPunishmentForm. It removes AttendanceID and wraps PunishmentID in the
        /// search fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForAttendanceForm
        {
            get
            {
                LayoutConfiguration cfg = RunAdjustment(this.NewForm);
                var pm = new ParameterMap("Reason", "PunishmentTitle");

                cfg.LayoutCommand = "NEWFORATTENDANCEFORM";
                cfg.Items.RemoveBy("AttendanceID");
                cfg.Label.Text = "Add Punishment to Attendance";
                cfg.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForAttendanceTemplate"));

                cfg.Items.ReplaceBy(x => x.PropertyName == "PunishmentID",
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Punishment or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("PunishmentID").WithSize(SizeConfiguration.Anchor95),
                        }
                    });

                // do not show "new and continue" because since we are adding them to the relationship, they 
                // obviously are not done with it
                cfg.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                // Enter is bound to SaveNewAndNew, matching the renamed toolbar entry.
                cfg.TopToolbar.SetEnter("SaveNewAndNew");

                cfg.FocusPropertyName = FirstFocusableField(cfg.Items);

                return cfg;
            }
        }

        /// <summary>
        /// Copies the overridden Delete action, mask included, under the DELETEFORATTENDANCE
        /// command.
        /// </summary>
        public virtual ActionConfiguration DeleteForAttendance
        {
            get
            {
                ActionConfiguration cfg = RunAdjustment(this.Delete);
                cfg.Command = "DELETEFORATTENDANCE";
                cfg.Label.Text = "Remove";

                return cfg;
            }
        }

        /// <summary>
        /// Opens PunishmentView's EDIT command in a window for the selected row. The per-Attendance
        /// grid and the edit form button use it.
        /// </summary>
        public virtual ViewLinkConfiguration EditForAttendanceForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PunishmentView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Punishment", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()

                };
            }
        }
        /// <summary>
        /// Opens AttendanceView's NEW command in a window, with "*" in IgnoreParameters.
        /// </summary>
        public virtual ViewLinkConfiguration NewPunishmentForAttendance
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(AttendanceView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Punishment", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" },
                };
            }
        }
		#endregion ForAttendance


		#region Tree

        #endregion Tree

		#region Grid
        /// <summary>
        /// The title columns get width 120, IsClosed 72 and Mute 36, while the ID columns are added
        /// without a width. The ForX layouts remove title columns by these exact names.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var cols = new FastColumnList();
                cols.Add("AttendanceJoinPunishmentID");
                cols.Add("AttendanceTitle", 120);
                cols.Add("AttendanceID");
                cols.Add("PunishmentTitle", 120);
                cols.Add("PunishmentID");
                cols.Add("IsClosed", 72);
                cols.Add("Mute", 36);
                return cols;
            }
        }

        public override string GridLabelText
        {
            get { return "Attendance Join Punishments"; }
        }
        /// <summary>
        /// The default sort is AttendanceTitle ascending. AdjustGridSort is only called for layouts
        /// with no sort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "AttendanceTitle",
                    Direction = SortDirection.Ascending,
                };
            }
        }
		#endregion Grid

		#region EditForm
        public override string EditFormTitle
        {
            get { return "Edit  Punishment to Attendance "; }
        }

        /// <summary>
        /// Uses PunishmentTitle and AttendanceTitle, which EditFormAdditionalDataFields makes sure
        /// are loaded with the edit form.
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>Punishment :&nbsp;&nbsp;<b>{{PunishmentTitle}}</b><br/><br/>Attendance:&nbsp;&nbsp;<b>{{AttendanceTitle}}</b></div>";
            }
        }

        /// <summary>
        /// Builds on the new-form items and then reshapes them for editing. If the adjustment
        /// returns NewFormFields unchanged, [AttendanceID, PunishmentID, IsClosed, Mute] becomes
        /// [HeaderForEdit, buttons, IsClosed, Mute, modifiable fieldset].
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems takes precedence. Otherwise the edit form starts from the
                // adjusted NewFormFields.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // This container holds one button per linked record. IsRequiredAndAutoSelectFirst
                // is set on each button.
                items.InsertAt(0, ContainerConfiguration.Horizontal(
                    SizeConfiguration.Anchor95AndHeight(70),
                    new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Button("EditForPunishmentForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                        FieldConfiguration.Button("EditForAttendanceForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                    }
                ));
                
                // This insert also uses index 0 and comes after the buttons, so the header ends up
                // first and the buttons second.
                items.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));

                // The two key pickers are removed, so the edit form cannot change which records
                // are linked. Only the header shows them.
                items.RemoveBy("PunishmentID");
                items.RemoveBy("AttendanceID");
                items.Add(GetModifiableFieldset("AttendanceJoinPunishmentID"));

                return items;
            }
        }

        /// <summary>
        /// Starts from the new form's data fields, only "AttendanceJoinPunishmentID", and adds the
        /// audit fields and both titles. That yields 7 names, and the Contains checks stop any
        /// duplicates.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var newAdditionalFields = NewFormAdditionalDataFields;
                List<string> list = newAdditionalFields.ToList();
                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("AttendanceTitle")) list.Add("AttendanceTitle");
                if (!list.Contains("PunishmentTitle")) list.Add("PunishmentTitle");

                newAdditionalFields = list.ToArray();
                return newAdditionalFields;
            }
        }

        #endregion EditForm

		#region NewForm
        public override string NewFormTitle
        {
            get { return "Add  Punishment to Attendance "; }
        }

        /// <summary>
        /// The editable fields of the new form, which EditFormFields also reuses as its base.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>()
                {   
                    FieldConfiguration.Auto("AttendanceID"),
FieldConfiguration.Auto("PunishmentID"),
FieldConfiguration.Auto("IsClosed"),
FieldConfiguration.Auto("Mute"),

                };
            }
        }

        /// <summary>
        /// Carries the hidden key with the new form even though it is not a visible field.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]
                {
                    "AttendanceJoinPunishmentID",
                };
            }
        }
		#endregion NewForm

		#region DeleteForm
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// Adds a "Removing..." mask to the base delete action. Both ForX delete actions inherit it
        /// because they start from this.Delete.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                ActionConfiguration cfg = base.Delete;
                cfg.Mask = "Removing...";
                return cfg;
            }
        }

		#endregion DeleteForm

		#endregion Configuration

		#endregion
    }
}
