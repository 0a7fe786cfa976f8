/*
 * Stores and manages rows that link a calendar to an application role type, backed by the
 * tw_CalendarJoinApplicationRoleType table. The main class holds the mapped columns. App offers
 * search and creation helpers for each foreign key, plus an extra query selection that builds a
 * combined role label. Full carries the foreign titles and that label for display, the picklist
 * lists rows by ID, and the cascading-delete hook runs before removal. Data contexts come from
 * GetDataContext, directly or through NewDataContext.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;
using System.Collections.Generic;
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
    public class CalendarJoinApplicationRoleType : GalsanexPlatformObject<CalendarJoinApplicationRoleType, tw_CalendarJoinApplicationRoleType>
    {
        /// <summary>
        /// Hidden, disabled primary key. New objects get a temporary ID from the NewValue
        /// attribute.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewTempID)]
		[IsRequired]
        [NiceName("Calendar Join Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public System.Guid CalendarJoinApplicationRoleTypeID { get;set; }

        /// <summary>
        /// Required calendar reference, picked from the calendar drop-down. Its title is routed
        /// into CalendarTitle on Full.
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
        /// Role types come from AllApplicationRoleTypesPickList, not from a picklist nested in
        /// ApplicationRoleType. The ForeignKey attribute sends the role type's Title into
        /// ApplicationRoleTypeTitle on Full.
        /// </summary>
        [PicklistField( PicklistName = typeof( AllApplicationRoleTypesPickList ), Mode = PicklistMode.DropDown )]
        [ForeignKey( typeof( ApplicationRoleType ), "Title", "ApplicationRoleTypeTitle", "Application Role Type" )]
		[IsRequired]
        [NiceName("Application Role Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid ApplicationRoleTypeID { get;set; }

		/// <summary>
		/// Filled when a new object is created, and read-only in forms.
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
        /// Nullable and not required, with no default value attribute.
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
        public CalendarJoinApplicationRoleType(){}
        public CalendarJoinApplicationRoleType(tw_CalendarJoinApplicationRoleType obj) : base(obj) {}
        #endregion

        /// <summary>
        /// Opens a new PlatformDataContext on each call, with a 36000-second (ten-hour) command
        /// timeout. Whoever takes the context is responsible for disposing it.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext() { return new PlatformDataContext( GetConnectionString() ) { CommandTimeout = 36000 }; }
        /// <summary>
        /// Creates an instance just to call GetDataContext, so each access yields a distinct
        /// context.
        /// </summary>
        protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext { get { return new CalendarJoinApplicationRoleType().GetDataContext() as PlatformDataContext; } }

		/// <summary>
		/// Every call throws, so no system class ID exists for this type.
		/// </summary>
		public override int GetSystemClassId() { throw new Exception("The type CalendarJoinApplicationRoleType does not have its SystemClassId set!"); }
		public override string SecurableName { get { return "CalendarJoinApplicationRoleType"; } }
        // OBJECT APPLICATION CLASS
        /////////////////////////////////////////////////////////////////////////////////////
		public class App : GalsanexCrudApplicationLogic<CalendarJoinApplicationRoleType, tw_CalendarJoinApplicationRoleType, Full, System.Guid, App>
        {
             #region Foreign Key Methods
                #region GetByApplicationRoleTypeID
                        /// <summary>
                        /// Filters on the string form of ApplicationRoleTypeID, adding the filter
                        /// to the caller's modifier or to a fresh one, then delegates to the base
                        /// Search.
                        /// </summary>
                        public static PagedResult<Full>GetByApplicationRoleTypeID(System.Guid ApplicationRoleTypeID, QueryModifier modifier = null)
			        {
				        if (modifier == null) modifier = new QueryModifier();
				        modifier.AddColumnFilter(new ColumnFilter("ApplicationRoleTypeID", "System.Guid", ApplicationRoleTypeID.ToString()));
				        return Search(modifier);
			        }
			        /// <summary>
			        /// Returns an unsaved object with ApplicationRoleTypeID preset through the
			        /// parameter dictionary. The calendar ID must still be set before saving.
			        /// </summary>
			        public static CalendarJoinApplicationRoleType NewWithApplicationRoleTypeID(System.Guid ApplicationRoleTypeID)
			        {
				        var obj = New(new ParameterDictionary{{"ApplicationRoleTypeID", ApplicationRoleTypeID}});
				        return obj;
			        }
                    #endregion
                        #region GetByCalendarID
                        /// <summary>
                        /// Same pattern as GetByApplicationRoleTypeID, filtering the link rows on
                        /// CalendarID.
                        /// </summary>
                        public static PagedResult<Full>GetByCalendarID(System.Guid CalendarID, QueryModifier modifier = null)
			        {
				        if (modifier == null) modifier = new QueryModifier();
				        modifier.AddColumnFilter(new ColumnFilter("CalendarID", "System.Guid", CalendarID.ToString()));
				        return Search(modifier);
			        }
			        /// <summary>
			        /// Presets only CalendarID. ApplicationRoleTypeID is left for the caller to
			        /// fill.
			        /// </summary>
			        public static CalendarJoinApplicationRoleType NewWithCalendarID(System.Guid CalendarID)
			        {
				        var obj = New(new ParameterDictionary{{"CalendarID", CalendarID}});
				        return obj;
			        }
                    #endregion
            #endregion

            /// <summary>
            /// Supplies one computed column for queries. The key ApplicationRoleTitleFull matches
            /// the property of that name on Full, and its expression joins the role type's code and
            /// title with " - ", so code "R1" and title "Editor" give "R1 - Editor". The dictionary
            /// is rebuilt on each call, and the context argument is not used.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_CalendarJoinApplicationRoleType, object>>> AdditionalSelections( DataContext Context )
			{
				var additionalSelections = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_CalendarJoinApplicationRoleType, object>>>();
				additionalSelections.Add("ApplicationRoleTitleFull", x => x.tw_ApplicationRoleType.ApplicationRoleCode + " - " + x.tw_ApplicationRoleType.Title);
				return additionalSelections;
            }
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
			/// Objects of another type return success at once. warningMessage is empty, so no
			/// confirmation result is added, the transaction is completed, and success is returned.
			/// </summary>
			public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
			{
				var returnValue = ValidationResultCollection.Success;
				var obj = to_delete as CalendarJoinApplicationRoleType;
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
		[XmlType("CalendarJoinApplicationRoleTypeFull", Namespace="https://www.platform.example/schemas/CalendarJoinApplicationRoleTypeFull")]
        public class Full : CalendarJoinApplicationRoleType, IExtend<CalendarJoinApplicationRoleType, Full>
        {
 			#region Constructor Methods
            public Full() { }
            /// <summary>
            /// Fills this object from another object through ApplicationCommon.Apply, and the array
            /// constructor does so from several sources.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
            #endregion
            #region Calculated Fields
            #endregion
       
            
			#region Foreign Key Navigation Properties
			/// <summary>
			/// Receives the role type's Title under the name set in the ForeignKey attribute on
			/// ApplicationRoleTypeID.
			/// </summary>
			[DataField]
			[NiceName("Application Role Type")]
            public string ApplicationRoleTypeTitle { get; set; }
			[DataField]
			[NiceName("Calendar")]
            public string CalendarTitle { get; set; }
			/// <summary>
			/// Holds the code-and-title label built in AdditionalSelections. It has no DataField
			/// attribute, unlike the two titles above.
			/// </summary>
			public string ApplicationRoleTitleFull { get;set; }
            #endregion
        }
        /////////////////////////////////////////////////////////////////////////////////////
        // PICKLIST CLASS
        /////////////////////////////////////////////////////////////////////////////////////
        public class CalendarJoinApplicationRoleTypePickList : PickList
        {
            /// <summary>
            /// Runs a search sorted by primary key, narrowed to one row only when the key is a
            /// ParameterDictionary holding a non-null CalendarJoinApplicationRoleTypeID. Other
            /// keys, including null, list every row. Because go_get_all_generators stays true,
            /// Search always runs. An empty result becomes one "None to display" item with a null
            /// value. Otherwise each row's ID string serves as both the item's text and its value.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var returnList = new List<PickListItem>();
                // Setup the normal query modifier
                var modifier = QueryModifier.EnsureDefaultSorting(null, "CalendarJoinApplicationRoleTypeID");

                // Some variables for getting back the data and making sure we return somethng
                PagedResult<Full> data = null;
                // The downside of the following code is that every conditional must have a matching initialization to false
                bool go_get_all_generators = true;
                
                // The parameter object is the best way to send in a key other than a primary key
                var parameters = key as ParameterDictionary ?? new ParameterDictionary();

                if (parameters != null && parameters.ContainsKey("CalendarJoinApplicationRoleTypeID"))
                {
	                var single = parameters["CalendarJoinApplicationRoleTypeID"];
	                if (single != null) modifier.AddSearch("CalendarJoinApplicationRoleTypeID", single.ToString());
                }

                // If one of the previous if statments were run then the appropriate variable should not be true
                if (go_get_all_generators) data = App.Search(modifier);

                if (data == null || data.TotalRecords == 0)
                {
					return new List<PickListItem>{new PickListItem("None to display", null)};
                }
                else
                {
                    foreach (var obj in data) returnList.Add(new PickListItem(Convert.ToString(obj.CalendarJoinApplicationRoleTypeID), Convert.ToString(obj.CalendarJoinApplicationRoleTypeID)));
                    return returnList;
                }
            }

            // Overriden PickList Things
            public override System.Type OperatingOnType { get { return typeof(CalendarJoinApplicationRoleType); } set { } }
            public override System.Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.CalendarJoinApplicationRoleTypeView); } }
        }
    }    
}
