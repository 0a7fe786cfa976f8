/*
 * Stores calendar feeds, each a titled, optionally public set of calendars that may belong to one
 * person, and serves their events as ICS or RSS text. The nested App class holds the static
 * operations. A person's feed is found or created on first use. Its calendar links live in join
 * rows, which are reconciled inside a read-committed transaction. Feed output reads those join
 * rows, gathers the events and renders them in the requested format. Relative access URLs are
 * filled in on returned Full objects. CascadingDelete either removes a feed's join rows or asks
 * for confirmation first, depending on the Confirmed flag.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Linq;
using System.Linq;
using System.Xml.Serialization;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Hooks the nested CascadingDelete class into deletes of this type, so join rows are handled
    /// before a feed row is removed.
    /// </summary>
    [CalendarFeed.CascadingDelete()]
    public class CalendarFeed : GalsanexPlatformObject<CalendarFeed, tw_CalendarFeed>
    {
        /// <summary>
        /// The Feed's Primary Key [read-only].
        /// </summary>
        [PrimaryKey()]
        [NewValue(NewValue.SpecialValue.NewSequentialGuid)]
        [IsRequired()]
        [NiceName("Calendar Feed")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
        public Guid CalendarFeedID { get; set; }

        /// <summary>
        /// The Feed's Title.
        /// </summary>
        [IsRequired()]
        [NiceName("Title")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [StringLength(100)]
        [NewValue("")]
        public string Title { get; set; }

        /// <summary>
        /// The Calendar's Description.
        /// </summary>
        [NiceName("Description")]
        [DataField()]
        [DoNotEncode()]
        [Searchable()]
        [IsTextArea()]
        [NewValue("")]
        public string Description { get; set; }

        /// <summary>
        /// Is Public.
        /// </summary>
        [IsRequired()]
        [NiceName("Is Public")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IsPublic { get; set; }

        /// <summary>
        /// The Owner's Person.
        /// </summary>
        [PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.PickOnly)]
        [ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
        [NiceName("Person")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        public Guid? PersonID { get; set; }

        /// <summary>
        /// Created.
        /// </summary>
        [IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.NewDateTimeNow)]
        public DateTime Created { get; set; }
        /// <summary>
        /// Created By.
        /// </summary>
        [NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Nullable<Guid> CreatedBy { get; set; }

        /// <summary>
        /// Modified.
        /// </summary>
        [IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        [NewValue(NewValue.SpecialValue.NewDateTimeNow)]
        public DateTime Modified { get; set; }
        /// <summary>
        /// Modified By.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
        public Nullable<Guid> ModifiedBy { get; set; }




        //-------------------------------------------------------------------
        // Constructors
        //-------------------------------------------------------------------
        public CalendarFeed() : base() { }
        /// <summary>
        /// Wraps an existing tw_CalendarFeed data row, passing it straight to the base class.
        /// </summary>
        public CalendarFeed(tw_CalendarFeed obj) : base(obj) { }

        //-------------------------------------------------------------------
        // GetDataContext
        //-------------------------------------------------------------------
        public override DataContext GetDataContext()
        {
            // LINQ to SQL CommandTimeout is in seconds, so 36000 allows a command up to ten hours.
            return new PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }
        //-------------------------------------------------------------------
        // NewDataContext
        //-------------------------------------------------------------------
        protected static PlatformDataContext NewDataContext
        {
            get
            {
                // Builds a throwaway instance only to reach the instance override; every access
                // returns a new context, which callers dispose with using.
                return new CalendarFeed().GetDataContext() as PlatformDataContext;
            }
        }
        //-------------------------------------------------------------------
        // GetSystemClassId
        //-------------------------------------------------------------------
        public override int GetSystemClassId()
        {
            // Always throws, so any base-class path that needs a system class id fails for this
            // type.
            throw new Exception("The type CalendarFeed does not have its SystemClassId set!");
        }

        //-------------------------------------------------------------------
        // SecurableName
        //-------------------------------------------------------------------
        public override string SecurableName { get { return "CalendarFeed"; } }

        //-------------------------------------------------------------------
        // App
        //-------------------------------------------------------------------
        public partial class App : GalsanexCrudApplicationLogic<CalendarFeed, tw_CalendarFeed, Full, Guid, App>
        {
            /// <summary>
            /// Relative URL templates; the placeholder is replaced with the feed Guid in its
            /// default ToString form (lowercase, hyphenated).
            /// </summary>
            const string _Calendar_Feed_Url = "calendars/single/{CalendarFeedID}.ics";
            const string _Calendar_Feed_Url_RSS = "calendars/single/rss/{CalendarFeedID}.rss";
            public static PagedResult<CalendarFeed.Full> GetNotInCalendar(Guid CalendarID, QueryModifier modifier = null)
            {

                var q = new { CalendarID = CalendarID };
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var join_table = CalendarFeedJoinCalendar.App.table(ctx);
                    // Keeps feeds whose ID is absent from this calendar's join rows, including
                    // feeds with no join rows at all; the subquery is translated into the same SQL
                    // statement.
                    var _q = search_query(ctx, modifier).Where(a => (from b in join_table
                                                                     where b.CalendarID == q.CalendarID
                                                                     select b.CalendarFeedID).Contains(a.CalendarFeedID) == false);

                    // Apply runs the query inside the using block; the context is disposed right
                    // after.
                    return _q.Apply(ctx, modifier);
                }

            }
            public static PagedResult<CalendarFeed.Full> GetByPersonID(Guid PersonID, QueryModifier modifier = null)
            {
                // Adds the PersonID filter to the caller's modifier itself, so a passed-in
                // modifier keeps the filter after the call.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("PersonID", "System.Guid", PersonID.ToString()));

                return CalendarFeed.App.Search(modifier);
            }
            public static CalendarFeed NewWithPersonID(Guid PersonID)
            {
                // Only builds the object with PersonID preset from the parameter dictionary;
                // nothing is saved here.
                var _calendarfeed = CalendarFeed.App.New(new ParameterDictionary().AddTo("PersonID", PersonID));

                return _calendarfeed;
            }
            public static string GetCalendarFeedUrlFor(Guid CalendarFeedID)
            {
                // For example, a feed Guid yields "calendars/single/" + that Guid + ".ics".
                return _Calendar_Feed_Url.Replace("{CalendarFeedID}", CalendarFeedID.ToString());
            }
            public static string GetRSSCalendarFeedUrlFor(Guid CalendarFeedID)
            {
                return _Calendar_Feed_Url_RSS.Replace("{CalendarFeedID}", CalendarFeedID.ToString());
            }
            public static CalendarFeed.Full GetFullWithAccessIntact(Guid CalendarFeedID)
            {
                // An unknown ID gives null from GetFull, and the URLs are then left unset.
                var _feed = CalendarFeed.App.GetFull(CalendarFeedID);
                if (_feed != null)
                {
                    _feed.AccessUrl = GetCalendarFeedUrlFor(CalendarFeedID);
                    _feed.RssAccessUrl = GetRSSCalendarFeedUrlFor(CalendarFeedID);
                }
                return _feed;
            }
            public static Full GetPersonalFeedForLoggedInUser()
            {
                // With nobody logged in, an otherwise empty Full is returned, carrying only
                // NoPublicFeeds = true.
                var _person = Person.App.GetLoggedInPerson();
                if (_person == null)
                    return new Full { NoPublicFeeds = true };

                // Finds the person's feed or creates and saves one, then lifts it into a Full so
                // the UI-only properties can be set.
                var _full = new Full(GetOrCreateForPersonID(_person.PersonID));

                _full.Calendars = Calendar.App.GetPublicAndWithPermission();

                var _feeds = CalendarFeedJoinCalendar.App.GetByCalendarFeedID(_full.CalendarFeedID);
                if (_feeds != null && _feeds.Count > 0)
                {
                    var _include_calendars = new ParameterDictionary();
                    // Keys are upper-cased calendar Guids mapped to "1", so the serialized JSON
                    // works as a lookup set; a repeated calendar ID collapses to one key.
                    foreach (var _feed in _feeds)
                        _include_calendars[_feed.CalendarID.ToString().ToUpper()] = "1";

                    _full.IncludeCalendars = Galsanex.Common.Lib.Serialization.SimpleJSON.Serialize(_include_calendars);
                }
                _full.AccessUrl = GetCalendarFeedUrlFor(_full.CalendarFeedID);
                _full.RssAccessUrl = GetRSSCalendarFeedUrlFor(_full.CalendarFeedID);

                // Loads the public feeds, with their URLs, only to test whether any exist.
                var _public = GetPublic(null);
                var _has_public_feeds = _public.PagedData != null && _public.PagedData.Count > 0;
                _full.NoPublicFeeds = !_has_public_feeds;

                return _full;
            }
            public static ValidationResultCollection UpdatePersonalizedFeedForCurrentUser(string Title, List<Guid> CalendarIDs)
            {
                // Starts as success; each += merges another step's results, and WasSuccessful then
                // gates the following steps.
                ValidationResultCollection _results = ValidationResultCollection.Success;

                var _person = Person.App.GetLoggedInPerson();
                // With no logged-in person nothing changes and an unmodified success is returned.
                if (_person == null)
                    return _results;

                // Creating the feed, renaming it and reconciling its calendars commit together
                // only if Complete is reached; otherwise even a newly created feed is rolled back.
                using (var _trans = TransactionHelper.NewReadCommitted())
                {
                    try
                    {
                        var _calendarfeed = GetOrCreateForPersonID(_person.PersonID);

                        // Update is skipped when the title is unchanged, avoiding a needless
                        // write.
                        if (_calendarfeed.Title != Title)
                        {
                            _calendarfeed.Title = Title;
                            _results += Update(_calendarfeed);
                        }
                        if (_results.WasSuccessful)
                        {
                            // A null list leaves the feed's calendar links untouched, while an
                            // empty list is still passed on to reconciliation.
                            if (CalendarIDs != null)
                            {
                                _results += CalendarFeedJoinCalendar.App.ReconcileForCalendarFeed(_calendarfeed.CalendarFeedID, CalendarIDs);
                            }
                        }

                        if (_results.WasSuccessful)
                        {
                            _results.Message = "Your Personalized Feed was updated successfully.";
                            _trans.Complete();
                        }

                    }
                    catch (Exception ex)
                    {
                        // Exceptions become entries in the results instead of propagating;
                        // Complete has not run, so the transaction rolls back on dispose.
                        _results.Add(ex);
                    }
                }

                return _results;
            }
            public static PagedResult<CalendarFeed.Full> GetPublic(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // Only feeds flagged IsPublic; the caller's modifier still supplies paging,
                    // sorting and further filters.
                    var _q = search_query(ctx, modifier).Where(x => x.IsPublic == true);
                    var _paged = _q.Apply(ctx, modifier);
                    // AccessUrl and RssAccessUrl are not data fields, so they are filled on each
                    // returned item after the query.
                    if (_paged != null)
                    {
                        foreach (var _obj in _paged.PagedData)
                        {
                            _obj.AccessUrl = GetCalendarFeedUrlFor(_obj.CalendarFeedID);
                            _obj.RssAccessUrl = GetRSSCalendarFeedUrlFor(_obj.CalendarFeedID);
                        }
                    }

                    return _paged;
                }
            }
            public static PagedResult<CalendarFeed.Full> GetGeneral(QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    // General feeds are those with no owning person; unlike GetPublic, IsPublic is
                    // not checked.
                    var _q = search_query(ctx, modifier).Where(x => x.PersonID == null);
                    var _paged = _q.Apply(ctx, modifier);
                    if (_paged != null)
                    {
                        foreach (var _obj in _paged.PagedData)
                        {
                            _obj.AccessUrl = GetCalendarFeedUrlFor(_obj.CalendarFeedID);
                            _obj.RssAccessUrl = GetRSSCalendarFeedUrlFor(_obj.CalendarFeedID);
                        }
                    }

                    return _paged;
                }
            }
            public static CalendarFeed GetOrCreateForPersonID(Guid PersonID)
            {
                // When a person has several feeds, First takes whichever one the default search
                // order returns first.
                var _paged = GetByPersonID(PersonID, null);
                if (_paged != null && _paged.Count > 0)
                    return _paged.PagedData.First();

                // An unknown person yields null instead of a feed pointing at a missing person.
                var _person = Person.App.Get(PersonID);
                if (_person == null)
                    return null;

                var _new = App.NewWithPersonID(PersonID);
                // The title is the person's first name, a space and the last name, after a fixed
                // prefix.
                _new.Title = "Personalized Calendar Feed for " + _person.Firstname + " " + _person.Lastname;
                // Personal feeds start private, so they are excluded from GetPublic.
                _new.IsPublic = false;
                // Update saves the new record here; a failure throws with the first exception,
                // warning or fatal message.
                var _results = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<CalendarFeed, tw_CalendarFeed, CalendarFeed.Full, Guid, CalendarFeed.App>.Update(_new);
                if (!_results.WasSuccessful)
                    throw new Exception(_results.ExceptionsWarningsAndFatals[0].Message);

                return _new;
            }
            /// <summary>
            /// The events of the feed's calendars between BeginDate and EndDate: only public events
            /// for a public feed, also those the viewer may see for a personal one.
            /// </summary>
            public static List<CalendarItem> GetEvents(Guid CalendarFeedID, DateTime? BeginDate, DateTime? EndDate)
            {
                // An unknown feed gives an empty list, not null.
                var feed = Get(CalendarFeedID);
                if (feed == null) return new List<CalendarItem>();
                List<Guid> calendars;
                using (var ctx = NewDataContext)
                    calendars = ctx.tw_CalendarFeedJoinCalendars.Where(x => x.CalendarFeedID == CalendarFeedID).Select(x => x.CalendarID).ToList();
                var modifier = new QueryModifier { StartDate = BeginDate, EndDate = EndDate };
                // The third and fourth arguments are always opposite, so exactly one of them is
                // true for any feed.
                return CalendarUIHelper.GetEvents(calendars, modifier, feed.IsPublic, !feed.IsPublic, false, false);
            }

            public static string GetFeedFor(Guid CalendarFeedID, DateTime? BeginDate, DateTime? EndDate, FeedFormat Format)
            {
                var _feed = Get(CalendarFeedID);
                var _list = GetEvents(CalendarFeedID, BeginDate, EndDate);

                // An unknown feed, no events in range, or a format other than ICS or RSS all
                // produce an empty string rather than an empty calendar document.
                if (_feed != null && _list != null && _list.Count > 0)
                {
                    if (Format == FeedFormat.ICS)
                    {
                        return CalendarUIHelper.ConvertCalendarToICS(_feed, _list);
                    }
                    else if (Format == FeedFormat.RSS)
                    {
                        return CalendarUIHelper.ConvertCalendarToRSS(_feed, _list);
                    }
                }
                return "";
            }
            public static string[] AllowedFeedDomains
            {
                get
                {
                    // Comma-separated list; Split keeps spaces and empty entries, so "a.com,
                    // b.com" gives "a.com" and " b.com".
                    var _hosts = ConfigurationManager.AppSettings["CalendarFeed.AllowedDomains"];
                    if (!string.IsNullOrEmpty(_hosts))
                    {
                        return _hosts.Split(',').ToArray();
                    }
                    // A missing or empty setting yields null, not an empty array.
                    return null;
                }
            }

            /// <summary>
            /// Chooses the renderer in GetFeedFor.
            /// </summary>
            public enum FeedFormat
            {
                ICS,
                RSS
            }
        }

        /// <summary>
        /// FULL
        /// </summary>
        [XmlType("CalendarFeedFull", Namespace = "https://www.schoolsuite.example/schemas/CalendarFeedFull")]
        public class Full : CalendarFeed, Galsanex.Common.Lib.Application.IExtend<CalendarFeed, CalendarFeed.Full>
        {
            public Full() { }
            /// <summary>
            /// Builds a Full from another object through ApplicationCommon.Apply;
            /// GetPersonalFeedForLoggedInUser uses this to turn a CalendarFeed into a Full.
            /// </summary>
            public Full(object obj) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { Galsanex.Common.Lib.Application.ApplicationCommon.Apply(this, args); }

            /// <summary>
            /// Person.
            /// </summary>
            [DataField()]
            [NiceName("Person")]
            public string PersonTitle { get; set; }

            /// <summary>
            /// Not marked DataField; set only by the App methods that build access URLs.
            /// </summary>
            public string AccessUrl { get; set; }
            public string RssAccessUrl { get; set; }

            /// <summary>
            /// Filled only for the personal feed, with the calendars the current user may choose
            /// from.
            /// </summary>
            public List<CalendarUI> Calendars { get; set; }
            /// <summary>
            /// JSON set of selected calendar IDs as built in GetPersonalFeedForLoggedInUser; null
            /// when the feed has no join rows.
            /// </summary>
            public string IncludeCalendars { get; set; }
            /// <summary>
            /// True when no public feed exists, or when nobody is logged in.
            /// </summary>
            public bool NoPublicFeeds { get; set; }

        }
        /// <summary>
        /// Empty type with only a default constructor.
        /// </summary>
        public class SystemFilters
        {
            public SystemFilters() { }
        }

        public class CalendarFeedPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                var _items = new List<PickListItem>();
                // Items are sorted by Title unless sorting is already set.
                var _mod = QueryModifier.EnsureDefaultSorting(null, "Title");

                //CHECK FOR FILTERING BY CALENDARID
                bool? _filter = true;

                // Stays null until one of the two queries below runs.
                PagedResult<CalendarFeed.Full> _paged = null;
                // A key that is not a ParameterDictionary is replaced by an empty one, so _params
                // is never null after this line.
                var _params = key as ParameterDictionary ?? new ParameterDictionary();


                if (_params != null)
                {
                    if (_filter == true)
                    {
                        // A non-empty CalendarID limits the list to feeds not yet joined to that
                        // calendar and turns off the general search below.
                        var MySQLCalendarID = _params.GetValueOr<Guid>("CalendarID");
                        if (MySQLCalendarID != default(Guid))
                        {
                            _paged = CalendarFeed.App.GetNotInCalendar(MySQLCalendarID, _mod);
                            _filter = false;
                        }
                    }
                }


                if (_params != null && _params.ContainsKey("CalendarFeedID"))
                {
                    // Narrows the plain Search below to the given CalendarFeedID; the
                    // calendar-filtered query has already run by this point.
                    var _mysqlfilter = _params["CalendarFeedID"];
                    if (_mysqlfilter != null) _mod.AddSearch("CalendarFeedID", _mysqlfilter.ToString());
                }

                // Runs only when no CalendarID was supplied.
                if (_filter == true)
                    _paged = CalendarFeed.App.Search(_mod);

                if (_paged == null || _paged.TotalRecords == 0)
                {
                    // An empty result becomes a single placeholder item with a null value.
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }

                foreach (var _obj in _paged)
                    _items.Add(new PickListItem(Convert.ToString(_obj.Title), Convert.ToString(_obj.CalendarFeedID)));

                return _items;
            }


            public override Type OperatingOnType
            {
                get { return typeof(CalendarFeed); }
                // The setter ignores assignments; the type is fixed.
                set { }
            }

            public override Type FinderType
            {
                // The view type used as the finder for this picklist.
                get { return typeof(Galsanex.Platform.Application.Views.CalendarFeedView); }
            }
        }

        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                ValidationResultCollection _results = ValidationResultCollection.Success;

                // Objects that are not CalendarFeed pass through with success.
                CalendarFeed del = to_delete as CalendarFeed;
                if (del == null)
                    return _results;

                // Join-row deletions commit only if every step succeeded.
                using (var _trans = TransactionHelper.NewReadCommitted())
                {
                    string _deltext = "";
                    int _delcount = 0;

                    var calendarfeedjoincalendars = CalendarFeedJoinCalendar.App.GetByCalendarFeedID(del.CalendarFeedID);
                    if (calendarfeedjoincalendars != null && calendarfeedjoincalendars.TotalRecords > 0)
                    {
                        // When confirmed, every join row of the feed is deleted, and each result
                        // is merged so that any failure blocks the commit.
                        if (Confirmed)
                        {
                            foreach (var _obj in calendarfeedjoincalendars)
                                _results += CalendarFeedJoinCalendar.App.Delete(_obj.CalendarFeedJoinCalendarID, true);
                        }
                        else
                        {
                            // For example, 3 join rows produce "<b>3</b> Calendar Feed Join
                            // Calendars will also be deleted.<br/>".
                            _delcount = calendarfeedjoincalendars.TotalRecords.GetValueOrDefault();
                            if (_delcount > 0)
                                _deltext += string.Format("<b>{0}</b> Calendar Feed Join Calendars will also be deleted.<br/>", _delcount);
                        }
                    }

                    // Appends a confirmation-level result carrying the collected text, so the
                    // caller can ask the user and retry with Confirmed set.
                    if (!string.IsNullOrEmpty(_deltext) && _results.WasSuccessful)
                        _results.AddResult(new ValidationResult { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.isConfirmation, Message = "Are you sure you want to delete this record?<br/><br/>" + _deltext });

                    // On the unconfirmed path nothing was changed, so committing only ends the
                    // transaction.
                    if (_results.WasSuccessful)
                        _trans.Complete();
                    return _results;
                }
            }
        }
    }
}
