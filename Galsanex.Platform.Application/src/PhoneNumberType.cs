/*
 * Defines the phone number type record (title, default flag, public flag and audit fields) stored
 * as tw_PhoneNumberType rows, with attributes that set its key, new-record values, display and
 * validation. The nested App class runs lookups through a fresh PlatformDataContext from
 * NewDataContext: the default type, public types, a type by title, get-or-create by title, and
 * moving references from one type to another before deleting it. CascadingDelete guards deletion
 * against phone number joins that still use the type. Full is the extended form returned by
 * searches, and PhoneNumberTypePickList turns a title-sorted search into title and ID pick list
 * items.
 */
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Xml.Serialization;
using System;
using System.Web;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using System.Collections.Generic;
using System.Web.UI;
using System.Security.Principal;

namespace Galsanex.Platform.Application
{
	[HasDefaultTrait()]
	[GenerateNiceView]
	[GenerateOrder("PhoneNumberTypeID", "Title", "Default", "IsPublic")]
	[CascadingDelete()]

	public class PhoneNumberType : GalsanexPlatformObject<PhoneNumberType, tw_PhoneNumberType>, IFilterable
	{
		
		/// <summary>
		/// New records get a fresh Guid key; the field is hidden and disabled in generated views.
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
		[IsRequired()]
		[NiceName( "Phone Number Type" )]
		[Sortable( true )]
		[DataField()]
		
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		
		public Guid PhoneNumberTypeID { get; set; }


		/// <summary>
		/// Required and limited to 100 characters; Get and the get-or-create methods match on this
		/// value exactly, so two rows with the same title are possible and the newest wins.
		/// </summary>
		[IsRequired()]
		[NiceName( "Title" )]
		[Sortable( true )]
		[DataField()]
		
		[DoNotEncode()]
		[StringLength( 100 )]
		[Searchable()]
		[NewValue("")]
		public string Title { get; set; }


		/// <summary>
		/// GetDefault and GetDefaultID return the first row with this flag set, and nothing in the
		/// shown code keeps it to a single row.
		/// </summary>
		[NiceName( "Default" )]
		[Sortable( true )]
		[DataField()]
		
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public bool Default { get; set; }


		/// <summary>
		/// New types start public; GetPublic also returns a default type even when this flag is
		/// off.
		/// </summary>
		[NiceName( "Is Public" )]
		[Sortable( true )]
		[DataField()]
		
		[DoNotEncode()]
		[BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public bool IsPublic { get; set; }


		/// <summary>
		/// Set when the record is created; Get sorts on it to pick the newest row among duplicate
		/// titles.
		/// </summary>
		[IsRequired()]
		[NiceName( "Created" )]
		[Sortable( true )]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.NewDateTimeNow)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		public DateTime Created { get; set; }


		[NiceName( "Created By" )]
		[Sortable( true )]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? CreatedBy { get; set; }


		[IsRequired()]
		[NiceName( "Modified" )]
		[Sortable( true )]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.NewDateTimeNow)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
		public DateTime Modified { get; set; }


		[NiceName( "Modified By" )]
		[Sortable( true )]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Guid? ModifiedBy { get; set; }


        public PhoneNumberType() { }

		public PhoneNumberType(tw_PhoneNumberType obj)
            : base(obj) { }

		/// <summary>
		/// CommandTimeout is in seconds, so 36000 lets one command run for up to ten hours; the
		/// caller owns the returned context and must dispose it.
		/// </summary>
		override public DataContext GetDataContext()
		{
			return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
		}

