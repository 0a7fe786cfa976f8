/*
 * Maps a row assigning a person to an extended care session under an application role type. The
 * row also holds an optional session group, a required Order, an Active flag that starts true, and
 * audit timestamps and user ids. The nested App class adds searches filtered by person or by
 * session, plus factory methods that preset either of those keys, on top of the CRUD logic it
 * inherits. Full adds person and session titles for display. CascadingDelete supplies the delete
 * check, and the picklist names this type and its view for selection.
 */
namespace Galsanex.Platform.Application
{
	using System;
	using System.Data.Linq;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Xml.Serialization;

	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Linq;
	using Galsanex.Common.Lib.Validation;

	using Galsanex.Common.Admin.Views;

	[OrderedTrait]
	[HasDefaultTrait]
	[ExtendedCareSessionJoinPerson.CascadingDelete]
	public class ExtendedCareSessionJoinPerson : GalsanexPlatformObject<ExtendedCareSessionJoinPerson, Galsanex.Platform.Application.Data.tw_ExtendedCareSessionJoinPerson>
	{
		#region Properties
		
		/// <summary>
		/// ExtendedCareSessionJoinPersonID
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Extended Care Session Join Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled] // not changeable ever by user
		public System.Guid ExtendedCareSessionJoinPersonID { get; set; }

