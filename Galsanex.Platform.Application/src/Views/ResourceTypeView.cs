/*
 * Defines the admin CRUD view for resource types: grid columns and initial sort, the add form, and
 * an edit form built from it. The add form lists Color, Title, Description and Default, and
 * AdjustNewFormItems rearranges them into rows. EditFormFields takes OverrideNewFormItems when it
 * is non-null, otherwise the adjusted add-form fields, then appends a tab with a resources subview
 * and a modification tab. EditFormAdditionalDataFields starts from the add form's hidden key and
 * adds the audit fields, so the edit form carries them too.
 */
using System;
using System.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application.Views
{
	public class ResourceTypeView : CrudViewBaseSimple<ResourceType, ResourceType.Full, ResourceType.App, Data.tw_ResourceType, Guid>
	{
		public override bool UseQuickKeysForNewForm => true;
		/// <summary>
		/// Works on base.OverrideGridColumns rather than GridColumns, matching columns by
		/// PropertyName and setting Color to width 60 and Title to 150.
		/// </summary>
		public override List<GridColumnConfiguration> OverrideGridColumns => base.OverrideGridColumns.ChangeBy((item) => item.PropertyName == "Color", (item) => { item.Width = 60; return item; }).ChangeBy((item) => item.PropertyName == "Title", (item) => { item.Width = 150; return item; });
		public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// Title moves to position 0, then Color and Default share one horizontal row.
			var f_one = Fields
				.MoveTo("Title", 0)
				.MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){
					"Color", "Default"});
			// Description is wrapped in its own single-item row.
			return f_one
				.MoveIntoHorizontal(new Galsanex.Common.Admin.Views.Fast.Fields.Horizontal(){
					"Description"});
		}
		
		/// <summary>
		/// Hidden and disabled, so it is never edited on screen; NewFormAdditionalDataFields still
		/// sends it with the form data.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Key)]
		[IsRequired]
		[NiceName("Resource Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid ResourceTypeID {get; set;}
		
		/// <summary>
		/// The picklist's display template shows the raw value in a bordered box when empty,
		/// otherwise a colour swatch using the x-cal-{{Value}}-ad CSS class; the grid template
		/// renders the same swatch from Color.
		/// </summary>
		[IsRequired]
		[NiceName("Color")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(20)]
		[Searchable]
		[NewValue("")]
		[PicklistField(PicklistName = typeof(CalendarColorPickList), AllowBlank = false, AllowNew = false, Mode = PicklistMode.Select, DisplayOverrideTemplate = "{{#empty Value}}<div style=\"border: solid 1px #999;height:22px\">{{Value}}</div>{{/empty}}{{#notEmpty Value}}<div class=\"x-cal-{{Value}}-ad\" style=\"height:22px\">&nbsp;&nbsp;&nbsp;&nbsp;</div>{{/notEmpty}}")]
		[TemplateColumnDisplay(TemplateText = "<div class=\"x-cal-{{Color}}-ad\" style=\"height:22px\">&nbsp;&nbsp;&nbsp;&nbsp;</div>")]
		public virtual System.String Color {get; set;}
		
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual System.String Title {get; set;}
		
		[NiceName("Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[NewValue("")]
		[IsTextArea]
		public virtual System.String Description {get; set;}
		
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public virtual System.Boolean Default {get; set;}
		
		/// <summary>
		/// Disabled and defaulted to the date on new records; the edit form carries it only through
		/// EditFormAdditionalDataFields.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Date)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		public virtual System.DateTime Created {get; set;}
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy {get; set;}
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Date)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		public virtual System.DateTime Modified {get; set;}
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy {get; set;}
		
		public override List<GridColumnConfiguration> GridColumns {get {
			var colConfig = new FastColumnList();
			{
				colConfig.Add("Title", 240);
				// Width 0 keeps the key column in the grid list without giving it visible width.
				colConfig.Add("ResourceTypeID", 0);
				colConfig.Add("Color", 120);
				colConfig.Add("Description", 120);
				colConfig.Add("Default", 63);
			}
			return colConfig;
		}}
		
		public override string GridLabelText => "Resource Types";
		public override  SortBy  GridInitialSort => new SortBy{ PropertyName = "Title", Direction = SortDirection.Ascending };
		public override string EditFormTitle => "Edit Resource Type: {{Title}}";
		
		public override List<LayoutFieldConfiguration> EditFormFields 
		{ 
			get
			{
				// Appending after the form fields places the tab below them.
				List<LayoutFieldConfiguration> _fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				// The Resources subview gets the "FORRESOURCETYPE" argument; the modification tab
				// is keyed by the ResourceTypeID property name.
				_fields.Add(new TabConfiguration() {
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>()
					{
						SubviewConfiguration.SimpleAsFit("Resources", typeof(ResourceView), "FORRESOURCETYPE"),
						GetModifiableTab(nameof(ResourceTypeID))
					}
				});
				return _fields;
			}
		}
		
		public override string[] EditFormAdditionalDataFields
		{
			
			get
			{
				
				// Contains checks stop duplicates. Example: ["ResourceTypeID"] becomes
				// ["ResourceTypeID", "Created", "CreatedBy", "Modified", "ModifiedBy"].
				string[] _fields = NewFormAdditionalDataFields;
				var _list = _fields.ToList();
				if (!_list.Contains(nameof(Created))) _list.Add(nameof(Created));
				if (!_list.Contains(nameof(CreatedBy))) _list.Add(nameof(CreatedBy));
				if (!_list.Contains(nameof(Modified))) _list.Add(nameof(Modified));
				if (!_list.Contains(nameof(ModifiedBy))) _list.Add(nameof(ModifiedBy));
				_fields = _list.ToArray();
				return _fields;
			}
		}
		
		public override string NewFormTitle => "Add Resource Type";
		
		/// <summary>
		/// Returns a new list on every read, so callers that add items do not change later reads.
		/// </summary>
		public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
		{
			FieldConfiguration.Auto(nameof(Color)),
			FieldConfiguration.Auto(nameof(Title)),
			FieldConfiguration.Auto(nameof(Description)),
			FieldConfiguration.Auto(nameof(Default))
		};
		
		public override string[] NewFormAdditionalDataFields => new string[]{nameof(ResourceTypeID)};
		
	}
}
