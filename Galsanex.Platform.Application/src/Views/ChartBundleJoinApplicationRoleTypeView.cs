/*
 * Configures the admin screens for a record that joins one chart bundle to one application role
 * type: its fields, grid, new and edit forms, and remove action. It has two mirrored groups of
 * states, so the join list can be embedded under either parent. A "For…" state loads rows through
 * an App method keyed on that parent's id. Its paired "…Form" layout removes the parent's own
 * title column and points the New, Delete and Edit entries at the parent-specific states. Each
 * state property starts from a base configuration passed through RunAdjustment and then changes
 * it. Each Command must match the LayoutCommand that its layout property sets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Generic arguments tie the view to the join entity, its Full and App types, the data row type
    /// and a Guid key, which matches the type of ChartBundleJoinApplicationRoleTypeID.
    /// </summary>
    public class ChartBundleJoinApplicationRoleTypeView : CrudViewBaseSimple<ChartBundleJoinApplicationRoleType, ChartBundleJoinApplicationRoleType.Full, ChartBundleJoinApplicationRoleType.App, Data.tw_ChartBundleJoinApplicationRoleType, Guid>
    {
        #region Presentation Model

        /// <summary>
        /// Key of the join row: the NEW_GUID new-value marker fills it on creation, and Hidden and
        /// Disabled keep it out of user input.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NEW_GUID)]
        [IsRequired]
        [NiceName("Chart Bundle Join Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ChartBundleJoinApplicationRoleTypeID { get; set; }

        /// <summary>
        /// The ForeignKey attribute maps the chart bundle's Title into ChartBundleTitle, so the
        /// grid and header can show a name instead of the Guid, and the picklist autocompletes over
        /// chart bundles.
        /// </summary>
        [PicklistField(PicklistName = typeof(ChartBundle.ChartBundlePickList), Mode = PicklistMode.AutoComplete)]
        [ForeignKey(typeof(ChartBundle), "Title", "ChartBundleTitle", "Chart Bundle")]
        [IsRequired]
        [NiceName("Chart Bundle")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ChartBundleID { get; set; }

        /// <summary>
        /// Display copy of the bundle title filled through the foreign key above; unlike the id, it
        /// is Searchable.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Chart Bundle")]
        public string ChartBundleTitle { get; set; }

        /// <summary>
        /// Same pattern as ChartBundleID, except that the picklist offers every application role
        /// type through AllApplicationRoleTypesPickList.
        /// </summary>
        [PicklistField(PicklistName = typeof(AllApplicationRoleTypesPickList), Mode = PicklistMode.AutoComplete)]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [IsRequired]
        [NiceName("Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ApplicationRoleTypeID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Application Role Type")]
        public string ApplicationRoleTypeTitle { get; set; }

        /// <summary>
        /// Created and Modified default to the current date and time when a new row is built; both
        /// are Disabled, so users only see them.
        /// </summary>
        [IsRequired,NiceName("Created"),Sortable,DataField,DoNotEncode,Disabled]
        [NewValue(NewValue.SpecialValue.CURRENT_DATETIME)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// Nullable, unlike Created: a row may exist with no recorded creator.
        /// </summary>
        [NiceName("Created By"),Sortable,DataField,DoNotEncode,Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired,NiceName("Modified"),Sortable,DataField,DoNotEncode,Disabled]
        [NewValue(NewValue.SpecialValue.CURRENT_DATETIME)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"),Sortable,DataField,DoNotEncode,Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion
        #region Object States

        #region GRID states
        public virtual StateConfiguration ForApplicationRoleType
        {
            get {
                // Grid state for the join list shown inside an application role type: rows come
                // from App.GetByApplicationRoleTypeID, matched on ApplicationRoleTypeID.
                var s = RunAdjustment(Grid);
                s.Command = "FORAPPLICATIONROLETYPE";
                s.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";

                s.Method = MethodConfiguration.MethodInvoke(typeof(ChartBundleJoinApplicationRoleType.App), "GetByApplicationRoleTypeID");

                s.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";
                // When the state already has an OperatingOnTypes list, both parent types are added
                // to it, each only if absent, so repeated reads add no duplicates.
                var types = s.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof (ApplicationRoleType)))
                    types.Add(typeof (ApplicationRoleType));
                if (!types.Contains(typeof (ChartBundle)))
                    types.Add(typeof (ChartBundle));

                
                return s;
            }
        }
        public virtual LayoutConfiguration ForApplicationRoleTypeForm
        {
            get {
                // Layout paired with ForApplicationRoleType through the shared
                // FORAPPLICATIONROLETYPEFORM layout command.
                var l = RunAdjustment(GridForm);
                l.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";

                l.Items
                .ChangeBy(a => a is GridConfiguration,
                          a =>
                          {
                              var gc = a as GridConfiguration;

                              // Rows are filtered to a single role type, so its title column is
                              // dropped from the grid.
                              gc.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");
                              // Delete in the context menu now triggers
                              // DeleteForApplicationRoleType and reads "Remove", so only the link
                              // row is deleted.
                              gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                                  x =>
                                  {
                                      x.PropertyName = "DeleteForApplicationRoleType";
                                      x.Title = "Remove";
                                      return x;
                                  }
                                  );
                              gc.DoubleClickPropertyName = "EditForApplicationRoleTypeForm";
                              // The new entry is inserted first; the rename that follows matches
                              // PropertyName "Edit" exactly, so it retitles only the original Edit
                              // entry and leaves this one unchanged.
                              gc.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                                new ContextMenuConfiguration {
                                     PropertyName = "EditForApplicationRoleTypeForm",
                                     Title = "Edit ApplicationRoleType"
                                });
                              gc.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                                  x =>
                                  {
                                      x.Title = "Edit Relationship to ApplicationRoleType";
                                      return x;
                                  }
                                  );
                                  


                              return gc;
                          }
                )
                ;

                // The toolbar's New button is redirected to the parent-specific new state, whose
                // form leaves out the role type field.
                l.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
                // A sort the layout already has is kept; AdjustGridSort runs only when InitialSort
                // is null.
                if (l.InitialSort == null) AdjustGridSort(l);

                l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForApplicationRoleTypeForm"));
                l.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
                l.Label = LabelConfiguration.TextOnly("Belongs to Chart Bundles");
                // BottomToolbar may be absent, hence the null check before removing the Tree item.
                if (l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");

                // Focus is computed last, after all item changes, so it lands on a field that
                // still exists.
                l.FocusPropertyName = FirstFocusableField(l.Items);
                return l;
            }
        }
        [TemplateField]
        public string NewForApplicationRoleTypeTemplate {
            get {
                // Header template for the embedded new form; the bold part is the Title taken from
                // the __view context.
                return "<div class='tw-info-header'>Add Application Role Type <b>{{#with __view}}{{Title}}{{/with}}</b> to Chart Bundle</div>";
            }
        }
        public virtual StateConfiguration NewForApplicationRoleType
        {
            get { 
                // New state reached from the redirected toolbar button; null label text with the
                // add-new icon gives an icon-only button.
                var s = RunAdjustment(New);
                s.Command = "NEWFORAPPLICATIONROLETYPE";
                s.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";

                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); 

                return s;
            }
        }
        public virtual LayoutConfiguration NewForApplicationRoleTypeForm
        {
            get {
                
                // The local ParameterMap pm is built but never read by the later steps.
                var f = RunAdjustment(NewForm);

                var pm = new ParameterMap("Title","ChartBundleTitle");
                
                f.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";

                
                // The role type id field is removed, leaving only ChartBundleID for the user to
                // choose.
                f.Items.RemoveBy("ApplicationRoleTypeID");

                f.Label.Text = "Add Chart Bundle to Application Role Type"; 
                // Inserted at index 0, so the header template shows above the chart bundle field
                // set.
                f.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));

                // The plain ChartBundleID field is swapped for a vertical field set holding the
                // same field at Anchor95 size, under a prompt label.
                f.Items.ReplaceBy(
                    x => x.PropertyName == "ChartBundleID",
                    new FieldSetConfiguration {
                        Label = LabelConfiguration.TextOnly("Find an existing Chart Bundle or create a new one..."),
                        Layout = FieldSetLayout.Vertical,
                        Items = new List<LayoutFieldConfiguration> {
                             FieldConfiguration.Auto("ChartBundleID").WithSize(SizeConfiguration.Anchor95)
                        },
                    }
                    );
                f.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew"); //just to give it the enter key
                // Enter now triggers SaveNewAndNew, the name just given to the former
                // SaveNewAndContinue button.
                f.TopToolbar.SetEnter("SaveNewAndNew");

                f.FocusPropertyName = FirstFocusableField(f.Items);
                return f;
            }
        }
        public virtual ActionConfiguration DeleteForApplicationRoleType
        {
            get
            {
                // Built from the overridden Delete below, so it keeps the "Removing..." mask and
                // only changes the command and label text.
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORAPPLICATIONROLETYPE";
                a.Label.Text = "Remove"; 
                return a;
            }
        }

        //Navigation to Detail Pages
        public virtual ViewLinkConfiguration EditForApplicationRoleTypeForm
        {
            // Opens ChartBundleView in EDIT mode in a window; RequiredAndEnableOn makes it depend
            // on a selected row, and it is wired to double-click, the context menu and the toolbar
            // in ForApplicationRoleTypeForm.
            get {
                var a = new ViewLinkConfiguration();
                a.ViewName = typeof(ChartBundleView);
                a.Command = "EDIT";
                a.Label = LabelConfiguration.TextAndIcon("Edit Chart Bundle", "tw-icon-edit");
                a.Launch = LaunchConfiguration.Window;

                a.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return a;
            }
        }
        public virtual ViewLinkConfiguration NewChartBundleForApplicationRoleType
        {
            get {
                // Link that opens ChartBundleView in NEW mode in its own window.
                var a = new ViewLinkConfiguration();

                a.ViewName = typeof(ChartBundleView);
                a.Command = "NEW";
                
                a.Label = LabelConfiguration.TextAndIcon("Create New Chart Bundle", "tw-icon-edit");
                a.Launch = LaunchConfiguration.Window;

                #region use this to remove invalid or unnecessary parameters from operating from the class
                a.IgnoreParameters = new List<string> { "*" };
                #endregion

                return a;
            }
        }
        #endregion
        #region FOR fuzzy form states
        public virtual StateConfiguration ForChartBundle
        {
            get {
                // Mirror of ForApplicationRoleType for use inside a chart bundle: rows come from
                // App.GetByChartBundleID, matched on ChartBundleID.
                var s = RunAdjustment(Grid);
                s.Command = "FORCHARTBUNDLE";
                s.LayoutCommand = "FORCHARTBUNDLEFORM";

                s.Method = MethodConfiguration.MethodInvoke(typeof(ChartBundleJoinApplicationRoleType.App), "GetByChartBundleID");

                s.OperatingOnTypeMatchPropertyName = "ChartBundleID";
                var types = s.OperatingOnTypes ?? new List<Type>();
                if (!types.Contains(typeof (ApplicationRoleType)))
                    types.Add(typeof (ApplicationRoleType));
                if (!types.Contains(typeof (ChartBundle)))
                    types.Add(typeof (ChartBundle));
                
                return s;
            }
        }
        public virtual LayoutConfiguration ForChartBundleForm
        {
            get {
                // Same changes as ForApplicationRoleTypeForm with the roles swapped: the bundle
                // title column is removed, and New, Delete and Edit point at the ForChartBundle
                // states.
                var l = RunAdjustment(GridForm);
                l.LayoutCommand = "FORCHARTBUNDLEFORM";

                l.Items
                .ChangeBy(a => a is GridConfiguration,
                          a =>
                          {
                              var gc = a as GridConfiguration;
                              gc.ColumnSetup.RemoveBy("ChartBundleTitle");
                              gc.ContextMenu.ChangeBy(x => x.PropertyName == "Delete",
                                  x =>
                                  {
                                      x.PropertyName = "DeleteForChartBundle";
                                      x.Title = "Remove";
                                      return x;
                                  }
                                  );
                              // Double-click opens the role type editor through
                              // EditForChartBundleForm; the menu titles still read
                              // "ApplicationRoleType", which fits this side.
                              gc.DoubleClickPropertyName = "EditForChartBundleForm";
                              gc.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                                new ContextMenuConfiguration {
                                     PropertyName = "EditForChartBundleForm",
                                     Title = "Edit ApplicationRoleType"
                                });
                              gc.ContextMenu.ChangeBy(x => x.PropertyName == "Edit",
                                  x =>
                                  {
                                      x.Title = "Edit Relationship to ApplicationRoleType";
                                      return x;
                                  }
                                  );
                                  


                              return gc;
                          }
                )
                ;

                l.TopToolbar.ChangePropertyName("New", "NewForChartBundle");
                if (l.InitialSort == null) AdjustGridSort(l);

                l.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditForChartBundleForm"));
                l.TopToolbar.ChangePropertyName("Delete", "DeleteForChartBundle");
                // Label for the embedded list of role types that use the current bundle.
                l.Label = LabelConfiguration.TextOnly("Using this Chart Bundle");
                if (l.BottomToolbar != null) l.BottomToolbar.RemoveBy("Tree");

                l.FocusPropertyName = FirstFocusableField(l.Items);
                return l;
            }
        }
        [TemplateField]
        public string NewForChartBundleTemplate {
            get {
                // Same as the role type template, but the __view Title in bold is the chart
                // bundle's.
                return "<div class='tw-info-header'>Add Application Role Type to Chart Bundle <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForChartBundle
        {
            get { 
                var s = RunAdjustment(New);
                s.Command = "NEWFORCHARTBUNDLE";
                s.LayoutCommand = "NEWFORCHARTBUNDLEFORM";

                s.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew"); 

                return s;
            }
        }
        public virtual LayoutConfiguration NewForChartBundleForm
        {
            get {
                
                // The chart bundle id is removed here, and ApplicationRoleTypeID is wrapped in a
                // field set, so the user picks only the role type.
                var f = RunAdjustment(NewForm);

                var pm = new ParameterMap("Title","ApplicationRoleTypeTitle");
                
                f.LayoutCommand = "NEWFORCHARTBUNDLEFORM";

                
                f.Items.RemoveBy("ChartBundleID");

                f.Label.Text = "Add Application Role Type to Chart Bundle"; 
                f.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForChartBundleTemplate"));

                f.Items.ReplaceBy(
                    x => x.PropertyName == "ApplicationRoleTypeID",
                    new FieldSetConfiguration {
                        Label = LabelConfiguration.TextOnly("Find an existing Application Role Type or create a new one..."),
                        Layout = FieldSetLayout.Vertical,
                        Items = new List<LayoutFieldConfiguration> {
                             FieldConfiguration.Auto("ApplicationRoleTypeID").WithSize(SizeConfiguration.Anchor95)
                        },
                    }
                    );
                f.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew"); //just to give it the enter key
                f.TopToolbar.SetEnter("SaveNewAndNew");

                f.FocusPropertyName = FirstFocusableField(f.Items);
                return f;
            }
        }
        public virtual ActionConfiguration DeleteForChartBundle
        {
            get
            {
                // Delete variant for the chart bundle side; like DeleteForApplicationRoleType, it
                // inherits the mask from the Delete override.
                var a = RunAdjustment(Delete);
                a.Command = "DELETEFORCHARTBUNDLE";
                a.Label.Text = "Remove"; 
                return a;
            }
        }

        //Navigation to Detail Pages
        public virtual ViewLinkConfiguration EditForChartBundleForm
        {
            // Opens ApplicationRoleTypeView in EDIT mode for the selected row, the counterpart of
            // EditForApplicationRoleTypeForm.
            get {
                var a = new ViewLinkConfiguration();
                a.ViewName = typeof(ApplicationRoleTypeView);
                a.Command = "EDIT";
                a.Label = LabelConfiguration.TextAndIcon("Edit Application Role Type", "tw-icon-edit");
                a.Launch = LaunchConfiguration.Window;

                a.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return a;
            }
        }
        public virtual ViewLinkConfiguration NewApplicationRoleTypeForChartBundle
        {
            get {
                // Opens ApplicationRoleTypeView in NEW mode in a window, the counterpart of
                // NewChartBundleForApplicationRoleType.
                var a = new ViewLinkConfiguration();

                a.ViewName = typeof(ApplicationRoleTypeView);
                a.Command = "NEW";
                
                a.Label = LabelConfiguration.TextAndIcon("Create New Application Role Type", "tw-icon-edit");
                a.Launch = LaunchConfiguration.Window;

                #region use this to remove invalid or unnecessary parameters from operating from the class
                a.IgnoreParameters = new List<string> { "*" };
                #endregion

                return a;
            }
        }
        #endregion
        #endregion
        #region Object State Customizations
        #region Grid state
        public override List<GridColumnConfiguration> GridColumns {
            get
            {
                // The two Guid columns get 0 and the two title columns get 120 as the second
                // argument, so the grid shows names rather than raw ids.
                var c = new FastColumnList();
                c.Add("ChartBundleJoinApplicationRoleTypeID", 0);
                c.Add("ChartBundleTitle", 120);
                c.Add("ChartBundleID", 0);
                c.Add("ApplicationRoleTypeTitle", 120);
                c.Add("ApplicationRoleTypeID", 0);

                return c;
            }
        }
        public override string GridLabelText
        {
            get { return "Chart Bundle Join Application Role Types"; }
        }
        public override SortBy GridInitialSort
        {
            get
            {
                // Default grid order, alphabetical by bundle title, used by AdjustGridSort when a
                // layout has no InitialSort.
                return new SortBy { PropertyName = "ChartBundleTitle", Direction = SortDirection.Ascending };
            }
        }
        #endregion
        #region Edit Form state
        public override string EditFormTitle
        {
            get { return "Edit  Application Role Type to Chart Bundle "; }
        }
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                // The two title placeholders are why EditFormAdditionalDataFields adds
                // ChartBundleTitle and ApplicationRoleTypeTitle.
                return "<div style='padding: 10px;'>Application Role Type :&nbsp;&nbsp;<b>{{ApplicationRoleTypeTitle}}</b><br/><br/>Chart Bundle:&nbsp;&nbsp;<b>{{ChartBundleTitle}}</b></div>";
            }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from OverrideNewFormItems when it is set, otherwise from the adjusted
                // new-form fields.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Both InsertAt calls use index 0, so the header added second ends up first. With
                // the default new-form fields, the list [ChartBundleID, ApplicationRoleTypeID]
                // becomes [HeaderForEdit, button row, ChartBundleID, ApplicationRoleTypeID], and
                // the removals below shrink it to [HeaderForEdit, button row].
                fields.InsertAt(0, ContainerConfiguration.Horizontal(
                        SizeConfiguration.Anchor95AndHeight(70),
                        new List<LayoutFieldConfiguration> {
                            FieldConfiguration.Button("EditForApplicationRoleTypeForm")
                                            .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                            FieldConfiguration.Button("EditForChartBundleForm")
                                            .WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
                        }
                    )
                    );
                fields.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));
                // The two foreign keys are removed, so an existing link cannot be repointed here;
                // to change it, remove the row and add a new one.
                fields.RemoveBy("ApplicationRoleTypeID");
                fields.RemoveBy("ChartBundleID");
                // Appended last, so the modifiable fieldset keyed on the row id sits below
                // everything else.
                fields.Add(GetModifiableFieldset("ChartBundleJoinApplicationRoleTypeID"));
                
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields {
            get {
                // Extends the new form's extra data fields. From the default
                // ["ChartBundleJoinApplicationRoleTypeID"], the four audit fields and the two
                // titles are each added once, giving seven names; the Contains checks avoid
                // duplicates if the base list already has any.
                var s = NewFormAdditionalDataFields;
                var list = s.ToList();
                if (!list.Contains("Created"))
                    list.Add("Created");
                if(!list.Contains("CreatedBy"))
                    list.Add("CreatedBy");
                if(!list.Contains("Modified"))
                    list.Add("Modified");
                if(!list.Contains("ModifiedBy"))
                    list.Add("ModifiedBy");

                if(!list.Contains("ChartBundleTitle"))
                    list.Add("ChartBundleTitle");
                if(!list.Contains("ApplicationRoleTypeTitle"))
                    list.Add("ApplicationRoleTypeTitle");
                s = list.ToArray();
                return s;
            }
        }
        #endregion
        #region New Form state
        public override string NewFormTitle
        {
            get { return "Add  Application Role Type to Chart Bundle "; }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            // Only the two foreign keys are entered on creation; the id and timestamps come from
            // their NewValue attributes.
            get { return new List<LayoutFieldConfiguration> {
                            FieldConfiguration.Auto("ChartBundleID"),
                            FieldConfiguration.Auto("ApplicationRoleTypeID"),
                        }; }
        }

        public override string[] NewFormAdditionalDataFields
        {
            // Sends the row id with new-form data even though the form has no field for it.
            get { return new[] { "ChartBundleJoinApplicationRoleTypeID" }; }
        }
        #endregion
        #region Delete state
        public override LabelConfiguration DeleteLabel
        {
            // Delete is presented as "Remove" with the remove icon, since only the link record is
            // deleted.
            get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); }
        }

        public override ActionConfiguration Delete
        {
            get
            {
                // Takes the base delete action and sets the "Removing..." mask; both
                // parent-specific delete states build on this property.
                var a = base.Delete;
                a.Mask = "Removing...";
                return a;
            }
        }
        #endregion
        #endregion

    }
}
