/*
 * ApplicationRolePermission ties a parent record, identified by ParentID together with
 * ParentSystemClassID, to a permission code string, and is built on the
 * tw_ApplicationRolePermission data row. The nested App class wraps the inherited Search, New,
 * Update and Delete in parent-scoped lookups, an add-if-missing helper, a bulk delete by parent
 * and composite operations. Composite pairs a Target and a Join instance of the same type; Full
 * adds two title strings that come back from searches; and the pick list turns search results into
 * items. Every multi-step write adds results into a ValidationResultCollection and calls
 * tx.Complete only while that collection is successful, so a failing step leaves the whole
 * transaction scope uncommitted.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.Linq;
using Galsanex.Common;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using System.Linq.Dynamic;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;
using System.Web.Script.Serialization;
using Galsanex.Platform.Application.Views;
using System.Transactions;
using System.Data.SqlClient;
using System.Data.Odbc;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// The nested CascadingDelete class below is attached to this type as an attribute, and its
	/// OnBeforeDelete receives the record being deleted.
	/// </summary>
	[ApplicationRolePermission.CascadingDelete]
	public class ApplicationRolePermission : GalsanexPlatformObject<ApplicationRolePermission, Galsanex.Platform.Application.Data.tw_ApplicationRolePermission>
	{
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Application Role Permission")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid ApplicationRolePermissionID { get; set; }
		
		[IsRequired]
		[NiceName("Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid ParentID { get; set; }
		
		[PicklistField(PicklistName = typeof(Galsanex.Platform.Application.SystemClass.SystemClassPickList), Mode = PicklistMode.Lookup)]
		[ForeignKey(typeof(Galsanex.Platform.Application.SystemClass), "Title", "ParentSystemClassTitle", "Type of Parent")]
		[IsRequired]
		[NiceName("Type of Parent")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public Int32 ParentSystemClassID { get; set; }
		
		[IsRequired]
		[NiceName("Application Permission Code")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(50)]
		[NewValue("")]
		public String ApplicationPermissionCode { get; set; }
		
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.GalsanexClientDate)]
		[NewValue(NewValue.SpecialValue.CurrentLocalDateTime)]
		public System.DateTime Created { get; set; }
		
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? CreatedBy { get; set; }
		
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display=DatetimeDisplayEnum.GalsanexClientDate)]
		[NewValue(NewValue.SpecialValue.CurrentLocalDateTime)]
		public System.DateTime Modified { get; set; }
		
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? ModifiedBy { get; set; }
		
		/// <summary>
		/// Used with the default constructor to create a new record from scratch
		/// </summary>
		public ApplicationRolePermission() : base() {}
		
		/// <summary>
		/// Used internally to creat an instance based on a db-created record
		/// </summary>
		public ApplicationRolePermission(Galsanex.Platform.Application.Data.tw_ApplicationRolePermission obj) : base(obj) {}
		
		/// <summary>
		/// Returns a new PlatformDataContext to use when talking to the database
		/// </summary>
		public override DataContext GetDataContext()
		{
			// LINQ to SQL measures CommandTimeout in seconds, so 36000 lets a single command run
			// for up to ten hours. Each call returns a new context, and the caller must dispose
			// it.
			return new Galsanex.Platform.Application.Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		}
		
		/// <summary>
		/// Returns a new PlatformDataContext to use internally to query the databases
		/// </summary>
		protected static PlatformDataContext NewDataContext 
		{
			get
			{
				// A throwaway instance is created only to reach the instance method GetDataContext
				// and its connection string. The returned context is owned by the caller, which is
				// why SearchComposites and Get wrap it in using.
				ApplicationRolePermission o = new ApplicationRolePermission();
				// The as cast yields null if an override of GetDataContext returns a context of
				// some other type.
				var ctx = o.GetDataContext() as PlatformDataContext;
				return ctx;
			}
		}
		
		public override int GetSystemClassId()
		{
			// Every call throws, so any path that needs a system class id for this type fails with
			// this message.
			throw new Exception("The type ApplicationRolePermission does not have its SystemClassId set!");
		}
		

        public override string SecurableName 
        {
            get
            {
                return "ApplicationRolePermission";
            }
        }
		
		/// <summary>
		/// The ApplicationLogic type used for all the static methods on the main type
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<ApplicationRolePermission, Galsanex.Platform.Application.Data.tw_ApplicationRolePermission, Galsanex.Platform.Application.ApplicationRolePermission.Full, System.Guid, App>
		{
			/// <summary>
			/// The filter is added to the caller's modifier object itself, so a modifier reused for
			/// a later call still carries this ParentSystemClassID filter. The integer travels as a
			/// string, and the "System.Int32" tag gives its type.
			/// </summary>
			public static PagedResult<Galsanex.Platform.Application.ApplicationRolePermission.Full> GetByParentSystemClassID(int ParentSystemClassID, QueryModifier modifier = null)
			{
				// Added because we want to return _all_ results unless otherwise set to some other value
				if (modifier == null) modifier = new QueryModifier();
				
				modifier.AddColumnFilter(new ColumnFilter("ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString()));
				return ApplicationRolePermission.App.Search(modifier);
			}
			
			public static ApplicationRolePermission NewWithParentSystemClassID(int ParentSystemClassID)
			{
				ApplicationRolePermission i = ApplicationRolePermission.App.New(new ParameterDictionary().AddTo("ParentSystemClassID", ParentSystemClassID));
				return i;
			}
			
			/// <summary>
			/// ParentID and ParentSystemClassID are set after the default New, so any other
			/// defaults that New fills in are kept.
			/// </summary>
			public static ApplicationRolePermission New(System.Guid ParentID, int ParentSystemClassID)
			{
				ApplicationRolePermission r = ApplicationRolePermission.App.New();
				r.ParentID = ParentID;
				r.ParentSystemClassID = ParentSystemClassID;
				return r;
			}
			
			public static PagedResult<Galsanex.Platform.Application.ApplicationRolePermission.Full> GetByParentID(System.Guid ParentID, QueryModifier modifier = null)
			{
				// Added because we want to return _all_ results unless otherwise set to some other value
				if (modifier == null) modifier = new QueryModifier();
				
				// The same in-place change to the caller's modifier applies here as in
				// GetByParentSystemClassID.
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				return ApplicationRolePermission.App.Search(modifier);
			}
			
			/// <summary>
			/// Before saving, the existing records under ParentID are searched for the given
			/// ApplicationRolePermissionID, comparing IDs and not permission codes. For example, if
			/// parent P already holds records A and B, AddTo(A, P, n) returns Success without
			/// writing, while AddTo(C, P, n) creates and saves C.
			/// </summary>
			public static ValidationResultCollection AddTo(System.Guid ApplicationRolePermissionID, System.Guid ParentID, Int32 ParentSystemClassID)
			{
				// Check to see if the item already has this
				bool does = false;
				var perms = ApplicationRolePermission.App.GetByParentID(ParentID, null);
				if (perms != null && perms.TotalRecords > 0)
				{
					foreach (var perm in perms)
					{
						if (perm.ApplicationRolePermissionID == ApplicationRolePermissionID)
						{
							does = true;
							break;
						}
					}
				}
				if (!does)
				{
					ApplicationRolePermission arp = ApplicationRolePermission.App.New(ParentID, ParentSystemClassID);
					// The generated key is replaced by the caller's ID, which is what makes the
					// duplicate check above meaningful.
					arp.ApplicationRolePermissionID = ApplicationRolePermissionID;
					return ApplicationRolePermission.App.Update(arp);
				}
				else
				{
					return ValidationResultCollection.Success;
				}
			}

			// THIS FUNCTION IS USED TO REMOVE A ROLE FROM A USER. YOU SHOULD MAKE SURE THAT EVERY CALLER KNOWS THAT WHEN THEY DELETE BY PARENT ID? THEY MEAN IT!
			public static ValidationResultCollection DeleteByParentID(System.Guid ParentID)
			{
				// All records under ParentID are deleted inside one read-committed scope, and each
				// Delete is passed true as its confirmation flag. The loop stops at the first
				// failed delete, and the scope is then not completed. For example, with three
				// records where the second delete fails, the first deletion rolls back and the
				// third is never attempted.
				using (TransactionScope tx = TransactionHelper.NewReadCommitted())
				{
					var retVal = ValidationResultCollection.Success;
					var perms = ApplicationRolePermission.App.GetByParentID(ParentID, null);
					if (perms != null)
					{
						foreach (var perm in perms)
						{
							var deleteReport = ApplicationRolePermission.App.Delete(perm, true /* because you should know what you are doing before you call this! */);
							retVal = retVal + deleteReport;
							if (!deleteReport.WasSuccessful)
							{
								break;
							}
						}
					}
					if (retVal.WasSuccessful) tx.Complete();
					return retVal;
				}
			}
			
			public static ValidationResultCollection Update(Composite comp)
			{
				ValidationResultCollection retVal = ValidationResultCollection.Success;
				using (TransactionScope tx = TransactionHelper.NewReadCommitted())
				{
					// Target is saved first, and Join is saved only if Target succeeded, both in
					// the same scope, so a failed Join save also leaves the Target save
					// uncommitted.
					retVal = retVal + ApplicationRolePermission.App.Update(comp.Target);
					if (retVal.WasSuccessful)
					{
						retVal = retVal + ApplicationRolePermission.App.Update(comp.Join);
					}
					if (retVal.WasSuccessful) tx.Complete();
				}
				
				return retVal;
			}
			#region Composite Search Methods
			
			/// <summary>
			/// This is used to support composite searching and querying
			/// </summary>
			public static PagedResult<ApplicationRolePermission.Composite> SearchComposites(System.Guid ParentID, QueryModifier modifier = null)
			{
				// The context is disposed when the using block ends. The ParentID condition is
				// added to the query before the modifier's own querying is applied.
				using (var ctx = ApplicationRolePermission.NewDataContext)
				{
					// First, we generate the search query from the context
					var query = App.search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);
					
					// Finally, we apply any querying we were given
					return query.Apply(ctx, modifier);
				}
			}
			/// <summary>
			/// This is used to support composite searching and querying
			/// </summary>
			public static IQueryable<ApplicationRolePermission.Composite> search_query_composite(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
			{
				// Both sides come from the same search query with the same modifier, so the join
				// pairs each row with its own copy on ApplicationRolePermissionID. Every composite
				// field is copied from the left-hand row, and Target and Join are not set by this
				// projection.
				var raw_app = ApplicationRolePermission.App.search_query(ctx, modifier);
				var raw = ApplicationRolePermission.App.search_query(ctx, modifier);
				
				var composite = raw_app.Join
					(
						raw,
						obj => obj.ApplicationRolePermissionID,
						t => t.ApplicationRolePermissionID,
						(obj, t) => new ApplicationRolePermission.Composite()
						{
							ApplicationRolePermissionID = obj.ApplicationRolePermissionID,
							ParentID = obj.ParentID,
							ParentSystemClassID = obj.ParentSystemClassID,
							ApplicationPermissionCode = obj.ApplicationPermissionCode,
							Created = obj.Created,
							CreatedBy = obj.CreatedBy,
							Modified = obj.Modified,
							ModifiedBy = obj.ModifiedBy,
							ParentSystemClassTitle = obj.ParentSystemClassTitle,
							ParentTitle = obj.ParentTitle
						}
					);
				
				return composite;
			}

			/// <summary>
			/// This is used to support grabbing a composite object by its id
			/// </summary>
			public static ApplicationRolePermission.Composite Get(System.Guid ApplicationRolePermissionID, System.Guid ParentID)
			{
				// Both the parent and the record ID go in as column filters, so a record under a
				// different parent is not found. FirstOrDefault returns null when nothing matches.
				var modifier = new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ParentID", "System.Guid", ParentID.ToString()));
				modifier.AddColumnFilter(new ColumnFilter("ApplicationRolePermissionID", "System.Guid", ApplicationRolePermissionID.ToString()));
				using (var ctx = ApplicationRolePermission.NewDataContext)
				{
					// First, we generate the search query from the context
					var query = App.search_query_composite(ctx, modifier).Select(s => s);
					
					// Finally, we apply any querying we were given
					return query.Apply(ctx, modifier).FirstOrDefault();
				}
			}
			public static ApplicationRolePermission.Composite NewComposite(System.Guid ParentID, int ParentSystemClassID)
			{
				// main_object receives its key from New, and the join object then copies that key,
				// so Target and Join share one ApplicationRolePermissionID while only the join
				// object carries the parent fields.
				var main_object = ApplicationRolePermission.App.New();
				var join_object = ApplicationRolePermission.App.New(ParentID, ParentSystemClassID);
				join_object.ApplicationRolePermissionID = main_object.ApplicationRolePermissionID;
				
				var new_object = new ApplicationRolePermission.Composite(main_object, join_object);
				return new_object;
			}
			public static ApplicationRolePermission.Composite NewComposite(System.Guid ParentID, int ParentSystemClassID, string From)
			{
				var composite = NewComposite(ParentID, ParentSystemClassID);
				// The trait is null when the type has no ExpandsTrait. In that case From is
				// ignored and the plain composite is returned.
				var trait = TraitAttribute.CreateOn<ExpandsTrait, ApplicationRolePermission>(composite.Target);
				if (trait != null) composite.ApplyDictionary(trait.Expand(From));
				
				return composite;
			}
			/// <summary>
			/// The composite's properties are copied onto two fresh instances, and both saves run
			/// in one scope. If the first Update throws FoundSimilar, its result is not added, and
			/// to_save takes the similar record's ID. For example, when a similar record with ID S
			/// exists, the second Update writes to_save under S.
			/// </summary>
			public static ValidationResultCollection UpdateComposite(ApplicationRolePermission.Composite obj)
			{
				using (TransactionScope tx = TransactionHelper.NewReadCommitted())
				{
					ApplicationRolePermission tobj = new ApplicationRolePermission();
					tobj.CopyProperties(obj);
					ApplicationRolePermission to_save = new ApplicationRolePermission();
					to_save.CopyProperties(obj);
					ValidationResultCollection retVal = ValidationResultCollection.Success;
					try
					{
						retVal = retVal + ApplicationRolePermission.App.Update(tobj);
					}
					catch (FoundSimilar e)
					{
						to_save.ApplicationRolePermissionID = e.SimilarObject.GetValue<System.Guid>("ApplicationRolePermissionID");
					}
					if (retVal.WasSuccessful) retVal = retVal + ApplicationRolePermission.App.Update(to_save);
					if (retVal.WasSuccessful) tx.Complete();
					return retVal;
				}
			}
			#endregion
		}
		public class SystemFilters
		{
		}
		
		/// <summary>
		/// Composite extends Full, so it also inherits Full's title properties, including the
		/// ParentSystemClassTitle that this class declares again below.
		/// </summary>
		[XmlType("ApplicationRolePermissionComposite", Namespace="https://www.vendor.example/schemas/ApplicationRolePermissionComposite")]
		public class Composite : ApplicationRolePermission.Full, IComposite<ApplicationRolePermission, ApplicationRolePermission>
		{
			public Composite() : base() {}
			
			public Composite(Galsanex.Platform.Application.Data.tw_ApplicationRolePermission obj, Galsanex.Platform.Application.Data.tw_ApplicationRolePermission join) : base ()
			{
				// ApplicationCommon.Apply fills this object from both rows, after which each row
				// is wrapped in a new ApplicationRolePermission for Target and Join.
				ApplicationCommon.Apply(this, obj, join);
				// We expect the caller to use the proper constructor so we do the work here
				Target = new ApplicationRolePermission(obj);
				Join = new ApplicationRolePermission(join);
			}
            
			public Composite(ApplicationRolePermission obj, ApplicationRolePermission join) : base ()
			{
				ApplicationCommon.Apply(this, obj, join);
				// We expect the caller to use the proper constructor so we do the work here
				Target = obj;
				Join = join;
			}
			
			public ApplicationRolePermission Target { get; set; }
			
			public ApplicationRolePermission Join { get; set; }

			/// <summary>
			/// This declaration hides Full.ParentSystemClassTitle, so code that holds the object as
			/// a Full reads a different property than code that holds it as a Composite.
			/// </summary>
			public string ParentSystemClassTitle { get; set; }
		}
		
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{		
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				// This is called by the DeleteReport so we know what we are doing by the time we get here!
				ValidationResultCollection retVal = ValidationResultCollection.Success;
				var arp = to_delete as ApplicationRolePermission;
				// Objects of any other type pass through unchanged with a successful result.
				if (arp == null) return retVal;
				
				using (TransactionScope tx = TransactionHelper.NewReadCommitted())
				{
					// message is never assigned after this line, so the condition below is false,
					// no confirmation message is added, and the method returns Success for every
					// ApplicationRolePermission.
					string message = "";
					
					if (!string.IsNullOrEmpty(message) && retVal.WasSuccessful) retVal.AddResult(new ValidationResult() {ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Message, Message = "Are you sure you want to delete this record?" + "<br/><br/>" + message});
					if (retVal.WasSuccessful) tx.Complete();
					return retVal;
				}
			}
		}

		[XmlType("ApplicationRolePermissionFull", Namespace="https://www.vendor.example/schemas/ApplicationRolePermissionFull")]
		public class Full : ApplicationRolePermission, IExtend<ApplicationRolePermission, Full>
		{
			public Full() : base() {}

			/// <summary>
			/// The given object's values are copied onto this instance by ApplicationCommon.Apply,
			/// which also fills the title properties below.
			/// </summary>
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, obj);
			}

			/// <summary>
			/// This does the same as the object constructor, but takes the values from an argument
			/// array.
			/// </summary>
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
			
			/// <summary>
			/// These two titles are not stored on the base type. They are filled from search
			/// results, and the composite search copies both across.
			/// </summary>
			[DataField]
			[NiceName("Parent System Class")]
			public String ParentSystemClassTitle { get; set; }
			[DataField]
			[NiceName("Parent")]
			public String ParentTitle { get; set; }
		}
		public class ApplicationRolePermissionPickList : PickList
		{
			public override Type OperatingOnType
			{
				get
				{
					return typeof(ApplicationRolePermission);
				}
				// Assigned values are discarded, so the getter always reports
				// ApplicationRolePermission.
				set
				{
					
				}
			}
			
			
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> retVal = new List<PickListItem>();
				// Results are sorted by ApplicationPermissionCode unless the modifier already sets
				// sorting.
				var modifier = QueryModifier.EnsureDefaultSorting(null, "ApplicationPermissionCode" /* add more columns here to enhance sorting if you want */);
				
				PagedResult<ApplicationRolePermission.Full> retrieve = null;
				bool continueLoad = true;
				// Only a ParameterDictionary key narrows the search. Any other key, including
				// null, falls back to an empty dictionary and lists every record.
				ParameterDictionary dict = key as ParameterDictionary ?? new ParameterDictionary();
				if (dict != null && dict.ContainsKey("ApplicationRolePermissionID"))
				{
					var ID = dict ["ApplicationRolePermissionID"];
					if (ID != null) modifier.AddSearch("ApplicationRolePermissionID", ID.ToString());
				}
				if (continueLoad) retrieve = ApplicationRolePermission.App.Search(modifier);
				
				// An empty result still yields one item, "None to display", whose value is null,
				// so callers never receive an empty list.
				if (retrieve == null || retrieve.TotalRecords == 0)
				{
					return new List<PickListItem>()
					{
						new PickListItem("None to display", null)
					};
				}
				else
				{
				
					foreach (var o in retrieve)
					{
						// Each item shows the permission code as its text and carries the record
						// ID as a string value.
						retVal.Add(new PickListItem(Convert.ToString(o.ApplicationPermissionCode), Convert.ToString(o.ApplicationRolePermissionID)));
					}
					return retVal;
				}
			}
			public override Type FinderType
			{
				get
				{
					return typeof(ApplicationRolePermissionView);
				}
			}
		}
	}
}
