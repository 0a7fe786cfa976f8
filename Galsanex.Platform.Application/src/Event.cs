/*
 * Maps the Event entity onto the tw_Event table and keeps its business logic in the nested App
 * class. Attributes on each property set how the field is stored, shown, sorted and filled in on
 * new records. App queries events by parent, calendar, resource, template and occurrence dates. It
 * also creates and copies events and saves them inside read-committed transactions, reconciling
 * metadata, calendar links and occurrence fields. Composite pairs a target event with a join
 * event, Full adds display-only fields, CascadingDelete handles the calendar links of a deleted
 * event, and EventPickList lists events by title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Data.Linq;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Serialization;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Event.CascadingDelete names the nested class declared near the end of this type, which
    /// handles the calendar links of an event being deleted.
    /// </summary>
    [GenerateOrder("EventID", "Title", "TagFilterID", "Description", "IsClosing", "TemplateID", "ContentID", "Link", "Active", "ParentID", "ParentSystemClassID", "ObserveClosings", "UseDefaultAlarm")]
    [JoinTrait(typeof(Data.tw_Event), typeof(EventsTrait))]
    [MergableTrait("Title")]
    [MetaDataTrait(Order = 6)]
    [OccurrencesTrait(Order = 0)]
    [RecursTrait(Order = 1)]
    [TagsTrait(Order = 3)]
    [Event.CascadingDelete]
    public class Event : GalsanexPlatformObject<Event, Data.tw_Event>, IFilterable, ITitleAndDescription
    {
        /// <summary>
        /// Primary key; NewValue gives each new record a fresh Guid, and NewComposite copies that
        /// Guid onto the join event so both halves share one ID.
        /// </summary>
        [DataField]
        [Disabled]
        [DoNotEncode]
        [Hidden]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.NewUniqueIdentifier)]
        [NiceName("Event")]
        [PrimaryKey]
        [Sortable]
        public Guid EventID { get; set; }

        /// <summary>
        /// Together with ParentSystemClassID this identifies the owning item; GetByParentID,
        /// SearchComposites and DeleteByParentID all select on this value.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Item Title")]
        [Sortable]
        public Guid? ParentID { get; set; }

        /// <summary>
        /// The owning item's system class, picked from the server-side SystemClass picklist and
        /// shown through the ParentSystemClassTitle foreign-key column.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [NiceName("Item Type")]
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.ServerSide)]
        [Sortable]
        public int? ParentSystemClassID { get; set; }

        /// <summary>
        /// Required and limited to 100 characters. Copy appends " - Copy n" to it, and Find matches
        /// it exactly.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [IsRequired]
        [NewValue("")]
        [NiceName("Title")]
        [Searchable]
        [Sortable]
        [StringLength(100)]
        public string Title { get; set; }

        [DataField]
        [DoNotEncode]
        [IsTextArea]
        [NewValue("")]
        [NiceName("Description")]
        [Searchable]
        [Sortable]
        public string Description { get; set; }

        [DataField]
        [DoNotEncode]
        [NewValue(false)]
        [BoolDisplay("Yes", "No", "unknown")]
        [NiceName("Is Closing")]
        [Sortable]
        public bool IsClosing { get; set; }

        /// <summary>
        /// Decides whether metadata is kept: Update(Event, ParameterDictionary, List&lt;Guid&gt;)
        /// reads the template's MetaDataGroupID, and when this is null the supplied metadata is
        /// discarded.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [ForeignKey(typeof(Template), "Title", "TemplateTitle", "Html Template for Display")]
        [NiceName("Html Template for Display")]
        [PicklistField(PicklistName = typeof(EventsTemplatePickList), IgnoreOnRefresh = "*", Mode = PicklistMode.Client, FinderType = typeof(Views.EventsTemplateView))]
        [Sortable]
        public Guid? TemplateID { get; set; }

        /// <summary>
        /// When this changes, Update(Event, ...) carries the new value over to occurrences that
        /// still hold the old one.
        /// </summary>
        [DataField]
        [DoNotEncode]
        [NiceName("Content")]
        [Sortable]
        public Guid? ContentID { get; set; }

        [DataField]
        [DoNotEncode]
        [NewValue("")]
        [NiceName("Link")]
        [Sortable]
        public string Link { get; set; }

        [DataField]
        [DoNotEncode]
        [NewValue(false)]
        [BoolDisplay("Yes", "No", "unknown")]
        [NiceName("Observe Closings")]
        [Sortable]
        public bool ObserveClosings { get; set; }

        [DataField]
        [DoNotEncode]
        [NewValue(true)]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NiceName("Active")]
        [Sortable]
        public bool Active { get; set; }

        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Modified By")]
        [Sortable]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Set to the current time on new records and disabled for editing.
        /// </summary>
        [DataField]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [DoNotEncode]
        [Disabled]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Created")]
        [Sortable]
        public DateTime Created { get; set; }

        [DataField]
        [DoNotEncode]
        [Disabled]
        [NiceName("Created By")]
        [Sortable]
        public Guid? CreatedBy { get; set; }

        [DataField]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
        [DoNotEncode]
        [Disabled]
        [IsRequired]
        [NewValue(NewValue.SpecialValue.Now)]
        [NiceName("Modified")]
        [Sortable]
        public DateTime Modified { get; set; }

        /// <summary>
        /// Parameterless constructor; NewDataContext uses it only to reach the instance method
        /// GetDataContext.
        /// </summary>
        public Event()
            : base()
        {
        }

        /// <summary>
        /// Builds an Event from a tw_Event row; Find and the Composite row constructor use it.
        /// </summary>
        public Event(Data.tw_Event obj)
            : base(obj)
        {
        }

        public override DataContext GetDataContext()
        {
            // CommandTimeout is in seconds, so 36000 gives each command up to ten hours.
            return new Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Each read returns a new context, so the caller owns it and must dispose it; every use in
        /// this class sits in a using block.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get { return new Event().GetDataContext() as Data.PlatformDataContext; }
        }

        public override Type GetEditorViewType()
        {
            return typeof(Views.EventView);
        }

        /// <summary>
        /// Counts the rows for a filter or filter condition. It sets FilterID on a fresh
        /// QueryModifier, builds the standard search query in its own context, applies the modifier
        /// and counts the result.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier modifier = new QueryModifier();
            modifier.FilterID = FilterIDOrFilterConditionID;

            using (var ctx = NewDataContext)
            {
                var query = App.search_query(ctx, modifier);

                var count = query.Apply(ctx, modifier).Count();

                return count;
            }
        }

        public override int GetSystemClassId()
        {
            // Fixed system class number for events; Update passes it to MetaDataValue
            // reconciliation through GetSystemClassId.
            return 500;
        }

        public override string SecurableName
        {
            get { return "Event"; }
        }

        /// <summary>
        /// Static application logic for events. Most methods open their own data context or
        /// transaction, and they return PagedResult or ValidationResultCollection, which callers
        /// combine with +=.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Event, Data.tw_Event, Full, Guid, App>
        {
            /// <summary>
            /// Returns the searchable events that have no CalendarJoinEvent row for the given
            /// calendar. An event linked only to some other calendar is still returned.
            /// </summary>
            public static PagedResult<Full> GetNotInCalendar(Guid CalendarID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = CalendarJoinEvent.App.table(ctx);

                    var query = search_query(ctx, modifier);

                    // The subquery is built from the join table taken from the same context, so
                    // both parts of the query share ctx.
                    var qReturn = query.Where(a => !(from b in table where b.CalendarID == CalendarID select b.EventID).Contains(a.EventID));

                    return qReturn.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Same as GetNotInCalendar, but excludes events already linked to the given resource
            /// through ResourceJoinEvent.
            /// </summary>
            public static PagedResult<Full> GetNotInResource(Guid ResourceID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var table = ResourceJoinEvent.App.table(ctx);

                    var query = search_query(ctx, modifier);

                    var qReturn = query.Where(a => !(from b in table where b.ResourceID == ResourceID select b.EventID).Contains(a.EventID));

                    return qReturn.Apply(ctx, modifier);
                }
            }

            public static PagedResult<Full> GetByTemplateID(Guid TemplateID, QueryModifier modifier = null) 
            { 
                // A modifier supplied by the caller is changed in place and keeps the TemplateID
                // filter after the call.
                modifier = modifier ?? new QueryModifier(); 
                modifier.AddColumnFilter(new ColumnFilter("TemplateID", typeof(Guid).ToString(), TemplateID.ToString())); 
                return Search(modifier); 
            } 
      
            public static Event NewWithTemplateID(Guid TemplateID) 
            { 
                // Passes TemplateID through the parameter dictionary, so New fills it in along
                // with the other starting values.
                var ret = New(new ParameterDictionary().AddTo("TemplateID", TemplateID)); 
                return ret; 
            } 

            /// <summary>
            /// Creates a new event with its defaults and ties it to an owning item of the given
            /// system class.
            /// </summary>
            public static Event New(Guid ParentID, int ParentSystemClassID)
            {
                var ret = New();
                ret.ParentID = ParentID;
                ret.ParentSystemClassID = ParentSystemClassID;
                return ret;
            }

            public static PagedResult<Full> GetByParentID(Guid ParentID, QueryModifier modifier = null)
            {
                // As in GetByTemplateID, a modifier supplied by the caller gains the ParentID
                // column filter.
                modifier = modifier ?? new QueryModifier();

                modifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(Guid).ToString(), ParentID.ToString()));
                return Search(modifier);
            }

            /// <summary>
            /// Links an existing EventID to a parent unless an event with that ID is already
            /// returned for the parent. It scans the parent's search results, and if no match is
            /// found it saves a new event under the caller's EventID. If a match is found it saves
            /// nothing and returns Success.
            /// </summary>
            public static ValidationResultCollection AddTo(Guid EventID, Guid ParentID, int ParentSystemClassID)
            {
                var found = false;
                var results = GetByParentID(ParentID, null);

                if (results != null && results.TotalRecords > 0)
                {
                    foreach (var res in results)
                    {
                        if (res.EventID == EventID)
                        {
                            found = true;
                            break;
                        }
                    }
                }

                if (!found)
                {
                    var obj = New(ParentID, ParentSystemClassID);
                    // Replaces the Guid that New generated, so the row is saved under the ID the
                    // caller supplied.
                    obj.EventID = EventID;
                    return Update(obj);
                }

                return ValidationResultCollection.Success;
            }

            /// <summary>
            /// Deletes every event returned for a parent inside one transaction. It stops at the
            /// first failed delete and completes the transaction only when every delete succeeded,
            /// so earlier deletes roll back if a later one fails.
            /// </summary>
            public static ValidationResultCollection DeleteByParentID(Guid ParentID)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection results = ValidationResultCollection.Success;

                    var records = GetByParentID(ParentID, null);

                    if (records != null)
                    {
                        foreach (Full record in records)
                        {
                            var result = Delete(record, true);
                            results += result;
                            if (!result.WasSuccessful) break;
                        }
                    }

                    if (results.WasSuccessful) ts.Complete();

                    return results;
                }
            }

            /// <summary>
            /// Saves the target and then the join in one transaction. The join is skipped if the
            /// target fails, and the transaction completes only if both succeed.
            /// </summary>
            public static ValidationResultCollection Update(Composite comp)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    results += Update(comp.Target);
                    if (results.WasSuccessful)
                    {
                        results += Update(comp.Join);
                    }

                    if (results.WasSuccessful) ts.Complete();
                }
                return results;
            }

            /// <summary>
            /// Returns the paged composites for one parent, filtered on ParentID before the
            /// modifier's paging and sorting are applied.
            /// </summary>
            public static PagedResult<Composite> SearchComposites(Guid ParentID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var query = search_query_composite(ctx, modifier).Where(s => s.ParentID == ParentID);

                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Joins the search query with a second copy of itself on EventID and projects each
            /// match into a Composite. The projection reads every field from the outer row, so each
            /// Composite holds the flat values of one event.
            /// </summary>
            public static IQueryable<Composite> search_query_composite(DataContext ctx, QueryModifier modifier = null)
            {
                var q1 = search_query(ctx, modifier);
                var q2 = search_query(ctx, modifier);

                Expression<Func<Full, Guid>> outter = obj => obj.EventID;
                Expression<Func<Full, Guid>> inner = t => t.EventID;

                var q = q1.Join(q2, outter, inner, (obj, t) => new Composite()
                {
                    EventID = obj.EventID,
                    ParentID = obj.ParentID,
                    ParentSystemClassID = obj.ParentSystemClassID,
                    Title = obj.Title,
                    Description = obj.Description,
                    IsClosing = obj.IsClosing,
                    TemplateID = obj.TemplateID,
                    ContentID = obj.ContentID,
                    Link = obj.Link,
                    ObserveClosings = obj.ObserveClosings,
                    Active = obj.Active,
                    Created = obj.Created,
                    CreatedBy = obj.CreatedBy,
                    Modified = obj.Modified,
                    ModifiedBy = obj.ModifiedBy,
                    TemplateTitle = obj.TemplateTitle,
                    ParentTitle = obj.ParentTitle
                });

                return q;
            }

            /// <summary>
            /// Finds one composite by event and parent. Both IDs go in as column filters on the
            /// same modifier that is later applied, and the method returns null when nothing
            /// matches.
            /// </summary>
            public static Composite Get(Guid EventID, Guid ParentID)
            {
                var qModifier = new QueryModifier();

                qModifier.AddColumnFilter(new ColumnFilter("ParentID", typeof(System.Guid).ToString(), ParentID.ToString()));
                qModifier.AddColumnFilter(new ColumnFilter("EventID", typeof(System.Guid).ToString(), EventID.ToString()));

                using (var ctx = NewDataContext)
                {
                    var q = from s in search_query_composite(ctx, qModifier) select s;
                    return q.Apply(ctx, qModifier).FirstOrDefault();
                }
            }

            /// <summary>
            /// Creates two new events and gives the join the target's EventID. The target keeps its
            /// defaults, while the join also carries ParentID and ParentSystemClassID.
            /// </summary>
            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID)
            {
                Event e = New();
                Event j = New(ParentID, ParentSystemClassID);
                j.EventID = e.EventID;

                Composite ret = new Composite(e, j);
                return ret;
            }

            public static Composite NewComposite(Guid ParentID, int ParentSystemClassID, string From)
            {
                Composite ret = NewComposite(ParentID, ParentSystemClassID);

                // We now use Expands with an Attribute to handle the initial state.
                var expands = TraitAttribute.CreateOn<ExpandsTrait, Event>(ret.Target);
                // If Event has an ExpandsTrait, the dictionary it builds from From is applied to
                // the composite as its starting values; without the trait the composite stays as
                // NewComposite made it.
                if (expands != null) ret.ApplyDictionary(expands.Expand(From));

                return ret;
            }

            /// <summary>
            /// Saves a composite by copying its flat properties onto two new Event objects and
            /// saving the target first, then the join, in one transaction.
            /// </summary>
            public static ValidationResultCollection UpdateComposite(Composite obj)
            {
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    var target = new Event();
                    target.CopyProperties(obj);

                    var join = new Event();
                    join.CopyProperties(obj);

                    var results = ValidationResultCollection.Success;

                    try
                    {
                        results += Update(target);
                    }
                    catch (Common.Lib.Application.FoundSimilar fs)
                    {
                        // When saving the target raises FoundSimilar, the join takes the ID of the
                        // existing similar record. The target's result stays successful, so the
                        // join is still saved against that record.
                        join.EventID = fs.SimilarObject.GetValue<Guid>("EventID");
                    }

                    if (results.WasSuccessful) results += Update(join);

                    if (results.WasSuccessful) ts.Complete();

                    return results;
                }
            }

            /// <summary>
            /// Searches events, optionally keeping only those with at least one occurrence inside a
            /// date range. The bounds arrive as client-side strings and are converted out of the
            /// client timezone before they are compared.
            /// </summary>
            public static PagedResult<Full> SearchWithDates(QueryModifier modifier, string StartDate, string EndDate)
            {
                using (var ctx = NewDataContext)
                {
                    var query = search_query(ctx, modifier);

                    // The date filter is added when either string is non-empty. A bound that
                    // ToDateTimeNullable gives no value for stays null and leaves that side open.
                    if (!string.IsNullOrEmpty(StartDate) || !string.IsNullOrEmpty(EndDate))
                    {
                        var st = StartDate.ToDateTimeNullable();
                        if (st.HasValue) st = ClientSettings.ClientSettingsHelper.NormalizeFromClientTimezone(st.Value);
                        var en = EndDate.ToDateTimeNullable();
                        if (en.HasValue) en = ClientSettings.ClientSettingsHelper.NormalizeFromClientTimezone(en.Value);

                        // An event qualifies if any one occurrence fits both bounds. With only
                        // EndDate given, an occurrence ending at or before it is enough; with
                        // StartDate given, occurrences with no BeginDateTime never count.
                        query = query.Where(e => ctx.tw_Occurrences.Where(o => o.ParentID == e.EventID && (st == null || (o.BeginDateTime != null && o.BeginDateTime >= st)) && (en == null || (o.EndDateTime != null && o.EndDateTime <= en))).Count() > 0);
                    }

                    return query.Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Loads an event as a Full for the editor and returns null if it does not exist. It
            /// fills Calendars with every calendar ordered by Order, and IncludeCalendars with the
            /// calendars linked to this event.
            /// </summary>
            public static Full GetFull(Guid EventID)
            {
                Event found = Get(EventID);
                Full ret = found != null ? new Full(found) : null;

                if (ret != null)
                {
                    // Calendars
                    List<Calendar.Full> cals = Calendar.App.Search(null).PagedData.OrderBy(x => x.Order).ToList();
                    ret.Calendars = cals;

                    // IncludeCalendar
                    List<Calendar.Full> calsfor = Calendar.App.GetForEvent(EventID);
                    if (calsfor != null)
                    {
                        var dict = new ParameterDictionary();
                        // Each linked calendar becomes a key (its ID as a string) with the value
                        // "1". Two linked calendars give a two-entry dictionary, which is then
                        // serialized with SimpleJSON.
                        foreach (var cal in calsfor) dict[cal.CalendarID.ToString()] = "1";
                        ret.IncludeCalendars = SimpleJSON.Serialize(dict);
                    }
                }

                return ret;
            }

            /// <summary>
            /// Copies an event under the first free "Title - Copy n" title, along with its metadata
            /// and calendar links. If the original does not exist, it returns Success without doing
            /// anything.
            /// </summary>
            public static ValidationResultCollection Copy(Guid EventID)
            {
                var results = ValidationResultCollection.Success;

                var orig = Get(EventID);
                if (orig != null)
                {
                    // find the next close copy
                    int count = 1;
                    var title = "";
                    using (var ctx = NewDataContext)
                    {
                        while (true)
                        {
                            // Tries n = 1, 2, 3… against all tw_Events titles. If "Board - Copy 1"
                            // and "Board - Copy 2" exist, the loop stops at count 3 and uses
                            // "Board - Copy 3".
                            title = string.Format("{0} - Copy {1}", orig.Title, count);

                            var copies = from e in ctx.tw_Events where e.Title == title select e;

                            if (copies.Count() == 0) break;

                            // The loop gives up when count reaches 1000, and the exception below
                            // is thrown before the try block, so it reaches the caller instead of
                            // the returned results.
                            count++; if (count == 1000) break;
                        }
                        if (count == 1000) throw new Exception("I was unable to Copy this event; you cannot make more than 1000 copies of the same event, sorry!  Most likely this is a system logic issue, please contact technical support!"); 
                    }

                    // Copy Get, Set new id and title
                    var copy = New();
                    copy.ParentID = orig.ParentID;
                    copy.ParentSystemClassID = orig.ParentSystemClassID;
                    copy.Title = title;
                    copy.Description = orig.Description;

                    try
                    {
                        using (var ts = TransactionHelper.NewReadCommitted())
                        {
                            copy.Active = orig.Active;
                            copy.ContentID = orig.ContentID;
                            copy.TemplateID = orig.TemplateID;
                            copy.IsClosing = orig.IsClosing;

                            // save MetaDatas
                            var MetaDatas = new ParameterDictionary(MetaDataValue.App.GetByParentIDAsDictionary(orig.EventID));

                            // do update
                            results += Update(copy, MetaDatas, null);

                            // copy Calendars
                            if (results.WasSuccessful)
                            {
                                var calendars = Calendar.App.GetForEvent(orig.EventID);
                                if (calendars != null && calendars.Count > 0)
                                {
                                    var newCalIds = calendars.Select(x => x.CalendarID).ToList();
                                    // Links the copy to the same calendar IDs as the original.
                                    results += CalendarJoinEvent.App.ReconcileForEvent(copy.EventID, newCalIds);
                                }
                            }

                            if (results.WasSuccessful) ts.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception inside the try, including one from Update or
                        // ReconcileForEvent, is added to the results instead of being thrown. The
                        // transaction is then disposed without completing, so its work rolls back.
                        results.Add(ex);
                    }
                }

                return results;
            }

            /// <summary>
            /// Returns the first event whose title matches exactly and that has an occurrence with
            /// exactly these begin and end values, or null if there is none. The parameter names
            /// say the values are UTC, and they are compared without conversion.
            /// </summary>
            public static Event Find(DateTime BeginDateTimeUtc, DateTime EndDateTimeUtc, string Title)
            {
                using (var ctx = NewDataContext)
                {
                    var q = (from e in ctx.tw_Events
                             where
                                 e.Title == Title &&
                                 (from o in ctx.tw_Occurrences
                                  where
                                      o.ParentID == e.EventID &&
                                      o.BeginDateTime == BeginDateTimeUtc &&
                                      o.EndDateTime == EndDateTimeUtc
                                  select o).Count() > 0
                             select new Event(e)).FirstOrDefault();

                    return q;
                }
            }

            /// <summary>
            /// Saves an event in one transaction with its template metadata, its calendar links
            /// (optional), and the changes that should carry over to its occurrences. Each step
            /// runs only if the steps before it succeeded. Any exception is added to the results,
            /// and the transaction then rolls back.
            /// </summary>
            public static ValidationResultCollection Update(Event ev, ParameterDictionary MetaDatas, List<Guid> CalendarIDs)
            {
                var results = ValidationResultCollection.Success;
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    try
                    {
                        // Reads the stored version before saving, because the occurrence step
                        // below compares old values with new ones.
                        Event oldeve = Get(ev.EventID);

                        results = Update(ev);

                        // Metadata only applies to templated events. Even with a template, nothing
                        // is reconciled unless the template is found and has a MetaDataGroupID.
                        if (ev.TemplateID == null) MetaDatas = null;

                        if (results.WasSuccessful)
                        {
                            Guid? groupid = null;
                            if (ev.TemplateID != null)
                            {
                                Template temp = Template.App.Get(ev.TemplateID.Value);
                                if (temp != null) groupid = temp.MetaDataGroupID;
                            }

                            if (groupid != null)
                            {
                                results += MetaDataValue.App.ValidateAndReconcile(ev.EventID, ev.GetSystemClassId(), ev, groupid.Value, MetaDatas, false);
                            }
                        }

                        if (results.WasSuccessful)
                        {
                            // A null CalendarIDs leaves calendar links as they are. Any list, even
                            // an empty one, is handed to ReconcileForEvent.
                            if (CalendarIDs != null)
                            {
                                results += CalendarJoinEvent.App.ReconcileForEvent(ev.EventID, CalendarIDs);
                            }
                        }

                        // carry changes over to occurrences that still hold the old values
                        if (results.WasSuccessful)
                        {
                            var occs = Occurrence.App.GetByParentID(ev.EventID, null);
                            foreach (var occ in occs)
                            {
                                var isChanged = false;
                                // A field is copied to an occurrence only when it changed on the
                                // event and the occurrence still held the event's old value. If
                                // Title goes from "A" to "B", an occurrence titled "A" becomes
                                // "B", and one titled "C" keeps its title.
                                if (oldeve.Title != ev.Title && oldeve.Title == occ.Title)
                                {
                                    isChanged = true;
                                    occ.Title = ev.Title;
                                }
                                if (oldeve.Description != ev.Description && oldeve.Description == occ.Description)
                                {
                                    isChanged = true;
                                    occ.Description = ev.Description;
                                }
                                if (oldeve.TemplateID != ev.TemplateID && oldeve.TemplateID == occ.TemplateID)
                                {
                                    isChanged = true;
                                    occ.TemplateID = ev.TemplateID;
                                }
                                if (oldeve.ContentID != ev.ContentID && oldeve.ContentID == occ.ContentID)
                                {
                                    isChanged = true;
                                    occ.ContentID = ev.ContentID;
                                }
                                
                                if (isChanged)
                                {
                                    results += Occurrence.App.Update(occ);
                                }
                                // Stops at the first failed occurrence update; the transaction is
                                // then not completed.
                                if (!results.WasSuccessful)
                                {
                                    break;
                                }
                            }
                        }

                        if (results.WasSuccessful) ts.Complete();
                    }
                    catch (Exception ex)
                    {
                        results.Add(ex);
                    }
                }

                return results;
            }

            /// <summary>
            /// Returns one CalendarEvent for each occurrence in the range, joined to its event for
            /// Link, Title and Description. The bounds are first widened with MakeStartDate and
            /// MakeEndDate, and both comparisons are strict. A null bound leaves that side open.
            /// </summary>
            public static List<CalendarEvent> GetCalendarEventOccurrencesBetween(DateTime? StartDate, DateTime? EndDate)
            {
                using (var ctx = NewDataContext)
                {
                    if (StartDate != null) StartDate = StartDate.Value.MakeStartDate();
                    if (EndDate != null) EndDate = EndDate.Value.MakeEndDate();

                    var q = from o in ctx.tw_Occurrences
                            join e in ctx.tw_Events on o.ParentID equals e.EventID
                            where (StartDate == null || o.BeginDateTime > StartDate) &&
                                  (EndDate == null || o.EndDateTime < EndDate)
                            select new CalendarEvent()
                            {
                                OccurrenceID = o.OccurrenceID,
                                Link = e.Link,
                                Title = e.Title,
                                Description = e.Description,
                                StartDate = o.BeginDateTime,
                                EndDate = o.EndDateTime
                            };

                    return q.ToList();
                }
            }

            /// <summary>
            /// Holds one import row. Dates, times, the calendar and the all-day flag are kept as
            /// raw strings, and the template can be given by ID or by title.
            /// </summary>
            public class ForImport
            {
                public string Title { get; set; }
                public string Description { get; set; }
                public string BeginDate { get; set; }
                public string EndDate { get; set; }
                public string BeginTime { get; set; }
                public string EndTime { get; set; }
                public string Calendar { get; set; }
                public Guid? TemplateID { get; set; }
                public string TemplateTitle { get; set; }
                public string AllDay { get; set; }
                public string AllDayDate { get; set; }
            }
        }

        public class SystemFilters
        {
        }

        /// <summary>
        /// A Full that also keeps its two source events. Both constructors fill the flat properties
        /// from the pair through ApplicationCommon.Apply and then store the pair as Target and
        /// Join.
        /// </summary>
        [XmlType("EventComposite", Namespace = "https://www.schemas.example/schemas/EventComposite")]
        public class Composite : Full, IComposite<Event, Event>
        {
            public Composite() : base() { }

            /// <remarks>
            /// Sets this object's properties using parameter objects.
            /// </remarks>
            public Composite(Data.tw_Event obj, Data.tw_Event join)
            {
                ApplicationCommon.Apply(this, obj, join);

                this.Target = new Event(obj);
                this.Join = new Event(join);
            }

            public Composite(Event obj, Event join)
            {
                ApplicationCommon.Apply(this, obj, join);

                this.Target = obj;
                this.Join = join;
            }

            public Event Target { get; set; }
            public Event Join { get; set; }

            public string TemplateTitle { get; set; }
        }

        /// <summary>
        /// An Event with extra fields for display: template and parent titles from the search
        /// projection, plus the Calendars and IncludeCalendars values that GetFull fills in.
        /// </summary>
        [XmlType("EventFull", Namespace = "https://www.schemas.example/schemas/EventFull")]
        public class Full : Event, IExtend<Event, Full>
        {
            /// <remarks>
            /// This is the default constructor called from the linq search during the selection.
            /// </remarks>
            public Full() 
                : base() 
            { 
                // do not modify
            }

            /// <remarks>
            /// This is the constructor used in the Apply Action.
            /// </remarks>
            public Full(object obj) 
            { 
                ApplicationCommon.Apply(this, obj);
            }

            /// <remarks>
            /// This is the constructor sync'd to the inherited method Create(object[] args) in 
            /// GalsanexCrudApplicationLogicBase.
            /// </remarks>
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            [DataField]
            [NiceName("Template")]
            public string TemplateTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// Every calendar in the system, in Order order, as loaded by GetFull, not only those
            /// linked to this event.
            /// </summary>
            public List<Calendar.Full> Calendars { get; set; }
            public string IncludeCalendars { get; set; }
        }

        /// <summary>
        /// Runs before an event is deleted, inside a read-committed transaction. Objects that are
        /// not an Event pass with Success.
        /// </summary>
        public class CascadingDelete : Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results = ValidationResultCollection.Success;

                Event obj = to_delete as Event;
                if (obj == null) return results;

                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    string warn = "";
                    int count = 0;

                    PagedResult<CalendarJoinEvent.Full> res = null;

                    res = CalendarJoinEvent.App.GetByEventID(obj.EventID, null);

                    if (res != null && res.TotalRecords > 0)
                    {
                        // After confirmation, every calendar join of the event is deleted. Unlike
                        // DeleteByParentID, this loop does not stop at a failure; it adds up all
                        // results.
                        if (Confirmed) 
                        {
                            foreach (var jo in res) results += CalendarJoinEvent.App.Delete(jo.CalendarJoinEventID, true);
                        }
                        else
                        {
                            // Without confirmation nothing is deleted, and only the number of
                            // joins is recorded. With 3 joins the message reads "<b>3</b> Calendar
                            // Join Events will also be deleted.".
                            count = res.TotalRecords ?? 0;
                            if (count > 0) warn += string.Format("<b>{0}</b> Calendar Join Events will also be deleted.<br/>", count);
                        }
                    }

                    // The confirmation prompt goes in as a Warning-level result, and only when
                    // there is something to warn about and nothing has failed.
                    if (!string.IsNullOrEmpty(warn) && results.WasSuccessful) results.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, Message = "Are you sure you want to delete this record?<br/><br/>" + warn });

                    if (results.WasSuccessful) ts.Complete();

                    return results;
                }
            }
        }

        /// <summary>
        /// Lists all events sorted by Title. Each item shows the title and carries the EventID as
        /// its value; when there are no events, a single "None to display" item is returned.
        /// </summary>
        public class EventPickList : Common.Admin.Views.PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> picklist = new List<PickListItem>();

                QueryModifier q = QueryModifier.EnsureDefaultSorting(null, "Title");
                
                PagedResult<Full> data = null;
                bool getData = true;

                // Get Full; change query as necessary
                if (getData)
                    data = App.Search(q);

                // The check uses TotalRecords, so an empty search result and a null result both
                // give the placeholder item.
                if (data == null || data.TotalRecords == 0)
                {
                    return new List<PickListItem> { new PickListItem("None to display") };
                }
                else
                {
                    foreach (var l in data) picklist.Add(new PickListItem(l.Title.ToString(), l.EventID.ToString()));
                    return picklist;
                }
            }

            public override Type OperatingOnType
            {
                get { return typeof(Event); }
                // The setter ignores any value, so OperatingOnType always reports Event.
                set { }
            }

            public override Type FinderType
            {
                get
                {
                    // Names EventView as the finder view for this picklist, the same view
                    // GetEditorViewType returns for editing.
                    return typeof(Views.EventView);
                }
            }
        }
    }
}
