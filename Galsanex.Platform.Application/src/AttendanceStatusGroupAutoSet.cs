/*
 * Defines a stored record that ties an attendance status to the arrival and departure statuses it
 * may switch to, with a flag for each switch, plus creation and modification stamps. The generic
 * base pairs the class with the tw_AttendanceStatusGroupAutoSet row type. The nested App class
 * runs searches and creation, returning Full instances that add status and group titles. Each
 * lookup by foreign key adds one Guid column filter and hands off to Search, and
 * AdditionalSelections supplies the group titles by navigating from the row. The nested pick list
 * and delete hook reuse App and this entity.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using TW = Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	[CascadingDelete]
	public class AttendanceStatusGroupAutoSet : GalsanexPlatformObject<AttendanceStatusGroupAutoSet, TW.tw_AttendanceStatusGroupAutoSet>

	{
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Attendance Status Group Auto Set")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid AttendanceStatusGroupAutoSetID { get; set; }

		[IsRequired]
		[NiceName("On Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[AutoSetOnSettingsPickList]
		[NewValue("Self")]
		public string OnType { get; set; }

		[PicklistField(PicklistName = typeof(AttendanceStatusWithGroupPickList), Mode = PicklistMode.Dropdown, DisplayOverrideTemplate = "{{Text}}")]
		[ForeignKey(typeof(AttendanceStatus), (string)null, "AttendanceStatusTitle", "Attendance Status")]
		[IsRequired]
		[NiceName("Attendance Status")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid AttendanceStatusID { get; set; }

		/// <summary>
		/// Nullable, so a record can exist with no arrival status set. The third ForeignKey
		/// argument matches the ArrivalAttendanceStatusTitle property declared on Full, and the
		/// same pairing holds for the departure and main status keys.
		/// </summary>
		[PicklistField(PicklistName = typeof(ArrivalAttendanceStatusPickList), Mode = PicklistMode.Dropdown, DisplayOverrideTemplate = "{{Text}}")]
		[ForeignKey(typeof(AttendanceStatus), "Title", "ArrivalAttendanceStatusTitle", "Arrival Status")]
		[NiceName("Change Arrival Status To")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? ArrivalAttendanceStatusID { get; set; }

		[IsRequired]
		[NiceName("Can Change Arrival")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool CanChangeArrival { get; set; }

		[PicklistField(PicklistName = typeof(DepartureAttendanceStatusPickList), Mode = PicklistMode.Dropdown, DisplayOverrideTemplate = "{{Text}}")]
		[ForeignKey(typeof(AttendanceStatus), "Title", "DepartureAttendanceStatusTitle", "Departure Status")]
		[NiceName("Change Departure Status To")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? DepartureAttendanceStatusID { get; set; }

		[IsRequired]
		[NiceName("Can Change Departure")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool CanChangeDeparture { get; set; }

		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		public AttendanceStatusGroupAutoSet() { }

		public AttendanceStatusGroupAutoSet(TW.tw_AttendanceStatusGroupAutoSet obj) : base(obj) { }

		/// <summary>
		/// Each call builds a fresh PlatformDataContext from the connection string. CommandTimeout
		/// is in seconds, so 36000 lets a command run up to ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) {CommandTimeout=36000};
		}

		/// <summary>
		/// A throwaway instance exists only to reach the instance method GetDataContext. Every read
		/// creates another context, so code that needs one context across several operations should
		/// read it once and keep it.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new AttendanceStatusGroupAutoSet().GetDataContext() as PlatformDataContext;
			}
		}

		/// <summary>
		/// Every call throws, so any path that asks this type for its system class ID ends in an
		/// exception rather than a number.
		/// </summary>
		public override int GetSystemClassId()
		{
			throw new Exception("The type AttendanceStatusGroupAutoSet does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				return "AttendanceStatusGroupAutoSet";
			}
		}

		/// <summary>
		/// The generic arguments give the entity, its row type, Full as the search result type,
		/// Guid as the key and App itself, which lets the static Search and New calls below work on
		/// this entity.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<AttendanceStatusGroupAutoSet, tw_AttendanceStatusGroupAutoSet, Full, Guid, App>
		{
			/// <summary>
			/// A null modifier is replaced with a fresh one. The filter compares the
			/// ArrivalAttendanceStatusID column with the Guid, passed as a string with the type
			/// name System.Guid.
			/// </summary>
			public static PagedResult<Full> GetByArrivalAttendanceStatusID(Guid ArrivalAttendanceStatusID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
 													modifier.AddColumnFilter(new ColumnFilter("ArrivalAttendanceStatusID", "System.Guid", ArrivalAttendanceStatusID.ToString()) );
 					return Search(modifier);
			}
			/// <summary>
			/// New receives a dictionary holding only the arrival status ID, so that value is
			/// preset on the item. Nothing is saved in this method.
			/// </summary>
			public static AttendanceStatusGroupAutoSet NewWithArrivalAttendanceStatusID(Guid ArrivalAttendanceStatusID)
			{
 				AttendanceStatusGroupAutoSet newitem = New(new ParameterDictionary().AddTo("ArrivalAttendanceStatusID", ArrivalAttendanceStatusID ) );
 				return newitem;
			}

			public static PagedResult<Full> GetByDepartureAttendanceStatusID(Guid DepartureAttendanceStatusID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
 													modifier.AddColumnFilter(new ColumnFilter("DepartureAttendanceStatusID", "System.Guid", DepartureAttendanceStatusID.ToString()) );
 					return Search(modifier);
			}
			public static AttendanceStatusGroupAutoSet NewWithDepartureAttendanceStatusID(Guid DepartureAttendanceStatusID)
			{
 				AttendanceStatusGroupAutoSet newitem = New(new ParameterDictionary().AddTo("DepartureAttendanceStatusID", DepartureAttendanceStatusID ) );
 				return newitem;
			}

			public static PagedResult<Full> GetByAttendanceStatusID(Guid AttendanceStatusID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
 													modifier.AddColumnFilter(new ColumnFilter("AttendanceStatusID", "System.Guid", AttendanceStatusID.ToString()) );
 					return Search(modifier);
			}
			public static AttendanceStatusGroupAutoSet NewWithAttendanceStatusID(Guid AttendanceStatusID)
			{
 				AttendanceStatusGroupAutoSet newitem = New(new ParameterDictionary().AddTo("AttendanceStatusID", AttendanceStatusID ) );
 				return newitem;
			}

			 /// <summary>
			 /// The keys are spelled exactly like the two group title properties on Full, which
			 /// carry no DataField attribute. The departure title reads through
			 /// tw_AttendanceStatus1 and the arrival title through tw_AttendanceStatus, so
			 /// exchanging the navigation names would exchange the titles.
			 /// </summary>
			 public override Dictionary<string, Expression<Func<tw_AttendanceStatusGroupAutoSet, object>>> AdditionalSelections(System.Data.Linq.DataContext Context) {
				Dictionary<string, Expression<Func<tw_AttendanceStatusGroupAutoSet, object>>> options = new Dictionary<string, Expression<Func<tw_AttendanceStatusGroupAutoSet, object>>>();
				  options.Add("DepartureAttendanceStatusGroupTitle", x => x.tw_AttendanceStatus1.tw_AttendanceStatusGroup.Title);
				  options.Add("ArrivalAttendanceStatusGroupTitle", x => x.tw_AttendanceStatus.tw_AttendanceStatusGroup.Title);
				 return options;
			}
		}

		public class SystemFilters
		{
		}



		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// The result starts as success. Anything that is not an AttendanceStatusGroupAutoSet
			/// returns before the transaction scope is opened.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var validation_result = ValidationResultCollection.Success;
				var item = to_delete as AttendanceStatusGroupAutoSet;
				if (item == null) return validation_result;
				// Complete is called only when validation succeeded, before the using block
				// disposes the read-committed scope.
				using (var scope = TransactionHelper.NewReadCommitted())
				{

					string ConfirmMessage = "";

					// Are you sure you want to?
					if (!String.IsNullOrEmpty(ConfirmMessage))
						if (validation_result.WasSuccessful)
							validation_result.AddResult(new ValidationResult
							{
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm,
								Message = "Are you sure you want to delete this record?<br/><br/>" + ConfirmMessage
							});

					if (validation_result.WasSuccessful)
						scope.Complete();
					return validation_result;
				}
			}
		}

		/// <summary>
		/// XmlType gives the nested class its own XML type name and namespace, distinct from the
		/// base entity, when it is serialized.
		/// </summary>
		[XmlType("AttendanceStatusGroupAutoSetFull", Namespace = "https://www.jalmevo.com/schemas/AttendanceStatusGroupAutoSetFull")]
		public class Full : AttendanceStatusGroupAutoSet, IExtend<AttendanceStatusGroupAutoSet, AttendanceStatusGroupAutoSet.Full>
		{
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }
					[DataField]
			[NiceName("Arrival Attendance Status")]

			public string ArrivalAttendanceStatusTitle { get; set; }
			[DataField]
			[NiceName("Departure Attendance Status")]

			public string DepartureAttendanceStatusTitle { get; set; }
			[DataField]
			[NiceName("Attendance Status")]

			public string AttendanceStatusTitle { get; set; }
			public string ArrivalAttendanceStatusGroupTitle { get; set; }
			public string DepartureAttendanceStatusGroupTitle { get; set; }
		}

		public class AttendanceStatusGroupAutoSetPickList : PickList
		{
			/// <summary>
			/// Sorting defaults to OnType. The result has one item per record, with OnType as the
			/// text and the record ID as the value. When nothing matches, it is a single "None to
			/// display" item whose value is null.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				var items = new List<PickListItem>();
				var modifier = QueryModifier.EnsureDefaultSorting(null, "OnType");
				PagedResult<AttendanceStatusGroupAutoSet.Full> searchresult = null;
				var displaysearch = true;

				// A null key, or a key of any other type, becomes an empty dictionary, so no ID
				// search is added and every record is listed.
				var parameters = key as ParameterDictionary ?? new ParameterDictionary(); 
				if (parameters != null)
				if (parameters.ContainsKey( "AttendanceStatusGroupAutoSetID" ))
				{
					var val = parameters["AttendanceStatusGroupAutoSetID"];
					// A null value stored under the key is skipped rather than searched.
					if( val != null) modifier.AddSearch("AttendanceStatusGroupAutoSetID", val.ToString());
				}
			
			if( displaysearch) searchresult = App.Search(modifier);

				if (searchresult == null || searchresult.TotalRecords == 0)
				{
					return new List<PickListItem>
							{
								new PickListItem("None to display", null)
							};
				}

				foreach (var item in searchresult) items.Add(new PickListItem(Convert.ToString(item.OnType), Convert.ToString(item.AttendanceStatusGroupAutoSetID)));
				return items;
			}
			/// <summary>
			/// The setter discards assigned values, so this always reports
			/// AttendanceStatusGroupAutoSet.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(AttendanceStatusGroupAutoSet); } set { } }
			public override Type FinderType
			{
				get
				{
					return typeof(AttendanceStatusGroupAutoSetView);
				}
			}
		}

	}
}
