/*
 * Calendar maps the tw_Calendar table onto a platform object whose attributes drive editing,
 * sorting, search and the values a new record starts with. Its nested App class runs the read
 * queries. Each query opens its own PlatformDataContext through NewDataContext, starts from
 * search_query and materializes its results before the context is disposed. Calendars reach the UI
 * as CalendarUI items sorted by Order, either filtered by the current user's application role
 * types or not filtered at all. An event's calendars are found through the tw_CalendarJoinEvents
 * join, and the nested pick list offers calendars by title with their ID as the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A calendar events are shown on; public calendars show to everyone, the others to the application role types joined to them.
    /// </summary>
    public class Calendar : GalsanexPlatformObject<Calendar, tw_Calendar>
    {
        #region Fields

        /// <summary>
        /// A new calendar gets a fresh Guid here. The key is marked hidden and disabled, so forms
        /// do not offer it for typing.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Calendar")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid CalendarID { get; set; }

        /// <summary>
        /// Required and limited to 100 characters. App.Get matches it exactly, and the pick list
        /// both shows it and sorts by it.
        /// </summary>
        [IsRequired]
        [StringLength(100)]
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string Title { get; set; }

        [NiceName("Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public string Description { get; set; }

        /// <summary>
        /// Values are offered through CalendarColorPickList, and ToUI passes the string unchanged
        /// to CalendarUI.Color.
        /// </summary>
        [StringLength(50)]
        [CalendarColorPickList]
        [NiceName("Color")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [NewValue("")]
        public string Color { get; set; }

        /// <summary>
        /// A public calendar passes GetPublicAndWithPermission whatever role types the user holds,
        /// but only while it is Active.
        /// </summary>
        [IsRequired]
        [NiceName("Is Public")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool IsPublic { get; set; }

        /// <summary>
        /// ToUI copies this one flag into both HideByDefault and StartOff of CalendarUI.
        /// </summary>
        [IsRequired]
        [NiceName("Hide By Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool HideByDefault { get; set; }

        /// <summary>
        /// Both CalendarUI lists drop inactive calendars, but Get and GetForEvent still return
        /// them.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool Active { get; set; }

        /// <summary>
        /// Ascending sort key for GetForEvent and ToUI. When calendars share an Order, these
        /// queries set no order among them.
        /// </summary>
        [IsRequired]
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(0)]
        public int Order { get; set; }

        /// <summary>
        /// Created and Modified default to the current time on a new record. The two By fields have
        /// no default and stay null unless they are set.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }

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
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }

        #endregion

        public Calendar() { }

        public Calendar(tw_Calendar obj) : base(obj) { }

        /// <summary>
        /// Each call builds a new context. CommandTimeout is in seconds, so 36000 lets a single
        /// command run for up to ten hours.
        /// </summary>
        public override DataContext GetDataContext()
        {
            PlatformDataContext context = new PlatformDataContext(this.GetConnectionString());
            context.CommandTimeout = 36000;
            return context;
        }

        /// <summary>
        /// Creates a throwaway Calendar only to reach the instance GetDataContext. Each read gets a
        /// new context, which the callers dispose with using.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new Calendar().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// Always throws, so any path that asks a Calendar for its system class ID fails.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type Calendar does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get { return "Calendar"; }
        }

        public class App : GalsanexCrudApplicationLogic<Calendar, tw_Calendar, Calendar.Full, System.Guid, Calendar.App>
        {
            /// <summary>
            /// Exact title match that returns null when nothing matches. If several calendars share
            /// the title, the query sets no order, so which one comes back is not fixed.
            /// </summary>
            public static Calendar.Full Get(string Title)
            {
                using (PlatformDataContext context = NewDataContext)
                    return search_query(context, null).Where(x => x.Title == Title).FirstOrDefault();
            }

            /// <summary>
            /// The calendars the event is shown on, in calendar order.
            /// </summary>
            public static List<Calendar.Full> GetForEvent(Guid EventID)
            {
                // calendarIDs stays an unexecuted query, so Contains becomes part of the same
                // database query, which runs at ToList while the context is still open. No Active
                // filter applies here, and an event with no join rows gives an empty list.
                using (PlatformDataContext context = NewDataContext)
                {
                    var calendarIDs = context.tw_CalendarJoinEvents.Where(j => j.EventID == EventID).Select(j => j.CalendarID);
                    return search_query(context, null).Where(c => calendarIDs.Contains(c.CalendarID)).OrderBy(c => c.Order).ToList();
                }
            }

            /// <summary>
            /// The active calendars that are public, or that are joined to an application role
            /// type the logged-in user holds.
            /// </summary>
            public static List<CalendarUI> GetPublicAndWithPermission()
            {
                // A null role list is replaced by an empty one, so a user with no role types sees
                // only public active calendars.
                List<Guid> roleTypeIDs = ApplicationRoleType.App.GetCurrentUserApplicationRoleTypeIDs() ?? new List<Guid>();
                using (PlatformDataContext context = NewDataContext)
                {
                    var permitted = context.tw_CalendarJoinApplicationRoleTypes.Where(j => roleTypeIDs.Contains(j.ApplicationRoleTypeID)).Select(j => j.CalendarID).Inline();
                    // A calendar joined to several of the user's role types still appears once,
                    // because the filter is applied to calendars, not to join rows.
                    return ToUI(search_query(context, null).Where(c => c.Active && (c.IsPublic || permitted.Contains(c.CalendarID))));
                }
            }

            /// <summary>
            /// Every active calendar, whoever asks.
            /// </summary>
            public static List<CalendarUI> GetActiveWithoutRegardToPermissions()
            {
                using (PlatformDataContext context = NewDataContext)
                    return ToUI(search_query(context, null).Where(c => c.Active));
            }

            private static List<CalendarUI> ToUI(IQueryable<Calendar.Full> calendars)
            {
                // Sorting runs in the database, and ToList then executes the query, so the
                // caller's context must still be open. The Guid is turned into a string in memory.
                return calendars.OrderBy(c => c.Order).ToList().Select(c => new CalendarUI
                {
                    CalendarID = c.CalendarID.ToString(),
                    Title = c.Title,
                    Description = c.Description,
                    Color = c.Color,
                    HideByDefault = c.HideByDefault,
                    StartOff = c.HideByDefault
                }).ToList();
            }

        }

        /// <summary>
        /// The XML type name and namespace set here control how Full serializes, apart from its
        /// class name.
        /// </summary>
        [XmlType("CalendarFull", Namespace = "https://www.vendor.example/schemas/CalendarFull")]
        public class Full : Calendar, IExtend<Calendar, Full>
        {
            public Full() : base() { }
            public Full(object obj) { ApplicationCommon.Apply(this, obj); }
            public Full(object[] args) { ApplicationCommon.Apply(this, args); }
        }

        /// <summary>
        /// Picks a <see cref="Calendar"/> by its title.
        /// </summary>
        public class CalendarPickList : PickList
        {
            /// <summary>
            /// The key argument is ignored. When the page is null or has zero TotalRecords, a
            /// single "None to display" item with a null value is returned.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                QueryModifier modifier = QueryModifier.EnsureDefaultSorting(null, "Title");
                var page = Calendar.App.Search(modifier);
                if (page == null || page.TotalRecords == 0)
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                // Convert.ToString turns a null title into an empty string, and the item value is
                // the Guid in its default string form.
                return page.Select(item => new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.CalendarID))).ToList();
            }

            public override Type OperatingOnType
            {
                get { return typeof(Calendar); }
                // The setter discards any value it is given, so the property always returns
                // Calendar.
                set { }
            }

            public override Type FinderType
            {
                get { return typeof(Views.CalendarView); }
            }
        }
    }
}
