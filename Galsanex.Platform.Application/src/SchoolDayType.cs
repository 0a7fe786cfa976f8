/*
 * Business object for a school day type record, built from a Data.tw_SchoolDayType row, with
 * attributes on each property that declare its display name, required state and initial value. The
 * nested App class adds get-or-create helpers for four standard types (holiday, weekend, regular
 * school day, non-school work day). Each helper resolves its record through a stored client
 * setting ID, then an exact title match, and only then by creating and saving a new record and
 * storing its ID. CascadingDelete runs before a delete and handles the SchoolDay and HolidayList
 * children that reference the type. The pick list offers every type sorted by title.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application
{
	#region Business Layer

	/// <summary>
	/// The business layer object for the SchoolDayType class.
	/// </summary>
	[HasDefaultTrait]
	[SchoolDayType.CascadingDelete]
	public class SchoolDayType : GalsanexPlatformObject<SchoolDayType, Data.tw_SchoolDayType>, IFilterable
	{

		#region Business Layer Properties

		/// <summary>
		/// Gets or sets the SchoolDayTypeID property.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("School Day Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid SchoolDayTypeID { get; set; }

		/// <summary>
		/// Gets or sets the Title property.
		/// </summary>
		[IsRequired]
		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets the TakeDailyAttendance property.
		/// </summary>
		[IsRequired]
		[NiceName("Take Daily Attendance")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool TakeDailyAttendance { get; set; }

		/// <summary>
		/// Gets or sets the TakeClassAttendance property.
		/// </summary>
		[IsRequired]
		[NiceName("Take Class Attendance")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool TakeClassAttendance { get; set; }

		/// <summary>
		/// Gets or sets the HalfDay property.
		/// </summary>
		[IsRequired]
		[NiceName("Half Day")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool HalfDay { get; set; }

		/// <summary>
		/// Gets or sets the DayOff property.
		/// </summary>
		[IsRequired]
		[NiceName("Day Off")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool DayOff { get; set; }

		/// <summary>
		/// Gets or sets the EmployeeWorkDay property.
		/// </summary>
		[IsRequired]
		[NiceName("Employee Work Day")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool EmployeeWorkDay { get; set; }

		/// <summary>
		/// Gets or sets the Default property.
		/// </summary>
		[NiceName("Default")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool Default { get; set; }

		/// <summary>
		/// Gets or sets the IncludeInHoursReport property.
		/// </summary>
		[IsRequired]
		[NiceName("Include In Hours Report")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool IncludeInHoursReport { get; set; }

		/// <summary>
		/// Gets or sets the Created property.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeString)]
		[NewValue(NewValue.SpecialValue.AlwaysCallGetValue)]
		public DateTime Created { get; set; }

		/// <summary>
		/// Gets or sets the CreatedBy property.
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		/// <summary>
		/// Gets or sets the Modified property.
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeString)]
		[NewValue(NewValue.SpecialValue.AlwaysCallGetValue)]
		public DateTime Modified { get; set; }

		/// <summary>
		/// Gets or sets the ModifiedBy property.
		/// </summary>
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }


		#endregion

		#region Business Layer Constructors

		public SchoolDayType() : base() { }

		/// <summary>
		/// Wraps an existing data row; used by the title queries in App to turn rows into business
		/// objects.
		/// </summary>
		public SchoolDayType(Data.tw_SchoolDayType obj) : base(obj) { }

		#endregion

		#region Business Layer Methods

		/// <summary>
		/// Each call opens a fresh PlatformDataContext from GetConnectionString. LINQ to SQL reads
		/// CommandTimeout in seconds, so 36000 allows a command up to 10 hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// A throwaway instance exists only to reach the instance method GetDataContext. Each read
		/// returns a new context that the caller owns and must dispose, which is why every caller
		/// wraps it in a using block.
		/// </summary>
		protected static Data.PlatformDataContext NewDataContext
		{
			get
			{
				return new SchoolDayType().GetDataContext() as Data.PlatformDataContext;
			}
		}

		/// <summary>
		/// Counts the records matching a filter or filter condition ID. The QueryModifier carries
		/// the ID, App.search_query supplies the base query, and Apply narrows it. Count runs at
		/// once, so the query finishes before the context is disposed.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			var mod = new QueryModifier();
			mod.FilterID = FilterIDOrFilterConditionID;
			using (var ctx = NewDataContext)
			{
				var query = App.search_query(ctx, mod);
				var res = query.Apply(ctx, mod).Count();
				return res;
			}
		}

		/// <summary>
		/// Any caller asking this type for its system class ID gets an exception rather than a
		/// number.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type SchoolDayType does not have its SystemClassId set!");
		}


		public override string SecurableName
		{
			get { return "SchoolDayType"; }
		}

		#endregion

		#region Custom Business Logic

		/// <summary>
		/// The business layer Application logic class for the SchoolDayType class.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<SchoolDayType, Data.tw_SchoolDayType, SchoolDayType.Full, Guid, SchoolDayType.App>
		{

            #region Holiday Type
            /// <summary>
            /// Resolves the holiday type in three steps: the ID stored in the setting, then the
            /// first record titled exactly "Holiday", then a newly created record. Only the
            /// creation path writes the setting. A record found by title is returned without
            /// storing its ID, so the title lookup runs again on later calls.
            /// </summary>
            public static SchoolDayType GetOrCreateHolidayType()
            {
                using (var ctx = SchoolDayType.NewDataContext)
                {
                    var id = ClientSettings.SchoolDayHolidayID.GetValue();
                    if (id.HasValue)
                    {
                        // Get can return null when the stored ID points to a record that no longer
                        // exists; the method then falls through to the title lookup.
                        var type = Get(id.Value);
                        if (type != null) return type;
                    }
                    var title = "Holiday";
                    // The context is used only for this title query; Get, New and Update run
                    // outside it. When several rows share the title, FirstOrDefault takes one with
                    // no defined order.
                    var ret_query = ctx.tw_SchoolDayTypes.Where(s => s.Title == title).Select(s => new SchoolDayType(s));
                    var ret = ret_query.FirstOrDefault();

                    if (ret == null)
                    {
                        // All five day flags are set explicitly here, so the NewValue defaults of
                        // true do not apply to them. Default and IncludeInHoursReport keep
                        // whatever New gives them.
                        ret = App.New();
                        ret.Title = title;
                        ret.DayOff = true;
                        ret.EmployeeWorkDay = false;
                        ret.HalfDay = false;
                        ret.TakeClassAttendance = false;
                        ret.TakeDailyAttendance = false;
                        // The record is saved before its ID goes into the setting, so the setting
                        // never names an unsaved row. If Update throws, the setting stays as it
                        // was.
                        App.Update(ret);
                        ClientSettings.SchoolDayHolidayID.SetValue(ret.SchoolDayTypeID);
                    }

                    return ret;
                }
                
            }


            /// <summary>
            /// Uses the same three-step lookup and the same flags as the holiday type. Only the
            /// title "Weekend" and the SchoolDayWeekendID setting differ.
            /// </summary>
            public static SchoolDayType GetOrCreateWeekendType()
            {
                using (var ctx = SchoolDayType.NewDataContext)
                {
                    var id = ClientSettings.SchoolDayWeekendID.GetValue();
                    if (id.HasValue)
                    {
                        var type = Get(id.Value);
                        if (type != null) return type;
                    }
                    var title = "Weekend";
                    var ret_query = ctx.tw_SchoolDayTypes.Where(s => s.Title == title).Select(s => new SchoolDayType(s));
                    var ret = ret_query.FirstOrDefault();

                    if (ret == null)
                    {
                        ret = App.New();
                        ret.Title = title;
                        ret.DayOff = true;
                        ret.EmployeeWorkDay = false;
                        ret.HalfDay = false;
                        ret.TakeClassAttendance = false;
                        ret.TakeDailyAttendance = false;
                        App.Update(ret);
                        ClientSettings.SchoolDayWeekendID.SetValue(ret.SchoolDayTypeID);
                    }

                    return ret;
                }

            }
            #endregion

            #region School Day Type

            /// <summary>
            /// The regular school day is the reverse of the holiday type: not a day off, a work
            /// day, and both daily and class attendance are taken.
            /// </summary>
            public static SchoolDayType GetOrCreateRegularType()
			{
				using (var ctx = SchoolDayType.NewDataContext)
				{
					var id = ClientSettings.SchoolDaySchoolDayID.GetValue();
					if (id.HasValue)
					{
						var type = Get(id.Value);
						if (type != null) return type;
					}
					var title = "School Day";
					var ret_query = ctx.tw_SchoolDayTypes.Where(s => s.Title == title).Select(s => new SchoolDayType(s));
					var ret = ret_query.FirstOrDefault();

					if (ret == null)
					{
						ret = App.New();
						ret.Title = title;
						ret.DayOff = false;
						ret.EmployeeWorkDay = true;
						ret.HalfDay = false;
						ret.TakeClassAttendance = true;
						ret.TakeDailyAttendance = true;
						App.Update(ret);
						ClientSettings.SchoolDaySchoolDayID.SetValue(ret.SchoolDayTypeID);
					}

					return ret;
				}

			}
			#endregion
			#region Non School Day Work Day Type
			/// <summary>
			/// This type is the only one created as both a day off and an employee work day. It is
			/// a day off for students but a work day for staff, with no attendance taken.
			/// </summary>
			public static SchoolDayType GetOrCreateNonSchoolDayWorkDayType()
			{
				using (var ctx = SchoolDayType.NewDataContext)
				{
					var id = ClientSettings.SchoolDayNonSchoolDayWorkDayID.GetValue();
					if (id.HasValue)
					{
						var type = Get(id.Value);
						if (type != null) return type;
					}
					var title = "Non-School Day Work Day";
					var ret_query = ctx.tw_SchoolDayTypes.Where(s => s.Title == title).Select(s => new SchoolDayType(s));
					var ret = ret_query.FirstOrDefault();

					if (ret == null)
					{
						ret = App.New();
						ret.Title = title;
						ret.DayOff = true;
						ret.EmployeeWorkDay = true;
						ret.HalfDay = false;
						ret.TakeClassAttendance = false;
						ret.TakeDailyAttendance = false;
						App.Update(ret);
						ClientSettings.SchoolDayNonSchoolDayWorkDayID.SetValue(ret.SchoolDayTypeID);
					}

					return ret;
				}
			}
			#endregion
		}

		/// <summary>
		/// Contains the application logic for filters defined in code, for this type
		/// </summary>
		public class SystemFilters
		{

		}

		/// <summary>
		/// Ensures that when an SchoolDayType is deleted, all it's children are deleted with it.
		/// </summary>
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Handles the children of the type being deleted and does not delete the type itself.
			/// Input that is not a SchoolDayType returns Success untouched. When Confirmed is true,
			/// every child SchoolDay and HolidayList is deleted and each result is added into
			/// result. When it is false, nothing is deleted and a prompt listing the counts is
			/// built instead.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection result = ValidationResultCollection.Success;
				SchoolDayType item = to_delete as SchoolDayType;
				if (null == item) return result;

				using (var trx = TransactionHelper.NewReadCommitted())
				{
					var confirmMessage = "";
					var count = 0;
                    {
                        var children = SchoolDay.App.GetBySchoolDayTypeID(item.SchoolDayTypeID);
                        // The null-conditional comparison is false when children or its
                        // TotalRecords is null, so that case is skipped like an empty list.
                        if (children?.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
                                foreach (var item_child in children)
                                    result += SchoolDay.App.Delete(item_child.SchoolDayID, true);
                            }
                            else
                            {
                                // For example, 3 school days and 2 holiday lists with Confirmed
                                // false give two message lines, "3 … School Daies" and "2 …
                                // Holiday Lists", and a single Confirm-level result.
                                count = children.TotalRecords ?? 0;
                                if (count > 0)
                                    confirmMessage += $"<b>{count}</b> School Daies will also be deleted.<br/>";
                            }
                        }
                    }
                    {
                        var count_2 = 0;
                        var children_2 = HolidayList.App.GetBySchoolDayTypeID(item.SchoolDayTypeID);
                        if (children_2?.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
                                foreach (var item_child in children_2)
                                    result += HolidayList.App.Delete(item_child.HolidayListID, true);
                            }
                            else
                            {
                                count_2 = children_2.TotalRecords ?? 0;
                                if (count_2 > 0)
                                    confirmMessage += $"<b>{count_2}</b> Holiday Lists will also be deleted.<br/>";
                            }
                        }
                    }
                    // The prompt is added only on the unconfirmed path, because the confirmed path
                    // never appends to confirmMessage. It is also skipped when a child delete has
                    // already failed.
                    if (!string.IsNullOrEmpty(confirmMessage) && result.WasSuccessful)
						result.AddResult(new ValidationResult()
						{
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
							Message = "Are you sure you want to delete this record?<br/><br/>" + confirmMessage
						});

					// The unconfirmed path also completes here, since it changes nothing and
					// leaves result successful.
					if (result.WasSuccessful) trx.Complete(); //only complete if you successfully deleted all the children.
					return result;
				}

			}

		}

		/// <summary>
		/// The logic class for the Full SchoolDayType, which is based on
		/// the original SchoolDayType class.
		/// <para/>
		/// Is a Full <see cref="SchoolDayType"/>.
		/// </summary>
		[XmlType("SchoolDayTypeFull", Namespace = "https://www.jalmevo.example/schemas/SchoolDayTypeFull")]
		public class Full : SchoolDayType, IExtend<SchoolDayType, Full>
		{
			public Full() { }
			/// <summary>
			/// Fills this instance from another object through ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
		}

		#endregion



		/// <summary>
		/// <see cref="PickList"/> implementation for <see cref="SchoolDayType"/>.
		/// </summary>
		public class SchoolDayTypePickList : PickList
		{

			/// <summary>
			/// The key argument is ignored, and the same list of all types is returned on every
			/// call. EnsureDefaultSorting with a null modifier sorts the search by Title.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				var ret = new List<PickListItem>();
				var mod = QueryModifier.EnsureDefaultSorting(null, "Title");
				PagedResult<SchoolDayType.Full> result = null;

				var condition = true;

				if (condition)
					result = App.Search(mod);

				// An empty or missing search result still yields one item, "None to display",
				// whose value is null. Callers can rely on the list never being empty.
				if (result == null || result.TotalRecords == 0)
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				// Each item shows the Title and carries the ID as a string, since the list values
				// are strings.
				foreach (var item in result)
					ret.Add(new PickListItem(System.Convert.ToString(item.Title), System.Convert.ToString(item.SchoolDayTypeID)));

				return ret;
			}

			/// <summary>
			/// Assignments to this property are discarded, so it always reports SchoolDayType.
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					return typeof(SchoolDayType);
				}
				set { }
			}
			public SchoolDayTypePickList() : base() { }
			public override Type FinderType
			{
				get
				{
					return typeof(Galsanex.Platform.Application.Views.SchoolDayTypeView);
				}
			}
		}
	}
	#endregion
}
