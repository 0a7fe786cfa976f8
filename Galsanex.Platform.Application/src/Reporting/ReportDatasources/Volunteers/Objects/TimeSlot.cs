/*
 * Data holders for a volunteer time-slot report: each titled slot owns its occurrences, and each
 * occurrence owns its signups with contact details.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Volunteers.Objects
{
    public class TimeSlot
    {
        public string Title { get; set; }
        /// <summary>
        /// Neither list is initialized here; each stays null until assigned.
        /// </summary>
        public List<TimeSlotOccurrence> Occurrences { get; set; }
    }

    public class TimeSlotOccurrence
    {
        public string TimeDescription { get; set; }
        public string OutOfDescription { get; set; }
        public List<TimeSlotOccurrenceSignup> Signups { get; set; }
    }

    public class TimeSlotOccurrenceSignup
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string EmailAddress { get; set; }
        public string CellPhone { get; set; }
        public string HomePhone { get; set; }
    }
}
