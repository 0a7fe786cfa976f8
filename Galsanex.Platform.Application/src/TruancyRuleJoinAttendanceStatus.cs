/*
 * Describes a join record that links one truancy rule to one attendance status, keyed by its own
 * Guid and stamped with created and modified times and users. The nested App class finds these
 * records by either foreign key and makes new ones with one key filled in. Its searches return the
 * Full subclass, which adds the two title columns that the ForeignKey attributes name.
 * CascadingDelete runs before a delete, inside a read-committed transaction. The picklist turns
 * search results into items keyed by the record's ID.
 */
#region Auto-Generated Class
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

using Galsanex.Platform.Application.Data;
#endregion

namespace Galsanex.Platform.Application
{
	#region Base Class

	[TruancyRuleJoinAttendanceStatus.CascadingDelete]
	public partial class TruancyRuleJoinAttendanceStatus : GalsanexPlatformObject<TruancyRuleJoinAttendanceStatus, tw_TruancyRuleJoinAttendanceStatus>
	{
		#region Properties

				[PrimaryKey]
		[NewValue(-666666)]
		[IsRequired]
		[NiceName("Truancy Rule Join Attendance Status")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid TruancyRuleJoinAttendanceStatusID { get; set; }

				/// <summary>
				/// The picklist and foreign key take their text from TruancyRuleTitle, which Full
				/// exposes as a column.
				/// </summary>
				[PicklistField(PicklistName = typeof(TruancyRule.TruancyRulePickList), Mode = PicklistMode.Picklist)]
		[ForeignKey(typeof(TruancyRule), "TruancyRuleID", "TruancyRuleTitle", "Truancy Rule")]
		[IsRequired]
		[NiceName("Truancy Rule")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid TruancyRuleID { get; set; }

				/// <summary>
				/// The ForeignKey passes null where the TruancyRuleID one names a key column, and
				/// the picklist shows only the item's Text through the template.
				/// </summary>
				[PicklistField(PicklistName = typeof(AttendanceStatusWithGroupPickList), Mode = PicklistMode.Picklist, DisplayOverrideTemplate = "{{Text}}")]
		[ForeignKey(typeof(AttendanceStatus), null, "AttendanceStatusTitle", "Attendance Status")]
		[IsRequired]
		[NiceName("Attendance Status")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid AttendanceStatusID { get; set; }

						[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTimeFull)]
		[NewValue(-666665)]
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
		[DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTimeFull)]
		[NewValue(-666665)]
		public DateTime Modified { get; set; }

						[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		
		#endregion

		#region Constructors

					public TruancyRuleJoinAttendanceStatus()
		{
		}

		public TruancyRuleJoinAttendanceStatus(tw_TruancyRuleJoinAttendanceStatus obj)
			: base(obj)
		{
		}

		#endregion

        #region DataContext Overrides

		/// <summary>
		/// CommandTimeout on a LINQ to SQL DataContext is in seconds, so 36000 lets one command run
		/// for up to ten hours.
		/// </summary>
		public override System.Data.Linq.DataContext GetDataContext()
		{
						return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
				}

		/// <summary>
		/// Each read builds a throwaway instance only to reach the instance method GetDataContext,
		/// so every access returns a new context that the caller must dispose.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get { return new TruancyRuleJoinAttendanceStatus().GetDataContext() as PlatformDataContext; }
		}

        #endregion

        #region Property Overrides

		public override int GetSystemClassId()
		{
			throw new Exception("The type TruancyRuleJoinAttendanceStatus does not have its SystemClassId set!");
		}

        public override string SecurableName
        {
            get { return "TruancyRuleJoinAttendanceStatus"; }
        }

		#endregion
	}
	#endregion

	#region TruancyRuleJoinAttendanceStatus Logic Class

	public partial class TruancyRuleJoinAttendanceStatus
	{
		public class App : GalsanexCrudApplicationLogic<TruancyRuleJoinAttendanceStatus, tw_TruancyRuleJoinAttendanceStatus, Full, Guid, App>
		{
									/// <summary>
									/// A null modifier becomes a fresh one. Otherwise the filter is
									/// added to the caller's own modifier object, which keeps that
									/// filter if it is used again.
									/// </summary>
									public static PagedResult<Full> GetByTruancyRuleID(Guid TruancyRuleID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("TruancyRuleID", "System.Guid", TruancyRuleID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// The picklist returns only TruancyRuleID preset; the caller still has to set
			/// AttendanceStatusID, which is also required.
			/// </summary>
			public static TruancyRuleJoinAttendanceStatus NewWithTruancyRuleID(Guid TruancyRuleID)
			{
				var ret = New(new ParameterDictionary().AddTo("TruancyRuleID", TruancyRuleID));
				return ret;
			}
							/// <summary>
							/// Works the same way as GetByTruancyRuleID, but filters on the
							/// attendance status Guid.
							/// </summary>
							public static PagedResult<Full> GetByAttendanceStatusID(Guid AttendanceStatusID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("AttendanceStatusID", "System.Guid", AttendanceStatusID.ToString()));
				return Search(modifier);
			}

			public static TruancyRuleJoinAttendanceStatus NewWithAttendanceStatusID(Guid AttendanceStatusID)
			{
				var ret = New(new ParameterDictionary().AddTo("AttendanceStatusID", AttendanceStatusID));
				return ret;
			}
						
		}
	}
	#endregion

