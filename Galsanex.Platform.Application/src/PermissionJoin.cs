/*
 * Stores and edits rows that link a secured item, keyed by a ParentID string, to a Permission with
 * a Deny flag, on top of the generic Galsanex CRUD base classes. The nested App class holds the
 * queries and writes: Get and Create look up or add one join, SaveForUI turns a UI choice of
 * "Allow", "Deny" or "None" into an insert, update or delete, and GetDifferenceList lists every
 * permission beside this ParentID's join. SaveForUI and the keyed Update clear the membership
 * provider's caches after they succeed, so later permission checks read fresh data. Full,
 * Composite and the pick list are view shapes built over the same table.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Transactions;
using System.Web.UI;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views;
using Galsanex.Platform.Application.Data;
using System;
using System.Xml.Serialization;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// PermissionJoin is a mapping of an item to a Permission for either deny or not.
	/// The ParentID is the entire string value of the "path" for the item in question.
	/// </summary>
	[GenerateOrder("PermissionJoinID","ParentID","PermissionID","Deny","Active")]
	[PermissionJoin.CascadingDelete]
	public class PermissionJoin : GalsanexPlatformObject<PermissionJoin, global::Galsanex.Platform.Application.Data.tw_PermissionJoin> 
	{		
		[NiceName("Permission Join")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired]
		public Guid PermissionJoinID { get; set; }

		/// <summary>
		/// Every query here matches ParentID by exact string equality; GetDifferenceList also
		/// treats it as a user key when it parses as a Guid and compares it against role names, so
		/// this one column holds user IDs and role names alike.
		/// </summary>
		[NiceName("Item Title")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[IsRequired]
		[StringLength(255)]
		[NewValue("")]
		public string ParentID { get; set; }

		[NiceName("Permission")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[PicklistField(PicklistName = typeof(Permission.PermissionPickList), Mode = PicklistMode.Lookup)]
		[ForeignKey(typeof(global::Galsanex.Platform.Application.Permission), "PermissionCode", "PermissionTitle", "Permission")]
		[IsRequired]
		public Guid PermissionID { get; set; }

		/// <summary>
		/// False means the join grants the permission; true means it takes the permission away.
		/// </summary>
		[NiceName("Deny")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes", "No", "unknown")]
		[IsRequired]
		[NewValue(false)]
		public bool Deny { get; set; }

		/// <summary>
		/// New joins start active; GetDifferenceList reports false for permissions that have no
		/// join at all.
		/// </summary>
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue(true)]
		public bool Active { get; set; }

		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		[IsRequired]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
		public DateTime Created { get; set; }

		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy { get; set; }

		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.UtcNow)]
		[IsRequired]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.Full)]
		public DateTime Modified { get; set; }

		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy { get; set; }

		public PermissionJoin()
		{
		}

		public PermissionJoin(global::Galsanex.Platform.Application.Data.tw_PermissionJoin obj)
			: base(obj)
		{
		}

		public override System.Data.Linq.DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten
			// hours.
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout=36000 };
		}
		/// <summary>
		/// Builds a throwaway PermissionJoin only to reach its connection string; each read returns
		/// a new context that the caller must dispose, as every using block below does.
		/// </summary>
		protected static PlatformDataContext NewDataContext { get { return new PermissionJoin().GetDataContext() as PlatformDataContext; } }
		public override int GetSystemClassId()
		{
			// Always throws, so any base code that asks this type for a class id fails.
			throw new System.Exception("The type PermissionJoin does not have its SystemClassId set!");
		}

		public override string SecurableName
		{
			get
			{
				return "PermissionJoin";
			}
		}


		public class App : GalsanexCrudApplicationLogic<PermissionJoin, tw_PermissionJoin, PermissionJoin.Full, Guid, App>
		{
			public static PagedResult<Full> GetByPermissionID(Guid PermissionID, QueryModifier modifier = null)
			{
				// A null modifier is replaced; a supplied one gets the PermissionID filter added
				// in place, so the caller's object is changed too.
				modifier = modifier?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("PermissionID", typeof(Guid).ToString(), PermissionID.ToString()));

				return Search(modifier);
			}

			/// <summary>
			///  Gives you a new but not saved PermissionJoin object with PermissionID set.
			/// </summary>
			public static PermissionJoin NewWithPermissionID(Guid PermissionID)
			{
				return New(new ParameterDictionary().AddTo("PermissionID", PermissionID));
			}

			/// <summary>
			/// Finds the join for the given PermissionID and ParentID.
			/// </summary>
			public static PermissionJoin Get(Guid PermissionID, string ParentID)
			{
				using (var ctx = NewDataContext)
				{
					var query =
						from pj in ctx.tw_PermissionJoins
						where pj.PermissionID == PermissionID && pj.ParentID == ParentID
						select new PermissionJoin(pj);

					// If several joins share the PermissionID and ParentID, FirstOrDefault returns
					// one of them with no ordering; when none match it returns null.
					return query.FirstOrDefault();
				}
			}

			/// <summary>
			/// This is a convenience method for creating a PermissionJoin 
			/// </summary>
			/// <param name="PermissionID">The ID of the secured Permission.</param>
			/// <param name="ParentID">The ParentID identifies the secured item (usually a page or view).</param>
			/// <param name="Deny">If Deny then this join removes the permission from the ParentID; otherwise it grants it.</param>
			public static ValidationResultCollection Create(Guid PermissionID, string ParentID, bool Deny)
			{
				// An existing join for the pair is left as it is, even if its Deny differs from
				// the argument, and Success is returned; only a missing join is created and saved
				// through the base Update.
				var existing = Get(PermissionID, ParentID);
				if(existing == null)
				{
					ValidationResultCollection result;
					var new_join = NewWithPermissionID(PermissionID);
					new_join.ParentID = ParentID;
					new_join.Active = true;
					new_join.Deny = Deny;
					result = Update(new_join);
					return result;
				}//else we're done.
				return ValidationResultCollection.Success;
			}

			public ValidationResultCollection SaveForUI(string ParentID, Guid PermissionID, string UIValue)
			{
				// The read, the change and SubmitChanges share one read-committed transaction; if
				// SubmitChanges throws, Complete is never reached and the scope rolls back when
				// disposed.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					using (var ctx = NewDataContext)
					{
						var selector =
						   from pj in ctx.tw_PermissionJoins
						   where pj.ParentID == ParentID && pj.PermissionID == PermissionID
						   select pj;

						tw_PermissionJoin join = selector.FirstOrDefault();

						// With no existing join, "Allow" or "Deny" inserts one; "None" or any
						// other value leaves the table untouched.
						if (join == null)
						{
							if (UIValue == "Allow" || UIValue == "Deny")
							{
								// The entity is filled by hand instead of through New, so the ID,
								// Active and both timestamps must be set explicitly; CreatedBy and
								// ModifiedBy stay null.
								var new_join = new tw_PermissionJoin();
								new_join.PermissionJoinID = Guid.NewGuid();
								new_join.PermissionID = PermissionID;
								new_join.ParentID = ParentID;
								new_join.Deny = UIValue == "Deny";
								new_join.Active = true;
								new_join.Created = DateTime.UtcNow;
								new_join.Modified = DateTime.UtcNow;
								ctx.tw_PermissionJoins.InsertOnSubmit(new_join);
							}
						}
						else //found the join
						{
							// "Allow" on a join that already allows makes no change, so Modified
							// keeps its old time.
							if (UIValue == "Allow" && join.Deny == true)
							{
								join.Deny = false;
								join.Modified = DateTime.UtcNow;
							}
							else if (UIValue == "Deny")
							{
								join.Deny = true;
								join.Modified = DateTime.UtcNow;
							}
							else if (UIValue == "None")
							{
								// "None" removes the row rather than marking it inactive, so the
								// item falls back to having no explicit choice.
								ctx.tw_PermissionJoins.DeleteOnSubmit(join);
							}
							//else it wasn't a valid value--just ignore it.
						}
						ctx.SubmitChanges();
					}
					scope.Complete();
					// Caches are cleared only after the transaction is marked complete; an
					// exception earlier skips this step.
					PermissionSqlMembershipProvider.DumpCaches();
				}
				return ValidationResultCollection.Success;
			}

			/// <summary>
			/// Every permission with this ParentID's own choice as UIValue ("Allow", "Deny" or
			/// "None"); for a user, RoleJoinDescription holds what each of the user's roles says.
			/// </summary>
			public static PagedResult<Full> GetDifferenceList(string ParentID, QueryModifier modifier = null)
			{
				using (var ctx = NewDataContext)
				{
					// The inner join on Permissionable drops permissions without a matching
					// Permissionable. The grouped left join keeps every other permission and
					// yields a null pj when this ParentID has no join, which becomes
					// PermissionJoinID Guid.Empty, Deny and Active false, and UIValue "None".
					var query =
						from p in ctx.tw_Permissions
						join pm in ctx.tw_Permissionables on p.PermissionableID equals pm.PermissionableID
						join pj in ctx.tw_PermissionJoins.Where(j => j.ParentID == ParentID) on p.PermissionID equals pj.PermissionID into pjs
						from pj in pjs.DefaultIfEmpty()
						select new Full
						{
							PermissionJoinID = pj != null ? pj.PermissionJoinID : Guid.Empty,
							PermissionID = p.PermissionID,
							ParentID = ParentID,
							Deny = pj != null && pj.Deny,
							Active = pj != null && pj.Active,
							PermissionCode = p.PermissionCode,
							PermissionFriendlyName = p.FriendlyName,
							PermissionableName = pm.Name,
							PermissionableFriendlyName = pm.Title,
							UIValue = pj == null ? "None" : (pj.Deny ? "Deny" : "Allow")
						};
					// Paging and filters from the modifier apply here, so the role details below
					// are fetched only for rows on the current page.
					var result = QueryModifier.Apply<Full>(ctx, query, modifier);

					Guid userKey;
					// Only a ParentID that parses as a Guid and matches a membership user gets
					// role details; otherwise RoleJoinDescription stays null on every row.
					var user = Guid.TryParse(ParentID, out userKey) ? System.Web.Security.Membership.GetUser(userKey) : null;
					var roles = user != null ? PermissionSqlMembershipProvider.GetRolesForUser(user) : null;
					if (roles != null && result.PagedData != null)
					{
						var ids = result.PagedData.Select(r => r.PermissionID).ToList();
						// Role names are matched against ParentID, so this loads the joins stored
						// for each of the user's roles, limited to the paged permissions.
						var roleJoins = ctx.tw_PermissionJoins.Where(j => roles.Contains(j.ParentID) && ids.Contains(j.PermissionID)).ToList();
						// Each row gets a dictionary keyed by role, where a role with any denying
						// join maps to "Deny" and otherwise to "Allow". For example, role Editors
						// with one allow and one deny join for a permission gives Editors →
						// "Deny". A row with no role joins gets an empty dictionary.
						foreach (var row in result.PagedData)
							row.RoleJoinDescription = roleJoins.Where(j => j.PermissionID == row.PermissionID)
								.GroupBy(j => j.ParentID)
								.ToDictionary(g => g.Key, g => g.Any(j => j.Deny) ? "Deny" : "Allow");
					}
					return result;
				}
			}

			public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
			{
				// The base Update is named in full because an unqualified call with this signature
				// would resolve to this same method.
				var result = GalsanexCrudApplicationLogic<PermissionJoin, tw_PermissionJoin, PermissionJoin.Full, Guid, App>.Update(PrimaryKeyID, Changes);
				if (result.WasSuccessful)
				{
					PermissionSqlMembershipProvider.DumpCaches();
				}
				return result;
			}
		}

		public class SystemFilters
		{
		}


		public class Composite : PermissionJoin, IComposite<Permission, PermissionJoin>
		{
			public Composite(tw_Permission obj, tw_PermissionJoin join)
			{
				// Both source rows go to ApplicationCommon.Apply before Target and Join are set;
				// the second constructor does the same with objects that are already wrapped.
				ApplicationCommon.Apply(this, new object[] { obj, join });
				this.Target = new Permission(obj);
				this.Join = new PermissionJoin(join);
			}

			public Composite(Permission obj, PermissionJoin join)
			{
				ApplicationCommon.Apply(this, new object[] { obj, join });
				this.Target = obj;
				this.Join = join;
			}
			public Permission Target { get; set; }
			public PermissionJoin Join { get; set; }

			public Guid PermissionableID { get; set; }
			public string PermissionCode { get; set; }
			public string FriendlyName { get; set; }
		}






		public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var result = ValidationResultCollection.Success;
				// Anything that is not a PermissionJoin returns Success at once, so the delete
				// goes ahead.
				PermissionJoin join = to_delete as PermissionJoin;
				if (join == null)
					return result;

				using (var scope = TransactionHelper.NewReadCommitted())
				{

					string message = "";
				
					if (message != "")
						if (!string.IsNullOrEmpty(message) && result.WasSuccessful)
							result.AddResult(new ValidationResult { ResultWarningLevel=ValidationResult.ValidateResultWarningLevelEnum.Warning,
							  Message = "Are you sure you want to delete this record?<br/><br/>" + message });

					// The scope is completed only while the result still succeeds.
					if (result.WasSuccessful)
					{

						scope.Complete();
					}
					return result;
				}
			}


		}







		[XmlType("PermissionJoinFull", Namespace = "https://www.schemas.example/schemas/PermissionJoinFull")]
		public class Full : PermissionJoin, IExtend<PermissionJoin, Full>
		{
			public Full()
				: base()
			{

			}
			public Full(object obj)
			{
				ApplicationCommon.Apply(this, new object[] { obj });
			}
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}

			[DataField]
			[NiceName("Permission")]
			public string PermissionTitle { get; set; }

			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }

			public Permissionable Permissionable { get; set; }
			public Permission Permission { get; set; }

			public string PermissionCode { get; set; }
			public string PermissionFriendlyName { get; set; }
			public string PermissionableName { get; set; }
			public string PermissionableFriendlyName { get; set; }


			
			/// <summary>
			/// Joins the two names with a colon, so PermissionableName "Pages" and PermissionCode
			/// "Edit" give "Pages:Edit"; the setter discards any value, so the text is always
			/// derived.
			/// </summary>
			public string PermissionFull
			{
				get
				{
					return PermissionableName + ":" + PermissionCode;
				}
				set
				{

				}
			}

			/// <summary>
			/// GetDifferenceList fills this with "Allow", "Deny" or "None", the same strings
			/// SaveForUI accepts.
			/// </summary>
			public string UIValue { get; set; }
			public Dictionary<string, string> RoleJoinDescription { get; set; }
		}




		public class PermissionJoinPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				List<PickListItem> items = new List<PickListItem>();
				// Sorts by ParentID by default and adds no filter, so every join that Search
				// returns becomes an option.
				QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "ParentID");

				PagedResult<Full> records = null;
				bool ok = true;

				if (ok)
					records = PermissionJoin.App.Search(modifier);


				if (records == null || records.TotalRecords == 0)
				{
					// An empty result yields a single placeholder item with a null value, not an
					// empty list.
					return new List<PickListItem> { new PickListItem("None to display", null) };
				}
				else
				{
					foreach (var r in records)
						items.Add(new PickListItem(r.ParentID.ToString(), r.PermissionJoinID.ToString()));
				}

				return items;
			}

			/// <summary>
			/// The setter ignores assignments, so the type stays fixed.
			/// </summary>
			public override Type OperatingOnType { get { return typeof(PermissionJoin); } set { } }
			public override Type FinderType { get { return typeof(PermissionJoinView); } }
		}

	}

}
