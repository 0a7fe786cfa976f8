/*
 * Defines a stored "heard about" option with a guid key, title, sort order, default and public
 * flags, and created/modified stamps. The nested App class runs its searches and adds
 * ReplaceAndDelete, which moves references from one record to another before deleting the first.
 * CascadingDelete blocks deletion while any Inquiry or Person rows still point at the record.
 * HeardAboutPickList turns search results into title/id pairs sorted by Order. Each database call
 * opens its own PlatformDataContext and disposes it when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq.SqlClient;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;

using System.Web.Configuration;
using System.Transactions;
using System.Data.Linq;
using System.Web.Security;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
	[OrderedTrait]
	[GenerateNiceView]
	[GenerateOrder("HeardAboutID"
					,"Title"
					,"Order"
					,"Default"
					,"IsPublic"
	)]
	[HasDefaultTrait]
	[GenerateIgnoreEditTabs(typeof(InquiryView)
					,typeof(PersonView)
	)]
	[HeardAbout.CascadingDelete]
	public class HeardAbout : GalsanexPlatformObject<HeardAbout, tw_HeardAbout>, IFilterable
	{
		[PrimaryKey]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		[NiceName( "Heard About" )]
		[NewValue( NewValue.SpecialValue.NewGuid )]
		public System.Guid HeardAboutID { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NiceName( "Title" )]
		[NewValue( "" )]
		public System.String Title { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[NiceName( "Order" )]
		public System.Int32 Order { get; set; }
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No","unknown")]
		[NiceName( "Default" )]
		[NewValue( false )]
		public System.Boolean Default { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[BoolDisplay("Yes","No","unknown")]
		[NiceName( "Is Public" )]
		[NewValue( true )]
		public System.Boolean IsPublic { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithDayOfWeekAndTimeElapsed)]
		[NiceName( "Created" )]
		[NewValue( NewValue.SpecialValue.Now )]
		public System.DateTime Created { get; set; }

		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NiceName( "Created By" )]
		public System.Guid? CreatedBy { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateWithDayOfWeekAndTimeElapsed)]
		[NiceName( "Modified" )]
		[NewValue( NewValue.SpecialValue.Now )]
		public System.DateTime Modified { get; set; }

		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NiceName( "Modified By" )]
		public System.Guid? ModifiedBy { get; set; }


		public HeardAbout() : base()
		{
		}

		public HeardAbout( tw_HeardAbout obj ) : base( obj )
		{
		}
		
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// Each call returns a new context whose CommandTimeout is 36000 seconds (ten hours).
			// The caller owns the context and must dispose it.
			return new PlatformDataContext( GetConnectionString() ){ CommandTimeout = 36000 };
		}

		/// <summary>
		/// Creates a throwaway instance only to reach the instance GetDataContext. Every use in
		/// this file wraps the result in a using block.
		/// </summary>
		protected static PlatformDataContext NewDataContext => new HeardAbout().GetDataContext() as PlatformDataContext;

		/// <summary>
		/// Builds the search query with only FilterID set, then applies the same modifier on the
		/// same context before Count runs. Both steps need the one ctx, because the query is
		/// composed against it and runs only at Count.
		/// </summary>
		int IFilterable.GetFilterCount( System.Guid FilterIDOrFilterConditionID )
		{
			var modifier = new QueryModifier();
			modifier.FilterID = FilterIDOrFilterConditionID;
			using( var ctx = NewDataContext )
			{
				var query = App.search_query( ctx, modifier );
				return query.Apply( ctx, modifier ).Count();
			}
		}

		public override int GetSystemClassId()
		{
			// Every call throws, so any path that asks this type for its class id fails.
			throw new Exception( "The type HeardAbout does not have its SystemClassId set!" );
		}

		public override string SecurableName => "HeardAbout";
		
		
		public class App : GalsanexCrudApplicationLogic<HeardAbout, tw_HeardAbout, HeardAbout.Full, System.Guid, HeardAbout.App>
		{
			/// <summary>
			/// Replacement runs first, and Delete runs only if it reported success, so a failed
			/// replace leaves the ReplaceID row in place. The delete's results are merged into the
			/// replace results with +=, so the caller gets both sets of messages.
			/// </summary>
			public static ValidationResultCollection ReplaceAndDelete( System.Guid ReplaceID, System.Guid WithID )
			{
				using( var ctx = NewDataContext )
				{
					var results = FindGuid.ReplaceGuid( ReplaceID, WithID, ctx, new List<String>{ "tw_HeardAbout" } );
					
					if (results.WasSuccessful)
						results += Delete(ReplaceID, true);
				
					return results;
				}
			}
		}
		
		
		public class SystemFilters
		{
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete( object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx )
			{
				// Starts from success, so an object that is not a HeardAbout passes through with
				// no checks.
				var results = ValidationResultCollection.Success;
				var item = to_delete as HeardAbout;
				if( item == null )
					return results;
				
				// The scope is completed only when no check failed. Otherwise it is disposed
				// uncompleted and rolls back.
				using( var scope = TransactionHelper.NewReadCommitted() )
				 {
					string pleaseConfirm = "";	
				
					// look for all 
					// 	tw_Inquirys
					var tw_InquirysExist = Inquiry.App.GetByHeardAboutID( item.HeardAboutID );
					// With ?., a null lookup gives null, and null > 0 is false, so a missing
					// result does not block. For example, 3 linked inquiries add "Cannot delete
					// because <b>3</b> Inquirys…". Both checks always run, so a caller can get two
					// messages.
					if( tw_InquirysExist?.TotalRecords > 0 )
						results += ValidationResult.Exception($"Cannot delete because <b>{tw_InquirysExist.TotalRecords}</b> Inquirys are using this Heard Abouts");
					//	tw_Persons
					var tw_PersonsExist = Person.App.GetByHeardAboutID( item.HeardAboutID );
					if( tw_PersonsExist?.TotalRecords > 0 )
						results += ValidationResult.Exception($"Cannot delete because <b>{tw_PersonsExist.TotalRecords}</b> Persons are using this Heard Abouts");

					// no errors, but ask the people about deleting...
					if( !String.IsNullOrEmpty( pleaseConfirm ) && results.WasSuccessful )
						results.AddResult( new ValidationResult() 
							{ 
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirm_To_Proceed
							,	Message = "Are you sure you want to delete this record?<br/><br/>" + pleaseConfirm
							});
					
					if( results.WasSuccessful )
					 scope.Complete();
					return results;
				}
			}
		}

		/// <summary>
		/// The constructors first run the base constructor and then copy values from a single
		/// object or from an argument array through ApplicationCommon.Apply.
		/// </summary>
		[XmlType("HeardAboutFull", Namespace = @"https://www.schemas.example/schemas/HeardAboutFull" )]
		public class Full : HeardAbout, IExtend<HeardAbout, HeardAbout.Full>
		{
			public Full() 
				: base() 
			{ }

			public Full( object obj ) 
				: this()
			{
				ApplicationCommon.Apply( this, obj );
			}

			public Full( object[] args ) 
				: this()
			{
				ApplicationCommon.Apply( this, args );
			}			
		}

		public class HeardAboutPickList : PickList
		{
			/// <summary>
			/// The setter throws away any value, so this pick list always reports itself as public.
			/// </summary>
			public override bool IsPublic { get => true; set { } }
			public override List<PickListItem> GetItems( object key )
			{
				var options = new List<PickListItem>();
				
				// Set the query modifier for the result set
				var modifier = QueryModifier.EnsureDefaultSorting( null, "Order" );
				var results = HeardAbout.App.Search( modifier );
				// A null or empty result still returns one "None to display" item, so callers
				// never get an empty list.
				if( results == null || results.TotalRecords == 0 )
					return new List<PickListItem>(){ new PickListItem( "None to display" ) };

				foreach( var item in results )
					options.Add( new PickListItem( item.Title.ToString(), item.HeardAboutID.ToString() ) );
				
				return options;
			}
			
			public override Type OperatingOnType { get => typeof( HeardAbout ); set { } }
			
			public override Type FinderType { get => typeof( HeardAboutView ); }
			
			public override PicklistConfiguration SetDefaults( PicklistConfiguration config )
			{
				config.Mode = PicklistMode.PickListItem;
				return config;
			}
		}
		
	}
}
