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

	/// <summary>
	/// Unlike CalendarEvent, ParentID here cannot be null and defaults to Guid.Empty.
	/// FinishedContentTemplates starts empty, while MetaData stays null until set.
	/// </summary>
	public partial class CalendarResource
    {
        public Guid OccurrenceID { get; set; }

		public Guid ParentID { get; set; }

		public string Title { get; set; }

		public string Description { get; set; }

		public tw_Occurrence Occurrence { get; set; }

		public tw_Template Template { get; set; }

		public tw_ResourceType ResourceType { get; set; }

		public tw_Resource Resource { get; set; }

		public Dictionary<string, string> FinishedContentTemplates = new Dictionary<string, string>();

		public Dictionary<string, object> MetaData { get; set; }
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
