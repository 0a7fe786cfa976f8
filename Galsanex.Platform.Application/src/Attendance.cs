/*
 * Defines the Attendance record, a row of tw_Attendance that links a parent record of some system
 * class to an attendee, with arrival and departure statuses, RSVP, optionality and audit fields,
 * each property attributed for admin display and validation. The nested App class gives static
 * helpers that mostly build a QueryModifier column filter or a ParameterDictionary and hand it to
 * the inherited Search, New, Update and Delete. Each query opens its own PlatformDataContext
 * through NewDataContext and disposes it in a using block. Multi-step writes run in a
 * read-committed TransactionScope that is completed only when every step reports success.
 */
using System;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// A class that defines a Attendance
	/// <para>Attendance Description: attendance taken at something.</para>
	/// </summary>

	[Galsanex.Common.Lib.Application.JoinTrait(typeof(Galsanex.Platform.Application.Data.tw_Attendance), typeof(Galsanex.Platform.Application.AttendanceTakenForTrait))]
	[Galsanex.Common.Lib.Application.JoinTrait(typeof(Galsanex.Platform.Application.Data.tw_Attendance), typeof(Galsanex.Platform.Application.AttendsTrait), ParentPropertyName="AttendeeID", ParentTitlePropertyName="AttendeeTitle")]
	[Attendance.CascadingDelete]
	public partial class Attendance : GalsanexPlatformObject<Attendance, Galsanex.Platform.Application.Data.tw_Attendance>, IFilterable
	{

	#region Properties
		/// <summary>
		/// Primary key, hidden and disabled in admin views; the NewValue attribute asks for a fresh
		/// Guid when a record is created, so callers such as AddTo overwrite it explicitly when a
		/// specific id is needed.
		/// </summary>
		[Galsanex.Common.Lib.Application.PrimaryKey]
		[Galsanex.Common.Admin.Views.NiceName("Attendance")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Hidden]		
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.NewGuid)]		
		[Galsanex.Common.Lib.Application.IsRequired]		
		public Guid AttendanceID { get; set;}

		/// <summary>
		/// ParentID carries no ForeignKey attribute, so it is not tied to one table;
		/// ParentSystemClassID below names which system class the id belongs to, and both are set
		/// together by New(ParentID, ParentSystemClassID).
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Parent")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.IsRequired]		
		public Guid ParentID { get; set;}

		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.SystemClass.SystemClassPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.NotSortable)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Galsanex.Platform.Application.SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
		[Galsanex.Common.Admin.Views.NiceName("Type of Parent")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.IsRequired]		
		public int ParentSystemClassID { get; set;}

		/// <summary>
		/// AttendeeID pairs with AttendeeParentSystemClassID in the same way; the class-level
		/// JoinTrait for AttendsTrait uses this property as its parent id and AttendeeTitle as its
		/// title.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Attendee")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.IsRequired]		
		public Guid AttendeeID { get; set;}

		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.SystemClass.SystemClassPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.NotSortable)]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Galsanex.Platform.Application.SystemClass), "Title", "AttendeeParentSystemClassTitle", "Attendee Parent System Class")]
		[Galsanex.Common.Admin.Views.NiceName("Attendee Parent System Class")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.IsRequired]		
		public int AttendeeParentSystemClassID { get; set;}

		/// <summary>
		/// Stored as a string although it is displayed with a short date-time format and marked as
		/// a managed date; it is also one of the two searchable text fields, with Note.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Attended On")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DatetimeShortString)]
		[Galsanex.Common.Lib.Application.ManagedDate]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Lib.Application.IsRequired]		
		public string AttendedOn { get; set;}

		/// <summary>
		/// Optional link to an AttendanceStatus; the picklist offers only arrival statuses, and the
		/// display template shows just the item text.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.ArrivalAttendanceStatusPickList), DisplayOverrideTemplate="{{Text}}")]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Galsanex.Platform.Application.AttendanceStatus), "Title", "ArrivalStatusTitle", "Arrival Status")]
		[Galsanex.Common.Admin.Views.NiceName("Arrival")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public Nullable<Guid> ArrivalStatusID { get; set;}

		/// <summary>
		/// A nullable int, not a DateTime, so null means no arrival time was recorded.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Arrival Time")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public Nullable<int> ArrivalTime { get; set;}

		/// <summary>
		/// Mirrors ArrivalStatusID but draws from the departure status picklist.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Galsanex.Platform.Application.DepartureAttendanceStatusPickList), DisplayOverrideTemplate="{{Text}}")]
		[Galsanex.Common.Lib.Application.ForeignKey(typeof(Galsanex.Platform.Application.AttendanceStatus), "Title", "DepartureStatusTitle", "Departure Status")]
		[Galsanex.Common.Admin.Views.NiceName("Departure Status")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public Nullable<Guid> DepartureStatusID { get; set;}

		[Galsanex.Common.Admin.Views.NiceName("Departure Time")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public Nullable<int> DepartureTime { get; set;}

		[Galsanex.Common.Admin.Views.NiceName("RSVP")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public Nullable<Guid> RSVPID { get; set;}

		/// <summary>
		/// New records default to true, and the admin view shows Yes, No or unknown.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Optional")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
		[Galsanex.Common.Lib.Application.NewValue(true)]		
		[Galsanex.Common.Lib.Application.IsRequired]		
		public bool Optional { get; set;}

		/// <summary>
		/// Capped at 4000 characters by the StringLength attribute.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Note")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Lib.Application.StringLength(4000)]
		[Galsanex.Common.Admin.Views.Searchable]
		public string Note { get; set;}

		/// <summary>
		/// Both Created and Modified default to the current time on a new record and are disabled
		/// in admin views; CreatedBy and ModifiedBy are nullable and have no default here.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DatetimeShortString)]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]		
		[Galsanex.Common.Lib.Application.IsRequired]		
		public DateTime Created { get; set;}

		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public Nullable<Guid> CreatedBy { get; set;}

		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[Galsanex.Common.Lib.DatetimeDisplay(Display = Galsanex.Common.Lib.DatetimeDisplayEnum.DatetimeShortString)]
		[Galsanex.Common.Lib.Application.NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]		
		[Galsanex.Common.Lib.Application.IsRequired]		
		public DateTime Modified { get; set;}

		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public Nullable<Guid> ModifiedBy { get; set;}
	#endregion


	#region Constructors

		/// <summary>
		/// Needed by NewDataContext, which builds a throwaway instance only to reach the instance
		/// method GetDataContext.
		/// </summary>
		public Attendance()
		{
		}

		/// <summary>
		/// Wraps an existing tw_Attendance row via the base class.
		/// </summary>
		public Attendance(Galsanex.Platform.Application.Data.tw_Attendance obj) : base(obj)
		{
		}

	#endregion

	#region Required Overrides
		/// <summary>
		/// Returns a new context on every call, so the caller owns it and must dispose it; LINQ to
		/// SQL reads CommandTimeout in seconds, so 36000 allows a command ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
			return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString())
				{
					CommandTimeout = 36000
				};
		}

		protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
		{
			// Every read of this property creates a separate context, which is why each use below
			// sits in its own using block.
			get { return new Attendance().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext; }
		}

		/// <summary>
		/// Counts the Attendance rows that match a saved filter or filter condition by putting the
		/// id into a fresh modifier's FilterID, building the search query and counting what Apply
		/// returns.
		/// </summary>
		int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
		{
			Galsanex.Common.Lib.QueryModifier modifier = new Galsanex.Common.Lib.QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using(Galsanex.Platform.Application.Data.PlatformDataContext dc = NewDataContext)
			{
				IQueryable<Full> query = App.search_query(dc, modifier);
				int count = query.Apply(dc, modifier).Count();
				return count;
				
			}
		}
		
		/// <summary>
		/// Always throws, so any code path that asks an Attendance for its system class id fails at
		/// run time.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type Attendance does not have its SystemClassId set!");
		}
		
		/// <summary>
		/// Fixed name under which Attendance is checked by the security layer.
		/// </summary>
		public override string SecurableName
		{
			get
			{
				return "Attendance";
			}
		}
		
		/// <summary>
		/// A class that defines the Application Logic for Attendance
		/// </summary>
		public partial class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Attendance, Galsanex.Platform.Application.Data.tw_Attendance, Attendance.Full, Guid, App>
		{
			/// <summary>
			/// Returns all Attendance records not associated with a given PunishmentID
			/// </summary>
			/// <param name="PunishmentID"></param>
			/// <param name="modifier"></param>
			/// <returns></returns>
			public static Galsanex.Common.Lib.PagedResult<Full> GetNotInPunishment(Guid PunishmentID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				// Unlike the GetBy methods, a null modifier is passed straight to search_query and
				// Apply rather than being replaced.
				using(Galsanex.Platform.Application.Data.PlatformDataContext dc = Attendance.NewDataContext)
				{
					var table = AttendanceJoinPunishment.App.table(dc);					
					// The subquery selects the AttendanceIDs already joined to PunishmentID, and
					// the outer Where keeps only records not in that set; for example, if the join
					// table holds A and B for this punishment, every record except A and B is
					// returned.
					var query = search_query(dc, modifier).Where(a => !(from b in table where(b.PunishmentID == PunishmentID) select b.AttendanceID).Contains(a.AttendanceID));
					return query.Apply(dc, modifier);
				}
			}
		
			/// <summary>
			/// Returns all Attendance records associated with a given ArrivalStatusID
			/// </summary>
			/// <param name="ArrivalStatusID"></param>
			/// <param name="modifier"></param>
			/// <returns></returns>
			public static Galsanex.Common.Lib.PagedResult<Full> GetByArrivalStatusID(Guid ArrivalStatusID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				// A null modifier is replaced, but a caller's modifier is changed in place: the
				// column filter is added to it and stays there if the same modifier is reused.
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
				// The filter carries the column name, the CLR type name and the value as a string,
				// so the type string must match the property type.
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ArrivalStatusID", "System.Guid", ArrivalStatusID.ToString()));
				return Search(modifier);
			}
	
			/// <summary>
			/// Returns a new Attendance created with a given ArrivalStatusID
			/// </summary>
			/// <param name="ArrivalStatusID"></param>
			/// <returns></returns>
			public static Attendance NewWithArrivalStatusID(Guid ArrivalStatusID)
			{
				// The single named argument is handed to the inherited New, which produces a new
				// Attendance with that property preset.
				var args = new Galsanex.Common.Lib.ParameterDictionary();
				args.AddTo("ArrivalStatusID", ArrivalStatusID);
				Attendance result = New(args);				
				return result;
			}
	
			/// <summary>
			/// Returns all Attendance records associated with a given DepartureStatusID
			/// </summary>
			/// <param name="DepartureStatusID"></param>
			/// <param name="modifier"></param>
			/// <returns></returns>
			public static Galsanex.Common.Lib.PagedResult<Full> GetByDepartureStatusID(Guid DepartureStatusID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("DepartureStatusID", "System.Guid", DepartureStatusID.ToString()));
				return Search(modifier);
			}
	
			/// <summary>
			/// Returns a new Attendance created with a given DepartureStatusID
			/// </summary>
			/// <param name="DepartureStatusID"></param>
			/// <returns></returns>
			public static Attendance NewWithDepartureStatusID(Guid DepartureStatusID)
			{
				var args = new Galsanex.Common.Lib.ParameterDictionary();
				args.AddTo("DepartureStatusID", DepartureStatusID);
				Attendance result = New(args);				
				return result;
			}
	
			/// <summary>
			/// Returns all Attendance records associated with a given ParentSystemClassID
			/// </summary>
			/// <param name="ParentSystemClassID"></param>
			/// <param name="modifier"></param>
			/// <returns></returns>
			public static Galsanex.Common.Lib.PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
				// Same pattern as the Guid filters, but typed as System.Int32 because
				// ParentSystemClassID is an int.
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				return Search(modifier);
			}
	
			/// <summary>
			/// Returns a new Attendance created with a given ParentSystemClassID
			/// </summary>
			/// <param name="ParentSystemClassID"></param>
			/// <returns></returns>
			public static Attendance NewWithParentSystemClassID(int ParentSystemClassID)
			{
				var args = new Galsanex.Common.Lib.ParameterDictionary();
				args.AddTo("ParentSystemClassID", ParentSystemClassID);
				Attendance result = New(args);				
				return result;
			}
	
			/// <summary>
			/// Returns all Attendance records associated with a given AttendeeParentSystemClassID
			/// </summary>
			/// <param name="AttendeeParentSystemClassID"></param>
			/// <param name="modifier"></param>
			/// <returns></returns>
			public static Galsanex.Common.Lib.PagedResult<Full> GetByAttendeeParentSystemClassID(int AttendeeParentSystemClassID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("AttendeeParentSystemClassID", "System.Int32", AttendeeParentSystemClassID.ToString()));
				return Search(modifier);
			}
	
			/// <summary>
			/// System Class's two attendance tabs: the records of the class as the thing attended
			/// (ParentSystemClassID) or as the attendee (AttendeeParentSystemClassID), whichever
			/// the tab sends.
			/// </summary>
			public static Galsanex.Common.Lib.PagedResult<Full> GetBySystemClass(int? ParentSystemClassID, int? AttendeeParentSystemClassID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				// The attendee id wins when both are given; if neither is given, the parent filter
				// runs with 0. For example (5, 7) filters AttendeeParentSystemClassID = 7, (5,
				// null) filters ParentSystemClassID = 5, and (null, null) filters
				// ParentSystemClassID = 0.
				return AttendeeParentSystemClassID.HasValue ? GetByAttendeeParentSystemClassID(AttendeeParentSystemClassID.Value, modifier) : GetByParentSystemClassID(ParentSystemClassID ?? 0, modifier);
			}

			/// <summary>
			/// Returns a new Attendance created with a given AttendeeParentSystemClassID
			/// </summary>
			/// <param name="AttendeeParentSystemClassID"></param>
			/// <returns></returns>
			public static Attendance NewWithAttendeeParentSystemClassID(int AttendeeParentSystemClassID)
			{
				var args = new Galsanex.Common.Lib.ParameterDictionary();
				args.AddTo("AttendeeParentSystemClassID", AttendeeParentSystemClassID);
				Attendance result = New(args);				
				return result;
			}
			
			/// <summary>
			/// Starts from the default New, so defaults such as a new Guid, Optional = true and the
			/// Created and Modified times apply before the parent fields are set.
			/// </summary>
			public static Attendance New(Guid ParentID, int ParentSystemClassID)
			{
				var result = New();
				result.ParentID = ParentID;
				result.ParentSystemClassID = ParentSystemClassID;
				return result;
			}
			
			/// <summary>
			/// Filters on ParentID alone, without checking ParentSystemClassID.
			/// </summary>
			public static Galsanex.Common.Lib.PagedResult<Full> GetByParentID(Guid ParentID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				modifier = modifier ?? new Galsanex.Common.Lib.QueryModifier();
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Ensures that a record with AttendanceID exists under ParentID: if one is found among
			/// the parent's records, it returns Success and writes nothing; otherwise it creates
			/// one with that exact id and saves it through Update. For example, if parent P already
			/// holds X and Y, AddTo(X, P, c) changes nothing, while AddTo(Z, P, c) inserts Z.
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection AddTo(Guid AttendanceID, Guid ParentID, int ParentSystemClassID)
			{
				// Becomes true only when a matching AttendanceID is already present under
				// ParentID, which means nothing needs to be saved.
				bool needSet = false;

				var result = GetByParentID(ParentID, null);
				if (result != null && result.TotalRecords > 0)
				{
					foreach (var attendance in result)
					{
						if (attendance.AttendanceID == AttendanceID)
						{
							needSet = true;
							break;
						}
					}
				}

				if (needSet == false)
				{
					var attendance = New(ParentID, ParentSystemClassID);
					// Overwrites the Guid that New generated, so the caller's id is the one
					// stored.
					attendance.AttendanceID = AttendanceID;
					return Update(attendance);
				}
				else
					return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
			}
			
			/// <summary>
			/// Deletes the records under ParentID one at a time, adding each result to a running
			/// total and stopping at the first failure.
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				using(TransactionScope scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
				{
					var result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

					var r = GetByParentID(ParentID, null);
					if (r != null)
					{
						foreach (var obj in r)
						{
							// The second argument to Delete is passed as true on every call.
							var temp = Delete(obj, true);
							result += temp;
							if (temp.WasSuccessful == false)
								break;
						}
					}
					// Without Complete the scope rolls back when it is disposed, so one failed
					// delete also undoes the deletes that had already succeeded.
					if (result.WasSuccessful) scope.Complete();
					return result;
				}
			}
			
			/// <summary>
			/// Saves the Composite's Target and then its Join in one transaction; the Join is tried
			/// only after the Target succeeds, and the scope commits only if both succeed.
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection Update(Composite comp)
			{
				var result = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
				using(TransactionScope scope = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
				{
					result += Update(comp.Target);
					if (result.WasSuccessful)
					{
						result += Update(comp.Join);
					}
					if (result.WasSuccessful) scope.Complete();
				}
				return result;
			}
			
			/// <summary>
			/// Builds the composite search query, limits it to one ParentID and then applies the
			/// caller's modifier, which may be null because it is passed through unchanged.
			/// </summary>
			public static Galsanex.Common.Lib.PagedResult<Composite> SearchComposites(Guid ParentID, Galsanex.Common.Lib.QueryModifier modifier = null)
			{
				using(Galsanex.Platform.Application.Data.PlatformDataContext dc = Attendance.NewDataContext)
				{
					var query = search_query_composite(dc, modifier).Where(s => s.ParentID == ParentID);
					
					return query.Apply(dc, modifier);
				}
			}
		}
	#endregion
	}
}
