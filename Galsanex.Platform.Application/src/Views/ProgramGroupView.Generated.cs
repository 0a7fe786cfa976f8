/*
 * Describes how program group records appear in the admin UI's grid, new form and edit form. Each
 * property carries attributes for its label, sorting, search, length limit and the default value
 * used for new records. The grid and form properties list fields by property name, so the names
 * must match the properties above. The edit form reuses the new form's field layout and adds a tab
 * of related-record subviews; the partial class in ProgramGroupView.cs rearranges these layouts.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
	using System.Web;
	using System.Web.Security;
	using Galsanex.Common.Admin.Views;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Linq;
	using d = Galsanex.Platform.Application.Data;
	using a = Galsanex.Platform.Application;
	
	public partial class ProgramGroupView
	{
		/// <summary>
		/// The key gets a fresh Guid on new records and is hidden and disabled, so it reaches the
		/// form only as an additional data field, not as a visible input.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuidId)]
		[IsRequired]
		[NiceName("Program Group")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public virtual System.Guid ProgramGroupID { get; set; }
		
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NewValue("")]
		public virtual System.String Title { get; set; }
		
		[NiceName("Description")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[NewValue("")]
		[IsTextArea]
		public virtual System.String Description { get; set; }
		
		[NiceName("Abbreviation")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NewValue("")]
		public virtual System.String Abbreviation { get; set; }
		
		/// <summary>
		/// Required, and it sets the grid's initial ascending sort.
		/// </summary>
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public virtual System.Int32 Order { get; set; }
		
		[NiceName("Report Due Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.DateTime? ReportDueDate { get; set; }
		
		[IsRequired]
		[NiceName("Report Grace Period")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public virtual System.Int32 ReportGracePeriod { get; set; }
		
		[NiceName("Report Message")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(1000)]
		[Searchable]
		[IsHtmlEditor(Height=400, Mode=HtmlEditorModeEnum.Full)]
		[NewValue("")]
		public virtual System.String ReportMessage { get; set; }
		
		/// <summary>
		/// Set to the current time for new records and disabled, so users see it but cannot edit
		/// it; Modified below follows the same pattern.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.Complete)]
		public virtual System.DateTime Created { get; set; }
		
		/// <summary>
		/// Nullable, with no NewValue attribute; it is not a visible form field and reaches the
		/// edit form only through EditFormAdditionalDataFields, as ModifiedBy does.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? CreatedBy { get; set; }
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.Complete)]
		public virtual System.DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public virtual System.Guid? ModifiedBy { get; set; }
		
		/// <summary>
		/// Nullable, so the third BoolDisplay text covers a null value; new records start as true.
		/// </summary>
		[NiceName("Show In Attendance")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No","unknown")]
		[NewValue(true)]
		public virtual System.Boolean? ShowInAttendance { get; set; }

		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var columns = new FastColumnList();
				columns.Add("Title", 240);
				// A width of 0 keeps the key in the grid's column list without showing it.
				columns.Add("ProgramGroupID", 0);
				columns.Add("Description", 120);
				columns.Add("Abbreviation", 120);
				columns.Add("Order", 120);
				columns.Add("ReportDueDate", 120);
				columns.Add("ReportGracePeriod", 120);
				columns.Add("ReportMessage", 120);
				return columns;
			}
		}

		public override string GridLabelText
		{
			get { return "Program Groups"; }
		}

		public override SortBy GridInitialSort
		{
			get { return new SortBy() { PropertyName = "Order", Direction = SortDirection.Ascending }; }
		}

		public override string EditFormTitle
		{
			// The {{Title}} token refers to the Title property.
			get { return "Edit Program Group: {{Title}}"; }
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// Builds on the new form's layout, either OverrideNewFormItems when set or
				// NewFormFields as rearranged by AdjustNewFormItems, and then appends one tab of
				// subviews. Each subview passes the FORPROGRAMGROUP state command along with its
				// view type.
				var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
				fields.Add(new TabConfiguration()
				{
					Size = SizeConfiguration.Anchor95AndHeight(400),
					Items = new List<LayoutFieldConfiguration>()
					{
						SubviewConfiguration.SimpleAsFit("Charts", typeof(ChartView), "FORPROGRAMGROUP"),
						SubviewConfiguration.SimpleAsFit("Core Requirement Joins", typeof(CoreRequirementJoinView), "FORPROGRAMGROUP"),
						SubviewConfiguration.SimpleAsFit("Course Templates", typeof(CourseTemplateView), "FORPROGRAMGROUP"),
						SubviewConfiguration.SimpleAsFit("Courses", typeof(CourseView), "FORPROGRAMGROUP"),
						SubviewConfiguration.SimpleAsFit("Programs in this Program Group", typeof(ProgramGroupJoinProgramView), "FORPROGRAMGROUP"),
						GetModifiableTab("ProgramGroupID")
					}
				});
				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Adds the four audit fields to the new form's list and skips any name already
				// there; with NewFormAdditionalDataFields as shown, the result is ProgramGroupID,
				// Created, CreatedBy, Modified, ModifiedBy.
				var fields = NewFormAdditionalDataFields.ToList();
				if (!fields.Contains("Created")) fields.Add("Created");
				if (!fields.Contains("CreatedBy")) fields.Add("CreatedBy");
				if (!fields.Contains("Modified")) fields.Add("Modified");
				if (!fields.Contains("ModifiedBy")) fields.Add("ModifiedBy");
				return fields.ToArray();
			}
		}

		public override string NewFormTitle
		{
			get { return "Add Program Group"; }
		}

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Lists the fields in declaration order with automatic editors; AdjustNewFormItems
				// regroups them, and the edit form starts from the same regrouped list.
				return new List<LayoutFieldConfiguration>()
				{
					FieldConfiguration.Auto("Title"),
					FieldConfiguration.Auto("Description"),
					FieldConfiguration.Auto("Abbreviation"),
					FieldConfiguration.Auto("Order"),
					FieldConfiguration.Auto("ReportDueDate"),
					FieldConfiguration.Auto("ReportGracePeriod"),
					FieldConfiguration.Auto("ReportMessage"),
					FieldConfiguration.Auto("ShowInAttendance")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			// Carries the hidden key with the form data even though no visible field shows it.
			get { return new string[] { "ProgramGroupID" }; }
		}
	}
}
