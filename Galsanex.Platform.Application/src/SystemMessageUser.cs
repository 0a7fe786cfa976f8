/*
 * Maps one row linking a system message to a user onto a platform object, and its property
 * attributes drive key generation, required checks, display names and picker lookups. The nested
 * App class searches or creates records for one message or one user by putting a column filter or
 * a preset value ahead of the inherited Search and New. Full adds the message and user titles that
 * the ForeignKey attributes name as their display properties. CascadingDelete runs before a delete
 * inside a read-committed transaction, and the pick list lists records by their ID.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

using Galsanex.Common.Admin.Views;

using System.Xml;

using System.Data.Linq;
using System.Transactions;
using System.Data.SqlClient;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application {
	/// <summary>
	/// Ties the nested CascadingDelete class below to this entity.
	/// </summary>
	[SystemMessageUser.CascadingDelete()]
	public class SystemMessageUser : GalsanexPlatformObject<SystemMessageUser, tw_SystemMessageUser> {

		/// <summary>
		/// The key is generated by the system for new records and is hidden and disabled, so forms
		/// never edit it.
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.SYSTEM_GENERATED)]
		[IsRequired()]
		[NiceName("System Message User")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public System.Guid SystemMessageUserID {
			get;
			set;
		}

		[PicklistField(PicklistName=typeof(SystemMessage.SystemMessagePickList), Mode=PicklistMode.Picker)]
		[ForeignKey(typeof(SystemMessage), "Title", "SystemMessageTitle", "System Message")]
		[IsRequired()]
		[NiceName("System Message")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid SystemMessageID {
			get;
			set;
		}

		[PicklistField(PicklistName=typeof(User.UserPickList), Mode=PicklistMode.Picker)]
		[ForeignKey(typeof(User), "UserName", "UserTitle", "User")]
		[IsRequired()]
		[NiceName("User")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid UserID {
			get;
			set;
		}

		/// <summary>
		/// Required, but unlike Created and Modified it has no NewValue default, so nothing here
		/// fills it for a new record.
		/// </summary>
		[IsRequired()]
		[NiceName("Acknowledged Date")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DatetimeSeconds)]
		[ManagedDateTime()]
		public System.DateTime AcknowledgedDate {
			get;
			set;
		}

		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.NOW)]
		public System.DateTime Created {
			get;
			set;
		}

		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public System.Guid? CreatedBy {
			get;
			set;
		}

		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.NOW)]
		public System.DateTime Modified {
			get;
			set;
		}

		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public System.Guid? ModifiedBy {
			get;
			set;
		}

		public SystemMessageUser() : base() { }
		public SystemMessageUser(tw_SystemMessageUser obj) : base(obj) { }

		public override DataContext GetDataContext() {
			// Each call opens a new context on this object's connection string, and its command
			// timeout is 36000 seconds, which is ten hours.
			return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Builds a throwaway instance only to reach the instance method GetDataContext.
		/// </summary>
		protected static PlatformDataContext NewDataContext {
			get {
				return new SystemMessageUser().GetDataContext() as PlatformDataContext;
			}
		}

		/// <summary>
		/// Always throws, so any caller asking this type for a system class id fails.
		/// </summary>
		public override int GetSystemClassId() {
			throw new Exception("The type SystemMessageUser does not have its SystemClassId set!");
		}

		public override string SecurableName {
			get {
				return "SystemMessageUser";
			}
		}

		public class App : GalsanexCrudApplicationLogic<SystemMessageUser, tw_SystemMessageUser, Full, System.Guid, App> {

			/// <summary>
			/// A modifier passed in is changed in place and keeps the added filter. The Guid is
			/// sent as text with the type name "System.Guid".
			/// </summary>
			public static PagedResult<Full> GetBySystemMessageID(System.Guid SystemMessageID, QueryModifier modifier = null) {
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("SystemMessageID", typeof (System.Guid).ToString(), SystemMessageID.ToString()));
				return Search(modifier);
			}

			/// <summary>
			/// Returns a new record whose SystemMessageID is preset through the parameter
			/// dictionary.
			/// </summary>
			public static SystemMessageUser NewWithSystemMessageID(System.Guid SystemMessageID) {
				var new_obj = New(new ParameterDictionary()
					.AddTo("SystemMessageID", SystemMessageID));
				return new_obj;
			}

			public static PagedResult<Full> GetByUserID(System.Guid UserID, QueryModifier modifier = null) {
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("UserID", typeof (System.Guid).ToString(), UserID.ToString()));
				return Search(modifier);
			}

			public static SystemMessageUser NewWithUserID(System.Guid UserID) {
				var new_obj = New(new ParameterDictionary()
					.AddTo("UserID", UserID));
				return new_obj;
			}
		
		}

		public class SystemFilters {
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete {
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx) {
				ValidationResultCollection vrc = ValidationResultCollection.Success;

				// Input that is not a SystemMessageUser returns the initial Success, and nothing
				// is checked.
				var obj = to_delete as SystemMessageUser;
				if (obj == null) return vrc;

				using (var transaction = TransactionHelper.NewReadCommitted()) {
					// Nothing is appended to results here, so the warning below is skipped and vrc
					// stays Success.
					var results = "";

					if (!string.IsNullOrEmpty(results) && vrc.WasSuccessful) 
						vrc.AddResult(new ValidationResult() { 
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.WARNING, 
							Message = "Are you sure you want to delete this record?<br/><br/>" + results 
						});

					// The scope commits only on success. Otherwise it is disposed without Complete
					// and rolls back.
					if (vrc.WasSuccessful) transaction.Complete();

					return vrc;
				}
			}
		}

		/// <summary>
		/// The distinct XML type name keeps this derived type apart from SystemMessageUser when
		/// serialized.
		/// </summary>
		[System.Xml.Serialization.XmlType("SystemMessageUserFull", Namespace="https://www.vendor.example/schemas/SystemMessageUserFull")]
		public class Full : SystemMessageUser, 
			Galsanex.Common.Lib.Application.IExtend<SystemMessageUser, Full> {

			public Full() : base() { }
			/// <summary>
			/// Hands the given object to ApplicationCommon.Apply to fill this instance.
			/// </summary>
			public Full(object obj) : base() { ApplicationCommon.Apply(this, new[] { obj }); }
			public Full(Object[] args) : base() { ApplicationCommon.Apply(this, args); }

			[DataField()]
			[NiceName("System Message")]
			public string SystemMessageTitle { get; set; }

			[DataField()]
			[NiceName("User")]
			public string UserTitle { get; set; }

		}

		public class SystemMessageUserPickList : PickList {

			public override List<PickListItem> GetItems(Object key) {
				var items = new List<PickListItem>();
				// The list is sorted by SystemMessageUserID unless another sort is set.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "SystemMessageUserID");
				PagedResult<Full> r = null;
				var query_db = true;

				#region Setup Pick List Fields
				// A key that is not a ParameterDictionary becomes an empty one, so no search is
				// added and every record is listed.
				ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
				if (dict != null && dict.ContainsKey("SystemMessageUserID")) {
					var value = dict["SystemMessageUserID"]; if (value != null) modifier.AddSearch("SystemMessageUserID", value.ToString());
				}
				#endregion

				// query_db is always true here, so the search always runs.
				if(query_db) r = App.Search(modifier);
				// With no match the list holds one item, "None to display", whose value is null.
				if (r == null || r.TotalRecords == 0) { 
					return new List<PickListItem>() { new PickListItem("None to display", null) };
				}

				// Each item uses the ID string as both its text and its value.
				foreach (Full obj in r) items.Add(new PickListItem(Convert.ToString(obj.SystemMessageUserID), Convert.ToString(obj.SystemMessageUserID)));
				
				return items;
			}

			public override Type OperatingOnType {
				get { return typeof (SystemMessageUser); }
				// Assignments are ignored, so the type stays SystemMessageUser.
				set { }
			}

			public override Type FinderType {
				get { return typeof (Views.SystemMessageUserView); }
			}

		}

	}

}
