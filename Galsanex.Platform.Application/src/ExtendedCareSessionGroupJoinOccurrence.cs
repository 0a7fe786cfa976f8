/*
 * Maps a join row linking an extended care session group to an occurrence. The row has a Guid key,
 * a Guid for each parent, and audit timestamps and user ids. The nested App class adds searches
 * filtered by either parent, factory methods that preset one parent key, a lookup for one exact
 * pair, and PopulateGroupJoin, which creates a join for every group of the occurrence's parent
 * session that has none yet. PopulateGroupJoin uses GetByOccurrenceIDAndGroupID to skip existing
 * pairs, so calling it again adds nothing new. Full adds display titles for both parents, and
 * CascadingDelete and the picklist supply the type's delete check and selection settings.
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

	[ExtendedCareSessionGroupJoinOccurrence.CascadingDelete]
	public class ExtendedCareSessionGroupJoinOccurrence : GalsanexPlatformObject<ExtendedCareSessionGroupJoinOccurrence, Galsanex.Platform.Application.Data.tw_ExtendedCareSessionGroupJoinOccurrence>
	{
		#region Properties
		
		/// <summary>
		/// ExtendedCareSessionGroupJoinOccurrenceID
		/// </summary>
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired]
		[NiceName("Extended Care Session Group Join Occurrence")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled] // not changeable ever by user
		public System.Guid ExtendedCareSessionGroupJoinOccurrenceID { get; set; }

		/// <summary>
		/// ExtendedCareSessionGroupID
		/// </summary>
		[PicklistField(PicklistName = typeof(Platform.Application.ExtendedCareSessionGroup.ExtendedCareSessionGroupPickList), Mode = PicklistMode.Select)]
		[ForeignKey(typeof(ExtendedCareSessionGroup), "Title", "ExtendedCareSessionGroupTitle", "Extended Care Session Group")]
		[IsRequired]
		[NiceName("Extended Care Session Group")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid ExtendedCareSessionGroupID{ get; set; }

		/// <summary>
		/// OccurrenceID
		/// </summary>
		[PicklistField(PicklistName = typeof(Platform.Application.Occurrence.OccurrencePickList), Mode = PicklistMode.Select)]
		[ForeignKey(typeof(Occurrence), "Title", "OccurrenceTitle", "Occurrence")]
		[IsRequired]
		[NiceName("Occurrence")]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid OccurrenceID{ get; set; }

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
		public ExtendedCareSessionGroupJoinOccurrence()
		{
		}
		/// <summary>
		/// Wraps an existing tw_ data row by passing it to the base constructor; the blank
		/// constructor above is the one NewDataContext relies on.
		/// </summary>
		public ExtendedCareSessionGroupJoinOccurrence( Galsanex.Platform.Application.Data.tw_ExtendedCareSessionGroupJoinOccurrence obj )
			: base( obj )
		{

		}

		#endregion

		#region Common Methods
		
		public override DataContext GetDataContext()
		{
		    // CommandTimeout on a LINQ to SQL DataContext is in seconds, so 36000 lets one command
		    // run up to 10 hours. A new context is built on every call, so the caller owns it and
		    // should dispose it.
		    return new Galsanex.Platform.Application.Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
		}

		protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
		{
			get
			{
				// A static member has no instance, so a throwaway blank object is created just to
				// reach the instance GetDataContext. The as-cast does not yield null here because
				// that method builds a PlatformDataContext. Every read returns a fresh context,
				// which GetByOccurrenceIDAndGroupID disposes with using.
				return (new ExtendedCareSessionGroupJoinOccurrence()).GetDataContext() as Platform.Application.Data.PlatformDataContext;
			}
		}
		
		#endregion

		public override int GetSystemClassId() {
			// Throws on every call, so no numeric system class id can be obtained for this type
			// and callers asking for one get an exception.
			throw new Exception("The type ExtendedCareSessionGroupJoinOccurrence does not have its SystemClassId set!");
		}

		public override string SecurableName {
			get {
				// Returned as a fixed literal, so renaming the class leaves this name unchanged.
				return "ExtendedCareSessionGroupJoinOccurrence";
			}
		}
		/// <summary>
		/// Search, New, Update and search_query used below come from this base class. Its type
		/// arguments name the entity, its data row, the Full result type, the Guid key type and App
		/// itself.
		/// </summary>
		public class App : GalsanexCrudApplicationLogic<ExtendedCareSessionGroupJoinOccurrence, Galsanex.Platform.Application.Data.tw_ExtendedCareSessionGroupJoinOccurrence, ExtendedCareSessionGroupJoinOccurrence.Full, System.Guid, App>
		{
			
			#region Predefined Queries

						/// <summary>
			/// Predefined query "GetByExtendedCareSessionGroupID"		///</summary>
			/// <returns>List of data</returns>
			public static PagedResult<Full> GetByExtendedCareSessionGroupID(System.Guid ExtendedCareSessionGroupID, QueryModifier modifier = null)
			{
				// A null modifier is replaced with a fresh one. A supplied modifier receives the
				// filter on that same object, so reusing one modifier across calls carries this
				// filter along.
				modifier = modifier ?? new QueryModifier();
				// The Guid is sent as its string form together with the type name "System.Guid",
				// next to any filters already on the modifier.
				modifier.AddColumnFilter(new ColumnFilter("ExtendedCareSessionGroupID", "System.Guid", ExtendedCareSessionGroupID.ToString()));
				
				return Search(modifier);
			}

			/// <summary>
			/// Common "new with parents" constructor ///</summary>
			/// <returns>An empty new ExtendedCareSessionGroupJoinOccurrence object</returns>
			public static ExtendedCareSessionGroupJoinOccurrence NewWithExtendedCareSessionGroupID(System.Guid ExtendedCareSessionGroupID)
			{
				// Only ExtendedCareSessionGroupID is preset. OccurrenceID stays at its default
				// and, being IsRequired, has to be set before the record is saved.
				ExtendedCareSessionGroupJoinOccurrence new_val = New(new ParameterDictionary().AddTo("ExtendedCareSessionGroupID", ExtendedCareSessionGroupID));
				return new_val;
			}

			/// <summary>
			/// Predefined query "GetByOccurrenceID"		///</summary>
			/// <returns>List of data</returns>
			public static PagedResult<Full> GetByOccurrenceID(System.Guid OccurrenceID, QueryModifier modifier = null)
			{
				modifier = modifier ?? new QueryModifier();
				// Same pattern as GetByExtendedCareSessionGroupID, but filtering on the occurrence
				// column.
				modifier.AddColumnFilter(new ColumnFilter("OccurrenceID", "System.Guid", OccurrenceID.ToString()));
				
				return Search(modifier);
			}

			/// <summary>
			/// Common "new with parents" constructor ///</summary>
			/// <returns>An empty new ExtendedCareSessionGroupJoinOccurrence object</returns>
			public static ExtendedCareSessionGroupJoinOccurrence NewWithOccurrenceID(System.Guid OccurrenceID)
			{
				// Mirror of NewWithExtendedCareSessionGroupID: only OccurrenceID is preset, and
				// the group key is left to the caller.
				ExtendedCareSessionGroupJoinOccurrence new_val = New(new ParameterDictionary().AddTo("OccurrenceID", OccurrenceID));
				return new_val;
			}
			
			/// <summary>
			/// Gives the occurrence a join to every group of its parent extended care session.
			/// Returns the merged validation results of all inserts it attempted, or an empty
			/// collection when nothing was missing.
			/// </summary>
			public static ValidationResultCollection PopulateGroupJoin(Guid OccurrenceID)
			{
				// All inserts share one read-committed transaction, so the new joins are kept or
				// dropped together.
				using (var ts = TransactionHelper.NewReadCommitted())
				{
			
					var validation_result = new ValidationResultCollection();					
					var occ = Occurrence.App.Get(OccurrenceID);
					// The occurrence's ParentID serves as the extended care session id for the
					// group lookup, and no query modifier is passed.
					var groups = ExtendedCareSessionGroup.App.GetByExtendedCareSessionID(occ.ParentID, null);
					
					foreach(var grp in groups)
					{
						// Example: the session has groups A, B and C, and the occurrence is
						// already joined to B. Only A and C get new rows, and a second call then
						// creates none.
						var existing_join = GetByOccurrenceIDAndGroupID(OccurrenceID, grp.ExtendedCareSessionGroupID);
						if(existing_join != null) continue;
						
						var join = new ExtendedCareSessionGroupJoinOccurrence.Full();
						join.OccurrenceID = OccurrenceID;	
						join.ExtendedCareSessionGroupID = grp.ExtendedCareSessionGroupID;
						join.ExtendedCareSessionGroupJoinOccurrenceID = Guid.NewGuid();
						// Each Update result is merged into validation_result with +=, so the
						// results for every group end up in the one collection checked below.
						validation_result += ExtendedCareSessionGroupJoinOccurrence.App.Update(join);
					}
					
					// If any insert failed, Complete is skipped and the transaction ends
					// uncommitted, so joins inserted earlier in the loop are not kept either. The
					// results are returned in both cases.
					if(validation_result.WasSuccessful) ts.Complete();
					return validation_result;
				}
			}
			
			public static ExtendedCareSessionGroupJoinOccurrence.Full GetByOccurrenceIDAndGroupID(Guid OccurrenceID, Guid ExtendedCareSessionGroupID)
			{
				using (var dc = NewDataContext)
				{	
					// search_query with a null modifier gives the base query, which is narrowed
					// here to the exact occurrence and group pair.
					var q = search_query(dc, null).Where(g => g.OccurrenceID == OccurrenceID && g.ExtendedCareSessionGroupID == ExtendedCareSessionGroupID );
					// Returns null when no join exists, which PopulateGroupJoin takes as the cue
					// to insert. If several rows match, only the first is returned. The row is
					// read before the using block disposes the context.
					return q.FirstOrDefault();
				}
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
				// A null object or one of any other type fails this cast and passes through with
				// the Success result, without opening a transaction.
				var item = to_delete as ExtendedCareSessionGroupJoinOccurrence;

				if(item == null)
					return result;
				
				using(var ts = TransactionHelper.NewReadCommitted())
				{
					
					string warning = "";
					if( ! string.IsNullOrEmpty(warning) && result.WasSuccessful) result.AddResult( new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + warning } );

					// The transaction is completed only while the result is still successful;
					// otherwise it ends uncommitted.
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
		[XmlType("ExtendedCareSessionGroupJoinOccurrenceFull", Namespace = "https://www.vendor.example/schemas/ExtendedCareSessionGroupJoinOccurrenceFull")]
		public class Full : ExtendedCareSessionGroupJoinOccurrence, IExtend<ExtendedCareSessionGroupJoinOccurrence, ExtendedCareSessionGroupJoinOccurrence.Full>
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
				// Fills this instance from obj through ApplicationCommon.Apply, so the base
				// columns and the title properties can come from one source object.
				ApplicationCommon.Apply(this, obj);
			}
			/// <summary>
			/// Constructor with object array inserted, used in dynamically loading objects.
			/// </summary>
			/// <param name="args">Objects to extend.</param>
			public Full(object[] args)
			{
				ApplicationCommon.Apply(this, args);
			}
			#region Public Properties

			/// <summary>
			/// ExtendedCareSessionGroupTitle
			/// </summary>
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Extended Care Session Group")]
			public string ExtendedCareSessionGroupTitle { get; set; }

			/// <summary>
			/// OccurrenceTitle
			/// </summary>
			[Galsanex.Common.Admin.Views.DataField]
			[Galsanex.Common.Admin.Views.NiceName("Occurrence")]
			public string OccurrenceTitle { get; set; }
			#endregion
		}
		#endregion	
		
		#region Picklist
		
		/// <summary>
		/// Points selection at this entity type and names
		/// ExtendedCareSessionGroupJoinOccurrenceView as its finder.
		/// </summary>
		public class ExtendedCareSessionGroupJoinOccurrencePickList : PickList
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
					return typeof(Platform.Application.ExtendedCareSessionGroupJoinOccurrence);
				}
				// Assignments are ignored, so OperatingOnType reports this entity type whatever a
				// caller sets.
				set
				{
					// Forget trying to do anything
				}
			}
			public override Type FinderType
			{
				get
				{
					return typeof(Galsanex.Platform.Application.Views.ExtendedCareSessionGroupJoinOccurrenceView);
				}
			}			
		}
		#endregion		
	}
}
