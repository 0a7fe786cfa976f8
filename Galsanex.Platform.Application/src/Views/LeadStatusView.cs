/*
 * Configures the admin CRUD view for lead status records. The attributed properties set each
 * column's display name, required flag, default value for new records, sort and search flags and
 * foreign-key picklists. The overrides build the grid columns, initial sort, toolbars and the new
 * and edit forms. Two parallel regions derive scoped grid, new, edit and delete states from the
 * base ones through RunAdjustment: one scoped to a lead status type, one to a lead phase. Each
 * scoped state gets its own command strings, and its LayoutCommand string must equal the
 * LayoutCommand set on the matching form property. The edit form is built from the new form's
 * fields plus a tab of related subviews.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Lib = Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Generic arguments give the record type, its Full variant carrying the joined LeadPhaseTitle
    /// and LeadStatusTypeTitle, the App type whose GetBy methods load the scoped grids, the data
    /// table type, and the Guid key type.
    /// </summary>
    public class LeadStatusView : CrudViewBaseSimple<LeadStatus, LeadStatus.Full, LeadStatus.App,
                Data.tw_LeadStatus, System.Guid>
    {
        /// <summary>
        /// Adds an "Import Maps" subview, filtered by the ForLeadStatus command, to the tab
        /// returned by GetFirstTabs. Inserting at Count - 1 places it just before that tab's
        /// current last item. For example, with three items it goes in at index 2 and the old third
        /// item moves to index 3.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            TabConfiguration lastTab = layout.Items.GetFirstTabs();
            lastTab.Items.InsertAt(lastTab.Items.Count - 1, SubviewConfiguration.Simple("Import Maps", typeof(ImportLogMapView), "ForLeadStatus"));
            return layout;
        }

        #region Columns

        /// <summary>
        /// Key column, filled with a fresh Guid for new records. Hidden and Disabled keep it out of
        /// user editing. It is the only entry in NewFormAdditionalDataFields, so it is still
        /// carried with the form data.
        /// </summary>
        [Lib.Application.PrimaryKey]
        [Lib.Application.NewValue(Lib.Application.NewValue.SpecialValue.Guid)]
        [Lib.Application.IsRequired]
        [NiceName("Lead Status")]
        [Sortable,DataField,DoNotEncode]
        [Hidden,Disabled]
        public virtual System.Guid LeadStatusID { get; set; }

        /// <summary>
        /// Required link to a lead phase. The picklist may create a new phase from here, and the
        /// ForeignKey attribute names LeadPhaseTitle as the property that shows the phase's Title.
        /// </summary>
        [PicklistField(PicklistName = typeof(Platform.Application.LeadPhase.LeadPhasePickList), Mode = PicklistMode.MayCreate)]
        [Lib.Application.ForeignKey(typeof(LeadPhase), nameof(LeadPhase.Title), nameof(LeadPhaseTitle), "Lead Phase")]
        [Lib.Application.IsRequired]
        [NiceName("Lead Phase")]
        [Sortable,DataField,DoNotEncode]
        public virtual System.Guid LeadPhaseID { get; set; }

        /// <summary>
        /// Display-only partner of LeadPhaseID, filled from the phase Title and searchable from the
        /// grid's text search. The phase-scoped grid removes this column, and
        /// EditFormAdditionalDataFields adds it to the data loaded for editing.
        /// </summary>
        [DataField]
        [Sortable,Searchable]
        [NiceName("Lead Phase")]
        public string LeadPhaseTitle { get; set; }

        /// <summary>
        /// Required link to a lead status type, following the same picklist and foreign-key pattern
        /// as LeadPhaseID, with LeadStatusTypeTitle as its display property.
        /// </summary>
        [PicklistField(PicklistName = typeof(Platform.Application.LeadStatusType.LeadStatusTypePickList), Mode = PicklistMode.MayCreate)]
        [Lib.Application.ForeignKey(typeof(LeadStatusType), nameof(LeadStatusType.Title), nameof(LeadStatusTypeTitle), "Lead Status Type")]
        [Lib.Application.IsRequired]
        [NiceName("Lead Status Type")]
        [Sortable,DataField,DoNotEncode]
        public virtual System.Guid LeadStatusTypeID { get; set; }

        /// <summary>
        /// Display-only partner of LeadStatusTypeID. It is removed from the type-scoped grid and
        /// loaded as extra data on the edit form.
        /// </summary>
        [DataField]
        [Sortable,Searchable]
        [NiceName("Lead Status Type")]
        public string LeadStatusTypeTitle { get; set; }

        /// <summary>
        /// Code and Title share the same rules: both are required, capped at 100 characters,
        /// searchable, and start as an empty string on a new record.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Code")]
        [Sortable,DataField,DoNotEncode,Searchable,Lib.Application.StringLength(100), Lib.Application.NewValue("")]
        public virtual string Code { get; set; }

        [Lib.Application.IsRequired]
        [NiceName("Title")]
        [Sortable,DataField,DoNotEncode,Searchable,Lib.Application.StringLength(100), Lib.Application.NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Both day thresholds start at 0 on a new record and are required.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Days Till Stalled")]
        [Sortable,DataField,DoNotEncode]
        [Lib.Application.NewValue(0)]
        public virtual System.Int32 DaysTillStalled { get; set; }

        [Lib.Application.IsRequired]
        [NiceName("Days Till Failed")]
        [Sortable,DataField,DoNotEncode]
        [Lib.Application.NewValue(0)]
        public virtual System.Int32 DaysTillFailed { get; set; }

        /// <summary>
        /// Unlike its neighbours, Order has no NewValue attribute. GridInitialSort orders the grid
        /// by this column ascending.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Order")]
        [Sortable,DataField,DoNotEncode,Searchable]
        public virtual System.Int32 Order { get; set; }

        /// <summary>
        /// Shown as "Yes" or "No", with "unknown" as the third BoolDisplay text. Defaults to false
        /// on new records.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Is Milestone")]
        [Sortable,DataField,DoNotEncode,BoolDisplay("Yes", "No", "unknown")]
        [Lib.Application.NewValue(false)]
        public virtual System.Boolean IsMilestone { get; set; }

        /// <summary>
        /// The display values are HTML spans. DoNotEncode keeps that markup from being escaped in
        /// the grid. Defaults to true, and GridTopToolbar adds a filter on this column.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Active")]
        [Sortable,DataField,DoNotEncode,BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [Lib.Application.NewValue(true)]
        public virtual System.Boolean Active { get; set; }

        /// <summary>
        /// Audit stamp set to the current time on new records. Disabled keeps it read-only in
        /// forms. It is not among NewFormFields; EditFormAdditionalDataFields adds it so editing
        /// still loads it.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Created")]
        [Sortable, DataField, DoNotEncode, Disabled]
        [Lib.Application.NewValue(Lib.Application.NewValue.SpecialValue.DateTimeNow)]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// Nullable and without a NewValue default, so a new record can have no creator value. Like
        /// the other audit fields, it reaches the edit form only through
        /// EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Created By")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Guid? CreatedBy { get; set; }

        /// <summary>
        /// Starts at the current time on new records, the same as Created.
        /// </summary>
        [Lib.Application.IsRequired]
        [NiceName("Modified")]
        [Sortable, DataField, DoNotEncode, Disabled]
        [Lib.Application.NewValue(Lib.Application.NewValue.SpecialValue.DateTimeNow)]
        public virtual System.DateTime Modified { get; set; }

        /// <summary>
        /// Nullable audit field, loaded for editing through EditFormAdditionalDataFields.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable, DataField, DoNotEncode, Disabled]
        public virtual System.Guid? ModifiedBy { get; set; }

        #endregion

        #region For LeadStatusType Actions

        /// <summary>
        /// Grid state for lead statuses under one lead status type. Rows come from
        /// LeadStatus.App.GetByLeadStatusTypeID. OperatingOnTypeMatchPropertyName tells the
        /// framework to match the parent's key against LeadStatusTypeID.
        /// </summary>
        public virtual StateConfiguration ForLeadStatusType
        {
            get
            {
                var state = RunAdjustment(base.Grid);
                state.Command = "FORLEADSTATUSTYPE";
                state.LayoutCommand = "FORLEADSTATUSTYPEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(LeadStatus.App), nameof(LeadStatus.App.GetByLeadStatusTypeID));
                state.OperatingOnTypeMatchPropertyName = nameof(LeadStatusTypeID);
                return state;
            }
        }

        /// <summary>
        /// Grid layout paired with ForLeadStatusType through the shared FORLEADSTATUSTYPEFORM
        /// string. It rewires the grid, toolbar and labels so every action targets the type-scoped
        /// variants.
        /// </summary>
        public virtual LayoutConfiguration ForLeadStatusTypeForm
        {
            get
            {
                var state = RunAdjustment(base.GridForm);
                state.LayoutCommand = "FORLEADSTATUSTYPEFORM";
                // The type title column is dropped from this grid. Delete is renamed "Remove" and
                // routed to DeleteForLeadStatusType. Double-click opens EditForLeadStatusType.
                state.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy(nameof(Platform.Application.LeadStatus.Full.LeadStatusTypeTitle));
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = nameof(DeleteForLeadStatusType);
                        x.Title = "Remove";
                        return x;
                    });
                    g.DoubleClickPropertyName = nameof(EditForLeadStatusType);
                    // The new "Edit " entry has PropertyName EditForLeadStatusType, so the
                    // following ChangeBy, which matches PropertyName "Edit", retitles only the
                    // original entry. If the order of these two calls were swapped, the result
                    // would be the same, because the inserted item never matches "Edit".
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = nameof(EditForLeadStatusType), Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return g;
                });
                state.TopToolbar.ChangePropertyName("New", nameof(NewForLeadStatusType));
                // AdjustGridSort runs only when the base layout has no initial sort of its own.
                if (state.InitialSort == null) AdjustGridSort(state);
                state.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForLeadStatusType));
                state.Label = LabelConfiguration.TextOnly("Lead Statuses");
                // BottomToolbar may be null, and the null-conditional call then skips removing the
                // Tree item.
                state.BottomToolbar?.RemoveBy(nameof(Tree));
                state.FocusPropertyName = FirstFocusableField(state.Items);
                return state;
            }
        }

        /// <summary>
        /// Header text placed at the top of the type-scoped new form. The {{#with __view}} block
        /// reads Title from the __view context.
        /// </summary>
        [TemplateField]
        public string NewForLeadStatusTypeTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Lead Status to Lead Status Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }


        /// <summary>
        /// New-record state for the type-scoped grid. Its LayoutCommand pairs it with
        /// NewForLeadStatusTypeForm, and its label is icon-only.
        /// </summary>
        public virtual StateConfiguration NewForLeadStatusType
        {
            get
            {
                var state = RunAdjustment(base.New);
                state.Command = "NEWFORLEADSTATUSTYPE";
                state.LayoutCommand = "NEWFORLEADSTATUSTYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// The LeadStatusTypeID field is removed from this form. The header template is inserted at
        /// index 0 so it sits above all fields. Any item whose PropertyName is LeadStatusID is
        /// replaced by a fieldset holding that field at 95% anchor width.
        /// </summary>
        public virtual LayoutConfiguration NewForLeadStatusTypeForm
        {
            get
            {
                var layout = RunAdjustment(base.NewForm);
                var newItemMap = new ParameterMap("LeadStatusTitle", "LeadStatusTitle");

                layout.LayoutCommand = "NEWFORLEADSTATUSTYPEFORM";
                layout.Items.RemoveBy(nameof(LeadStatus.LeadStatusTypeID));
                layout.Label.Text = "Add Lead Status to Lead Status Type";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForLeadStatusTypeTemplate)));
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(LeadStatus.LeadStatusID),
                   new FieldSetConfiguration()
                   {
                       Label = LabelConfiguration.TextOnly("Find an existing Lead Status or create a new one..."),
                       Layout = FieldSetLayout.Anchor,
                       Items = new List<LayoutFieldConfiguration>()
                       {
                            FieldConfiguration.Auto(nameof(LeadStatus.LeadStatusID)).WithSize(SizeConfiguration.Anchor95)
                       }
                   });
                // The SaveNewAndContinue button becomes SaveNewAndNew, and Enter is bound to
                // SaveNewAndNew, so pressing Enter saves and starts another entry.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the type-scoped grid. EditForLeadStatusTypeForm supplies its layout
        /// through the matching string.
        /// </summary>
        public virtual StateConfiguration EditForLeadStatusType
        {
            get
            {
                var state = RunAdjustment(base.Edit);
                state.Command = "EDITFORLEADSTATUSTYPE";
                state.LayoutCommand = "EDITFORLEADSTATUSTYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Same as the base edit form without the LeadStatusTypeID field. Here focus is set by
        /// MarkFirstFocusField on the items, whereas the grid and new forms assign
        /// FocusPropertyName from FirstFocusableField.
        /// </summary>
        public virtual LayoutConfiguration EditForLeadStatusTypeForm
        {
            get
            {
                var layout = RunAdjustment(base.EditForm);
                layout.LayoutCommand = "EDITFORLEADSTATUSTYPEFORM";
                layout.Items.RemoveBy(nameof(LeadStatus.LeadStatusTypeID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// The base delete action with its own command and a "Remove" label. The scoped grid's
        /// context menu and top toolbar both point here.
        /// </summary>
        public virtual ActionConfiguration DeleteForLeadStatusType
        {
            get
            {
                var action = RunAdjustment(base.Delete);
                action.Command = "DELETEFORLEADSTATUSTYPE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        #endregion

        #region For LeadPhase Actions

        /// <summary>
        /// Phase-scoped counterpart of ForLeadStatusType. Rows come from GetByLeadPhaseID, and the
        /// parent key is matched against LeadPhaseID.
        /// </summary>
        public virtual StateConfiguration ForLeadPhase
        {
            get
            {
                var state = RunAdjustment(base.Grid);
                state.Command = "FORLEADPHASE";
                state.LayoutCommand = "FORLEADPHASEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(LeadStatus.App), nameof(LeadStatus.App.GetByLeadPhaseID));
                state.OperatingOnTypeMatchPropertyName = nameof(LeadPhaseID);
                return state;
            }
        }

        /// <summary>
        /// Mirrors ForLeadStatusTypeForm step for step, but drops LeadPhaseTitle and routes Delete,
        /// Edit and double-click to the phase-scoped members.
        /// </summary>
        public virtual LayoutConfiguration ForLeadPhaseForm
        {
            get
            {
                var state = RunAdjustment(base.GridForm);
                state.LayoutCommand = "FORLEADPHASEFORM";
                state.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var g = a as GridConfiguration;
                    g.ColumnSetup.RemoveBy(nameof(Platform.Application.LeadStatus.Full.LeadPhaseTitle));
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = nameof(DeleteForLeadPhase);
                        x.Title = "Remove";
                        return x;
                    });
                    g.DoubleClickPropertyName = nameof(EditForLeadPhase);
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = nameof(EditForLeadPhase), Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });
                    return g;
                });
                state.TopToolbar.ChangePropertyName("New", nameof(NewForLeadPhase));
                if (state.InitialSort == null) AdjustGridSort(state);
                state.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForLeadPhase));
                state.Label = LabelConfiguration.TextOnly("Lead Statuses");
                state.BottomToolbar?.RemoveBy(nameof(Tree));
                state.FocusPropertyName = FirstFocusableField(state.Items);
                return state;
            }
        }

        /// <summary>
        /// Header for the phase-scoped new form, reading Title from the __view context like
        /// NewForLeadStatusTypeTemplate.
        /// </summary>
        [TemplateField]
        public string NewForLeadPhaseTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Lead Status to Lead Phase <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }


        /// <summary>
        /// New-record state for the phase-scoped grid, paired with NewForLeadPhaseForm by the
        /// NEWFORLEADPHASEFORM string.
        /// </summary>
        public virtual StateConfiguration NewForLeadPhase
        {
            get
            {
                var state = RunAdjustment(base.New);

                state.Command = "NEWFORLEADPHASE";
                state.LayoutCommand = "NEWFORLEADPHASEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Same steps as NewForLeadStatusTypeForm, except that LeadPhaseID is removed instead of
        /// LeadStatusTypeID and the phase template heads the form.
        /// </summary>
        public virtual LayoutConfiguration NewForLeadPhaseForm
        {
            get
            {
                var layout = RunAdjustment(base.NewForm);
                var newItemMap = new ParameterMap("LeadStatusTitle", "LeadStatusTitle");

                layout.LayoutCommand = "NEWFORLEADPHASEFORM";
                layout.Items.RemoveBy(nameof(LeadStatus.LeadPhaseID));
                layout.Label.Text = "Add Lead Status to Lead Phase";
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForLeadPhaseTemplate)));
                layout.Items.ReplaceBy(x => x.PropertyName == nameof(LeadStatus.LeadStatusID),
                   new FieldSetConfiguration()
                   {
                       Label = LabelConfiguration.TextOnly("Find an existing Lead Status or create a new one..."),
                       Layout = FieldSetLayout.Anchor,
                       Items = new List<LayoutFieldConfiguration>()
                       {
                            FieldConfiguration.Auto(nameof(LeadStatus.LeadStatusID)).WithSize(SizeConfiguration.Anchor95)
                       }
                   });
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// Edit state for the phase-scoped grid, paired with EditForLeadPhaseForm.
        /// </summary>
        public virtual StateConfiguration EditForLeadPhase
        {
            get
            {
                var state = RunAdjustment(base.Edit);
                state.Command = "EDITFORLEADPHASE";
                state.LayoutCommand = "EDITFORLEADPHASEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }

        /// <summary>
        /// Base edit form minus the LeadPhaseID field, with focus marked on the first focusable
        /// item.
        /// </summary>
        public virtual LayoutConfiguration EditForLeadPhaseForm
        {
            get
            {
                var layout = RunAdjustment(base.EditForm);
                layout.LayoutCommand = "EDITFORLEADPHASEFORM";
                layout.Items.RemoveBy(nameof(LeadStatus.LeadPhaseID));
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }
        /// <summary>
        /// Phase-scoped delete, labelled "Remove" like DeleteForLeadStatusType.
        /// </summary>
        public virtual ActionConfiguration DeleteForLeadPhase
        {
            get
            {
                var action = RunAdjustment(base.Delete);
                action.Command = "DELETEFORLEADPHASE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        #endregion

        #region Simple View Behaviors (columns, toolbars, form fields)

        /// <summary>
        /// Columns are added in display order with pixel widths. The three key columns get width 0,
        /// and Title is the widest at 240. The scoped grid forms later remove a title column from
        /// this set by name.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList c = new FastColumnList();
                c.Add(nameof(LeadStatus.Title), 240);
                c.Add(nameof(LeadStatus.LeadStatusID), 0);
                c.Add(nameof(LeadStatus.Full.LeadPhaseTitle), 120);
                c.Add(nameof(LeadStatus.LeadPhaseID), 0);
                c.Add(nameof(LeadStatus.Full.LeadStatusTypeTitle), 120);
                c.Add(nameof(LeadStatus.LeadStatusTypeID), 0);
                c.Add(nameof(LeadStatus.Code), 120);
                c.Add(nameof(LeadStatus.DaysTillStalled), 120);
                c.Add(nameof(LeadStatus.DaysTillFailed), 120);
                c.Add(nameof(LeadStatus.Order), 120);
                c.Add(nameof(LeadStatus.IsMilestone), 99);
                c.Add(nameof(LeadStatus.Active), 54);
                return c;
            }
        }

        public override string GridLabelText { get { return "Lead Statuses"; } }

        /// <summary>
        /// Ascending by Order. The scoped forms call AdjustGridSort only when their InitialSort is
        /// still null.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy() { PropertyName = nameof(LeadStatus.Order), Direction = SortDirection.Ascending };
            }
        }

        /// <summary>
        /// Starts from the base toolbar and places an Active-column boolean picklist filter
        /// directly after the text search box.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var x = base.GridTopToolbar();
            x.InsertAfter(t => t.Type == ToolbarItemType.TextSearch,
                ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), nameof(Active), PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));
            return x;
        }

        public override string EditFormTitle { get { return "Edit Lead Status: {{Title}}"; } }

        /// <summary>
        /// Takes OverrideNewFormItems when set, otherwise NewFormFields passed through
        /// AdjustNewFormItems. It then appends one 400px-high tab holding three subviews filtered
        /// by FORLEADSTATUS and the modifiable tab keyed on LeadStatusID. Any change to
        /// NewFormFields therefore also changes the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                return (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields)).Modify(e =>
                {
                    e.Add(new TabConfiguration()
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            SubviewConfiguration.SimpleAsFit("Belongs to Lead Workflow Configurations", typeof(LeadWorkflowConfigurationJoinLeadStatusView), "FORLEADSTATUS"),
                            SubviewConfiguration.SimpleAsFit("Lead Status Logs", typeof(LeadStatusLogView), "FORLEADSTATUS"),
                            SubviewConfiguration.SimpleAsFit("Lead Status Reasons", typeof(LeadStatusReasonView), "FORLEADSTATUS"),
                            GetModifiableTab(nameof(LeadStatus.LeadStatusID)),
                        }
                    });
                });
            }
        }
        /// <summary>
        /// Copies NewFormAdditionalDataFields and adds the four audit fields and both joined
        /// titles, each only if not already present, so no name appears twice. With the current
        /// single-entry base list, the result has seven names, starting with LeadStatusID.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var x = NewFormAdditionalDataFields;
                List<string> l = x.ToList();
                if (!l.Contains(nameof(Platform.Application.LeadStatus.Created))) { l.Add(nameof(Platform.Application.LeadStatus.Created)); }
                if (!l.Contains(nameof(Platform.Application.LeadStatus.CreatedBy))) { l.Add(nameof(Platform.Application.LeadStatus.CreatedBy)); }
                if (!l.Contains(nameof(Platform.Application.LeadStatus.Modified))) { l.Add(nameof(Platform.Application.LeadStatus.Modified)); }
                if (!l.Contains(nameof(Platform.Application.LeadStatus.ModifiedBy))) { l.Add(nameof(Platform.Application.LeadStatus.ModifiedBy)); }
                if (!l.Contains(nameof(Platform.Application.LeadStatus.Full.LeadPhaseTitle))) { l.Add(nameof(Platform.Application.LeadStatus.Full.LeadPhaseTitle)); }
                if (!l.Contains(nameof(Platform.Application.LeadStatus.Full.LeadStatusTypeTitle))) { l.Add(nameof(Platform.Application.LeadStatus.Full.LeadStatusTypeTitle)); }
                x = l.ToArray();
                return x;
            }
        }

        public override string NewFormTitle { get { return "Add Lead Status"; } }

        /// <summary>
        /// Field order here is the order of the new form. EditFormFields reuses this list, and the
        /// scoped new and edit forms remove one foreign-key field from it.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(LeadStatus.LeadPhaseID)),
                    FieldConfiguration.Auto(nameof(LeadStatus.LeadStatusTypeID)),
                    FieldConfiguration.Auto(nameof(LeadStatus.Code)),
                    FieldConfiguration.Auto(nameof(LeadStatus.Title)),
                    FieldConfiguration.Auto(nameof(LeadStatus.DaysTillStalled)),
                    FieldConfiguration.Auto(nameof(LeadStatus.DaysTillFailed)),
                    FieldConfiguration.Auto(nameof(LeadStatus.Order)),
                    FieldConfiguration.Auto(nameof(LeadStatus.IsMilestone)),
                    FieldConfiguration.Auto(nameof(LeadStatus.Active)),
                };
            }
        }
        

        /// <summary>
        /// LeadStatusID is carried as extra form data because it is not among NewFormFields.
        /// EditFormAdditionalDataFields starts from this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[]
                {
                    nameof(LeadStatus.LeadStatusID)
                };
            }
        }

        #endregion
    }
}
