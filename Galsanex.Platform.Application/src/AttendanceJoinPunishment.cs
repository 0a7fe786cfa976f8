using System;
using System.Data.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
	/// <summary>
	/// Generic business object for AttendanceJoinPunishment in table tw_AttendanceJoinPunishment
	/// </summary>
	[AttendanceJoinPunishment.CascadingDelete]
	public class AttendanceJoinPunishment : GalsanexPlatformObject<AttendanceJoinPunishment, tw_AttendanceJoinPunishment>
	{	
			/// <summary>
			/// gets or sets AttendanceJoinPunishmentID
			/// </summary>
		    [PrimaryKey]
		    [NewValue( NewValue.AUTO_GUID )]
		    [IsRequired]
			[NiceName( "Attendance Join Punishment" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public System.Guid AttendanceJoinPunishmentID { get; set; }

			/// <summary>
			/// gets or sets AttendanceID
			/// </summary>
			[PicklistField(PicklistName = typeof(Attendance.AttendancePickList), Mode = PicklistMode.Dropdown)]
			[ForeignKey(typeof(Attendance), "AttendanceID", "AttendanceTitle", "Attendance")]
		    [IsRequired]
			[NiceName( "Attendance" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public System.Guid AttendanceID { get; set; }

			/// <summary>
			/// gets or sets PunishmentID
			/// </summary>
			[PicklistField(PicklistName = typeof(Punishment.PunishmentPickList), Mode = PicklistMode.Dropdown)]
			[ForeignKey(typeof(Punishment), "Reason", "PunishmentTitle", "Discipline")]
		    [IsRequired]
			[NiceName( "Discipline" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public System.Guid PunishmentID { get; set; }

			/// <summary>
			/// gets or sets IsClosed
			/// </summary>
		    [IsRequired]
			[NewValue( true )]
			[NiceName( "Is Closed" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay( "Yes", "No", "unknown" )]
			public bool IsClosed { get; set; }

			/// <summary>
			/// gets or sets Mute
			/// </summary>
		    [IsRequired]
			[NewValue( true )]
			[NiceName( "Mute" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay( "Yes", "No", "unknown" )]
			public bool Mute { get; set; }

			/// <summary>
			/// gets or sets Created
			/// </summary>
		    [IsRequired]
		    [NewValue( NewValue.NOW )]
			[NiceName( "Created" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTimeWithDayOfTheWeek)]
			[Disabled]
			public DateTime Created { get; set; }

			/// <summary>
			/// gets or sets CreatedBy
			/// </summary>
			[NiceName( "Created By" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public System.Guid? CreatedBy { get; set; }

			/// <summary>
			/// gets or sets Modified
			/// </summary>
		    [IsRequired]
		    [NewValue( NewValue.NOW )]
			[NiceName( "Modified" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.FullDateTimeWithDayOfTheWeek)]
			[Disabled]
			public DateTime Modified { get; set; }

			/// <summary>
			/// gets or sets ModifiedBy
			/// </summary>
			[NiceName( "Modified By" )]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public System.Guid? ModifiedBy { get; set; }
	
		/// <summary>
		/// Parameterless constructor
		/// </summary>
		public AttendanceJoinPunishment() : base() { }

		/// <summary>
		/// Constructor to create a new AttendanceJoinPunishment from an existing tw_AttendanceJoinPunishment
		/// </summary>
		public AttendanceJoinPunishment(tw_AttendanceJoinPunishment obj) : base(obj) { }

		/// <summary>
		/// Gets or creates a DataContext specific to persistence framework in use
		/// </summary>
		/// <returns>DataContext</returns>
		public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 lets a single command run for up to 10 hours
            // before ADO.NET gives up.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Gets a new PlatformDataContext
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get
            {
		        // GetDataContext is an instance method, so a throwaway instance is created only to
		        // reach it. The `as` cast yields null if an override ever returns a context that
		        // is not a PlatformDataContext.
		        return new AttendanceJoinPunishment().GetDataContext() as PlatformDataContext;
            }
        }
        
        /// <summary>
        /// Gets the SystemClassId
        /// </summary>
        /// <returns></returns>
        public override int GetSystemClassId()
        {
            // This always throws, so any path that asks this type for its SystemClassId fails at
            // run time.
            throw new System.Exception("The type AttendanceJoinPunishment does not have its SystemClassId set!");
        }

		/// <summary>
		/// Gets the name of this type (AttendanceJoinPunishment) as a string.
		/// </summary>	
        public override string SecurableName
        {
            // This is a fixed literal, so renaming the class leaves the securable name unchanged.
            get { return "AttendanceJoinPunishment"; }
        }

        /// <summary>
        /// This object's app (always for the current type)
        /// </summary>
	    public class App : GalsanexCrudApplicationLogic<AttendanceJoinPunishment, tw_AttendanceJoinPunishment, Full, Guid, App>
	    {

		    /// <summary>
		    /// Gets a PagedResult of Full DTO's matching the input parameter
		    /// </summary>
		    /// <param name="PunishmentID">Guid value the DTO's PunishmentID value should equal to be included in the result</param>
		    /// <param name="modifier">Optional QueryModifier to alter the SQL or LINQ query statement that is generated before it is executed</param>
		    /// <returns>PagedResult of Full DTO's</returns>
		    public static PagedResult<Full> GetByPunishmentID( Guid PunishmentID, QueryModifier modifier  )
		    {
			    // When the caller passes a modifier, the filter is added to that same object, not
			    // to a copy.
			    modifier = modifier ?? new QueryModifier();
				// The Guid is passed as text in its default hyphenated form, and "System.Guid"
				// names the column type for the filter.
				modifier.AddColumnFilter(new ColumnFilter("PunishmentID", "System.Guid", PunishmentID.ToString()));
			    return Search( modifier );
		    }
		    

		    /// <summary>
		    /// Gets a new AttendanceJoinPunishment with a specific PunishmentID
		    /// </summary>
		    public static AttendanceJoinPunishment NewWithPunishmentID( Guid PunishmentID  )
		    {
				// Only PunishmentID is preset here. AttendanceID stays unset although it is marked
				// IsRequired.
				var ret = New( new ParameterDictionary().AddTo("PunishmentID", PunishmentID));
				return ret;
		    }
		    /// <summary>
		    /// Gets a PagedResult of Full DTO's matching the input parameter
		    /// </summary>
		    /// <param name="AttendanceID">Guid value the DTO's AttendanceID value should equal to be included in the result</param>
		    /// <param name="modifier">Optional QueryModifier to alter the SQL or LINQ query statement that is generated before it is executed</param>
		    /// <returns>PagedResult of Full DTO's</returns>
		    public static PagedResult<Full> GetByAttendanceID( Guid AttendanceID, QueryModifier modifier  )
		    {
			    // When the caller passes a modifier, the AttendanceID filter is added to that same
			    // object, as in GetByPunishmentID.
			    modifier = modifier ?? new QueryModifier();
				modifier.AddColumnFilter(new ColumnFilter("AttendanceID", "System.Guid", AttendanceID.ToString()));
			    return Search( modifier );
		    }
		    

		    /// <summary>
		    /// Gets a new AttendanceJoinPunishment with a specific AttendanceID
		    /// </summary>
		    public static AttendanceJoinPunishment NewWithAttendanceID( Guid AttendanceID  )
		    {
				// Only AttendanceID is preset here. PunishmentID stays unset although it is marked
				// IsRequired.
				var ret = New( new ParameterDictionary().AddTo("AttendanceID", AttendanceID));
				return ret;
		    }
		}	
		/// <summary>
		/// System filters for AttendanceJoinPunishment
		/// </summary>
		public class SystemFilters
		{
			/// <summary>
			/// Parameterless Constructor
			/// </summary>
			public SystemFilters(){}
		}
		
		/// <summary>
		/// Before Delete Event
		/// </summary>
		public class CascadingDelete : Common.Lib.Application.CascadingDelete
		{
			
			/// <summary>
			/// OnBeforeDelete
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				// The result starts as success, so an object of another type passes through with
				// no results added.
				var ret = ValidationResultCollection.Success;
				var me = to_delete as AttendanceJoinPunishment;
				if (me == null) return ret;

				// Complete is reached only while every result is successful. Leaving the using
				// block without it does not commit the scope.
				using (var scope = TransactionHelper.NewReadCommitted())
				{
					var confirmation = "";					
					if( !String.IsNullOrEmpty(confirmation) && ret.WasSuccessful )
						ret.AddResult(new ValidationResult {ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + confirmation});
					if( ret.WasSuccessful )
						scope.Complete();
					return ret;
				}
			}
		}
		#region Full

		/// <summary>
		/// A version of AttendanceJoinPunishment with number of extended thats youre free to modify in the presentation layer
		/// </summary>
		[XmlType("AttendanceJoinPunishmentFull", Namespace = "https://www.jalmevo.com/schemas/AttendanceJoinPunishmentFull")]
		public class Full : AttendanceJoinPunishment, IExtend<AttendanceJoinPunishment, Full>
		{
			/// <summary>
			/// gets or sets PunishmentTitle
			/// </summary>	
			[DataField]
			[NiceName( "Discipline" )]
			public string PunishmentTitle { get; set; }

			/// <summary>
			/// gets or sets AttendanceTitle
			/// </summary>	
			[DataField]
			[NiceName( "Attendance" )]
			public string AttendanceTitle { get; set; }

			/// <summary>
			/// gets or sets Punishment
			/// </summary>	
			public Punishment.Full Punishment { get; set; }

		    #region Constructors
			/// <summary>
			/// Default constructor for Full.
			/// </summary>
			public Full() : base() { }

			/// <summary>
			/// Creates a new Full, taking properties from obj to set its own.
			/// </summary>
			/// <param name="obj">Object who's properties to use to populate the new Full</param>
		    public Full(object obj) { ApplicationCommon.Apply(this, obj); }

		    /// <summary>
		    /// Creates a new Full, taking properties from obj to set its own.
		    /// </summary>
		    /// <param name="args">Array of arbitrary objects who's properties to use to populate this Full</param>
		    public Full(object[] args) { ApplicationCommon.Apply(this, args);}
		    #endregion
		}

		/// <summary>
        /// A pick list suitable for AttendanceJoinPunishment.
        /// </summary>
        public class AttendanceJoinPunishmentPickList : Common.Admin.Views.PickList
        {
            /// <summary>
            /// Gets a list of PickListItems from PickList
            /// </summary>
            /// <param name="key">Optional ParameterDictionary of search values</param>
            /// <returns>A list of PickListItems</returns>
            public override List<PickListItem> GetItems(object key)
            {
                var items = new List<PickListItem>();
                // Default sorting on the primary key keeps the item order stable between calls.
                var modifier = QueryModifier.EnsureDefaultSorting(null, "AttendanceJoinPunishmentID");
				PagedResult<AttendanceJoinPunishment.Full> ClosedJoinPunishmentViewAttendanceJoinPunishmentList = null;
				var found = true;

		        // A null key, or a key that is not a ParameterDictionary, is treated as an empty
		        // dictionary. No search is then added and every record is listed.
		        var arg = key as ParameterDictionary ?? new ParameterDictionary();

                if( arg != null && arg.ContainsKey( "AttendanceJoinPunishmentID" ) )
                {
					var AttendanceJoinPunishmentIDValue = arg[ "AttendanceJoinPunishmentID" ];
					// A present but null ID value is ignored rather than searched for as text.
					if (AttendanceJoinPunishmentIDValue != null) modifier.AddSearch("AttendanceJoinPunishmentID", AttendanceJoinPunishmentIDValue.ToString());
				}

				if( found ) ClosedJoinPunishmentViewAttendanceJoinPunishmentList = AttendanceJoinPunishment.App.Search( modifier ); 
				// An empty result returns one placeholder item whose value is null, not an empty
				// list. Callers always get at least one item.
				if ( ClosedJoinPunishmentViewAttendanceJoinPunishmentList ==null || ClosedJoinPunishmentViewAttendanceJoinPunishmentList.TotalRecords == 0 )
					return new List<PickListItem>() { new PickListItem("None to display", null) };

                // Both the text and the value are the record's own ID string, so the list shows
                // Guids rather than attendance or discipline titles.
                foreach (var ClosedJoinPunishmentViewAttendanceJoinPunishmentItem in ClosedJoinPunishmentViewAttendanceJoinPunishmentList) 
					items.Add( new PickListItem( Convert.ToString( ClosedJoinPunishmentViewAttendanceJoinPunishmentItem.AttendanceJoinPunishmentID ), Convert.ToString( ClosedJoinPunishmentViewAttendanceJoinPunishmentItem.AttendanceJoinPunishmentID ) ));	
				
                return items;
            }
            /// <summary>
			/// Gets or sets the type that this PickList operates on
			/// </summary>
			public override Type OperatingOnType
		    {
				get { return typeof(AttendanceJoinPunishment); }
				// Assignments are discarded; the getter always reports AttendanceJoinPunishment.
				set { }
		    }
		
			/// <summary>
			/// Gets the type of Finder that this PickList is designed for.
			/// </summary>
			public override Type FinderType { get { return typeof(AttendanceJoinPunishmentView); }}
		}

		#endregion
	}
}
