/*
 * Defines the admin CRUD view for assessment period types. The attributed virtual properties
 * describe each field's key, default value, validation, display and search behavior. The overrides
 * build the grid, its toolbar and the new and edit forms from those properties. The new form lays
 * out Title, Order, Active and Abbreviation and carries the ID as extra data. The edit form reuses
 * the new form's fields, appends a tab holding the assessment periods subview, and adds the audit
 * fields to the extra data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
	public class AssessmentPeriodTypeView : CrudViewBaseSimple<
		AssessmentPeriodType,
		AssessmentPeriodType.Full,
		AssessmentPeriodType.App,
		tw_AssessmentPeriodType,
		Guid>
	{

		public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
		{
			// Removes every tab configuration from the incoming fields, then appends the
			// modifiable fieldset keyed on the ID property.
			return Fields.RemoveBy(x => x is TabConfiguration).AddTo(GetModifiableFieldset("AssessmentPeriodTypeID"));
		}

 		/// <summary>
 		/// Hidden and disabled on forms; a new Guid is assigned on creation, as its NewValue
 		/// attribute specifies.
 		/// </summary>
 		[PrimaryKey]
 		[NewValue(NewValue.SpecialValue.NewGuid)]
 		[IsRequired]
		[NiceName("Assessment Period Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden, Disabled]
		public virtual Guid AssessmentPeriodTypeID { get; set; }

 		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
 		[StringLength(100)]
 		[NewValue("")]   	
		public virtual string Title { get; set; }

 		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]		
		public virtual int Order { get; set; }

		/// <summary>
		/// BoolDisplay gives the markup for true and for false; new rows start as true.
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>","<span class='tw-inactive'>Inactive</span>" , "unknown")]
		[NewValue(true)]			
		public virtual bool Active { get; set; }

		/// <summary>
		/// Created and Modified are disabled and default to the current time on new rows. They
		/// appear in no form layout and reach the edit form only through
		/// EditFormAdditionalDataFields.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display= Galsanex.Common.Lib.DatetimeDisplayEnum.DateTimeString)]
		[NewValue(NewValue.SpecialValue.Now)]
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
		[DatetimeDisplay(Display= Galsanex.Common.Lib.DatetimeDisplayEnum.DateTimeString)]
		[NewValue(NewValue.SpecialValue.Now)]
		public virtual DateTime Modified { get; set; }
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual Guid? ModifiedBy { get; set; }

		[NiceName("Abbreviation")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
 		[StringLength(100)]
 		[NewValue("")]   	
		public virtual string Abbreviation { get; set; }

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
			// Each entry pairs a property name with a column width; the ID entry has width 0.
			var columns = new FastColumnList
			{
				{ nameof(Title)                    , 240},
				{ nameof(AssessmentPeriodTypeID)   , 000},
				{ nameof(Order)                    , 120},
				{ nameof(Active)                   ,  54},
				{ nameof(Abbreviation)             , 120}
			};
				return columns;
			}
		}
 		public override string GridLabelText => "Assessment Period Types";
		/// <summary>
		/// The grid opens sorted by Order ascending.
		/// </summary>
		public override SortBy GridInitialSort => new SortBy() { PropertyName = nameof(Order), Direction = SortDirection.Ascending };
		public override List<ToolbarItemConfiguration> GridTopToolbar()
		{
			var lst = base.GridTopToolbar();
			// Places a boolean picklist filter on Active immediately after the Add New button in
			// the base toolbar.
			lst.InsertAfter(t => t.Type == ToolbarItemType.AddNewButton, 
				ToolbarItemConfiguration.Picklist(
					typeof(ActiveColumnFilter), 
					nameof(AssessmentPeriodType.Active),
					PrimitiveType.Bool, "By Active Status",120,false,true,false,true,"true"
				));
			return lst;
		}

 		public override string EditFormTitle => "Edit Assessment Period Type: {{Title}}";
		/// <summary>
		/// Starts from OverrideNewFormItems when it is set, otherwise from the adjusted new form
		/// fields. It then appends a tab, 95 anchored and 400 high, holding the assessment periods
		/// subview and the modifiable tab.
		/// </summary>
		public override List<LayoutFieldConfiguration> EditFormFields => (OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields)).AddTo( new TabConfiguration { 
			Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration> {
 				SubviewConfiguration.SimpleAsFit("Assessment Periods", typeof(AssessmentPeriodView),"FORASSESSMENTPERIODTYPE"),
				GetModifiableTab("AssessmentPeriodTypeID")
			}
		});
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				var x = NewFormAdditionalDataFields;
				var lst = x.ToList();
					// Each audit field is added only if absent, avoiding duplicates. For example,
					// {AssessmentPeriodTypeID} becomes {AssessmentPeriodTypeID, Created,
					// CreatedBy, Modified, ModifiedBy}.
					if (!lst.Contains(nameof(Created))) lst.Add(nameof(Created));
					if (!lst.Contains(nameof(CreatedBy))) lst.Add(nameof(CreatedBy));
					if (!lst.Contains(nameof(Modified))) lst.Add(nameof(Modified));
					if (!lst.Contains(nameof(ModifiedBy))) lst.Add(nameof(ModifiedBy));
				x = lst.ToArray();
				return x;
			}

		}
		public override string NewFormTitle => "Add Assessment Period Type";
		public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
 		{
			FieldConfiguration.Auto(nameof(Title)),
			FieldConfiguration.Auto(nameof(Order)),
			FieldConfiguration.Auto(nameof(Active)),
			FieldConfiguration.Auto(nameof(Abbreviation)),
		};
		/// <summary>
		/// The new form carries only the ID as extra data, since the ID is not among the laid-out
		/// fields.
		/// </summary>
		public override string[] NewFormAdditionalDataFields => new[] { nameof(AssessmentPeriodTypeID) };

	}
}
