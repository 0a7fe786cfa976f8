/*
 * Maps key/value metadata rows to a parent Document through the platform's attribute-driven CRUD
 * base. App adds helpers that look up rows by document and upsert one value per document and key,
 * using a fresh data context with a long command timeout. CascadingDelete runs before a delete
 * inside a read-committed transaction. Full adds the document title for display, and
 * DocumentMetaDataPickList lists rows as Key/ID pairs for selection controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
	[DocumentMetaData.CascadingDelete]
	public class DocumentMetaData : GalsanexPlatformObject<DocumentMetaData, tw_DocumentMetaData>
	{
		#region Constructors

		public DocumentMetaData() { }
		public DocumentMetaData( tw_DocumentMetaData obj ) : base( obj ){ }

		///<summary>
		///Overrides the GalsanexPlatformObject method so that we can change the entity
		///context's command timeout value
		///</summary>	
		public override System.Data.Linq.DataContext GetDataContext()
		{
			System.Data.Linq.DataContext ctx = new PlatformDataContext( this.GetConnectionString() );
			// CommandTimeout is in seconds, so 600 * 60 = 36000 seconds, which is ten hours, for
			// long metadata queries.
			ctx.CommandTimeout = 600 * 60;
			return ctx;
		}

		/// <summary>
		/// Each read builds a throwaway instance only to reach GetDataContext, and returns a new
		/// context that the caller owns and must dispose.
		/// </summary>
		protected static PlatformDataContext NewDataContext
		{
			get
			{
				return new DocumentMetaData().GetDataContext() as PlatformDataContext;
			}
		}
				
		/// <summary>
		/// Gets the System Class Id for this type
		/// </summary>
		/// <returns>The System Class Id as an int</returns>
		public override int GetSystemClassId()
		{
			// Every call throws, so no code path may rely on a system class id for this type.
			throw new Exception( "The type DocumentMetaData does not have its SystemClassId set!" );
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The name to use when nescessary to identify this object class's Securable
		/// given an action on an instance of this object.
		/// </summary>
		public override string SecurableName
		{
			get
			{
				return "DocumentMetaData";
			}
		}

		#region GalsanexPlatformObject

		[PrimaryKey]
		[NewValue( NewValue.uid_uuid_SpecialValue )]
		[IsRequired]
		[NiceName( "Document Meta Data" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		public System.Guid DocumentMetaDataID { get; set; }

		/// <summary>
		/// Key and Value start as empty strings and are both required; Key is capped at 255
		/// characters.
		/// </summary>
		[IsRequired]
		[NiceName( "Key" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[StringLength( 255 )]
		[NewValue( "" )]
		public string Key { get; set; }

		[IsRequired]
		[NiceName( "Value" )]
		[DataField]
		[DoNotEncode]
		[Searchable]
		[IsTextArea]
		[NewValue( "" )]
		public string Value { get; set; }

		/// <summary>
		/// The picklist only accepts an existing Document, and the ForeignKey attribute names
		/// Document.Title and the DocumentTitle column exposed on Full.
		/// </summary>
		[PicklistField(PicklistName=typeof(Document.DocumentPickList), Mode=PicklistMode.RequireExistingSelection)]
		[ForeignKey(typeof(Document), "Title", "DocumentTitle", "Document")]
		[IsRequired]
		[NiceName( "Document" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		public System.Guid DocumentID { get; set; }
	
		[IsRequired]
		[NiceName( "Created" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue( NewValue.DateTime_Now_SpecialValue )]
		public System.DateTime Created { get; set; }

		[NiceName( "Created By" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? CreatedBy { get; set; }
	
		[IsRequired]
		[NiceName( "Modified" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		[NewValue( NewValue.DateTime_Now_SpecialValue )]
		public System.DateTime Modified { get; set; }

		[NiceName( "Modified By" )]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Disabled]
		public System.Guid? ModifiedBy { get; set; }

		#region Extension Properties
		#endregion
		#endregion

		#endregion
	
		#region Dynamic Functions

		#region GalsanexCrudApplicationLogic

		public class App : GalsanexCrudApplicationLogic<DocumentMetaData, tw_DocumentMetaData, DocumentMetaData.Full, Guid, DocumentMetaData.App>
		{
			
			#region Constructors
			#endregion

			#region Helpers

			public static PagedResult<DocumentMetaData.Full>
			GetByDocumentID( Guid DocumentID, QueryModifier modifier )
			{
				// A null modifier is replaced; a caller's modifier is changed in place by the
				// added filter.
				modifier = modifier ?? new QueryModifier();
				// The Guid is passed as its string form together with the type name "System.Guid"
				// so that the filter can parse it back.
				modifier.AddColumnFilter( new ColumnFilter( "DocumentID", "System.Guid", DocumentID.ToString() ) );
				return Search( modifier );
			}

			public static DocumentMetaData NewWithDocumentID( Guid DocumentID )
			{
				DocumentMetaData obj =
					DocumentMetaData.App.New( new ParameterDictionary().AddTo( "DocumentID", DocumentID ) );

				return obj;
			}

			/// <summary>
			/// Upsert keyed on the pair (DocumentID, Key): if a matching row exists, only its Value
			/// is overwritten; otherwise a new row is created.
			/// </summary>
			public static void WriteForDocument( Guid DocumentID, string Key, string Value )
			{
				using ( PlatformDataContext ctx = NewDataContext )
				{
					// FirstOrDefault means that if duplicate keys exist for a document, only the
					// first row returned is updated.
					tw_DocumentMetaData dmd = ctx.tw_DocumentMetaDatas
						.Where( x => x.DocumentID == DocumentID && x.Key == Key )
						.FirstOrDefault();

					if ( dmd == null )
					{
						// append a new one
						var o = NewWithDocumentID( DocumentID );
						o.Key = Key;
						o.Value = Value;
						DocumentMetaData.App.Update( o );
					}
					else
					{
						// update the value
						dmd.Value = Value;
						// SubmitChanges is needed because dmd is tracked by ctx; changing Value
						// alone writes nothing.
						ctx.SubmitChanges();
					}
				}
			}

			#endregion
		}

		#endregion GalsanexCrudApplicationLogic

		#region Global System Filters

		public class SystemFilters
		{
			public SystemFilters()
			{
			}
		}

		#endregion
		
		#endregion
	
		#region Cascading Deletes

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete( object to_delete, bool Confirmed, DataContext ctx )
			{
				var results = ValidationResultCollection.Success;

				var obj = to_delete as DocumentMetaData;
				// Objects of any other type pass through with an unchanged success result.
				if ( obj == null )
					return results;
				
				using ( var scope = TransactionHelper.NewReadCommitted() )
				{
					string are_you_sure_delete_message = "";

					// A yes/no confirmation is added only when the message text is non-empty and
					// earlier checks succeeded.
					if ( !String.IsNullOrEmpty( are_you_sure_delete_message ) && results.WasSuccessful ) 
						results.AddResult( new ValidationResult {
							ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.YesNoConfirmation,
							Message = "Are you sure you want to delete this record?<br/><br/>" + are_you_sure_delete_message
						} );

					// The transaction scope completes only on success; otherwise it is disposed
					// uncompleted and rolls back.
					if ( results.WasSuccessful )
						scope.Complete();
				}

				return results;
			}
		}

		#endregion

		#region Full Sub Class

		/// <summary>
		/// This class is the full version of the DocumentMetaData class, which exposes
		/// all you'd ever want to know about the DocumentMetaDatas.
		/// </summary>
		[XmlType( "DocumentMetaDataFull", 
		          Namespace = "https://schemas.example/schemas/DocumentMetaDataFull" )]
		public class Full : DocumentMetaData, IExtend<DocumentMetaData, DocumentMetaData.Full>
		{
			#region Constructors

			public Full() {}

			public Full( object obj ){ ApplicationCommon.Apply( this, obj ); }

			public Full( object[] args ){ ApplicationCommon.Apply( this, args ); }

			#endregion

			#region Full extention

			[DataField]
			[NiceName( "Document" )]
			public string DocumentTitle { get; set; }

			#endregion

		}
		#endregion

		#region Picklist classes
	
		public class DocumentMetaDataPickList : PickList
		{
			public override List<PickListItem> GetItems( object key )
			{
				List<PickListItem> results = new List<PickListItem>();

				// Results default to sorting by Key when no other sort is set.
				QueryModifier modifier =
					QueryModifier.EnsureDefaultSorting( null, "Key" );

				PagedResult<Full> items = null;
				
				// flag that is set to true when it's ok
				// to do the query.
				bool okay_to_query = true;							
				
				// Any key that is not a ParameterDictionary is treated as an empty set of
				// parameters, which leaves the search unfiltered.
				ParameterDictionary @params =
					key as ParameterDictionary ?? new ParameterDictionary();

				// For example, passing { DocumentMetaDataID: id } narrows the list to that one
				// row, while a null value adds no filter.
				if ( @params != null && @params.ContainsKey( "DocumentMetaDataID" ) )
				{
					var value = @params[ "DocumentMetaDataID" ];
					if ( value != null )
						modifier.AddSearch( "DocumentMetaDataID", value.ToString() );
				}

				if ( okay_to_query )
					items = App.Search( modifier );

				// An empty result yields a single placeholder item instead of an empty list.
				if ( items == null || items.TotalRecords == 0 )
				{
					return new List<PickListItem>
					       	{
					       		new PickListItem( "None to display" )
					       	};
				}

				// Each item shows its Key as text and carries its DocumentMetaDataID as the value.
				foreach ( var item in items )
					results.Add(
						new PickListItem( Convert.ToString( item.Key ),
						                  Convert.ToString( item.DocumentMetaDataID ) ) );

				return results;
			}

			public override Type OperatingOnType
			{
				get
				{
					return typeof( DocumentMetaData );
				}
				// The setter discards assigned values, so the operating type stays
				// DocumentMetaData.
				set
				{}
			}

			public override Type FinderType
			{
				get
				{
					return typeof( Galsanex.Platform.Application.Views.DocumentMetaDataView );
				}
			}
		}
	
		#endregion

	}
}
