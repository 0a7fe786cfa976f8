/*
 * Defines a log entry that records a message and optional old and new amounts against a donation,
 * with attributes that set required fields, defaults, admin-view display and the foreign key to
 * Donation. The nested App class filters entries by donation, creates them, and adds two computed
 * columns whose keys match properties on the Full DTO. QuickAdd stamps the log date from client
 * time and saves through Update, while GetCurratedList reads a donation's entries and sorts them
 * newest first. CascadingDelete hooks deletion, and the picklist feeds admin finders with Message
 * as label and the ID as value.
 */
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
namespace Galsanex.Platform.Application
{
	[DonationPledgeLog.CascadingDelete]
	public class DonationPledgeLog : GalsanexPlatformObject
	<
		DonationPledgeLog,
		Galsanex.Platform.Application.Data.tw_DonationPledgeLog
	> {
		/// <summary>
		/// A new Guid is assigned on creation; the key is hidden and disabled in admin views, so
		/// users never edit it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Donation Pledge Log")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Hidden]
		[Galsanex.Common.Admin.Views.Disabled]
		public System.Guid DonationPledgeLogID { get; set; }

		/// <summary>
		/// Links each entry to a Donation; the attribute names DonationTitle, which is also a
		/// display property on Full.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName = typeof(Donation.DonationPickList), Mode = Galsanex.Common.Admin.Views.PicklistMode.Finder)]
		[ForeignKey(typeof(Donation), "DonationType", "DonationTitle", "Donation")]
		[IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Donation")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public System.Guid DonationID { get; set; }

		/// <summary>
		/// Stored as text of at most 50 characters, so sorting on it compares strings, not dates.
		/// </summary>
		[IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Log Date")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Searchable]
		[StringLength(50)]
		[ManagedDate]
		public string LogDate { get; set; }

		/// <summary>
		/// Required, yet a new instance starts with an empty string.
		/// </summary>
		[IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Message")]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Searchable]
		[Galsanex.Common.Admin.Views.IsTextArea]
		[NewValue("")]
		public string Message { get; set; }

		/// <summary>
		/// Nullable here, although QuickAdd always supplies both amounts.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Old Amount")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public decimal? OldAmount { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("New Amount")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		public decimal? NewAmount { get; set; }

		/// <summary>
		/// Created and Modified both default to the current time when a new instance is made.
		/// </summary>
		[IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Created { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public System.Guid? CreatedBy { get; set; }

		[IsRequired]
		[Galsanex.Common.Admin.Views.NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		[NewValue(NewValue.SpecialValue.Now)]
		public System.DateTime Modified { get; set; }

		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[Galsanex.Common.Admin.Views.DataField]
		[Galsanex.Common.Admin.Views.DoNotEncode]
		[Galsanex.Common.Admin.Views.Disabled]
		public System.Guid? ModifiedBy { get; set; }
		

		#region constructors
		public DonationPledgeLog() { }		
		/// <summary>
		/// Wraps an existing data row through the base constructor.
		/// </summary>
		public DonationPledgeLog(Galsanex.Platform.Application.Data.tw_DonationPledgeLog obj) : base(obj) { }
		#endregion

		#region class-wide attributes and methods
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// Each call builds a fresh context; CommandTimeout is in seconds, so 36000 allows
			// queries up to ten hours.
			return new Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}
		protected static Platform.Application.Data.PlatformDataContext NewDataContext
		{
			// Creates a throwaway instance only to reach the instance method GetDataContext; the
			// caller owns the returned context.
			get { return new DonationPledgeLog().GetDataContext() as Platform.Application.Data.PlatformDataContext; }
		}
		#endregion
		#region system object methods
		public override int GetSystemClassId()
		{
			// Any call raises an exception, so nothing may rely on a system class id for this
			// type.
			throw new System.Exception("The type DonationPledgeLog does not have its SystemClassId set!");
		}
		#endregion
		#region security
		public override string SecurableName { get { return "DonationPledgeLog"; } }
		#endregion
		#region CRUD
		public class App : GalsanexCrudApplicationLogic<DonationPledgeLog, Galsanex.Platform.Application.Data.tw_DonationPledgeLog, DonationPledgeLog.Full, System.Guid, App>		
		{
			/// <summary>
			/// Mutates the caller's modifier when one is passed, so reusing it across calls stacks
			/// DonationID filters.
			/// </summary>
			public static Galsanex.Common.Lib.PagedResult<DonationPledgeLog.Full> GetByDonationID(System.Guid DonationID, QueryModifier modifier = null){
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("DonationID", "System.Guid", DonationID.ToString()));
				return Search(modifier);
			}

			public static DonationPledgeLog NewWithDonationID(System.Guid DonationID)
			{
				// Passes DonationID through the parameter dictionary so the new instance starts
				// with it set.
				var ret = New(new Galsanex.Common.Lib.ParameterDictionary().AddTo("DonationID", DonationID));
				return ret;
			}

			/// <summary>
			/// The anonymous fks wrapper captures the context, so the ChangedBy subquery is built
			/// against the same context as the main query.
			/// </summary>
			public override System.Collections.Generic.Dictionary<string, System.Linq.Expressions.Expression<System.Func<Platform.Application.Data.tw_DonationPledgeLog, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
			{
				var fks = new { Context = Context };
				return new System.Collections.Generic.Dictionary<string, System.Linq.Expressions.Expression<System.Func<Platform.Application.Data.tw_DonationPledgeLog, object>>>
				{
					{"AmountChanged", x =>
                      (((decimal?)(x.OldAmount)) != x.NewAmount)},{"ChangedBy", x => 
						 fks.Context.GetTable<Data.tw_User>().Where(u => ((System.Guid?)(u.UserID)) == x.CreatedBy).Select(u => u.tw_Person).Select(p => p.Firstname+" "+p.Lastname).FirstOrDefault()
					 }
				};
			}

			/// <summary>
			/// Returns only the validation results from Update, not the saved entity, so callers
			/// needing the new ID must query for it.
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection QuickAdd(System.Guid DonationID, string Message, decimal OldAmount, decimal NewAmount)
			{
                var newDonationLog = New();
                newDonationLog.DonationID = DonationID;
                newDonationLog.Message = Message;
                newDonationLog.OldAmount = OldAmount;
                newDonationLog.NewAmount = NewAmount;

                // Uses client-local time rather than server time, rendered as text to fit the
                // string column.
                newDonationLog.LogDate = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();

                return Update(newDonationLog);
            }

			public static System.Collections.Generic.List<Full> GetCurratedList(System.Guid DonationID)
			{
				// Passing null makes GetByDonationID build a fresh modifier; the list holds only
				// what Search returns in PagedData.
				var pledgeLog = GetByDonationID(DonationID, null).PagedData;
				if (pledgeLog != null)
				{
					// Created breaks ties: two entries with the same LogDate text list the
					// later-created one first. A null PagedData is returned unsorted as null.
					pledgeLog = pledgeLog.OrderByDescending(x => x.LogDate).ThenByDescending(x => x.Created).ToList();
				}
				return pledgeLog;
			}
		}

		public class SystemFilters
		{
		}
		#endregion
		#region CascadingDeleteLogic
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
			{
				// Anything that is not a DonationPledgeLog passes straight through as a success.
				var results = Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
				var obj = to_delete as DonationPledgeLog;
				if (obj == null) return results;
				using(var ts = TransactionHelper.NewReadCommitted())
				{
					string fmtWarning = "";
					// A non-empty warning would add an Information result asking for confirmation;
					// ts.Complete is called only while results remain successful.
					if(fmtWarning!="" && results.WasSuccessful) results.AddResult(new Common.Lib.Validation.ValidationResult{ResultWarningLevel = Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Information, Message = "Are you sure you want to delete this record?<br/><br/>" + fmtWarning});
				
					if(results.WasSuccessful) ts.Complete();
					return results;
				}
			}
		}
		#endregion
		#region Extended DTO class
		/// <summary>
		/// Fixes the XML type name and namespace used when Full is serialized.
		/// </summary>
		[System.Xml.Serialization.XmlType("DonationPledgeLogFull", Namespace="https://www.schemas.example/schemas/DonationPledgeLogFull")]
		public class Full : DonationPledgeLog, Galsanex.Common.Lib.Application.IExtend<DonationPledgeLog, DonationPledgeLog.Full>
		{
			#region extended constructors
			public Full() { }
			/// <summary>
			/// Both constructors fill the instance through ApplicationCommon.Apply from the given
			/// object or argument array.
			/// </summary>
			public Full(object obj) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args); }
			#endregion
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Donation")]
			public string DonationTitle { get; set; }

			/// <summary>
			/// AmountChanged and ChangedBy share their names with the keys in
			/// App.AdditionalSelections.
			/// </summary>
			public bool AmountChanged { get; set; }

			public string ChangedBy { get; set; }
		}
		#endregion
		#region PickList classes
		public class DonationPledgeLogPickList : Galsanex.Common.Admin.Views.PickList
		{
			public override System.Type OperatingOnType { get { return typeof(Galsanex.Platform.Application.DonationPledgeLog); } set { } }
			public override System.Type FinderType { get { return typeof(Views.DonationPledgeLogView); } }
			/// <summary>
			/// A key that is not a ParameterDictionary is treated as empty, which leaves an
			/// unfiltered search sorted by Message.
			/// </summary>
			public override System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> GetItems(object key)
			{
				var items = new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem>();
				var modifier = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, "Message");
				Galsanex.Common.Lib.PagedResult<DonationPledgeLog.Full> pickListObjs = null;
				bool doSearch = true;
				var parms = (key as Galsanex.Common.Lib.ParameterDictionary) ?? new Galsanex.Common.Lib.ParameterDictionary();
				{
				}
				// Only a non-null DonationPledgeLogID parameter narrows the search.
				if (parms != null && parms.ContainsKey("DonationPledgeLogID")) { { var parm = parms["DonationPledgeLogID"]; if(parm!=null) modifier.AddSearch("DonationPledgeLogID", parm.ToString()); } } 
				if (doSearch) pickListObjs = DonationPledgeLog.App.Search(modifier);
				if (pickListObjs == null || pickListObjs.TotalRecords == 0)
				{
					// An empty result still yields one item, "None to display", with a null value,
					// so callers never get an empty list.
					return new System.Collections.Generic.List<Galsanex.Common.Admin.Views.PickListItem> { new Galsanex.Common.Admin.Views.PickListItem("None to display", null) };
				}
				// Each item shows Message as its label and carries the ID as a string value.
				foreach (var itm in pickListObjs) items.Add(new Galsanex.Common.Admin.Views.PickListItem(System.Convert.ToString(itm.Message), System.Convert.ToString(itm.DonationPledgeLogID)));
				return items;
			}
		}
		#endregion
	}
}
