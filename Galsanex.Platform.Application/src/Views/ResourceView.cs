/*
 * Configures the admin CRUD screens for resources through a base view class: grid columns and
 * sort, new and edit form layouts, and per-field metadata given as attributes on the properties.
 * It also defines two sets of scoped screens, one keyed on ResourceTypeID and one on TemplateID.
 * Each set pairs a StateConfiguration with a LayoutConfiguration that shares its layout command
 * string. Grid menus and toolbars in those layouts are repointed at the scoped members by property
 * name, so those strings must stay equal to the member names here. The edit form reuses the
 * new-form layout and adds a tab of related subviews.
 */
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace Galsanex.Platform.Application.Views
{

    /// <summary>
    /// The last type argument, System.Guid, is the same type as the ResourceID key property
    /// declared below.
    /// </summary>
    public class ResourceView : CrudViewBaseSimple<Resource, /* IDTO */ Resource.Full, /* IPersistence */ Resource.App, /* DataContext */ Platform.Application.Data.tw_Resource, System.Guid>
    {
        /// <summary>
        /// A fixed column list with header overrides for the time and description columns.
        /// ResourceID is listed with width 0, as GridColumns does for its key columns; ContentID
        /// and TemplateTitle do not appear here, unlike in GridColumns.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                var gridColumns = new ColumnSetup
                {
                    GridColumnConfiguration.Simple("ResourceID", 0),
                    GridColumnConfiguration.Simple("ResourceTypeTitle", 200),
                    GridColumnConfiguration.Simple("Title", 200),
                    GridColumnConfiguration.Simple("DefaultSetupTime", 100, "Setup Time"),
                    GridColumnConfiguration.Simple("DefaultTeardownTime", 100, "Tear Down Time"),
                    GridColumnConfiguration.Simple("Description", 400, "Description"),
                };

                return gridColumns;
            }
        }

        /// <summary>
        /// EditFormFields adds a tab containing a ResourceJoinEventView subview; that tab entry is
        /// switched here to a SingleResourceCalendar with the POPULATE command. The call works on
        /// layout.Items, and the same layout instance is returned.
        /// </summary>
        public override Galsanex.Common.Admin.Views.LayoutConfiguration AdjustEditForm(Galsanex.Common.Admin.Views.LayoutConfiguration layout)
        {
            layout.Items.ChangeTabViewType(typeof(ResourceJoinEventView), typeof(SingleResourceCalendar), "POPULATE");
            return layout;
        }
        public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
        {
            // Each step runs on the list returned by the step before it. Starting from
            // NewFormFields (ResourceTypeID, ContentID, TemplateID, Title, Description,
            // DefaultSetupTime, DefaultTeardownTime), Title goes to index 0 and Description to
            // index 1, and then the type and content fields are grouped into one horizontal row.
            List<LayoutFieldConfiguration> myList0 = Fields.MoveTo("Title", 0).MoveTo("Description", 1).MoveIntoHorizontal(new Horizontal
                {
                    "ResourceTypeID", "ContentID"
                });
            // TemplateID gets a horizontal group of its own rather than sharing the row above.
            List<LayoutFieldConfiguration> myList2 = myList0.MoveIntoHorizontal(new Horizontal
                {
                    "TemplateID"
                });
            
            // The setup and teardown times end up side by side in the last group built here.
            return myList2.MoveIntoHorizontal(new Horizontal
                {
                    "DefaultSetupTime", "DefaultTeardownTime"
                });
        }

        /// <summary>
        /// The key gets a unique id as its new value and is hidden and disabled, so users never
        /// enter it. The two scoped new forms later replace its field with a fieldset that holds an
        /// auto field for this same property.
        /// </summary>
        [Galsanex.Common.Lib.Application.PrimaryKey]
        [Galsanex.Common.Lib.Application.NewValue(value: Galsanex.Common.Lib.Application.NewValue.SpecialValue.UniqueId)]
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Resource")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Hidden()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public virtual System.Guid ResourceID { get; set; }
        /// <summary>
        /// The value is chosen from the resource type picklist. The ForeignKey attribute links it
        /// to ResourceType's Title and names ResourceTypeTitle below as the companion display
        /// property. The property is required and is a non-nullable Guid, unlike ContentID and
        /// TemplateID.
        /// </summary>
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(ResourceType.ResourceTypePickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Edit)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(ResourceType), "Title", "ResourceTypeTitle", "ResourceType")]
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Resource Type")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        public virtual System.Guid ResourceTypeID { get; set; }
        /// <summary>
        /// Display companion named in the ForeignKey attribute above; unlike the key fields it is
        /// not virtual and not required. EditFormAdditionalDataFields requests it, and
        /// ForResourceTypeForm drops its grid column.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.Searchable()]
        [Galsanex.Common.Admin.Views.NiceName("Resource Type")]
        public string ResourceTypeTitle { get; set; }
        /// <summary>
        /// Optional reference with no picklist or foreign key attribute, so no title companion is
        /// declared for it.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Content")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        public virtual System.Guid? ContentID { get; set; }
        /// <summary>
        /// Optional counterpart of ResourceTypeID: same picklist and foreign key pattern, but
        /// nullable and without IsRequired. ForTemplate filters rows by this property.
        /// </summary>
        [Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Template.TemplatePickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Edit)]
        [Galsanex.Common.Lib.Application.ForeignKey(typeof(Template), "Title", "TemplateTitle", "Template")]
        [Galsanex.Common.Admin.Views.NiceName("Template")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        public virtual System.Guid? TemplateID { get; set; }
        /// <summary>
        /// Display companion for TemplateID. ForTemplateForm removes its grid column, and the edit
        /// form requests it as additional data.
        /// </summary>
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.Searchable()]
        [Galsanex.Common.Admin.Views.NiceName("Template")]
        public string TemplateTitle { get; set; }
        /// <summary>
        /// Required and limited to 100 characters. The grid sorts on it initially, and the
        /// {{Title}} placeholder in EditFormTitle reads it.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Title")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Lib.Application.StringLength(100)]
        [Galsanex.Common.Admin.Views.Searchable()]
        [Galsanex.Common.Lib.Application.NewValue(value: "")]
        public virtual string Title { get; set; }
        /// <summary>
        /// Rendered as a text area; unlike most fields it is not marked sortable or required.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Description")]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Searchable()]
        [Galsanex.Common.Lib.Application.NewValue(value: "")]
        [Galsanex.Common.Admin.Views.IsTextArea()]
        public virtual string Description { get; set; }
        /// <summary>
        /// The unit is minutes, as its display name says. It is required as an int, and
        /// AdjustNewFormItems places it beside the teardown time.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Default Setup Time (minutes)")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        public virtual int DefaultSetupTime { get; set; }
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Default Teardown Time (minutes)")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        public virtual int DefaultTeardownTime { get; set; }
        /// <summary>
        /// Set to the current UTC time for new records and disabled for editing. It is not in
        /// NewFormFields, so it reaches the edit form only through EditFormAdditionalDataFields.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Created")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        [Galsanex.Common.Lib.Application.NewValue(value: Galsanex.Common.Lib.Application.NewValue.SpecialValue.NowUtc)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateYear)]
        public virtual System.DateTime Created { get; set; }
        /// <summary>
        /// Nullable and disabled; like the other audit fields it is requested only as additional
        /// edit data.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Created By")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public virtual System.Guid? CreatedBy { get; set; }
        /// <summary>
        /// Gets the same NowUtc new value and date display as Created.
        /// </summary>
        [Galsanex.Common.Lib.Application.IsRequired()]
        [Galsanex.Common.Admin.Views.NiceName("Modified")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        [Galsanex.Common.Lib.Application.NewValue(value: Galsanex.Common.Lib.Application.NewValue.SpecialValue.NowUtc)]
        [Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateYear)]
        public virtual System.DateTime Modified { get; set; }
        /// <summary>
        /// Mirrors CreatedBy: a nullable, disabled audit field.
        /// </summary>
        [Galsanex.Common.Admin.Views.NiceName("Modified By")]
        [Galsanex.Common.Admin.Views.Sortable()]
        [Galsanex.Common.Admin.Views.DataField()]
        [Galsanex.Common.Admin.Views.DoNotEncode()]
        [Galsanex.Common.Admin.Views.Disabled()]
        public virtual System.Guid? ModifiedBy { get; set; }
        
        /// <summary>
        /// Scoped grid state built from the base Grid state. Its LayoutCommand must equal the value
        /// set in ForResourceTypeForm so the two are paired. Rows come from Resource.App's
        /// GetByResourceTypeID, and ResourceTypeID is named as the property matched against the
        /// owning item.
        /// </summary>
        public virtual StateConfiguration ForResourceType
        {
            get
            {
                var state = RunAdjustment(this.Grid);
                state.Command = "FORRESOURCETYPE";
                state.LayoutCommand = "FORRESOURCETYPEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Resource.App), "GetByResourceTypeID");
                state.OperatingOnTypeMatchPropertyName = "ResourceTypeID";
                return state;
            }
        }
		
        public virtual LayoutConfiguration ForResourceTypeForm
        {
            get
            {
                var form = RunAdjustment(this.GridForm);
                form.LayoutCommand = "FORRESOURCETYPEFORM";
                // Only grid items are changed; every other layout item passes through the
                // predicate untouched.
                form.Items.ChangeBy((x) => x is GridConfiguration, (x) =>
                {
                    var grid = (GridConfiguration)x;
                    // Rows here come from GetByResourceTypeID, so the resource type title column
                    // is removed from this grid.
                    grid.ColumnSetup.RemoveBy("ResourceTypeTitle");
                    // Delete is redirected to the scoped DeleteForResourceType action and
                    // relabelled Remove.
                    grid.ContextMenu.ChangeBy((y) => y.PropertyName == "Delete", (y) =>
                    {
                        y.PropertyName = "DeleteForResourceType";
                        y.Title = "Remove";
                        return y;
                    });
                    grid.DoubleClickPropertyName = "EditForResourceType";
                    // The new EditForResourceType entry goes right after Edit. Its name does not
                    // equal "Edit", so the ChangeBy below retitles only the original Edit entry
                    // and not this one.
                    grid.ContextMenu.InsertAfter((y) => y.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName= "EditForResourceType",
                        Title = "Edit ",
                    });
                    grid.ContextMenu.ChangeBy((y) => y.PropertyName == "Edit", (y) =>
                    {
                        y.Title = "Edit Relationship to ";
                        return y;
                    });

                    return grid;
                });
                // The New button is repointed to the scoped new state. A default sort is applied
                // only when the form has none.
                form.TopToolbar.ChangePropertyName("New", "NewForResourceType");                if (form.InitialSort == null) AdjustGridSort(form);
// The toolbar Delete uses the same scoped action as the context menu.
form.TopToolbar.ChangePropertyName("Delete", "DeleteForResourceType");
                form.Label = LabelConfiguration.TextOnly("Resources");
                // The bottom toolbar may be null, so it is checked before Tree is removed. Focus
                // is computed last, so it sees the final item list.
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }
        
        /// <summary>
        /// Header markup for the scoped new form. The Handlebars-style block reads Title from the
        /// __view context object.
        /// </summary>
        [Galsanex.Common.Admin.Views.TemplateField]
        public string NewForResourceTypeTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Resource to Resource Type <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// The label has no text and only an add icon; the LayoutCommand pairs this state with
        /// NewForResourceTypeForm.
        /// </summary>
        public virtual StateConfiguration NewForResourceType
        {
            get
            {
                var state = RunAdjustment(this.New);
                state.Command = "NEWFORRESOURCETYPE";
                state.LayoutCommand = "NEWFORRESOURCETYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        public virtual LayoutConfiguration NewForResourceTypeForm
        {
            get
            {
                // The resource type field is removed from this form; the record's type comes from
                // the scoped context, not from user input.
                var form = RunAdjustment(this.NewForm);
                var parameters = new ParameterMap("ResourceTitle", "ResourceTitle");
                form.LayoutCommand = "NEWFORRESOURCETYPEFORM";
                
                form.Items.RemoveBy("ResourceTypeID");
                
                
                form.Label.Text = "Add Resource to Resource Type";
                // The header template goes in at index 0, ahead of every other form item.
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForResourceTypeTemplate"));
// The hidden ResourceID field is swapped for a labelled horizontal fieldset that holds an auto
// ResourceID field sized Anchor95.
form.Items.ReplaceBy((x) => x.PropertyName == "ResourceID", new FieldSetConfiguration
                {
                	Label = LabelConfiguration.TextOnly("Find an existing Resource or create a new one..."),
					Layout = Common.Admin.Views.FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration>
					{
                		FieldConfiguration.Auto("ResourceID").WithSize(SizeConfiguration.Anchor95),
					},
				});
                // The continue-save button is renamed to SaveNewAndNew, and the Enter key is bound
                // to that same name.
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");                
                form.TopToolbar.SetEnter("SaveNewAndNew");
// Runs after the insert and replace steps, so the focus choice is made over the final item list.
form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        /// <summary>
        /// Scoped edit state built from Edit; it shows an edit icon with no text, and its
        /// LayoutCommand pairs it with EditForResourceTypeForm.
        /// </summary>
        public virtual StateConfiguration EditForResourceType
        {
            get
            {
                var state = RunAdjustment(this.Edit);
                state.Command = "EDITFORRESOURCETYPE";
                state.LayoutCommand = "EDITFORRESOURCETYPEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }
        public virtual LayoutConfiguration EditForResourceTypeForm
        {
            get
            {
                // As in the scoped new form, ResourceTypeID is removed. Focus is set through
                // MarkFirstFocusField instead of assigning FocusPropertyName.
                var form = RunAdjustment(this.EditForm);
                form.LayoutCommand = "EDITFORRESOURCETYPEFORM";
                form.Items.RemoveBy("ResourceTypeID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }        
        /// <summary>
        /// Wraps the base Delete action under its own command, with the label Remove to match the
        /// context menu entry.
        /// </summary>
        public virtual ActionConfiguration DeleteForResourceType
        {
            get
            {
                var action = RunAdjustment(this.Delete);
                action.Command = "DELETEFORRESOURCETYPE";
                action.Label.Text = "Remove";
                return action;
            }
        }
		
        /// <summary>
        /// Mirrors ForResourceType, but loads rows through GetByTemplateID and matches on
        /// TemplateID. Its LayoutCommand pairs it with ForTemplateForm.
        /// </summary>
        public virtual StateConfiguration ForTemplate
        {
            get
            {
                var state = RunAdjustment(this.Grid);
                state.Command = "FORTEMPLATE";
                state.LayoutCommand = "FORTEMPLATEFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Resource.App), "GetByTemplateID");
                state.OperatingOnTypeMatchPropertyName = "TemplateID";
                return state;
            }
        }
		
        public virtual LayoutConfiguration ForTemplateForm
        {
            get
            {
                // Same sequence as ForResourceTypeForm, with the Template names: the TemplateTitle
                // column is dropped, and Delete, Edit, double-click and New point at the
                // ForTemplate members.
                var form = RunAdjustment(this.GridForm);
                form.LayoutCommand = "FORTEMPLATEFORM";
                form.Items.ChangeBy((x) => x is GridConfiguration, (x) =>
                {
                    var grid = (GridConfiguration)x;
                    grid.ColumnSetup.RemoveBy("TemplateTitle");
                    grid.ContextMenu.ChangeBy((y) => y.PropertyName == "Delete", (y) =>
                    {
                        y.PropertyName = "DeleteForTemplate";
                        y.Title = "Remove";
                        return y;
                    });
                    grid.DoubleClickPropertyName = "EditForTemplate";
                    // Inserted after Edit under a different name, so the retitle step below still
                    // matches only the original Edit entry.
                    grid.ContextMenu.InsertAfter((y) => y.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName= "EditForTemplate",
                        Title = "Edit ",
                    });
                    grid.ContextMenu.ChangeBy((y) => y.PropertyName == "Edit", (y) =>
                    {
                        y.Title = "Edit Relationship to ";
                        return y;
                    });

                    return grid;
                });
                // Renames New and applies a default sort only when none is set, as the resource
                // type variant does.
                form.TopToolbar.ChangePropertyName("New", "NewForTemplate");                if (form.InitialSort == null) AdjustGridSort(form);
form.TopToolbar.ChangePropertyName("Delete", "DeleteForTemplate");
                form.Label = LabelConfiguration.TextOnly("Resources");
                if (form.BottomToolbar != null) form.BottomToolbar.RemoveBy("Tree");form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }
        
        /// <summary>
        /// Header template for NewForTemplateForm; it is inserted at index 0 there.
        /// </summary>
        [Galsanex.Common.Admin.Views.TemplateField]
        public string NewForTemplateTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Resource to Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        public virtual StateConfiguration NewForTemplate
        {
            get
            {
                var state = RunAdjustment(this.New);
                state.Command = "NEWFORTEMPLATE";
                state.LayoutCommand = "NEWFORTEMPLATEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }
        /// <summary>
        /// Mirrors NewForResourceTypeForm with TemplateID removed, the template header first, the
        /// ResourceID fieldset, and Enter bound to SaveNewAndNew.
        /// </summary>
        public virtual LayoutConfiguration NewForTemplateForm
        {
            get
            {
                var form = RunAdjustment(this.NewForm);
                var parameters = new ParameterMap("ResourceTitle", "ResourceTitle");
                form.LayoutCommand = "NEWFORTEMPLATEFORM";
                
                form.Items.RemoveBy("TemplateID");
                
                
                form.Label.Text = "Add Resource to Template";
                form.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForTemplateTemplate"));
form.Items.ReplaceBy((x) => x.PropertyName == "ResourceID", new FieldSetConfiguration
                {
                	Label = LabelConfiguration.TextOnly("Find an existing Resource or create a new one..."),
					Layout = Common.Admin.Views.FieldSetLayout.Horizontal,
					Items = new List<LayoutFieldConfiguration>
					{
                		FieldConfiguration.Auto("ResourceID").WithSize(SizeConfiguration.Anchor95),
					},
				});
                form.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");                
                form.TopToolbar.SetEnter("SaveNewAndNew");
form.FocusPropertyName = FirstFocusableField(form.Items);
                return form;
            }
        }

        public virtual StateConfiguration EditForTemplate
        {
            get
            {
                var state = RunAdjustment(this.Edit);
                state.Command = "EDITFORTEMPLATE";
                state.LayoutCommand = "EDITFORTEMPLATEFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return state;
            }
        }
        /// <summary>
        /// Removes TemplateID from the base edit form and marks the first focusable field.
        /// </summary>
        public virtual LayoutConfiguration EditForTemplateForm
        {
            get
            {
                var form = RunAdjustment(this.EditForm);
                form.LayoutCommand = "EDITFORTEMPLATEFORM";
                form.Items.RemoveBy("TemplateID");
                MarkFirstFocusField(form.Items);
                return form;
            }
        }        
        /// <summary>
        /// Scoped delete command for template grids, labelled Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForTemplate
        {
            get
            {
                var action = RunAdjustment(this.Delete);
                action.Command = "DELETEFORTEMPLATE";
                action.Label.Text = "Remove";
                return action;
            }
        }

        /// <summary>
        /// FastColumnList is returned as List&lt;GridColumnConfiguration&gt;. Title comes first at
        /// width 240, and the three Guid keys are listed with width 0 next to their title columns.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                FastColumnList Fields = new FastColumnList();
                
                Fields.Add("Title", 240);
                Fields.Add("ResourceID", 0);
                Fields.Add("ResourceTypeTitle", 120);
                Fields.Add("ResourceTypeID", 0);
                Fields.Add("ContentID", 120);
                Fields.Add("TemplateTitle", 120);
                Fields.Add("TemplateID", 0);
                Fields.Add("Description", 120);
                Fields.Add("DefaultSetupTime", 120);
                Fields.Add("DefaultTeardownTime", 120);
                return Fields;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Resources";
            }
        }

        /// <summary>
        /// Sorts by Title in ascending order.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "Title",
                    Direction = SortDirection.ASC,
                };
            }
        }

        /// <summary>
        /// The {{Title}} placeholder is filled from the record being edited.
        /// </summary>
        public override string EditFormTitle
        {
            get
            {
                return "Edit Resource: {{Title}}";
            }
        }
        
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                
                // The edit layout starts as the new-form layout: OverrideNewFormItems when it is
                // non-null, otherwise the adjusted NewFormFields. A tab is then appended with the
                // event and occurrence subviews, both opened with FORRESOURCE, plus a modifiable
                // tab keyed on ResourceID. AdjustEditForm later swaps the event subview for a
                // calendar.
                var retVal = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);retVal.Add(new TabConfiguration
                {
                	Size = SizeConfiguration.Anchor95AndHeight(400),
                	Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Events in this Resource", typeof(ResourceJoinEventView), "FORRESOURCE"),
                        SubviewConfiguration.SimpleAsFit("Occurrences in this Resource", typeof(ResourceJoinOccurrenceView), "FORRESOURCE"),
                        GetModifiableTab("ResourceID"),
                    },
                });
    
                return retVal;
            }
        }
        
        
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields, which are only ResourceID.
                string[] original = NewFormAdditionalDataFields;
                
                // Convert the string[] to a List and add any fields not yet present.
                var myList = original.ToList();
                // Each name is added only if absent, so nothing is duplicated. With the current
                // new-form list the result has seven entries: ResourceID followed by the six names
                // below, in order.
                if (!myList.Contains("Created")) myList.Add("Created");
if (!myList.Contains("CreatedBy")) myList.Add("CreatedBy");
if (!myList.Contains("Modified")) myList.Add("Modified");
if (!myList.Contains("ModifiedBy")) myList.Add("ModifiedBy");
if (!myList.Contains("ResourceTypeTitle")) myList.Add("ResourceTypeTitle");
if (!myList.Contains("TemplateTitle")) myList.Add("TemplateTitle");
                
                
                // Convert it back to an array.
                original = myList.ToArray();
                return original;
            }
        }
        public override string NewFormTitle
        {
            get
            {
                return "Add Resource";
            }
        }

        /// <summary>
        /// This order is the input to AdjustNewFormItems. ResourceID and the audit fields are not
        /// listed.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ResourceTypeID"),
                    FieldConfiguration.Auto("ContentID"),
                    FieldConfiguration.Auto("TemplateID"),
                    FieldConfiguration.Auto("Title"),
                    FieldConfiguration.Auto("Description"),
                    FieldConfiguration.Auto("DefaultSetupTime"),
                    FieldConfiguration.Auto("DefaultTeardownTime"),
                };
            }
        }
        /// <summary>
        /// The only extra field for new records. EditFormAdditionalDataFields starts from this
        /// array.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                return new string[] {
                    "ResourceID",
                };
            }
        }
    }
}
