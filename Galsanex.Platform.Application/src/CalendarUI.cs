/*
 * Defines two display shapes: CalendarUI describes one calendar and its initial visibility flags,
 * and CalendarEvent describes one occurrence as shown on a calendar. GetEventsFor fills
 * CalendarEvent's IDs, text, dates, AllDay and Resources. The formatted strings, template, HTML
 * and metadata members are not set there.
 */
using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    using Data;
    using Common.Lib;
    using Common.Admin.Views;
    using System.Transactions;
    public class CalendarUI
    {
        public string CalendarID { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public string Color { get; set; }

        public bool HideByDefault { get; set; }

        public bool StartOff { get; set; }

    }

    public class CalendarEvent
    {
        public Guid OccurrenceID { get; set; }

		public DateTime StartDate { get; set; }

		public DateTime EndDate { get; set; }

		/// <summary>
		/// The calendar's Guid in string form, as GetEventsFor writes it.
		/// </summary>
		public string CalendarID { get; set; }

		public string CalendarTitle { get; set; }

		public string Title { get; set; }

		public string Description { get; set; }

		public string Link { get; set; }

		/// <summary>
		/// Nullable, though GetEventsFor always sets it from the event's ID.
		/// </summary>
		public Guid? ParentID { get; set; }

		public int ParentSystemClassID { get; set; }

		public tw_Occurrence Occurrence { get; set; }

		public tw_Template Template { get; set; }

		public Dictionary<string, object> MetaData { get; set; }

        /// <summary>
        /// A public field rather than a property. It starts as an empty dictionary, unlike
        /// MetaData, which stays null until assigned.
        /// </summary>
        public Dictionary<string, string> FinishedContentTemplates = new Dictionary<string, string>();

		public string StartDateTimeString { get; set; }

		public string EndDateTimeString { get; set; }

		public string StartTimeString { get; set; }

		public string StartDateUtcFormatted { get; set; }

		public string EndDateUtcFormatted { get; set; }

		public string EndTimeString { get; set; }

		public string StartDateString { get; set; }

		public string EndDateString { get; set; }

		public string Html { get; set; }

        public string TemplateText { get; set; }

		public bool AllDay { get; set; }

		/// <summary>
		/// Comma-separated resource titles, set only when GetEventsFor is asked to attach resources
		/// and null otherwise.
		/// </summary>
		public string Resources { get; set; }
    }
}
