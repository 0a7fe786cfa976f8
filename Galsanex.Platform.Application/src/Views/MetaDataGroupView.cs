/*
 * Configures the admin screens for metadata groups, shown to users as "Custom Forms": a grid, an
 * add form, an edit form with related-record tabs, and a test-and-preview page. Toolbar items are
 * referred to by property name: the grid's "Copy" item refers to the Copy property and the edit
 * form's "TestAndPreview" item refers to TestAndPreview. TestAndPreview's layout command
 * "TESTANDPREVIEWFORM" matches the one declared by TestAndPreviewForm. Each Adjust* override takes
 * a layout, rewrites its labels, toolbars, columns and tabs in place, and returns it. The edit
 * form's fields are the new-form items plus one tab of related-record subviews.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Platform.Application.Data;

    /// <summary>
    /// The data-field properties below carry attributes such as PrimaryKey, DataField, NewValue and
    /// Disabled; the Guid type argument matches the Guid type of MetaDataGroupID.
    /// </summary>
    public class MetaDataGroupView : CrudViewBaseSimple<MetaDataGroup, MetaDataGroup.Full, MetaDataGroup.App, tw_MetaDataGroup, Guid>
    {
        #region Toolbar

        /// <summary>
        /// Every read builds a fresh configuration object, so changing one result never affects
        /// another. The command "TESTANDPREVIEW" switches to the layout "TESTANDPREVIEWFORM" and
        /// loads the record through MetaDataGroup.App.Get.
        /// </summary>
        public StateConfiguration TestAndPreview
        {
            get
            {
                StateConfiguration config = new StateConfiguration();
                config.Command = "TESTANDPREVIEW";
                config.LayoutCommand = "TESTANDPREVIEWFORM";
                config.Method = MethodConfiguration.MethodInvoke(typeof(MetaDataGroup.App), nameof(MetaDataGroup.App.Get));
                config.Label = LabelConfiguration.TextAndIcon("Test and Preview", "tw-icon-quick-view");
                return config;
            }
        }

        /// <summary>
        /// Copy needs a selected row and runs only after the user answers Yes. It then passes the
        /// row's MetaDataGroupID to MetaDataGroup.App.Copy and is flagged as changing data.
        /// </summary>
        public ActionConfiguration Copy
        {
            get
            {
                ActionConfiguration config = new ActionConfiguration();
                config.Command = "COPY";
                config.CausesDataChange = true;
                config.Label = LabelConfiguration.TextAndIcon("Copy", "tw-icon-copy");
                config.Selection = SelectionConfiguration.RequiredAndEnableOn();
                config.DataFields = new List<string> { "MetaDataGroupID" };
                config.Confirmation = new ConfirmationConfiguration {
                    Title = "Copy Metadata Group",
                    Message = "Are you sure you want to make a copy of this group?",
                    Type = ConfirmationType.Yes,
                };
                config.Method = MethodConfiguration.MethodInvoke(typeof(MetaDataGroup.App), nameof(MetaDataGroup.App.Copy));
                config.OperatingOnTypes = new List<Type> { typeof(MetaDataGroup) };
                return config;
            }
        }

        #endregion Toolbar
        #region Additional Pages

        /// <summary>
        /// The same MetaDataGroupDynamicForm subview appears twice, under the commands "GRID" and
        /// "GRIDPUBLICONLY", so the admin and public versions of a form are shown one above the
        /// other. Title is listed in DataFields because the label's {{Title}} placeholder reads it.
        /// </summary>
        public LayoutConfiguration TestAndPreviewForm
        {
            get
            {
                FormConfiguration config = new FormConfiguration();
                config.LayoutCommand = "TESTANDPREVIEWFORM";
                config.DataFields = new List<string> { "MetaDataGroupID", "Title" };
                config.Label = LabelConfiguration.TextOnly("Test and Preview Custom Form: {{Title}}");
                config.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close") };
                config.Items = new List<LayoutFieldConfiguration> {
                                           SubviewConfiguration.Simple("Admin Version", typeof(MetaDataGroupDynamicForm), "GRID"),
                                           FieldConfiguration.TemplateField("<br/><br/><i><b>Only Fields marked as Public are used to build this form</b></i>"),
                                           SubviewConfiguration.Simple("Public Version", typeof(MetaDataGroupDynamicForm), "GRIDPUBLICONLY"),
                };
                return config;
            }
        }

        #endregion Additional Pages
        #region Add/Edit Form Overrides

        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.Label.Text = "Custom Forms";
            // The "Copy" item is placed right after the toolbar item whose PropertyName is "New".
            // The string must match the Copy property's name.
            layout.TopToolbar.InsertAfter(item => item.PropertyName == "New", ToolbarItemConfiguration.Action("Copy"));
            GridConfiguration grid = layout.Items.GetFirstGrid();
            // GridColumns lists IsSystem with a width of 72, but this step removes that column
            // from the grid's first grid configuration.
            grid.ColumnSetup = grid.ColumnSetup.RemoveBy("IsSystem");
            return layout;
        }
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // The {{#with __view}} block resolves Title against the __view object, not against the
            // top-level data.
            layout.Label.Text = "Editing Custom Form: <b>{{#with __view}}{{Title}}{{/with}}</b>";
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("TestAndPreview"));
            layout.Items.ChangeTabTitle(typeof(MetaDataGroupItemView), "Fields in this Custom Form");
            // The fields tab is renamed and then moved to position 0, so it opens first. This
            // happens before any tabs below are removed.
            layout.Items.MoveTabTo(typeof(MetaDataGroupItemView), 0);
            TabConfiguration mainTab = layout.Items.GetFirstTabs();
            // Replaces the text "this Meta Data Group" with "this Custom Form" in the labels of
            // the first tab set. Fields with a null label or null label text are skipped.
            foreach (LayoutFieldConfiguration field in mainTab.Items)
            {
                if (field.Label != null && field.Label.Text != null)
                {
                    field.Label.Text = field.Label.Text.Replace("this Meta Data Group", "this Custom Form");
                }
            }
            layout.Size = SizeConfiguration.Box(1000, 800);
            // Hides related-record tabs by view type, even though EditFormFields declares them.
            layout.Items.RemoveTab(typeof(StudentView));
            layout.Items.RemoveTab(typeof(DonationView));
            layout.Items.RemoveTab(typeof(LeadInquiryView));
            layout.Items.RemoveTab(typeof(InquiryTemplateView));
            layout.Items.RemoveTab(typeof(InquiryView));
            layout.Items.RemoveTab(typeof(LeadEnrollmentConfigurationJoinProgramView));
            return layout;
        }

        /// <summary>
        /// This list is never null, so the ?? in EditFormFields never falls back to
        /// AdjustNewFormItems(NewFormFields). As a result, Title and Active sit side by side in one
        /// horizontal container at the top of the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                return new List<LayoutFieldConfiguration> {
                    ContainerConfiguration.Horizontal(
                        SizeConfiguration.Anchor100, 
                        new List<LayoutFieldConfiguration> {
                            FieldConfiguration.Auto(nameof(Title)), 
                            FieldConfiguration.CheckBox(nameof(Active)),
                    }),
                };
            }
        }

        public override string OverrideNewFormTitle
        {
            get
            {
                return "Add Custom Form";
            }
        }

        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // ChangeBy applies the lambda to the named toolbar item and expects the item back.
            // These two calls move the ENTER flag from SaveNewAndClose to SaveNewAndContinue.
            layout.TopToolbar.ChangeBy("SaveNewAndClose", x => { x.ENTER = false; return x; });
            layout.TopToolbar.ChangeBy("SaveNewAndContinue", x => { x.ENTER = true; return x; });
            return layout;
        }
        #endregion Add/Edit Form Overrides
        #region View Properties

        #region Data Fields

        /// <summary>
        /// The key gets its value from the NEW_PRIMARY_KEY special value. It is hidden and
        /// disabled, so users never type or change it.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NEW_PRIMARY_KEY)]
        [IsRequired]
        [NiceName("Custom Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid MetaDataGroupID { get; set; }
        /// <summary>
        /// Custom Form Title
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [Searchable]
        [NewValue("")]
        public virtual string Title { get; set; }
        /// <summary>
        /// Is this Meta Data Group used internally by JalmeVo and not appeariando on public pages?
        /// </summary>
        [NiceName("Is System")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool IsSystem { get; set; }
        /// <summary>
        /// Set to the current UTC time when a record is created, and disabled, so the form shows it
        /// but users cannot edit it.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UTC_NOW)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongTextDate)]
        public virtual DateTime Created { get; set; }
        /// <summary>
        /// Nullable and without a NewValue, so a new record starts with no creator id.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }
        /// <summary>
        /// Starts at the current UTC time like Created and is shown in the long text date format.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.UTC_NOW)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LongTextDate)]
        public virtual DateTime Modified { get; set; }
        /// <summary>
        /// Nullable and without a NewValue, so a new record starts with no modifier id.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        /// <summary>
        /// Active
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }
        #endregion Data Fields
        #region Grid
        /// <summary>
        /// FastColumnList is filled by a collection initializer with pairs of property name and
        /// width. MetaDataGroupID gets width 0.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns { get { return new FastColumnList { { nameof(Title), 240 }, { nameof(MetaDataGroupID), 0 }, { nameof(IsSystem), 72 } }; } }
        public override string GridLabelText { get { return "Meta Data Groups"; } }
        /// <summary>
        /// Rows are first sorted by Title, A to Z.
        /// </summary>
        public override Galsanex.Common.Lib.Linq.SortBy GridInitialSort { get { return new Galsanex.Common.Lib.Linq.SortBy { PropertyName = "Title", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending }; } }
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            List<ToolbarItemConfiguration> toolbar = base.GridTopToolbar();
            // Adds an Active filter after the first toolbar item of type PicklistFilter. Its last
            // argument, true.ToString(), is the string "True".
            toolbar.InsertAfter(t => t.Type == ToolbarItemType.PicklistFilter, ToolbarItemConfiguration.Picklist(
                typeof(ActiveColumnFilter), 
                nameof(Active), 
                PrimitiveType.Boolean, 
                "By Active Status", 
                120, 
                false, 
                true, 
                false, 
                true, 
                true.ToString()));
            return toolbar;
        }
        #endregion Grid
        #region Edit Form
        public override string EditFormTitle { get { return "Edit Meta Data Group: {{Title}}"; } }
        /// <summary>
        /// The subviews all use the command "FORMETADATAGROUP". The three "Lead Enrollment
        /// Configuration Join Programs" tabs share a title but map MetaDataGroupID to three
        /// different columns: ApplicationMetaDataGroupID, InquiryMetaDataGroupID and
        /// LeadMetaDataGroupID. Each tab therefore lists the join records that refer to this group
        /// in that role.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields => (this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields)).Union(new List<LayoutFieldConfiguration>
        {
            new TabConfiguration
            {
                // The tab set fills 95 percent of the width and has a height of 400.
                Size = SizeConfiguration.Anchor95AndHeight(400),
                Items = new List<LayoutFieldConfiguration>
                {
                    SubviewConfiguration.SimpleAsFit("Inquiry Templates", typeof(InquiryTemplateView), "FORMETADATAGROUP"),
                    SubviewConfiguration.SimpleAsFit("Meta Data Group Items", typeof(MetaDataGroupItemView), "FORMETADATAGROUP"),
                    SubviewConfiguration.SimpleAsFit("Lead Enrollment Configuration Join Programs", typeof(LeadEnrollmentConfigurationJoinProgramView), "FORMETADATAGROUP")
                        .WithMap(nameof(MetaDataGroupID), "ApplicationMetaDataGroupID"),
                    SubviewConfiguration.SimpleAsFit("Lead Enrollment Configuration Join Programs", typeof(LeadEnrollmentConfigurationJoinProgramView), "FORMETADATAGROUP")
                        .WithMap(nameof(MetaDataGroupID), "InquiryMetaDataGroupID"),
                    SubviewConfiguration.SimpleAsFit("Lead Enrollment Configuration Join Programs", typeof(LeadEnrollmentConfigurationJoinProgramView), "FORMETADATAGROUP")
                        .WithMap(nameof(MetaDataGroupID), "LeadMetaDataGroupID"),
                    SubviewConfiguration.SimpleAsFit("Students", typeof(StudentView), "FORMETADATAGROUP"),
                    SubviewConfiguration.SimpleAsFit("Reference Request Templates", typeof(ReferenceRequestTemplateView), "FORMETADATAGROUP"),
                    SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORMETADATAGROUP"),
                    SubviewConfiguration.SimpleAsFit("Donation Recur Templates", typeof(DonationRecurTemplateView), "FORMETADATAGROUP"),
                    SubviewConfiguration.SimpleAsFit("Inquiries", typeof(InquiryView), "FORMETADATAGROUP"),
                    GetModifiableTab(nameof(MetaDataGroupID)),
                }
            }
        }).ToList();
        /// <summary>
        /// Copies NewFormAdditionalDataFields and appends the four audit fields, each only if it is
        /// missing, so there are no duplicates. With the current new-form list the result is
        /// MetaDataGroupID, Created, CreatedBy, Modified, ModifiedBy.
        /// </summary>
        public override string[] EditFormAdditionalDataFields { get { var dfs = this.NewFormAdditionalDataFields; var l = dfs.ToList(); if (!l.Contains(nameof(Created))) l.Add(nameof(Created)); if (!l.Contains(nameof(CreatedBy))) l.Add(nameof(CreatedBy)); if (!l.Contains(nameof(Modified))) l.Add(nameof(Modified)); if (!l.Contains(nameof(ModifiedBy))) l.Add(nameof(ModifiedBy)); dfs = l.ToArray(); return dfs; } }
        #endregion Edit Form

        #region New Form
        public override string NewFormTitle { get { return "Add Meta Data Group"; } }
        /// <summary>
        /// IsSystem appears only in this list. In the shown code this list is used only as the
        /// fallback in EditFormFields, which is never reached.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration> {
                    FieldConfiguration.Auto(nameof(Title)),
                    FieldConfiguration.Auto(nameof(IsSystem)),
                    FieldConfiguration.Auto(nameof(Active)),
                };
            }
        }
        /// <summary>
        /// MetaDataGroupID is carried with the new form's data but is not one of its visible
        /// fields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields { get { return new[] { nameof(MetaDataGroupID) }; } }
        #endregion New Form

        #endregion View Properties
    }
}