	#region System Filters Class

	public partial class TruancyRuleJoinAttendanceStatus
	{
		public class SystemFilters
		{
		}

	}
	#endregion

	#region CascadingDelete Class

	public partial class TruancyRuleJoinAttendanceStatus
	{
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// An object that is not this type, including null, returns Success without starting a
			/// transaction.
			/// </summary>
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				var ret = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;

				var item = to_delete as TruancyRuleJoinAttendanceStatus;

				if (item == null)
					return ret;

				// The transaction is completed only when the result is still successful. Otherwise
				// it is disposed without Complete and rolls back.
				using (var ts = TransactionHelper.NewReadCommitted())
				{
					string strCascade = "";

					// A confirmation warning is added only when the cascade text is non-empty and
					// nothing has failed before it. The warning prefixes the text with an HTML
					// prompt.
					if (!string.IsNullOrEmpty(strCascade) && ret.WasSuccessful)
						ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.AreYouSureConfirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + strCascade });

					if (ret.WasSuccessful)
						ts.Complete();

					return ret;
				}
			}
		}
	}
	#endregion

	#region Extended Class

	public partial class TruancyRuleJoinAttendanceStatus
	{
		[XmlType("TruancyRuleJoinAttendanceStatusFull", Namespace = "https://www.sis-vendor.example/schemas/TruancyRuleJoinAttendanceStatusFull")]
		public class Full : TruancyRuleJoinAttendanceStatus, IExtend<TruancyRuleJoinAttendanceStatus, Full>
		{
			public Full()
			{
			}

			/// <summary>
			/// ApplicationCommon.Apply fills this object from the given object or argument array.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			/// <summary>
			/// This property is filled by the search, not stored on the base record.
			/// </summary>
			[DataField]
			[NiceName("Truancy Rule")]
			public string TruancyRuleTitle { get; set; }

			[DataField]
			[NiceName("Attendance Status")]
			public string AttendanceStatusTitle { get; set; }
		}
	}
	#endregion

	#region TruancyRuleJoinAttendanceStatusPickList Class

	public partial class TruancyRuleJoinAttendanceStatus
	{
		public class TruancyRuleJoinAttendanceStatusPickList : PickList
		{
			/// <summary>
			/// Results are sorted by ID by default. The search is narrowed only when the key is a
			/// ParameterDictionary holding a non-null TruancyRuleJoinAttendanceStatusID. A key of
			/// any other type falls back to an empty dictionary, so the search runs unfiltered.
			/// </summary>
			override public List<PickListItem> GetItems(object key)
			{
				var ret = new List<PickListItem>();

				var modifier = QueryModifier.EnsureDefaultSorting(null, "TruancyRuleJoinAttendanceStatusID");

				PagedResult<TruancyRuleJoinAttendanceStatus.Full> items = null;
				var do_search = true;
				
				var paramDict = key as ParameterDictionary ?? new ParameterDictionary();

				if (paramDict != null && paramDict.ContainsKey("TruancyRuleJoinAttendanceStatusID"))
				{
					var val = paramDict["TruancyRuleJoinAttendanceStatusID"];
					if (val != null)
						modifier.AddSearch("TruancyRuleJoinAttendanceStatusID", val.ToString());
				}

				
                if (do_search)
				    items = App.Search(modifier);

				// An empty result still gives a one-item list, "None to display" with a null
				// value, so callers never get an empty list.
				if (items == null || items.TotalRecords == 0)
					return new List<PickListItem>() { new PickListItem("None to display", null) };

				// The text and the value of each item are both the record's Guid string, because
				// this entity has no title column.
				foreach (var row in items)
					ret.Add(new PickListItem(Convert.ToString(row.TruancyRuleJoinAttendanceStatusID), Convert.ToString(row.TruancyRuleJoinAttendanceStatusID)));

				return ret;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof(TruancyRuleJoinAttendanceStatus);
				}
				// The setter ignores assignments, so OperatingOnType always reports this entity
				// type.
				set
				{
				}
			}

			public override Type FinderType
			{
				get
				{
					return typeof(Galsanex.Platform.Application.Views.TruancyRuleJoinAttendanceStatusView);
				}
			}
		}
	}
	#endregion
}
