/*
 * Defines the SubRole record, backed by the tw_SubRole table type, whose properties carry
 * attributes for keys, labels, sorting, defaults and picklists. The nested App class provides
 * search and creation helpers keyed on either of the two foreign keys, RoleID and
 * ApplicationRoleTypeID. Full extends SubRole with the two title strings that those foreign keys
 * name. CascadingDelete runs before a delete and returns a validation result collection inside a
 * read-committed transaction. SubRolePickList ties picklist lookups to SubRoleView.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Views;
using System.Xml.Serialization;
using System.Transactions;
using JalmeVo.Common;
namespace Galsanex.Platform.Application
{
	[SubRole.CascadingDelete]
	public partial class SubRole: GalsanexPlatformObject<SubRole, tw_SubRole>
	{
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[PrimaryKey]
		[IsRequired]
		[NiceName("Sub Role")]
		[Galsanex.Common.Admin.Views.Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public Guid SubRoleID
		{
			get;
			set;
		}
				
		/// <summary>
		/// The third ForeignKey argument, "RoleTitle", matches the RoleTitle property declared on
		/// Full, where the related Role's title is held.
		/// </summary>
		[ForeignKey(typeof(Role), "Title", "RoleTitle" ,  "Role")]
		[PicklistField(PicklistName = typeof(Role.RolePickList), Mode = PicklistMode.AutocompleteStrict)]
		[IsRequired]
		[NiceName("Role")]
		[Galsanex.Common.Admin.Views.Sortable]
		[DataField]
		[DoNotEncode]
		public Guid RoleID
		{
			get;
			set;
		}

		[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle" ,  "Application Role Type")]
		[PicklistField(PicklistName = typeof(ApplicationRoleType.ApplicationRoleTypePickList), Mode = PicklistMode.AutocompleteStrict)]
		[NiceName("Application Role Type")]
		[Galsanex.Common.Admin.Views.Sortable]
		[DataField]
		[DoNotEncode]
		public Guid? ApplicationRoleTypeID
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Title")]
		[Galsanex.Common.Admin.Views.Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength(100)]
		[NewValue("")]
		public string Title
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Priority")]
		[Galsanex.Common.Admin.Views.Sortable]
		[DataField]
		[DoNotEncode]
		public Int32 Priority
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Created")]
		[Galsanex.Common.Admin.Views.Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTimeUTC)]
		public DateTime Created
		{
			get;
			set;
		}
		
		[NiceName("Created By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? CreatedBy
		{
			get;
			set;
		}

		[IsRequired]
		[NiceName("Modified")]
		[Galsanex.Common.Admin.Views.Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue(NewValue.SpecialValue.CurrentDateTimeUTC)]
		public DateTime Modified
		{
			get;
			set;
		}
		
		[NiceName("Modified By")]
		[Galsanex.Common.Admin.Views.Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public Guid? ModifiedBy
		{
			get;
			set;
		}

		public SubRole()
		{
		}

		public SubRole(tw_SubRole obj):base(obj)
		{			
		}


		public override DataContext GetDataContext()
		{			
			// DataContext.CommandTimeout is in seconds, so 36000 allows a single command to run
			// for up to ten hours.
			return new PlatformDataContext(this.GetConnectionString()){ CommandTimeout = 36000 };	
		}

		
		/// <summary>
		/// Each read builds a brand-new context, so every caller owns the instance and must dispose
		/// it, as GetListForApplicationRoleTypeIDs does with a using block.
		/// </summary>
		protected static PlatformDataContext NewDataContext { get { return new SubRole().GetDataContext() as PlatformDataContext; } }

		/// <summary>
		/// Any call throws, so no code path may rely on a system class id for SubRole.
		/// </summary>
		public override int GetSystemClassId() { throw new Exception("The type SubRole does not have its SystemClassId set!"); }
		public override string SecurableName { get { return "SubRole"; } }

		public class App: GalsanexCrudApplicationLogic<SubRole, tw_SubRole, Full, Guid, App>
		{
				
			public static PagedResult<Full> GetByApplicationRoleTypeID(Guid ApplicationRoleTypeID, QueryModifier modifier = null)
			{
				// A null modifier is replaced with a fresh one. A caller-supplied modifier is
				// changed in place and keeps the added filter after the call.
				modifier = modifier ?? new QueryModifier();
				// The filter value is the Guid's string form, paired with the type name
				// "System.Guid" so it can be read back as a Guid.
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));
				return App.Search(modifier);
			}
			
			public static SubRole NewWithApplicationRoleTypeID(Guid ApplicationRoleTypeID)
			{
				SubRole created = App.New(new ParameterDictionary().AddTo("ApplicationRoleTypeID", ApplicationRoleTypeID));
				return created;
			}
				
			public static PagedResult<Full> GetByRoleID(Guid RoleID, QueryModifier modifier = null)
			{
				// As above, a passed-in modifier is mutated, so reusing it for a later search
				// still filters by this RoleID.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("RoleID", "System.Guid", RoleID.ToString()));
				return App.Search(modifier);
			}
			
			public static SubRole NewWithRoleID(Guid RoleID)
			{
				SubRole created = App.New(new ParameterDictionary().AddTo("RoleID", RoleID));
				return created;
			}
				

			public static List<Full> GetListForApplicationRoleTypeIDs(List<Guid> ApplicationRoleTypeIDs)
			{
				using (var ctx = NewDataContext)
				{
					// The null check comes before .Value so rows without an application role type
					// are dropped rather than dereferenced. ToList runs the query while the
					// context is still open. An empty id list matches nothing and returns an empty
					// list.
					return search_query(ctx, null).Where(x=>x.ApplicationRoleTypeID != null).Where(x=>ApplicationRoleTypeIDs.Contains(x.ApplicationRoleTypeID.Value)).ToList();
				}
			}
			
		}

		public class SystemFilters
		{
			
			public SystemFilters() { }			
		}

		
		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{

			public override Common.Lib.Validation.ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				Common.Lib.Validation.ValidationResultCollection rc = Common.Lib.Validation.ValidationResultCollection.Success;
				
				// Objects of any other type skip the checks and get the initial success result.
				if (!(to_delete is SubRole)) return rc;

				using (var trans =TransactionHelper.NewReadCommitted())
				{					
				
					// The confirmation below is added only when this string is non-empty and no
					// earlier result has failed.
					string also_delete = "";
					if (!string.IsNullOrEmpty(also_delete) && rc.WasSuccessful) rc.AddResult(new Common.Lib.Validation.ValidationResult() {  ResultWarningLevel = Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + also_delete });
				
					// The transaction is completed only on success; leaving the using block
					// without Complete rolls back work done inside it.
					if (rc.WasSuccessful) trans.Complete();
				
					return rc;
				}
			}			
		}		
		
		/// <summary>
		/// A "full" version of a database view
		/// </summary>
		[XmlType("SubRoleFull", Namespace = "https://schemas.example/schemas/SubRoleFull")]
		public class Full : SubRole, IExtend<SubRole, Full>
		{
			/// <summary>
			/// Named to match the third argument of ApplicationRoleTypeID's ForeignKey attribute,
			/// so it holds that related record's title.
			/// </summary>
			[DataField]
			[NiceName("Application Role Type")]
			public string ApplicationRoleTypeTitle
			{
				get;
				set;
			}
			[DataField]
			[NiceName("Role")]
			public string RoleTitle
			{
				get;
				set;
			}
			public Full() { }
			/// <summary>
			/// Both non-default constructors fill this instance from the given object or argument
			/// array through ApplicationCommon.Apply.
			/// </summary>
			public Full(object obj) {
				ApplicationCommon.Apply(this, obj); }
			public Full(object[] args) {
				ApplicationCommon.Apply(this, args); }
		}
		


		public class SubRolePickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				ParameterDictionary p = key as ParameterDictionary;
				return null;
			}

			public override Type OperatingOnType
			{
				get { return typeof(SubRole); }
				// The setter ignores its value, so this property always reports typeof(SubRole).
				set { }
			}

			public override Type FinderType
			{
				// Points lookups for this picklist at the SubRoleView finder type.
				get { return typeof(SubRoleView); }
			}
		}

	}
}
