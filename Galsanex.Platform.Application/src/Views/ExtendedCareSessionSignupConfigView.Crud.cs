/*
 * Describes how extended care session signup config records appear in the admin UI. Attributes on
 * each property set labels, defaults, length limits, and search and sort flags. The state, layout
 * and grid members build screens from the base view's configurations. The "ForExtendedCareSession"
 * states and layouts reuse the base grid, new, edit and delete configurations for a list scoped to
 * one parent session. Each state names its layout through a LayoutCommand string that must equal
 * that layout's own LayoutCommand. The edit form is built from the new form's fields and data
 * fields, so changes to NewFormFields and NewFormAdditionalDataFields carry into editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application.Views
{
    public partial class ExtendedCareSessionSignupConfigView
    {

        #region "Remote Fields"


        /// <summary>
        /// Each read builds a fresh ExtendedCareSessionSignupConfig and returns its
        /// GetSystemClassId result, so the value depends on the record type and not on this row.
        /// The empty setter discards anything bound to it.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get
            {
                ExtendedCareSessionSignupConfig extendedcaresessionsignupconfigInstance = new ExtendedCareSessionSignupConfig();
                return extendedcaresessionsignupconfigInstance.GetSystemClassId();
            }
            set { }
        }
        #endregion

        #region "Local Fields"


        /// <summary>
        /// Record key. New rows get it from the RequestValue special value instead of a literal
        /// default, and it is marked Hidden and Disabled. The new-for-session form wraps this field
        /// in a find-or-create fieldset.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.RequestValue)]
        [IsRequired]
        [NiceName("Extended Care Session Signup Config")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ExtendedCareSessionSignupConfigID { get; set; }

        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual String Title { get; set; }

        [NiceName("Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(2000)]
        [NewValue("")]
        [IsTextArea]
        public virtual String Description { get; set; }

        /// <summary>
        /// Links the config to its parent session. The ForeignKey attribute names the session's
        /// Title as the display column and ExtendedCareSessionTitle as the property that receives
        /// it. The session-scoped forms remove this field, and their states match it to the parent
        /// through OperatingOnTypeMatchPropertyName.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSession.ExtendedCareSessionPickList), Mode = PicklistMode.PrimaryKey)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Extended Care Session")]
        [IsRequired]
        [NiceName("Extended Care Session")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ExtendedCareSessionID { get; set; }

        /// <summary>
        /// Display companion of ExtendedCareSessionID, filled through the ForeignKey mapping above.
        /// It is dropped from the session-scoped grids and appended to the edit form's data fields.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Extended Care Session")]
        public string ExtendedCareSessionTitle { get; set; }

        /// <summary>
        /// Holds the key of a config picklist entry (PrimaryKey mode). The subview forms render the
        /// same picklist as a radio group and tie the ByDay checkboxes to the value "Selected
        /// Days", so the picklist keys and that literal must stay in step.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExtendedCareSessionSignupConfig.ExtendedCareSessionSignupConfigPickList), Mode = PicklistMode.PrimaryKey)]
        [IsRequired]
        [NiceName("Signup Model Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual String SignupModelCode { get; set; }

        /// <summary>
        /// Position of the config within its session; GridInitialSort orders the grid by this value
        /// ascending.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual int Order { get; set; }

        /// <summary>
        /// New records default to true; the Active picklist filter added in GridTopToolbar works on
        /// this property.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Set to the current time on new records and shown disabled. It reaches the edit form
        /// through EditFormAdditionalDataFields, not the visible field list.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentTimestamp)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.CurrentTimestamp)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }



        #endregion


        #region "StateConfigurations"


        /// <summary>
        /// Grid state for the configs of one session. Rows come from
        /// App.GetByExtendedCareSessionID, and OperatingOnTypeMatchPropertyName pairs each row's
        /// ExtendedCareSessionID with the parent. LayoutCommand selects ForExtendedCareSessionForm.
        /// </summary>
        public virtual StateConfiguration ForExtendedCareSession
        {
            get
            {
                var state = RunAdjustment(this.Grid);
                state.Command = "FOREXTENDEDCARESESSION";
                state.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(ExtendedCareSessionSignupConfig.App), "GetByExtendedCareSessionID");
                state.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionID";
                return state;
            }
        }



        /// <summary>
        /// New state for the session-scoped grid. Null label text leaves only the add icon, and
        /// LayoutCommand selects NewForExtendedCareSessionForm.
        /// </summary>
        public virtual StateConfiguration NewForExtendedCareSession
        {
            get
            {
                var state = RunAdjustment(this.New);
                state.Command = "NEWFOREXTENDEDCARESESSION";
                state.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Edit state reached by double-clicking a row or using the added context item; it opens
        /// EditForExtendedCareSessionForm.
        /// </summary>
        public virtual StateConfiguration EditForExtendedCareSession
        {
            get
            {
                var state = RunAdjustment(this.Edit);
                state.Command = "EDITFOREXTENDEDCARESESSION";
                state.LayoutCommand = "EDITFOREXTENDEDCARESESSIONFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }


        /// <summary>
        /// Base delete action under a session-specific command, labelled "Remove". Both
        /// session-scoped grid layouts reach it by this property name.
        /// </summary>
        public virtual ActionConfiguration DeleteForExtendedCareSession
        {
            get
            {
                var action = RunAdjustment(this.Delete);
                action.Command = "DELETEFOREXTENDEDCARESESSION";
                action.Label.Text = "Remove";
                return action;
            }
        }
        #endregion


        #region "LayoutConfiguration"


        /// <summary>
        /// Reworks the base grid layout for the session-scoped list: every GridConfiguration item
        /// is rewired to the ForExtendedCareSession states, and the toolbar items are renamed to
        /// match.
        /// </summary>
        public virtual LayoutConfiguration ForExtendedCareSessionForm
        {
            get
            {
                var layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "FOREXTENDEDCARESESSIONFORM";
                layout.Items.ChangeBy(
                    a => (a as GridConfiguration) != null,
                    a =>
                    {
                        var grid = a as GridConfiguration;
                        // The session title column is removed because every row belongs to the
                        // same session.
                        grid.ColumnSetup.RemoveBy("ExtendedCareSessionTitle");
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Delete",
                            x =>
                            {
                                x.PropertyName = "DeleteForExtendedCareSession";
                                x.Title = "Remove";
                                return x;
                            });
                        grid.DoubleClickPropertyName = "EditForExtendedCareSession";
                        // The new edit item is inserted after the base Edit item before that item
                        // is retitled. The retitle predicate matches only PropertyName "Edit", so
                        // the inserted item keeps its "Edit " title.
                        grid.ContextMenu.InsertAfter(
                            x => x.PropertyName == "Edit",
                            new ContextMenuConfiguration { PropertyName = "EditForExtendedCareSession", Title = "Edit " });
                        grid.ContextMenu.ChangeBy(
                            x => x.PropertyName == "Edit",
                            x =>
                            {
                                x.Title = "Edit Relationship to ";
                                return x;
                            });
                        return grid;
                    });
                layout.TopToolbar.ChangePropertyName("New", "NewForExtendedCareSession");
                // A default sort is applied only when the layout has no InitialSort, so an
                // existing one is kept.
                if (layout.InitialSort == null) AdjustGridSort(layout);
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForExtendedCareSession");
                layout.Label = LabelConfiguration.TextOnly("Extended Care Session Signup Configs");
                // BottomToolbar can be null, so the Tree item is removed only when a bottom
                // toolbar exists.
                if (layout.BottomToolbar != null)
                    layout.BottomToolbar.RemoveBy("Tree");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);


                return layout;

            }
        }







        /// <summary>
        /// Form for adding a config under a session, derived from the base new form.
        /// </summary>
        public virtual LayoutConfiguration NewForExtendedCareSessionForm
        {
            get
            {
                var layout = RunAdjustment(this.NewForm);
                var pm = new ParameterMap("ExtendedCareSessionSignupConfigTitle", "ExtendedCareSessionSignupConfigTitle");
                layout.LayoutCommand = "NEWFOREXTENDEDCARESESSIONFORM";
                // The session picker is removed because the state that opens this form is already
                // scoped to one session.
                layout.Items.RemoveBy("ExtendedCareSessionID");

                layout.Label.Text = "Add Extended Care Session Signup Config to Extended Care Session";
                // The header template goes first; NewForExtendedCareSessionTemplate fills in the
                // Title from the __view context.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExtendedCareSessionTemplate"));

                // The key field is swapped for a vertical fieldset that holds the same key field
                // at Anchor95 size under a find-or-create label.
                layout.Items.ReplaceBy(
                    x => x.PropertyName == "ExtendedCareSessionSignupConfigID",
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Extended Care Session Signup Config or create a new one..."),
                            Layout = FieldSetLayout.Vertical,
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("ExtendedCareSessionSignupConfigID").WithSize(SizeConfiguration.Anchor95),
                            }
                        });

                // Save-and-continue becomes save-and-new, and Enter is then bound to that renamed
                // action.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;

            }
        }

        /// <summary>
        /// Base edit form minus the session picker, with the first focusable field marked.
        /// </summary>
        public virtual LayoutConfiguration EditForExtendedCareSessionForm
        {
            get
            {
                var layout = RunAdjustment(this.EditForm);
                layout.LayoutCommand = "EDITFOREXTENDEDCARESESSIONFORM";
                layout.Items.RemoveBy("ExtendedCareSessionID");
                MarkFirstFocusField(layout.Items);

                return layout;

            }
        }


        #endregion


        #region "TemplateFields"






        /// <summary>
        /// Handlebars-style markup: the {{#with __view}} block reads Title from the __view context
        /// and shows it in bold.
        /// </summary>
        [TemplateField()]
        public String NewForExtendedCareSessionTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Extended Care Session Signup Config to Extended Care Session <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        #endregion


        #region "GridConfigurations"


        /// <summary>
        /// Column order and widths; the two key columns are listed with width 0.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add("Title", 240);
                columns.Add("ExtendedCareSessionSignupConfigID", 0);
                columns.Add("Description", 120);
                columns.Add("ExtendedCareSessionTitle", 120);
                columns.Add("ExtendedCareSessionID", 0);
                columns.Add("SignupModelCode", 120);
                columns.Add("Order", 120);
                columns.Add("Active", 54);

                return columns;
            }
        }
        public override string GridLabelText
        {
            get
            {
                return "Extended Care Session Signup Configs";
            }
        }
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending };
            }
        }


        /// <summary>
        /// Adds an Active picklist filter right after the Sort item, with a data-awareness rule on
        /// Active (NotEquals, value true).
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var items = base.GridTopToolbar();
            items.InsertAfter(t => t.Type == ToolbarItemType.Sort, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active").WithDataAwareness(
                new DataAwareChangeConfiguration
                {
                    Type = DataAwareChangeTypeEnum.NotEquals,
                    PropertyName = "Active",
                    Value = true
                }));
            return items;
        }


        #endregion


        #region "EditFormConfiguration"


        public override String EditFormTitle
        {
            get
            {
                return "Edit Extended Care Session Signup Config: {{Title}}";
            }
        }
        /// <summary>
        /// Starts from OverrideNewFormItems when set, else from the adjusted NewFormFields. It then
        /// appends one tab holding three things: a custom-field subview mapped to this record's ID
        /// and SystemClassID, the signups under this config, and the modifiable tab.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                fields.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            SubviewConfiguration.SimpleAsFit("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT")
                                .WithMap(new String[]{"ExtendedCareSessionSignupConfigID","ParentID","SystemClassID","ParentSystemClassID"}),
                            SubviewConfiguration.SimpleAsFit("Extended Care Signups",typeof(ExtendedCareSignupView), "FOREXTENDEDCARESESSIONSIGNUPCONFIG"),
                            GetModifiableTab("ExtendedCareSessionSignupConfigID")
                        }
                    });
                return fields;
            }
        }

        /// <summary>
        /// Copies the new form's data fields, then appends the audit fields and
        /// ExtendedCareSessionTitle, each only if absent, so no name appears twice. With the three
        /// names from NewFormAdditionalDataFields, the result has eight entries.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var fields = NewFormAdditionalDataFields;
                var _fields = fields.ToList();
                if (!_fields.Contains("Created")) _fields.Add("Created");
                if (!_fields.Contains("CreatedBy")) _fields.Add("CreatedBy");
                if (!_fields.Contains("Modified")) _fields.Add("Modified");
                if (!_fields.Contains("ModifiedBy")) _fields.Add("ModifiedBy");
                if (!_fields.Contains("ExtendedCareSessionTitle")) _fields.Add("ExtendedCareSessionTitle");
                fields = _fields.ToArray();
                return fields;
            }
        }

        #endregion


        #region "NewFormConfiguration"


        public override String NewFormTitle
        {
            get
            {
                return "Add Extended Care Session Signup Config";
            }
        }
        /// <summary>
        /// Six visible fields in display order; EditFormFields reuses this list when no override is
        /// set.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return (
                    new List<LayoutFieldConfiguration> {
                   FieldConfiguration.Auto("Title"),
                   FieldConfiguration.Auto("Description"),
                   FieldConfiguration.Auto("ExtendedCareSessionID"),
                   FieldConfiguration.Auto("SignupModelCode"),
                   FieldConfiguration.Auto("Order"),
                   FieldConfiguration.Auto("Active")
                });
            }
        }
        /// <summary>
        /// Key, ParentView and SystemClassID travel with the form data without being visible
        /// fields; EditFormAdditionalDataFields extends this array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return (new String[] {"ExtendedCareSessionSignupConfigID",
                        "ParentView",
                        "SystemClassID"
                       });
            }
        }
        #endregion
    }
}
