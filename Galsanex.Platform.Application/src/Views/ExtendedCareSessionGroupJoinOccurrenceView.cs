/*
 * Configures the admin screens for join records that link one ExtendedCareSessionGroup to one
 * Occurrence: the record's fields, its grid, and its new and edit forms. The property getters
 * start from the base Grid, GridForm, New, NewForm and Delete configurations through
 * RunAdjustment. They then rename commands and property names, so the join list has its own grid,
 * add form, remove action and edit links when opened from a group and again when opened from an
 * occurrence. The states and layouts are paired only by matching strings: a state's LayoutCommand
 * must equal the LayoutCommand its form getter sets. Toolbar, context menu and double-click
 * entries also refer to other members by their exact property names, so renaming a member means
 * updating every string that points at it.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Excel.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The type arguments tie the view to the join entity, its Full and App nested types, the tw_
    /// table type and a Guid key; the two For... grid states below invoke lookup methods on the App
    /// type.
    /// </summary>
    public class ExtendedCareSessionGroupJoinOccurrenceView : CrudViewBaseSimple<ExtendedCareSessionGroupJoinOccurrence, ExtendedCareSessionGroupJoinOccurrence.Full, ExtendedCareSessionGroupJoinOccurrence.App, tw_ExtendedCareSessionGroupJoinOccurrence, Guid>
    {
		/// <summary>
		/// Returns a new StateConfiguration on each read, with no properties set.
		/// </summary>
		public StateConfiguration BulkActions
        {
            get
            {
                var result = new StateConfiguration();
                return result;
            }
        }
		
		/// <summary>
		/// Builds a FormConfiguration under the wider LayoutConfiguration return type; only
		/// LayoutCommand is set, to "BULKACTIONSFORM".
		/// </summary>
		public LayoutConfiguration BulkActionsForm
        {
            get
            {
                var result = new FormConfiguration { LayoutCommand = "BULKACTIONSFORM" };
                return result;
            }
        }

        /// <summary>
        /// The key gets a temporary Guid through NewValue on new records, and it is hidden and
        /// disabled so users never type it. It is listed in NewFormAdditionalDataFields, so it is
        /// carried with form data without being a visible field.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid_Temporary1)]
        [IsRequired]
        [NiceName("Extended Care Session Group Join Occurrence")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ExtendedCareSessionGroupJoinOccurrenceID { get; set; }

        /// <summary>
        /// The ForeignKey attribute names the group's "Title" column and the local
        /// ExtendedCareSessionGroupTitle property, which is why that display string exists below.
        /// The value is picked from a popup picklist.
        /// </summary>
        [PicklistField(
            PicklistName = typeof(ExtendedCareSessionGroup.ExtendedCareSessionGroupPickList),
            Mode = PicklistMode.PopupWindow) ]
        [ForeignKey(
            typeof (ExtendedCareSessionGroup),
            "Title",
            "ExtendedCareSessionGroupTitle",
            "Extended Care Session Group")]
        [IsRequired]
        [NiceName("Extended Care Session Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ExtendedCareSessionGroupID { get; set; }

        /// <summary>
        /// This is a display copy of the linked group's title, named by the ForeignKey attribute
        /// above. Unlike the ID it is searchable, and GridInitialSort sorts on it.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Extended Care Session Group")]
        public String ExtendedCareSessionGroupTitle { get; set; }

        /// <summary>
        /// This mirrors the group key: a required Occurrence reference picked from a popup, with
        /// its title mapped into OccurrenceTitle.
        /// </summary>
        [PicklistField(
            PicklistName = typeof(Occurrence.OccurrencePickList),
            Mode = PicklistMode.PopupWindow) ]
        [ForeignKey(
            typeof (Occurrence),
            "Title",
            "OccurrenceTitle",
            "Occurrence")]
        [IsRequired]
        [NiceName("Occurrence")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid OccurrenceID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Occurrence")]
        public String OccurrenceTitle { get; set; }

        /// <summary>
        /// NewValue fills the current time on new records, and Disabled keeps it read-only.
        /// EditFormAdditionalDataFields adds it to the edit form's data.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTime_Now)]
        public virtual DateTime Created { get; set; }
        
        
        /// <summary>
        /// CreatedBy is nullable and has no NewValue default, so nothing here assigns it on a new
        /// record.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }
        
        
        /// <summary>
        /// This works like Created: it gets the current time when the record is new and is
        /// read-only in forms.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTime_Now)]
        public virtual DateTime Modified { get; set; }
        
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        
        /// <summary>
        /// This is the grid state used when listing join rows for one group. Rows come from
        /// App.GetByExtendedCareSessionGroupID, and OperatingOnTypeMatchPropertyName names the
        /// property of this record that is compared with the context object. Its LayoutCommand
        /// equals the one set in ForExtendedCareSessionGroupForm.
        /// </summary>
        public virtual StateConfiguration ForExtendedCareSessionGroup
        {
            get
            {
                var result = RunAdjustment(this.Grid);
                result.Command = "FOREXTENDEDCARESESSIONGROUP";
                result.LayoutCommand = "FOREXTENDEDCARESESSIONGROUPFORM";
                result.Method = MethodConfiguration.MethodInvoke(
                    typeof (ExtendedCareSessionGroupJoinOccurrence.App),
                    "GetByExtendedCareSessionGroupID");
                result.OperatingOnTypeMatchPropertyName = "ExtendedCareSessionGroupID";
                // The Contains checks add Occurrence and ExtendedCareSessionGroup only when they
                // are not already present, so a type the base state already lists is not entered
                // twice.
                var types1 = result.OperatingOnTypes ?? new List<Type>();
                if (!types1.Contains(typeof(Occurrence))) types1.Add(typeof (Occurrence));       
		if (!types1.Contains(typeof(ExtendedCareSessionGroup))) types1.Add(typeof (ExtendedCareSessionGroup));       
                return result;
            }
        }
        

        public virtual LayoutConfiguration ForExtendedCareSessionGroupForm
        {
            get
            {
                // This starts from the base grid form and rewrites it for the group context. The
                // single group is implied by the context, so the group title column is dropped and
                // the actions are renamed to their group-specific versions.
                var result = RunAdjustment(this.GridForm);
                result.LayoutCommand = "FOREXTENDEDCARESESSIONGROUPFORM";
                result.Items.ChangeBy(
                    a=>a is GridConfiguration, 
	            a=>
	            {
		            // Every row here shares the same group, so its title column is removed. The
		            // context menu's Delete entry is repointed to
		            // DeleteForExtendedCareSessionGroup and relabelled Remove, and a double-click
		            // opens the linked Occurrence through EditForExtendedCareSessionGroupForm.
		            var grid = a as GridConfiguration;
		            grid.ColumnSetup.RemoveBy("ExtendedCareSessionGroupTitle");
		            grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete",
			            x => { x.PropertyName = "DeleteForExtendedCareSessionGroup";
                        				        x.Title = "Remove";
                        				        return x;});
		            grid.DoubleClickPropertyName = "EditForExtendedCareSessionGroupForm";
		            // The new entry is inserted after the existing Edit entry. The retitle that
		            // follows matches only PropertyName "Edit", so it changes the original entry
		            // and never the inserted one.
		            grid.ContextMenu.InsertAfter(
			            x=>x.PropertyName == "Edit",
			            new ContextMenuConfiguration
			            {
				            PropertyName = "EditForExtendedCareSessionGroupForm", Title = "Edit Occurrence"
			            });
		            grid.ContextMenu.ChangeBy(
			            x=>x.PropertyName == "Edit",
			            x => {x.Title = "Edit Relationship to Occurrence";
							    return x;}
			            );
		            return grid;
	            }
                
                );
                // The toolbar's New is repointed at NewForExtendedCareSessionGroup, which opens
                // the add form without the group picker.
                result.TopToolbar.ChangePropertyName("New", "NewForExtendedCareSessionGroup");
                // AdjustGridSort is called only when the adjusted layout has no initial sort, so a
                // sort already set is kept.
                if(result.InitialSort == null) AdjustGridSort(result);
                // The Occurrence edit action goes just before the toolbar's Edit item, so both
                // edit choices sit side by side.
                result.TopToolbar.InsertBefore(
                x=>x.PropertyName == "Edit",
                ToolbarItemConfiguration.Action("EditForExtendedCareSessionGroupForm"));
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForExtendedCareSessionGroup");
                result.Label = LabelConfiguration.TextOnly("Using this Extended Care Session Group");
                // BottomToolbar can be null here, so the Tree item is removed only when a bottom
                // toolbar exists.
                if(result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
                // Focus is computed last, after all the item changes, so it points at a field that
                // is still in the final layout.
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        
        /// <summary>
        /// This is a header template for the add form. The {{#with __view}} block renders the Title
        /// of the __view object in bold.
        /// </summary>
        [TemplateField]
        public string NewForExtendedCareSessionGroupTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Occurrence to Extended Care Session Group <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// This state opens the group-context add form. Its icon-only label uses the tw-icon-addnew
        /// icon with null text.
        /// </summary>
        public virtual StateConfiguration NewForExtendedCareSessionGroup
        {
            get
            {
                var result = RunAdjustment(this.New);
                result.Command = "NEWFOREXTENDEDCARESESSIONGROUP";
                result.LayoutCommand = "NEWFOREXTENDEDCARESESSIONGROUPFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        
        public virtual LayoutConfiguration NewForExtendedCareSessionGroupForm
        {
            get
            {
                // The group field is removed so the user picks only the Occurrence. The template
                // header is then placed at index 0, above the fieldset that replaces the
                // OccurrenceID field and holds that picker at Anchor95 width.
                var result = RunAdjustment(this.NewForm);
                var parameterMap = new ParameterMap("Title", "OccurrenceTitle");
                
                result.LayoutCommand = "NEWFOREXTENDEDCARESESSIONGROUPFORM";
                result.Items.RemoveBy("ExtendedCareSessionGroupID");
                result.Label.Text = "Add Occurrence to Extended Care Session Group";    
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExtendedCareSessionGroupTemplate"));    
                result.Items.ReplaceBy(
                x=>x.PropertyName == "OccurrenceID",
                new FieldSetConfiguration
		{  	
			Label = LabelConfiguration.TextOnly("Find an existing Occurrence or create a new one..."),
			Layout = FieldSetLayout.Anchor,
                	Items = new List<LayoutFieldConfiguration>
			{
				FieldConfiguration.Auto("OccurrenceID").WithSize(SizeConfiguration.Anchor95)
			}
		});
                // The SaveNewAndContinue button becomes SaveNewAndNew, and Enter is bound to it,
                // so pressing Enter saves and reopens an empty add form.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                
                return result;
            }
        }
        
        
        /// <summary>
        /// This remove action is what the group grid's toolbar and context menu point to by name.
        /// It starts from this class's Delete override and relabels it Remove.
        /// </summary>
        public virtual ActionConfiguration DeleteForExtendedCareSessionGroup
        {
            get
            {
                var result = RunAdjustment(this.Delete);
                result.Command = "DELETEFOREXTENDEDCARESESSIONGROUP";
                result.Label.Text = "Remove";
                return result;
            }
        }

        /// <summary>
        /// This link opens OccurrenceView in EDIT mode in a window. RequiredAndEnableOn ties it to
        /// a selected row, and it is the target of the group grid's double-click.
        /// </summary>
        public virtual ViewLinkConfiguration EditForExtendedCareSessionGroupForm
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof (OccurrenceView);
                result.Command = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Edit Occurrence", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return result;
            }
        }

        /// <summary>
        /// This link opens OccurrenceView in NEW mode in a window. The single "*" entry in
        /// IgnoreParameters applies to every parameter name.
        /// </summary>
        public virtual ViewLinkConfiguration NewOccurrenceForExtendedCareSessionGroup
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof (OccurrenceView);
                result.Command = "NEW";
                result.Label = LabelConfiguration.TextAndIcon("Create New Occurrence", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.IgnoreParameters = new List<String> { "*" };
                return result;
            }
        }
        
        /// <summary>
        /// This mirrors ForExtendedCareSessionGroup for the occurrence context: rows come from
        /// App.GetByOccurrenceID, and the match property is OccurrenceID.
        /// </summary>
        public virtual StateConfiguration ForOccurrence
        {
            get
            {
                var result = RunAdjustment(this.Grid);
                result.Command = "FOROCCURRENCE";
                result.LayoutCommand = "FOROCCURRENCEFORM";
                result.Method = MethodConfiguration.MethodInvoke(
                    typeof (ExtendedCareSessionGroupJoinOccurrence.App),
                    "GetByOccurrenceID");
                result.OperatingOnTypeMatchPropertyName = "OccurrenceID";
                var types1 = result.OperatingOnTypes ?? new List<Type>();
                if (!types1.Contains(typeof(Occurrence))) types1.Add(typeof (Occurrence));       
		if (!types1.Contains(typeof(ExtendedCareSessionGroup))) types1.Add(typeof (ExtendedCareSessionGroup));       
                return result;
            }
        }
        

        public virtual LayoutConfiguration ForOccurrenceForm
        {
            get
            {
                // This mirrors the group-context grid form, but drops the OccurrenceTitle column
                // and uses the DeleteForOccurrence, EditForOccurrenceForm and NewForOccurrence
                // names.
                var result = RunAdjustment(this.GridForm);
                result.LayoutCommand = "FOROCCURRENCEFORM";
                result.Items.ChangeBy(
                    a=>a is GridConfiguration, 
	            a=>
	            {
		            var grid = a as GridConfiguration;
		            grid.ColumnSetup.RemoveBy("OccurrenceTitle");
		            grid.ContextMenu.ChangeBy(x=>x.PropertyName == "Delete",
			            x => { x.PropertyName = "DeleteForOccurrence";
                        				        x.Title = "Remove";
                        				        return x;});
		            // Double-clicking a row here opens EditForOccurrenceForm, which launches
		            // ExtendedCareSessionGroupView for the group on the other side of the link.
		            grid.DoubleClickPropertyName = "EditForOccurrenceForm";
		            grid.ContextMenu.InsertAfter(
			            x=>x.PropertyName == "Edit",
			            new ContextMenuConfiguration
			            {
				            PropertyName = "EditForOccurrenceForm", Title = "Edit Occurrence"
			            });
		            grid.ContextMenu.ChangeBy(
			            x=>x.PropertyName == "Edit",
			            x => {x.Title = "Edit Relationship to Occurrence";
							    return x;}
			            );
		            return grid;
	            }
                
                );
                result.TopToolbar.ChangePropertyName("New", "NewForOccurrence");
                if(result.InitialSort == null) AdjustGridSort(result);
                result.TopToolbar.InsertBefore(
                x=>x.PropertyName == "Edit",
                ToolbarItemConfiguration.Action("EditForOccurrenceForm"));
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForOccurrence");
                // The label text differs from the group context, since this grid lists the groups
                // that the current Occurrence belongs to.
                result.Label = LabelConfiguration.TextOnly("Belongs to Extended Care Session Groups");
                if(result.BottomToolbar != null) result.BottomToolbar.RemoveBy("Tree");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                return result;
            }
        }
        
        /// <summary>
        /// This is the occurrence-context header. It puts the __view Title in the Occurrence
        /// position of the sentence.
        /// </summary>
        [TemplateField]
        public string NewForOccurrenceTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add Occurrence <b>{{#with __view}}{{Title}}{{/with}}</b> to Extended Care Session Group</div>";
            }
        }

        public virtual StateConfiguration NewForOccurrence
        {
            get
            {
                var result = RunAdjustment(this.New);
                result.Command = "NEWFOROCCURRENCE";
                result.LayoutCommand = "NEWFOROCCURRENCEFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        
        public virtual LayoutConfiguration NewForOccurrenceForm
        {
            get
            {
                // This mirrors NewForExtendedCareSessionGroupForm with the roles swapped:
                // OccurrenceID is removed, and the ExtendedCareSessionGroupID picker is wrapped in
                // the anchored fieldset.
                var result = RunAdjustment(this.NewForm);
                var parameterMap = new ParameterMap("Title", "ExtendedCareSessionGroupTitle");
                
                result.LayoutCommand = "NEWFOROCCURRENCEFORM";
                result.Items.RemoveBy("OccurrenceID");
                result.Label.Text = "Add Extended Care Session Group to Occurrence";    
                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForOccurrenceTemplate"));    
                result.Items.ReplaceBy(
                x=>x.PropertyName == "ExtendedCareSessionGroupID",
                new FieldSetConfiguration
		{  	
			Label = LabelConfiguration.TextOnly("Find an existing Extended Care Session Group or create a new one..."),
			Layout = FieldSetLayout.Anchor,
                	Items = new List<LayoutFieldConfiguration>
			{
				FieldConfiguration.Auto("ExtendedCareSessionGroupID").WithSize(SizeConfiguration.Anchor95)
			}
		});
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");
                result.FocusPropertyName = FirstFocusableField(result.Items);
                
                return result;
            }
        }
        
        
        /// <summary>
        /// This is the remove action referenced by name from the occurrence grid's toolbar and
        /// context menu.
        /// </summary>
        public virtual ActionConfiguration DeleteForOccurrence
        {
            get
            {
                var result = RunAdjustment(this.Delete);
                result.Command = "DELETEFOROCCURRENCE";
                result.Label.Text = "Remove";
                return result;
            }
        }

        /// <summary>
        /// This link opens ExtendedCareSessionGroupView in EDIT mode in a window, and it requires a
        /// selected row.
        /// </summary>
        public virtual ViewLinkConfiguration EditForOccurrenceForm
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof (ExtendedCareSessionGroupView);
                result.Command = "EDIT";
                result.Label = LabelConfiguration.TextAndIcon("Edit Extended Care Session Group", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.Selection = SelectionConfiguration.RequiredAndEnableOn();
                return result;
            }
        }

        /// <summary>
        /// This link opens ExtendedCareSessionGroupView in NEW mode, with the same "*"
        /// IgnoreParameters entry as the Occurrence link above.
        /// </summary>
        public virtual ViewLinkConfiguration NewExtendedCareSessionGroupForOccurrence
        {
            get
            {
                var result = new ViewLinkConfiguration();
                result.ViewName = typeof (ExtendedCareSessionGroupView);
                result.Command = "NEW";
                result.Label = LabelConfiguration.TextAndIcon("Create New Extended Care Session Group", "tw-icon-edit");
                result.Launch = LaunchConfiguration.Window;
                result.IgnoreParameters = new List<String> { "*" };
                return result;
            }
        }

        
        /// <summary>
        /// Each entry pairs a property name with a width. The three Guid columns get 0 and the two
        /// titles get 120, and the context grid forms remove one of the title columns by name.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList
                {  
			{ "ExtendedCareSessionGroupJoinOccurrenceID", 0 },         
			{ "ExtendedCareSessionGroupTitle", 120 },         
			{ "ExtendedCareSessionGroupID", 0 },         
			{ "OccurrenceTitle", 120 },         
			{ "OccurrenceID", 0 }         
                };
            }
        }

        public override String GridLabelText
        {
            get
            {
                return "Extended Care Session Group Join Occurrences";
            }
        }

        /// <summary>
        /// The ForX forms call AdjustGridSort only when their layout has no InitialSort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy
                {
                    PropertyName = "ExtendedCareSessionGroupTitle",                    
                    Direction = SortDirection.Ascending
                };
            }
        }
        
        public override string EditFormTitle
        {
            get
            {
                return "Edit  Occurrence to Extended Care Session Group ";
            }
        }
        
        [TemplateField]
        public string HeaderForEdit
        {
            get
            {
                // This template reads OccurrenceTitle and ExtendedCareSessionGroupTitle, which is
                // why EditFormAdditionalDataFields ensures both are in the edit form's data.
                return "<div style='padding: 10px;'>Occurrence :&nbsp;&nbsp;<b>{{OccurrenceTitle}}</b><br/><br/>Extended Care Session Group:&nbsp;&nbsp;<b>{{ExtendedCareSessionGroupTitle}}</b></div>";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems wins when it is non-null; otherwise the adjusted
                // NewFormFields are used. With the unchanged two-field list [GroupID,
                // OccurrenceID], the two InsertAt(0) calls produce [HeaderForEdit, buttons,
                // GroupID, OccurrenceID]. The removals then leave [HeaderForEdit, buttons], and
                // the key's fieldset is appended to that.
                var items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // Both edit buttons use IsRequiredAndAutoSelectFirst, so they act on a record
                // without the user first choosing one.
                items.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button("EditForOccurrenceForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),                    
		    FieldConfiguration.Button("EditForExtendedCareSessionGroupForm").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()) 

                }));
                // This insert runs after the button row's insert, and both use index 0, so the
                // header ends up above the buttons.
                items.InsertAt(0, FieldConfiguration.TemplateField("HeaderForEdit"));                
                // The two key pickers are removed so the link itself cannot be repointed from the
                // edit form. The titles shown in the header take their place.
                items.RemoveBy("OccurrenceID");
                items.RemoveBy("ExtendedCareSessionGroupID");
                items.Add(GetModifiableFieldset("ExtendedCareSessionGroupJoinOccurrenceID"));
                return items;
            }
        }

        /// <summary>
        /// This copies the new-form field names and appends each audit field and title only when it
        /// is missing. Starting from the one-item array below, the result has seven names: the key,
        /// Created, CreatedBy, Modified, ModifiedBy and the two titles.
        /// </summary>
        public override String[] EditFormAdditionalDataFields
        {
            get
            {
                var result = NewFormAdditionalDataFields;
                var fields = result.ToList();
                if (!fields.Contains("Created")) fields.Add("Created");
                if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
                if (!fields.Contains("Modified")) fields.Add("Modified");
                if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
                if (!fields.Contains("ExtendedCareSessionGroupTitle")) fields.Add("ExtendedCareSessionGroupTitle");
                if (!fields.Contains("OccurrenceTitle")) fields.Add("OccurrenceTitle");
                result = fields.ToArray();
                return result;
            }
        }
        
        public override string NewFormTitle
        {
            get
            {
                return "Add  Occurrence to Extended Care Session Group ";
            }
        }

        /// <summary>
        /// The add form shows both foreign keys as auto fields. The context add forms remove one of
        /// them by property name, and the edit form removes both.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("ExtendedCareSessionGroupID"),                    
                    FieldConfiguration.Auto("OccurrenceID")
                };
            }
        }

        /// <summary>
        /// Only the key is carried as extra data on the add form. The edit form's list is built on
        /// top of this array.
        /// </summary>
        public override String[] NewFormAdditionalDataFields
        {
            get
            {
                return new String[]
                {
                    "ExtendedCareSessionGroupJoinOccurrenceID"
                };
            }
        }

        /// <summary>
        /// This label pairs the text Remove with the tw-icon-remove icon.
        /// </summary>
        public override LabelConfiguration DeleteLabel
        {
            get
            {
                return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove");
            }
        }

        /// <summary>
        /// This takes the base Delete action and sets its Mask to "Removing...". The two context
        /// remove actions start from this property through RunAdjustment.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                var result = base.Delete;
                result.Mask = "Removing...";
                return result;
            }
        }
        
    }
}