		/// <summary>
		/// PersonID
		/// </summary>
		[PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Platform.Application.Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(Galsanex.Platform.Application.Views.PersonView.NiceView), AllowNew = false, Mode = PicklistMode.AutoComplete, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
		[ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
		[IsRequired]
		[NiceName("Person")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid PersonID{ get; set; }

		/// <summary>
		/// ExtendedCareSessionID
		/// </summary>
		[PicklistField(PicklistName = typeof(Platform.Application.ExtendedCareSession.ExtendedCareSessionPickList), Mode = PicklistMode.Select)]
		[ForeignKey(typeof(ExtendedCareSession), "Title", "ExtendedCareSessionTitle", "Extended Care Session")]
		[IsRequired]
		[NiceName("Extended Care Session")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid ExtendedCareSessionID{ get; set; }

		/// <summary>
		/// ApplicationRoleTypeID
		/// </summary>
		[PicklistField(PicklistName = typeof(ExtendedCareApplicationRoleTypePicklist), Mode = PicklistMode.Select)]
		[IsRequired]
		[NiceName("Application Role Type")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid ApplicationRoleTypeID{ get; set; }

		/// <summary>
		/// ExtendedCareSessionGroupID
		/// </summary>
		[PicklistField(PicklistName = typeof(Platform.Application.ExtendedCareSessionGroup.ExtendedCareSessionGroupPickList), Mode = PicklistMode.Select)]
		[ForeignKey(typeof(ExtendedCareSessionGroup), "Title", "ExtendedCareSessionGroupTitle", "Session Group")]
		[NiceName("Extended Care Session Group")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid? ExtendedCareSessionGroupID{ get; set; }

		/// <summary>
		/// Order
		/// </summary>
		[IsRequired]
		[NiceName("Order")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		public Int32 Order { get; set; }

		/// <summary>
		/// Active
		/// </summary>
		[IsRequired]
		[NiceName("Active")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
		[NewValue( true )]
		public System.Boolean Active { get; set; }

		/// <summary>
		/// Created
		/// </summary>
		[IsRequired]
		[NiceName("Created")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue( NewValue.SpecialValue.CurrentDateTime )]
		public System.DateTime Created { get; set; }

		/// <summary>
		/// CreatedBy
		/// </summary>
		[NiceName("Created By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? CreatedBy { get; set; }

		/// <summary>
		/// Modified
		/// </summary>
		[IsRequired]
		[NiceName("Modified")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue( NewValue.SpecialValue.CurrentDateTime )]
		public System.DateTime Modified { get; set; }

		/// <summary>
		/// ModifiedBy
		/// </summary>
		[NiceName("Modified By")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? ModifiedBy { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Public blank constructor.
		/// </summary>
		public ExtendedCareSessionJoinPerson()
		{
		}
		/// <summary>
		/// Wraps an existing tw_ data row by handing it to the base constructor. NewDataContext
		/// below uses the blank constructor instead.
		/// </summary>
		public ExtendedCareSessionJoinPerson( Galsanex.Platform.Application.Data.tw_ExtendedCareSessionJoinPerson obj )
			: base( obj )
		{

		}

		#endregion

		#region Common Methods
		
		public override DataContext GetDataContext()
		{
		    // CommandTimeout is counted in seconds by LINQ to SQL, so 36000 allows a single
		    // command up to 10 hours. Each call builds a new context from GetConnectionString,
		    // which the caller is responsible for disposing.
		    return new Galsanex.Platform.Application.Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
		{
			get
			{
				// A blank instance exists only to reach the instance GetDataContext from static
				// code. Every read of this property creates another context that needs disposing.
				return (new ExtendedCareSessionJoinPerson()).GetDataContext() as Platform.Application.Data.PlatformDataContext;
			}
		}
		
		#endregion

		public override int GetSystemClassId() {
			// Every call throws, so this type offers no numeric system class id to code that
			// requests one.
			throw new Exception("The type ExtendedCareSessionJoinPerson does not have its SystemClassId set!");
		}

		public override string SecurableName {
			get {
				// A fixed literal that stays the same even if the class is renamed.
				return "ExtendedCareSessionJoinPerson";
			}
		}
		/// <summary>
		/// Inherits Search and New from the generic CRUD base, typed by the entity, its tw_ data
		/// row, the Full result, the Guid key and App itself.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<ExtendedCareSessionJoinPerson, Galsanex.Platform.Application.Data.tw_ExtendedCareSessionJoinPerson, ExtendedCareSessionJoinPerson.Full, System.Guid, App>
		{
			
			#region Predefined Queries

			/// <summary>
			/// Predefined query "GetByPersonID"		///</summary>
			/// <returns>List of data</returns>
			public static PagedResult<Full> GetByPersonID(System.Guid PersonID, QueryModifier modifier = null)
			{
				// When the caller passes no modifier a new one is made. Otherwise the PersonID
				// filter is added to the caller's own modifier object, and any paging or filters
				// already on it go to Search along with it.
				modifier = modifier ?? new QueryModifier();
				// The Guid travels as its string form labelled "System.Guid", so the column filter
				// knows how to read the value.
				modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));
				
				return Search(modifier);
			}

			/// <summary>
			/// Common "new with parents" constructor ///</summary>
			/// <returns>An empty new ExtendedCareSessionJoinPerson object</returns>
			public static ExtendedCareSessionJoinPerson NewWithPersonID(System.Guid PersonID)
			{
				// Only PersonID is preset. ExtendedCareSessionID and ApplicationRoleTypeID are
				// IsRequired and still have to be filled in, while ExtendedCareSessionGroupID is
				// nullable and may stay empty.
				ExtendedCareSessionJoinPerson new_val = New(new ParameterDictionary().AddTo("PersonID", PersonID));
				return new_val;
			}

			/// <summary>
			/// Predefined query "GetByExtendedCareSessionID"		///</summary>
			/// <returns>List of data</returns>
			public static PagedResult<Full> GetByExtendedCareSessionID(System.Guid ExtendedCareSessionID, QueryModifier modifier = null)
			{
				// Same modifier handling as GetByPersonID, so a reused modifier keeps the session
				// filter it receives here.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("ExtendedCareSessionID", "System.Guid", ExtendedCareSessionID.ToString()));
				
				return Search(modifier);
			}

			/// <summary>
			/// Common "new with parents" constructor ///</summary>
			/// <returns>An empty new ExtendedCareSessionJoinPerson object</returns>
			public static ExtendedCareSessionJoinPerson NewWithExtendedCareSessionID(System.Guid ExtendedCareSessionID)
			{
				// Presets only the session key. Person and role type are required and left to the
				// caller, and the group may stay null.
				ExtendedCareSessionJoinPerson new_val = New(new ParameterDictionary().AddTo("ExtendedCareSessionID", ExtendedCareSessionID));
				return new_val;
			}
			

			#endregion
			
		}
		#region System Specific Methods
		
		public class SystemFilters
		{
		}
		#endregion

		#region System Cascading Deletions

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection  OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				ValidationResultCollection result = ValidationResultCollection.Success;
				// Anything that is not an ExtendedCareSessionJoinPerson, including null, fails
				// this cast and returns the Success result before any transaction starts.
				var item = to_delete as ExtendedCareSessionJoinPerson;

				if(item == null)
					return result;
				
				// The check runs inside its own read-committed transaction, which counts as
				// committed only if Complete is reached.
				using(var ts = TransactionHelper.NewReadCommitted())
				{
					
					string warning = "";
					if( ! string.IsNullOrEmpty(warning) && result.WasSuccessful) result.AddResult( new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + warning } );

					// Complete is called only while the result is still successful, so an
					// unsuccessful result leaves the transaction uncommitted.
					if( result.WasSuccessful ) ts.Complete();
					return result;
					
				}
			}
		}
		#endregion
		
		#region Full Class

		/// <summary>
		/// Full
		/// </summary>
		[XmlType("ExtendedCareSessionJoinPersonFull", Namespace = "https://www.vendor.example/schemas/ExtendedCareSessionJoinPersonFull")]
		public class Full : ExtendedCareSessionJoinPerson, IExtend<ExtendedCareSessionJoinPerson, ExtendedCareSessionJoinPerson.Full>
		{
			/// <summary>
			/// Public blank constructor.
			/// </summary>
			public Full()
			{
			}

			/// <summary>
			/// Constructor with object of type T inserted.
			/// </summary>
			/// <param name="obj">Object to extend.</param>
			public Full(object obj)
			{
				// Copies values from obj onto this instance through ApplicationCommon.Apply,
				// filling both the inherited columns and PersonTitle and ExtendedCareSessionTitle.
				ApplicationCommon.Apply(this, obj);
			}
			/// <summary>
			/// Constructor with object array inserted, used in dynamically loading objects.
			/// </summary>
			/// <param name="args">Objects to extend.</param>
			public Full(object[] args)
			{
				// Same as the single-object constructor, but takes several source objects when a
				// Full is loaded dynamically.
				ApplicationCommon.Apply(this, args);
			}
			#region Public Properties

			/// <summary>
			/// PersonTitle
			/// </summary>
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Person")]
			public string PersonTitle { get; set; }

			/// <summary>
			/// ExtendedCareSessionTitle
			/// </summary>
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Extended Care Session")]
			public string ExtendedCareSessionTitle { get; set; }
			#endregion
		}
		#endregion	
		
		#region Picklist
		
		/// <summary>
		/// Ties the picklist to this entity type and to ExtendedCareSessionJoinPersonView as its
		/// finder.
		/// </summary>
		public class ExtendedCareSessionJoinPersonPickList : PickList
		{
			public override List<PickListItem> GetItems(object key)
			{
				var parameters = key as ParameterDictionary;
				return null;
			}
			public override Type OperatingOnType
			{
				get
				{
					return typeof(Platform.Application.ExtendedCareSessionJoinPerson);
				}
				// Any value assigned is discarded, so the getter keeps reporting
				// ExtendedCareSessionJoinPerson.
				set
				{
					// Forget trying to do anything
				}
			}
			public override Type FinderType
			{
				get
				{
					// The finder named here is the view class for this entity, used for searching
					// and picking records.
					return typeof(Galsanex.Platform.Application.Views.ExtendedCareSessionJoinPersonView);
				}
			}			
		}
		#endregion		
	}
}
