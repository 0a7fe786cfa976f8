/*
 * Two plain data shapes for reports: a keyed inclusive index range with a derived page count, and
 * three display strings for one attendance row.
 */
using System;

namespace Galsanex.Platform.Application.Reporting
{
    public class DuplexShape
    {
        public Guid PrimaryKey { get; set; }
        public int StartIndex { get; set; }
        public int EndIndex { get; set; }
        public int PageCount {
            get
            {
                // Both ends count, so StartIndex 3 and EndIndex 5 give 3 pages.
                return this.EndIndex - this.StartIndex + 1;
            }
        }
    }

    public class ExtendedCareAttendanceShape
    {
        public string ParticipantName { get; set; }
        public string ExtendedCareSessionTitle { get; set; }
        public string ExtendedCareSessionGroupTitle { get; set; }
    }
}
