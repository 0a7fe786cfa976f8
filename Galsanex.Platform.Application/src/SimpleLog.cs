/*
 * Stores log entries that are tied to any parent record through a ParentID plus a
 * ParentSystemClassID. The nested App class does all reading and writing through the shared
 * GalsanexCrudApplicationLogic generics, and every query it builds opens a PlatformDataContext of
 * its own. Composite pairs two SimpleLog copies, Target and Join, that come from joining the log
 * query with itself on SimpleLogID. QuickAdd is the short path for writing an entry: it records
 * who made the change and the current UTC time. SimpleLogPickList lists entries by their Message.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Serialization;

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

using Galsanex.Common.Lib.Linq;




using System.Transactions;
namespace Galsanex.Platform.Application
{
	[SimpleLog.CascadingDelete]
	public class SimpleLog : GalsanexPlatformObject<SimpleLog, tw_SimpleLog>
	{

		#region Properties 
		#region SimpleLogID [pk]

		/// <summary>
		/// A new Guid is assigned when the entry is created; the field is hidden and disabled, so
		/// users never edit it.
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		[NiceName("Simple Log")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid SimpleLogID
		{
			get;
			set;
		}

		#endregion

		#region ParentID

		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Guid ParentID
		{
			get;
			set;
		}

		#endregion

		#region ParentSystemClassID

		/// <summary>
		/// The value is picked from the SystemClass pick list, and the foreign key shows the
		/// matching SystemClass Title as ParentSystemClassTitle.
		/// </summary>
		[PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.OnlyValue)]
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public int ParentSystemClassID
		{
			get;
			set;
		}

		#endregion

		#region Message

		[IsRequired]
		[NiceName("Message")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue("")]
		public string Message
		{
			get;
			set;
		}

		#endregion

		#region LoggedOnDate

		/// <summary>
		/// The date is a string of at most 50 characters rather than a DateTime; QuickAdd fills it
		/// from DateTime.UtcNow.
		/// </summary>
		[IsRequired]
		[NiceName("Logged On Date")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[ManagedDateTime]
		public string LoggedOnDate
		{
			get;
			set;
		}

		#endregion

		#region ChangedByName

		[IsRequired]
		[NiceName("Changed By Name")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string ChangedByName
		{
			get;
			set;
		}

		#endregion

		#region AdditionalData

		[NiceName("Additional Data")]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		public string AdditionalData
		{
			get;
			set;
		}

		#endregion

		#region Created

		/// <summary>
		/// Created and Modified default to local time, while QuickAdd stores LoggedOnDate in UTC,
		/// so the two can differ by the server's offset.
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.LocalDateTimeNow)]
		public DateTime Created
		{
			get;
			set;
		}

		#endregion

		#region CreatedBy

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy
		{
			get;
			set;
		}

		#endregion

		#region Modified

		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.LocalDateTimeNow)]
		public DateTime Modified
		{
			get;
			set;
		}

		#endregion

		#region ModifiedBy

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy
		{
			get;
			set;
		}

		#endregion

		#endregion

		#region Constructors 

		public SimpleLog()
			: base()
		{ }
		public SimpleLog(tw_SimpleLog obj) : base(obj) { }


		#endregion

		#region Methods 
		/// <summary>
		/// Each call returns a new context that the caller must dispose; CommandTimeout is in
		/// seconds, so 36000 allows a command ten hours.
		/// </summary>
		public override DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// A throwaway SimpleLog is built only to reach the instance GetDataContext; callers in App
		/// wrap the result in using.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get { return new SimpleLog().GetDataContext() as PlatformDataContext; }
		}
		#endregion




		public override int GetSystemClassId()
		{
			// Always throws, so any code path that needs this type's system class id fails.
			throw new Exception("The type SimpleLog does not have its SystemClassId set!");
		}
		public override string SecurableName
		{
			get
			{
				return "SimpleLog";
			}
		}

		#region class App


		public class App : GalsanexCrudApplicationLogic<SimpleLog, tw_SimpleLog, Full, Guid, App>
		{
			#region Methods 

			/// <summary>
			/// The caller's modifier, or a new one when null, gets a ParentSystemClassID filter
			/// with the int passed as text, so a modifier passed in is changed for the caller too.
			/// </summary>
			public static PagedResult<Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();

				#region Check for user filters
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				#endregion

				return GalsanexCrudApplicationLogicBase<SimpleLog, tw_SimpleLog, Full, App>.Search(modifier);
			}

			public static Galsanex.Platform.Application.SimpleLog NewWithParentSystemClassID(int ParentSystemClassID)
			{
				// The parent class id goes to the base New as a named parameter instead of being
				// set afterwards.
				Galsanex.Platform.Application.SimpleLog _SimpleLog = GalsanexCrudApplicationLogicBase<SimpleLog, tw_SimpleLog, Full, App>.New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
				return _SimpleLog;
			}
			/// <summary>
			/// Creates an unsaved entry and sets both parent fields; nothing is written until
			/// Update is called.
			/// </summary>
			public static Galsanex.Platform.Application.SimpleLog New(Guid ParentID, int ParentSystemClassID)
			{
				Galsanex.Platform.Application.SimpleLog _SimpleLog = GalsanexCrudApplicationLogicBase<SimpleLog, tw_SimpleLog, Full, App>.New();
				_SimpleLog.ParentID = ParentID;
				_SimpleLog.ParentSystemClassID = ParentSystemClassID;
				return _SimpleLog;
			}

			public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();

				#region Check for user filters
				// Same pattern as GetByParentSystemClassID, filtering on the Guid's string form.
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				#endregion

				return GalsanexCrudApplicationLogicBase<SimpleLog, tw_SimpleLog, Full, App>.Search(modifier);
			}

			/// <summary>
			/// Makes the link idempotent: it searches the parent's entries, and only when none has
			/// this SimpleLogID does it create a new entry with that id and save it. For example,
			/// calling it twice with the same ids writes once and the second call returns Success.
			/// </summary>
			public static ValidationResultCollection AddTo(Guid SimpleLogID, Guid ParentID, int ParentSystemClassID)
			{
				bool Exists = false;

				PagedResult<Full> parent = GetByParentID(ParentID, null);

				if (parent != null && parent.TotalRecords > 0)
				{
					foreach (Full found in parent)
					{
						if (found.SimpleLogID == SimpleLogID)
						{
							Exists = true;
							break;
						}
					}
				}

				if (!Exists)
				{
					SimpleLog toAdd = New(ParentID, ParentSystemClassID);
					toAdd.SimpleLogID = SimpleLogID;

					return GalsanexCrudApplicationLogic<SimpleLog, tw_SimpleLog, Full, Guid, App>.Update(toAdd);
				}

				return ValidationResultCollection.Success;
			}

			public static ValidationResultCollection DeleteByParentID(Guid ParentID)
			{
				// All deletes share one read-committed scope, so they are committed together or
				// not at all.
				using (TransactionScope transactionScope = TransactionHelper.NewReadCommitted())
				{
					ValidationResultCollection vrc = ValidationResultCollection.Success;

					PagedResult<Full> parent = GetByParentID(ParentID, null);

					if (parent != null)
					{
						foreach (Full found in parent)
						{
							ValidationResultCollection newVRC = GalsanexCrudApplicationLogic<SimpleLog, tw_SimpleLog, Full, Guid, App>.Delete(found, true);

							vrc += newVRC;

							// The loop stops at the first failed delete, and the failure stays in
							// vrc.
							if (!newVRC.WasSuccessful)
							{
								break;
							}
						}
					}

					// Without Complete the scope is disposed uncommitted, so deletes already made
					// in it are not committed.
					if (vrc.WasSuccessful)
						transactionScope.Complete();

					return vrc;
				}
			}

			/// <summary>
			/// Saves Target first and saves Join only if that succeeded; both run inside one scope
			/// that completes only when both succeeded.
			/// </summary>
			public static ValidationResultCollection Update(Composite comp)
			{
				ValidationResultCollection vrc = ValidationResultCollection.Success;
				using (TransactionScope transactionScope = TransactionHelper.NewReadCommitted())
				{
					vrc += GalsanexCrudApplicationLogic<SimpleLog, tw_SimpleLog, Full, Guid, App>.Update(comp.Target);

					if (vrc.WasSuccessful)
					{
						vrc += GalsanexCrudApplicationLogic<SimpleLog, tw_SimpleLog, Full, Guid, App>.Update(comp.Join);
					}

					if (vrc.WasSuccessful)
						transactionScope.Complete();
				}
				return vrc;
			}

			/// <summary>
			/// Builds the composite query, narrows it to one parent, then lets Apply add the
			/// modifier's filters and paging while the context is still open.
			/// </summary>
			public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
			{
				using (PlatformDataContext ctx = NewDataContext)
				{
					var preQuery = search_query_composite(ctx, modifier);

					preQuery = from s in preQuery
							   where
								  s.ParentID == ParentID
							   select
							  s
							  ;
					return preQuery.Apply(ctx, modifier);
				}
			}

			/// <summary>
			/// Both sides of the join use the same modifier and are matched on SimpleLogID, so each
			/// row pairs with itself. Target and Join get the same field values, and the two titles
			/// come from the left side.
			/// </summary>
			public static IQueryable<Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
			{
				var full_query = search_query(ctx, modifier);
				var additional_query = search_query(ctx, modifier);

				var return_query = full_query.Join
				  (
				   additional_query,
				obj => obj.SimpleLogID,
				t => t.SimpleLogID,
				(obj, target) => new Composite
				{
					Target = new SimpleLog
					{
						SimpleLogID = obj.SimpleLogID,
						ParentID = obj.ParentID,
						ParentSystemClassID = obj.ParentSystemClassID,
						Message = obj.Message,
						LoggedOnDate = obj.LoggedOnDate,
						ChangedByName = obj.ChangedByName,
						AdditionalData = obj.AdditionalData,
						Created = obj.Created,
						CreatedBy = obj.CreatedBy,
						Modified = obj.Modified,
						ModifiedBy = obj.ModifiedBy
					},

					Join = new SimpleLog
					{
						SimpleLogID = target.SimpleLogID,
						ParentID = target.ParentID,
						ParentSystemClassID = target.ParentSystemClassID,
						Message = target.Message,
						LoggedOnDate = target.LoggedOnDate,
						ChangedByName = target.ChangedByName,
						AdditionalData = target.AdditionalData,
						Created = target.Created,
						CreatedBy = target.CreatedBy,
						Modified = target.Modified,
						ModifiedBy = target.ModifiedBy
					},

					ParentSystemClassTitle = obj.ParentSystemClassTitle,
					ParentTitle = obj.ParentTitle
				}
				);

				return return_query;
			}

			/// <summary>
			/// Filters on both ParentID and SimpleLogID and returns the first match, or null when
			/// there is none.
			/// </summary>
			public static Composite Get(Guid SimpleLogID, Guid ParentID)
			{
				QueryModifier modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));

				modifier.AddColumnFilter(new ColumnFilter("SimpleLogID", "System.Guid", SimpleLogID.ToString()));

				using (PlatformDataContext ctx = NewDataContext)
				{
					var preQuery = search_query_composite(ctx, modifier);

					preQuery = from s in preQuery
							   select
							  s
							  ;

					return preQuery.Apply(ctx, modifier).FirstOrDefault();
				}
			}
			/// <summary>
			/// The base object and the join both carry the same new SimpleLogID, so the two halves
			/// describe one entry; neither is saved.
			/// </summary>
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
			{
				var obj = GalsanexCrudApplicationLogicBase<SimpleLog, tw_SimpleLog, Full, App>.New();

				var join = New(ParentID, ParentSystemClassID);
				join.SimpleLogID = obj.SimpleLogID;

				var comp = new Composite(obj, join);

				return comp;
			}
			public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
			{
				var comp = NewComposite(ParentID, ParentSystemClassID);

				// When the target type carries an ExpandsTrait, the dictionary it returns for From
				// is applied onto the composite; otherwise the composite is returned as built.
				ExpandsTrait ext = TraitAttribute.CreateOn<ExpandsTrait, Galsanex.Platform.Application.SimpleLog>(comp.Target);
				if (ext != null)
					comp.ApplyDictionary(ext.Expand(From));

				return comp;
			}
			public static ValidationResultCollection UpdateComposite(Composite obj)
			{
				using (TransactionScope transactionScope = TransactionHelper.NewReadCommitted())
				{

					// Two fresh entries are filled from the composite's own properties, so changes
					// made to comp.Target or comp.Join themselves are not what gets saved.
					Galsanex.Platform.Application.SimpleLog target = new Galsanex.Platform.Application.SimpleLog();
					Galsanex.Platform.Application.SimpleLog join = new Galsanex.Platform.Application.SimpleLog();

					target.CopyProperties(obj);
					join.CopyProperties(obj);

					ValidationResultCollection vrc = ValidationResultCollection.Success;

					try
					{
						vrc += GalsanexCrudApplicationLogic<SimpleLog, tw_SimpleLog, Full, Guid, App>.Update(target);
					}
					catch (FoundSimilar fs)
					{ //This is okay.
						// When the save reports a similar existing record, the error is swallowed
						// and the join is pointed at that record's SimpleLogID instead.
						join.SimpleLogID = fs.SimilarObject.GetValue<Guid>("SimpleLogID");

					}

					// The join is saved only while vrc is still successful, and the scope
					// completes only if both saves succeeded.
					if (vrc.WasSuccessful)
						vrc += GalsanexCrudApplicationLogic<SimpleLog, tw_SimpleLog, Full, Guid, App>.Update(join);

					if (vrc.WasSuccessful)
						transactionScope.Complete();

					return vrc;
				}
			}

			/// <summary>
			/// Resolves a display name in order: the logged-in person's first and last names joined
			/// by a space, else the logged-in user's UserName, else the fixed "Unknown (not logged
			/// in)" text.
			/// </summary>
			public static ValidationResultCollection QuickAdd(Guid ParentID, int ParentSystemClassID, string Message)
			{
				string changedByName = "Unknown (not logged in)";

				//Are we logged in as a person?
				Person loggedOnPerson = Person.App.GetActualLoggedInPerson();

				if (loggedOnPerson != null)
				{
					changedByName = string.Format("{0} {1}", loggedOnPerson.Firstname, loggedOnPerson.Lastname);
				}
				else if(PermissionHelper.ActualCurrentUserID != null)
				{
					//Are we logged in as a user?
					User loggedOnUser = User.App.Get(PermissionHelper.ActualCurrentUserID.Value);

					if(loggedOnUser != null)
					{
						changedByName = loggedOnUser.UserName;
					}
				}


				Galsanex.Platform.Application.SimpleLog newItem = GalsanexCrudApplicationLogicBase<SimpleLog, tw_SimpleLog, Full, App>.New();

				newItem.ParentID = ParentID;
				newItem.ParentSystemClassID = ParentSystemClassID;
				newItem.Message = Message;
				// The time is stored as a formatted UTC string, unlike Created, which defaults to
				// local time.
				newItem.LoggedOnDate = DateTime.UtcNow.ToProperStringFull();
				newItem.ChangedByName = changedByName;

				// Saving goes through the same Update used elsewhere, so its validation results
				// are returned unchanged.
				return GalsanexCrudApplicationLogic<SimpleLog, tw_SimpleLog, Full, Guid, App>.Update(newItem);
			}
			#endregion
		}
		#endregion

		#region class SystemFilters


		public class SystemFilters
		{
			#region Constructors 
			public SystemFilters()
			{ }
			#endregion
		}
		#endregion

		#region class Composite


		/// <summary>
		/// Extends Full, so a composite also carries every SimpleLog and Full field that
		/// ApplicationCommon.Apply copies in, alongside the Target and Join halves.
		/// </summary>
		[XmlType("SimpleLogComposite", Namespace = "https://www.schoolsoftware.example/schemas/SimpleLogComposite")]
		public class Composite : Full, IComposite<SimpleLog, SimpleLog>
		{
			#region Constructors 

			public Composite()
				: base()
			{ }
			/// <summary>
			/// The constructor first fills this object's own fields from both records, then wraps
			/// each record in a SimpleLog.
			/// </summary>
			public Composite(tw_SimpleLog obj, tw_SimpleLog join)
			{
				ApplicationCommon.Apply(this, obj, join);
				Target = new SimpleLog(obj);
				Join = new SimpleLog(join);
			}
			public Composite(SimpleLog obj, SimpleLog join)
			{
				ApplicationCommon.Apply(this, obj, join);
				Target = obj;
				Join = join;
			}

			#endregion

			public SimpleLog Target { get; set; }
			public SimpleLog Join { get; set; }

			/// <summary>
			/// This declaration hides Full's property of the same name, so code that sets it
			/// through a Composite reference, as search_query_composite does, writes to this one.
			/// </summary>
			public string ParentSystemClassTitle { get; set; }
		}
		#endregion
		#region class CascadingDelete


		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			/// <summary>
			/// Returns success at once for anything that is not a SimpleLog.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection vrc = ValidationResultCollection.Success;

				SimpleLog objToDelete = to_delete as SimpleLog;

				if (objToDelete == null)
					return vrc;

				using (TransactionScope transactionScope = TransactionHelper.NewReadCommitted())
				{
					string toConfirm = "";

					// A Confirm-level warning, which asks the user before deleting, is added only
					// when toConfirm holds text.
					if (!string.IsNullOrEmpty(toConfirm) && vrc.WasSuccessful)
						vrc.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + toConfirm });

					if (vrc.WasSuccessful)
						transactionScope.Complete();

					return vrc;
				}
			}
		}
		#endregion



		#region class Full


		/// <summary>
		/// Adds the display titles that the search query fills in for the parent and its system
		/// class.
		/// </summary>
		[XmlType("SimpleLogFull", Namespace = "https://www.schoolsoftware.example/schemas/SimpleLogFull")]
		public class Full : SimpleLog, IExtend<SimpleLog, Full>
		{
			#region Constructors 

			public Full()
				: base()
			{ }

			/// <summary>
			/// Both constructors hand their argument to ApplicationCommon.Apply, which fills this
			/// object's fields from it.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			[DataField]
			[NiceName("Parent System Class")]
			public string ParentSystemClassTitle
			{
				get;
				set;
			}

			[DataField]
			[NiceName("Parent")]
			public string ParentTitle
			{
				get;
				set;
			}
			#endregion
		}
		#endregion
		#region class SimpleLogPickList


		public class SimpleLogPickList : PickList
		{
			#region Methods 

			/// <summary>
			/// Sorts by Message and, when the key holds a SimpleLogID, adds a search on it. An
			/// empty result gives one "None to display" item with a null value; otherwise each
			/// entry becomes one item showing Message with SimpleLogID as its value.
			/// </summary>
			public override List<PickListItem> GetItems(Object key)
			{
				List<PickListItem> pickListItems = new List<PickListItem>();

				QueryModifier queryModifier = QueryModifier.EnsureDefaultSorting(null, "Message");

				PagedResult<Full> objs = null;

				bool shouldSearch = true;

				// A key that is not a ParameterDictionary becomes an empty one, so nothing narrows
				// the search.
				ParameterDictionary parameters = key as ParameterDictionary ?? new ParameterDictionary();

				if (parameters != null)
				{

				}

				if (parameters != null && parameters.ContainsKey("SimpleLogID"))
				{
					object value = parameters["SimpleLogID"];
					if (value != null)
						queryModifier.AddSearch("SimpleLogID", value.ToString());

				}

				if (shouldSearch)
					objs = GalsanexCrudApplicationLogicBase<SimpleLog, tw_SimpleLog, Full, App>.Search(queryModifier);

				if (objs == null || objs.TotalRecords == 0)
				{
					return new List<PickListItem>(){
					  new PickListItem("None to display",null)
					};
				}
				foreach (Full found in objs)
						// Gets all records from List view and populates a pick list item where Key is the Guid from the database that will pass along with the form 
						// on save and Value is what to show on screen.
					pickListItems.Add(new PickListItem(Convert.ToString(found.Message), Convert.ToString(found.SimpleLogID)));

				return pickListItems;
			}

			#endregion

			#region Properties 
			public override Type OperatingOnType
			{
				get
				{
					return typeof(SimpleLog);
				}
				// The setter ignores any value, so the operating type stays SimpleLog.
				set { ; }
			}
			public override Type FinderType
			{
				get { return typeof(Views.SimpleLogView); }
			}
			#endregion
		}
		#endregion
	}
}