		/// <summary>
		/// Builds a throwaway instance only to reach GetDataContext, so every read returns a new
		/// context that the caller disposes in a using block.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get { return new PhoneNumberType().GetDataContext() as PlatformDataContext; }
		}

		/// <summary>
		/// Counts the rows a saved filter or filter condition selects: the ID goes into a
		/// QueryModifier, the search query is narrowed by Apply, and Count runs while the context
		/// is still open.
		/// </summary>
		int IFilterable.GetFilterCount(System.Guid FilterIDOrFilterConditionID)
		{
			var qm = new QueryModifier();
			qm.FilterID = FilterIDOrFilterConditionID;

			using (var ctx = PhoneNumberType.NewDataContext)
			{
				var query = PhoneNumberType.App.search_query(ctx, qm);
				var count = query.Apply(ctx, qm).Count();
				return count;
			}
		}

		/// <summary>
		/// Always throws, so any code path that asks this type for a system class ID fails.
		/// </summary>
		override public int GetSystemClassId()
		{
			throw new Exception("The type PhoneNumberType does not have its SystemClassId set!");
		}

		override public string SecurableName
		{
			get { return "PhoneNumberType"; }
		}

		public class App : GalsanexCrudApplicationLogic<PhoneNumberType, tw_PhoneNumberType,
			Full, System.Guid, App>
		{
            public const string Cell = "CELLPHONE";

            public const string Home = "HOMEPHONE";
            public const string Work = "WORKPHONE";

            /// <summary>
            /// Returns null when no row is flagged Default; with several flagged rows no order is
            /// given, so the database picks which one comes back.
            /// </summary>
            public static PhoneNumberType GetDefault()
			{
				using (var ctx = PhoneNumberType.NewDataContext)
				{
					return ctx.tw_PhoneNumberTypes
						.Where(t => t.Default)
						.Select(t => new PhoneNumberType(t))
						.FirstOrDefault();
				}
			}

			/// <summary>
			/// When no row is flagged Default, FirstOrDefault yields the default Guid rather than
			/// null, so callers must check for that case.
			/// </summary>
			public static System.Guid GetDefaultID()
			{
				using (var ctx = PhoneNumberType.NewDataContext)
				{
					return ctx.tw_PhoneNumberTypes
						.Where(t => t.Default)
						.Select(t => t.PhoneNumberTypeID)
						.FirstOrDefault();
				}
			}

			/// <summary>
			/// Sorts by title descending, so Work comes before Home, and ToList runs the query
			/// before the context is disposed.
			/// </summary>
			public static List<PhoneNumberType.Full> GetPublic()
			{
				using (var ctx = PhoneNumberType.NewDataContext)
				{
					var query = PhoneNumberType.App.search_query(ctx, null)
						.OrderByDescending(pt => pt.Title)
						.Where(pt => pt.IsPublic || pt.Default);
					
					return query.ToList();
				}
			}

            /// <summary>
            /// Looks up the type titled Fax and, if none exists, creates it with New and Update and
            /// returns that new object.
            /// </summary>
            public static PhoneNumberType GetOrCreateFaxType()
            {
                using (var ctx = PhoneNumberType.NewDataContext)
                {
                    var pnt = Get("Fax");

                    if (pnt == null)
                    {
                        pnt = PhoneNumberType.App.New();
                        pnt.Title = "Fax";
                        PhoneNumberType.App.Update(pnt);
                    }

                    return pnt;
                }
            }

            /// <summary>
            /// Same pattern as GetOrCreateFaxType for the title Work.
            /// </summary>
            public static PhoneNumberType GetOrCreateWorkType()
            {
                using (var ctx = PhoneNumberType.NewDataContext)
                {
                    var pnt = Get("Work");

                    if (pnt == null)
                    {
                        pnt = PhoneNumberType.App.New();
                        pnt.Title = "Work";
                        PhoneNumberType.App.Update(pnt);
                    }

                    return pnt;
                }
            }
	
			
		/// <summary>
		/// Exact title match, newest Created first; returns null when no row has that title.
		/// </summary>
		public static PhoneNumberType Get(string Title)
		{			
			using (var ctx = PhoneNumberType.NewDataContext)
			{
				var query = ctx.tw_PhoneNumberTypes
	.Where(pnt => pnt.Title == Title)
	.OrderByDescending(pnt => pnt.Created)
	.Select(pnt => new PhoneNumberType(pnt));

				return query.FirstOrDefault();
			}		
		}
			
			/// <summary>
			/// On a failed save this throws with the first returned message; on success it reads
			/// the row back through Get, so the caller gets the stored record.
			/// </summary>
			public static PhoneNumberType GetOrCreateByTitle(string Title)
			{
				var result = Get(Title);
				
				if (result != null) 
					return result;
				
				result = PhoneNumberType.App.New();
				result.Title = Title;
				
				var update_result = PhoneNumberType.App.Update(result);
                
                if (!update_result.WasSuccessful)
                    throw new Exception("Unable to create a phone number type with title: " + Title + ".  The error was: " + update_result.ExceptionsWarningsAndFatals[0].Message);
                
				return PhoneNumberType.App.Get(Title);
			}
		

			/// <summary>
			/// ReplaceGuid rewrites references from ReplaceID to WithID through the context, and
			/// only if that succeeds is ReplaceID deleted with confirmation, its results added to
			/// the same collection.
			/// </summary>
			public static ValidationResultCollection ReplaceAndDelete(
				Guid ReplaceID, Guid WithID)
			{
				using (var ctx = PhoneNumberType.NewDataContext)
				{
					var result = Galsanex.Common.Lib.Data.FindGuid.ReplaceGuid(ReplaceID, WithID, ctx,
							new List<string>() { "tw_PhoneNumberType" });

					if (result.WasSuccessful)
						result += Galsanex.Platform.Application.PhoneNumberType.App.Delete(ReplaceID, true);

					return result;
				}
			}
	
		}


	
	public class SystemFilters
	{
	}

	/// <summary>
	/// Runs before a phone number type is deleted: without confirmation it blocks deletion while
	/// joins use the type, and with confirmation it deletes those joins first.
	/// </summary>
	public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
	{
	    public override  ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
	    {
	        ValidationResultCollection results = ValidationResultCollection.Success;
	        // Objects that are not phone number types pass through with a success result and no
	        // checks.
	        var current = to_delete as PhoneNumberType;

	        if (current == null)
                return results;

	        // The transaction is completed only when every result so far succeeded, so a failed
	        // join delete or a blocking message leaves it uncompleted.
	        using (var transaction = TransactionHelper.NewReadCommitted())
	        {
	            string warning = "";
	            var affectedRecords = 0;
	            var PhoneNumberJoins = PhoneNumberJoin.App.GetByPhoneNumberTypeID(current.PhoneNumberTypeID, null);
	            if (PhoneNumberJoins != null && PhoneNumberJoins.TotalRecords > 0)
	            {
	                if (Confirmed)
	                {
	                    // Each join is deleted with confirmation, and every result is added so any
	                    // failure stops the transaction from completing.
	                    foreach (var ent in PhoneNumberJoins)
	                        results +=
	                            PhoneNumberJoin.App.Delete(ent.PhoneNumberJoinID, Confirmed: true);
	                }
	                else
	                {
	                    // For example, three joins give the message Cannot delete because <b>3</b>
	                    // Phone Numbers are using this Phone Number Type, an exception result that
	                    // stops the delete.
	                    affectedRecords = PhoneNumberJoins.TotalRecords ?? 0;
	                    if (affectedRecords > 0)
	                        results += ValidationResult.Exception(
	                            $"Cannot delete because <b>{PhoneNumberJoins.TotalRecords}</b> Phone Numbers are using this Phone Number Type.");
	                }
	            }
	            if (!String.IsNullOrEmpty(warning) && results.WasSuccessful)
	                results.AddResult(new ValidationResult
	                {
	                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
	                    Message = "Are you sure you want to delete this record?<br/><br/>" + warning
	                });
	            if (results.WasSuccessful)
	                transaction.Complete();
	            return results;
	        }
	    }
	}

	/// <summary>
	/// Serialises under the PhoneNumberTypeFull XML name; the object constructors copy values from
	/// the given object or arguments through ApplicationCommon.Apply.
	/// </summary>
	[XmlType("PhoneNumberTypeFull", Namespace = "https://www.vendor.example/schemas/PhoneNumberTypeFull")]
	public class Full : PhoneNumberType, IExtend<PhoneNumberType, Full>
	{
		public Full() { }
		public Full(object obj) { ApplicationCommon.Apply(this, obj); }
		public Full(object[] args) { ApplicationCommon.Apply(this, args); }
	}

		/// <summary>
		/// Lists every type sorted by title, with the title as text and the ID as value; an empty
		/// or missing search gives a single None to display item with a null value.
		/// </summary>
		public class PhoneNumberTypePickList : PickList
		{
			public override List<PickListItem> GetItems( System.Object key )
			{
				var results = new List<PickListItem>();
				var qm = QueryModifier.EnsureDefaultSorting( null, "Title" );

				PagedResult<PhoneNumberType.Full> search_results = null;
				
				bool GetAll = true;

				if (GetAll)
					search_results = App.Search(qm);

				if (search_results == null || search_results.TotalRecords == 0)
				{
					return new List<PickListItem>(){
							new PickListItem("None to display", null)
						};
				}

				foreach (var it in search_results)
					results.Add(new PickListItem(it.Title.ToString( ), it.PhoneNumberTypeID.ToString()));

				return results;
			}

			public override System.Type OperatingOnType { get { return typeof(PhoneNumberType); } set { } }
			/// <summary>
			/// Points the pick list's finder at the generated PhoneNumberTypeView.
			/// </summary>
			public override System.Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.PhoneNumberTypeView); } }
		}

	}
}
