#pragma warning disable 1591

namespace Galsanex.Platform.Application
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Data.Linq;
	using System.Transactions;
	using Galsanex.Platform.Application.Data;
	using Galsanex.Common.Lib.Validation;
	using Galsanex.Common.Lib;
	using Galsanex.Common.Lib.Application;
	using Galsanex.Common.Lib.Linq;
	using Galsanex.Common.Admin.Views;
	using System.Xml.Serialization;
	#region Class PhoneNumberJoin : tw_PhoneNumberJoin 
	
	/// <summary>
	///  Defines the PhoneNumberJoin
	/// </summary>
	[JoinTrait(typeof(tw_PhoneNumberJoin), typeof(PhoneNumbersTrait), "PhoneNumberID")]
	[HasDefaultTrait("Default", "ParentID")]
	[PhoneNumberJoin.CascadingDelete]
	[ActivityLogOnDelete]
	[ActivityLogOnInsert]
	[ActivityLogOnUpdate]
	[GenerateOrder(new string[] { "Default", "PhoneNumberJoinID", "PhoneNumberID", "Extension", "Emergency", "Note", "ParentID", "ParentSystemClassID" })]
	public class PhoneNumberJoin : GalsanexPlatformObject<PhoneNumberJoin,tw_PhoneNumberJoin>	
	{
		[PrimaryKey]
		[NewValue(NewValue.SpecialValue.Guid)]
		[IsRequired()]
		[NiceName("Phone Number Join")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Hidden()]
		[Disabled()]
		public System.Guid PhoneNumberJoinID {get; set;}
		
		[PicklistField( PicklistName = typeof(PhoneNumber.PhoneNumberPickList), Mode = PicklistMode.AsFinder, JITDisplayPropertyName = "PhoneNumberTitle" )]
		[ForeignKey( typeof( PhoneNumber ), "Number", "PhoneNumberTitle", "PhoneNumber" )]
		[IsRequired()]
		[NiceName("Phone Number")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid PhoneNumberID {get; set;}
		
		[PicklistField( PicklistName = typeof(PhoneNumberType.PhoneNumberTypePickList), Mode = PicklistMode.AsDropDownList )]
		[ForeignKey( typeof( PhoneNumberType ), "Title", "PhoneNumberTypeTitle", "Phone Number Type" )]
		[NewValue(NewValue.SpecialValue.GetDefaultFromForeignKey)]
		[IsRequired()]
		[NiceName("Phone Number Type")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid PhoneNumberTypeID {get; set;}
		
		[IsRequired()]
		[NiceName("Item Title")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public System.Guid ParentID {get; set;}
		
		[PicklistField( PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.AsReadOnly )]
		[ForeignKey( typeof( SystemClass ), "Title", "ParentSystemClassTitle", "Item Type" )]
		[IsRequired()]
		[NiceName("Item Type")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		public int ParentSystemClassID {get; set;}
		
		[NiceName("Note")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[StringLength(1000)]
		[Searchable()]
		[NewValue("")]
		public string Note {get; set;}
		
		[NiceName("Emergency")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes","No","unknown" )]
		[NewValue(true)]
		public bool Emergency {get; set;}
		
		[NiceName("Extension")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[StringLength(20)]
		[Searchable()]
		[NewValue("")]
		public string Extension {get; set;}
		
		[NiceName("Default")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[BoolDisplay("Yes","No","unknown")]
		[NewValue(false)]
		public bool Default {get; set;}
		
		[IsRequired()]
		[NiceName("Created")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Today)]
		[DatetimeDisplay( Display = DatetimeDisplayEnum.ShowDateTimeLongWithSeconds )]
		public DateTime Created {get; set;}
		
		[NiceName("Created By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Nullable<System.Guid> CreatedBy {get; set;}
		
		[IsRequired()]
		[NiceName("Modified")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		[NewValue(NewValue.SpecialValue.Today)]
		[DatetimeDisplay( Display = DatetimeDisplayEnum.ShowDateTimeLongWithSeconds )]
		public DateTime Modified {get; set;}
		
		[NiceName("Modified By")]
		[Sortable()]
		[DataField()]
		[DoNotEncode()]
		[Disabled()]
		public Nullable<System.Guid> ModifiedBy {get; set;}
		
		#region [ Truly Custom / App Specific Code ]
		public PhoneNumberJoin() : base(){}
		
		public PhoneNumberJoin(tw_PhoneNumberJoin obj) : base(obj){}
		
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// CommandTimeout is in seconds, so 36000 s allows a command to run for 10 hours.
			return new PlatformDataContext( GetConnectionString() ) { CommandTimeout = 36000 };
		}
		
		protected static PlatformDataContext NewDataContext {
			// Each access builds a new context, and callers must dispose it, as the using blocks
			// here do.
			get { return new PhoneNumberJoin().GetDataContext() as PlatformDataContext; }
		}
		
		public override int GetSystemClassId()
		{
			// This always throws, so callers must not rely on a SystemClassId for this type.
			throw new Exception("The type PhoneNumberJoin does not have its SystemClassId set!");
		}
		
		public override string SecurableName {
			get { return "PhoneNumberJoin"; }
		}
		#endregion
		#region [ App Logic ]
		public class App : GalsanexCrudApplicationLogic< PhoneNumberJoin, tw_PhoneNumberJoin, PhoneNumberJoin.Full, System.Guid, PhoneNumberJoin.App >
		{
			#region[ Local Constructor Interceptors ]
			
			/// <summary>
			/// Search for a PhoneNumberJoin records by ParentSystemClassID.
			/// Remember: if you want to add additional filters you can use the more
			///           direct syntax below by newing up a Galsanex.Common.Lib.QueryModifier
			///           object and pass it along to this method:
			/// 	var qm = new Galsanex.Common.Lib.QueryModifier();
			/// 	qm.AddColumnFilter( new Galsanex.Common.Lib.Linq.ColumnFilter( "YourFilterName", "System.Guid", YourFilterValue.ToString() ) )
			/// then use:
			/// 	GetByParentSystemClassID( yourFilterValue, qm );
			/// </summary>
			public static PagedResult<PhoneNumberJoin.Full> GetByParentSystemClassID( int ParentSystemClassID, QueryModifier modifier = null )
			{
				// The filter is added to the caller's modifier object, so reusing one modifier
				// across calls stacks the filters.
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter( new ColumnFilter( "ParentSystemClassID", "System.Int32", ParentSystemClassID.ToString() ) );
				return Search( modifier );
			}
				
			/// <summary>
			/// Create a new PhoneNumberJoin and assign it the ParentSystemClassID.
			/// </summary>
			public static PhoneNumberJoin NewWithParentSystemClassID( int ParentSystemClassID )
			{
				var local = New( new ParameterDictionary().AddTo( "ParentSystemClassID", ParentSystemClassID ) );
				return local;
			}
				
			/// <summary>
			/// Search for a PhoneNumberJoin records by PhoneNumberTypeID.
			/// Remember: if you want to add additional filters you can use the more
			///           direct syntax below by newing up a Galsanex.Common.Lib.QueryModifier
			///           object and pass it along to this method:
			/// 	var qm = new Galsanex.Common.Lib.QueryModifier();
			/// 	qm.AddColumnFilter( new Galsanex.Common.Lib.Linq.ColumnFilter( "YourFilterName", "System.Guid", YourFilterValue.ToString() ) )
			/// then use:
			/// 	GetByPhoneNumberTypeID( yourFilterValue, qm );
			/// </summary>
			public static PagedResult<PhoneNumberJoin.Full> GetByPhoneNumberTypeID( Guid PhoneNumberTypeID, QueryModifier modifier = null )
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter( new ColumnFilter( "PhoneNumberTypeID", "System.Guid", PhoneNumberTypeID.ToString() ) );
				return Search( modifier );
			}
				
			/// <summary>
			/// Create a new PhoneNumberJoin and assign it the PhoneNumberTypeID.
			/// </summary>
			public static PhoneNumberJoin NewWithPhoneNumberTypeID( Guid PhoneNumberTypeID )
			{
				var local = New( new ParameterDictionary().AddTo( "PhoneNumberTypeID", PhoneNumberTypeID ) );
				return local;
			}
				
			/// <summary>
			/// Search for a PhoneNumberJoin records by PhoneNumberID.
			/// Remember: if you want to add additional filters you can use the more
			///           direct syntax below by newing up a Galsanex.Common.Lib.QueryModifier
			///           object and pass it along to this method:
			/// 	var qm = new Galsanex.Common.Lib.QueryModifier();
			/// 	qm.AddColumnFilter( new Galsanex.Common.Lib.Linq.ColumnFilter( "YourFilterName", "System.Guid", YourFilterValue.ToString() ) )
			/// then use:
			/// 	GetByPhoneNumberID( yourFilterValue, qm );
			/// </summary>
			public static PagedResult<PhoneNumberJoin.Full> GetByPhoneNumberID( Guid PhoneNumberID, QueryModifier modifier = null )
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter( new ColumnFilter( "PhoneNumberID", "System.Guid", PhoneNumberID.ToString() ) );
				return Search( modifier );
			}
				
			/// <summary>
			/// Create a new PhoneNumberJoin and assign it the PhoneNumberID.
			/// </summary>
			public static PhoneNumberJoin NewWithPhoneNumberID( Guid PhoneNumberID )
			{
				var local = New( new ParameterDictionary().AddTo( "PhoneNumberID", PhoneNumberID ) );
				return local;
			}
				
			/// <summary>
			/// Create a new PhoneNumberJoin with the calling object's ParentID and ParentSystemClassID
			/// values assigned.
			/// </summary>
			public static PhoneNumberJoin New( Guid ParentID, int ParentSystemClassID )
			{
				// Parent fields are set after New, overriding any defaults it applies.
				var n = New();
				n.ParentID = ParentID;
				n.ParentSystemClassID = ParentSystemClassID;
				return n;
			}			
			
			/// <summary>
			/// Search for a PhoneNumberJoin records by ParentID.
			/// Remember: if you want to add additional filters you can use the more
			///           direct syntax below by newing up a Galsanex.Common.Lib.QueryModifier
			///           object and pass it along to this method:
			/// 	var qm = new Galsanex.Common.Lib.QueryModifier();
			/// 	qm.AddColumnFilter( new Galsanex.Common.Lib.Linq.ColumnFilter( "YourFilterName", "System.Guid", YourFilterValue.ToString() ) )
			/// then use:
			/// 	GetByParentID( yourFilterValue, qm );
			/// </summary>
			public static PagedResult<PhoneNumberJoin.Full> GetByParentID( Guid ParentID, QueryModifier modifier = null )
			{
				modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter( new ColumnFilter( "ParentID", "System.Guid", ParentID.ToString() ) );
				return Search( modifier );
			}
			#endregion
			
			/// <summary>
			/// Adds a PhoneNumberJoin for a parent object (e.g. Person) unless the phone number
			/// is already linked to that parent.
			/// </summary>
			public static ValidationResultCollection AddTo( Guid PhoneNumberID, Guid ParentID, int ParentSystemClassID, bool MakeDefault )
			{
				bool Searched = false;
				PagedResult<PhoneNumberJoin.Full> Results = GetByParentID( ParentID, null );
				
				if( null != Results && Results.TotalRecords > 0 )
				{
					foreach( PhoneNumberJoin.Full record in Results )
					{
						// Only the PhoneNumberID is compared. When the number is already linked,
						// MakeDefault is ignored and success is returned.
						if( record.PhoneNumberID == PhoneNumberID )
						{
							Searched = true;
							break;
						}
					}
				}

				if( !Searched )
				{
					var catalogRef = New( ParentID, ParentSystemClassID );
					catalogRef.PhoneNumberID = PhoneNumberID;
					catalogRef.Default = MakeDefault;
					return Update( catalogRef );
				}
				
				return ValidationResultCollection.Success;
			}
			
			/// <summary>
			/// Delete all child object PhoneNumberJoins by ParentID!
			/// </summary>
			public static ValidationResultCollection DeleteByParentID( Guid ParentID )
			{
				using( var trans = TransactionHelper.NewReadCommitted() )
				{
					var results = ValidationResultCollection.Success;
					var filters = GetByParentID( ParentID, null );
					
					if( filters != null ) 
					{
						foreach( var f in filters )
						{
							var delResults = Delete( f, true );
							results += delResults;
							// Deletion stops at the first failure, and trans.Complete is then
							// skipped for the whole call.
							if( !delResults.WasSuccessful ) break;
						}
					}
					
					if( results.WasSuccessful )
						trans.Complete();
					
					return results;
				}
			}
			
			/// <summary>
			/// Get a list of other records that this phone number is used by.
			/// </summary>
			public static List< AlsoUsedBy > GetAlsoUsedBy( Guid ParentID, Guid PhoneNumberID )
			{
				var AlsoUsedByList = new List< AlsoUsedBy >();
				var records = GetByPhoneNumberID( PhoneNumberID, new QueryModifier() );
				
				foreach( var record in records )
				{
					// The given parent is left out, so only other owners of the number are listed.
					if( record.ParentID != ParentID )
						AlsoUsedByList.Add( new AlsoUsedBy()
						{
							ParentID = record.ParentID,
							ParentSystemClassID = record.ParentSystemClassID,
							ParentTitle = record.ParentTitle,
							ParentSystemClassTitle = record.ParentSystemClassTitle
						});
					}
				
				return AlsoUsedByList;
			}
			
			/// <summary>
			/// Retrieves the default phone number composite for the parent object
			/// passed in.  Returns null if not found.
			/// </summary>
			public static PhoneNumberJoin.Composite GetDefaultForParent( Guid ParentID )
			{
				var qm = new QueryModifier();
				qm.AddColumnFilter( new ColumnFilter( "ParentID", "System.Guid", ParentID.ToString() ) );
				// Both filters must match. When more than one join for the parent is flagged
				// default, the first row returned wins.
				qm.AddColumnFilter( new ColumnFilter( "Default", "System.Boolean", "true" ) );
				
				var localsearch = SearchComposites( ParentID, qm );
				if( null != localsearch && localsearch.TotalRecords > 0 )
				{
					return localsearch.PagedData[ 0 ];
				}
				
				return null;
			}
			
			/// <summary>
			/// Sets the default phone number joinID for the parent object
			/// passed in.
			/// </summary>
			public static ValidationResultCollection SetDefaultFor( Guid ParentID, Guid PhoneNumberJoinID )
			{
				var obj = Get( PhoneNumberJoinID );
				
				// An unknown join key is not an error; success is returned and nothing changes.
				if( null != obj )
				{
					obj.Default = true;
					return Update( obj );
				}
				
				return ValidationResultCollection.Success;
			}
			
			/// <summary>
			/// Update the composite of both the phone number and the phone number join record.
			/// NOTE: THIS UPDATES FULL CORE FIELDS and assumes the PrimaryObject ID for tw_PhoneNumber
			///       is the same as PhoneNumberID in tw_PhoneNumberJoin as it currently is due to the
			///       design of the these objects.
			/// </summary>
			public static ValidationResultCollection Update( Composite comp )
			{
				var results = ValidationResultCollection.Success;
				using( var trans = TransactionHelper.NewReadCommitted() )
				{
					// The number is saved before the join, and the join only if that succeeded.
					// Target and Join must carry the same PhoneNumberID for the pair to stay
					// linked.
					results += PhoneNumber.App.Update( comp.Target );
					
					if( results.WasSuccessful )
					{
						results += PhoneNumberJoin.App.Update( comp.Join );
					}
					
					if( results.WasSuccessful )
						trans.Complete();
				}
				return results;
			}
			
			/// <summary>
			/// Grabs the composite canned search from
			/// this defined class and runs it.
			/// </summary>
			public static PagedResult<Composite> SearchComposites( Guid ParentID, QueryModifier modifier = null )
			{
				using( var ctx = NewDataContext )
				{
					// The ParentID restriction is added on top of whatever the modifier filters.
					var query = search_query_composite( ctx, modifier )
						.Where(s => s.ParentID == ParentID);
					// Apply runs inside the using block so the query is executed before the
					// context is disposed.
					return query.Apply( ctx, modifier );
				}
			}
			
			/// <summary>
			/// The search composite query. This is kicked off by calling
			/// AddColumnFilter and other things in the QueryModifier based
			/// on the arguments in the UI.
			/// 
			/// NOTE: Here is Where the .Select is done to limit the number of columns you
			/// return.  By default the query returns all fields which may or may not be
			/// a bad thing depending on what you're doing.
			/// </summary>
			public static IQueryable<Composite> search_query_composite( System.Data.Linq.DataContext ctx, QueryModifier modifier = null )
			{
				var query1 = search_query( ctx, modifier );
				var query2 = PhoneNumber.App.search_query( ctx, modifier );
				
				// This is an inner join on PhoneNumberID, so a join whose number is absent from
				// the phone number search drops out. The same modifier is passed to both searches.
				var queryc = query1.Join( query2, obj => obj.PhoneNumberID, t => t.PhoneNumberID, (obj, t) => new Composite() {
					PhoneNumberJoinID = obj.PhoneNumberJoinID,
					PhoneNumberID = obj.PhoneNumberID,
					PhoneNumberTypeID = obj.PhoneNumberTypeID,
					ParentID = obj.ParentID,
					ParentSystemClassID = obj.ParentSystemClassID,
					Note = obj.Note,
					Emergency = obj.Emergency,
					Extension = obj.Extension,
					Default = obj.Default,
					Created = obj.Created,
					CreatedBy = obj.CreatedBy,
					Modified = obj.Modified,
					ModifiedBy = obj.ModifiedBy,

					/* Additionals from this data class and other data classes will bubble
					 * down to the Composite object as well.
					 */
					Number = t.Number,
					DoNotPublish = t.DoNotPublish,
					Active = t.Active,

					ParentSystemClassTitle = obj.ParentSystemClassTitle,
					PhoneNumberTypeTitle = obj.PhoneNumberTypeTitle,
					PhoneNumberTitle = obj.PhoneNumberTitle,
					ParentTitle = obj.ParentTitle
				});
				
				return queryc;
			}
			
			/// <summary>
			/// Grabs the composite by the unique Guid key passed in.
			/// </summary>
			public static Composite Get( Guid PhoneNumberID, Guid ParentID )
			{
				var qm = new QueryModifier();
				qm.AddColumnFilter( new ColumnFilter( "ParentID", "System.Guid", ParentID.ToString() ) );
				qm.AddColumnFilter( new ColumnFilter( "PhoneNumberID", "System.Guid", PhoneNumberID.ToString() ) );
				using( var ctx = NewDataContext )
				{
					var query = search_query_composite( ctx, qm ).Select( s => s );
					return query.Apply( ctx, qm ).FirstOrDefault();
				}
			}
			
			/// <summary>
			/// Use this method to preload all the proper items so that they pertain to this object.
			/// </summary>
			public static Composite NewComposite( Guid ParentID, int ParentSystemClassID )
			{
				var number = PhoneNumber.App.New();
				var join = PhoneNumberJoin.App.New( ParentID, ParentSystemClassID );
				// The join takes the new number's generated key, which Update(Composite) relies on
				// to keep the pair linked.
				join.PhoneNumberID = number.PhoneNumberID;
				var c = new Composite( number, join );
				return c;
			}
			
			/// <summary>
			/// Same as NewComposite but fills in fields based on what it gets from the
			/// "From" parent object via ExpandsTrait.
			/// </summary>
			public static Composite NewComposite( Guid ParentID, int ParentSystemClassID, string From )
			{
				var composite = NewComposite( ParentID, ParentSystemClassID );
				// Without an ExpandsTrait on PhoneNumber, the composite is returned without
				// anything from From.
				var traitFrom = TraitAttribute.CreateOn<ExpandsTrait, PhoneNumber>( composite.Target );
				if( traitFrom != null )
					composite.ApplyDictionary( traitFrom.Expand( From ) );
				return composite;
			}
			
			public static ValidationResultCollection UpdateComposite( Composite obj )
			{
				using( var trans = TransactionHelper.NewReadCommitted() )
				{
					var pn = new PhoneNumber();
					// Both records are filled from the same flat composite, so the join's
					// PhoneNumberID is the composite's unless a similar number replaces it below.
					pn.CopyProperties( obj );
					var pnj = new PhoneNumberJoin();
					pnj.CopyProperties( obj );
					var result = ValidationResultCollection.Success;
					
					try{
						result += PhoneNumber.App.Update( pn );
					}
					catch( FoundSimilar s_ )
					{
						// A matching existing number takes over: the join is repointed to it and
						// result remains successful.
						pnj.PhoneNumberID = s_.SimilarObject.GetValue<Guid>( "PhoneNumberID" );
					}
					
					if( result.WasSuccessful )
						result += Update( pnj );
					
					// Nothing is completed unless both saves succeeded.
					if( result.WasSuccessful )
						trans.Complete();
					return result;
				}
			}
			
			/// <summary>
			/// Sets a phone number join as default and updates the database.
			/// </summary>
			public static ValidationResultCollection MakeDefault( Guid PhoneNumberJoinID )
			{
				var pnj = Get( PhoneNumberJoinID );
				pnj.Default = true;
				return Update( pnj );
			}
			
			/// <summary>
			/// Update the associated phone number join object while creating a BRAND NEW PHONE NUMBER
			/// if it doesn't already exist under the same number provided.
			/// </summary>
			public static ValidationResultCollection UpdateWithCreatePhoneNumber( Guid PrimaryKeyID, ParameterDictionary Changes )
			{
				// Changes carries either a PhoneNumber key or a raw number under
				// "PhoneNumberIDOrString". When that value is null or empty, the join is updated
				// with Changes as given.
				var idOrString = Changes.GetValueOr<string>( "PhoneNumberIDOrString", null );
				
				if( string.IsNullOrEmpty( idOrString ) )
				{
					return Update( PrimaryKeyID, Changes );
				}
				else
				{
					/* First we try to assume that the idOrString is the primary key index
					 * for PhoneNumber.  Notice that the exception is being eaten and that
					 * inside the catch we try to do a full phone number lookup/create if possible.
					 */
					try{
						// A string that parses as a Guid is taken as an existing PhoneNumber key.
						// Any parse failure falls into the catch, where the text is treated as a
						// number to look up or create.
						var phoneNumberID = new Guid( idOrString );
						Changes[ "PhoneNumberID" ] = phoneNumberID;
					}
					catch( Exception )
					{
						var newPhoneNumber = PhoneNumber.App.New();
						newPhoneNumber.Number = idOrString;
						// DoNotPublish defaults to true when Changes lacks it, so a created number
						// stays unpublished unless the caller says otherwise.
						newPhoneNumber.DoNotPublish = Changes.GetValueOr<bool>( "DoNotPublish", true );
						
						try{
							var r = PhoneNumber.App.Update( newPhoneNumber );
							// A failed save that throws nothing returns its results at once, so
							// the join is never pointed at an unsaved number.
							if( !r.WasSuccessful ) return r;
							Changes[ "PhoneNumberID" ] = newPhoneNumber.PhoneNumberID;
						}
						catch( FoundSimilar f )
						{
							// FoundSimilar means a matching number already exists, so the join is
							// linked to that record instead of a new one.
							Changes[ "PhoneNumberID" ] = f.SimilarObject.GetValue<Guid>( "PhoneNumberID" );
						}
					}
					
					/* Now we update the object using the PhoneNumberID resolved above! */
					return Update( PrimaryKeyID, Changes );
				}
			}
			
			/// <summary>
			/// Looks up a join by its parent and phone number.
			/// </summary>
			public static PhoneNumberJoin GetByParentIDAndPhoneNumberID( Guid ParentID, Guid PhoneNumberID )
			{
				using( var ctx = NewDataContext )
				{
					var query = from j in ctx.tw_PhoneNumberJoins 
						where j.PhoneNumberID == PhoneNumberID && j.ParentID == ParentID
						select new PhoneNumberJoin( j );
					// Returns null when the parent does not link this number.
					return query.FirstOrDefault();
				}
			}
			
			/// <summary>
			/// Replaces a join's associated phone number information with new phone number information.
			/// This will take the old join and delete it essentially replacing it in the database
			/// with the new phone number.
			/// </summary>
			public static ValidationResultCollection Replace( Guid ReplacePhoneNumberJoinID, PhoneNumber NewPhoneNumberInformation )
			{
				using( var trans = TransactionHelper.NewReadCommitted() )
				{
					var result = ValidationResultCollection.Success;
					var oldJoinRecord = Get( ReplacePhoneNumberJoinID );
					
					// An unknown join key changes nothing and returns success.
					if( null != oldJoinRecord )
					{
						// The replacement copies only the parent and the default flag from the old
						// join. Type, extension, note and emergency take the new-record defaults.
						var newJoinRecord = New();
						newJoinRecord.ParentID = oldJoinRecord.ParentID;
						newJoinRecord.ParentSystemClassID = oldJoinRecord.ParentSystemClassID;
						newJoinRecord.Default = oldJoinRecord.Default;
						
						var newPhoneNumber = PhoneNumber.App.New();
						newPhoneNumber.Number = NewPhoneNumberInformation.Number;
						newPhoneNumber.DoNotPublish = NewPhoneNumberInformation.DoNotPublish;
						
						try{
							// On FoundSimilar the existing number's key is reused and result stays
							// successful, so the new join is still created and the old one
							// deleted.
							result += PhoneNumber.App.Update( newPhoneNumber );
						}
						catch( FoundSimilar s_ )
						{
							newPhoneNumber.PhoneNumberID = s_.SimilarObject.GetValue<Guid>( "PhoneNumberID" );
						}
						
						if( result.WasSuccessful )
						{
							newJoinRecord.PhoneNumberID = newPhoneNumber.PhoneNumberID;
							result += Update( newJoinRecord );
						}
						
						// The old join is removed only after the new one saved, and all steps
						// share one transaction that is completed only on success.
						if( result.WasSuccessful )
							result += Delete( ReplacePhoneNumberJoinID, true );
					}
					
					if( result.WasSuccessful ) trans.Complete();
					return result;
				}
			}
			
			/// <summary>
			/// Moves phone number information from one parent object to another.
			/// </summary>
			public static ValidationResultCollection Move( Guid SourceParentID, Guid TargetParentID, int TargetParentSystemClassID )
			{
				ValidateParameter.EnsureGuidIsNotEmpty<AddressJoin.App>( SourceParentID, "SourceParentID", "Move", true );
				ValidateParameter.EnsureGuidIsNotEmpty<AddressJoin.App>( TargetParentID, "TargetParentID", "Move", true );
				var result = ValidationResultCollection.Success;
				var sourceJoins = GetByParentID( SourceParentID, null );
				
				if( null != sourceJoins && sourceJoins.Count > 0 )
				{
					/* STEP 1: Get the target parent's phone number associations (from the join table). */
					var targetJoins = GetByParentID( TargetParentID, null );
					
					/* STEP 2: Determine if the target parent needs to use the default phone number
					 * from the source (or if it is already set to default in the target destination).
					 */
					var targetJoinIsDefault = null != targetJoins ? targetJoins.Where( x => x.Default ).FirstOrDefault() : null;
					
					/* STEP 3: Loop over "add", or delete the original source's join records. */
					foreach( var join in sourceJoins )
					{
						// When the target already links this number, the source join is deleted
						// instead of moved, so the target does not get the same number twice.
						var targetJoin = null != targetJoins ? targetJoins.Where( x => x.PhoneNumberID == join.PhoneNumberID ).FirstOrDefault() : null;
						if( null == targetJoin )
						{
							// If the target already has a default, moved joins lose their flag so
							// the target's existing default is kept.
							if( null != targetJoinIsDefault ) join.Default = false;
							join.ParentID = TargetParentID;
							join.ParentSystemClassID = TargetParentSystemClassID;
							// Failures are added to result, but the loop keeps going over the
							// remaining joins.
							result += Update( join );
						}
						else
						{
							result += Delete( join, true );
						}
					}
				}
				
				return result;
			}
			
			/// <summary>
			/// Passes in the join's primary key and returns back a composite from the database.
			/// </summary>
			public static Composite GetComposite( Guid PhoneNumberJoinID )
			{
				using( var ctx = NewDataContext )
				{
					// This is an inner join, so the result is null when the join is missing or its
					// phone number row is.
					var query = ctx.tw_PhoneNumberJoins.Join( ctx.tw_PhoneNumbers, pj => pj.PhoneNumberID, p => p.PhoneNumberID, (pj, p) => new { pj, p } )
						.Where( h => h.pj.PhoneNumberJoinID == PhoneNumberJoinID )
						.Select(s => new Composite(s.p, s.pj));
					return query.FirstOrDefault();
				}
			}
			
			public static ValidationResultCollection UpdateCompositeFromMyAccount( Composite obj )
			{
				var result = ValidationResultCollection.Success;
				PhoneNumberJoin join = null;
				
				using( var trans = TransactionHelper.NewReadCommitted() )
				{
					var pn = new PhoneNumber();
					pn.CopyProperties( obj );
					join = new PhoneNumberJoin();
					join.CopyProperties( obj );
					
					try{
						result += PhoneNumber.App.Update( pn );
					}
					catch( FoundSimilar s_ )
					{
						join.PhoneNumberID = s_.SimilarObject.GetValue<Guid>( "PhoneNumberID" );
					}
					
					if( result.WasSuccessful )
						result += Update( join );
					
					if( result.WasSuccessful )
					{
						trans.Complete();
					}
				}
				
				// Alerts go out only after the transaction block has closed, and only on success.
				if( result.WasSuccessful )
				{
					// Both records are read back after the commit, so the alert receives the
					// stored state, including a number swapped in by FoundSimilar.
					var oldNumber = PhoneNumber.App.Get( join.PhoneNumberID );
					var oldJoin = PhoneNumberJoin.App.GetFull( join.PhoneNumberJoinID );
					
					MyAccountPhoneNumberChangeAlert.SendUpdateAlerts( true, oldNumber, null, oldJoin, null );
				}
				
				return result;
			}
			
			public static ValidationResultCollection DeleteForMyAccount( Guid PrimaryKeyID, bool Confirmed )
			{
				var result = ValidationResultCollection.Success;
				// The join is read before the delete, since it cannot be fetched afterwards. Only
				// the join is deleted, so its number can still be read for the alert.
				var oldJoin = PhoneNumberJoin.App.GetFull( PrimaryKeyID );
				result += Delete( PrimaryKeyID, Confirmed );
				
				if( result.WasSuccessful )
				{
					var oldNumber = PhoneNumber.App.Get( oldJoin.PhoneNumberID );
					MyAccountPhoneNumberChangeAlert.SendDeleteAlerts( oldNumber, oldJoin );
				}
				
				return result;
			}
			#region [ Custom Declarations ]
			
			#endregion
		}
		#endregion
	
		public class SystemFilters
		{
			#region[ Custom Declarations ]
			
			#endregion
		}
		
		#region [ Composit Object(s) ]
		[XmlType("PhoneNumberComposite",Namespace="https://www.vendor.example/schemas/PhoneNumberComposite")]
		public class Composite : Full, IComposite <PhoneNumber,PhoneNumberJoin>
		{
			public Composite () : base(){ }
			
			public Composite( tw_PhoneNumber obj, tw_PhoneNumberJoin join )
			{
				// Flat fields are copied first. Target and Join then hold the records themselves,
				// wrapped here from the data rows.
				ApplicationCommon.Apply(this,  obj, join );
				Target = new PhoneNumber( obj );
				Join = new PhoneNumberJoin( join );
			}
			
			public Composite( PhoneNumber obj, PhoneNumberJoin join )
			{
				ApplicationCommon.Apply(this,  obj, join );
				Target = obj;
				Join = join;
			}
			
			public PhoneNumber Target{get;set;}
			public PhoneNumberJoin Join {get;set;}

			public string Number {get;set;}
			public bool DoNotPublish {get;set;}
			public bool Active {get;set;}
		}
		#endregion
		#region [ CASCADING DELETE (ensure referential integrity!) ]
		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override ValidationResultCollection OnBeforeDelete( object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx  )
			{
				var result = ValidationResultCollection.Success;
				
				/* This class only handles cascade for this class type.  Make sure we should be 
				 * here and either do the delete, return the cascade deletion if not confirmed or
				 * just return the failure/success results.
				 */
				var obj = to_delete as PhoneNumberJoin;
				// Objects of other types pass through with success.
				if( null == obj ) return result;

				using( var trans = TransactionHelper.NewReadCommitted() )
				{
					var m = "";

					/* Final step is if confirmed is false and the results still don't have
					 * wasSuccess bool set to false, ensure that the results return back some further
					 * caution to the user if they (in code) don't decide how to catch this.
					 */
					if( !String.IsNullOrEmpty( m ) && result.WasSuccessful )
						result.AddResult( 
							new ValidationResult(){
								ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
								Message = "Are you sure you want to delete this record?<br/><br/>" + 
									m
							} 
						);
					
					if( result.WasSuccessful )
						trans.Complete();
					
					return result;
				}
			}
		}
		#endregion
		#region [ Full Object ]
		/// <summary>
		/// Full Object
		/// </summary>
		[XmlType("PhoneNumberJoinFull",Namespace="https://www.vendor.example/schemas/PhoneNumberJoinFull")]
		public class Full : PhoneNumberJoin, IExtend <PhoneNumberJoin,Full>
		{
			public Full() : base(){ }
			
			public Full( object obj ){ ApplicationCommon.Apply(this,  obj ); }
			
			public Full( object[] args ){ ApplicationCommon.Apply(this,  args ); }
			#region [ custom Static Methods ]
			
			#endregion
			#region [ custom Constructors ]
			
			#endregion
			
			[DataField]
			[NiceName("Type of Parent")]
			public string ParentSystemClassTitle {get;set;}

			[DataField]
			public string PhoneNumberTypeTitle {get;set;}

			[DataField]
			[NiceName("Phone Number")]
			public string PhoneNumberTitle {get;set;}

			[DataField]
			[NiceName("Parent")]
			public string ParentTitle {get;set;}
			#region [ custom Members ]
			
			#endregion
		}
		#endregion
		
		public class PhoneNumberJoinPickList : PickList
		{
			public override List<PickListItem> GetItems( object key )
			{
				var r = new List<PickListItem>();
				// Items are sorted and labelled by Note and keyed by PhoneNumberJoinID.
				var modifier = QueryModifier.EnsureDefaultSorting( null, "Note" );
				var results = null as PagedResult<PhoneNumberJoin.Full>;
				var valid = true;
				
				/* You have the ability to do filtering up here to the QueryModifier
				 * if you have additional where parameters, you can pass them in
				 * via the "key" object.  Just cast it as a Dictionary< string, object >
				 * an if it is not null, you can be sure you have a good "Key" object
				 * from the PicklistField associated where you're using this pick
				 * list field.
				 */
				var mapped = key as ParameterDictionary ?? new ParameterDictionary();
				
				if( valid )
					results = PhoneNumberJoin.App.Search( modifier );
				
				/* If we have bad input for whatever reason
				 * just leave it at that (user didn't pass
				 * in a valid Key object). Tell the DropDownList
				 * that we're none whatsoever.
				 */
				if( null == results || results.TotalRecords == 0 )
				{
					// An empty search yields one placeholder item with a null value rather than an
					// empty list.
					return new List<PickListItem>{new PickListItem( "None to display", null )};
				}
				
				foreach( var num in results )
					r.Add( new PickListItem( num.Note.ToString(), num.PhoneNumberJoinID.ToString() ) );
				
				return r;
			}

			public override Type OperatingOnType {
				get { return typeof(PhoneNumberJoin); }
				// Assignments are ignored, so the type stays fixed.
				set { /* don't do anything - already set from attribute expansion / partial classes */ }
			}

			public override Type FinderType {
				get { return typeof(Galsanex.Platform.Application.Views.PhoneNumberJoinView); }
			}
		}
	}
	#endregion
}

#pragma warning restore 1591
