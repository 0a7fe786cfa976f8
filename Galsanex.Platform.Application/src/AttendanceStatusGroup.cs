/*
 * Defines the attendance status group record, which maps onto the tw_AttendanceStatusGroup table,
 * and the helpers that read it, guard its deletion and list it for selection. The nested App class
 * runs LINQ to SQL queries, each on its own PlatformDataContext from NewDataContext. Those queries
 * split groups into arrival and departure sets by IsArrival and pick defaults by the Default flag.
 * Several queries attach each group's child AttendanceStatus rows to a Full instance.
 * CascadingDelete refuses to delete a group that still has statuses, and the pick list turns
 * search results into title/ID items.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using System.Linq.Expressions;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// The class-level CascadingDelete attribute names the nested CascadingDelete class, so deletes
    /// of this type go through its OnBeforeDelete check.
    /// </summary>
    [OrderedTrait()]
    [AttendanceStatusGroup.CascadingDelete]
    public class AttendanceStatusGroup : GalsanexPlatformObject<AttendanceStatusGroup, tw_AttendanceStatusGroup>, IFilterable
    {
        /// <summary>
        /// Key of the group, filled with a new Guid when a record is created; child
        /// AttendanceStatus rows point back to it through their own AttendanceStatusGroupID.
        /// </summary>
        [PrimaryKey]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [NiceName("Attendance Status Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Galsanex.Common.Admin.Views.Hidden]
        [Disabled]
        public Guid AttendanceStatusGroupID { get; set; }

        [IsRequired]
        [NiceName("Title"),StringLength(100)]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Display"), StringLength(100)]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Searchable]
        [NewValue("")]
        public string Display { get; set; }

        /// <summary>
        /// Marks a group as a default; GetArrivals, GetDepartures and the GetDefault* methods
        /// return only groups with this set.
        /// </summary>
        [NiceName("Default")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Default { get; set; }

        /// <summary>
        /// Sort key for group lists; the App queries order groups by it, and order statuses within
        /// a group by the status's own Order.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Searchable]
        public int Order { get; set; }

        [NiceName("Color")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Galsanex.Common.Admin.Views.Searchable]
        public string Color { get; set; }

        /// <summary>
        /// Splits groups into two sets: true groups are returned by the arrival queries, false ones
        /// by the departure queries.
        /// </summary>
        [IsRequired]
        [NiceName("Is Arrival")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IsArrival { get; set; }

        [IsRequired]
        [NiceName("Use Was")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool UseWas { get; set; }

        [IsRequired]
        [NiceName("Use Days")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool UseDays { get; set; }

        [IsRequired]
        [NiceName("Show Time")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool ShowTime { get; set; }

        /// <summary>
        /// Set to the current time for a new record and shown as date and time, but disabled for
        /// editing in views.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Disabled]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Galsanex.Common.Admin.Views.Sortable]
        [Galsanex.Common.Admin.Views.DataField]
        [Galsanex.Common.Admin.Views.DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        public AttendanceStatusGroup()
        {
        }

        public AttendanceStatusGroup(tw_AttendanceStatusGroup obj)
            : base(obj)
        {
        }

        /// <summary>
        /// Each call opens a new PlatformDataContext on this object's connection string; the caller
        /// owns it and must dispose it.
        /// </summary>
        public override DataContext GetDataContext()
        {
            DataContext ctx = new PlatformDataContext(GetConnectionString());
            // LINQ to SQL counts CommandTimeout in seconds, so commands on this context may run
            // very long before they time out.
            ctx.CommandTimeout = 36000;
            return ctx;
        }

        protected static PlatformDataContext NewDataContext
        {
            // Builds a throwaway instance only to reach the instance method GetDataContext; each
            // read of this property returns a fresh context, and every caller shown wraps it in a
            // using block.
            get { return new AttendanceStatusGroup().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Explicit interface member, so it is reached only through an IFilterable reference; the
        /// Guid is passed as FilterID, and the search query is filtered by it and counted.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            var modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;
            // The count runs inside the using block, so the query executes before the context is
            // disposed.
            using (PlatformDataContext ctx = AttendanceStatusGroup.NewDataContext)
                return App.search_query(ctx, modifier).Apply(ctx, modifier).Count();
        }

        public override int GetSystemClassId()
        {
            // Every call throws, so no SystemClassId can be read for this type.
            throw new Exception("The type AttendanceStatusGroup does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "AttendanceStatusGroup"; }
        }

        public class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<AttendanceStatusGroup, tw_AttendanceStatusGroup, Full, Guid, App>
        {
            /// <summary>
            /// Returns default arrival groups in Order, each with all its statuses in status Order;
            /// inactive statuses are included here, unlike in SearchWithStatuses.
            /// </summary>
            public static List<Full> GetArrivals()
            {
                using (var ctx = NewDataContext)
                { 
                    // GroupJoin keeps groups that have no matching statuses, so such a group still
                    // appears with an empty AttendanceStatuses list.
                    var result = ctx.tw_AttendanceStatusGroups.GroupJoin(ctx.tw_AttendanceStatus,
                       g => g.AttendanceStatusGroupID, 
                       s => s.AttendanceStatusGroupID,
                       (g, statuses)=> new { g,statuses })
                    .Where(x => x.g.IsArrival == true)
                    .Where(x=>x.g.Default)
                    .OrderBy(x=>x.g.Order)
                    .Select(
                        x=>new Full(x.g)
                        {
                            AttendanceStatuses = x.statuses.OrderBy(y => y.Order).Select(y => new AttendanceStatus(y)).ToList()
                        }
                    ).ToList();

                    return result;
                }
            }

            /// <summary>
            /// A null modifier is passed straight to search_query and Apply, so their behaviour on
            /// null decides what an unfiltered call returns.
            /// </summary>
            public static PagedResult<Full> SearchWithStatuses(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var groups = search_query(ctx, modifier);
                    // Statuses are joined in the query rather than loaded per group, so one query
                    // brings back groups and statuses together.
                    var all_statuses = ctx.tw_AttendanceStatus;

                    return groups.GroupJoin(all_statuses,
                       g => g.AttendanceStatusGroupID,
                       s => s.AttendanceStatusGroupID,
                       (g, statuses) => new { g, statuses })
                    .OrderBy(x => x.g.Order)
                    .Select(
                        x => new Full(x.g)
                        {
                            AttendanceStatuses = 
                            x.statuses.Where(y=>y.Active)
                            .OrderBy(y => y.Order).Select(y => new AttendanceStatus(y)).ToList()
                        }
                    ).Apply(ctx,modifier);
                }
            }

            /// <summary>
            /// Mirror of GetArrivals for groups with IsArrival false, again keeping only Default
            /// groups and including inactive statuses.
            /// </summary>
            public static List<Full> GetDepartures()
            {
                using (var ctx = NewDataContext)
                {
                    var result = ctx.tw_AttendanceStatusGroups.GroupJoin(ctx.tw_AttendanceStatus,
                       g => g.AttendanceStatusGroupID,
                       s => s.AttendanceStatusGroupID,
                       (g, statuses) => new { g,statuses })
                    .Where(x => x.g.IsArrival == false)
                    .Where(x => x.g.Default)
                    .OrderBy(x => x.g.Order)
                    .Select(
                        x=>new Full(x.g)
                        {
                            AttendanceStatuses = x.statuses.OrderBy(y => y.Order).Select(y => new AttendanceStatus(y)).ToList()
                        }
                    ).ToList();

                    return result;
                }
            }

            /// <summary>
            /// If several default arrival groups exist, FirstOrDefault takes whichever row the
            /// database returns first, as no order is given; with none it returns null.
            /// </summary>
            public static AttendanceStatusGroup GetDefaultArrivalGroup()
            {
                using (var ctx = NewDataContext)
                {
                    return ctx.tw_AttendanceStatusGroups.Where(x=>x.Default 
                                                                && x.IsArrival)
                                                        .Select(x=>new AttendanceStatusGroup(x))
                                                        .FirstOrDefault();
                }
            }

            /// <summary>
            /// Inner Join between default arrival groups and default statuses; if the default group
            /// has no default status, the result is null rather than a group-level fallback.
            /// </summary>
            public static AttendanceStatus GetDefaultArrivalStatus()
            {
                using (var ctx = NewDataContext)
                {
                    return ctx.tw_AttendanceStatusGroups.Where(x => x.Default
                                                                && x.IsArrival)
                                                        .Join(ctx.tw_AttendanceStatus.Where(x=>x.Default),
                                                              x => x.AttendanceStatusGroupID,
                                                              x => x.AttendanceStatusGroupID,
                                                              (g, s) => new AttendanceStatus(s))
                                                        .FirstOrDefault();
                }
            }

            /// <summary>
            /// Same lookup as GetDefaultArrivalGroup but for groups with IsArrival false.
            /// </summary>
            public static AttendanceStatusGroup GetDefaultDeparture()
            {
                using (var ctx = NewDataContext)
                {
                    return ctx.tw_AttendanceStatusGroups.Where(x => x.Default
                                                                && !x.IsArrival)
                                                        .Select(x => new AttendanceStatusGroup(x))
                                                        .FirstOrDefault();
                }
            }

            /// <summary>
            /// Returns the first default status belonging to a default departure group, or null
            /// when either side has no match.
            /// </summary>
            public static AttendanceStatus GetDefaultDepartureStatus()
            {
                using (var ctx = NewDataContext)
                {
                    return ctx.tw_AttendanceStatusGroups.Where(x => x.Default
                                                                && !x.IsArrival)
                                                        .Join(ctx.tw_AttendanceStatus.Where(x => x.Default),
                                                              x => x.AttendanceStatusGroupID,
                                                              x => x.AttendanceStatusGroupID,
                                                              (g, s) => new AttendanceStatus(s))
                                                        .FirstOrDefault();
                }
            }
        }

        public class SystemFilters
        {
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Objects that are not an AttendanceStatusGroup pass with Success, so only groups are
            /// checked.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var result = ValidationResultCollection.Success;
                var item = to_delete as AttendanceStatusGroup;
                if (item == null)
                    return result;
                // A read-committed transaction wraps the check; it is completed only when the
                // result is still successful.
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string not_empty_warning = "";

                    // For example, a group with 3 statuses yields TotalRecords 3, an exception
                    // result with "Cannot delete because 3 …", and so the delete is blocked and
                    // the scope is left uncompleted.
                    var records = AttendanceStatus.App.GetByAttendanceStatusGroupID(item.AttendanceStatusGroupID);
                    if (records != null && records.TotalRecords > 0)
                        result += ValidationResult.Exception($"Cannot delete because <b>{records.TotalRecords}</b> Attendance Statuses are using this Attendance Status Groups for Attendance Status Group");

                    if (!string.IsNullOrEmpty(not_empty_warning) && result.WasSuccessful)
                        result.AddResult(new ValidationResult
                        {
                            ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmation_Required,
                            Message = "Are you sure you want to delete this record?" + "<br/><br/>" + not_empty_warning
                        });

                    if (result.WasSuccessful)
                        scope.Complete();

                    return result;
                }
            }
        }

        [XmlType("AttendanceStatusGroupFull", Namespace = "https://www.sis-vendor.example/schemas/AttendanceStatusGroupFull")]
        public class Full : AttendanceStatusGroup, IExtend<AttendanceStatusGroup, Full>
        {
            public Full() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }

            public List<AttendanceStatus> AttendanceStatuses { get; set; }
        }

        /// <summary>
        /// The Picklist represents a meaningful set of fixed options typically available to Crud Profile screens. 
        /// It is possible that dependencies can be defined within a picklist
        /// </summary>
        public class AttendanceStatusGroupPickList : PickList
        {
            /// <summary>
            /// Creates the Picklist items
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> return_list = new List<PickListItem>();

                // Starts from a modifier with default sorting on Title, so items come out in title
                // order unless the search overrides it.
                QueryModifier qm = Galsanex.Common.Lib.QueryModifier.EnsureDefaultSorting(null, "Title");

                PagedResult<AttendanceStatusGroup.Full> all = null;

                bool should_loop = true;
                // The key may be a ParameterDictionary carrying AttendanceStatusGroupID; any other
                // key, or null, falls back to an empty dictionary and so to an unfiltered search.
                ParameterDictionary dictionary = key as ParameterDictionary ?? new ParameterDictionary();

                if (dictionary != null)
                {
                    if (dictionary.ContainsKey("AttendanceStatusGroupID"))
                    {
                        var AttendanceStatusGroupID = dictionary["AttendanceStatusGroupID"];
                        if (AttendanceStatusGroupID != null)
                            qm.AddSearch("AttendanceStatusGroupID", AttendanceStatusGroupID.ToString());
                    }
                }

                if (should_loop)
                    all = App.Search(qm);
                // An empty or null result gives a single "None to display" item, so the list is
                // never empty.
                if (all == null || all.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display") };
                }
                else
                {
                    // Each item shows the Title and carries the group ID as its value;
                    // Convert.ToString turns a null Title into an empty string.
                    foreach (AttendanceStatusGroup.Full item in all)
                        return_list.Add(new PickListItem(Convert.ToString(item.Title)
                                                              , Convert.ToString(item.AttendanceStatusGroupID)));
                }

                return return_list;
            }

            public override Type OperatingOnType
            {
                get { return typeof(AttendanceStatusGroup); }
                // The setter ignores its value, so OperatingOnType always reports
                // AttendanceStatusGroup.
                set { }
            }

            public override Type FinderType
            {
                // Points at the view type used to find groups for this pick list.
                get { return typeof(Galsanex.Platform.Application.Views.AttendanceStatusGroupView); }
            }
        }
    }
}
