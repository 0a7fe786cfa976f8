/*
 * Describes one flat row of the basic student query over the Student entity, shown through
 * StudentView. It overrides the fixed datasource ID, the view type, the title, a default sort on
 * Lastname and StudentID as the metadata parent. The other members are settable columns covering
 * identity, admission, academic standing, address and enrollment span.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Datasources
{
    public class StudentStandardQuery : GalsanexDatasourceBase<Student, StudentStandardQuery, StudentStandardQuery>
    {
        public override Guid DatasourceID()
        {
            return new Guid("F50EE01B-D7B2-4D2C-AAC8-28991461F00C");
        }

        public override Type ViewName()
        {
            return typeof(StudentView);
        }

        public override string DatasourceTitle()
        {
            return "Student Query - Basic";
        }

        public override SortBy SortIfNone()
        {
            // Names Lastname, which matches the property declared below, as the fallback sort
            // column.
            return new SortBy
            {
                PropertyName = "Lastname"
            };
        }
        public override string MetaDataParentPropertyName()
        {
            return "StudentID";
        }

        /// <summary>
        /// PersonID is the only column here carrying ForcePopulateForMapping.
        /// </summary>
        [ForcePopulateForMapping]
        public Guid PersonID { get; set; }
        public Guid StudentID { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Middlename { get; set; }
        public string Nickname { get; set; }
        /// <summary>
        /// Dates in this row are strings, so their format is settled before assignment.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string StudentIdentificationNumber { get; set; }
        public string GovernmentIdentificationNumber { get; set; }
        public string EmailAddress { get; set; }
        public string AdmittedProgram { get; set; }
        public string AdmittedTerm { get; set; }
        public string AdmittedDate { get; set; }
        public string MatriculationStatus { get; set; }
        public string ClassOf { get; set; }
        public string GraduationDate { get; set; }
        /// <summary>
        /// GPA and class rank are nullable, so a row can hold no value for them, while their
        /// last-update stamps are strings.
        /// </summary>
        public decimal? CumulativeGPA { get; set; }
        public string CumulativeGPALastUpdate { get; set; }
        public int? ClassRank { get; set; }
        public string ClassRankLastUpdated { get; set; }
        public string DefaultCreditType { get; set; }
        public string EarliestEnrollment { get; set; }
        public string FinalEnrollment { get; set; }
        /// <summary>
        /// The count is a non-nullable int, so when left unset it reads zero rather than blank,
        /// unlike the text in AdmissionDetailsFull.
        /// </summary>
        public int AdmissionDetailCount { get; set; }
        public string AdmissionDetailsFull { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string Gender { get; set; }
        public string GenderPronoun { get; set; }
        public string Notes { get; set; }
        public string CurrentCourses { get; set; }
        public string LeftDate { get; set; }
    }
}
