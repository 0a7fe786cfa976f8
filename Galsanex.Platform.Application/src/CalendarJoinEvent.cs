/*
 * Models the link row that places an Event in a Calendar, and hosts the queries built on those
 * links. The nested App class reads occurrences of linked events for a time window through a LINQ
 * to SQL context. It also filters and creates join rows through its inherited Search and New, and
 * ReconcileForEvent replaces an event's whole calendar set inside one transaction. Full adds the
 * calendar and event titles named by the foreign keys, the pick list offers join rows by ID, and
 * CascadingDelete gives a check that runs before a join row is deleted. GetEventsFor and
 * ReconcileForEvent each open a fresh context from NewDataContext inside a using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    using Data;
    using Common.Lib;
    using Common.Lib.Application;
    using Galsanex.Common.Lib.Validation;
    using Common.Lib.Linq;
    using Common.Admin.Views;
    using System.Xml.Serialization;
    using System.Transactions;

    /// <summary>
    /// Marks the type with the nested CascadingDelete class defined further down.
    /// </summary>
    [CalendarJoinEvent.CascadingDelete]
    public class CalendarJoinEvent : GalsanexPlatformObject<CalendarJoinEvent, Data.tw_CalendarJoinEvent>
    {


        #region Class Properties 

        #region Create Galsanex.Platform.GenerateBase to regenerate this code

        /// <summary>
        /// Key of the join row itself, separate from the CalendarID and EventID pair that it links.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]

        [NiceName("Calendar Join Event")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid CalendarJoinEventID
        {
            get;
            set;
        }

        /// <summary>
        /// ForeignKey points at Calendar, naming Calendar's Title and CalendarTitle, the property
        /// that Full declares to hold the display title.
        /// </summary>
        [PicklistField(PicklistName = typeof(Calendar.CalendarPickList), Mode = PicklistMode._server)]
        [ForeignKey(typeof(Calendar), "Title", "CalendarTitle", "Calendar")]

        [IsRequired]
        [NiceName("Calendar")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid CalendarID
        {
            get;
            set;
        }

        /// <summary>
        /// ForeignKey points at Event, naming Event's Title and EventTitle, the property that Full
        /// declares to hold the display title.
        /// </summary>
        [PicklistField(PicklistName = typeof(Event.EventPickList), Mode = PicklistMode._server)]
        [ForeignKey(typeof(Event), "Title", "EventTitle", "Event")]

        [IsRequired]
        [NiceName("Event")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid EventID
        {
            get;
            set;
        }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTime)]
        public DateTime Created
        {
            get;
            set;
        }

        /// <summary>
        /// CreatedBy and ModifiedBy are nullable Guids, so a row can exist with no user recorded
        /// for either.
        /// </summary>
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
        [NewValue(NewValue.SpecialValue.DateTime)]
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


        #endregion


        #region Constructor

        public CalendarJoinEvent()
            : base()
        {

        }

        public CalendarJoinEvent(tw_CalendarJoinEvent obj)
            : base(obj)
        {

        }

        #endregion


        #region Common

        #region Data Context

        /// <summary>
        /// Each call returns a new PlatformDataContext on the configured connection string.
        /// CommandTimeout is 36000 seconds, which is ten hours. The caller owns the context and
        /// must dispose it.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Hides the base member and builds a throwaway CalendarJoinEvent only to reach
        /// GetDataContext from static code. Every read yields a separate context, so read it once
        /// per using block.
        /// </summary>
        protected static new PlatformDataContext NewDataContext
        {
            get { return new CalendarJoinEvent().GetDataContext() as PlatformDataContext; }
        }

        #endregion

        #region System Class Id
        /// <summary>
        /// Any caller asking for this type's system class id gets an exception instead of a number.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type CalendarJoinEvent does not have its SystemClassId set!");
        }
        #endregion

        #region SecurableName
        /// <summary>
        /// Constant securable name, the same for every instance.
        /// </summary>
        public override String SecurableName
        {
            get { return "CalendarJoinEvent"; }
        }
        #endregion
        #endregion


        #region Search Parameter Filters
        #region Create Galsanex.Platform.GenerateBase to regenerate this code
        #endregion
        #endregion


        #region Application Logic
        #region Create Galsanex.Platform.GenerateBase to regenerate this code

        /// <summary>
        /// Static entry points for join rows; Search, New and Update are inherited from the generic
        /// base class.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<CalendarJoinEvent, tw_CalendarJoinEvent, Full, Guid, CalendarJoinEvent.App>
        {
            /// <summary>
            /// The occurrences between StartDate and EndDate of the events in the given calendars,
            /// one per calendar an event is in, by start time. Unless IncludeAllEventsRegardlessOfAnything,
            /// inactive events and calendars and cancelled occurrences are left out and, with
            /// PublicOnly, only public calendars count, plus (with IncludeNonPublicWithPermission)
            /// those open to one of the current user's roles. AttachResources lists the
            /// occurrence's resources in Resources.
            /// </summary>
            public static List<CalendarEvent> GetEventsFor(DateTime StartDate, DateTime EndDate, List<Guid> Calendars, bool PublicOnly, bool IncludeNonPublicWithPermission, bool IncludeAllEventsRegardlessOfAnything, bool AttachResources)
            {
                // Roles are fetched only when IncludeNonPublicWithPermission is set. Otherwise, or
                // when the lookup returns null, the list is empty and the role clause in the query
                // matches nothing.
                var roleIDs = (IncludeNonPublicWithPermission ? ApplicationRoleType.App.GetCurrentUserApplicationRoleTypeIDs() : null) ?? new List<Guid>();
                using (var ctx = NewDataContext)
                {
                    // An occurrence is kept when it begins before EndDate and ends after
                    // StartDate. For a 9:00 to 17:00 window, 8:00 to 9:00 is left out because its
                    // end is not after 9:00, while 8:30 to 9:30 is kept. Calendars and roleIDs are
                    // translated into SQL IN lists through Contains.
                    var q = from cje in ctx.tw_CalendarJoinEvents
                            join c in ctx.tw_Calendars on cje.CalendarID equals c.CalendarID
                            join e in ctx.tw_Events on cje.EventID equals e.EventID
                            join o in ctx.tw_Occurrences on e.EventID equals o.ParentID
                            where Calendars.Contains(c.CalendarID) && o.BeginDateTime < EndDate && o.EndDateTime > StartDate
                                && (IncludeAllEventsRegardlessOfAnything
                                    || (e.Active && c.Active && !o.Cancelled
                                        && (!PublicOnly || c.IsPublic
                                            || (IncludeNonPublicWithPermission && ctx.tw_CalendarJoinApplicationRoleTypes.Any(r => r.CalendarID == c.CalendarID && roleIDs.Contains(r.ApplicationRoleTypeID))))))
                            orderby o.BeginDateTime
                            select new CalendarEvent
                            {
                                // Title and Description come from the occurrence unless it is null
                                // or empty, and from the event otherwise; Link always comes from
                                // the event.
                                OccurrenceID = o.OccurrenceID,
                                CalendarID = c.CalendarID.ToString(),
                                CalendarTitle = c.Title,
                                Title = o.Title != null && o.Title != "" ? o.Title : e.Title,
                                Description = o.Description != null && o.Description != "" ? o.Description : e.Description,
                                Link = e.Link,
                                ParentID = e.EventID,
                                ParentSystemClassID = o.ParentSystemClassID,
                                StartDate = o.BeginDateTime,
                                EndDate = o.EndDateTime,
                                AllDay = o.AllDay
                            };
                    // ToList runs the query once. An event linked to two of the requested
                    // calendars yields two rows for the same occurrence.
                    var list = q.ToList();
                    // Skipping this step on an empty list avoids a resource query with no IDs.
                    if (AttachResources && list.Count > 0)
                    {
                        // Distinct collapses the repeated occurrence IDs that multiple calendars
                        // produce.
                        var occurrenceIDs = list.Select(x => x.OccurrenceID).Distinct().ToList();
                        // Resources for all listed occurrences are loaded in one query, then
                        // matched to rows in memory.
                        var resources = (from rjo in ctx.tw_ResourceJoinOccurrences
                                         join r in ctx.tw_Resources on rjo.ResourceID equals r.ResourceID
                                         where occurrenceIDs.Contains(rjo.OccurrenceID)
                                         select new { rjo.OccurrenceID, r.Title }).ToList();
                        // Each row gets its resource titles joined with a comma and a space, or an
                        // empty string when it has none. Rows that share an occurrence get the
                        // same text.
                        foreach (var ev in list)
                            ev.Resources = string.Join(", ", resources.Where(r => r.OccurrenceID == ev.OccurrenceID).Select(r => r.Title));
                    }
                    return list;
                }
            }

            /// <summary>
            /// Adds a CalendarID column filter to the given modifier, which changes the caller's
            /// object, then runs the inherited Search. A null modifier is replaced by a fresh one.
            /// </summary>
            public static PagedResult<Full> GetByCalendarID(Guid CalendarID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("CalendarID", "System.Guid", CalendarID.ToString()));
                return Search(modifier);
			}

            /// <summary>
            /// Builds a join through the inherited New with CalendarID preset in the parameter
            /// dictionary; EventID is left for the caller to set.
            /// </summary>
            public static CalendarJoinEvent NewWithCalendarID(Guid CalendarID)
            {
                var new_obj = New(
                    new ParameterDictionary().AddTo("CalendarID", CalendarID)
                    );
                return new_obj;
			}

            /// <summary>
            /// Same path as GetByCalendarID, but filtering on EventID.
            /// </summary>
            public static PagedResult<Full> GetByEventID(Guid EventID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("EventID", "System.Guid", EventID.ToString()));
                return Search(modifier);
			}

            /// <summary>
            /// Counterpart of NewWithCalendarID that presets EventID; ReconcileForEvent then sets
            /// CalendarID on the result.
            /// </summary>
            public static CalendarJoinEvent NewWithEventID(Guid EventID)
            {
                var new_obj = New(
                    new ParameterDictionary().AddTo("EventID", EventID)
                    );
                return new_obj;
			}

            /// <summary>
            /// Makes the event's calendar links follow CalenderIDs. All existing links for the
            /// event are deleted, then one new link is built per entry. An empty list just leaves
            /// the event in no calendar.
            /// </summary>
            public static ValidationResultCollection ReconcileForEvent(Guid EventID, List<Guid> CalenderIDs)
            {
                var Results = ValidationResultCollection.Success;
                using (var tran = TransactionHelper.NewReadCommitted())
                {
                    // Deletion uses its own context, which is submitted and disposed before the
                    // new rows are written.
                    using (var ctx = NewDataContext)
                    {
                        var objs = ctx.tw_CalendarJoinEvents.Where(x => x.EventID == EventID);
                        ctx.tw_CalendarJoinEvents.DeleteAllOnSubmit(objs);
                        ctx.SubmitChanges();
					}
                    // Duplicates in CalenderIDs are not removed here, so each entry is passed to
                    // Update. The results of every Update are combined with +=.
                    foreach(var cc in CalenderIDs)
                    {
                        var obj = CalendarJoinEvent.App.NewWithEventID(EventID);
                        obj.CalendarID = cc;
                        Results += CalendarJoinEvent.App.Update(obj);
					}
                    // Complete is called only when every combined result succeeded. Otherwise the
                    // transaction ends uncompleted and the work inside it, the deletions included,
                    // is not committed by it.
                    if (Results.WasSuccessful) tran.Complete();
				}
                return Results;
			}
        }
        #endregion
        #endregion


        #region System Filters

        public class SystemFilters
        {
        }

        #endregion


        #region Cascading Delete

        public class CascadingDelete
            : Common.Lib.Application.CascadingDelete
        {

            /// <summary>
            /// Runs before a join row is deleted. Anything that is not a CalendarJoinEvent passes
            /// through with a success result and no transaction.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                var results = ValidationResultCollection.Success;
                var bobj = to_delete as CalendarJoinEvent;
                if (bobj == null) return results;
                using (var tran = TransactionHelper.NewReadCommitted())
                {
                    string conf = "";

                    if (!string.IsNullOrEmpty(conf) && results.WasSuccessful) results.AddResult(new ValidationResult()
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.OkayQuestion,
                        Message = "Are you sure you want to delete this record?<br/><br/>" + conf
                    });

                    if (results.WasSuccessful) tran.Complete();
                    return results;
                }
            }
        }
        #endregion


        #region Full Class
        #region Create Galsanex.Platform.GenerateBase to regenerate this code

        [XmlType("CalendarJoinEventFull", Namespace = "https://schemas.example/schemas/CalendarJoinEventFull")]
        public class Full : CalendarJoinEvent
            , IExtend<CalendarJoinEvent, Full>
        {

            #region Constructors

            public Full() : base() { }

            /// <summary>
            /// Wraps the single object in an array and passes it to ApplicationCommon.Apply, the
            /// same path the array constructor takes.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, new object[] { obj });
			}

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
			}

			#endregion


			#region PickList Items

            #region Create Galsanex.Platform.GenerateBase to regenerate this code
            /// <summary>
            /// These titles use the names given in the ForeignKey attributes on CalendarID and
            /// EventID.
            /// </summary>
            [DataField, NiceName("Calendar")]
            public string CalendarTitle { get; set; }

            [DataField, NiceName("Event")]
            public string EventTitle { get; set; }
			#endregion
		#endregion
        }
		#endregion
		#endregion



		#region PickList
		#region Create Galsanex.Platform.GenerateBase to regenerate this code
		/// <summary>
		/// Lists join rows for pick lists, sorted by CalendarJoinEventID by default.
		/// </summary>
		public class CalendarJoinEventPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var items = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "CalendarJoinEventID");
                var objs_fullen = (PagedResult<Full>)null;
                var bGet = true;
                // A key that is not a ParameterDictionary, null included, becomes an empty set of
                // criteria, so the search runs without a filter.
                ParameterDictionary search_criteria = (key as ParameterDictionary) ?? new ParameterDictionary();
                if(search_criteria != null)
				{

					#region Build Search Criteria
                    // CalendarJoinEventID is the only criterion read. Other keys, and a null value
                    // for this one, are ignored.
                    if (search_criteria.ContainsKey("CalendarJoinEventID"))
                    {
                        object oValue = search_criteria["CalendarJoinEventID"];

                        if (oValue != null)
                            modifier.AddSearch("CalendarJoinEventID", oValue.ToString());
                    }

					#endregion
				}
                if (bGet) objs_fullen = CalendarJoinEvent.App.Search(modifier);
                // With no matches the list holds one placeholder item whose value is null, so
                // callers never receive an empty list.
                if (objs_fullen == null || objs_fullen.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                // Each item gets the ID string for both of its constructor arguments.
                foreach (var obj in objs_fullen)
                    items.Add(new PickListItem(Convert.ToString(obj.CalendarJoinEventID), Convert.ToString(obj.CalendarJoinEventID)));

                return items;
            }

			#region PickList Properties

			/// <summary>
			/// Always reports CalendarJoinEvent; assigned values are discarded.
			/// </summary>
			public override Type OperatingOnType
			{
				get
				{
					return typeof(CalendarJoinEvent);
				}
                set
				{
				}
			}

			public override Type FinderType
            {
                get
                {
                    return typeof(Views.CalendarJoinEventView);
                }
            }

            #endregion
        }
		#endregion
		#endregion

	}

}
