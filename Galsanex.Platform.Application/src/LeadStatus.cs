/*
 * Defines lead statuses stored in the tw_LeadStatus table, using attributes to describe each
 * column for persistence, display and picklists. The nested App class holds the queries and
 * workflow steps. Moving a lead into a status writes a LeadStatusLog row and then runs the
 * LeadStatusBase hook found by the status Code, all in one read-committed transaction that commits
 * only if every step succeeded. The Code column is what ties a stored row to its LeadStatusBase
 * implementation, so several lookups and allowed transitions depend on it. A CascadingDelete
 * handler clears or counts child rows before a delete, and Full adds joined phase and type titles
 * for search results and the picklist.
 */
#region PROLOGUE

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Data.Linq;
using System.Data;
using Galsanex.Common.Lib;
using System.Security.Cryptography;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using System.Xml.Serialization;
using System.Data.SqlClient;
using Galsanex.Common.Lib.Validation;
using System.Resources;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using System.Linq.Expressions;
using System.Transactions;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;

#endregion

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// One status row belongs to exactly one lead phase and one status type, both required foreign
    /// keys. Unlike most other columns, Order has no NewValue default, so it must be set before
    /// saving.
    /// </summary>
    [OrderedTrait]
    [LeadStatus.CascadingDelete]
    public class LeadStatus
        : GalsanexPlatformObject<
              LeadStatus,
              Data.tw_LeadStatus
          >
    {

        #region Table

        /// <summary>
        /// The primary key is filled with a fresh Guid when a new record is created.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]

        [NiceName("Lead Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid LeadStatusID
        {
            get;
            set;
        }

        /// <summary>
        /// The ForeignKey attribute names LeadPhaseTitle as the display column, which Full exposes
        /// as a property of the same name.
        /// </summary>
        [PicklistField(PicklistName = typeof( LeadPhase.LeadPhasePickList ), Mode = PicklistMode.Simple)]
        [ForeignKey( typeof( LeadPhase ), "Title", "LeadPhaseTitle", "Lead Phase") ]
        [IsRequired]

        [NiceName("Lead Phase")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid LeadPhaseID
        {
            get;
            set;
        }

        /// <summary>
        /// The ForeignKey attribute names LeadStatusTypeTitle as the display column, and
        /// GetFailedStatusForPhase and GetOnHoldStatusForPhase match on that title.
        /// </summary>
        [PicklistField(PicklistName = typeof( LeadStatusType.LeadStatusTypePickList ), Mode = PicklistMode.Simple)]
        [ForeignKey( typeof( LeadStatusType ), "Title", "LeadStatusTypeTitle", "Lead Status Type") ]
        [IsRequired]

        [NiceName("Lead Status Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid LeadStatusTypeID
        {
            get;
            set;
        }

        /// <summary>
        /// LeadStatusBase.GetByCode resolves this value to the status's workflow behaviour, so
        /// changing a stored Code detaches the row from that behaviour.
        /// </summary>
        [IsRequired]


        [NiceName("Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength( 100 )]
        [NewValue("")]
        public string Code
        {
            get;
            set;
        }

        [IsRequired]


        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength( 100 )]
        [NewValue("")]
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Starts at 0 for a new record.
        /// </summary>
        [IsRequired]


        [NiceName("Days Till Stalled")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(0)]
        public int DaysTillStalled
        {
            get;
            set;
        }

        [IsRequired]


        [NiceName("Days Till Failed")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(0)]
        public int DaysTillFailed
        {
            get;
            set;
        }

        /// <summary>
        /// Both picklists and GetByLeadPhaseCode sort statuses by this value.
        /// </summary>
        [IsRequired]


        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order
        {
            get;
            set;
        }

        [IsRequired]


        [NiceName("Is Milestone")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)] 
        public bool IsMilestone
        {
            get;
            set;
        }

        [IsRequired]


        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)] 
        public bool Active
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to the query timestamp on creation and is disabled for editing, like Modified.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.QueryTimestamp)]
        
        public DateTime Created
        {
            get;
            set;
        }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        
        public Guid? CreatedBy
        {
            get;
            set;
        }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.QueryTimestamp)]
        
        public DateTime Modified
        {
            get;
            set;
        }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        
        public Guid? ModifiedBy
        {
            get;
            set;
        }

        #endregion

        #region Constructor and DataContext

        public LeadStatus() : base() {}

        public LeadStatus(tw_LeadStatus obj) : base(obj) {}

        public override DataContext GetDataContext() {
            // CommandTimeout is in seconds, so 36000 allows a single command to run for up to ten
            // hours.
            return new PlatformDataContext( this.GetConnectionString() ) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// GetDataContext is an instance method, so static App code builds a throwaway LeadStatus
        /// to get a connection. Every read returns a new context, and the caller owns it and must
        /// dispose it, as the using blocks below do.
        /// </summary>
        protected static PlatformDataContext NewDataContext {
            get {
                return new LeadStatus().GetDataContext() as PlatformDataContext;
            }
        }

        #endregion

        public override int GetSystemClassId()
        {
            throw new Exception( "The type LeadStatus does not have its SystemClassId set!" );

        }

        public override string SecurableName { get { return "LeadStatus"; } }

        #region Application Logic
        /// <summary>
        /// Static queries and workflow operations for lead statuses, built on the generic CRUD
        /// logic keyed by Guid.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<LeadStatus, tw_LeadStatus, LeadStatus.Full, Guid, App>
        {
            
            /// <summary>
            /// Returns statuses that have no join row for the given workflow configuration, so a
            /// user can choose one to add.
            /// </summary>
            public static PagedResult<LeadStatus.Full> GetNotInLeadWorkflowConfiguration(Guid LeadWorkflowConfigurationID, QueryModifier modifier = null)
            {
                
                using (var context = NewDataContext)
                {

                    // The join table comes from the same context, so the NOT-IN subquery becomes
                    // part of one SQL statement rather than running separately.
                    var table = LeadWorkflowConfigurationJoinLeadStatus.App.table( context );

                    var query =
                        search_query( context, modifier ).Where( a => !table.Where( b => b.LeadWorkflowConfigurationID == LeadWorkflowConfigurationID ).Select( b => b.LeadStatusID ).Contains( a.LeadStatusID ) );

                    // The caller's modifier is applied here to produce the paged result.
                    return WhereExtensions.Apply( query, context, modifier );

                }

            }

            // This is the LeadStatus child Search
            // I.E. all LeadStatus that are in a given LeadStatusType
            public static PagedResult<LeadStatus.Full> GetByLeadStatusTypeID(Guid LeadStatusTypeID, QueryModifier modifier = null)
            {

                // When the caller passes a modifier, the filter is added to that same instance.
                modifier = modifier ?? new QueryModifier();

                // The Guid is passed as a string, and the type name tells the filter how to parse
                // it.
                modifier.AddColumnFilter(  new ColumnFilter( "LeadStatusTypeID", "System.Guid", LeadStatusTypeID.ToString() ) );

                return Search( modifier );

            }

            // This is the LeadStatusType pseudo-child New
            public static LeadStatus NewWithLeadStatusTypeID(Guid LeadStatusTypeID)
            {

                // The parameter preloads LeadStatusTypeID on the new record, so the caller gets an
                // unsaved status that already points at its type.
                var t = New( new ParameterDictionary().AddTo( "LeadStatusTypeID", LeadStatusTypeID ) );

                return t;
            }

            // This is the LeadPhase child Search
            // I.E. all LeadStatus that are in a given LeadPhase
            public static PagedResult<LeadStatus.Full> GetByLeadPhaseID(Guid LeadPhaseID, QueryModifier modifier = null)
            {

                modifier = modifier ?? new QueryModifier();

                // Works like GetByLeadStatusTypeID, but filters on the phase column.
                modifier.AddColumnFilter(  new ColumnFilter( "LeadPhaseID", "System.Guid", LeadPhaseID.ToString() ) );

                return Search( modifier );

            }

            // This is the LeadPhase pseudo-child New
            public static LeadStatus NewWithLeadPhaseID(Guid LeadPhaseID)
            {

                var t = New( new ParameterDictionary().AddTo( "LeadPhaseID", LeadPhaseID ) );

                return t;
            }

            // Custom Methods
            public static ValidationResultCollection MoveLeadIntoStatus(
                Guid LeadID,
                Guid LeadStatusID,
                DateTime? StatusDate,
                string Note = null,
                string Reason = null,
                bool CancelTasks = false
            )
            {

                
                // Cancelling tasks, writing the log and running the entry hook all share this
                // transaction, so a failure in any of them rolls back the others.
                using (var transaction = TransactionHelper.NewReadCommitted())
                {
                    var r = ValidationResultCollection.Success;
                    
                    // Remaining tasks for the lead's current phase are cancelled before the new
                    // log entry is written.
                    if(CancelTasks)
                        r += LeadWorkflowConfigurationJoinLeadPhaseJoinTaskTemplate.App.CancelRemainingTasksForCurrentPhase(LeadID);

                    var ls = LeadStatusLog.App.NewWithLeadID(LeadID);

                    ls.LeadStatusID = LeadStatusID;
                    ls.Notes = Note;
                    ls.Reason = Reason;
                    // When no date is given, the status begins now in UTC.
                    ls.BeginDate = StatusDate ?? DateTime.UtcNow;

                    r += LeadStatusLog.App.Update(ls);

                    // The hook runs only after the log row saved successfully. The status's Code
                    // selects the LeadStatusBase implementation whose OnAfterEnter reacts to the
                    // lead entering it.
                    if (r.WasSuccessful) {
                        
                        var status = LeadStatus.App.Get( LeadStatusID );
                        var statusAbstract = LeadStatusBase.GetByCode( status.Code );
                        r += statusAbstract.OnAfterEnter(LeadID);

                    }

                    // Every step's results are added into r, so one failed step leaves the
                    // transaction uncompleted.
                    if(r.WasSuccessful)
                        transaction.Complete();
                    
                    return r;
                }
            }

            // This method retrieves the Lead Status by a given code
            public static LeadStatus GetByCode(string UniqueCode)
            {

                using (var context = NewDataContext)
                {

                    // Codes are compared exactly. If no row has the code, FirstOrDefault returns
                    // null.
                    var t = context
                        .tw_LeadStatus
                        .Where( x => x.Code == UniqueCode )
                        .Select( x => new LeadStatus(x) );

                    // FirstOrDefault runs the query before the context is disposed, because a
                    // deferred query would fail after the using block ends.
                    return t.FirstOrDefault();
                }
            }

            /// <summary>
            /// Maps the LeadPhaseBase phase with this code to the stored row of its completed
            /// status. Returns null if the phase code is unknown, or if no row carries the
            /// completed status's UniqueCode.
            /// </summary>
            public static LeadStatus GetCompletedForPhase(string LeadPhaseCode)
            {

                var phase = LeadPhaseBase.GetByCode( LeadPhaseCode );

                if (phase != null)
                {

                    var completed = GetByCode( phase.CompletedStatus.UniqueCode );

                    return completed;

                }

                return null;

            }

            /// <summary>
            /// Returns the initial status that one should use for a the given
            /// lead.  Uses the LeadWorkflowConfiguration's mappings to look
            /// up the appropriate status using the lead's Super Term,
            /// Program, and whether or not lead is a reenrollment...
            /// </summary>
            /// <param name="LeadID"></param>
            /// <returns></returns>
            public static LeadStatus GetInitialStatusFor(Guid LeadID)
            {

                var lead = Lead.App.Get( LeadID );

                // An unknown lead gives null instead of an exception, and MoveIntoInitialStatus
                // relies on this.
                if( lead == null ) return null;

                var status = LeadWorkflowConfiguration.App.GetInitialStatusFor( lead.SuperTermID, lead.ProgramID, lead.IsReenrollment );

                return status;

            }

            public static LeadStatus GetFailedStatusForPhase(Guid LeadPhaseID)
            {

                var stats = LeadStatus.App.GetByLeadPhaseID( LeadPhaseID, null );

                // The match ignores case, so "Failed" and "FAILED" both match. A null type title
                // becomes empty and never matches. Only rows in the result returned for this phase
                // are considered.
                return stats.Where(x => (x.LeadStatusTypeTitle ?? "").ToLower() == "failed").FirstOrDefault();
                
            }

            public static LeadStatus GetOnHoldStatusForPhase(Guid LeadPhaseID)
            {

                var stats = LeadStatus.App.GetByLeadPhaseID(LeadPhaseID, null);

                // Same rule as the failed lookup, with the literal "on-hold" including its hyphen.
                return stats.Where(x => (x.LeadStatusTypeTitle ?? "").ToLower() == "on-hold").FirstOrDefault();

            }

            // Will use the Abstract Lead Workflow CRUD Lib to derive the correct
            // initial status based on the current settings in the configuration.
            // Will then move the lead into the proper status. The check is performed
            // on the fly, so the initial status might be different between temporal
            // calls...
            public static ValidationResultCollection MoveIntoInitialStatus(Guid LeadID)
            {

                var initialStatus = GetInitialStatusFor( LeadID );

                // A missing initial status still returns a successful result and only sets
                // Message, so callers that check WasSuccessful alone will not notice it.
                if( initialStatus == null )
                { 
                    var r = ValidationResultCollection.Success; r.Message = "An initial status could not be derived for this lead.";
                    return r;
                }

                // Passing null as the date makes the log entry begin now. No tasks are cancelled.
                return MoveLeadIntoStatus( LeadID, initialStatus.LeadStatusID, null, null, null, false );

            }

            // Custom Methods
            public static List<LeadStatus> GetByLeadPhaseCode(string LeadPhaseCode)
            {

                using (var context = NewDataContext)
                {

                    // The join limits the rows to statuses whose phase has this Code, returned in
                    // ascending Order.
                    var t =
                        from ls in context.tw_LeadStatus
                        join lp in context.tw_LeadPhases
                            on ls.LeadPhaseID equals lp.LeadPhaseID
                        where lp.Code == LeadPhaseCode
                        orderby ls.Order
                        select new LeadStatus( ls );

                    // ToList materializes the rows while the context is still open.
                    return t.ToList();
                }

            }

            /// <summary>
            /// Builds the list of statuses a lead may move to next from the given status, taken
            /// from the AllowedNextStatuses of the LeadStatusBase implementation matched by Code.
            /// The list keeps the implementation's order.
            /// </summary>
            public static List<LeadStatus.Full> GetStatusChoicesFor(Guid LeadStatusID) {
                
                var returnList = new List<LeadStatus.Full>();
                
                var current = Get( LeadStatusID );
                var currentStatusImpl = LeadStatusBase.GetByCode( current.Code );
                // All statuses are loaded once and then matched in memory for each allowed code,
                // instead of querying once per choice.
                var allStatuses = LeadStatus.App.Search();

                if (currentStatusImpl.AllowedNextStatuses != null) {

                    foreach (var implChoices in currentStatusImpl.AllowedNextStatuses) {
                        
                        // The implementation's UniqueCode is matched against the stored Code
                        // column, so those two values must agree for the choice to be found.
                        var choice = allStatuses.Where( x => x.Code == implChoices.UniqueCode ).FirstOrDefault();

                        returnList.Add( choice );

                    }

                }

                return returnList;

            }

        }
        #endregion

        #region Security

        /// <summary>
        /// Holds no filters.
        /// </summary>
        public class SystemFilters
        {

        }

        #endregion

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
        
            /// <summary>
            /// Runs a two-stage delete. An unconfirmed call only counts the child rows and asks for
            /// confirmation. A confirmed call deletes the child log rows and workflow-configuration
            /// join rows first. Anything other than a LeadStatus passes through with success.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {

                var result = ValidationResultCollection.Success;

                var record = to_delete as LeadStatus;

                if(record == null) return result;

                using (var transaction = TransactionHelper.NewReadCommitted())
                {

                    var message = "";
                    var count = 0;

                    // Override with confirmation bit here
                    var child0 = LeadStatusLog.App.GetByLeadStatusID( record.LeadStatusID, null );
                    
                    // TotalRecords is nullable, so null is treated as zero here.
                    if(child0 != null && child0.TotalRecords > 0)
                    { 
                    
                        if( Confirmed  )
                        {

                            // On a confirmed call each child log is deleted with its own
                            // confirmation flag set, and its results are added to the overall
                            // result.
                            foreach( var child in child0 )
                            {
                                result  += LeadStatusLog.App.Delete( child.LeadStatusLogID, true );
                            }
                        
                        }
                        else
                        {
                            count = child0.TotalRecords ?? 0;

                            // For example, 3 logs give "<b>3</b> Lead Status Logs will also be
                            // deleted.<br/>".
                            if(count > 0)
                                message += String.Format("<b>{0}</b> Lead Status Logs will also be deleted.<br/>",  count);
                        }
                    
                    }

                    // Override with confirmation bit here
                    count = 0;
                    var child1 = LeadWorkflowConfigurationJoinLeadStatus.App.GetByLeadStatusID( record.LeadStatusID, null );
                    
                    if(child1 != null && child1.TotalRecords > 0)
                    { 
                    
                        if( Confirmed  )
                        {

                            foreach( var child in child1 )
                            {
                                result  += LeadWorkflowConfigurationJoinLeadStatus.App.Delete( child.LeadWorkflowConfigurationJoinLeadStatusID, true );
                            }
                        
                        }
                        else
                        {
                            count = child1.TotalRecords ?? 0;

                            if(count > 0)
                                message += String.Format("<b>{0}</b> Lead Workflow Configuration Join Lead Statuses will also be deleted.<br/>",  count);
                        }
                    
                    }

                    // The message only builds up on unconfirmed calls. If both child sets exist it
                    // holds two lines, and the confirm-level result asks the user to approve
                    // deleting them.
                    if(!String.IsNullOrEmpty( message ) && result.WasSuccessful)
                        result.AddResult(
                            new ValidationResult
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.confirm,
                                Message = @"Are you sure you want to delete this record?<br/><br/>" + message
                            }
                        );
                            
                    // Child deletes done on a confirmed call are committed only if all of them
                    // succeeded.
                    if(result.WasSuccessful)
                        transaction.Complete();

                    return result;
                }
            }

        }

        #region Full

        /// <summary>
        /// The XmlType attribute serializes Full under the name LeadStatusFull. Full extends
        /// LeadStatus with the titles of the joined phase and type records.
        /// </summary>
        [XmlType("LeadStatusFull", Namespace = "https://www.vendor.example/schemas/LeadStatusFull")]
        public class Full
            :LeadStatus
            ,IExtend<LeadStatus,LeadStatus.Full>
        {

            public Full() : base() {}

            /// <summary>
            /// ApplicationCommon.Apply copies matching values from the given object into this
            /// instance.
            /// </summary>
            public Full(object obj) { ApplicationCommon.Apply( this, obj ); }

            // Takes an object array and applies it in the order Full->Light->Partial
            public Full(object[] args) { ApplicationCommon.Apply( this, args ); }



            /// <summary>
            /// Filled from LeadStatusType.Title, the display column named by the foreign key on
            /// LeadStatusTypeID.
            /// </summary>
            [DataField]
            [NiceName("Lead Status Type")]
            public string LeadStatusTypeTitle
            {
                get;
                set;
            }

            [DataField]
            [NiceName("Lead Phase")]
            public string LeadPhaseTitle
            {
                get;
                set;
            }

        }

        #endregion

        #region PickLists

        public class LeadStatusPickList : PickList
        {

            /// <summary>
            /// Lists active statuses in ascending Order. Each label is "phase title - status
            /// title", so phase "Intake" and title "New" gives "Intake - New", and the value is the
            /// LeadStatusID as a string. The key argument is not used.
            /// </summary>
            public override List<PickListItem> GetItems( object key )
            {
                
                var r = new List<PickListItem>();

                var list = LeadStatus.App.Search();

                foreach( var item in list.Where( x => x.Active ).OrderBy( x => x.Order ) )
                {
                    r.Add( new PickListItem(String.Format("{0} - {1}", item.LeadPhaseTitle, item.Title), Convert.ToString(item.LeadStatusID)) );
                }

                return r;
            
            }


            public override Type OperatingOnType
            {
                get
                {
                    return typeof( LeadStatus );
                }
                // The setter ignores assignments, so the picklist always works on LeadStatus.
                set
                {
                }
            }
            /// <summary>
            /// LeadStatusView is the view type used to search for statuses from this picklist.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof( LeadStatusView );
                }

            }
        }

        #endregion
        
    }

}
