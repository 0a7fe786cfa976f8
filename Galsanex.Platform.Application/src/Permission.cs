/*
 * Defines the Permission record stored in tw_Permission: a code and a friendly name attached to a
 * Permissionable, plus created and modified stamps. The nested App class adds queries on top of
 * the generic CRUD logic, and its Update clears the membership provider caches when it succeeds.
 * CascadingDelete deletes dependent PermissionJoin rows once deletion is confirmed; before that it
 * only counts them and asks the user to confirm. Full adds the Permissionable title for listings,
 * and PermissionPickList fills pickers, using the not-in-parent query when a ParentID is given.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data.Linq;
using System.Transactions;
using System.Linq.Expressions;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
[GenerateOrder("PermissionID", "PermissionableID", "PermissionCode", "FriendlyName")]
[Permission.CascadingDelete]
public class Permission : GalsanexPlatformObject<Permission, tw_Permission>
{
	[PrimaryKey()]
	[NewValue(NewValue.SpecialValue.NewGuid)]
	[IsRequired()]
	[NiceName("Permission")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Hidden(), Disabled()]
	public Guid PermissionID { get; set; }
	
	[ForeignKey(typeof(Permissionable), "Title", "PermissionableTitle", "Permissionable")]
	[PicklistField(PicklistName = typeof(Permissionable.PermissionablePickList), Mode = PicklistMode.Single)]
	[IsRequired()]
	[NiceName("Permissionable")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	public Guid PermissionableID { get; set; }
	
	[IsRequired()]
	[NiceName("Permission Code")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[StringLength(50)]
	[Searchable()]
	[NewValue("")]
	public String PermissionCode { get; set; }

	[IsRequired()]
	[NiceName("Friendly Name")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[StringLength(100)]
	[Searchable()]
	[NewValue("")]
	public String FriendlyName { get; set; }

	[IsRequired()]
	[NiceName("Created")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Disabled()]
	[NewValue(NewValue.SpecialValue.Now)]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.TextBoxDateTime)]
	public DateTime Created { get; set; }
	
	[NiceName("Created By")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Disabled()]
	public Guid? CreatedBy { get; set; }
	
	[IsRequired()]
	[NiceName("Modified")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Disabled()]
	[NewValue(NewValue.SpecialValue.Now)]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.TextBoxDateTime)]
	public DateTime Modified { get; set; }
	
	[NiceName("Modified By")]
	[Sortable()]
	[DataField()]
	[DoNotEncode()]
	[Disabled()]
	public Guid? ModifiedBy { get; set; }
	

	public Permission() { }
	public Permission( tw_Permission obj ) : base(obj) { }

	/// <summary>
	/// Each call builds a new PlatformDataContext from this object's connection string.
	/// CommandTimeout is in seconds, so 36000 allows a command to run for ten hours.
	/// </summary>
	public override System.Data.Linq.DataContext GetDataContext()
	{
		PlatformDataContext ctx = new PlatformDataContext(this.GetConnectionString());
		ctx.CommandTimeout = 36000;
		return ctx;
	}
			
	/// <summary>
	/// Creates a throwaway Permission only to reach GetDataContext. Each access returns a fresh
	/// context that the caller owns and must dispose, which is why every query below wraps it in a
	/// using block.
	/// </summary>
	protected static PlatformDataContext NewDataContext
	{ 
		get { return (new Permission().GetDataContext()) as PlatformDataContext; }
	}
	
	/// <summary>
	/// Any caller asking for a system class id gets this exception instead of a value.
	/// </summary>
	public override int GetSystemClassId()
	{
		throw new System.Exception("The type Permission does not have its SystemClassId set!");
	}
	
	public override string SecurableName
	{
		get { return "Permission"; }
	}
	
	
	
	public class App : GalsanexCrudApplicationLogic<Permission, tw_Permission, Permission.Full, Guid, App>
	{
		/// <summary>
		/// Drops every permission that already has a PermissionJoin row with this ParentID,
		/// compared as a string. The subquery is part of the same query, so the exclusion runs in
		/// the database before the modifier's filters and paging are applied.
		/// </summary>
		public static PagedResult<Permission.Full> GetNotInParent(string ParentID, QueryModifier modifier = null)
		{
			using(var ctx = Permission.NewDataContext)
			{
				Table<tw_PermissionJoin> table = PermissionJoin.App.table(ctx);
				var q = search_query(ctx, modifier);

				q = q.Where(a => !table.Where(b => b.ParentID == ParentID).Select(b => b.PermissionID).Contains(a.PermissionID));
				return WhereExtensions.Apply(q, ctx, modifier);
			}
		}
	
		public static PagedResult<Permission.Full> GetByPermissionableID(Guid PermissionableID, QueryModifier modifier = null)
		{
			// A null modifier is replaced with a new one. A modifier passed in by the caller is
			// changed in place, so if the caller reuses that object, the PermissionableID filter
			// stays on it.
			modifier = modifier ?? new QueryModifier();
			modifier.AddColumnFilter(new ColumnFilter("PermissionableID", "System.Guid", PermissionableID.ToString()));
			return Search(modifier);
		}
	
		public static Permission NewWithPermissionableID(Guid PermissionableID)
		{
			// Only PermissionableID is passed in; every other field is left to the base New.
			Permission record = New(new ParameterDictionary().AddTo("PermissionableID", PermissionableID));
			
			
			return record;
		}
		
		/// <summary>
		/// This hides the base Update, so the caches are cleared only when the update goes through
		/// App.Update. They are cleared only on success; an update that fails validation leaves
		/// them as they were.
		/// </summary>
		public new static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
		{
			ValidationResultCollection v = GalsanexCrudApplicationLogic<Permission, tw_Permission, Full, Guid, App>.Update(PrimaryKeyID, Changes);
			if(v.WasSuccessful)
			{
				PermissionSqlMembershipProvider.DumpCaches();
			}
			return v;
		}

		/// <summary>
		/// The inner join keeps only permissions whose PermissionableID matches a Permissionable
		/// row. The projection callback copies that row's Name into PermissionableTitle, so
		/// listings show the name rather than the Guid.
		/// </summary>
		public static PagedResult<Permission.Full> GetListFor(QueryModifier modifier, Guid PermissionableID)
		{
			using(var ctx = Permission.NewDataContext)
			{
				Table<tw_Permission> p = ctx.tw_Permissions;
				Table<tw_Permissionable> pm = ctx.tw_Permissionables;
				var q = from pr in p join pmd in pm on pr.PermissionableID equals pmd.PermissionableID select new {Permission = pr, Permissionable = pmd};
				q = q.Where(t => t.Permissionable.PermissionableID == PermissionableID);
				var c = q.Select(item => new {Permission = new Permission.Full(item.Permission), Permissionable = new Permissionable.Full(item.Permissionable) });
				return QueryModifier.Apply(ctx, c, modifier, (item) => { Permission.Full l = item.Permission; if(item.Permissionable != null) l.PermissionableTitle = item.Permissionable.Name; return l; });

			}
		}
		
		/// <summary>
		/// Returns each permission code once across all permissionables. For example, "Edit" used
		/// under two permissionables appears once in the list.
		/// </summary>
		public static List<String> GetUniquePermissionCodeList()
		{
			using(var ctx = Permission.NewDataContext)
			{
				var q = ctx.tw_Permissions.OrderBy(p => p.PermissionCode).Select(p => p.PermissionCode);
				return q.Distinct().ToList();
			}
		}
		
		/// <summary>
		/// Returns null when nothing matches. If several rows share both the permissionable and the
		/// code, only the first one the database returns is used.
		/// </summary>
		public static Permission Get(Guid PermissionableID, string PermissionCode)
		{
			using(var ctx = Permission.NewDataContext)
			{
				var q = ctx.tw_Permissions.Where(p => p.PermissionableID == PermissionableID && p.PermissionCode == PermissionCode).Select(p => new Permission(p));
				return q.FirstOrDefault();
			}
		}
	
	
   }
	
	
	public class SystemFilters
	{

	}
	
	public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
	{
		/// <summary>
		/// Input that is not a Permission returns success and does nothing. When Confirmed is true,
		/// each join is deleted and its result is added to ret. When it is false, the joins are
		/// only counted. The transaction is completed only if ret is still successful; otherwise
		/// disposing it rolls back any join deletions.
		/// </summary>
		public override ValidationResultCollection OnBeforeDelete(Object to_delete, bool Confirmed, DataContext ctx)
		{
			ValidationResultCollection ret = ValidationResultCollection.Success;

			Permission item = to_delete as Permission;
			if( item == null ) return ret;

			using(var trans = TransactionHelper.NewReadCommitted())
			{
				string message = "";
				
				int count = 0;
    
  
				PagedResult<PermissionJoin.Full> conflict0 = PermissionJoin.App.GetByPermissionID(item.PermissionID, null);
				if( conflict0 != null && conflict0.TotalRecords > 0 )
				{
					if( Confirmed )
					{
						foreach(PermissionJoin.Full del in conflict0) ret += PermissionJoin.App.Delete(del.PermissionJoinID, true);
					}
					else
					{
						count = conflict0.TotalRecords.GetValueOrDefault();
						if(count > 0) message += String.Format("<b>{0}</b> Permission Joins will also be deleted.<br/>", count);
					}
				}
    

				// The message is built only on the unconfirmed path, so the Question result
				// appears only before confirmation. For example, with 3 joins the user sees "3
				// Permission Joins will also be deleted."
				if( !String.IsNullOrEmpty(message) && ret.WasSuccessful) ret.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Question, Message = "Are you sure you want to delete this record?<br/><br/>"+message });
				if( ret.WasSuccessful ) trans.Complete();
				return ret;
			}
		}
	}

	
	[System.Xml.Serialization.XmlTypeAttribute("PermissionFull", Namespace="https://schemas.example/schemas/PermissionFull")]
	public class Full : Permission, IExtend<Permission, Permission.Full>
	{
		public Full() { }
		/// <summary>
		/// Both constructors fill the fields through ApplicationCommon.Apply; GetListFor passes a
		/// tw_Permission row to the first one.
		/// </summary>
		public Full(object obj) { ApplicationCommon.Apply(this, obj); }
		public Full(object[] args) { ApplicationCommon.Apply(this, args); }

		/// <summary>
		/// GetListFor sets this from Permissionable.Name.
		/// </summary>
		[DataField()]
		[NiceName("Permissionable")]
		public string PermissionableTitle { get; set; }
	}
	#region PermissionPickList

	public class PermissionPickList : PickList
	{
		/// <summary>
		/// Sorting defaults to PermissionCode. A key that is not a ParameterDictionary becomes an
		/// empty one, which leads to the generic search. A ParentID in the key switches to
		/// GetNotInParent. Each item shows PermissionCode and carries PermissionID as its value.
		/// </summary>
		public override List<PickListItem> GetItems(object key)
		{
			List<PickListItem> items = new List<PickListItem>();
			PagedResult<Permission.Full> results = null;
			QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "PermissionCode");
			
			bool do_generic_search = true;
			ParameterDictionary parameters = key as ParameterDictionary ?? new ParameterDictionary();
			if( parameters != null )
			{
				if( do_generic_search ){
					string ParentID = parameters.GetValueOr<string>("ParentID", null);
					if( null != ParentID )
					{
						results = App.GetNotInParent(ParentID, modifier);
						do_generic_search = false;
					}
				}
			}
	
			if( do_generic_search ) results = App.Search(modifier);
			
			if( null == results || 0 == results.TotalRecords )
			{
				// When there are no results, a single placeholder item with a null value is
				// returned instead of an empty list.
				return new List<PickListItem>() { new PickListItem("None to display", null) }; 
			}
			else
			{
				foreach (var l in results ) items.Add(new PickListItem( l.PermissionCode.ToString(), l.PermissionID.ToString() )); 
				return items;
			}
		}
		
		/// <summary>
		/// The setter ignores any value assigned to it.
		/// </summary>
		public override Type OperatingOnType { get { return typeof(Permission); } set{} }
		public override Type FinderType { get { return typeof(PermissionView); } }
	}
	#endregion
	
}
}
