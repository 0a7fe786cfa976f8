/*
 * Configures the admin screens for join records that link one program group to one program, with
 * an Order value. The inherited Grid, GridForm, New, NewForm and Delete configurations are
 * reshaped into two mirrored sets. One set starts from a program and lists its groups (ForProgram,
 * ForProgramForm, NewForProgram, NewForProgramForm, DeleteForProgram, EditForProgramForm). The
 * other starts from a group and lists its programs, and each set also has a link to open the other
 * entity's view. A state finds its form through matching LayoutCommand strings, and toolbar and
 * context-menu entries point at properties of this class by string name, so those strings must
 * stay in step with the property names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The Guid type argument matches the type of the [PrimaryKey] property
    /// ProgramGroupJoinProgramID declared below.
    /// </summary>
    public class ProgramGroupJoinProgramView : CrudViewBaseSimple<ProgramGroupJoinProgram, ProgramGroupJoinProgram.Full, ProgramGroupJoinProgram.App, tw_ProgramGroupJoinProgram, Guid>
    {

        /// <summary>
        /// Groups the plain new-form fields into rows. ProgramGroupID and ProgramID share one
        /// horizontal row, and Order gets a row of its own. The second call works on the list the
        /// first call returns, so both groupings end up in the result. EditFormFields calls this
        /// when OverrideNewFormItems is null, so the edit form inherits the same rows.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // These field names are plain strings rather than nameof, so renaming either property
            // leaves this grouping silently pointing at nothing.
            var result = Fields.MoveIntoHorizontal(new Fast.Fields.Horizontal() { 
                "ProgramGroupID",
                "ProgramID"
            });
            return result.MoveIntoHorizontal(new Fast.Fields.Horizontal() { "Order" });
        }

        /// <summary>
        /// The unique key for the MasterRecord.You only need this value to load it. 
        /// </summary>
        [PrimaryKey]  
        [NewValue(NewValue.SpecialValue.NewId)]
        [IsRequired]
        [NiceNameAttribute("Program Group Join Program")]
        [Sortable]
        [DataField]
        [Hidden]
        [DoNotEncode]
        [Disabled]
        public virtual System.Guid ProgramGroupJoinProgramID
        {
            get;
            set;
        }

        /// <summary>
        /// ProgramGroup that this ProgramGroupJoinProgram record references - e.g. ProgramGroup
        /// </summary>
        [PicklistField(PicklistName = typeof(ProgramGroup.ProgramGroupPickList), Mode = PicklistMode.Single)]
        [ForeignKey(typeof(ProgramGroup), "Title", "ProgramGroupTitle", "ProgramGroup")]
        [IsRequired]
        [NiceNameAttribute("Program Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid ProgramGroupID
        {
            get;
            set;
        }

        /// <summary>
        /// Display text for the group. The ForeignKey attribute on ProgramGroupID names this
        /// property as its third argument, next to the target's "Title" field.
        /// EditFormAdditionalDataFields requests it so the HeaderForEdit template can print it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceNameAttribute("Program Group")]  
        public string ProgramGroupTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Program that this ProgramGroupJoinProgram record references - e.g. Program
        /// </summary>
        [PicklistField(PicklistName = typeof(Program.ProgramPickList), Mode = PicklistMode.Single)]
        [ForeignKey(typeof(Program), "Title", "ProgramTitle", "Program")]
        [IsRequired]
        [NiceNameAttribute("Program")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual System.Guid ProgramID
        {
            get;
            set;
        }

        /// <summary>
        /// Display text for the program, tied to ProgramID through the ForeignKey attribute's third
        /// argument. Like ProgramGroupTitle, it is added to EditFormAdditionalDataFields because
        /// HeaderForEdit prints {{ProgramTitle}}.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceNameAttribute("Program")]  
        public string ProgramTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Order of this Program in the Program Group - e.g. 1.00, 2.00, 3.00
        /// </summary>
        [IsRequired]
        [NiceNameAttribute("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual System.Int32 Order
        {
            // GridInitialSort sorts on this value ascending, so a record with Order 1 lists above
            // one with Order 2.
            get;
            set;
        }

        /// <summary>
        /// Date this ProgramGroupJoinProgram record was created in the DB - e.g. 1/15/2016 9:16 AM
        /// </summary>
        [IsRequired]
        [NiceNameAttribute("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.UserDisplay)]
        public virtual System.DateTime Created
        {
            // Given the current date and time as its new value and marked Disabled, so the user
            // sees it but cannot enter it. Modified below is set up the same way.
            get;
            set;
        }

        /// <summary>
        /// Person that created this ProgramGroupJoinProgram record - e.g. 2d5e92ad-3439-404f-9976-9d47d393acca
        /// </summary>
        [NiceNameAttribute("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> CreatedBy
        {
            get;
            set;
        }

        /// <summary>
        /// Date this ProgramGroupJoinProgram record was last modified in the DB - e.g. 3/14/2016 9:16 AM
        /// </summary>
        [IsRequired]
        [NiceNameAttribute("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentDateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.UserDisplay)]
        public virtual System.DateTime Modified
        {
            get;
            set;
        }

        /// <summary>
        /// Person that last modified this ProgramGroupJoinProgram record - e.g. 4455aa5c-4b6f-40d2-82cc-70f8ae042ecb
        /// </summary>
        [NiceNameAttribute("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> ModifiedBy
        {
            get;
            set;
        }

        /// <summary>
        /// State to load the data for the combobox
        /// </summary>
        public virtual StateConfiguration ForProgram
        {
            get
            {
                // Builds the program-side load state from the base Grid state. LayoutCommand
                // "FORPROGRAMFORM" must equal ForProgramForm.LayoutCommand for this state to find
                // its layout. ForProgramGroup differs from this only in its command strings, its
                // match property and the method it invokes.
                var s = RunAdjustment(Grid);
                s.Command = "FORPROGRAM";
                s.LayoutCommand = "FORPROGRAMFORM";
                // nameof keeps this match property tied to ProgramID if the property is renamed;
                // the group-side state sets ProgramGroupID here instead.
                s.OperatingOnTypeMatchPropertyName = nameof(ProgramID);
                var operatingOnTypes = s.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(Program))) operatingOnTypes.Add(typeof(Program));
                if (!operatingOnTypes.Contains(typeof(ProgramGroup))) operatingOnTypes.Add(typeof(ProgramGroup));
                // The method is named by a string, so nothing checks at compile time that
                // ProgramGroupJoinProgram.App really has a GetByProgramID method.
                s.Method = MethodConfiguration.MethodInvoke(typeof(ProgramGroupJoinProgram.App), "GetByProgramID");

                return s;
            }
        }

        /// <summary>
        /// The form display when via "FORPROGRAM", "NEWFORPROGRAM", "EDITFORPROGRAM" states
        /// </summary>
        public virtual LayoutConfiguration ForProgramForm
        {
            get
            {
                // Reshapes the base grid form for the program-side list. The grid loses its
                // ProgramTitle column, the remove and edit actions are rewired, and the label
                // reads "Belongs to Program Groups". Every entry added or renamed here names a
                // property of this class: NewForProgram, DeleteForProgram and EditForProgramForm.
                var l = RunAdjustment(GridForm);
                l.LayoutCommand = "FORPROGRAMFORM";
                // Only items that are GridConfiguration are altered. The lambda returns the
                // changed grid so it takes the place of the original item.
                l.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy(nameof(ProgramTitle));
                    // The Delete entry now invokes the DeleteForProgram action below. That action
                    // carries the DELETEFORPROGRAM command and the "Remove" label.
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForProgram";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-clicking a row opens the group's own view through EditForProgramForm,
                    // not the join record's edit form.
                    g.DoubleClickPropertyName = nameof(EditForProgramForm);
                    // Both this insert and the retitle below find the entry by PropertyName
                    // "Edit". The retitle changes only Title, so either order of these two steps
                    // finds the same entry.
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration {
                        PropertyName = "EditForProgramForm",
                        Title = "Edit Program"
                    });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Program";
                        return x;
                    });
                    return g;
                });
                // The toolbar New button is pointed at NewForProgram so it opens NEWFORPROGRAMFORM
                // rather than the plain add form.
                l.TopToolbar.ChangePropertyName("New","NewForProgram");
                // A sort already present on the layout is kept; AdjustGridSort runs only when
                // InitialSort is null.
                if (l.InitialSort == null) AdjustGridSort(l);
                l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForProgramForm"));
                // This mirrors the context-menu change above, so the toolbar and the right-click
                // menu run the same remove action.
                l.TopToolbar.ChangePropertyName("Delete","DeleteForProgram");

                l.Label = LabelConfiguration.TextOnly("Belongs to Program Groups");
                // The null-conditional skips removing the "Tree" item when the layout has no
                // bottom toolbar.
                l.BottomToolbar?.RemoveBy("Tree");

                // Focus is chosen last so it reflects the item list after every change above.
                l.FocusPropertyName = FirstFocusableField(l.Items);
                return l;
            }
        }

        /// <summary>
        /// Dynamic template for the banner above the Add form
        /// </summary>
        [TemplateField]
        public string NewForProgramTemplate
        {
            get
            {
                // The {{#with __view}} block switches the template context to a __view object and
                // prints its Title in bold inside the banner.
                return "<div class='tw-info-header'>Add Program <b>{{#with __view}}{{Title}}{{/with}}</b> to Program Group</div>";
            }
        }

        /// <summary>
        /// State to Add a new record via the form
        /// </summary>
        public virtual StateConfiguration NewForProgram
        {
            get
            {
                // Add state for the program-side list, wired to NEWFORPROGRAMFORM. Its label
                // passes null text, so only the tw-icon-addnew icon is given.
                var s = RunAdjustment(New);
                s.Command = "NEWFORPROGRAM"; 
                s.LayoutCommand = "NEWFORPROGRAMFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return s;
            }
        }

        /// <summary>
        /// The form display when via "NEWFORPROGRAM" state
        /// </summary>
        public virtual LayoutConfiguration NewForProgramForm
        {
            get
            {
                // Builds the add form for the program side from the base NewForm. It removes the
                // ProgramID field by name and puts the NewForProgramTemplate banner first. It then
                // wraps the ProgramGroupID picker in a labelled fieldset sized Anchor95.
                var f = RunAdjustment(NewForm);
                var p = new ParameterMap("Title", nameof(ProgramGroupTitle));
                f.LayoutCommand = "NEWFORPROGRAMFORM";
                f.Items.RemoveBy(nameof(ProgramID));
                f.Label.Text = "Add Program Group to Program";
                // The banner is inserted at index 0 after ProgramID is removed, so it ends up as
                // the first item of the form.
                f.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForProgramTemplate)));
                // ReplaceBy puts a fieldset holding a fresh Auto field for ProgramGroupID where
                // that field stood, keeping its place in the item order.
                f.Items.ReplaceBy(x => x.PropertyName == nameof(ProgramGroupID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Program Group or create a new one..."),
                        Layout = FieldSetLayout.AutoFlow,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto(nameof(ProgramGroupID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                // The SaveNewAndContinue button is renamed to SaveNewAndNew, and Enter is bound to
                // that same command so the key and the button do the same thing.
                f.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                f.TopToolbar.SetEnter("SaveNewAndNew");
                f.FocusPropertyName = FirstFocusableField(f.Items);
                return f;
            }
        }
        /// <summary>
        /// State to delete a new record via the form
        /// </summary>
        public virtual ActionConfiguration DeleteForProgram
        {
            get
            {
                // Delete here resolves to this class's override at the end of the file, so the
                // value handed to RunAdjustment already carries the "Removing..." mask.
                var s = RunAdjustment(Delete);
                s.Command = "DELETEFORPROGRAM"; 
                s.Label.Text = "Remove";
                return s;
            }
        }

        /// <summary>
        /// State to load the Program Group form via a context menu selection
        /// </summary>
        public virtual ViewLinkConfiguration EditForProgramForm
        {
            get {
                // Opens ProgramGroupView with the EDIT command in a window, and requires a
                // selected row. The program-side grid uses it for double-click, its context menu
                // and its toolbar, and EditFormFields adds it as a button.
                var c = new ViewLinkConfiguration
                {
                    ViewName = typeof(ProgramGroupView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Program Group", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };

                return c;
            }
        }
        
        /// <summary>
        /// State to launch the Program Group form via a button
        /// </summary>
        public virtual ViewLinkConfiguration NewProgramGroupForProgram
        {
            get {
                // Opens ProgramGroupView with the NEW command in a window. IgnoreParameters holds
                // the single wildcard "*".
                var c = new ViewLinkConfiguration
                {
                    ViewName = typeof(ProgramGroupView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Program Group", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" }
                };

                return c;
            }
        }

        /// <summary>
        /// State to load the data for the combobox
        /// </summary>
        public virtual StateConfiguration ForProgramGroup
        {
            get
            {
                // Group-side counterpart of ForProgram, wired to "FORPROGRAMGROUPFORM". It matches
                // on ProgramGroupID and invokes GetByProgramGroupID, another method named only by
                // string.
                var s = RunAdjustment(Grid);
                s.Command = "FORPROGRAMGROUP";
                s.LayoutCommand = "FORPROGRAMGROUPFORM";
                s.OperatingOnTypeMatchPropertyName = nameof(ProgramGroupID);
                var operatingOnTypes = s.OperatingOnTypes ?? new List<Type>();
                if (!operatingOnTypes.Contains(typeof(Program))) operatingOnTypes.Add(typeof(Program));
                if (!operatingOnTypes.Contains(typeof(ProgramGroup))) operatingOnTypes.Add(typeof(ProgramGroup));
                s.Method = MethodConfiguration.MethodInvoke(typeof(ProgramGroupJoinProgram.App), "GetByProgramGroupID");

                return s;
            }
        }

        /// <summary>
        /// The form display when via "FORPROGRAMGROUP", "NEWFORPROGRAMGROUP", "EDITFORPROGRAMGROUP" states
        /// </summary>
        public virtual LayoutConfiguration ForProgramGroupForm
        {
            get
            {
                // Group-side counterpart of ForProgramForm. It drops the ProgramGroupTitle column
                // and routes remove, edit and new to the ...ForProgramGroup properties. The label
                // reads "Using this Program Group".
                var l = RunAdjustment(GridForm);
                l.LayoutCommand = "FORPROGRAMGROUPFORM";
                l.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy(nameof(ProgramGroupTitle));
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForProgramGroup";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-clicking a row opens ProgramView through EditForProgramGroupForm.
                    g.DoubleClickPropertyName = nameof(EditForProgramGroupForm);
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration {
                        PropertyName = "EditForProgramGroupForm",
                        Title = "Edit Program"
                    });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to Program";
                        return x;
                    });
                    return g;
                });
                l.TopToolbar.ChangePropertyName("New", "NewForProgramGroup");
                // As on the program side, an existing InitialSort is left untouched.
                if (l.InitialSort == null) AdjustGridSort(l);
                l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForProgramGroupForm"));
                l.TopToolbar.ChangePropertyName("Delete", "DeleteForProgramGroup");

                l.Label = LabelConfiguration.TextOnly("Using this Program Group");
                // Skipped when BottomToolbar is null.
                l.BottomToolbar?.RemoveBy("Tree");

                l.FocusPropertyName = FirstFocusableField(l.Items);
                return l;
            }
        }

        /// <summary>
        /// Dynamic template for the banner above the Add form
        /// </summary>
        [TemplateField]
        public string NewForProgramGroupTemplate
        {
            get
            {
                // Same __view Title banner as the program side, placed at the group name in the
                // sentence.
                return "<div class='tw-info-header'>Add Program to Program Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// State to Add a new record via the form
        /// </summary>
        public virtual StateConfiguration NewForProgramGroup
        {
            get
            {
                // Add state for the group-side list, wired to NEWFORPROGRAMGROUPFORM with an
                // icon-only label.
                var s = RunAdjustment(New);
                s.Command = "NEWFORPROGRAMGROUP"; 
                s.LayoutCommand = "NEWFORPROGRAMGROUPFORM";
                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return s;
            }
        }

        /// <summary>
        /// The form display when via "NEWFORPROGRAMGROUP" state
        /// </summary>
        public virtual LayoutConfiguration NewForProgramGroupForm
        {
            get
            {
                // Mirror of NewForProgramForm. It removes the ProgramGroupID field, adds the
                // NewForProgramGroupTemplate banner, and wraps the ProgramID picker in a fieldset.
                var f = RunAdjustment(NewForm);
                var p = new ParameterMap("Title", nameof(ProgramTitle));
                f.LayoutCommand = "NEWFORPROGRAMGROUPFORM";
                f.Items.RemoveBy(nameof(ProgramGroupID));
                f.Label.Text = "Add Program to Program Group";
                f.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForProgramGroupTemplate)));
                f.Items.ReplaceBy(x => x.PropertyName == nameof(ProgramID),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Program or create a new one..."),
                        Layout = FieldSetLayout.AutoFlow,
                        Items = new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto(nameof(ProgramID)).WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                );
                // Same rename and Enter binding as the program-side add form.
                f.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                f.TopToolbar.SetEnter("SaveNewAndNew");
                f.FocusPropertyName = FirstFocusableField(f.Items);
                return f;
            }
        }
        /// <summary>
        /// State to delete a new record via the form
        /// </summary>
        public virtual ActionConfiguration DeleteForProgramGroup
        {
            get
            {
                // Built from this class's Delete override, with the DELETEFORPROGRAMGROUP command
                // and the "Remove" label.
                var s = RunAdjustment(Delete);
                s.Command = "DELETEFORPROGRAMGROUP"; 
                s.Label.Text = "Remove";
                return s;
            }
        }

        /// <summary>
        /// State to load the Program form via a context menu selection
        /// </summary>
        public virtual ViewLinkConfiguration EditForProgramGroupForm
        {
            get {
                // Opens ProgramView with the EDIT command in a window and needs a selected row.
                // The group-side grid and the edit form's button row both use it.
                var c = new ViewLinkConfiguration
                {
                    ViewName = typeof(ProgramView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Program", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };

                return c;
            }
        }
        
        /// <summary>
        /// State to launch the Program form via a button
        /// </summary>
        public virtual ViewLinkConfiguration NewProgramForProgramGroup
        {
            get {
                // Opens ProgramView with the NEW command in a window, with "*" as its only ignored
                // parameter.
                var c = new ViewLinkConfiguration
                {
                    ViewName = typeof(ProgramView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Program", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = new List<string>() { "*" }
                };

                return c;
            }
        }

        /// <summary>
        /// Defines the columns presented to the user in loaded presentations of data such as loaded Grids
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns in display order: key, group title, group ID, program title, program ID,
                // Order. The key and the two ID columns are added with 0 and the other three with
                // 120.
                var c = new FastColumnList();
                c.Add(nameof(ProgramGroupJoinProgramID), 0);
                c.Add(nameof(ProgramGroupTitle), 120);
                c.Add(nameof(ProgramGroupID), 0);
                c.Add(nameof(ProgramTitle), 120);
                c.Add(nameof(ProgramID), 0);
                c.Add(nameof(Order), 120);
                return c;
            }
        }

        /// <summary>
        /// The label that accompanies the default view
        /// </summary>
        public override string GridLabelText {
            get {
                return "Program Group Join Programs";
            }
        }

        /// <summary>
        /// Exposes the sort of the records, as used by the server, in ascending
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                // Ascending on Order, so a group's programs list by their Order number.
                return new SortBy()
                {
                    PropertyName = nameof(Order),
                    Direction = SortDirection.Ascending
                };
            }
        }

        /// <summary>
        /// Title of the Edit form
        /// </summary>
        public override string EditFormTitle {
            get {
                return "Edit " + " Program to Program Group ";
            }
        }

        /// <summary>
        /// Dynamic template for the banner above the Edit form
        /// </summary>
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                return "<div style='padding: 10px;'>Program :&nbsp;&nbsp;<b>{{ProgramTitle}}</b><br/><br/>Program Group:&nbsp;&nbsp;<b>{{ProgramGroupTitle}}</b></div>";
            }
        }

        /// <summary>
        /// Ordered collection of elements that define the layout and contents of the form
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields {
            get {
                // Starts from OverrideNewFormItems when it is set, otherwise from the grouped
                // new-form fields. The edit form therefore shares the add form's layout before the
                // changes below. Both inserts use index 0, so the last one wins the top slot.
                // After them the list begins [HeaderForEdit, button row, ...the new-form items].
                var fields =
                    OverrideNewFormItems ??
                    AdjustNewFormItems(NewFormFields);

                // A 70-high row holds two buttons, one opening the group and one opening the
                // program. Each button requires a selection and auto-selects the first.
                fields.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70),
                    new List<LayoutFieldConfiguration>{
                        FieldConfiguration.Button(nameof(EditForProgramForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                        FieldConfiguration.Button(nameof(EditForProgramGroupForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                    }));
                fields.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
                // Both link fields are removed by name. The header above shows the two titles as
                // text instead.
                fields.RemoveBy(nameof(ProgramID));
                fields.RemoveBy(nameof(ProgramGroupID));
                // The fieldset for the key is appended, so it comes after every other item.
                fields.Add(GetModifiableFieldset(nameof(ProgramGroupJoinProgramID)));
                return fields;
            }
        }

        /// <summary>
        /// Ordered list containing the names of properties to always fetch and include on edit form replies
        /// </summary>
        public override string[] EditFormAdditionalDataFields {
            get {
                // Starts from the add form's list, which holds just the key. It then appends the
                // audit fields and both titles, skipping any name already present. With the
                // current NewFormAdditionalDataFields the result is [ProgramGroupJoinProgramID,
                // Created, CreatedBy, Modified, ModifiedBy, ProgramGroupTitle, ProgramTitle]. The
                // two titles are what HeaderForEdit prints.
                var s = NewFormAdditionalDataFields;
                var l = s.ToList();
                if (!l.Contains(nameof(Created))) l.Add(nameof(Created));
                if (!l.Contains(nameof(CreatedBy))) l.Add(nameof(CreatedBy));
                if (!l.Contains(nameof(Modified))) l.Add(nameof(Modified));
                if (!l.Contains(nameof(ModifiedBy))) l.Add(nameof(ModifiedBy));
                if (!l.Contains(nameof(ProgramGroupTitle))) l.Add(nameof(ProgramGroupTitle));
                if (!l.Contains(nameof(ProgramTitle))) l.Add(nameof(ProgramTitle));
                s = l.ToArray();
                return s;
            }
        }

        /// <summary>
        /// Title of the Add new form
        /// </summary>
        public override string NewFormTitle {
            get {
                return "Add " + " Program to Program Group ";
            }
        }

        /// <summary>
        /// Ordered collection of elements that define the layout and contents of the form
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields {
            get {
                // Group, program, then Order. AdjustNewFormItems later places the first two side
                // by side, and EditFormFields reuses this list.
                return new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto(nameof(ProgramGroupID)),
                    FieldConfiguration.Auto(nameof(ProgramID)),
                    FieldConfiguration.Auto(nameof(Order))
                };
            }
        }

        /// <summary>
        /// Ordered list containing the names of properties to always fetch and include on add new form replies
        /// </summary>
        public override string[] NewFormAdditionalDataFields {
            get {
                // Only the key is requested for add-form replies. EditFormAdditionalDataFields
                // builds its longer list on top of this one.
                return new[] {nameof(ProgramGroupJoinProgramID)};
            }
        }

        /// <summary>
        /// The label for the Delete command - this is how you change it
        /// </summary>
        public override LabelConfiguration DeleteLabel {
            get {
                // Replaces the default Delete label with "Remove" text and the tw-icon-remove
                // icon.
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }
        
        /// <summary>
        /// The details for the Delete action - this is how you change it
        /// </summary>
        public override ActionConfiguration Delete {
            get {
                // Takes the inherited Delete action and sets its mask to "Removing...".
                // DeleteForProgram and DeleteForProgramGroup both start from this property.
                var a = base.Delete;
                a.Mask = "Removing...";
                return a;
            }
        }
    }
}
