/*
 * Carries one calendar entry for display: its text, start and end times, pre-formatted UTC
 * strings, and the view type, commands, parameters and launch mode used to open it.
 */
using System;

namespace Galsanex.Platform.Application
{
	using Common.Lib;
	using Common.Admin.Views;

	public class CalendarItem
	{
		public string ID { get; set; }
		public string CalendarID { get; set; }
		public string CalendarTitle { get; set; }
		public string Title { get; set; }
		public string Description { get; set; }
        public string TemplatedDescription { get; set; }
		public string Link { get; set; }
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }

		public string StartDateUtcFormatted { get; set; }
		public string EndDateUtcFormatted { get; set; }

		public Type ViewName { get; set; }
		public string StateCommand { get; set; }
		public string LayoutCommand { get; set; }

		public bool AllDay { get; set; }

		/// <summary>
		/// Launch starts as LaunchConfiguration.Window through the backing field, so an item whose
		/// launch mode is never set still has one.
		/// </summary>
		public LaunchConfiguration Launch { get { return _launch; } set { _launch = value; } }
		LaunchConfiguration _launch = LaunchConfiguration.Window;

		public ParameterDictionary Parameters { get; set; }
	}

}
