/*
 * Links a record of any system class, named by ParentID plus ParentSystemClassID, to its
 * counterpart in an external system, which is identified by IntegrationCode and carries an
 * external Key, Value, Title and timestamp. The nested App class does the data work: parent
 * lookups build QueryModifier filters and call the inherited Search. UpdateMapping is the shared
 * create-or-update step: it derives a sync status, saves the mapping and writes an
 * IntegrationMappingLog entry under an IntegrationEvent. CreateFromApi and BulkSync each save an
 * event first and then pass every incoming item, and its children, through that step. Composite
 * pairs a target and a join record that share one IntegrationMappingID, and CascadingDelete
 * removes or counts a mapping's logs before the mapping itself is deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Security.Permissions;
using System.Web.Security;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using System.Transactions;
using System.Reflection;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml.Schema;

namespace Galsanex.Platform.Application
{
	#region IntegrationMapping class
	[IntegrationMapping.CascadingDelete]
	public partial class IntegrationMapping : GalsanexPlatformObject<IntegrationMapping, tw_IntegrationMapping>
	{
		/// <summary>
		/// Primary key; a new instance gets a fresh Guid through the NewValue attribute, and
		/// NewComposite copies that Guid onto its join record.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Integration Mapping")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid IntegrationMappingID { get; set; }

		/// <summary>
		/// Identifies the external system; UpdateMapping and CreateNewItem use it together with the
		/// parent to find an existing mapping, so one parent can hold separate mappings for
		/// different codes.
		/// </summary>
		[IsRequired]
		[NiceName("Integration Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public string IntegrationCode { get; set; }

		/// <summary>
		/// Together with ParentSystemClassID this names the owning record; the Guid alone is not
		/// tied to any table, so UpdateMapping filters on both.
		/// </summary>
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid ParentID { get; set; }

		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int ParentSystemClassID { get; set; }

		/// <summary>
		/// Holds a type name for the parent's class; UpdateMapping fills it from the system class's
		/// FullyQualifiedTypeName, or with "Unknown" when that class cannot be found.
		/// </summary>
		[IsRequired]
		[NiceName("Namespace")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(255)]
		[NewValue("")]
		public string Namespace { get; set; }

		/// <summary>
		/// Key, Value, Type and Title carry the external system's data; UpdateMapping overwrites
		/// all four on a SYNCHED status and blanks them on SYNC_UNSET.
		/// </summary>
		[NiceName("Key")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(512)]
		[NewValue("")]
		public string Key { get; set; }

		[NiceName("Value")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public string Value { get; set; }

		[NiceName("Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int? Type { get; set; }

		/// <summary>
		/// Read by UpdateMapping: a call passing DisableSync true against a mapping already flagged
		/// here is refused with a "Sync Disabled" result, while a call passing false clears the
		/// flag again on SYNCHED or SYNC_UNSET.
		/// </summary>
		[IsRequired]
		[NiceName("Disable Sync")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool DisableSync { get; set; }

		/// <summary>
		/// Stored as text, so the external timestamp is kept exactly as received, with
		/// ExternalTimestampType beside it; UpdateMapping copies both on SYNCHED and SYNC_UNSET
		/// alike.
		/// </summary>
		[NiceName("External Timestamp")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(150)]
		[NewValue("")]
		public string ExternalTimestamp { get; set; }

		[NiceName("External Timestamp Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int? ExternalTimestampType { get; set; }

		/// <summary>
		/// CreateNewItem uses Created to pick the newest of several matching mapping records.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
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
		[NewValue(NewValue.SpecialValue.Now)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		[NiceName("Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(150)]
		[NewValue("")]
		public string Title { get; set; }

		public IntegrationMapping() { }
		/// <summary>
		/// Wraps a loaded table row; Composite uses this constructor to build Target and Join from
		/// rows.
		/// </summary>
		public IntegrationMapping(tw_IntegrationMapping obj) : base(obj) { }

		public override DataContext GetDataContext()
		{
			// CommandTimeout is counted in seconds on a LINQ to SQL DataContext, so 36000 lets a
			// single command run for up to ten hours before it times out.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static PlatformDataContext NewDataContext
		{
			// Each read builds a new context from a throwaway instance, so the caller owns it and
			// disposes it with using, as SearchComposites and Get do.
			get { return new IntegrationMapping().GetDataContext() as PlatformDataContext; }
		}

		public override int GetSystemClassId()
		{
			// Fixed class id; CreateNewItem compares against it to tell a mapping record from an
			// ordinary record, and GetForApiSearch stamps it on every result.
			return 9001;
		}

		public override string SecurableName
		{
			get { return "IntegrationMapping"; }
		}

		/// <summary>
		/// Namespace codes offered for mappings; INTEGRATION_MAPPING is declared here but left out
		/// of GetItems, and GetForApiSearch adds it separately.
		/// </summary>
		public class IntegrationMappingPickList : PickList
		{
			public const string INTEGRATION_MAPPING = "INTEGRATION_MAPPING";
			public const string AR_ACCOUNT_ACCOUNTS_RECEIVABLE = "AR_ACCOUNT_ACCOUNTS_RECEIVABLE";
			public const string JALMEVO_PAYMENT_METHOD = "JALMEVO_PAYMENT_METHOD";
			public const string DEFAULT_BANK_ACCOUNT = "DEFAULT_BANK_ACCOUNT";
			public const string TERMS_OVERRIDE = "TERMS_OVERRIDE";
			public const string OCA_ACCOUNT_PAYMENTS_ECHECK = "OCA_ACCOUNT_PAYMENTS_ECHECK";
			public const string OCA_ACCOUNT_PAYMENTS_CREDIT_CARD = "OCA_ACCOUNT_PAYMENTS_CREDIT_CARD";
			public const string OCA_ACCOUNT_PAYMENTS_OTHER = "OCA_ACCOUNT_PAYMENTS_OTHER";
			public const string OCA_ACCOUNT_HOLDING_ECHECK = "OCA_ACCOUNT_HOLDING_ECHECK";
			public const string OCA_ACCOUNT_HOLDING_CREDIT_CARD = "OCA_ACCOUNT_HOLDING_CREDIT_CARD";
			public const string UNKNOWN_CUSTOMER = "UNKNOWN_CUSTOMER";

			/// <summary>
			/// The key argument is ignored; the same ten label and code pairs come back on every
			/// call, in this display order.
			/// </summary>
			public override List<PickListItem> GetItems(object key)
			{
				var EventCodes = new List<PickListItem>
				{
					new PickListItem("Accounts Receivable Account", AR_ACCOUNT_ACCOUNTS_RECEIVABLE),
					new PickListItem("JalmeVo Payment Method", JALMEVO_PAYMENT_METHOD),
					new PickListItem("Default Bank Account", DEFAULT_BANK_ACCOUNT),
					new PickListItem("Terms Override", TERMS_OVERRIDE),
					new PickListItem("JalmeVo Undeposited (eCheck)", OCA_ACCOUNT_PAYMENTS_ECHECK),
					new PickListItem("JalmeVo Holding (eCheck)", OCA_ACCOUNT_HOLDING_ECHECK),
					new PickListItem("JalmeVo Undeposited (Credit Card)", OCA_ACCOUNT_PAYMENTS_CREDIT_CARD),
					new PickListItem("JalmeVo Holding (Credit Card)", OCA_ACCOUNT_HOLDING_CREDIT_CARD),
					new PickListItem("Undeposited Funds", OCA_ACCOUNT_PAYMENTS_OTHER),
					new PickListItem("Unknown Customer", UNKNOWN_CUSTOMER)
				};
				return EventCodes;
			}

			/// <summary>
			/// Yields one ApiResult per picklist code plus one for INTEGRATION_MAPPING, eleven in
			/// all, each carrying this class's id as ParentSystemClassID and the code as Namespace.
			/// </summary>
			public static List<IntegrationMapping.ApiResult> GetForApiSearch()
			{
				var ret = new List<IntegrationMapping.ApiResult>();
				var pscid = new IntegrationMapping().GetSystemClassId();
				
				ret = new IntegrationMappingPickList().GetItems(null).Select(x => new IntegrationMapping.ApiResult
				{
					ParentSystemClassID = pscid,
					Namespace = x.Value
				}).ToList();
				// Only this extra entry gets a MappingSyncStatus, NO_MAPPING_RECORD; the ten
				// picklist entries leave it null.
				ret.Add(new IntegrationMapping.ApiResult {
					ParentSystemClassID = new IntegrationMapping().GetSystemClassId(),
					Namespace = INTEGRATION_MAPPING,
					MappingSyncStatus = "NO_MAPPING_RECORD"
				});

				return ret;
			}
		}

		/// <summary>
		/// Exposes a mapping under the IApiResultBase member names so the generic CreateNewItem
		/// path can handle it like any other synced record; most Mapping properties simply forward
		/// to the stored fields.
		/// </summary>
		public class ApiResult : IntegrationMapping, IApiResultBase
		{
			public ApiResult() { }
			public ApiResult(object obj) { ApplicationCommon.Apply(this, obj); }
			public ApiResult(object[] args) { ApplicationCommon.Apply(this, args); }

			public string MappingSyncStatus { get; set; }
			public bool HasAtLeastOneSyncLog { get; set; }
			public string MappingExternalKey { get { return Key; } set { Key = value; } }
			public string MappingExternalValue { get { return Value; } set { Value = value; } }
			public string MappingExternalTitle { get { return Title; } set { Title = value; } }
			public int? MappingExternalType { get { return Type; } set { Type = value; } }
			public Guid MappingParentID { get { return IntegrationMappingID; } set { ParentID = value; } }
			/// <summary>
			/// Has no setter and returns this class's own id, so an ApiResult passed to
			/// CreateNewItem takes the mapping-record branch there.
			/// </summary>
			public int MappingParentSystemClassID { get { return GetSystemClassId(); } }
			public string MappingParentTitle { get { return Namespace; } }
			public string MappingParentTitleFull { get { return Namespace; } }
			public string MappingExternalTimestamp { get { return ExternalTimestamp; } set { ExternalTimestamp = value; } }
			public int? MappingExternalTimestampType { get { return ExternalTimestampType; } set { ExternalTimestampType = value; } }
			public bool MappingDisableSync { get { return DisableSync; } set { DisableSync = value; } }
			public string MappingLogNote { get; set; }
			public bool MappingAllSynced { get; set; }
			public string MappingSyncMessage { get; set; }
			/// <summary>
			/// Nested items; CreateNewItem looks up a property named Children of type List&lt;T&gt;
			/// and processes each entry recursively.
			/// </summary>
			public List<ApiResult> Children { get; set; }
		}

		public partial class App : GalsanexCrudApplicationLogic<IntegrationMapping, tw_IntegrationMapping, Full, Guid, App>
		{
			/// <summary>
			/// Hides the inherited New: it builds a record with the base defaults and then stamps
			/// the parent link; the result is not saved here.
			/// </summary>
			new public static IntegrationMapping New(Guid ParentID, int ParentSystemClassID)
			{
				IntegrationMapping ret = GalsanexCrudApplicationLogicBase<IntegrationMapping, tw_IntegrationMapping, Full, App>.New();
				ret.ParentID = ParentID;
				ret.ParentSystemClassID = ParentSystemClassID;
				return ret;
			}

			/// <summary>
			/// A supplied modifier is changed in place by the added ParentID filter, so reusing one
			/// modifier across calls stacks filters; UpdateMapping relies on this to combine its
			/// own class and code filters with the parent filter.
			/// </summary>
			public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).FullName, ParentID.ToString()));

				return Search(modifier);
			}

			/// <summary>
			/// Creates a mapping with the given ID under the parent only when none of the parent's
			/// current mappings already has that ID; otherwise it returns Success without writing,
			/// so repeated calls add no duplicates.
			/// </summary>
			public static ValidationResultCollection AddTo(Guid IntegrationMappingID, Guid ParentID, int ParentSystemClassID)
			{
				bool FoundRecord = false;

				// See if the record already has a mapping record
				var CurrentMappings = GetByParentID(ParentID, null);
				if (CurrentMappings != null && CurrentMappings.TotalRecords > 0)
				{
					foreach (Full M in CurrentMappings)
					{
						if (M.IntegrationMappingID == IntegrationMappingID)
						{
							FoundRecord = true;
							break;
						}
					}
				}
				// If not, then create one
				if (!FoundRecord)
				{
					// The caller's ID replaces the Guid generated by New, so the new row takes the
					// identity passed in.
					IntegrationMapping newMapping = New(ParentID, ParentSystemClassID);
					newMapping.IntegrationMappingID = IntegrationMappingID;
					return Update(newMapping);
				}

				return ValidationResultCollection.Success;
			}

			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				// All deletes share one transaction: the loop stops at the first failure, and the
				// scope is completed only if every delete succeeded, so a partial run is not
				// committed.
				using (var trans = TransactionHelper.NewReadCommitted())
				{
					ValidationResultCollection ret = ValidationResultCollection.Success;

					var results = GetByParentID(ParentID, null);

					if (results != null)
						foreach (var r in results)
						{
							var r_ret = Delete(r, true);
							ret += r_ret;
							if (r_ret.WasSuccessful == false)
								break;
						}

					if (ret.WasSuccessful)
						trans.Complete();

					return ret;
				}
			}

			/// <summary>
			/// Saves Target before Join in one transaction; Join is skipped when Target fails, and
			/// nothing is committed unless both succeed.
			/// </summary>
			public static ValidationResultCollection Update(IntegrationMapping.Composite comp)
			{
				ValidationResultCollection ret = ValidationResultCollection.Success;

				using (var trans = TransactionHelper.NewReadCommitted())
				{
					ret += Update(comp.Target);

					if (ret.WasSuccessful)
					{
						ret += Update(comp.Join);
					}

					if (ret.WasSuccessful) trans.Complete();
				}

				return ret;
			}

			/// <summary>
			/// Narrows the composite query to one parent before the modifier's filters, sorting and
			/// paging are applied.
			/// </summary>
			new public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					var q = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
					return q.Apply(ctx, modifier);
				}
			}

			/// <summary>
			/// Joins the search query with itself on IntegrationMappingID, taking every stored
			/// field from the left side and only ParentTitle from the right; both sides receive the
			/// same modifier.
			/// </summary>
			new public static IQueryable<IntegrationMapping.Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
			{
				var left_q = search_query(ctx, modifier);
				var right_q = search_query(ctx, modifier);

				var q =
					left_q.Join(right_q, obj => obj.IntegrationMappingID, t => t.IntegrationMappingID, (obj, t) =>
						new IntegrationMapping.Composite()
						{
							IntegrationMappingID = obj.IntegrationMappingID,
							IntegrationCode = obj.IntegrationCode,
							ParentID = obj.ParentID,
							ParentSystemClassID = obj.ParentSystemClassID,
							Namespace = obj.Namespace,
							Key = obj.Key,
							Value = obj.Value,
							Type = obj.Type,
							DisableSync = obj.DisableSync,
							ExternalTimestamp = obj.ExternalTimestamp,
							ExternalTimestampType = obj.ExternalTimestampType,
							Created = obj.Created,
							CreatedBy = obj.CreatedBy,
							Modified = obj.Modified,
							ModifiedBy = obj.ModifiedBy,
							Title = obj.Title,
							ParentTitle = t.ParentTitle
						});

				return q;
			}

			/// <summary>
			/// Both filters go through the modifier, so the result is the single composite for that
			/// mapping under that parent, or null when the pair does not match.
			/// </summary>
			new public static IntegrationMapping.Composite Get(Guid IntegrationMappingID, Guid ParentID)
			{
				QueryModifier modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).FullName, ParentID.ToString()));
				modifier.AddColumnFilter(new ColumnFilter("IntegrationMappingID", typeof(Guid).FullName, IntegrationMappingID.ToString()));
				using (var ctx = NewDataContext)
				{
					var q = search_query_composite(ctx, modifier).Select(s => s);
					return q.Apply(ctx, modifier).FirstOrDefault();
				}
			}

			/// <summary>
			/// Target gets a fresh ID from New and the join copies it, so both halves describe the
			/// same mapping while only the join carries the parent link.
			/// </summary>
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
			{
				var target = IntegrationMapping.App.New();
				var join = IntegrationMapping.App.New(ParentID, ParentSystemClassID);
				join.IntegrationMappingID = target.IntegrationMappingID;
				var composite = new Composite(target, join);
				return composite;
			}

			/// <summary>
			/// After the base composite is built, an ExpandsTrait on the target, if there is one,
			/// expands the From value into a dictionary that is then applied onto the composite.
			/// </summary>
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
			{
				var composite = NewComposite(ParentID, ParentSystemClassID);

				ExpandsTrait t =
					TraitAttribute.CreateOn<ExpandsTrait, IntegrationMapping>(composite.Target);
				if (t != null)
					composite.ApplyDictionary(
						t.Expand(From));

				return composite;
			}

			/// <summary>
			/// Splits the composite into two plain copies and saves them in one transaction. When
			/// the first save throws FoundSimilar, the second copy takes the similar record's ID
			/// and is saved onto it; the caught exception adds no failure, so the flow goes on.
			/// </summary>
			public static ValidationResultCollection UpdateComposite(Composite obj)
			{
				using (var trans = TransactionHelper.NewReadCommitted())
				{
					var one = new IntegrationMapping();
					one.CopyProperties(obj);
					var two = new IntegrationMapping();
					two.CopyProperties(obj);

					var ret = ValidationResultCollection.Success;
					try
					{
						ret += Update(one);
					}
					catch (FoundSimilar x)
					{
						two.IntegrationMappingID = x.SimilarObject.GetValue<Guid>("IntegrationMappingID");
					}

					if (ret.WasSuccessful)
						ret += Update(two);

					if (ret.WasSuccessful) trans.Complete();

					return ret;
				}
			}

			/// <summary>
			/// Title and ParentSystemClassID filters are added to the caller's modifier, which
			/// CreateNewItem fills beforehand with an IntegrationCode filter.
			/// </summary>
			public static PagedResult<Full> GetByTitleAndParentSystemClassID(string Title, int ParentSystemClassID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("Title", typeof(string).Name, Title));
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(int).Name, ParentSystemClassID.ToString()));

				return Search(modifier);
			}

			/// <summary>
			/// Validation for deleting an item that may have mappings
			/// </summary>
			/// <param name="ParentID"></param>
			/// <returns></returns>
			public static ValidationResultCollection SafeToDelete(Guid ParentID)
			{
				// Collects one HTML message for each mapping whose newest log is synched; mappings
				// with no logs, or with a latest status that is not synched, do not block.
				// Example: two mappings, only one with a synched latest log, give one message.
				ValidationResultCollection results = ValidationResultCollection.Success;
				
				// Find if there are any mappings on this ParentID.
				var mappings = GetByParentID(ParentID, null).PagedData;
				// If there are ...
				if (mappings != null && mappings.Count > 0)
				{
					foreach (var map in mappings)
					{
						// Get the most recent mapping log entry for an active map (not deactivated, etc.)
						var queryMapLog = new QueryModifier();
						queryMapLog.AddColumnFilter(new ColumnFilter("IntegrationMappingID", "Guid", map.IntegrationMappingID.ToString()));
						var logs = IntegrationMappingLog.App.SearchFull(queryMapLog).PagedData;
						if (logs != null && logs.Count > 0)
						{
							// The log list is non-empty at this point, so the newest entry by
							// OccurredAt always exists.
							var lastSyncLog = logs.OrderByDescending(x => x.OccurredAt).FirstOrDefault();
							
							// If the most recent log entry shows an active mapping
							if (IntegrationMappingLogStatusPickList.StatusIsSynched(lastSyncLog.Status))
							{
								// not good! You should not be allowed to delete this record!
								var niceName = SystemClass.App.GetNiceName(map.ParentSystemClassID);
								
								// External code, key and value are HTML-encoded before they are
								// placed in the markup message.
								results += ValidationResult.Exception(@"
                                    <strong>The " + niceName + @" has an active integration map and may not be deleted</strong>. 
                                    <ul>
                                    <li>External System """ + HttpUtility.HtmlEncode(map.IntegrationCode) + @"""</li>
                                    <li>External Key """ + HttpUtility.HtmlEncode(map.Key) + @"""</li>
                                    <li>External Value""" + HttpUtility.HtmlEncode(map.Value) + @"""</li>
                                    </ul>
                                    ");
							}
						}
					}
				}

				return results;
			}

			/// <summary>
			/// Processes a event message and stores the result.
			/// 
			/// Will create records for new items. 
			/// 
			/// ! No Rollback Yet
			/// </summary>
			/// <typeparam name="T">an object that derives from a Base class </typeparam>
			/// <param name="Item"></param>
			/// <param name="IntegrationEventID"></param>
			/// <param name="IntegrationCode"></param>
			/// <param name="ParentID"></param>
			/// <param name="PrimaryKeyMemberName"></param>
			/// <returns></returns>
			private static ValidationResultCollection CreateNewItem<T, TApp>(T Item, Guid IntegrationEventID, string IntegrationCode, Guid? ParentID, string PrimaryKeyMemberName) where T : class, IApiResultBase, IGalsanexPlatformObject, new()
			{
				ValidationResultCollection results = ValidationResultCollection.Success;
				// Works on a fresh T rather than on the incoming Item: defaults from HasNewValues
				// go on first, and the incoming data is copied over them by
				// CopyPropertiesIfNotExist.
				T Value = Activator.CreateInstance(typeof(T)) as T;

				// Apply new values
				HasNewValues newValuesTrait = TraitAttribute.CreateOn<HasNewValues, T>(Value);
				if (newValuesTrait != null)
				{
					newValuesTrait.Apply();
				}

				// Capture the ID. This is important information to handle manually
				// as all objects will have had their IDs "applied" with -666666 
				Guid ParentID2 = Value.MappingParentID;
				// Copy over the data passed by a background process
				Value.CopyPropertiesIfNotExist(Item);
				// Always trust the ID
				Value.MappingParentID = ParentID2;
				// Always set the ParentID if provided
				if (ParentID.HasValue)
				{
					// ParentID is set through SetValue by property name because T is only known
					// through its interfaces.
					Value.SetValue("ParentID", ParentID.Value);
				}

				// Items whose MappingParentSystemClassID equals this id are mapping records
				// themselves and are saved directly; all other items are saved through TApp and
				// then linked with UpdateMapping.
				int IntegrationMappingSystemClass = new IntegrationMapping().GetSystemClassId();
				
				// Creating or updating a mapping record ...

				if (Item.MappingParentSystemClassID == IntegrationMappingSystemClass)
				{
					// This code is expected to have already applied over Value (onto) Item (from)
					ApiResult item = Value as ApiResult;
					
					// eventText records whether a matching mapping already exists, becomes the log
					// Action, and decides whether an empty Value counts as an error.
					string eventText = "";

					// Ensure the proper ParentID is set for this integration mapping record
					// This is done because of a difference between the external system and JalmeVo; 
					// the external system creates the key which forms the unique identifier
					// but in JalmeVo, the ID is GUID and cannot be set in advance.
					// Because of this, a mapping MUST NEVER be created. The Key/Value messages may be set
					// without saving them to the database. If a record is transmitted with an IntegrationCode (external system)
					// and a Key (internal unique), then the query will return null because there were no records under that combo.
					// The logical assumption is that one should be created if there is enough information, but this only
					// happens if this scope creates one. Specifically here.

					// If this test is false, there will be failures for sync attempts at saving to the log which depends
					// on a mapping record.
					QueryModifier modifierFilter = new QueryModifier();
					// Matches on IntegrationCode here, plus Title and class id inside
					// GetByTitleAndParentSystemClassID.
					modifierFilter.AddColumnFilter(new ColumnFilter("IntegrationCode", typeof(string).Name, item.IntegrationCode));
					var results_p = GetByTitleAndParentSystemClassID(item.Title, IntegrationMappingSystemClass, modifierFilter);
					if (results_p != null && results_p.TotalRecords > 0)
					{
						eventText = "Update Mapping";
						// With several matches the most recently Created one is reused; for
						// example, rows created on two different days resolve to the later one.
						if (results_p.TotalRecords == 1)
						{
							item.IntegrationMappingID = results_p.Select(x => x.IntegrationMappingID).FirstOrDefault();
						}
						else
						{
							item.IntegrationMappingID = results_p.OrderByDescending(x => x.Created).Select(x => x.IntegrationMappingID).FirstOrDefault();
						}
					}
					else
					{
						eventText = "Create Mapping";
					}

					// Class id and Namespace are forced to this class's own values, whatever the
					// item carried.
					item.ParentSystemClassID = IntegrationMappingSystemClass;
					item.Namespace = "Galsanex.Platform.Application.IntegrationMapping, Galsanex.Platform.Application";

					// Only saving a record that has been seen before (all four keys combined are present in JalmeVo), or a record that 
					// has a validated Key/Value combo (Value is present) 
					string status = "";
					// An explicit MappingSyncStatus wins; otherwise a non-empty Value means
					// SYNCHED, and an empty Value gives SYNC_UNSET on update but a failure on
					// create. Example: no status, an empty Value and no match found give the
					// failure, and nothing is saved.
					if (!String.IsNullOrEmpty(Item.MappingSyncStatus))
					{
						status = Item.MappingSyncStatus;
					}
					else
					{
						if (!String.IsNullOrEmpty(Item.MappingExternalValue))
						{
							status = "SYNCHED";
						}
						else
						{
							if (eventText == "Create Mapping")
							{
								// No Key/Value combo supplied for one that doesn't already exist in JalmeVo
								// Do not create anything
								results.AddResult("", "Empty Mapping Value for a record that does not have a mapping record yet. " +
										"Do not create a mapping record.");
							}
							else
							{
								status = "SYNC_UNSET";
							}
						}
					}
					item.MappingSyncStatus = status;
					if (results.WasSuccessful)
						results += IntegrationMapping.App.Update(item);
					
					if (results.WasSuccessful)
					{
						// The log records SYNCHED as its status here, whatever status was stored
						// on the mapping.
						var log = IntegrationMappingLog.App.NewWithIntegrationMappingID(item.IntegrationMappingID);
						log.IntegrationEventID = IntegrationEventID;
						log.Action = eventText;
						log.Status = "SYNCHED";
						log.Note = Value.MappingLogNote;
						results += IntegrationMappingLog.App.Update(log);
					}
				}
				else
				{
					// Validation
                    // Required
                    foreach (PropertyInfo property in typeof(T).GetProperties())
                    {
                        // Only a null value fails the required check, so an empty string passes;
                        // the primary key is exempt.
                        if (property.HasCustomAttribute(typeof(IsRequired)))
                        {
							if (property.Name != PrimaryKeyMemberName)
							{
								object checkValue = property.GetValue(Value);
								if (checkValue == null)
								{
									results.AddResult(property.Name, "A value is required for this field (" + Value.MappingParentTitleFull + "), not creating record.");
								}
							}
						}
						// Uniqueness is checked by calling TApp's public static Search through
						// reflection with one filter on this property and reading Count from its
						// result; any match blocks creation.
						if (property.HasCustomAttribute(typeof(UniqueValue)))
						{
							var newValue = property.GetValue(Value);
							if (newValue != null)
							{
								var query = new QueryModifier();
								query.AddColumnFilter(new ColumnFilter(property.Name, property.PropertyType.ToString(), newValue.ToString()));
								var method = typeof(TApp).GetMethod("Search", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
								var matches = method.Invoke(null, new object[] { query });
								if (matches != null)
								{
									int matchCount = matches.GetValue<int>("Count");
									if (matchCount > 0)
									{
										results.AddResult(property.Name, string.Format("{0}. A record already exists with {1}: {2}", Value.GetType().FullName, property.Name, newValue));
									}
								}
							}
						}
					}
					// Returns before any save, so failed validation writes nothing for this item
					// or its children.
					if (!results.WasSuccessful)
						return results;

                    // Update the item
                    var update = typeof(TApp).GetMethod("Update", BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy, null, new Type[] { typeof(T).BaseType }, null);
                    // The Update overload is chosen by the parameter type typeof(T).BaseType, so T
                    // must directly extend the entity type that TApp saves, and Value is passed as
                    // that type.
                    results += (ValidationResultCollection)update.Invoke(null, new object[] { Value });

					if (results.WasSuccessful)
					{
						// The mapping is keyed by Value's MappingParentID and class id, while the
						// external fields, note and status come from the incoming Item.
						results += UpdateMapping(Value.MappingParentID, Value.GetSystemClassId(), IntegrationCode, IntegrationEventID,
							Item.MappingLogNote, Item.MappingExternalKey, Item.MappingExternalValue, Item.MappingExternalTitle,
							Item.MappingExternalType, Item.MappingExternalTimestamp, Item.MappingExternalTimestampType, Item.MappingDisableSync,
							Item.MappingSyncStatus);
					}

					// Handle Children
					PropertyInfo pi = Item.GetType().GetProperty("Children", typeof(List<T>));
					// Children are processed even when this item's save failed; each child gets
					// ParentID2 as its ParentID and adds its results to this item's.
					if (pi != null)
					{
						var Children = (List<T>)pi.GetValue(Item, null);
						if (Children != null && Children.Count > 0)
						{
							foreach (var C in Children)
							{
								results += CreateNewItem<T, TApp>(C, IntegrationEventID, IntegrationCode, ParentID2, PrimaryKeyMemberName);
							}
						}
					}
				}

				return results;
			}

			/// <summary>
			/// Takes a list of incoming records: one IntegrationEvent is saved, then each item goes
			/// through CreateNewItem with no parent. This method opens no transaction of its own,
			/// and any failure rewrites the event's Status and StatusLog afterwards.
			/// </summary>
			public static ValidationResultCollection CreateFromApi<T, TApp>(List<T> NewItems, string IntegrationCode, string EventNote,
				string OccurredVia, string OccurredViaNamespace, string OccurredViaVersion, string IPAddress, string PrimaryKeyMemberName) where T : class, IApiResultBase, IGalsanexPlatformObject, new()
			{
				ValidationResultCollection results = ValidationResultCollection.Success;

				IntegrationEvent item = IntegrationEvent.App.New();
                item.OccurredAt = DateTime.UtcNow;
				item.Action = "JalmeVo Record Changed";
				item.Status = results.WasSuccessful ? "Event Succeeded" : "Event Failed";
				item.StatusLog = results.WasSuccessful ? "" : results.MakeNiceException().Message;
				item.Notes = EventNote;
				User u = User.App.GetLoggedIn();
				// Username falls back to "Unknown" when no user is logged in.
				item.Username = string.Format("{0} (JalmeVo)", u != null ? u.UserName : "Unknown");
				item.OccurredVia = String.IsNullOrEmpty(OccurredVia) ? "Unknown" : OccurredVia;
				item.OccurredViaNamespace = String.IsNullOrEmpty(OccurredViaNamespace) ? "Unknown" : OccurredViaNamespace;
				item.OccurredViaVersion = String.IsNullOrEmpty(OccurredViaVersion) ? "Unkown" : OccurredViaVersion;
                item.IPAddress = IPAddress;
                item.IsRollback = false; // Never start with a rollback ...

                // A null list adds a failure keyed "T" and skips the first save of the event, so
                // the event is first written by the failure branch below.
                if (NewItems == null)
				{
					results.AddResult("T", "Provide some records to add");
				}
				else
				{
					results += IntegrationEvent.App.Update(item);

					foreach (T i in NewItems)
					{
						results += CreateNewItem<T, TApp>(i, item.IntegrationEventID, IntegrationCode, null, PrimaryKeyMemberName);
					}
				}

				// If anything failed, mark it down. 
				if (!results.WasSuccessful)
				{
					item.Status = "Event Failed";
					item.StatusLog = results.MakeNiceException().Message;
					IntegrationEvent.App.Update(item);
				}

				return results;
			}

			
			/// <summary>
			/// Records a batch of sync results under a single event and updates
			/// the mapping for each object and its children.
			/// </summary>
			public static ValidationResultCollection BulkSync(IEnumerable<IndicateSyncResultParameters> Objects,
				string Username, string OccurredVia, string OccurredViaNamespace, string OccurredViaVersion, string IPAddress, string Notes)
			{
				// The whole batch runs in one transaction; an item that fails validation still
				// goes through UpdateMapping, but the scope is then not completed.
				var results = ValidationResultCollection.Success;
                
				var user = User.App.GetLoggedIn();
				
				using (var trans = TransactionHelper.NewReadCommitted())
				{
					// Create an event
					IntegrationEvent eventObj = IntegrationEvent.App.New();
					eventObj.OccurredAt = DateTime.UtcNow;
					eventObj.Action = "Send Batch to Sync";
					eventObj.Status = results.WasSuccessful ? "Event Succeeded" : "Event Failed";
					eventObj.StatusLog = results.WasSuccessful ? "" : results.MakeNiceException().Message;
					eventObj.Notes = Notes;
					eventObj.Username = Username;
					eventObj.OccurredVia = string.IsNullOrEmpty(OccurredVia) ? "Unknown" : OccurredVia;
					eventObj.OccurredViaNamespace = string.IsNullOrEmpty(OccurredViaNamespace) ? "Unknown" : OccurredViaNamespace;
					eventObj.OccurredViaVersion = String.IsNullOrEmpty(OccurredViaVersion) ? "Unkown" : OccurredViaVersion;
					eventObj.IPAddress = IPAddress;
					eventObj.IsRollback = false;

					results += IntegrationEvent.App.Update(eventObj);
					
					if (results.WasSuccessful)
					{
						// Bulk Sync logic
						foreach (IndicateSyncResultParameters obj in Objects)
						{
							if (obj.Children != null)
							{
								// Children are synced first through a recursive call, which
								// creates its own event and nested transaction scope before the
								// parent item is handled.
								results += BulkSync(obj.Children.Cast<IndicateSyncResultParameters>().ToList(), Username,
									OccurredVia, OccurredViaNamespace, OccurredViaVersion, IPAddress, Notes);
							}
							
							// A ValidateMapping failure is added to the results but does not skip
							// UpdateMapping for the same item.
							results += ValidateMapping(obj);
							results += UpdateMapping(obj.MappingParentID, obj.MappingParentSystemClassID, obj.IntegrationCode, eventObj.IntegrationEventID,
								String.IsNullOrEmpty(obj.MappingLogNote) ? "Mapping Via Bulk Sync" : obj.MappingLogNote,
								obj.MappingExternalKey, obj.MappingExternalValue, obj.MappingExternalTitle, obj.MappingExternalType,
								obj.MappingExternalTimestamp, obj.MappingExternalTimestampType, obj.MappingDisableSync, obj.MappingSyncStatus);
						}
					}
					
					if (results.WasSuccessful)
					{
						trans.Complete();
					}
				}

				return results;
			}

			/// <summary>
			/// Fails when the parent record cannot be found, and picks the message by whether the
			/// class id itself is known; for example, a known class id with no row for the Guid
			/// gives the first message.
			/// </summary>
			public static ValidationResultCollection ValidateMapping(IApiResultBase ApiResult)
			{
				ValidationResultCollection result = ValidationResultCollection.Success;
				// Validation
				var parent = SystemClass.App.GetParent(ApiResult.MappingParentID, ApiResult.MappingParentSystemClassID);
				if (parent == null)
				{
					var systemClass = SystemClass.App.Get(ApiResult.MappingParentSystemClassID);
					if (systemClass != null)
					{
						result.AddResult("ParentSystemClassID",
							string.Format("No JalmeVo record exists for ParentID {0}, ParentSystemClassID {1} is not configured for Integration Mapping",
								ApiResult.MappingParentID, ApiResult.MappingParentSystemClassID));
					}
					else
					{
						result.AddResult("ParentSystemClassID",
							string.Format("{0} is an invalid System Class ID", ApiResult.MappingParentSystemClassID));
					}
				}
				return result;
			}
			/// <summary>
			/// Shared create-or-update step used by CreateNewItem and BulkSync. It finds the
			/// mapping by parent, class id and code, derives a status the same way CreateNewItem
			/// does, creates the record when it is missing, applies the external fields, saves and
			/// logs the action, all in one transaction that is completed only on success.
			/// </summary>
			public static ValidationResultCollection UpdateMapping(Guid PrimaryKeyID, int SystemClassID, string IntegrationCode, Guid IntegrationEventID, 
				string Note, string ExternalKey, string ExternalValue, string ExternalTitle, int? ExternalType, string ExternalTimestamp, int? ExternalTimestampType, 
				bool DisableSync, string IntegrationStatus)
			{
				using (var trans = TransactionHelper.NewReadCommitted())
				{
					ValidationResultCollection results = ValidationResultCollection.Success;

					// Update or create a mapping for the item
					var queryModifier = new QueryModifier();
					queryModifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", typeof(int).Name, SystemClassID.ToString()));
					queryModifier.AddColumnFilter(new ColumnFilter("IntegrationCode", typeof(string).Name, IntegrationCode));
					// FirstOrDefault takes just one match when several share the same parent,
					// class and code.
					IntegrationMapping existingItem = GetByParentID(PrimaryKeyID, queryModifier).FirstOrDefault();
					var eventCode = existingItem == null ? "Create Mapping" : "Update Mapping";


					//(1) The External key/value fields, (2) their timestamps and (3) the timestamp type will be empty and will simply be logged using the status log value of "SYNCHED" ("(Field name) is Unset")
					//			Whenever there is external system data, these fields should be updated during the next call from the external system using timestamp logic to prevent the overwriting of possibly newer values if there are late arrivals of outdated data
					//(4) The "Status-SYNCHD/SYNC_UNSET/ENABLED/DEACTIVATE/DISABLE_SYNC" is best used to record whether sync has begun or if it should be overitten by an external system logic
					string status = "";
					if (!String.IsNullOrEmpty(IntegrationStatus))
					{
						status = IntegrationStatus;
					}
					else
					{
						if (!String.IsNullOrEmpty(ExternalValue))
						{
							status = "SYNCHED";
						}
						else
						{
							// This failure does not stop the method: a new record is still built
							// and saved below, but the uncompleted scope keeps that save from
							// being committed.
							if (existingItem == null)
							{
								results.AddResult("", "Empty Mapping Value for a record that does not have a mapping record yet. " +
									"Do not create a mapping record.");
							}
							else
							{
								status = "SYNC_UNSET";
							}
						}
					}
					
					// Create item if doesn't exist
					if (existingItem == null)
					{
						// New records take the parent link, code and DisableSync flag from the
						// call.
						existingItem = IntegrationMapping.App.New();
						existingItem.IntegrationCode = IntegrationCode;
						existingItem.ParentID = PrimaryKeyID;
						existingItem.ParentSystemClassID = SystemClassID;
						existingItem.DisableSync = DisableSync;
						var systemClass = SystemClass.App.GetFull(SystemClassID);
						if (systemClass != null)
						{
							existingItem.Namespace = systemClass.FullyQualifiedTypeName;
						}
						else
						{
							existingItem.Namespace = "Unknown";
						}
					}

					// Do not allow changes if it is already disabled and this is an unsolicited message
					// When initially set to disabled, the update is allowed
					if (DisableSync)
					{
						// Example: a new mapping with DisableSync true is saved and logged as
						// "Disable Sync"; a second such call on the same mapping finds the flag
						// set and returns a failure without saving.
						if (!existingItem.DisableSync || eventCode == "Create Mapping")
						{
							existingItem.DisableSync = DisableSync;
							results += IntegrationMapping.App.Update(existingItem);

							if (results.WasSuccessful)
							{
								// Create audit log
								var log = IntegrationMappingLog.App.NewWithIntegrationMappingID(existingItem.IntegrationMappingID);
								log.IntegrationEventID = IntegrationEventID;
								log.Action = eventCode;
								log.Status = "Disable Sync";
								log.Note = Note;
								results += IntegrationMappingLog.App.Update(log);
							}
						}
						else
						{
							results.AddResult("Sync Disabled", string.Format("ParentID {0} has Syncing Disabled", PrimaryKeyID));
						}
					}
					else
					{
						// Any other status, such as one passed in IntegrationStatus, leaves the
						// external fields as they are but is still saved and logged.
						if (status == "SYNCHED")
						{
							existingItem.Key = ExternalKey;
							existingItem.Value = ExternalValue;
							existingItem.Type = ExternalType;
							existingItem.Title = ExternalTitle;
							existingItem.ExternalTimestamp = ExternalTimestamp;
							existingItem.ExternalTimestampType = ExternalTimestampType;
							existingItem.DisableSync = DisableSync;
						}
						else if (status == "SYNC_UNSET")
						{
							existingItem.Key = "";
							existingItem.Value = "";
							existingItem.Type = null;
							existingItem.Title = "";
							// On SYNC_UNSET the external data is cleared, but the timestamp pair
							// is still taken from the call.
							existingItem.ExternalTimestamp = ExternalTimestamp;
							existingItem.ExternalTimestampType = ExternalTimestampType;
							existingItem.DisableSync = DisableSync;
						}
						results += IntegrationMapping.App.Update(existingItem);

						if (results.WasSuccessful)
						{
							// Create audit log
							var log = IntegrationMappingLog.App.NewWithIntegrationMappingID(existingItem.IntegrationMappingID);
							log.IntegrationEventID = IntegrationEventID;
							log.Action = eventCode;
							log.Status = status;
							log.Note = Note;
							results += IntegrationMappingLog.App.Update(log);
						}
					}

					// Completion is skipped on any failure, including a failed log write after a
					// successful mapping save.
					if (results.WasSuccessful)
					{
						trans.Complete();
					}

					return results;
				}
			}
			
			public static ValidationResultCollection JalmeVoChange(Guid PrimaryKeyID, int SystemClassID, List<string> IntegrationCodes)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;

				return results;
			}
		}

		/// <summary>
		/// Adds the parent's display title, which the composite query fills; XmlType fixes the
		/// serialized type name and namespace.
		/// </summary>
		[XmlType("IntegrationMappingFull", Namespace = "https://www.studentsystem.example/schemas/IntegrationMappingFull")]
		public class Full : IntegrationMapping, IExtend<IntegrationMapping, Full>
		{
			public Full() { }
			public Full(object obj) { ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) { ApplicationCommon.Apply(this, args); }

			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }
		}

		/// <summary>
		/// A Full record together with the two IntegrationMapping halves it was built from;
		/// properties are applied from both objects, and Target and Join keep the halves
		/// themselves.
		/// </summary>
		[XmlType("IntegrationMappingComposite", Namespace = "https://www.studentsystem.example/schemas/IntegrationMappingComposite")]
		public class Composite : Full, IComposite<IntegrationMapping, IntegrationMapping>
		{
			public Composite() { }
			public Composite(tw_IntegrationMapping obj, tw_IntegrationMapping join)
			{
				ApplicationCommon.Apply(this, obj, join);
				Target = new IntegrationMapping(obj);
				Join = new IntegrationMapping(join);
			}
			public Composite(IntegrationMapping obj, IntegrationMapping join)
			{
				ApplicationCommon.Apply(this, obj, join);
				Target = obj;
				Join = join;
			}

			public IntegrationMapping Target { get; set; }
			public IntegrationMapping Join { get; set; }
		}

		public class SystemFilters
		{
			public SystemFilters() { }
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Runs before a mapping is deleted. When not confirmed, it counts the mapping's logs
			/// and returns a Confirm-level message; when confirmed, it deletes each log first and
			/// returns at the first failure, leaving the scope uncompleted.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection results = ValidationResultCollection.Success;

				IntegrationMapping obj = to_delete as IntegrationMapping;
                // Objects of any other type pass through with Success.
                if (obj == null) return results;

				
				using (var trans = TransactionHelper.NewReadCommitted())
				{
					var AssociatedRecordsText = "";

					// Logs
					// If you are going to delete, go ahead. 
					var associatedLogs = IntegrationMappingLog.App.GetByIntegrationMappingID(obj.IntegrationMappingID, null);
					if (associatedLogs != null && associatedLogs.TotalRecords > 0)
					{
						if (Confirmed)
						{    
							foreach (var al in associatedLogs)
							{
								results += IntegrationMappingLog.App.Delete(al.IntegrationMappingLogID, true);
								if (!results.WasSuccessful)
									return results;
							}
						}
						else
						{
							// TotalRecords is nullable, and a null count reads as 0 and adds no
							// text; three logs, for example, produce a line saying that 3 logs
							// will also be deleted.
							int records = associatedLogs.TotalRecords.GetValueOrDefault();
							if (records > 0)
								AssociatedRecordsText += string.Format("<b>{0}</b> Integration Mapping Logs will also be deleted.<br/>", records);
						}
					}

                    // Confirm
					if (!string.IsNullOrEmpty(AssociatedRecordsText) && results.WasSuccessful)
						results.AddResult(new ValidationResult() { ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + AssociatedRecordsText });

					if (results.WasSuccessful)
						trans.Complete();

					return results;
				}
			}
		}
	}
	#endregion
}
