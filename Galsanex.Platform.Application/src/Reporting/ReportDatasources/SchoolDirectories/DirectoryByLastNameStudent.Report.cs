using System;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class DirectoryByLastNameStudent
    {
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        /// <summary>
        /// DateOfBirth is a preformatted string, so sorting or comparing it works on the text, not
        /// on dates.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string ProgramTitle { get; set; }

        /// <summary>
        /// This is set in the ApplicationRenderDirectoryDummyDataController only. It is not normally set int the query
        /// as to not break the Student By Last Name portion of this report.
        /// </summary>
        public Guid? StudentID { get; set; }
    }
}
