/*
 * Defines an activity-log record stored as tw_ActivityLog, with attribute metadata for each
 * column, and the logic around it. The nested App class runs searches filtered by user or history
 * log and records an activity from the current web request. A delete hook, a Full projection with
 * display titles for the two foreign keys, and a picklist keyed by Origin complete the type.
 * Writes go through New and then Update. Reads go through Search with a QueryModifier that carries
 * column filters.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Xml.Serialization;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Validate=Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
	#region ActivityLog
	 /// <summary>
	 /// Attaches the nested CascadingDelete class below to this type as its delete hook.
	 /// </summary>
	 [ActivityLog.CascadingDelete]
	public class ActivityLog: GalsanexPlatformObject<ActivityLog,tw_ActivityLog>
	{

	public ActivityLog() {}
	/// <summary>
	/// Wraps an existing tw_ActivityLog data row through the base constructor.
	/// </summary>
	public ActivityLog(tw_ActivityLog obj) : base(obj)	{	}
		/// <summary>
		/// Primary key; NewValue requests a fresh Guid as the default for new records.
		/// </summary>
		[ 
			PrimaryKey 
			,NewValue(NewValue.SpecialValue.NewGuid_ID)
			,IsRequired
			,NiceName("Activity Log")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
		,Hidden, Disabled
		]
		public Guid ActivityLogID {get; set;}
		
		[ 
			PicklistField(PicklistName = typeof(User.UserPickList) ,Mode = PicklistMode.SelectFromPicklist),
			ForeignKey(typeof(User),"UserName","UserTitle","User")
			,NiceName("User")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
		]
		public Guid? UserID {get; set;}
		
		[ 
			PicklistField(PicklistName = typeof(HistoryLog.HistoryLogPickList) ,Mode = PicklistMode.SelectFromPicklist),
			ForeignKey(typeof(HistoryLog),"UserName","HistoryLogTitle","History Log")
			,NiceName("History Log")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
		]
		public Guid? HistoryLogID {get; set;}
		
		[ 
			NiceName("System Alert")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
		]
		public Guid? SystemAlertID {get; set;}
		
		[ 
			IsRequired
			,NiceName("Occurred On")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
		,ManagedDateTime
		,DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDateTime )		]
		public DateTime OccurredOn {get; set;}
		
		[ 
			IsRequired
			,StringLength(100)
			,NewValue("")
			,NiceName("Origin")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
			,Searchable
		]
		public String Origin {get; set;}
		
		[ 
			IsRequired
			,StringLength(100)
			,NewValue("")
			,NiceName("Activity Category"
				,"Activity categories help you group and organize your volunteer activities. " + 
				"For example, you can have activity categories titled \"Fundraising\" and " + 
				"\"Maintenance\". Within those categories, you can have various activities " + 
				"such as \"Tuesday Phone Bank\" under the Fundraising category and " + 
				"\"Paint Board Room\" and \"Install New Windows\" under the Maintenance " + 
				"category. Categories can be used when running reports and they also permit " + 
				"volunteers to filter opportunities by activity categories in the portal.")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
			,Searchable
		]
		public String ActivityType {get; set;}
		
		[ 
			NiceName("InformationJSON")
			,DataField
			,DoNotEncodeAttribute
			,Searchable
		]
		public String InformationJSON {get; set;}
		
		[ 
			IsRequired
			,StringLength(50)
			,NewValue("")
			,NiceName("IP Address")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
			,Searchable
		]
		public String IPAddress {get; set;}
		
		/// <summary>
		/// The default is true for new records, but LogInsideValidHttpContext sets it to false, so
		/// entries recorded from requests start unreviewed.
		/// </summary>
		[ 
			IsRequired
			,NewValue(true)
			,NiceName("Reviewed")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
			,BoolDisplay("Yes", "No", "unknown")
		]
		public Boolean Reviewed {get; set;}
		
		[ 
			IsRequired
			,NewValue(NewValue.SpecialValue.UtcNow )
			,NiceName("Created")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
			,Disabled		]
		public DateTime Created {get; set;}
		
		[ 
			NiceName("Created By")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
			,Disabled		]
		public Guid? CreatedBy {get; set;}
		
		[ 
			IsRequired
			,NewValue(NewValue.SpecialValue.UtcNow )
			,NiceName("Modified")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
			,Disabled
		,DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDateTime )		]
		public DateTime Modified {get; set;}
		
		[ 
			NiceName("Modified By")
			,Sortable
			,DataField
			,DoNotEncodeAttribute
			,Disabled		]
		public Guid? ModifiedBy {get; set;}

		public override DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 allows a command to run for up to 10 hours.
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			// Builds a throwaway instance only to reach its connection string; each read returns a
			// new context that the caller must dispose.
			get { return new ActivityLog().GetDataContext() as PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			// Every call throws, so any code path that asks this type for a system class id fails.
			throw new Exception("The type ActivityLog does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get { return "ActivityLog"; }
		}
		
		#region Application Functions
			public class App : GalsanexCrudApplicationLogic<ActivityLog,tw_ActivityLog,Full, Guid, App>
		{
			public static PagedResult<Full> GetByHistoryLogID(Guid HistoryLogID, QueryModifier modifier = null)
			{
				// When no modifier is passed, a new one is created; a passed modifier is changed
				// in place and keeps the added filter afterwards.
				modifier = modifier??new QueryModifier();
				// The Guid is turned into its default hyphenated text form to match the column
				// filter's string value.
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("HistoryLogID","System.Guid", HistoryLogID.ToString()));
				return Search(modifier);
			}

			public static ActivityLog NewWithHistoryLogID(Guid HistoryLogID)
			{
				// Creates an unsaved record with HistoryLogID preset through the parameter
				// dictionary; the caller must still call Update.
				return New(new ParameterDictionary().AddTo("HistoryLogID", HistoryLogID));
			}
			
			public static PagedResult<Full> GetByUserID(Guid UserID, QueryModifier modifier = null)
			{
				modifier = modifier??new QueryModifier();
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("UserID","System.Guid", UserID.ToString()));
				return Search(modifier);
			}

			public static ActivityLog NewWithUserID(Guid UserID)
			{
				return New(new ParameterDictionary().AddTo("UserID", UserID));
			}
			
			/// <summary>
			/// Without an active HTTP context, nothing is written and Success is returned, so
			/// callers cannot tell a skipped log from a stored one.
			/// </summary>
			public static Galsanex.Common.Lib.Validation.ValidationResultCollection LogInsideValidHttpContext(string ActivityType, string InformationJSON, Guid? HistoryLogID)
			{
				if (System.Web.HttpContext.Current == null)
				{
					return Galsanex.Common.Lib.Validation.ValidationResultCollection.Success;
				}
				var obj = ActivityLog.App.New();
				// Origin is required, so an empty origin code falls back to "UNKNOWN" rather than
				// failing validation.
				var wp = Common.Lib.Extension.GetOriginCode(System.Web.HttpContext.Current);
				if (string.IsNullOrEmpty(wp))
					wp = "UNKNOWN";

				obj.UserID = PermissionHelper.ActualCurrentUserID;
				obj.IPAddress = PermissionHelper.CurrentUserIPAddress;
				obj.Origin = wp;
				// Stored in UTC, matching the UtcNow defaults used for Created and Modified.
				obj.OccurredOn = DateTime.UtcNow;
				obj.ActivityType = ActivityType;
				obj.InformationJSON = InformationJSON;
				obj.HistoryLogID = HistoryLogID;
				obj.Reviewed = false;
				// Update validates and saves the record; callers should check WasSuccessful on the
				// returned collection.
				return Update(obj);
			}
		}
		public class SystemFilters
		{
		}
		public class CascadingDelete: Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override Validate.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var results = Validate.ValidationResultCollection.Success;
				// Objects that are not ActivityLog pass through with a successful result and open
				// no transaction.
				var obj = to_delete as ActivityLog;
				if (obj == null) return results;

				// The read-committed scope wraps the checks; if it is disposed without Complete,
				// work enlisted in it is rolled back.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					var confirmation = "";

					// A non-empty confirmation text turns a successful result into a
					// Confirm_Delete prompt that the user must accept.
					if (!string.IsNullOrEmpty(confirmation) && results.WasSuccessful)
						results.AddResult(new Validate.ValidationResult { ResultWarningLevel = Validate.ValidationResult.ValidateResultWarningLevelEnum.Confirm_Delete, Message = "Are you sure you want to delete this record?<br/><br/>" + confirmation });

					// The scope is completed only when no result failed.
					if (results.WasSuccessful)
						scope.Complete();

					return results;
				}
			}
		}
#endregion

	#region Full Object
	[XmlType("ActivityLogFull", Namespace = "https://www.sis-vendor.example/schemas/ActivityLogFull")]
	public class Full: ActivityLog, IExtend<ActivityLog,Full>
	{
		public Full() {}
		/// <summary>
		/// Fills this instance from a single source object through ApplicationCommon.Apply.
		/// </summary>
		public Full(object obj)	{	ApplicationCommon.Apply(this, obj); }
		public Full(object[] args)	{	ApplicationCommon.Apply(this, args); }
		/// <summary>
		/// Display text for HistoryLogID, named by the third argument of its ForeignKey attribute.
		/// </summary>
		[ 
			DataField
			,NiceName("History Log")
		]
		public String HistoryLogTitle {get; set;}
		
		/// <summary>
		/// Display text for UserID, filled the same way as HistoryLogTitle.
		/// </summary>
		[ 
			DataField
			,NiceName("User")
		]
		public String UserTitle {get; set;}
		
	}
	#endregion
	
	#region PickList Classes
		public class ActivityLogPickList: PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var list = new List<PickListItem>();
				// Sorts by Origin by default, because Origin is the text each item shows.
				var qm = QueryModifier.EnsureDefaultSorting(null, "Origin");
				PagedResult<ActivityLog.Full> source = null;
				var on = true;
				// A key that is not a ParameterDictionary becomes an empty dictionary, so the
				// lookup below never sees null.
				var _p = (key as ParameterDictionary ?? new ParameterDictionary());
				// An ActivityLogID entry narrows the search to that record; a null value leaves
				// the search unfiltered.
				if (_p != null && _p.ContainsKey("ActivityLogID"))
				{
					var pid = _p["ActivityLogID"];
					if (pid != null)
						qm.AddSearch("ActivityLogID", pid.ToString());
				}
				if (on)
					source = App.Search(qm);
				// An empty result yields one placeholder item with a null value instead of an
				// empty list.
				if (source == null || source.TotalRecords == 0 )
				{
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}
				else
				{
					foreach (var obj in source)
						list.Add(new PickListItem(Convert.ToString(obj.Origin), Convert.ToString(obj.ActivityLogID)));
				}
				return list;
			}
			/// <summary>
			/// The setter ignores assignments, so the type is always ActivityLog.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(ActivityLog); } set { } }
			/// <summary>
			/// Names the view type used to find records for this picklist.
			/// </summary>
			public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.ActivityLogView); } }
		}
		#endregion
}
	#endregion
}
