/*
 * Sets up an admin CRUD screen for items of a custom drop-down list. Attributes on the properties
 * declare each field's key, defaults, labels and display, while the overrides shape the grid, the
 * new form and the edit form. A second set of actions works on items of one parent list: each
 * takes a standard state, layout or action, runs it through RunAdjustment, then renames its
 * command and layout command. The grid built for that parent list sends its toolbar, context menu
 * and double-click to the scoped new, edit and delete actions. For this to work, each state's
 * LayoutCommand string must equal the LayoutCommand set on its matching layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments tie the view to its business types, the Data.tw_PicklistItem row and a
    /// Guid key, which matches PicklistItemID.
    /// </summary>
    public class PicklistItemView : CrudViewBaseSimple<PicklistItem, PicklistItem.Full, PicklistItem.App, Data.tw_PicklistItem, Guid>

    {

        #region HeaderTemplates
	
		/// <summary>
		/// AdjustEditFormItems places this header above the edit form. {{PicklistTitle}} is filled
		/// from the record's data, which is why EditFormAdditionalDataFields adds PicklistTitle.
		/// </summary>
		[TemplateField]
		public string EditHeaderTemplate
		{
			get
			{
				return "<div class=\"tw-info-header\">Belongs to custom drop-down list <b>{{PicklistTitle}}</b></div>";
			}
		}

        #endregion HeaderTemplates

        #region GridConfig
		
		public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.Label.Text = "Custom Drop-Down List Items"; 
				return layout;
        }
			
		/// <summary>
		/// The template field is inserted at index 0 so the header comes before every other field.
		/// Its name must match the EditHeaderTemplate property exactly.
		/// </summary>
		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            Fields.InsertAt(0,FieldConfiguration.TemplateField("EditHeaderTemplate"));
            return Fields;
        }
		
		public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Label.Text = "Edit Custom Drop-Down List Item"; 
				return layout;
        }
	
		public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            layout.Label.Text = "New Custom Drop-Down List Item"; 
				return layout;
        }
        #endregion GridConfig   

		#region NewFormConfig

		public override bool UseQuickKeysForNewForm { get { return true; } }

		/// <summary>
		/// Lays out Title beside Default and Value beside Order, in two full-width rows, with
		/// Active below. PicklistID is left out here. The getter builds a new list on every call,
		/// so callers that add to the result do not change later results.
		/// </summary>
		public override List<LayoutFieldConfiguration> OverrideNewFormItems
		{
			get
			{
			   return new List<LayoutFieldConfiguration>()
				{
						ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100
							, new List<LayoutFieldConfiguration>()
							{
								 FieldConfiguration.Auto("Title"),
								 FieldConfiguration.Auto("Default")
							}
							),
						ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100
							, new List<LayoutFieldConfiguration>()
							{
								 FieldConfiguration.Auto("Value"),
								 FieldConfiguration.Auto("Order")
							}
							),
						FieldConfiguration.Auto("Active")
				};
			}
		}

		#endregion NewFormConfig

        #region NonStandardActions
        
		
		public LayoutConfiguration ChangeNewForPicklistForm(LayoutConfiguration layout)
        {
            layout.Label.Text = "Add Custom Drop-Down List Item to Custom Drop-Down"; 
				return layout;
        }

		/// <summary>
		/// Ignores tpl and always returns the same header. {{#with __view}} makes Title resolve
		/// against the __view context, not the item being added.
		/// </summary>
		public string ChangeNewForPicklistTemplate(string tpl)
        {
				return "<div class='tw-info-header'>Add New Item to Custom Drop-Down <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
        }
        #endregion NonStandardActions 
		
		#region Properties


		/// <summary>
		/// The primary key is filled with a new GUID when a record is created, and it is hidden and
		/// disabled in forms.
		/// </summary>
		[Galsanex.Common.Lib.Application.PrimaryKey, Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid), Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.NiceName("Drop-Down List Item"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Hidden, Galsanex.Common.Admin.Views.Disabled]
		public virtual Guid PicklistItemID
		{
		    get;
		    set;
		}		


		/// <summary>
		/// The foreign key to Picklist names Picklist's Title together with PicklistTitle and
		/// Picklist. The field is picked from Picklist.PicklistPickList in search mode.
		/// </summary>
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Picklist), "Title", "PicklistTitle", "Picklist"), Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.NiceName("Drop-Down List"), Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(Picklist.PicklistPickList), Mode=Galsanex.Common.Admin.Views.PicklistMode.HasSearch), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode]
		public virtual Guid PicklistID
		{
		    get;
		    set;
		}		


		/// <summary>
		/// Unlike the other data properties, this one is not virtual and not required. The
		/// ForeignKey attribute on PicklistID names this property next to Picklist's Title.
		/// </summary>
		[Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.NiceName("Picklist"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.Searchable]
		public string PicklistTitle
		{
		    get;
		    set;
		}		


		/// <summary>
		/// Required, at most 100 characters, and an empty string on a new record.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.NiceName("Title"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Lib.Application.StringLength(100), Galsanex.Common.Admin.Views.Searchable, Galsanex.Common.Lib.Application.NewValue("")]
		public virtual System.String Title
		{
		    get;
		    set;
		}		


		[Galsanex.Common.Admin.Views.NiceName("Value"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Lib.Application.StringLength(100), Galsanex.Common.Admin.Views.Searchable, Galsanex.Common.Lib.Application.NewValue("")]
		public virtual System.String Value
		{
		    get;
		    set;
		}		


		/// <summary>
		/// Required. The grid's initial sort orders items ascending by this value.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.NiceName("Order"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Searchable]
		public virtual System.Int32 Order
		{
		    get;
		    set;
		}		


		/// <summary>
		/// New items start as not default and are shown as Yes or No.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Default"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Lib.Application.NewValue(false), Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		public virtual System.Boolean Default
		{
		    get;
		    set;
		}		


		/// <summary>
		/// New items start active. The display strings are span markup carrying the tw-active and
		/// tw-inactive classes.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Active"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), Galsanex.Common.Lib.Application.NewValue(true)]
		public virtual System.Boolean Active
		{
		    get;
		    set;
		}		


		/// <summary>
		/// Set to the current time on creation and disabled in forms, so users cannot edit it.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.NiceName("Created"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Disabled, Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime), Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Created
		{
		    get;
		    set;
		}		


		[Galsanex.Common.Admin.Views.NiceName("Created By"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid? CreatedBy
		{
		    get;
		    set;
		}		


		/// <summary>
		/// Gets the same Now default as Created when a record is created.
		/// </summary>
		[Galsanex.Common.Lib.Application.IsRequired, Galsanex.Common.Admin.Views.NiceName("Modified"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Disabled, Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DateTime), Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
		public virtual System.DateTime Modified
		{
		    get;
		    set;
		}		


		[Galsanex.Common.Admin.Views.NiceName("Modified By"), Galsanex.Common.Admin.Views.Sortable, Galsanex.Common.Admin.Views.DataField, Galsanex.Common.Admin.Views.DoNotEncode, Galsanex.Common.Admin.Views.Disabled]
		public virtual System.Guid? ModifiedBy
		{
		    get;
		    set;
		}
		
        #endregion Properties


		#region StandardActionStateConfigurations
		/// <summary>
		/// Starts from the standard grid state and then loads rows through
		/// PicklistItem.App.GetByPicklistID. OperatingOnTypeMatchPropertyName links PicklistID to
		/// the record this state operates on.
		/// </summary>
		public virtual StateConfiguration ForPicklist
		{
		    get
		    {
		        var state = RunAdjustment(Grid);
				
				state.Command = "FORPICKLIST"; 
				// Must equal the LayoutCommand that ForPicklistForm sets, or this state will not
				// find its layout.
				state.LayoutCommand = "FORPICKLISTFORM";
				state.Method = MethodConfiguration.MethodInvoke(typeof(PicklistItem.App), "GetByPicklistID"); 
				state.OperatingOnTypeMatchPropertyName = "PicklistID";			
				 return state; 
		    }
		}
		public virtual LayoutConfiguration ForPicklistForm
		{
		    get
		    {
		        var layout = RunAdjustment(GridForm);
				layout.LayoutCommand = "FORPICKLISTFORM";
				// Every item is the child of one list here, so the PicklistTitle column is
				// dropped. The context menu's Delete becomes DeleteForPicklist, and double-click
				// opens EditForPicklist.
				layout.Items.ChangeBy(a => a is GridConfiguration, a => 
				{ 
					var g = a as GridConfiguration;
					g.ColumnSetup.RemoveBy("PicklistTitle");
					g.ContextMenu.ChangeBy( x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForPicklist"; x.Title = "Remove"; return x; } );
					g.DoubleClickPropertyName = "EditForPicklist";
					// The new entry goes after Edit before the next line retitles Edit. The next
					// line matches on PropertyName "Edit", so it leaves this "EditForPicklist"
					// entry alone.
					g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForPicklist", Title = "Edit "} );
					g.ContextMenu.ChangeBy( x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; } );
					return g; 
				});
				layout.TopToolbar.ChangePropertyName("New","NewForPicklist");
				// A default sort is applied only when the layout does not already have one.
				if (layout.InitialSort == null) AdjustGridSort(layout);
				layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPicklist");
				layout.Label = LabelConfiguration.TextOnly("Picklist Items");
				// The bottom toolbar can be null, hence the guard before its Tree item is removed.
				if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
				// Focus is computed after every item change, so it points at a field the final
				// layout still contains.
				layout.FocusPropertyName = FirstFocusableField(layout.Items); 
				
				return layout;
		    }
		}
		
		/// <summary>
		/// NewForPicklistForm inserts this header at the top of its form. Title comes from the
		/// __view context.
		/// </summary>
		[TemplateField]
		public string NewForPicklistTemplate
		{
			get
			{
				return "<div class='tw-info-header'>Add Picklist Item to Picklist <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
			}
		}
		
		/// <summary>
		/// Starts from the standard New state. Its LayoutCommand must match NewForPicklistForm.
		/// </summary>
		public virtual StateConfiguration NewForPicklist
		{
		    get
		    {
		        var state = RunAdjustment(New);
				
				state.Command = "NEWFORPICKLIST"; 
				state.LayoutCommand = "NEWFORPICKLISTFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				 return state; 
		    }
		}
		public virtual LayoutConfiguration NewForPicklistForm
		{
		    get
		    {
		        var layout = RunAdjustment(NewForm);
				layout.LayoutCommand = "NEWFORPICKLISTFORM";
				// PicklistID is removed, so the parent list cannot be picked on this form.
				layout.Items.RemoveBy("PicklistID");
				layout.Label.Text = "Add Picklist Item to Picklist"; 
				layout.Items.InsertAt(0,FieldConfiguration.TemplateField("NewForPicklistTemplate"));
				// The PicklistItemID field is swapped for a full-width fieldset that holds that
				// same field at 95 percent width.
				layout.Items.ReplaceBy(x => x.PropertyName == "PicklistItemID", new FieldSetConfiguration() { Label = LabelConfiguration.TextOnly("Find an existing Picklist Item or create a new one...") 
				, Layout = FieldSetLayout.Anchor100
				, Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("PicklistItemID").WithSize(Galsanex.Common.Admin.Views.SizeConfiguration.Anchor95)}});
				// The rename happens before SetEnter, so the Enter key is bound to a toolbar item
				// named SaveNewAndNew that exists at that point.
				layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew") ; 
				layout.TopToolbar.SetEnter("SaveNewAndNew");				
				layout.FocusPropertyName = FirstFocusableField(layout.Items); 
				
				return layout;
		    }
		}
		
		public virtual StateConfiguration EditForPicklist
		{
		    get
		    {
		        var state = RunAdjustment(Edit);
				
				state.Command = "EDITFORPICKLIST"; 
				state.LayoutCommand = "EDITFORPICKLISTFORM";
				state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
				 return state; 
		    }
		}
		/// <summary>
		/// Built from the standard edit form. PicklistID is removed before the first focusable
		/// field is marked, so focus cannot land on the removed field.
		/// </summary>
		public virtual LayoutConfiguration EditForPicklistForm
		{
		    get
		    {
		        var layout = RunAdjustment(EditForm);
				layout.LayoutCommand = "EDITFORPICKLISTFORM";
				layout.Items.RemoveBy("PicklistID");
				MarkFirstFocusField(layout.Items);
				
				return layout;
		    }
		}
		
		/// <summary>
		/// Built from the standard Delete action, with its command changed and the label set to
		/// "Remove", the same text the scoped grid's context menu uses.
		/// </summary>
		public virtual ActionConfiguration DeleteForPicklist
		{
		    get
		    {
		        var state = RunAdjustment(Delete);
				
				state.Command = "DELETEFORPICKLIST"; 
				state.Label.Text = "Remove";
				 return state; 
		    }
		}
		#endregion

		#region Grid
		/// <summary>
		/// Both ID columns are added with width 0, so they belong to the column set but take no
		/// space.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				FastColumnList cols = new FastColumnList();
				cols.Add("Title", 240);
				cols.Add("PicklistItemID", 0);
				cols.Add("PicklistTitle", 120);
				cols.Add("PicklistID", 0);
				cols.Add("Value", 120);
				cols.Add("Order", 120);
				cols.Add("Default", 63);
				cols.Add("Active", 54);
				return cols; 
			}
		}
		public override string GridLabelText
		{
			get { return "Picklist Items"; }
		}
		public override SortBy GridInitialSort
		{
			get { return new SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending }; }
		}
		public override List<ToolbarItemConfiguration> GridTopToolbar()
	    {
	       var toolbar = base.GridTopToolbar();
	       // The Active-status filter is placed directly after the toolbar's Search item.
	       toolbar.InsertAfter(t => t.Type == ToolbarItemType.Search, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", Galsanex.Common.Admin.Views.PrimitiveType.Int, "By Active Status", 120, false, true, false, true, "true"));
	        return toolbar;
	    }
		#endregion

		#region Edit Form 
        public override string EditFormTitle
        {
            get { return "Edit Picklist Item: {{Title}}"; }
        }
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get 
            {
                // OverrideNewFormItems is not null, so the ?? always picks it over
                // AdjustNewFormItems(NewFormFields). The edit form therefore gets the new form's
                // layout, plus a modifiable fieldset keyed on PicklistItemID.
                List<LayoutFieldConfiguration> result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                result.Add(GetModifiableFieldset("PicklistItemID"));
                return result;
            }
        }
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields and adds the audit fields and
                // PicklistTitle only when they are missing, so nothing is listed twice. For
                // example, ["PicklistItemID"] becomes
                // ["PicklistItemID","Created","CreatedBy","Modified","ModifiedBy","PicklistTitle"].
                string[] data = NewFormAdditionalDataFields;
				var fields = data.ToList();
				if (!fields.Contains("Created")) fields.Add("Created");
				if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
				if (!fields.Contains("Modified")) fields.Add("Modified");
				if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy"); 
				if (!fields.Contains("PicklistTitle")) fields.Add("PicklistTitle"); 
				data = fields.ToArray();
                return data; 
            }
        }
		#endregion

		#region NewForm 
		public override string NewFormTitle
		{
			get { return "Add Picklist Item"; }
		}
		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Unlike OverrideNewFormItems, this list includes PicklistID. EditFormFields uses
				// it only if OverrideNewFormItems returns null.
				return new List<LayoutFieldConfiguration>() 
				{
					 FieldConfiguration.Auto("PicklistID"),
					 FieldConfiguration.Auto("Title"),
					 FieldConfiguration.Auto("Value"),
					 FieldConfiguration.Auto("Order"),
					 FieldConfiguration.Auto("Default"),
					 FieldConfiguration.Auto("Active")
				}; 
			}
		}
		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// A new array is built on every call, so the list copy
				// EditFormAdditionalDataFields extends does not change this result.
				string[] data = new string[] 
				{
					"PicklistItemID"
				}; 
				return data; 
			}
		}
		#endregion
    }
}
