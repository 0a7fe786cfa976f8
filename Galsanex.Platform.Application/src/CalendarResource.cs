/*
 * Finds resource bookings that overlap a date range. Each resource-to-occurrence join row becomes
 * a CalendarResource carrying the occurrence, its template, the resource and the resource's type.
 * The two public methods differ only in the filter they hand to GetList, which applies the overlap
 * test, runs one query and wraps every result in a PagedResult without paging. SimpleCalendarItem
 * is a string-only shape for calendar items, and nothing here builds it.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    using Data;
    using Common.Lib;
    using Common.Admin.Views;
    using System.Transactions;
    using System.Data.Linq;
	using Common.Lib.Security;
	using System.Linq;

	/// <summary>
	/// Unlike CalendarEvent, ParentID here cannot be null and defaults to Guid.Empty.
	/// FinishedContentTemplates starts empty, while MetaData stays null until set.
	/// </summary>
	public partial class CalendarResource
    {
        /// <summary>
        /// Taken from the occurrence, so an occurrence booked for two matching resources yields two
        /// items that share this ID.
        /// </summary>
        public Guid OccurrenceID { get; set; }

		/// <summary>
		/// GetList never assigns this, so list items keep Guid.Empty.
		/// </summary>
		public Guid ParentID { get; set; }

		public string Title { get; set; }

		public string Description { get; set; }

		public tw_Occurrence Occurrence { get; set; }

		public tw_Template Template { get; set; }

		public tw_ResourceType ResourceType { get; set; }

		public tw_Resource Resource { get; set; }

		/// <summary>
		/// GetList leaves this dictionary empty.
		/// </summary>
		public Dictionary<string, string> FinishedContentTemplates = new Dictionary<string, string>();

		public Dictionary<string, object> MetaData { get; set; }

        /// <summary>
        /// Bookings of resources of the given types: one item per resource joined to an occurrence
        /// that overlaps the range.
        /// </summary>
        public static PagedResult<CalendarResource> GetListByDateRange(DateTime StartDate, DateTime EndDate, Guid[] ResourceTypeIDs)
        {
            // An empty array matches no join rows and gives an empty result.
            return GetList(StartDate, EndDate, rjo => ResourceTypeIDs.Contains(rjo.tw_Resource.ResourceTypeID));
        }

        /// <summary>
        /// Bookings of one resource that overlap the range.
        /// </summary>
        public static PagedResult<CalendarResource> GetListByDateRangeForResource(DateTime StartDate, DateTime EndDate, Guid ResourceID)
        {
            return GetList(StartDate, EndDate, rjo => rjo.ResourceID == ResourceID);
        }

        /// <summary>
        /// The overlap test is strict at both ends. For a range of 9:00 to 10:00, an occurrence
        /// from 8:00 to 9:00 is left out, while ones from 8:00 to 9:30 or 9:59 to 11:00 are kept.
        /// ResourceType is looked up in the same query and is null when no type row matches. Rows
        /// come back in no set order.
        /// </summary>
        private static PagedResult<CalendarResource> GetList(DateTime StartDate, DateTime EndDate, System.Linq.Expressions.Expression<Func<tw_ResourceJoinOccurrence, bool>> filter)
        {
            // The context comes from a new Resource instance and is disposed by the using. The
            // query has already run at ToList before that happens.
            using (var ctx = new Galsanex.Platform.Application.Resource().NewDataContext)
            {
                // The anonymous projection runs in the database, and after ToList the
                // CalendarResource objects are built in memory from the rows that were loaded.
                var items = ctx.tw_ResourceJoinOccurrences.Where(filter)
                    .Where(x => x.tw_Occurrence.BeginDateTime < EndDate && x.tw_Occurrence.EndDateTime > StartDate)
                    .Select(x => new { x.tw_Occurrence, x.tw_Resource, ResourceType = ctx.tw_ResourceTypes.FirstOrDefault(t => t.ResourceTypeID == x.tw_Resource.ResourceTypeID), x.tw_Occurrence.tw_Template })
                    .ToList()
                    .Select(x => new CalendarResource
                    {
                        OccurrenceID = x.tw_Occurrence.OccurrenceID,
                        Title = x.tw_Occurrence.Title,
                        Description = x.tw_Occurrence.Description,
                        Occurrence = x.tw_Occurrence,
                        Template = x.tw_Template,
                        ResourceType = x.ResourceType,
                        Resource = x.tw_Resource
                    }).ToList();

                // TotalRecords is the count of every row found, because nothing is skipped or
                // limited.
                return new PagedResult<CalendarResource> { PagedData = items, TotalRecords = items.Count };
            }
        }
    }

    /// <summary>
    /// Every value is a string, so dates and times arrive already formatted for display.
    /// </summary>
    public class SimpleCalendarItem
    {
        public string OccurrenceID { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

		public string BeginDateTime { get; set; }

		public string EndDateTime { get; set; }

		public string TemplatedDescription { get; set; }

        public string Link { get; set; }
        
        public string BeginDateClient { get; set; }

        public string EndDateClient { get; set; }

        public string BeginTimeClient { get; set; }
        
        public string EndTimeClient { get; set; }
	}
}
