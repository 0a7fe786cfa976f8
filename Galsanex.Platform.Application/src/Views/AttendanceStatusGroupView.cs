/*
 * Defines the admin grid and the add and edit forms for attendance status group records, with one
 * attribute-tagged property per stored column. The grid lists ten columns sorted by Order
 * ascending, and AdjustGridColumns takes out the UseWas column. The add form uses the grouped
 * layout from OverrideNewFormItems. EditFormFields builds on that same layout and appends a tab
 * holding the group's attendance statuses and a modifiable tab. The edit form also carries the
 * four audit fields on top of the record key listed for the add form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Database-driven view of entity: AttendanceStatusGroup (represents table: tw_AttendanceStatusGroup)
    /// </summary>

	[NiceName("Attendance Status Groups")]
    public class AttendanceStatusGroupView: CrudViewBaseSimple<AttendanceStatusGroup, AttendanceStatusGroup.Full, AttendanceStatusGroup.App, tw_AttendanceStatusGroup, Guid>
    {



        /// <summary>
        /// Returns the given column list with the "UseWas" column removed through RemoveBy, so that
        /// flag is left out even though GridColumns lists it.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return Columns.RemoveBy("UseWas");
        }

        /// <summary>
        /// Renames the tab that shows the AttendanceStatusView subview to "Statuses"; other fields
        /// in the list are passed through by ChangeTabTitle.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            return Fields.ChangeTabTitle(typeof(AttendanceStatusView), "Statuses");
        }

		/// <summary>
		/// Replaces the flat NewFormFields layout with four rows anchored at full width: Title and
		/// Display, Order with a color picker for Color, then the flags with help tips. Each call
		/// builds a new list, so a caller that appends to the result leaves later results
		/// unchanged.
		/// </summary>
		public override List<LayoutFieldConfiguration> OverrideNewFormItems
		{
			get
			{
                return new List<LayoutFieldConfiguration> 
                { 
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("Display").WithQuickTip(@"The text you enter into here will be displayed on official attendance and assessment reports you generate in the report viewer. For example, if you type in 'Absent' here then reports will read 'Bobby was Absent 3 times' and if you type 'Present (for departure)' then the reports will read 'Bobby was Present (for departure) 3 times.'")
                    ),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                        FieldConfiguration.Auto("Order"),
                        FieldConfiguration.ColorPicker("Color")
                    ),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                        FieldConfiguration.Auto("Default"),
                        FieldConfiguration.Auto("IsArrival").WithQuickTip("Attendance can be taken at the beginning of the school day as well as at the end of the school day. For example, when attendance is taken at the beginning of the day, a student may be \"late\" but when attendance is taken at the end of the day, that student may be marked as \"present\" (i.e., the child was not there at the beginning of the day but was there at the end). Likewise, a child may be \"present\" at the beginning of the day but \"left early\" at the end of the day (i.e., this allows you to take note of the fact that the child did come to school but did not complete the full day). When you check the box 'Is Arrival' you are declaring this attendance status group as an attendance status that can be used for <em>arrivals</em> (the beginning of the day, e.g., 'present' or 'late'), when you leave the 'Is Arrival' box unchecked you are declaring the attendance status group as an attendance status for <em>departures</em> (the end of the day, e.g., 'present' or 'left early')"),
                        FieldConfiguration.Auto("UseWas"),
                        FieldConfiguration.Auto("UseDays").WithQuickTip("If this box is checked, then whenever you run an attendance report, the attendance summary will use the term 'days' rather than 'times' to describe the student's attendance status for this group. For example, if this is the 'Absent' attendance status group, then the summary may read 'James was absent 3 <em>days</em>' if you check the 'Use Days' checkbox or else it will read 'James was absent 3 <em>times</em> if you leave that checkbox unchecked."),
                        FieldConfiguration.Auto("ShowTime")
                    ),
                };
			}
		}


		/// <summary>
		/// Record key; NewValue.SpecialValue.MagicNewRecord marks its value for new records, and it
		/// is hidden and disabled on forms.
		/// </summary>
		[NiceName("Attendance Status Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        [IsRequired]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.MagicNewRecord)]
        public virtual Guid AttendanceStatusGroupID { get; set; }

        /// <summary>
        /// Required, searchable, up to 100 characters, and starts empty on a new record.
        /// </summary>
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        [IsRequired]
        public virtual System.String Title { get; set; }

        /// <summary>
        /// Same limits as Title, but not marked required.
        /// </summary>
        [NiceName("Display")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual System.String Display { get; set; }

        /// <summary>
        /// New records start with this flag off, while IsArrival, UseWas, UseDays and ShowTime all
        /// start on.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual System.Boolean Default { get; set; }

        /// <summary>
        /// Required but has no NewValue, so a new record starts from the Int32 default of 0 unless
        /// the user enters a value; the grid sorts on this field.
        /// </summary>
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsRequired]
        public virtual System.Int32 Order { get; set; }

        [NiceName("Color")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual System.String Color { get; set; }

        [NiceName("Is Arrival")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        [IsRequired]
        public virtual System.Boolean IsArrival { get; set; }

        [NiceName("Use Was")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        [IsRequired]
        public virtual System.Boolean UseWas { get; set; }

        [NiceName("Use Days")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        [IsRequired]
        public virtual System.Boolean UseDays { get; set; }

        [NiceName("Show Time")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        [IsRequired]
        public virtual System.Boolean ShowTime { get; set; }

        /// <summary>
        /// Created and Modified both start from NewValue.SpecialValue.MagicNow and are disabled, so
        /// users cannot edit them on the forms.
        /// </summary>
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.MagicNow)]
        [IsRequired]
        public virtual System.DateTime Created { get; set; }

        /// <summary>
        /// Nullable, so a record with no creator stored has no value here; the same holds for
        /// ModifiedBy.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> CreatedBy { get; set; }

        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [NewValue(NewValue.SpecialValue.MagicNow)]
        [IsRequired]
        public virtual System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Nullable<System.Guid> ModifiedBy { get; set; }

		/// <summary>
		/// Column widths are in the order the columns appear; AttendanceStatusGroupID is listed
		/// with width 0.
		/// </summary>
		public override List<GridColumnConfiguration> GridColumns
		{
			get
			{
				var columns = new FastColumnList();
				columns.Add("Title",240);
				columns.Add("AttendanceStatusGroupID",0);
				columns.Add("Display",120);
				columns.Add("Default",63);
				columns.Add("Order",120);
				columns.Add("Color",120);
				columns.Add("IsArrival",81);
				columns.Add("UseWas",54);
				columns.Add("UseDays",63);
				columns.Add("ShowTime",72);
				return columns;
			}
		}

        public override string GridLabelText
        {
            get { return "Attendance Status Groups"; }
        }

		/// <summary>
		/// Grid rows start ordered by the Order field from lowest to highest, for example 0, 1, 2.
		/// </summary>
		public override SortBy GridInitialSort
		{
			get
			{
				return new SortBy { PropertyName = "Order", Direction = SortDirection.Ascending };
			}
		}

		public override string EditFormTitle
		{
			get
			{
				// The {{Title}} token names the record's Title field inside the title text.
				return "Edit Attendance Status Group: {{Title}}";
			}
		}

		public override List<LayoutFieldConfiguration> EditFormFields
		{
			get
			{
				// The class's OverrideNewFormItems getter always returns a list, so here the
				// fallback to AdjustNewFormItems(NewFormFields) is not used. Because that getter
				// builds a new list on each call, adding the tab below leaves the add form layout
				// unchanged.
				List<LayoutFieldConfiguration> fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

				// Add modifyable fields
				fields.Add(new TabConfiguration { Size = SizeConfiguration.Anchor95AndHeight(400), 
					Items = new List<LayoutFieldConfiguration>
					{
						SubviewConfiguration.SimpleAsFit("Attendance Statuses", typeof(AttendanceStatusView), "FORATTENDANCESTATUSGROUP"),
						GetModifiableTab("AttendanceStatusGroupID")
					}
				});

				return fields;
			}
		}

		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// Starts from the add form's list, which holds only AttendanceStatusGroupID.
				var currentAddFields = NewFormAdditionalDataFields;
				var fieldList = currentAddFields.ToList();
				// Each Contains check keeps the list free of duplicates. With the current base
				// list the result is AttendanceStatusGroupID, Created, CreatedBy, Modified,
				// ModifiedBy.
				if(!fieldList.Contains("Created")) fieldList.Add("Created");
				if(!fieldList.Contains("CreatedBy")) fieldList.Add("CreatedBy");
				if(!fieldList.Contains("Modified")) fieldList.Add("Modified");
				if(!fieldList.Contains("ModifiedBy")) fieldList.Add("ModifiedBy");
				currentAddFields = fieldList.ToArray();
				return currentAddFields;
			}
		}

        public override string NewFormTitle
        {
            get { return "Add Attendance Status Group"; }
        }

		public override List<LayoutFieldConfiguration> NewFormFields
		{
			get
			{
				// Plain list of all nine editable fields with no row grouping and no color picker.
				// EditFormFields uses this list only when OverrideNewFormItems returns null.
				return new List<LayoutFieldConfiguration>
				{
				FieldConfiguration.Auto("Title"),
				FieldConfiguration.Auto("Display"),
				FieldConfiguration.Auto("Default"),
				FieldConfiguration.Auto("Order"),
				FieldConfiguration.Auto("Color"),
				FieldConfiguration.Auto("IsArrival"),
				FieldConfiguration.Auto("UseWas"),
				FieldConfiguration.Auto("UseDays"),
				FieldConfiguration.Auto("ShowTime")
				};
			}
		}

		public override string[] NewFormAdditionalDataFields
		{
			get
			{
				// The record key is sent with the add form as an extra data field even though no
				// layout item shows it.
				return new string[]
				{
				@"AttendanceStatusGroupID"
				};
			}
		}
	}
}
