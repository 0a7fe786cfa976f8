/*
 * Configures how sub roles are shown and edited: the attributed properties describe each data
 * field, and the overrides at the end supply grid columns, sort, titles and form fields. The
 * States region builds two parallel chains, one opened from an application role type and one from
 * a role. In each chain a grid state names its form through LayoutCommand. That form's toolbar,
 * context menu and double-click point at the New, Edit and Delete states of the same chain by
 * property name. Those states in turn name their own forms, so every command string and
 * property-name string must stay in step with the properties declared here. Each state and form
 * starts from a base configuration passed through RunAdjustment and is then renamed and trimmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Sql = Galsanex.Platform.Application.Data;
using Linq = Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Provides views for the SubRole table.
    /// </summary>
    public class SubRoleView : CrudViewBaseSimple<SubRole, SubRole.Full, SubRole.App, Sql.tw_SubRole, Guid>
    {
        /// <summary>
        /// Remove new/delete from main Sub Roles form.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            // The main grid gets no New or Delete buttons; the relationship forms below rename
            // these two entries to their own New and Delete states.
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.RemoveBy("Delete");

            return layout;
        }

        /// <summary>
        /// Hide some defaults.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // RoleID is taken off the edit form; RoleTitle stays available as data because
            // EditFormAdditionalDataFields adds it.
            layout.Items.RemoveBy("RoleID");

            // The lambda casts with `as` and calls WithTemplate straight away, so it assumes the
            // matched item is a FieldConfiguration; the item is shown through the
            // {{ApplicationRoleTypeTitle}} template and its ID field is removed next.
            layout.Items.ChangeBy("ApplicationRoleTypeTitle",
                x => (x as FieldConfiguration).WithTemplate("{{ApplicationRoleTypeTitle}}"));
            layout.Items.RemoveBy("ApplicationRoleTypeID");

            // Title is shown through the {{Title}} template on the edit form, just as the type
            // title above.
            layout.Items.ChangeBy("Title", 
                x => (x as FieldConfiguration).WithTemplate("{{Title}}"));

            return layout;
        }

        #region Fields

        /// <summary>
        /// SubRoleID field definition.
        /// </summary>
        [PrimaryKey] 
        [NewValue(NewValue.SpecialValue.NextID)] 
        [IsRequired]
        [NiceName("Sub Role")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid SubRoleID { get; set; }

        /// <summary>
        /// RoleID field definition.
        /// </summary>
        [PicklistField(PicklistName = typeof (Role.RolePickList), Mode = PicklistMode.Lookup)]
        [ForeignKey(typeof(Role), "Title", "RoleTitle", "Role")]
        [IsRequired]
        [NiceName("Role")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid RoleID { get; set; }

        /// <summary>
        /// RoleTitle field definition.
        /// </summary>
        [NiceName("Role")]
        [DataField]
        [Sortable]
        [Searchable]
        public string RoleTitle { get; set; }

        /// <summary>
        /// ApplicationRoleTypeID field definition.
        /// </summary>
        [PicklistField(PicklistName = typeof (ApplicationRoleType.ApplicationRoleTypePickList), Mode = PicklistMode.Lookup)]
        [ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
        [NiceName("Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ApplicationRoleTypeID { get; set; }

        /// <summary>
        /// ApplicationRoleTypeTitle field definition.
        /// </summary>
        [NiceName("Application Role Type")]
        [DataField]
        [Sortable]
        [Searchable]
        public string ApplicationRoleTypeTitle { get; set; }

        /// <summary>
        /// Title field definition.
        /// </summary>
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
        /// Priority field definition.
        /// </summary>
        [IsRequired]
        [NiceName("Priority")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int Priority { get; set; }

        /// <summary>
        /// Created field definition.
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
        /// CreatedBy field definition.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Modified field definition.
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
        /// ModifiedBy field definition.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion


        #region States

        /// <summary>
        /// View Sub Roles of Application Role Type
        /// </summary>
        public virtual StateConfiguration ForApplicationRoleType
        {
            // Lists the sub roles tied to one application role type; its LayoutCommand must equal
            // the LayoutCommand set in ForApplicationRoleTypeForm.
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORAPPLICATIONROLETYPE";
                config.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";
                // Rows are loaded by invoking GetByApplicationRoleTypeID on SubRole.App instead of
                // the base grid method.
                config.Method = MethodConfiguration.MethodInvoke(typeof(SubRole.App), "GetByApplicationRoleTypeID");
                // Names the property on this view that is matched against the record the grid is
                // opened for.
                config.OperatingOnTypeMatchPropertyName = "ApplicationRoleTypeID";

                return config;
            }
        }

        /// <summary>
        /// ViewLayout for selecting Sub Roles of an Application Role Type.
        /// </summary>
        public virtual LayoutConfiguration ForApplicationRoleTypeForm
        {
            get
            {
                // Starts from the base grid form and retargets it so it pairs with the
                // FORAPPLICATIONROLETYPE state.
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORAPPLICATIONROLETYPEFORM";

                // Only items that are GridConfiguration instances are changed; the lambda returns
                // the same grid object after editing it in place.
                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;

                    // The application role type title column is dropped from this grid; the role
                    // title column stays.
                    grid.ColumnSetup.RemoveBy("ApplicationRoleTypeTitle");

                    // The context menu's Delete entry now runs DeleteForApplicationRoleType and
                    // reads "Remove".
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForApplicationRoleType";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-clicking a row opens EditForApplicationRoleType rather than the plain
                    // Edit state.
                    grid.DoubleClickPropertyName = "EditForApplicationRoleType";
                    // The new entry is inserted before the original Edit entry is retitled; since
                    // its PropertyName is EditForApplicationRoleType, the ChangeBy below matches
                    // only the original "Edit" entry.
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration() { PropertyName = "EditForApplicationRoleType", Title = "Edit " });

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return grid;
                });

                // The toolbar's New button is pointed at NewForApplicationRoleType so new records
                // are created through that state.
                form.TopToolbar.ChangePropertyName("New", "NewForApplicationRoleType");
                // A default sort is applied only when the base form did not already set one, so an
                // existing InitialSort is kept.
                if (form.InitialSort == null)
                    AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForApplicationRoleType");
                form.Label = LabelConfiguration.TextOnly("Sub Roles");
                // The bottom toolbar can be null, so it is checked before the Tree entry is
                // removed.
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                // Focus is chosen after all item changes so it reflects the final layout.
                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// NewForApplicationRoleType template.
        /// </summary>
        [TemplateField]
        // ReSharper disable once ConvertToAutoProperty
        public string NewForApplicationRoleTypeTemplate
        {
            get
            {
                // The {{#with __view}} block switches the template context to __view, so {{Title}}
                // here is that object's Title, not the sub role's.
                return @"<div class='tw-info-header'>Add Sub Role to Application Role Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// Add Sub Role To Application Role Type
        /// </summary>
        public virtual StateConfiguration NewForApplicationRoleType
        {
            get
            {
                // Builds the create state for this chain and points it at
                // NewForApplicationRoleTypeForm through LayoutCommand.
                var config = RunAdjustment(New);
                config.Command = "NEWFORAPPLICATIONROLETYPE";
                config.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
                // The label has no text, only the add-new icon.
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }

        /// <summary>
        /// Add a subrole to an application role type.
        /// </summary>
        public virtual LayoutConfiguration NewForApplicationRoleTypeForm
        {
            get
            {
                // Starts from the base new form; its LayoutCommand is reset so it pairs with
                // NewForApplicationRoleType.
                var layout = RunAdjustment(NewForm);
                var copy = new ParameterMap("SubRoleTitle", "SubRoleTitle");
                layout.LayoutCommand = "NEWFORAPPLICATIONROLETYPEFORM";
                // The application role type field is removed from this form, so the user is not
                // asked for it here.
                layout.Items.RemoveBy("ApplicationRoleTypeID");

                layout.Label.Text = "Add Sub Role to Application Role Type";

                // The heading template is put at index 0 so it sits above every field.
                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForApplicationRoleTypeTemplate"));
                // The SubRoleID item is replaced by a fieldset that wraps the same field with an
                // explanatory label and Anchor95 width.
                layout.Items.ReplaceBy(x => x.PropertyName == "SubRoleID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Sub Role or create a new one..."),
                        Layout = FieldSetLayout.Standard,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("SubRoleID").WithSize(SizeConfiguration.Anchor95),
                        }
                    });

                // The toolbar's SaveNewAndContinue entry becomes SaveNewAndNew, and Enter is bound
                // to it.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                // Focus is worked out on the final item list, after the template and fieldset
                // changes above.
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// EditForApplicationRoleType StateConfiguration.
        /// </summary>
        public virtual StateConfiguration EditForApplicationRoleType
        {
            get
            {
                // The edit state for this chain; its LayoutCommand names
                // EditForApplicationRoleTypeForm.
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORAPPLICATIONROLETYPE";
                config.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }

        /// <summary>
        /// ViewLayout for editing a Sub Role via the Application Role Type relationship.
        /// </summary>
        public virtual LayoutConfiguration EditForApplicationRoleTypeForm
        {
            get
            {
                // Starts from the base edit form and removes ApplicationRoleTypeID from it.
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORAPPLICATIONROLETYPEFORM";
                form.Items.RemoveBy("ApplicationRoleTypeID");

                // focus is hard with this view so just focus the first 
                MarkFirstFocusField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// RemoveFromRole for ApplicationRoleType.
        /// </summary>
        public virtual ActionConfiguration DeleteForApplicationRoleType
        {
            get
            {
                // Reuses the base Delete action under a new command; setting Label.Text assumes
                // the base action has a label.
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORAPPLICATIONROLETYPE";
                config.Label.Text = "Remove";
                return config;
            }
        }

        /// <summary>
        /// View Sub Roles of Role
        /// </summary>
        public virtual StateConfiguration ForRole
        {
            // Same pattern as ForApplicationRoleType, keyed on RoleID; its LayoutCommand must
            // equal the one set in ForRoleForm.
            get
            {
                var config = RunAdjustment(Grid);
                config.Command = "FORROLE";
                config.LayoutCommand = "FORROLEFORM";
                // Rows come from GetByRoleID on SubRole.App.
                config.Method = MethodConfiguration.MethodInvoke(typeof(SubRole.App), "GetByRoleID");
                config.OperatingOnTypeMatchPropertyName = "RoleID";

                return config;
            }
        }

        /// <summary>
        /// ViewLayout for selecting Sub Roles of a Role.
        /// </summary>
        public virtual LayoutConfiguration ForRoleForm
        {
            get
            {
                // Mirrors ForApplicationRoleTypeForm with Role names; keep the two in step when
                // changing either.
                var form = RunAdjustment(GridForm);
                form.LayoutCommand = "FORROLEFORM";

                form.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;

                    // Here the role title column is dropped and the application role type title
                    // column stays.
                    grid.ColumnSetup.RemoveBy("RoleTitle");

                    // Delete becomes DeleteForRole titled "Remove", a property defined below.
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForRole";
                        x.Title = "Remove";
                        return x;
                    });
                    // Double-click and the inserted menu entry both open EditForRole; the retitle
                    // below still matches only the original "Edit" entry.
                    grid.DoubleClickPropertyName = "EditForRole";
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit",
                        new ContextMenuConfiguration() { PropertyName = "EditForRole", Title = "Edit " });

                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";
                        return x;
                    });

                    return grid;
                });

                // New and Delete on the top toolbar are renamed to this chain's states; the sort
                // is added only when none is set.
                form.TopToolbar.ChangePropertyName("New", "NewForRole");
                if (form.InitialSort == null)
                    AdjustGridSort(form);

                form.TopToolbar.ChangePropertyName("Delete", "DeleteForRole");
                form.Label = LabelConfiguration.TextOnly("Sub Roles");
                // The bottom toolbar may be null, so it is checked before removing Tree.
                if (form.BottomToolbar != null)
                    form.BottomToolbar.RemoveBy("Tree");

                form.FocusPropertyName = FirstFocusableField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// NewForRole template.
        /// </summary>
        [TemplateField]
        // ReSharper disable once ConvertToAutoProperty
        public string NewForRoleTemplate
        {
            get
            {
                // As in the application role type template, {{Title}} is read from the __view
                // context.
                return @"<div class='tw-info-header'>Add Sub Role to Role <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// Add Sub Role To Role
        /// </summary>
        public virtual StateConfiguration NewForRole
        {
            get
            {
                // The create state for the role chain, pointing at NewForRoleForm with an
                // icon-only label.
                var config = RunAdjustment(New);
                config.Command = "NEWFORROLE";
                config.LayoutCommand = "NEWFORROLEFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return config;
            }
        }

        /// <summary>
        /// Add a subrole to a role.
        /// </summary>
        public virtual LayoutConfiguration NewForRoleForm
        {
            get
            {
                // Same steps as NewForApplicationRoleTypeForm, except that RoleID is removed and
                // the role template is inserted.
                var layout = RunAdjustment(NewForm);
                var copy = new ParameterMap("SubRoleTitle", "SubRoleTitle");
                layout.LayoutCommand = "NEWFORROLEFORM";
                layout.Items.RemoveBy("RoleID");

                layout.Label.Text = "Add Sub Role to Role";

                layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForRoleTemplate"));
                // The SubRoleID item is wrapped in a labelled fieldset sized Anchor95.
                layout.Items.ReplaceBy(x => x.PropertyName == "SubRoleID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Sub Role or create a new one..."),
                        Layout = FieldSetLayout.Standard,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.Auto("SubRoleID").WithSize(SizeConfiguration.Anchor95),
                        }
                    });

                // Enter triggers SaveNewAndNew, the renamed SaveNewAndContinue entry.
                layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                layout.TopToolbar.SetEnter("SaveNewAndNew");
                layout.FocusPropertyName = FirstFocusableField(layout.Items);
                return layout;
            }
        }

        /// <summary>
        /// EditForRole StateConfiguration.
        /// </summary>
        public virtual StateConfiguration EditForRole
        {
            get
            {
                // The edit state for the role chain; its LayoutCommand names EditForRoleForm.
                var config = RunAdjustment(Edit);
                config.Command = "EDITFORROLE";
                config.LayoutCommand = "EDITFORROLEFORM";
                config.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return config;
            }
        }

        /// <summary>
        /// ViewLayout for editing a Sub Role via the Role relationship.
        /// </summary>
        public virtual LayoutConfiguration EditForRoleForm
        {
            get
            {
                // The base edit form with RoleID removed; focus goes to the first field through
                // MarkFirstFocusField.
                var form = RunAdjustment(EditForm);
                form.LayoutCommand = "EDITFORROLEFORM";
                form.Items.RemoveBy("RoleID");

                // focus is hard with this view so just focus the first 
                MarkFirstFocusField(form.Items);

                return form;
            }
        }

        /// <summary>
        /// RemoveFromRole for Role.
        /// </summary>
        public virtual ActionConfiguration DeleteForRole
        {
            get
            {
                // Base Delete action under the DELETEFORROLE command, relabelled "Remove".
                var config = RunAdjustment(Delete);
                config.Command = "DELETEFORROLE";
                config.Label.Text = "Remove";
                return config;
            }
        }



        #endregion


        #region FIELD-BASED CONFIGURATIONS


        /// <summary>
        /// GridColumns.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                // Columns are added in display order with their widths; each ID column follows its
                // title column and is given width 0.
                var list = new FastColumnList();
                list.Add("Title",  240);
                list.Add("SubRoleID",  0);
                list.Add("RoleTitle",  120);
                list.Add("RoleID",  0);
                list.Add("ApplicationRoleTypeTitle",  120);
                list.Add("ApplicationRoleTypeID",  0);
                list.Add("Priority",  120);

                return list;
            }
        }

        /// <summary>
        /// GridLabelText
        /// </summary>
        public override string GridLabelText
        {
            get
            {
                return "Sub Roles";
            }
        }

        /// <summary>
        /// GridInitialSort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                // The grid is sorted by Title, A to Z, when first shown.
                return new SortBy()
                {
                    PropertyName = "Title",
                    Direction = SortDirection.Ascending,
                };
            }
        }

        /// <summary>
        /// EditFormTitle.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                // {{Title}} is filled from the record being edited.
                return "Edit Sub Role: {{Title}}";
            }
        }

        /// <summary>
        /// EditFormFields.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems wins when not null; otherwise the new form fields are
                // passed through AdjustNewFormItems. A modifiable fieldset for SubRoleID is then
                // appended, giving RoleID, ApplicationRoleTypeID, Title, Priority and the fieldset
                // before AdjustEditForm removes the two ID fields.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                fields.Add(GetModifiableFieldset("SubRoleID"));
                return fields;
            }
        }

        /// <summary>
        /// EditFormAdditionalDataFields.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's data fields; with the values defined here that is
                // only SubRoleID.
                var fields = NewFormAdditionalDataFields;

                // Each Contains check keeps a name from appearing twice, so the result here is
                // SubRoleID followed by the six names below, seven entries in all.
                var list = fields.ToList();

                if (!list.Contains("Created")) list.Add("Created");
                if (!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                if (!list.Contains("RoleTitle")) list.Add("RoleTitle");
                if (!list.Contains("ApplicationRoleTypeTitle")) list.Add("ApplicationRoleTypeTitle");

                fields = list.ToArray();

                return fields;
            }
        }

        /// <summary>
        /// NewFormTitle.
        /// </summary>
        public override string NewFormTitle
        {
            get
            {
                return "Add Sub Role";
            }
        }

		/// <summary>
		/// NewFormFields.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// A new list is built on every read, so callers that add to it, as EditFormFields
				// does, do not change later results.
				return new List<LayoutFieldConfiguration>()
				{
                    FieldConfiguration.Auto("RoleID"),
                    FieldConfiguration.Auto("ApplicationRoleTypeID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Priority"),
				};
			}
		}

        /// <summary>
        /// NewFormAdditionalDataFields.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // SubRoleID is sent as extra data on the new form, and it is also the first entry
                // of the edit form's extra data.
                return new[] {"SubRoleID"};
            }
        }

        #endregion
    }
}
