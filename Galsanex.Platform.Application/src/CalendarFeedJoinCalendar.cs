/*
 * Stores and manages rows that link a calendar feed to a calendar, backed by the
 * tw_CalendarFeedJoinCalendar table. The main class holds the mapped columns as attributed
 * properties. App adds search and creation helpers for each foreign key, plus
 * ReconcileForCalendarFeed, which replaces a feed's whole set of calendar links inside one
 * transaction. Full adds the two foreign titles for display, the picklist turns search results
 * into ID items, and the cascading-delete hook runs before a row is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
namespace Galsanex.Platform.Application
{
    /////////////////////////////////////////////////////////////////////////////////////
	// MAIN OBJECT CLASS
	/////////////////////////////////////////////////////////////////////////////////////
	[CascadingDelete]
    public class CalendarFeedJoinCalendar : GalsanexPlatformObject<CalendarFeedJoinCalendar, tw_CalendarFeedJoinCalendar>
    {
        /// <summary>
        /// Primary key of the link row. It is hidden and disabled in forms, and a new object starts
        /// with a temporary ID from the NewValue attribute rather than one the user enters.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewTempID)]
		[IsRequired]
        [NiceName("Calendar Feed Join Calendar")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid CalendarFeedJoinCalendarID { get;set; }

        /// <summary>
        /// Required reference to the feed. The ForeignKey attribute names Title as the display
        /// column and CalendarFeedTitle as the Full property that receives it, and forms offer
        /// feeds through a drop-down.
        /// </summary>
        [PicklistField( PicklistName = typeof( CalendarFeed.CalendarFeedPickList ), Mode = PicklistMode.DropDown )]
        [ForeignKey( typeof( CalendarFeed ), "Title", "CalendarFeedTitle", "Calendar Feed" )]
		[IsRequired]
        [NiceName("Calendar Feed")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid CalendarFeedID { get;set; }

        /// <summary>
        /// Required reference to the linked calendar, whose title lands in CalendarTitle on Full.
        /// </summary>
        [PicklistField( PicklistName = typeof( Calendar.CalendarPickList ), Mode = PicklistMode.DropDown )]
        [ForeignKey( typeof( Calendar ), "Title", "CalendarTitle", "Calendar" )]
		[IsRequired]
        [NiceName("Calendar")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid CalendarID { get;set; }

		/// <summary>
		/// Set when a new object is made, and disabled so forms cannot change it.
		/// </summary>
		[IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewDateTimeOffset)]
		public System.DateTime Created { get;set; }

        /// <summary>
        /// Unlike Created, this has no IsRequired or NewValue attribute, so it can stay null.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? CreatedBy { get;set; }

		[IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.NewDateTimeOffset)]
		public System.DateTime Modified { get;set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public System.Guid? ModifiedBy { get;set; }

        #region Class Constructors
        public CalendarFeedJoinCalendar(){}
        public CalendarFeedJoinCalendar(tw_CalendarFeedJoinCalendar obj) : base(obj) {}
        #endregion

        /// <summary>
        /// Each call opens a new PlatformDataContext on this class's connection string.
        /// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours.
        /// The caller owns the context and disposes it, as ReconcileForCalendarFeed does with
        /// using.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext() { return new PlatformDataContext( GetConnectionString() ) { CommandTimeout = 36000 }; }
        /// <summary>
        /// Builds a throwaway instance only to reach the instance method GetDataContext, so every
        /// read of this property returns a separate context.
        /// </summary>
        protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext { get { return new CalendarFeedJoinCalendar().GetDataContext() as PlatformDataContext; } }

		/// <summary>
		/// Throws on every call, so no system class ID is available for this type.
		/// </summary>
		public override int GetSystemClassId() { throw new Exception("The type CalendarFeedJoinCalendar does not have its SystemClassId set!"); }
		public override string SecurableName { get { return "CalendarFeedJoinCalendar"; } }
        // OBJECT APPLICATION CLASS
        /////////////////////////////////////////////////////////////////////////////////////
		public class App : GalsanexCrudApplicationLogic<CalendarFeedJoinCalendar, tw_CalendarFeedJoinCalendar, Full, System.Guid, App>
        {
             #region Foreign Key Methods
                #region GetByCalendarFeedID
                        /// <summary>
                        /// Adds an equality filter on the string form of CalendarFeedID to the
                        /// given modifier, or to a new one, then runs the base Search. A modifier
                        /// passed in by the caller still carries the added filter after the call.
                        /// </summary>
                        public static PagedResult<Full>GetByCalendarFeedID(System.Guid CalendarFeedID, QueryModifier modifier = null)
			        {
				        if (modifier == null) modifier = new QueryModifier();
				        modifier.AddColumnFilter(new ColumnFilter("CalendarFeedID", "System.Guid", CalendarFeedID.ToString()));
				        return Search(modifier);
			        }
			        /// <summary>
			        /// Returns an unsaved object from the base New with CalendarFeedID preset. The
			        /// caller still sets CalendarID and saves it.
			        /// </summary>
			        public static CalendarFeedJoinCalendar NewWithCalendarFeedID(System.Guid CalendarFeedID)
			        {
				        var obj = New(new ParameterDictionary{{"CalendarFeedID", CalendarFeedID}});
				        return obj;
			        }
                    #endregion
                        #region GetByCalendarID
                        /// <summary>
                        /// Works like GetByCalendarFeedID, but filters the link rows on CalendarID.
                        /// </summary>
                        public static PagedResult<Full>GetByCalendarID(System.Guid CalendarID, QueryModifier modifier = null)
			        {
				        if (modifier == null) modifier = new QueryModifier();
				        modifier.AddColumnFilter(new ColumnFilter("CalendarID", "System.Guid", CalendarID.ToString()));
				        return Search(modifier);
			        }
			        public static CalendarFeedJoinCalendar NewWithCalendarID(System.Guid CalendarID)
			        {
				        var obj = New(new ParameterDictionary{{"CalendarID", CalendarID}});
				        return obj;
			        }
                    #endregion
            #endregion

            
			#region Non-standard methods
			/// <summary>
			/// Makes the feed's links match the list exactly: it deletes every existing row for the
			/// feed, then inserts one row per ID. For example, a feed linked to A and B that is
			/// reconciled with [B, C] loses both rows and gains new rows for B and C, with new IDs.
			/// An empty list leaves the feed with no links, and a repeated ID gives repeated rows.
			/// </summary>
			public static ValidationResultCollection ReconcileForCalendarFeed(System.Guid CalendarFeedID, List<System.Guid> CalenderIDs)
			{
				var returnValue = ValidationResultCollection.Success;
				// One transaction covers both the deletes and the inserts, and Complete is called
				// only when every Update result succeeded.
				using (var ts = TransactionHelper.NewReadCommitted())
				{

					using (var db = NewDataContext)
					{
						// The delete runs on its own short-lived context and is submitted before
						// any insert, so the new rows are written after the old ones are gone.
						var itemsToDelete = from x in db.tw_CalendarFeedJoinCalendars where x.CalendarFeedID == CalendarFeedID select x;
						db.tw_CalendarFeedJoinCalendars.DeleteAllOnSubmit(itemsToDelete);
						db.SubmitChanges();
					}

					foreach (var CalenderID in CalenderIDs)
					{
						var obj = NewWithCalendarFeedID(CalendarFeedID);
						obj.CalendarID = CalenderID;
						// Each Update result is added into returnValue, so one failed insert marks
						// the whole run unsuccessful, while the loop still tries the remaining
						// IDs.
						returnValue += App.Update(obj);
					}
					// When this is skipped, the scope is disposed uncompleted, and the collection
					// with its errors is still returned.
					if (returnValue.WasSuccessful) ts.Complete();
				}

				return returnValue;
			}
            #endregion
        }

        /////////////////////////////////////////////////////////////////////////////////////
        // SYSTEM FILTERS CLASS
        /////////////////////////////////////////////////////////////////////////////////////
        public class SystemFilters
        {
			#region foreign key system filters
            #endregion
        }

        /////////////////////////////////////////////////////////////////////////////////////
        // CASCADE DELETE CLASS
        /////////////////////////////////////////////////////////////////////////////////////
        public class CascadingDelete : global::Galsanex.Common.Lib.Application.CascadingDelete
        {
			/// <summary>
			/// Input that is not a CalendarFeedJoinCalendar returns success untouched. The warning
			/// text stays empty, so no confirmation result is added, and the initial success value
			/// is returned.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var returnValue = ValidationResultCollection.Success;
				var obj = to_delete as CalendarFeedJoinCalendar;
				if (obj == null) return returnValue;

				using (var ts = TransactionHelper.NewReadCommitted())
				{
					string warningMessage = "";
					if (!string.IsNullOrEmpty(warningMessage) && returnValue.WasSuccessful) returnValue.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.UserConfirmableError, Message = "Are you sure you want to delete this record?<br/><br/>" + warningMessage});
					if (returnValue.WasSuccessful) ts.Complete();
					return returnValue;
				}
			}

        }

        /////////////////////////////////////////////////////////////////////////////////////
        // FULL CLASS
        /////////////////////////////////////////////////////////////////////////////////////
		[XmlType("CalendarFeedJoinCalendarFull", Namespace="https://www.platform.example/schemas/CalendarFeedJoinCalendarFull")]
        public class Full : CalendarFeedJoinCalendar, IExtend<CalendarFeedJoinCalendar, Full>
        {
 			#region Constructor Methods
            public Full() { }
            /// <summary>
            /// Copies values from any object onto this one through ApplicationCommon.Apply. The
            /// array overload does the same for several sources.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            #endregion
            #region Calculated Fields
            #endregion
       
            
			#region Foreign Key Navigation Properties
			/// <summary>
			/// Filled under the name given in the ForeignKey attribute on CalendarFeedID.
			/// </summary>
			[DataField]
			[NiceName("Calendar Feed")]
            public string CalendarFeedTitle { get; set; }
			[DataField]
			[NiceName("Calendar")]
            public string CalendarTitle { get; set; }
			public int CalendarOrder { get; set; }
            #endregion
        }
        /////////////////////////////////////////////////////////////////////////////////////
        // PICKLIST CLASS
        /////////////////////////////////////////////////////////////////////////////////////
        public class CalendarFeedJoinCalendarPickList : PickList
        {
            /// <summary>
            /// Searches rows sorted by primary key. A ParameterDictionary key with a non-null
            /// CalendarFeedJoinCalendarID narrows the search to that ID, and any other key,
            /// including null, leaves it unfiltered. go_get_all_generators is never set to false,
            /// so the search always runs. No rows gives a single "None to display" item with a null
            /// value. Otherwise each row yields an item whose text and value are both its ID
            /// string.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var returnList = new List<PickListItem>();
                // Setup the normal query modifier
                var modifier = QueryModifier.EnsureDefaultSorting(null, "CalendarFeedJoinCalendarID");

                // Some variables for getting back the data and making sure we return somethng
                PagedResult<Full> data = null;
                // The downside of the following code is that every conditional must have a matching initialization to false
                bool go_get_all_generators = true;
                
                // The parameter object is the best way to send in a key other than a primary key
                var parameters = key as ParameterDictionary ?? new ParameterDictionary();

                if (parameters != null && parameters.ContainsKey("CalendarFeedJoinCalendarID"))
                {
	                var single = parameters["CalendarFeedJoinCalendarID"];
	                if (single != null) modifier.AddSearch("CalendarFeedJoinCalendarID", single.ToString());
                }

                // If one of the previous if statments were run then the appropriate variable should not be true
                if (go_get_all_generators) data = App.Search(modifier);

                if (data == null || data.TotalRecords == 0)
                {
					return new List<PickListItem>{new PickListItem("None to display", null)};
                }
                else
                {
                    foreach (var obj in data) returnList.Add(new PickListItem(Convert.ToString(obj.CalendarFeedJoinCalendarID), Convert.ToString(obj.CalendarFeedJoinCalendarID)));
                    return returnList;
                }
            }

            // Overriden PickList Things
            public override System.Type OperatingOnType { get { return typeof(CalendarFeedJoinCalendar); } set { } }
            public override System.Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.CalendarFeedJoinCalendarView); } }
        }
    }    
}
