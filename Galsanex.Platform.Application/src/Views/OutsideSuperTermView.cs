/*
 * Describes how outside super term records are shown and edited in the admin UI. Attributed
 * properties define the record's fields: key, required flags, defaults, lengths, and
 * picklist-backed foreign keys to student, super term and program. The overrides build the base
 * grid, add form and edit form. Three families of derived states and layouts (for program, for
 * student, for super term) each start from a base member through RunAdjustment and then rename
 * commands and hide the fixed parent field. Toolbar entries, context menu items, double-click
 * targets and template fields refer to members of this class by string name, so renaming a member
 * means updating every string that names it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public class OutsideSuperTermView : CrudViewBaseSimple<OutsideSuperTerm, OutsideSuperTerm.Full, OutsideSuperTerm.App, tw_OutsideSuperTerm, Guid>
    {
        /// <summary>
        /// Link that opens OutsideTranscriptNewFormView with the MAIN command. The expression body
        /// builds a new object on every read. ChangeForStudentForm points a toolbar entry at this
        /// property by its name.
        /// </summary>
        public ViewLinkConfiguration LaunchNewOutsideTranscript => new ViewLinkConfiguration()
        {
            ViewName = typeof(OutsideTranscriptNewFormView),
            Command = "MAIN",
            Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew")
        };

        /// <summary>
        /// Only the header of the SuperTermTitle column changes, to "Academic Year". Column order
        /// and widths stay as GridColumns defines them.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns.ChangeTitle("SuperTermTitle", "Academic Year");
        }

        /// <summary>
        /// Mutates and returns the incoming list. The four GPA fields are swapped for number fields
        /// allowing up to four decimals (for example 3.8750) and no negatives. The chained calls
        /// then relabel SuperTermID, retitle the tabs registered under the two subview types, drop
        /// the OutsideCourseView tab and remove the StudentID field.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            Fields.ReplaceBy("GPA", FieldConfiguration.NumberField("GPA", "GPA", new NumberFieldConfiguration() { DecimalPrecision = 4, AllowDecimals = true, AllowNegatives = false }));
            Fields.ReplaceBy("CollegeAdmissionGPA", FieldConfiguration.NumberField("CollegeAdmissionGPA", "College Admissions GPA", new NumberFieldConfiguration() { DecimalPrecision = 4, AllowDecimals = true, AllowNegatives = false }));
            Fields.ReplaceBy("WeightedGPA", FieldConfiguration.NumberField("WeightedGPA", "Weighted GPA", new NumberFieldConfiguration() { DecimalPrecision = 4, AllowDecimals = true, AllowNegatives = false }));
            Fields.ReplaceBy("CollegeAdmissionWeightedGPA", FieldConfiguration.NumberField("CollegeAdmissionWeightedGPA", "College Admission Weighted GPA", new NumberFieldConfiguration() { DecimalPrecision = 4, AllowDecimals = true, AllowNegatives = false }));
            return
                Fields
                .ChangeBy("SuperTermID", x => x.WithLabel(LabelConfiguration.TextOnly("Academic Year")))
                .ChangeTabTitle(typeof(OutsideCourseView), "Transfer Courses")
                .ChangeTabTitle(typeof(OutsideTermView), "Terms in This Academic Year")
                .RemoveTab(typeof(OutsideCourseView))
                .RemoveBy("StudentID");
        }

        /// <summary>
        /// Changes the label in place and returns the same layout instance.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("Edit Transfer Credit");
            return layout;
        }

        /// <summary>
        /// Renames the "NewForStudent" toolbar entry's property name to
        /// "LaunchNewOutsideTranscript". The button then resolves to the transcript link defined
        /// above instead of the NewForStudent state.
        /// </summary>
        public LayoutConfiguration ChangeForStudentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ChangePropertyName("NewForStudent", "LaunchNewOutsideTranscript");
            return layout;
        }

        /// <summary>
        /// Key of the record. A new GUID is assigned on creation. The field is hidden and disabled,
        /// listed at width 0 in the grid, and carried through NewFormAdditionalDataFields so saves
        /// still include it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Outside Super Term")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid OutsideSuperTermID { get; set; }

        /// <summary>
        /// Required link to a student, chosen through a search-mode picklist. The ForeignKey
        /// attribute names StudentTitle as its companion text property; the template in the student
        /// family shows StudentIdentification.
        /// </summary>
        [PicklistField(PicklistName = typeof(Student.StudentPickList), Mode = PicklistMode.Search)]
        [ForeignKey(typeof(Student), "StudentIdentification", "StudentTitle", "Student")]
        [IsRequired]
        [NiceName("Student")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid StudentID { get; set; }

        /// <summary>
        /// Display text for the linked student. It is the default grid sort key and is dropped from
        /// the grid in the student-scoped layout.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Student")]
        public string StudentTitle { get; set; }

        /// <summary>
        /// Required link to a super term, chosen through a search-mode picklist. Its companion text
        /// property is SuperTermTitle. The label is changed to "Academic Year" on the edit form.
        /// </summary>
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Search)]
        [ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Super Term")]
        [IsRequired]
        [NiceName("Super Term")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid SuperTermID { get; set; }

        /// <summary>
        /// Display text for the linked super term. The base grid shows it under the "Academic Year"
        /// header, and the super-term-scoped grid drops it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Super Term")]
        public string SuperTermTitle { get; set; }

        /// <summary>
        /// Required link to a program, chosen through a search-mode picklist. Its companion text
        /// property is ProgramTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Search)]
        [ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
        [IsRequired]
        [NiceName("Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ProgramID { get; set; }

        /// <summary>
        /// Display text for the linked program. The program-scoped grid removes this column.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Program")]
        public string ProgramTitle { get; set; }

        /// <summary>
        /// Required, at most 100 characters, and preset to an empty string on new records.
        /// </summary>
        [IsRequired]
        [NiceName("School Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string SchoolName { get; set; }

        /// <summary>
        /// Optional, at most 50 characters, and preset to an empty string.
        /// </summary>
        [NiceName("Abbreviation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string Abbreviation { get; set; }

        /// <summary>
        /// Defaults to true on new records and displays as Yes or No. Its grid column is wider
        /// (216) than the other data columns (120).
        /// </summary>
        [IsRequired]
        [NiceName("Include InGPA Calculations")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IncludeInGPACalculations { get; set; }

        /// <summary>
        /// Required and non-nullable, unlike the three other GPA values. The edit form replaces its
        /// auto field with a four-decimal, non-negative number field.
        /// </summary>
        [IsRequired]
        [NiceName("GPA")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal GPA { get; set; }

        /// <summary>
        /// Nullable, so the value may be left empty.
        /// </summary>
        [NiceName("College AdmissionGPA")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal? CollegeAdmissionGPA { get; set; }

        /// <summary>
        /// Stamped with the current time on new records and disabled for editing.
        /// EditFormAdditionalDataFields makes sure the edit form carries it.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable user id, disabled for editing and carried by the edit form as extra data.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Preset to the current time on new records and disabled for editing.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// Nullable user id, disabled for editing and carried by the edit form as extra data.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Nullable. The edit form shows it as a four-decimal, non-negative number field.
        /// </summary>
        [NiceName("WeightedGPA")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal? WeightedGPA { get; set; }

        /// <summary>
        /// Nullable. The edit form shows it as a four-decimal, non-negative number field.
        /// </summary>
        [NiceName("College Admission WeightedGPA")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal? CollegeAdmissionWeightedGPA { get; set; }

        /// <summary>
        /// Grid state scoped to one program. Rows come from GetByProgramID on the App type, matched
        /// on ProgramID. The LayoutCommand value is the same string that ForProgramForm assigns,
        /// which ties this state to that layout.
        /// </summary>
        public virtual StateConfiguration ForProgram
        {
            get
            {
                StateConfiguration state = RunAdjustment(Grid);
                state.Command = "FORPROGRAM";
                state.LayoutCommand = "FORPROGRAMFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(OutsideSuperTerm.App), "GetByProgramID");
                state.OperatingOnTypeMatchPropertyName = "ProgramID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForProgramForm
        {
            get
            {
                // Starts from the base grid layout and rewires it so that every row action uses
                // the program-scoped members below.
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORPROGRAMFORM";
                // Only items that are GridConfiguration are touched; other layout items pass
                // through unchanged.
                layout.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    GridConfiguration grid = item as GridConfiguration;
                    // The ProgramTitle column is dropped because every row in this grid shares the
                    // same program.
                    grid.ColumnSetup.RemoveBy("ProgramTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForProgram";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForProgram";
                    // The new EditForProgram item is inserted before the next call retitles
                    // "Edit". The next call matches on PropertyName "Edit" exactly, so it does not
                    // touch this new item.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForProgram", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForProgram");
                // The view's own sort is applied only when the base layout brought none.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForProgram");
                layout.Label = LabelConfiguration.TextOnly("Outside Super Terms");
                // The bottom toolbar may be absent, so it is checked before the "Tree" entry is
                // removed.
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header markup placed at the top of the program-scoped add form. The {{#with __view}}
        /// block reads Title from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForProgramTemplate => "<div class='tw-info-header'>Add Outside Super Term to Program <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        /// <summary>
        /// Add state for the program scope. The null text gives an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForProgram
        {
            get
            {
                StateConfiguration state = RunAdjustment(New);
                state.Command = "NEWFORPROGRAM";
                state.LayoutCommand = "NEWFORPROGRAMFORM";
                state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Add form derived from NewForm. ProgramID is removed from its items, and the header
        /// template is inserted at index 0 so it renders first.
        /// </summary>
        public virtual LayoutConfiguration NewForProgramForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORPROGRAMFORM";
                layout.Items.RemoveBy("ProgramID");
                // Sets Text on the existing Label object instead of replacing it, so the base
                // layout must provide a non-null Label.
                layout.Label.Text = "Add Outside Super Term to Program";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForProgramTemplate"));
                // The item named OutsideSuperTermID is swapped for a fit-layout fieldset that
                // holds the same field at Anchor95 width, under a find-or-create caption.
                layout.Items.ReplaceBy(x => x.PropertyName == "OutsideSuperTermID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Outside Super Term or create a new one..."),
                    Layout = FieldSetLayout.Fit,
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("OutsideSuperTermID").WithSize(SizeConfiguration.Anchor95) }
                });
                // Renames the save-and-continue entry to SaveNewAndNew, and the next line binds
                // Enter to that same renamed entry.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the program scope, with an icon-only label. Its LayoutCommand pairs it
        /// with EditForProgramForm.
        /// </summary>
        public virtual StateConfiguration EditForProgram
        {
            get
            {
                StateConfiguration state = RunAdjustment(Edit);
                state.Command = "EDITFORPROGRAM";
                state.LayoutCommand = "EDITFORPROGRAMFORM";
                state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form derived from EditForm with ProgramID removed. Focus is marked through
        /// MarkFirstFocusField rather than by assigning FocusPropertyName.
        /// </summary>
        public virtual LayoutConfiguration EditForProgramForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORPROGRAMFORM";
                layout.Items.RemoveBy("ProgramID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Delete action for the program scope, relabelled "Remove". The grid context menu and top
        /// toolbar point here by name.
        /// </summary>
        public virtual ActionConfiguration DeleteForProgram
        {
            get
            {
                ActionConfiguration action = RunAdjustment(Delete);
                action.Command = "DELETEFORPROGRAM";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Grid state scoped to one student. Rows come from GetByStudentID, matched on StudentID.
        /// The steps mirror ForProgram.
        /// </summary>
        public virtual StateConfiguration ForStudent
        {
            get
            {
                StateConfiguration state = RunAdjustment(Grid);
                state.Command = "FORSTUDENT";
                state.LayoutCommand = "FORSTUDENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(OutsideSuperTerm.App), "GetByStudentID");
                state.OperatingOnTypeMatchPropertyName = "StudentID";
                return state;
            }
        }

        /// <summary>
        /// Mirrors ForProgramForm for the student scope. It drops the StudentTitle column and
        /// routes Delete, double-click, Edit and the toolbar New entry to the student-scoped
        /// members.
        /// </summary>
        public virtual LayoutConfiguration ForStudentForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORSTUDENTFORM";
                layout.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    GridConfiguration grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("StudentTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForStudent";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForStudent";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForStudent", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForStudent");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForStudent");
                layout.Label = LabelConfiguration.TextOnly("Outside Super Terms");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// The header reads StudentIdentification rather than Title from the __view context,
        /// matching the display field named in StudentID's ForeignKey attribute.
        /// </summary>
        [TemplateField]
        public string NewForStudentTemplate => "<div class='tw-info-header'>Add Outside Super Term to Student <b>{{#with __view}}{{StudentIdentification}}{{/with}}</b></div>";

        /// <summary>
        /// Add state for the student scope, with an icon-only label. Its LayoutCommand pairs it
        /// with NewForStudentForm.
        /// </summary>
        public virtual StateConfiguration NewForStudent
        {
            get
            {
                StateConfiguration state = RunAdjustment(New);
                state.Command = "NEWFORSTUDENT";
                state.LayoutCommand = "NEWFORSTUDENTFORM";
                state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Same steps as NewForProgramForm, except that StudentID is removed and the student header
        /// template goes first.
        /// </summary>
        public virtual LayoutConfiguration NewForStudentForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORSTUDENTFORM";
                layout.Items.RemoveBy("StudentID");
                layout.Label.Text = "Add Outside Super Term to Student";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForStudentTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "OutsideSuperTermID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Outside Super Term or create a new one..."),
                    Layout = FieldSetLayout.Fit,
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("OutsideSuperTermID").WithSize(SizeConfiguration.Anchor95) }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the student scope, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration EditForStudent
        {
            get
            {
                StateConfiguration state = RunAdjustment(Edit);
                state.Command = "EDITFORSTUDENT";
                state.LayoutCommand = "EDITFORSTUDENTFORM";
                state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form derived from EditForm with StudentID removed. The first focusable field is
        /// marked in place.
        /// </summary>
        public virtual LayoutConfiguration EditForStudentForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORSTUDENTFORM";
                layout.Items.RemoveBy("StudentID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Delete action for the student scope, relabelled "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForStudent
        {
            get
            {
                ActionConfiguration action = RunAdjustment(Delete);
                action.Command = "DELETEFORSTUDENT";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Grid state scoped to one super term. Rows come from GetBySuperTermID, matched on
        /// SuperTermID.
        /// </summary>
        public virtual StateConfiguration ForSuperTerm
        {
            get
            {
                StateConfiguration state = RunAdjustment(Grid);
                state.Command = "FORSUPERTERM";
                state.LayoutCommand = "FORSUPERTERMFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(OutsideSuperTerm.App), "GetBySuperTermID");
                state.OperatingOnTypeMatchPropertyName = "SuperTermID";
                return state;
            }
        }

        /// <summary>
        /// Mirrors the other scoped grid layouts. It drops SuperTermTitle and routes row actions
        /// and toolbar entries to the super-term-scoped members.
        /// </summary>
        public virtual LayoutConfiguration ForSuperTermForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(GridForm);
                layout.LayoutCommand = "FORSUPERTERMFORM";
                layout.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    GridConfiguration grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("SuperTermTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForSuperTerm";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForSuperTerm";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForSuperTerm", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                layout.TopToolbar.ChangePropertyName("New", "NewForSuperTerm");
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForSuperTerm");
                layout.Label = LabelConfiguration.TextOnly("Outside Super Terms");
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Header for the super-term-scoped add form. It reads Title from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForSuperTermTemplate => "<div class='tw-info-header'>Add Outside Super Term to Super Term <b>{{#with __view}}{{Title}}{{/with}}</b></div>";

        /// <summary>
        /// Add state for the super term scope, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForSuperTerm
        {
            get
            {
                StateConfiguration state = RunAdjustment(New);
                state.Command = "NEWFORSUPERTERM";
                state.LayoutCommand = "NEWFORSUPERTERMFORM";
                state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Same steps as the other scoped add forms, with SuperTermID removed and this scope's
        /// header template placed first.
        /// </summary>
        public virtual LayoutConfiguration NewForSuperTermForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(NewForm);
                layout.LayoutCommand = "NEWFORSUPERTERMFORM";
                layout.Items.RemoveBy("SuperTermID");
                layout.Label.Text = "Add Outside Super Term to Super Term";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForSuperTermTemplate"));
                layout.Items.ReplaceBy(x => x.PropertyName == "OutsideSuperTermID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Outside Super Term or create a new one..."),
                    Layout = FieldSetLayout.Fit,
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("OutsideSuperTermID").WithSize(SizeConfiguration.Anchor95) }
                });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the super term scope, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration EditForSuperTerm
        {
            get
            {
                StateConfiguration state = RunAdjustment(Edit);
                state.Command = "EDITFORSUPERTERM";
                state.LayoutCommand = "EDITFORSUPERTERMFORM";
                state.Label = LabelConfiguration.TextAndIcon((string)null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Edit form derived from EditForm with SuperTermID removed. The first focusable field is
        /// marked in place.
        /// </summary>
        public virtual LayoutConfiguration EditForSuperTermForm
        {
            get
            {
                LayoutConfiguration layout = RunAdjustment(EditForm);
                layout.LayoutCommand = "EDITFORSUPERTERMFORM";
                layout.Items.RemoveBy("SuperTermID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Delete action for the super term scope, relabelled "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForSuperTerm
        {
            get
            {
                ActionConfiguration action = RunAdjustment(Delete);
                action.Command = "DELETEFORSUPERTERM";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// Each foreign key ID column sits right after its title column at width 0. Only the title
        /// columns and the data values take visible space. The list order is the column order.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList columns = new FastColumnList();
                columns.Add("OutsideSuperTermID", 0);
                columns.Add("StudentTitle", 120);
                columns.Add("StudentID", 0);
                columns.Add("SuperTermTitle", 120);
                columns.Add("SuperTermID", 0);
                columns.Add("ProgramTitle", 120);
                columns.Add("ProgramID", 0);
                columns.Add("SchoolName", 120);
                columns.Add("Abbreviation", 120);
                columns.Add("IncludeInGPACalculations", 216);
                columns.Add("GPA", 120);
                columns.Add("CollegeAdmissionGPA", 120);
                columns.Add("WeightedGPA", 120);
                columns.Add("CollegeAdmissionWeightedGPA", 120);
                return columns;
            }
        }

        public override string GridLabelText => "Outside Super Terms";

        /// <summary>
        /// Default grid order is ascending by student display text.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy() { PropertyName = "StudentTitle", Direction = SortDirection.Ascending };

        public override string EditFormTitle => "Edit Outside Super Term";

        /// <summary>
        /// The edit form reuses the add form's field list: OverrideNewFormItems when it is set,
        /// otherwise the adjusted NewFormFields. A tab strip is then appended after those fields.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The strip holds 3 tabs at 400 height. The two subviews open in their
                // FOROUTSIDESUPERTERM command, and the modifiable tab is keyed by
                // OutsideSuperTermID.
                TabConfiguration tabs = new TabConfiguration();
                tabs.Size = SizeConfiguration.Anchor95AndHeight(400);
                tabs.Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.SimpleAsFit("Outside Terms", typeof(OutsideTermView), "FOROUTSIDESUPERTERM"),
                    SubviewConfiguration.SimpleAsFit("Outside Courses", typeof(OutsideCourseView), "FOROUTSIDESUPERTERM"),
                    GetModifiableTab("OutsideSuperTermID")
                };
                fields.Add(tabs);
                return fields;
            }
        }

        /// <summary>
        /// Begins with the add form's extra data fields and appends audit and display-title names.
        /// With the current base, the result has 8 entries: OutsideSuperTermID, Created, CreatedBy,
        /// Modified, ModifiedBy, StudentTitle, SuperTermTitle, ProgramTitle.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                List<string> dataFields = NewFormAdditionalDataFields.ToList();
                // Each Contains check keeps a name from appearing twice if the base list already
                // holds it.
                if (!dataFields.Contains("Created")) dataFields.Add("Created");
                if (!dataFields.Contains("CreatedBy")) dataFields.Add("CreatedBy");
                if (!dataFields.Contains("Modified")) dataFields.Add("Modified");
                if (!dataFields.Contains("ModifiedBy")) dataFields.Add("ModifiedBy");
                if (!dataFields.Contains("StudentTitle")) dataFields.Add("StudentTitle");
                if (!dataFields.Contains("SuperTermTitle")) dataFields.Add("SuperTermTitle");
                if (!dataFields.Contains("ProgramTitle")) dataFields.Add("ProgramTitle");
                return dataFields.ToArray();
            }
        }

        public override string NewFormTitle => "Add Outside Super Term";

        /// <summary>
        /// A new list is built on every read. Its order sets the add form's field order. The key
        /// and audit fields are not in it; the key travels as extra data instead.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
        {
            FieldConfiguration.Auto("StudentID"),
            FieldConfiguration.Auto("SuperTermID"),
            FieldConfiguration.Auto("ProgramID"),
            FieldConfiguration.Auto("SchoolName"),
            FieldConfiguration.Auto("Abbreviation"),
            FieldConfiguration.Auto("IncludeInGPACalculations"),
            FieldConfiguration.Auto("GPA"),
            FieldConfiguration.Auto("CollegeAdmissionGPA"),
            FieldConfiguration.Auto("WeightedGPA"),
            FieldConfiguration.Auto("CollegeAdmissionWeightedGPA")
        };

        /// <summary>
        /// Sends the key with the add form even though no visible field shows it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new string[] { "OutsideSuperTermID" };
    }
}
