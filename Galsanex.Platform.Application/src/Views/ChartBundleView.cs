/*
 * Configures an admin CRUD view for chart bundles, whose attributed data fields drive the grid,
 * the new form and the edit form. Custom states and layouts add three read-only display modes and
 * a set of per-user variants. Each custom state sets a Command and a LayoutCommand string; the
 * LayoutCommand matches a layout property's LayoutCommand, so the QUICKVIEW state renders with the
 * layout tagged QUICKVIEWFORM. The display states read ChartBundleID from the call parameters,
 * load one full bundle and return it in a one-item list, which the form binds through its
 * DataFields. The ForUser members start from the base Grid, New, Edit and Delete configurations
 * passed through RunAdjustment, then rename commands and drop the owner field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib;
using A = Galsanex.Common.Lib.Application;
using C = Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The final type argument, Guid, matches the type of ChartBundleID, the property marked
    /// [PrimaryKey].
    /// </summary>
    public class ChartBundleView : CrudViewBaseSimple<ChartBundle, ChartBundle.Full, ChartBundle.App, tw_ChartBundle, Guid>
    {
        #region Program Defined Members

        #region Data Access Properties

        /// <summary>
        /// Filled by the display loaders used in QuickView, QuickViewWithDX and AsGrid. Each
        /// display form lists Charts in DataFields and walks it with an InlineListConfiguration,
        /// repeating the item templates once per chart. It is not among NewFormFields, so the new
        /// form never edits it.
        /// </summary>
        [DataField]
        public List<Chart.Full> Charts { get; set; }

        #endregion

        #region Custom State Configurations

        /// <summary>
        /// Stacked-bar display. Because Selection is IsRequired, a grid row must be selected before
        /// this state can run.
        /// </summary>
        public StateConfiguration QuickView
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "QUICKVIEW";
                state.LayoutCommand = "QUICKVIEWFORM";
                state.Label = LabelConfiguration.TextAndIcon("View Stacked Bars Format", "tw-icon-export-square");
                state.Selection = SelectionConfiguration.IsRequired();
                state.Method = MethodConfiguration.LambdaMethod(
                p =>
                {
                    // Reading as a nullable Guid with a null default turns a missing parameter
                    // into null, which the next line rejects with an exception rather than loading
                    // with an empty key.
                    Guid? id = p.GetValueOr<Guid?>("ChartBundleID", null);
                    if (!id.HasValue) { throw new Exception("A ChartBundleID was not provided so I cannot continue!"); }
                    // The single bundle is wrapped in a one-element list, the shape returned by
                    // all three display states.
                    ChartBundle.Full cb = ChartBundle.App.GetFullWithForDisplay(id.Value);
                    return new List<object> { cb };
                });
                return state;
            }
        }

        /// <summary>
        /// Same flow as QuickView, including the ChartBundleID check and loader. Only the target
        /// layout differs: it shows each chart in an iframe instead of the built-in bar chart.
        /// </summary>
        public StateConfiguration QuickViewWithDX
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "QUICKVIEWWITHDX";
                state.LayoutCommand = "QUICKVIEWWITHDXFORM";
                state.Selection = SelectionConfiguration.IsRequired();
                state.Label = LabelConfiguration.TextAndIcon("View Grouped Bars Format", "tw-icon-export-square");
                state.Method = MethodConfiguration.LambdaMethod(
                p =>
                {
                    Guid? id = p.GetValueOr<Guid?>("ChartBundleID", null);
                    if (!id.HasValue) { throw new Exception("A ChartBundleID was not provided so I cannot continue!"); }
                    ChartBundle.Full cb = ChartBundle.App.GetFullWithForDisplay(id.Value);
                    return new List<object> { cb };
                });
                return state;
            }
        }

        /// <summary>
        /// Uses GetFullWithGridForDisplay instead of GetFullWithForDisplay, because AsGridForm
        /// reads each chart's GridDisplayHtml.
        /// </summary>
        public StateConfiguration AsGrid
        {
            get
            {
                StateConfiguration state = new StateConfiguration();
                state.Command = "ASGRID";
                state.LayoutCommand = "ASGRIDFORM";
                state.Selection = SelectionConfiguration.IsRequired();
                state.Label = LabelConfiguration.TextAndIcon("View Table Format", "tw-icon-export-square");
                state.Method = MethodConfiguration.LambdaMethod(
                p =>
                {
                    Guid? id = p.GetValueOr<Guid?>("ChartBundleID", null);
                    if (!id.HasValue) { throw new Exception("A ChartBundleID was not provided so I cannot continue!"); }
                    ChartBundle.Full cb = ChartBundle.App.GetFullWithGridForDisplay(id.Value);
                    return new List<object> { cb };
                });
                return state;
            }
        }

        #endregion

        #region Custom Layout Configurations

        /// <summary>
        /// For each chart, shows a title heading, then a filter heading only when FilterDescription
        /// is non-empty, then an iframe that passes tickets and shows loading HTML until the page
        /// arrives.
        /// </summary>
        public LayoutConfiguration QuickViewWithDXForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "QUICKVIEWWITHDXFORM";
                // Only names listed in DataFields reach the form; Charts must be listed here
                // because the inline list below binds to it.
                form.DataFields = new List<string> { nameof(ChartBundleID), nameof(Title), nameof(Charts) };
                form.Label = LabelConfiguration.TextOnly("View Chart w/ Dev Express");
                form.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };

                form.Items = new List<LayoutFieldConfiguration>
                {
                    new InlineListConfiguration{
                        PropertyName = nameof(Charts),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("<h2>{{Title}}</h2>{{#notEmpty FilterDescription}}<h3>{{FilterDescription}}</h3>{{/notEmpty}}"),
                            IFrameConfiguration.Simple("/admin/reports/charts/Default.aspx")
                                .WithTickets()
                                .WithLoadingHtml("<div>Loading Report, Please Wait.</div><img src=\"https://cdn.example/themes/images/loading.gif\"/>")
                        }
                    }
                };
                return form;
            }
        }

        /// <summary>
        /// Renders each chart with FieldConfiguration.BarChart, which takes the chart item's Data
        /// values and Categories labels. The wrapper CSS class applies only to this layout.
        /// </summary>
        public LayoutConfiguration QuickViewForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "QUICKVIEWFORM";
                form.DataFields = new List<string> { nameof(ChartBundleID), nameof(Title), nameof(Charts) };
                form.Label = LabelConfiguration.TextOnly("Quick View Chart");
                form.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };

                form.Items = new List<LayoutFieldConfiguration>
                {
                    new InlineListConfiguration
                    {
                        CssClass = "tw-chart-bundle-wrapper",
                        PropertyName = nameof(Charts),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("<h2>{{Title}}</h2>{{#notEmpty FilterDescription}}<h3>{{FilterDescription}}</h3>{{/notEmpty}}"),
                            FieldConfiguration.BarChart("Data", "Categories")
                        }
                    }
                };
                return form;
            }
        }

        /// <summary>
        /// Shares its label text with QuickViewForm. The second template outputs GridDisplayHtml
        /// for each chart in place of a chart control.
        /// </summary>
        public LayoutConfiguration AsGridForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration();
                form.LayoutCommand = "ASGRIDFORM";
                form.DataFields = new List<string> { nameof(ChartBundleID), nameof(Title), nameof(Charts) };
                form.Label = LabelConfiguration.TextOnly("Quick View Chart");
                form.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };

                form.Items = new List<LayoutFieldConfiguration>
                {
                      new InlineListConfiguration
                      {
                          PropertyName = nameof(Charts),
                          Items = new List<LayoutFieldConfiguration>
                          {
                              FieldConfiguration.TemplateField("<h2>{{Title}}</h2>{{#notEmpty FilterDescription}}<h3>{{FilterDescription}}</h3>{{/notEmpty}}"),
                              FieldConfiguration.TemplateField("{{GridDisplayHtml}}")
                          }
                      }
                };
                return form;
            }
        }

        #endregion

        #region Adjustors

        /// <summary>
        /// The indices go up in order, so each insert lands right after the one before. The buttons
        /// appear as QuickView, QuickViewWithDX, AsGrid, and their action names match the state
        /// properties above. RequiredAndEnableOn ties each button to a row selection, which fits
        /// the states' IsRequired selection.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(2, ToolbarItemConfiguration.Action("QuickView").WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
            layout.TopToolbar.InsertAt(3, ToolbarItemConfiguration.Action("QuickViewWithDX").WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
            layout.TopToolbar.InsertAt(4, ToolbarItemConfiguration.Action("AsGrid").WithSelection(SelectionConfiguration.RequiredAndEnableOn()));
            return layout;
        }

        /// <summary>
        /// Dropping OwnerUserID here also drops it from the edit form, because EditFormFields
        /// builds on AdjustNewFormItems whenever OverrideNewFormItems is null.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields.RemoveBy(nameof(OwnerUserID));
        }

        #endregion
        #endregion

        #region Data Fields

        /// <summary>
        /// Gets a new Guid on create and stays hidden and disabled. The grid carries it as a
        /// zero-width column, so selected rows still supply it as ChartBundleID.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Chart Bundle")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ChartBundleID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Foreign key to User that shows the user's UserName through OwnerUserTitle, picked from a
        /// combo picklist.
        /// </summary>
        [PicklistField(PicklistName = typeof(User.UserPickList), Mode = PicklistMode.Combo)]
        [ForeignKey(typeof(User), "UserName", "OwnerUserTitle", "Owner User")]
        [IsRequired]
        [NiceName("Owner User")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid OwnerUserID { get; set; }

        /// <summary>
        /// Display-only companion to OwnerUserID, filled from the foreign key. It is searchable, so
        /// grid search can match owner names, and the edit form receives it through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Owner User")]
        public string OwnerUserTitle { get; set; }

        /// <summary>
        /// New bundles default to public. BoolDisplay supplies the Yes/No/unknown texts.
        /// </summary>
        [IsRequired]
        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsPublic { get; set; }

        /// <summary>
        /// Defaults to the current time and is disabled. It is sent to the edit form only as an
        /// additional data field.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Gets the same Now default as Created and is likewise only sent to the edit form as extra
        /// data.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region For User Configurations

        /// <summary>
        /// Reuses the adjusted Grid state but loads rows by calling GetByOwnerUserID on
        /// ChartBundle.App by name. OperatingOnTypeMatchPropertyName names OwnerUserID as the
        /// property matched against the record being operated on.
        /// </summary>
        public virtual StateConfiguration ForUser
        {
            get
            {
                StateConfiguration state = RunAdjustment(Grid);
                state.Command = "FORUSER";
                state.LayoutCommand = "FORUSERFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(ChartBundle.App), "GetByOwnerUserID");
                state.OperatingOnTypeMatchPropertyName = "OwnerUserID";
                return state;
            }
        }

        public virtual LayoutConfiguration ForUserForm
        {
            get
            {
                LayoutConfiguration form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORUSERFORM";
                // Changes every grid item. The owner column goes because the rows share one owner,
                // Delete becomes Remove through DeleteForUser, and double-click opens EditForUser.
                // The EditForUser menu entry is inserted after Edit before Edit is retitled; the
                // retitle matches PropertyName "Edit" only, so the new entry keeps its own title.
                form.Items.ChangeBy(item => item is GridConfiguration, item =>
                {
                    GridConfiguration grid = item as GridConfiguration;
                    grid.ColumnSetup.RemoveBy("OwnerUserTitle");
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForUser";
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = "EditForUser";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForUser", Title = "Edit " });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return grid;
                });
                // Toolbar New and Delete are rerouted to the per-user states, so the toolbar and
                // the context menu both end up at DeleteForUser.
                form.TopToolbar.ChangePropertyName("New", "NewForUser");
                // Applies the default grid sort only when the adjusted layout has not already set
                // one.
                if (form.InitialSort == null) { AdjustGridSort(form); }
                form.TopToolbar.ChangePropertyName("Delete", "DeleteForUser");
                form.Label = LabelConfiguration.TextOnly("Chart Bundles");
                // The bottom toolbar may be absent, hence the null check before removing Tree.
                if (form.BottomToolbar != null) { form.BottomToolbar.RemoveBy("Tree"); }
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        /// <summary>
        /// The __view block reads UserName from the surrounding view's data, not from the bundle.
        /// NewForUserForm places this template first by property name.
        /// </summary>
        [TemplateField]
        public string NewForUserTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Chart Bundle to User <b>{{#with __view}}{{UserName}}{{/with}}</b></div>";
            }
        }

        public virtual StateConfiguration NewForUser
        {
            get
            {
                // Starts from the adjusted New state and changes only the commands and icon, so
                // the save behaviour stays that of New.
                StateConfiguration state = RunAdjustment(New);
                state.Command = "NEWFORUSER";
                state.LayoutCommand = "NEWFORUSERFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        public virtual LayoutConfiguration NewForUserForm
        {
            get
            {
                // Removes the owner field and adds the header template. It then wraps the
                // ChartBundleID field in a fieldset labelled for finding or creating a bundle,
                // shown at 95% anchor width.
                LayoutConfiguration form = RunAdjustment(NewForm);
                form.LayoutCommand = "NEWFORUSERFORM";
                form.Items.RemoveBy("OwnerUserID");
                form.Label.Text = "Add Chart Bundle to User";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForUserTemplate"));
                form.Items.ReplaceBy(x => x.PropertyName == "ChartBundleID", new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Chart Bundle or create a new one..."),
                    Layout = FieldSetLayout.Fit,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("ChartBundleID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                // Renaming the save button and making it the Enter action means Enter saves and
                // opens a fresh form, which suits adding several bundles in a row.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                form.TopToolbar.SetEnter("SaveNewAndNew");
                form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual StateConfiguration EditForUser
        {
            get
            {
                // Like NewForUser, keeps the adjusted Edit state and changes only the commands and
                // icon.
                StateConfiguration state = RunAdjustment(Edit);
                state.Command = "EDITFORUSER";
                state.LayoutCommand = "EDITFORUSERFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        public virtual LayoutConfiguration EditForUserForm
        {
            get
            {
                // Unlike the new-user form, this sets focus by marking a field through
                // MarkFirstFocusField rather than assigning FocusPropertyName.
                LayoutConfiguration form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORUSERFORM";
                form.Items.RemoveBy("OwnerUserID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }

        public virtual ActionConfiguration DeleteForUser
        {
            get
            {
                // Keeps the base Delete action but gives it the DELETEFORUSER command, which the
                // renamed toolbar and context-menu entries point to.
                ActionConfiguration action = RunAdjustment(Delete);
                action.Command = "DELETEFORUSER";
                action.Label.Text = "Remove";
                return action;
            }
        }

        #endregion

        #region Grid And Form Setup

        /// <summary>
        /// The two ID columns get width 0, so the grid loads their values without showing them. The
        /// FastColumnList is cast to the list type the override must return.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("ChartBundleID", 0);
                columns.Add("OwnerUserTitle", 120);
                columns.Add("OwnerUserID", 0);
                columns.Add("IsPublic", 72);
                return (List<GridColumnConfiguration>)columns;
            }
        }

        public override string GridLabelText
        {
            get { return "Chart Bundles"; }
        }

        public override SortBy GridInitialSort
        {
            get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; }
        }

        public override string EditFormTitle
        {
            get { return "Edit Chart Bundle: {{Title}}"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from the new-form items (the override if set, otherwise the adjusted
                // NewFormFields) and appends a tab. The tab holds two subviews opened with the
                // FORCHARTBUNDLE command and a modifiable tab keyed by ChartBundleID.
                // NewFormFields builds a fresh list on each call, so this Add does not change the
                // new form.
                List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Charts in this Chart Bundle", typeof(ChartBundleJoinChartView), "FORCHARTBUNDLE"),
                        SubviewConfiguration.SimpleAsFit("Application Role Types in this Chart Bundle", typeof(ChartBundleJoinApplicationRoleTypeView), "FORCHARTBUNDLE"),
                        GetModifiableTab("ChartBundleID")
                    }
                });
                return fields;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Merges in the audit and owner-title fields without duplicates. Example:
                // ["ChartBundleID"] becomes ["ChartBundleID", "Created", "CreatedBy", "Modified",
                // "ModifiedBy", "OwnerUserTitle"].
                List<string> fields = NewFormAdditionalDataFields.ToList();
                if (!fields.Contains("Created")) { fields.Add("Created"); }
                if (!fields.Contains("CreatedBy")) { fields.Add("CreatedBy"); }
                if (!fields.Contains("Modified")) { fields.Add("Modified"); }
                if (!fields.Contains("ModifiedBy")) { fields.Add("ModifiedBy"); }
                if (!fields.Contains("OwnerUserTitle")) { fields.Add("OwnerUserTitle"); }
                return fields.ToArray();
            }
        }

        public override string NewFormTitle
        {
            get { return "Add Chart Bundle"; }
        }

        /// <summary>
        /// OwnerUserID is listed here but removed by AdjustNewFormItems in the standard new and
        /// edit forms.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("OwnerUserID"),
                    FieldConfiguration.Auto("IsPublic")
                };
            }
        }

        /// <summary>
        /// Sends the generated ChartBundleID with the new form even though no field shows it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new string[] { "ChartBundleID" }; }
        }

        #endregion
    }
}
