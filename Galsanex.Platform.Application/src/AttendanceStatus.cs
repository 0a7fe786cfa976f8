/*
 * Defines the attendance status record, which belongs to an attendance status group, and the logic
 * around it. Queries in the nested App class find statuses not yet linked to a truancy rule,
 * filter by group, guess default arrival and departure statuses, and look up well-known statuses
 * by title text. The CascadingDelete class checks and removes dependent records before a status is
 * deleted, inside one read-committed transaction. The pick list builds title/key pairs for
 * selectors, and Full adds the group title for display. Every query opens its own data context
 * through NewDataContext and disposes it before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Xml.Serialization;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using System.Transactions;
//</using>

namespace Galsanex.Platform.Application
{
    //<context>
    [HasDefaultTrait(DefaultPerPropertyName = "AttendanceStatusGroupID")]
    [OrderedTrait(OrderPerParentPropertyName = "AttendanceStatusGroupID")]
    [AttendanceStatus.CascadingDelete]
    public class AttendanceStatus : GalsanexPlatformObject<AttendanceStatus, tw_AttendanceStatus>, IFilterable
        , ITitleExpression<tw_AttendanceStatus>
    //</context>
    {
        #region Data Properties
        /// <summary>
        /// Key of the status; a new Guid is generated when a record is created, and it is hidden
        /// and read-only in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Attendance Status")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid AttendanceStatusID { get; set; }

        /// <summary>
        /// Owning group, and the scope for the per-group default and ordering traits declared on
        /// the class; the ForeignKey attribute names AttendanceStatusGroupTitle, the display column
        /// carried by Full.
        /// </summary>
        [PicklistField(PicklistName = typeof(AttendanceStatusGroup.AttendanceStatusGroupPickList), Mode = PicklistMode.SearchAndCRUD)]
        [ForeignKey(typeof(AttendanceStatusGroup), "Title", "AttendanceStatusGroupTitle", "Attendance Status Group")]
        [NiceName("Attendance Status Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? AttendanceStatusGroupID { get; set; }

        /// <summary>
        /// Required display name of at most 100 characters, starting as an empty string; the title
        /// expression, pick list and the title-based lookups in App all read it.
        /// </summary>
        [IsRequired]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public System.String Title { get; set; }

        [NiceName("Abbreviation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public System.String Abbreviation { get; set; }

        /// <summary>
        /// Marks the status that GetDefaults picks as the arrival guess inside the default arrival
        /// group; new records start as false.
        /// </summary>
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public System.Boolean Default { get; set; }

        /// <summary>
        /// Position of the status, which the OrderedTrait attribute keeps within its
        /// AttendanceStatusGroupID.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public int Order { get; set; }

        /// <summary>
        /// This flag and the following Yes/No flags all start as true on a new record.
        /// </summary>
        [IsRequired]
        [NiceName("Is Excused")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public Boolean IsExcused { get; set; }

        [IsRequired]
        [NiceName("Missing Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public Boolean MissingNote { get; set; }

        [IsRequired]
        [NiceName("Present")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public Boolean Present { get; set; }

        [IsRequired]
        [NiceName("On Attendance Reports")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public Boolean OnAttendanceReports { get; set; }

        /// <summary>
        /// The BoolDisplay strings here are HTML spans, unlike the plain Yes/No text of the other
        /// flags.
        /// </summary>
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public System.Boolean Active { get; set; }

        [IsRequired]
        [NiceName("Show On Key")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public Boolean ShowOnKey { get; set; }

        /// <summary>
        /// Created and Modified are required and read-only in forms, displayed as local dates
        /// without a time.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LocalTimeAbsoluteDateOnly)]
        [NewValue(NewValue.SpecialValue.DateTime2001_1_1)]
        public System.DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.LocalTimeAbsoluteDateOnly)]
        [NewValue(NewValue.SpecialValue.DateTime2001_1_1)]
        public System.DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion


        #region Constructors
        /// <summary>
        /// Empty record, used among other things by NewDataContext to reach the instance connection
        /// settings.
        /// </summary>
        public AttendanceStatus() : base() { }
        /// <summary>
        /// Wraps an existing tw_AttendanceStatus row through the base class.
        /// </summary>
        public AttendanceStatus(tw_AttendanceStatus obj) : base(obj) { }
        #endregion


        #region LINQ "Encapsulation"
        //<Galsanex.ctx>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // Each call builds a fresh PlatformDataContext from this object's connection string;
            // callers own it and must dispose it.
            var dbSet = new PlatformDataContext(this.GetConnectionString());
            dbSet.CommandTimeout = 36000;//600 minutes
            return dbSet;
        }
        /// <summary>
        /// Constructs a throwaway AttendanceStatus only to call GetDataContext, so every read of
        /// this property returns a new context that the static methods wrap in using blocks.
        /// </summary>
        protected static PlatformDataContext NewDataContext { get { return new AttendanceStatus().GetDataContext() as PlatformDataContext; } }
        //</Galsanex.ctx>

        Expression<Func<tw_AttendanceStatus, string>> ITitleExpression<tw_AttendanceStatus>.GetTitleExpression(System.Data.Linq.DataContext ctx)
        {
            // Title shown for a status combines its group and its own title, so a group "Arrival"
            // with a status "Tardy" reads "Arrival - Tardy".
            return x => x.tw_AttendanceStatusGroup.Title + " - " + x.Title;
        }
        #endregion


        #region IFilterable implementation
        //<FilterLogic>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            // The given Guid is passed as FilterID only, with no paging, sorting or search set.
            QueryModifier qm = new QueryModifier{
                FilterID = FilterIDOrFilterConditionID
            };

            using (var dbx = NewDataContext)
            {
                var table = App.search_query(dbx, qm);
                // Counts rows of the base search after the modifier's filter is applied, then the
                // context is disposed by the using block.
                var count = table.Apply(dbx, qm).Count();
                return count;
            }
        }
        //</FilterLogic>
        #endregion


        #region Fluffy Methods
        public override int GetSystemClassId()
        {
            //<systemclass>
            throw new Exception("The type AttendanceStatus does not have its SystemClassId set!");
            //</systemclass>
        }

        /// <summary>
        /// Name under which this type is registered for security checks.
        /// </summary>
        public override string SecurableName
        {
            get
            {
                //<securablename>
                return "AttendanceStatus";
                //</securablename>
            }
        }

        #endregion


        #region App

        /// <summary>
        /// Query helpers for attendance statuses, built on the base CRUD logic; results come back
        /// as Full records.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<AttendanceStatus, tw_AttendanceStatus, Full, Guid, App>
        {
            /// <summary>
            /// Returns statuses not yet linked to the given truancy rule, as candidates to add to
            /// it.
            /// </summary>
            public static PagedResult<Full> GetNotInTruancyRule(Guid TruancyRuleID, QueryModifier modifier = null)
            {
                using (var dbx = NewDataContext)
                {
                    // Rows of the truancy-rule/status link table, queried in the same context so
                    // the subquery below runs in the database.
                    var table = TruancyRuleJoinAttendanceStatus.App.table(dbx);
                    var AttendanceStatus = App.search_query(dbx, modifier);
                    // Anti-join: keeps a status only when the set of status IDs linked to
                    // TruancyRuleID does not contain its ID; when the rule has no links, every
                    // status passes.
                    AttendanceStatus = AttendanceStatus.Where(
                        a => !(from b in table where b.TruancyRuleID == TruancyRuleID select b.AttendanceStatusID)
                        .Contains(a.AttendanceStatusID));


                    // Paging and sorting from modifier are applied last, after the exclusion
                    // filter.
                    return AttendanceStatus.Apply(dbx, modifier);
                }
            }
            /// <summary>
            /// A null modifier is replaced with a new one; a modifier passed by the caller gets the
            /// group column filter added in place, so reusing it carries the filter along.
            /// </summary>
            public static PagedResult<Full> GetByAttendanceStatusGroupID(Guid AttendanceStatusGroupID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("AttendanceStatusGroupID", "System.Guid", AttendanceStatusGroupID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// New record with AttendanceStatusGroupID set; other fields take their NewValue
            /// defaults.
            /// </summary>
            public static AttendanceStatus NewWithAttendanceStatusGroupID(Guid AttendanceStatusGroupID)
            {
                var ret_val = New(new ParameterDictionary().AddTo("AttendanceStatusGroupID", AttendanceStatusGroupID));
                return ret_val;
            }

            /// <summary>
            /// Attempts to identify attendance statuses that are the same as if applying autosets for Present and Absent Excused On Arrival.<br/>
            /// Used to set a default when adding Attendance Overrides.
            /// </summary>
            /// <param name="ArrivalStatusID">This will be set to the best guess for the ArrivalStatusID, or null.</param>
            /// <param name="DepartureStatusID">This will be set to the best guess for the DepartureStatusID, or null.</param>
            public static void GetDefaults(out Guid? ArrivalStatusID, out Guid? DepartureStatusID)
            {
                // Both outputs start null and stay null unless a matching status is found below.
                ArrivalStatusID = null;
                DepartureStatusID = null;
                // Loads every group together with its statuses, and the loops flatten all statuses
                // into one list so the departure ID can be checked against statuses across all
                // groups.
                var asgs = AttendanceStatusGroup.App.SearchWithStatuses(null);
                var statuses = new List<AttendanceStatus>();
                foreach (var list in asgs.Select(x => x.AttendanceStatuses))
                {
                    foreach(var status in list)
                        statuses.Add(status);
                }
                // The default arrival group is the first group with both Default and IsArrival
                // true.
                var default_arrival_group = asgs.Where(x => x.Default == true && x.IsArrival == true).FirstOrDefault();
                var full_autosets = AttendanceStatusGroupAutoSet.App.Search(null);
                // A null search result is treated as having no auto sets, so the departure guess
                // simply stays null.
                var autosets = full_autosets == null ? new List<AttendanceStatusGroupAutoSet.Full>() : full_autosets.PagedData;
                // Without a default arrival group no guess is possible, so the call fails instead
                // of returning two nulls.
                if (default_arrival_group == null)
                    throw new Exception("There is no Default Arrival AttendanceStatusGroup.  Please set Default to true and Arrival to true on an Attendance Status Group.");

                // The arrival guess is the first status marked Default in that group; a group with
                // a null status list yields no arrival guess.
                var default_arrival_status = default_arrival_group.AttendanceStatuses == null ? null : default_arrival_group.AttendanceStatuses.Where(x => x.Default ==  true).FirstOrDefault();
                if (default_arrival_status != null)
                    ArrivalStatusID = default_arrival_status.AttendanceStatusID;

                // The departure guess comes from an auto set of type "Self" whose arrival status
                // is the default arrival status and whose departure status is set; if no arrival
                // default exists, the predicate rejects every auto set.
                var departure_autoset_id = autosets.Where(a => default_arrival_status != null && a.AttendanceStatusID == default_arrival_status.AttendanceStatusID && 
                    a.DepartureAttendanceStatusID != null && a.OnType == "Self")
                    .Select(y => y.DepartureAttendanceStatusID).FirstOrDefault();
                // The departure ID is reported only when it matches a status in the loaded groups;
                // e.g. an auto set pointing at an ID found in no group leaves DepartureStatusID
                // null.
                var default_departure_status = statuses.Where(x => departure_autoset_id == x.AttendanceStatusID).FirstOrDefault();
                if (default_departure_status != null)
                    DepartureStatusID = default_departure_status.AttendanceStatusID;
            }

            /// <summary>
            /// Finds the first status whose title contains "Present" in a group whose title also
            /// contains "Present" and whose IsArrival matches; returns null when none match.
            /// </summary>
            public static Full GetPresentPresent(bool IsArrival)
            {
                using (var dbx = NewDataContext)
                {
                    // The join restricts the search to statuses that have a group; both Contains
                    // tests become substring matches in the SQL query.
                    var qry = from a in App.search_query(dbx)
                              join g in dbx.tw_AttendanceStatusGroups on a.AttendanceStatusGroupID equals g.AttendanceStatusGroupID
                              where a.Title.Contains("Present") && g.Title.Contains("Present") && g.IsArrival == IsArrival
                              select a;
                    return qry.FirstOrDefault();
                }
            }

            /// <summary>
            /// Same lookup as GetPresentPresent, with "N/A" as the text required in both the status
            /// and group titles.
            /// </summary>
            public static Full GetNA(bool IsArrival)
            {
                using (var dbx = NewDataContext)
                {
                    var qry = from a in App.search_query(dbx)
                              join g in dbx.tw_AttendanceStatusGroups on a.AttendanceStatusGroupID equals g.AttendanceStatusGroupID
                              where a.Title.Contains("N/A") && g.Title.Contains("N/A") && g.IsArrival == IsArrival
                              select a;
                    return qry.FirstOrDefault();
                }
            }

            /// <summary>
            /// Requires "Excused" in the status title but "Absent" in the group title, so a status
            /// such as "Excused" in an "Absent" arrival group matches.
            /// </summary>
            public static Full GetAbsentExcused(bool IsArrival)
            {
                using (var dbx = NewDataContext)
                {
                    var qry = from a in App.search_query(dbx)
                              join g in dbx.tw_AttendanceStatusGroups on a.AttendanceStatusGroupID equals g.AttendanceStatusGroupID
                              where a.Title.Contains("Excused") && g.Title.Contains("Absent") && g.IsArrival == IsArrival
                              select a;
                    return qry.FirstOrDefault();
                }
            }
        }
        #endregion


        #region SystemFilters
        //<SystemFilters>
        public class SystemFilters
        {
        }
        //</SystemFilters>
        #endregion


        #region Cascading Deletes
        //<CascadingDelete>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs before a status is deleted and returns either blocking errors, a confirmation
            /// request listing the dependent records to be removed, or success; Confirmed says the
            /// user already accepted that confirmation.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                // Starts as success; each blocking check or child delete result is added to it
                // with +=.
                var retval = ValidationResultCollection.Success;
                AttendanceStatus delme = to_delete as AttendanceStatus;
                // Objects of other types pass through with success and no checks.
                if (delme == null)
                    return retval;// not the right type

                // All checks and child deletions share one read-committed scope, so child
                // deletions are committed only if ts.Complete runs below.
                using (TransactionScope ts = TransactionHelper.NewReadCommitted())
                {
                    String confirm = "";
                    int child_count;

                    // Are there any AttendanceStatusGroupAutoSets with this as their Arrival?
                    PagedResult<AttendanceStatusGroupAutoSet.Full> children = AttendanceStatusGroupAutoSet.App.GetByArrivalAttendanceStatusID(delme.AttendanceStatusID, null);
                    // An auto set that uses this status as its arrival status blocks the delete;
                    // the departure check below does the same for departure.
                    if (children != null && children.TotalRecords > 0)
                        retval += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Attendance Status Group Auto Sets are using this Attendance Status", children.TotalRecords));

                    // Are there any AttendanceStatusGroupAutoSets with this as their Departure?
                    children = AttendanceStatusGroupAutoSet.App.GetByDepartureAttendanceStatusID(delme.AttendanceStatusID, null);
                    if (children != null && children.TotalRecords > 0)
                        retval += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Attendance Status Group Auto Sets are using this Attendance Status", children.TotalRecords));

                    // Delete any AttendanceStatusGroupAutoSets using this status
                    child_count = 0;
                    // Auto sets found by AttendanceStatusID are dependents that may be removed
                    // along with the status rather than blockers.
                    PagedResult<AttendanceStatusGroupAutoSet.Full> asgs = AttendanceStatusGroupAutoSet.App.GetByAttendanceStatusID(delme.AttendanceStatusID, null);
                    if (asgs != null && asgs.TotalRecords > 0)
                    {
                        // Once confirmed, each auto set is deleted and its result is merged into
                        // retval; before confirmation only their count is added to the message.
                        if (Confirmed)
                        {
                            foreach (var asg in asgs)
                                retval += AttendanceStatusGroupAutoSet.App.Delete(asg.AttendanceStatusGroupAutoSetID, true);// confirm is true since the user was already asked
                        }
                        else
                        {
                            // TotalRecords is nullable here, and a null count adds nothing to the
                            // message.
                            child_count = asgs.TotalRecords.GetValueOrDefault();
                            if (child_count > 0)
                                confirm += String.Format("<b>{0}</b> Attendance Status Group Auto Sets will also be deleted.<br/>", child_count);
                        }
                    }

                    // Delete any TruancyRuleJoinAttendanceStatuses using this status
                    child_count = 0;
                    // Links between truancy rules and this status are handled like the auto sets:
                    // counted first, deleted once confirmed.
                    PagedResult<TruancyRuleJoinAttendanceStatus.Full> truanciesSub = TruancyRuleJoinAttendanceStatus.App.GetByAttendanceStatusID(delme.AttendanceStatusID, null);
                    if (truanciesSub != null && truanciesSub.TotalRecords > 0)
                    {
                        if (Confirmed)
                        {
                            foreach (var truancyTemp in truanciesSub)
                                retval += TruancyRuleJoinAttendanceStatus.App.Delete(truancyTemp.TruancyRuleJoinAttendanceStatusID, true);// confirm is true since the user was already asked
                        }
                        else
                        {
                            child_count = truanciesSub.TotalRecords.GetValueOrDefault();
                            if (child_count > 0)
                                confirm += String.Format("<b>{0}</b> Truancy Rule Join Attendance Statuses will also be deleted.<br/>", child_count);
                        }
                    }


                    // Attendances must have a valid Arrival and Departure.  Abort if there is one.
                    var att = Attendance.App.GetByArrivalStatusID(delme.AttendanceStatusID, null);
                    // Attendance records need a valid arrival and departure status, so any
                    // attendance that uses this status on either side blocks the delete with no
                    // option to remove it.
                    if (att != null && att.TotalRecords > 0)
                        retval += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Attendances are using this Attendance Statuses for Arrival Status", att.TotalRecords));

                    att = Attendance.App.GetByDepartureStatusID(delme.AttendanceStatusID, null);
                    if (att != null && att.TotalRecords > 0)
                        retval += ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Attendances are using this Attendance Statuses for Departure Status", att.TotalRecords));

                    // The confirmation is requested only when there are dependents to remove and
                    // nothing blocks; e.g. 3 auto sets and 2 truancy links yield a message listing
                    // both counts, one per line.
                    if (!String.IsNullOrEmpty(confirm) && retval.WasSuccessful)
retval.AddResult(new ValidationResult {
	 ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation
	,Message = "Are you sure you want to delete this record?<br/><br/>" + confirm
});

                    // When any blocker or child delete failed, the scope is disposed without
                    // Complete, so child deletions made in this call are rolled back.
                    if (retval.WasSuccessful)
                        // Switching so client sees the records disapear when deleted on a parent screen
                        ts.Complete();

                    return retval;
                }
            }
        }
        //</CascadingDelete>
        #endregion




        #region Addition Types
        //<Additions>
        #region FullObject
        /// <summary>
        /// A version of this data object that can be made full via async background calls.
        /// </summary>
        [XmlType("AttendanceStatusFull", Namespace = "https://www.sis-schemas.example/schemas/AttendanceStatusFull")]
        public class Full : AttendanceStatus, IExtend<AttendanceStatus, Full>
        {
            /// <summary>
            /// Parameterless constructor used when a Full record is created empty.
            /// </summary>
            public Full() : base() { }
            /// <summary>
            /// The object and array constructors fill the record through ApplicationCommon.Apply.
            /// </summary>
            public Full(Object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(Object[] args) { ApplicationCommon.Apply(this, args); }

            //<AdditionalProperties>
            [DataField]
            [NiceName("Attendance Status Group")]
            public String AttendanceStatusGroupTitle
            {
                // Title of the owning group, named to match the display column in the ForeignKey
                // attribute on AttendanceStatusGroupID.
                get;
                set;
            }
            //</AdditionalProperties>
        }

        #endregion
        //</Additions>
        #endregion

        //<AdditionalCode>
        public class AttendanceStatusPickList : PickList
        {
            /// <summary>
            /// Builds the selector items, sorted by Title, from an optional ParameterDictionary
            /// key; any other key type is treated as an empty dictionary.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> ret_val = new List<PickListItem>();

                QueryModifier q = QueryModifier.EnsureDefaultSorting(null, "Title");
                PagedResult<Full> data = null;
                bool go = true;

                var msk = key as ParameterDictionary ?? new ParameterDictionary();

                // An AttendanceStatusID entry takes priority and skips the group filter; if its
                // value is null, no filter is added and all statuses are listed.
                if (msk != null && msk.ContainsKey("AttendanceStatusID")) {
                    var AttendanceStatusIDobj = msk["AttendanceStatusID"];
                    if (AttendanceStatusIDobj != null)
                        q.AddSearch("AttendanceStatusID", AttendanceStatusIDobj.ToString());
                }
                else
                {
                    // Without an AttendanceStatusID entry, a Guid under AttendanceStatusGroupID
                    // limits the list to that group.
                    var AttendanceStatusGroupID = msk.GetValueOr<Guid?>("AttendanceStatusGroupID", null);
                    if (AttendanceStatusGroupID.HasValue)
                        q.AddColumnFilter(new ColumnFilter {
                            ColumnName = "AttendanceStatusGroupID",
                            ColumnType = "System.Guid",
                            ColumnValue = AttendanceStatusGroupID.ToString(),
                        });
                }

                if (go)
                    data = App.Search(q);

                // No result or zero rows gives a single "None to display" item instead of an empty
                // list.
                if (data == null || data.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display") };

                // Each item shows the status title and uses the status ID, as a string, as its
                // key.
                foreach (var item in data)
                    ret_val.Add(new PickListItem(
                        title: Convert.ToString(item.Title)
                        , key: Convert.ToString(item.AttendanceStatusID)
                    ));

                return ret_val;
            }

            /// <summary>
            /// The setter ignores assigned values, so the pick list always operates on
            /// AttendanceStatus.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(AttendanceStatus); } set { } }
            public override Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.AttendanceStatusView); } }
        }
        //</AdditionalCode>
    }
}
