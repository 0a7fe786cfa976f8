/*
 * Defines the persisted record for a named, securable item that permissions hang off, along with
 * its data access, business logic, delete handling and pick list. The attributes on each property
 * mark it as a data field and set its display name, sorting, search, length and default value. The
 * nested App class builds on the generic CRUD logic, and after each successful write it clears the
 * caches of PermissionSqlMembershipProvider. CascadingDelete runs before a delete: it either warns
 * how many child Permission rows would go with the record or, once confirmed, force-deletes them.
 * Full is the extended form that searches return, and PermissionablePickList lists records by
 * Title.
 */
namespace Galsanex.Platform.Application
{
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Transactions;

using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;

/// <summary>
/// Lists eight of the data fields by name; the audit fields Created, CreatedBy, Modified and
/// ModifiedBy are not among them.
/// </summary>
[GenerateOrder("PermissionableID"
,"Title"
,"Name"
,"Category"
,"Type"
,"Description"
,"ObjectID"
,"SubSystemID"
)]
[Permissionable.CascadingDelete]
public class Permissionable : GalsanexPlatformObject<Permissionable, tw_Permissionable>{
	/// <summary>
	/// Key column, given a fresh Guid on new records, and shown neither as visible nor as editable.
	/// </summary>
	[PrimaryKey]
	[NewValue(NewValue.SpecialValue.NewGuid)]
	[IsRequired]
	[NiceName("Permissionable")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[Hidden]
	[Disabled]
	public System.Guid PermissionableID { get; set; }


	[IsRequired]
	[NiceName("Title")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[StringLength(100)]
	[Searchable]
	[NewValue("")]
	public System.String Title { get; set; }


	[IsRequired]
	[NiceName("Name")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[StringLength(100)]
	[Searchable]
	[NewValue("")]
	public System.String Name { get; set; }


	/// <summary>
	/// Unlike Title and Name, Category is neither required nor length-limited.
	/// </summary>
	[NiceName("Category")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[Searchable]
	public System.String Category { get; set; }


	/// <summary>
	/// Limited to 50 characters; CreateWithPermissions sets it to "Table" on the records it
	/// creates.
	/// </summary>
	[IsRequired]
	[NiceName("Type")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[StringLength(50)]
	[Searchable]
	[NewValue("")]
	public System.String Type { get; set; }


	[NiceName("Description")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[Searchable]
	[IsTextArea]
	public System.String Description { get; set; }


	[NiceName("Object")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	public System.Guid? ObjectID { get; set; }


	/// <summary>
	/// Created and Modified both default to the current time on new records and are disabled for
	/// editing.
	/// </summary>
	[IsRequired]
	[NiceName("Created")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[Disabled]
	[NewValue(NewValue.SpecialValue.Now)]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithTime)]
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
	[NewValue(NewValue.SpecialValue.Now)]
	[DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithTime)]
	public System.DateTime Modified { get; set; }


	[NiceName("Modified By")]
	[Sortable]
	[DataField]
	[DoNotEncode]
	[Disabled]
	public System.Guid? ModifiedBy { get; set; }



	public Permissionable()
	{
	}

	public Permissionable(tw_Permissionable obj) : base(obj)
	{
	}

	/// <summary>
	/// Builds a new context on every call; CommandTimeout is in seconds, so 36000 allows a command
	/// up to ten hours.
	/// </summary>
	public override System.Data.Linq.DataContext GetDataContext()
	{
		return new PlatformDataContext(GetConnectionString()) {CommandTimeout = 36000};
	}

	/// <summary>
	/// Makes a throwaway instance only to reach the instance method, and hands each caller a new
	/// context to manage.
	/// </summary>
	protected static PlatformDataContext NewDataContext
	{
		get
		{
			return new Permissionable().GetDataContext() as PlatformDataContext;
		}
	}

	/// <summary>
	/// Always throws, so any caller that needs a system class id for this type fails.
	/// </summary>
	public override int GetSystemClassId()
	{
		throw new Exception("The type Permissionable does not have its SystemClassId set!");
	}

	public override string SecurableName
	{
		get
		{
			return "Permissionable";
		}
	}

	#region PermissionableApplication
	public class App : GalsanexCrudApplicationLogic<Permissionable, tw_Permissionable, Permissionable.Full, System.Guid, Permissionable.App>
	{
		/// <summary>
		/// Hides the base Update with the same signature: it runs the base update, then clears the
		/// provider caches only if the result succeeded, so a failed update leaves the caches as
		/// they were.
		/// </summary>
		public static ValidationResultCollection Update(System.Guid PrimaryKeyID, ParameterDictionary Changes)
		{
			ValidationResultCollection results = GalsanexCrudApplicationLogic<Permissionable, tw_Permissionable, Permissionable.Full, System.Guid, Permissionable.App>.Update(PrimaryKeyID, Changes);
			if (results.WasSuccessful)
			{
				PermissionSqlMembershipProvider.DumpCaches();
			}

			return results;
		}

        /// <summary>
        /// Finds the record by Name, or creates it, inside one read-committed transaction, then
        /// ensures a Permission for each true flag and links every role to it. Only a new record
        /// gets Title and Type; an existing record keeps its stored Title, though Title still goes
        /// into new FriendlyNames. Results from every step are combined with +=. For example, with
        /// ADD and VIEW true and two role names, there are two Permission rows and up to four
        /// PermissionJoin rows. If any result fails, Complete is never called and the scope rolls
        /// back all the writes.
        /// </summary>
        public static ValidationResultCollection CreateWithPermissions(string Name, string Title, bool ADD, bool EDIT, bool DELETE, bool VIEW, string[] RoleNames)
        {
            using (TransactionScope TS = TransactionHelper.NewReadCommitted())
            {
                Permissionable Definition = Permissionable.App.Get(Name);
                if (Definition == null)
                {
                    Definition = Permissionable.App.New();
                    Definition.Name = Name;
                    Definition.Title = Title;
                    Definition.Type = "Table";
                }

                // A null or empty RoleNames adds no joins. A role that already has a join for the
                // permission is skipped without changing its Active or Deny values. The first
                // failed save returns at once, and the remaining roles are not processed.
                Func<Guid,ValidationResultCollection> UpdatePermissionJoin = delegate(Guid permissionid)
                {
                    if (RoleNames != null && RoleNames.Length > 0)
                    {
                        foreach (string rolename in RoleNames)
                        {
                            PermissionJoin pj = PermissionJoin.App.Get(permissionid, rolename);
                            if (pj == null)
                            {
                                pj = PermissionJoin.App.NewWithPermissionID(permissionid);
                                pj.ParentID = rolename;
                                pj.Active = true;
                                pj.Deny = false;
                                var rr = PermissionJoin.App.Update(pj);
                                if (rr.WasSuccessful == false) return rr;
                            }
                        }
                    }
                    return ValidationResultCollection.Success;
                };

                // Calls the entity overload from the base class, not the Guid overload above, so
                // the caches are cleared once near the end instead of here.
                var Result = Permissionable.App.Update(Definition);
                if (Result.WasSuccessful)
                {
                    if (ADD)
                    {
                        // Looks up by record id and permission code, so an existing ADD permission
                        // is reused rather than duplicated; the three blocks below repeat this for
                        // DELETE, EDIT and VIEW.
                        Permission def = Permission.App.Get(Definition.PermissionableID, "ADD");
                        if (def == null)
                        {
                            def = Permission.App.NewWithPermissionableID(Definition.PermissionableID);
                            // With Title "Orders" this gives "Add Orders".
                            def.FriendlyName = "Add " + Title;
                            def.PermissionCode = "ADD";
                            Result += Permission.App.Update(def);
                        }
                        // Runs whether or not the Permission save just before it succeeded; its
                        // outcome is added to the same combined result.
                        Result += UpdatePermissionJoin(def.PermissionID);
                    }

                    if (DELETE)
                    {
                        Permission def = Permission.App.Get(Definition.PermissionableID, "DELETE");
                        if (def == null)
                        {
                            def = Permission.App.NewWithPermissionableID(Definition.PermissionableID);
                            def.FriendlyName = "Delete " + Title;
                            def.PermissionCode = "DELETE";
                            Result += Permission.App.Update(def);
                        }
                        Result += UpdatePermissionJoin(def.PermissionID);
                    }

                    if (EDIT)
                    {
                        Permission def = Permission.App.Get(Definition.PermissionableID, "EDIT");
                        if (def == null)
                        {
                            def = Permission.App.NewWithPermissionableID(Definition.PermissionableID);
                            def.FriendlyName = "Edit " + Title;
                            def.PermissionCode = "EDIT";
                            Result += Permission.App.Update(def);
                        }
                        Result += UpdatePermissionJoin(def.PermissionID);
                    }

                    if (VIEW)
                    {
                        Permission def = Permission.App.Get(Definition.PermissionableID, "VIEW");
                        if (def == null)
                        {
                            def = Permission.App.NewWithPermissionableID(Definition.PermissionableID);
                            def.FriendlyName = "View " + Title;
                            def.PermissionCode = "VIEW";
                            Result += Permission.App.Update(def);
                        }
                        Result += UpdatePermissionJoin(def.PermissionID);
                    }
                }

                // This is the combined result of the Definition save and every Permission and join
                // save.
                if (Result.WasSuccessful)
                {
                    TS.Complete();
                    PermissionSqlMembershipProvider.DumpCaches();
                }
                return Result;
            }
        }

		#region Name Override

		/// <summary>
		/// Filters on the Name column and returns the first row of the first page, or null when
		/// nothing matches; if several rows share a Name, only that first one is returned.
		/// </summary>
		public static Permissionable.Full Get(String Name)
		{
			QueryModifier qm = QueryModifier.SingleColumnFilter("Name", Name);
			PagedResult<Permissionable.Full> ds = Search(qm);
			if (ds != null && ds.TotalRecords > 0)
				return ds.PagedData[0];
			else
				return null;
		}
		#endregion
		
		public App()
		{
		}
	}
	#endregion //end PermissionableApplication

	public class SystemFilters
	{
		public SystemFilters()
		{
		}
	}

	#region CascadingDelete
	public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
	{
		/// <summary>
		/// Returns success without acting when the object is not a Permissionable. Unconfirmed, it
		/// only counts the child Permission rows and adds a warning; for 3 rows the message holds
		/// "&lt;b&gt;3&lt;/b&gt; Permissions will also be deleted.". Confirmed, it deletes each
		/// child with Force and adds up the results. The transaction completes only if the combined
		/// result succeeded.
		/// </summary>
		public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
		{
			ValidationResultCollection results = ValidationResultCollection.Success;
			Permissionable obj = to_delete as Permissionable;
			if (obj == null) return results;

			using (TransactionScope TS = TransactionHelper.NewReadCommitted())
			{
				string message = "";
				int count = 0;

				PagedResult<Permission.Full> results_3 = Permission.App.GetByPermissionableID(obj.PermissionableID);
				if (results_3 != null && results_3.TotalRecords > 0)
				{
					if (Confirmed)
					{
						foreach (Permission.Full item in results_3) { results += Permission.App.Delete(item.PermissionID, Force: true); }
					}
					else
					{
						count = results_3.TotalRecords.GetValueOrDefault();
						if (count > 0) message += string.Format("<b>{0}</b> Permissions will also be deleted.<br/>", count);
					}
				}

				// The message is filled only on the unconfirmed path when children exist, so a
				// confirmed delete never gets this warning.
				if (string.IsNullOrEmpty(message) == false && results.WasSuccessful)
					results.AddResult(new ValidationResult()
					{
						ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
						Message = "Are you sure you want to delete this record?<br/><br/>" + message,
					});

				if (results.WasSuccessful) TS.Complete();
				return results;
			}
		}
	}
	#endregion

	#region PermissionableFull
	/// <summary>
	/// Adds no members of its own; the constructors fill its properties from the given object or
	/// argument array through ApplicationCommon.Apply.
	/// </summary>
	[System.Xml.Serialization.XmlType("PermissionableFull", Namespace = "https://www.schemas.example/schemas/PermissionableFull")]
	public class Full : Permissionable, IExtend<Permissionable, Permissionable.Full>
	{
		public Full()
		{
		}

		public Full(object obj)
		{
			ApplicationCommon.Apply(this, obj);
		}

		public Full(object[] args)
		{
			ApplicationCommon.Apply(this, args);
		}
	}
	#endregion

	#region PermissionablePicklist
	public class PermissionablePickList : PickList
	{
		/// <summary>
		/// Searches every record sorted by Title and returns items with the Title as text and the
		/// id string as value. When there are no rows it returns a single "None to display" item
		/// with a null value.
		/// </summary>
		public override List<PickListItem> GetItems(Object key)
		{
			List<PickListItem> items = new List<PickListItem>();
			QueryModifier qm = QueryModifier.EnsureDefaultSorting(null, "Title");
			PagedResult<Permissionable.Full> results = null;
			bool PrecheckResult = true;
			ParameterDictionary pd = key as ParameterDictionary ?? new ParameterDictionary();
			if (pd != null)
			{
			}

			if (PrecheckResult)
				results = App.Search(qm);

			if (results == null || results.TotalRecords == 0)
			{
				List<PickListItem> li = new List<PickListItem>();
				li.Add(new PickListItem("None to display", null));
				return li;
			}

			foreach (var item in results)
				items.Add(new PickListItem(item.Title.ToString(), item.PermissionableID.ToString()));

			return items;
		}

		/// <summary>
		/// The setter discards any assigned value, so this always reports Permissionable.
		/// </summary>
		public override Type OperatingOnType
		{
			get
			{
				return typeof(Permissionable);
			}
			set
			{
			}
		}

		/// <summary>
		/// Points lookups for this list at PermissionableView.
		/// </summary>
		public override Type FinderType
		{
			get
			{
				return typeof(PermissionableView);
			}
		}
	}
	#endregion
	
}

}
