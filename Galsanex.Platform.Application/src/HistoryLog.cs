/*
 * Stores one audit entry per change: the user, the change code, when it happened, the table, the
 * primary key value, the changed data as JSON, and the IP address. App adds a computed
 * TableDisplay column, a lookup of entries by record key, and distinct-value lists of users,
 * change codes and tables for filters. CascadingDelete refuses deletion while ActivityLog rows
 * reference the entry. Full carries extra display-only properties. HistoryLogPickList lists
 * entries by user name.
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
using System.Data;
using System.Data.Linq;
using System.Web.Security;
using Newtonsoft.Json;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
	[NoHistoryLogging]
	[GenerateOrder("HistoryLogID"
					,"UserID"
					,"UserName"
					,"ChangeCode"
					,"OccurredOn"
					,"Table"
					,"PrimaryKeyValue"
					,"ChangedDataJSON"
					,"ParentID"
					,"IPAddress"
	)]
	[HistoryLog.CascadingDelete]
	public class HistoryLog : GalsanexPlatformObject<HistoryLog, tw_HistoryLog>
	{
		[PrimaryKey]
		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[Hidden]
		[Disabled]
		[NiceName( "History Log" )]
		[NewValue( NewValue.SpecialValue.NewGuid )]
		public System.Guid HistoryLogID { get; set; }

		[Sortable]
		[DataField]
		[DoNotEncode]
		[NiceName( "User" )]
		public System.Guid UserID { get; set; }

		[Sortable]
		[DataField]
		[DoNotEncode]
		[NiceName( "User Name" )]
		public System.String UserName { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NiceName( "Change Code" )]
		[NewValue( "" )]
		public System.String ChangeCode { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateMonthYear)]
		[NiceName( "Occurred On" )]
		[NewValue( NewValue.SpecialValue.Now )]
		public System.DateTime OccurredOn { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(255)]
		[Searchable]
		[NiceName( "Table" )]
		[NewValue( "" )]
		public System.String Table { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(100)]
		[Searchable]
		[NiceName( "Primary Key Value" )]
		[NewValue( "" )]
		public System.String PrimaryKeyValue { get; set; }

		[Searchable]
		[DataField]
		[DoNotEncode]
		[NiceName( "Changed DataJSON" )]
		public System.String ChangedDataJSON { get; set; }

		[Sortable]
		[DataField]
		[DoNotEncode]
		[NiceName( "Item Title" )]
		public System.String ParentID { get; set; }

		[IsRequired]
		[Sortable]
		[DataField]
		[DoNotEncode]
		[StringLength(50)]
		[Searchable]
		[NiceName( "IP Address" )]
		[NewValue( "" )]
		public System.String IPAddress { get; set; }


		public HistoryLog() : base()
		{
		}

		public HistoryLog( tw_HistoryLog obj ) : base( obj )
		{
		}
		
		public override System.Data.Linq.DataContext GetDataContext()
		{
			// Each call returns a new context with a 36000-second (ten-hour) command timeout. The
			// caller disposes it.
			return new PlatformDataContext( GetConnectionString() ){ CommandTimeout = 36000 };
		}

		/// <summary>
		/// A throwaway instance exists only to reach GetDataContext. All static helpers below
		/// dispose the context through using.
		/// </summary>
		protected static PlatformDataContext NewDataContext => new HistoryLog().GetDataContext() as PlatformDataContext;

		public override int GetSystemClassId()
		{
			throw new Exception( "The type HistoryLog does not have its SystemClassId set!" );
		}

		public override string SecurableName => "HistoryLog";
		
		
		public class App : GalsanexCrudApplicationLogic<HistoryLog, tw_HistoryLog, HistoryLog.Full, System.Guid, HistoryLog.App>
		{
			public override Dictionary<string, Expression<Func<tw_HistoryLog, object>>> AdditionalSelections( DataContext Context )
			{
				var additionalSelections = new Dictionary<string, Expression<Func<tw_HistoryLog, object>>>();
				
				// Adds a computed "TableDisplay" value, which shares its name with
				// Full.TableDisplay. Replace strips every "tw_", not only a leading one; for
				// example, "tw_Person" becomes "Person".
				additionalSelections.Add( "TableDisplay", x => x.Table.Replace("tw_", "") );
				
				
				return additionalSelections;
			}
			
			public static PagedResult<HistoryLog.Full> GetForParent( System.Guid PrimaryKeyID, QueryModifier modifier )
			{
				ValidateParameter.EnsureGuidIsNotEmpty<App>( PrimaryKeyID, "PrimaryKeyID", "GetForParent", true );
				
				// When a modifier is passed in, that same object gets the new column filter. A
				// caller that reuses its modifier therefore keeps piling up PrimaryKeyValue
				// filters.
				QueryModifier _modifier = modifier ?? new QueryModifier();
				// Matches PrimaryKeyValue against the guid's string form, using the "System.Guid"
				// type name the ColumnFilter expects.
				_modifier.AddColumnFilter( new ColumnFilter( "PrimaryKeyValue", "System.Guid", PrimaryKeyID.ToString() ) );
				return Search( _modifier );
			}
			
			#region Picklist Interface
			public static List<MembershipUser> GetUniqueUsers()
			{
				var results = new List<MembershipUser>();
				// Loads every membership user, then keeps only those whose id appears among the
				// distinct UserIDs in the log.
				var users = System.Web.Security.Membership.GetAllUsers();
				var userIDs = new List<System.Guid>();

				using( var ctx = NewDataContext )
					userIDs = ctx.tw_HistoryLogs.Select( x => x.UserID ).Distinct().ToList();
				
				foreach( MembershipUser user in users )
				{
					// ProviderUserKey must print as a guid string, or the Guid constructor throws.
					// List.Contains is a linear scan, so the work grows with users times distinct
					// ids.
					if( userIDs != null && userIDs.Contains( new System.Guid( user.ProviderUserKey.ToString() ) ) )
						results.Add( user );
				}

				// Results are ordered by UserName in memory, after filtering.
				var sortedList = results.OrderBy( x => x.UserName ).ToList();
				return sortedList;
			}

			public static List<string> GetUniqueChangeCodes()
			{
				var results = new List<String>();
				using( var ctx = NewDataContext )
				{
					// Distinct and OrderBy both run in SQL, and ToList reads the rows before the
					// context is disposed.
					results = ctx.tw_HistoryLogs.Select( x => x.ChangeCode ).Distinct().OrderBy( x => x ).ToList();
				}
				
				return results;
			}

			public static List<string> GetUniqueTables()
			{
				var results = new List<String>();
				using( var ctx = NewDataContext )
				{
					// Same pattern as the change codes, but over Table, so names keep their "tw_"
					// prefix here.
					results = ctx.tw_HistoryLogs.Select( x => x.Table ).Distinct().OrderBy( x => x ).ToList();
				}
				
				return results;
			}
			#endregion
		}
		
		
		public class SystemFilters
		{
		}

		public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
		{
			public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnBeforeDelete( object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx )
			{
				// Non-HistoryLog objects pass through as success without any checks.
				var results = ValidationResultCollection.Success;
				var item = to_delete as HistoryLog;
				if( item == null )
					return results;
				
				// The scope is completed only when no blocking result was added, so a refused
				// delete rolls back when it is disposed.
				using( var scope = TransactionHelper.NewReadCommitted() )
				 {
					string pleaseConfirm = "";	
				
					// look for all 
					// 	tw_ActivityLogs
					var tw_ActivityLogsExist = ActivityLog.App.GetByHistoryLogID( item.HistoryLogID );
					// A null lookup makes the ?. comparison false, so it does not block. Any
					// positive count adds one Exception result with that count.
					if( tw_ActivityLogsExist?.TotalRecords > 0 )
						results += ValidationResult.Exception($"Cannot delete because <b>{tw_ActivityLogsExist.TotalRecords}</b> Activity Logs are using this History Logs for History Log");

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

		[XmlType("HistoryLogFull", Namespace = @"https://www.schemas.example/schemas/HistoryLogFull" )]
		public class Full : HistoryLog, IExtend<HistoryLog, HistoryLog.Full>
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

			/// <summary>
			/// Of the four extra properties, only ParentTitle carries DataField. The other three
			/// are plain settable properties.
			/// </summary>
			[DataField]
			[NiceName("Parent")]
			public string ParentTitle { get; set; }
			
			public string Username { get; set; }
			
			public string TableDisplay { get; set; }
			
			public string CurrentValues { get; set; }

		}
		
		public class HistoryLogPickList : PickList
		{
			public override List<PickListItem> GetItems( object key )
			{
				var options = new List<PickListItem>();

				// Set the query modifier for the result set
				var modifier = QueryModifier.EnsureDefaultSorting( null, "UserName" );
				PagedResult<HistoryLog.Full> results = null;
				
				// Check for arguments passed in as a ParameterDictionary
				var parameters = key as ParameterDictionary ?? new ParameterDictionary();
				if( parameters != null )
				{ 
				}
				
				results = HistoryLog.App.Search( modifier );
				
				
				// A null or empty search still returns one "None to display" item.
				if( results == null || results.TotalRecords == 0 )
					return new List<PickListItem>(){ new PickListItem( "None to display" ) };

				foreach( var item in results )
					options.Add( new PickListItem( item.UserName ?? "", item.HistoryLogID.ToString() ) );
				
				return options;
			}
			
			public override Type OperatingOnType { get => typeof( HistoryLog ); set { } }
			
			public override Type FinderType { get => typeof( HistoryLogView ); }
		}
	}
}
