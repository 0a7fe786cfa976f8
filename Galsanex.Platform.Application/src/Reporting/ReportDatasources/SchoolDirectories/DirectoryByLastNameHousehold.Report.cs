using System;
using System.Collections.Generic;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    /// <summary>
    /// One entry per household, with its students and parents nested in the lists below.
    /// </summary>
    public class DirectoryByLastNameHousehold
    {
        /// <summary>
        /// The three last-name forms are stored separately. Nothing here derives one from another,
        /// so whoever fills them must keep them in agreement.
        /// </summary>
        public string LastName { get; set; }
        public string LastNameInitial { get; set; }
        public string LastNameUpper { get; set; }

        public Guid AddressID { get; set; }
        public string AddressDisplay { get; set; }
        public string FamilySalutation { get; set; }

        public List<DirectoryByLastNameStudent> Students { get; set; }
        public List<DirectoryByLastNameParent> Parents { get; set; }

        /// <summary>
        /// This is set in the ApplicationRenderDirectoryDummyDataController only. It is not normally set in the query
        /// as to not break the Student By Last Name portion of this report.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// This is set in the ApplicationRenderDirectoryDummyDataController only. It is not normally set in the query
        /// as to not break the Student By Last Name portion of this report.
        /// </summary>
        public Guid? StudentID { get; set; }
    }
}
