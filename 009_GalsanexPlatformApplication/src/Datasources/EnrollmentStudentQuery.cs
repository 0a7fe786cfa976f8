using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Data.SqlClient;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using System.Data.Linq;

namespace Galsanex.Platform.Application.Datasources
{
    /// <summary>
    /// Students per enrollment, built over the Enrollment entity. This class is passed as both
    /// remaining type arguments.
    /// </summary>
    public class EnrollmentStudentQuery : GalsanexDatasourceBase<Enrollment, EnrollmentStudentQuery, EnrollmentStudentQuery>
    {
        #region Implementation of abstract members

        public override Type ViewName()
        {
            return typeof(EnrollmentView);
        }

        public override Guid DatasourceID()
        {
            // Keep this value fixed and different from every other source's ID. It is a literal,
            // so it does not change between instances.
            return new Guid("D2C7DB1D-14CA-43EE-AEED-8CB6F7C745A8");
        }
        public override string DatasourceTitle()
        {
            return "Enrollment Students";
        }

        public override string MetaDataParentPropertyName()
        {
            // Must match a property declared on this class. EnrollmentID is declared below as a
            // non-null Guid.
            return "EnrollmentID";
        }

        #endregion

        #region Properties

        public Guid EnrollmentID { get; set; }
        public Guid PersonID { get; set; }
        /// <summary>
        /// Dates are exposed as strings here, while CommunityServiceHours stays a nullable decimal.
        /// </summary>
        public string EnrollmentDate { get; set; }
        public string Firstname { get; set; }
        public string Middlename { get; set; }
        public string Lastname { get; set; }
        public string Nickname { get; set; }
        public string DateOfBirth { get; set; }
        public string Greeting { get; set; }
        public string Address { get; set; }
        public string AddressSalutation { get; set; }
        public string FamilySalutation { get; set; }
        public string SalutationFirstname { get; set; }
        public string SalutationLastname { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        public string CountryCode { get; set; }
        public string Phone { get; set; }
        public string Email { get; set; }
        public string Gender { get; set; }
        public string StudentIdentification { get; set; }
        public string StudentSchoolDistrict { get; set; }
        /// <summary>
        /// Shown under the label "Program" rather than the property name, so a rename here does not
        /// change that label.
        /// </summary>
        [NiceName("Program")]
        public string ProgramTitle { get; set; }
        [NiceName("Term")]
        public string TermTitle { get; set; }
        public string MatriculationStatus { get; set; }
        public string WithdrawDate { get; set; }
        /// <summary>
        /// The list members and the nullable TermID and ProgramID are marked DoNotExport. The
        /// string Notes stays exportable next to the NoteRecords list.
        /// </summary>
        [DoNotExport]
        public List<MetaDataValue> MetaDatas { get; set; }
        [DoNotExport]
        public Guid? TermID { get; set; }
        [DoNotExport]
        public Guid? ProgramID { get; set; }
        [DoNotExport]
        public List<Note.Full> NoteRecords { get; set; }
        public string Notes { get; set; }
        public string TranscriptNotes { get; set; }
        public string AttendanceNotes { get; set; }
        public string LastEnrollment { get; set; }
        public decimal? CommunityServiceHours { get; set; }
        public string AttendanceTableCSV { get; set; }
        public string StudentGenderPronoun { get; set; }
        public string StudentSonDaughterChild { get; set; }

        #endregion

        #region Methods
        #endregion

    }
}
