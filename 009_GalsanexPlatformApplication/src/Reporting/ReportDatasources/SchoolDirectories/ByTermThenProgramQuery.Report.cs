using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    /// <summary>
    /// Both this query and ByTermAndProgramForDonationsQuery use the Parameters class below. Any
    /// change to it affects both reports.
    /// </summary>
    public class ByTermThenProgramQuery : GalsanexReportDatasourceBase<ByTermThenProgramQuery.Parameters, FlatStudentParent>
    {
        public class Parameters
        {
            public Guid? SuperTermID { get; set; }
            public Guid? TermID { get; set; }
            /// <summary>
            /// RunOnDate and Month are plain strings, so this class does no date parsing or range
            /// check on them.
            /// </summary>
            public string RunOnDate { get; set; }
            public string ChooseProgramType { get; set; }
            public string ChooseTermType { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            public Guid? EnrollmentID { get; set; }
            public bool ShowAllPhones { get; set; }
            public bool ShowStudentBirthday { get; set; }
            public bool ShowAllPhoneAndEmail { get; set; }
            public string ReportTitle { get; set; }
            public Guid? SchoolDistrictID { get; set; }
            public Guid? FilterID { get; set; }
            public DateTime? BeginDate { get; set; }
            public DateTime? EndDate { get; set; }
            public Guid? CampaignID { get; set; }
            public bool IncludeDoNotPublish { get; set; }
            public string Month { get; set; }
            /// <summary>
            /// Nullable, so "not chosen" stays distinct from false.
            /// </summary>
            public bool? ShowAttritionStudents { get; set; }

            /// <summary>
            /// None of these attrition flags is read in this file. Only ValidateParameters below
            /// acts on parameters, and it checks just the term fields.
            /// </summary>
            public bool StudentswhoCompletedAcademicYearandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTermOrAcademicYear { get; set; }
            public bool StudentleftafterCompletingAcademicSchoolYearDidntGraduate { get; set; }
            public bool Inmiddleofaterm { get; set; }
            public bool Attheendofatermbutnotinnextterminacademic { get; set; }
            public bool StudentswhoCompletedTermandContinuedOn { get; set; }
            public bool StudentswhoGraduatedatendofTerm { get; set; }
            public bool StudentleftaftercompletingTermDidntGraduate { get; set; }
            public bool InmiddleoftheTerm { get; set; }

            /// <summary>
            /// This only works for the Flat student parent
            /// </summary>
            public bool HideParentAddressIfIdenticalToStudentAddress { get; set; }
            public Guid? GraduationProgramOfStudyID { get; set; }
            public string HeaderType { get; set; }
            public string CertificateTitleSource { get; set; }
            public string CustomCertificateTitle { get; set; }
            public string ProgramTitleSource { get; set; }
            public string CustomProgramTitle { get; set; }
            public string AwardDateToUse { get; set; }
            public string CustomAwardDate { get; set; }
        }

        public override ValidationResultCollection ValidateParameters(ByTermThenProgramQuery.Parameters Parameters)
        {
            ValidationResultCollection Results = ValidationResultCollection.Success;

            // This writes the default back onto the caller's Parameters object, so code that runs
            // after validation sees "By Term" as well.
            if (string.IsNullOrEmpty(Parameters.ChooseTermType))
                Parameters.ChooseTermType = "By Term";

            //Validate School Year or Term
            if (Parameters.ChooseTermType == "By Term")
            {
                // Only the ID for the chosen mode is required. The other ID is not checked and may
                // still be set.
                if (!Parameters.TermID.HasValue)
                    Results.AddResult("TermID", "Please select a term!");
            }
            else
            {
                if (!Parameters.SuperTermID.HasValue)
                    Results.AddResult("SuperTermID", "Please select a school year!");
            }
            

            return Results;
        }
    }

    /// <summary>
    /// One flat row type holding term, program, student and parent fields side by side, used as the
    /// result type of both school directory queries.
    /// </summary>
    public class FlatStudentParent
    {
        public Guid? SuperTermID { get; set; }
        public string SuperTermTitle { get; set; }
        public Guid? TermID { get; set; }
        public string TermTitle { get; set; }
        public DateTime? TermBeginDate { get; set; }
        public DateTime? TermEndDate { get; set; }

        public string TermCode { get; set; }

        public Guid? ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public string ProgramAbbreviation { get; set; }
        /// <summary>
        /// ProgramOrder and StudentProgramRowNumber are non-nullable ints, so a row that never sets
        /// them reads as 0.
        /// </summary>
        public int ProgramOrder { get; set; }

        public int StudentProgramRowNumber { get; set; }

        public Guid? StudentID { get; set; }
        public string StudentTitle { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }
        public string StudentAddressDisplay { get; set; }
        public string StudentAddress1 { get; set; }
        public string StudentAddress2 { get; set; }
        public string StudentCity { get; set; }
        public string StudentRegion { get; set; }
        public string StudentPostalCode { get; set; }
        public string StudentCountryCode { get; set; }
        public string StudentPhonesDisplay { get; set; }
        public string StudentPrimaryPhone { get; set; }
        public string StudentPrimaryEmail { get; set; }
        public DateTime? StudentDob { get; set; }

        public Guid? ParentID { get; set; }
        public string ParentTitle { get; set; }
        public string ParentFirstName { get; set; }
        public string ParentLastName { get; set; }
        public string ParentAddressDisplay { get; set; }
        public string ParentAddress1 { get; set; }
        public string ParentAddress2 { get; set; }
        public string ParentCity { get; set; }
        public string ParentRegion { get; set; }
        public string ParentPostalCode { get; set; }
        public string ParentCountryCode { get; set; }
        public string ParentPrimaryPhone { get; set; }
        public string ParentPrimaryPhoneType { get; set; }
        public string ParentPrimaryEmail { get; set; }
        public DateTime? ParentDob { get; set; }

        public string ParentGuardianType { get; set; }
        /// <summary>
        /// This list stays null unless the filling code assigns it.
        /// </summary>
        public List<PhoneNumber.Full> StudentPhones { get; set; }
        public Guid? HouseholdAddressID { get; set; }
        public decimal? GiftAmount { get; set; }
        public decimal? PledgeAmount { get; set; }
        public decimal? GiftTotal { get; set; }
        public decimal? PledgeTotal { get; set; }
        public string DateDescription { get; set; }
        public string IsEmergency { get; set; }
        public string CanPickup { get; set; }
        public string HomePhoneNumber { get; set; }
        public string CellPhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        /// <summary>
        /// This comes from the flat relationship record.
        /// </summary>
        public bool IsGuardian { get; set; }
        public string RelationTitle { get; set; }

        /// <summary>
        /// Each flag sits beside the value it governs. Nothing in this class blanks a value when
        /// its flag is set.
        /// </summary>
        public bool ParentAddressDoNotPublish { get; set; }
        public bool ParentPrimaryEmailDoNotPublish { get; set; }
        public bool ParentPrimaryPhoneDoNotPublish { get; set; }
        public bool StudentAddressDoNotPublish { get; set; }
        public bool StudentPhoneDoNotPublish { get; set; }
        public bool StudentEmailAddressDoNotPublish { get; set; }

        public string SchoolDistrictTitle { get; set; }
    }

    /// <summary>
    /// Repeats the FlatStudentParent fields and adds address ordering and relative lists. The two
    /// classes share no base type, so a field added to one is not added to the other.
    /// </summary>
    public class StudentForFull
    {
        public Guid? SuperTermID { get; set; }
        public string SuperTermTitle { get; set; }
        public Guid? TermID { get; set; }
        public string TermTitle { get; set; }
        public DateTime? TermBeginDate { get; set; }
        public DateTime? TermEndDate { get; set; }

        public string TermCode { get; set; }

        public Guid? ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public string ProgramAbbreviation { get; set; }

        public Guid? StudentID { get; set; }
        public string StudentTitle { get; set; }
        public string StudentFirstName { get; set; }
        public string StudentLastName { get; set; }
        /// <summary>
        /// AddressID is a non-nullable Guid and reads as Guid.Empty when not filled.
        /// </summary>
        public Guid AddressID { get; set; }
        public int AddressOrder { get; set; }
        public string StudentAddressDisplay { get; set; }
        public string StudentAddress1 { get; set; }
        public string StudentAddress2 { get; set; }
        public string StudentCity { get; set; }
        public string StudentRegion { get; set; }
        public string StudentPostalCode { get; set; }
        public string StudentCountryCode { get; set; }
        public string StudentPhonesDisplay { get; set; }
        public string StudentPrimaryPhone { get; set; }
        public string StudentPrimaryEmail { get; set; }
        public DateTime? StudentDob { get; set; }

        public Guid? ParentID { get; set; }
        public string ParentTitle { get; set; }
        public string ParentFirstName { get; set; }
        public string ParentLastName { get; set; }
        public string ParentAddressDisplay { get; set; }
        public string ParentAddress1 { get; set; }
        public string ParentAddress2 { get; set; }
        public string ParentCity { get; set; }
        public string ParentRegion { get; set; }
        public string ParentPostalCode { get; set; }
        public string ParentCountryCode { get; set; }
        public string ParentPrimaryPhone { get; set; }
        public string ParentPrimaryPhoneType { get; set; }
        public string ParentPrimaryEmail { get; set; }
        public DateTime? ParentDob { get; set; }

        public string ParentGuardianType { get; set; }
        public List<PhoneNumber.Full> StudentPhones { get; set; }
        public Guid? HouseholdAddressID { get; set; }
        public decimal? GiftAmount { get; set; }
        public decimal? PledgeAmount { get; set; }
        public decimal? GiftTotal { get; set; }
        public decimal? PledgeTotal { get; set; }
        public string DateDescription { get; set; }
        public string IsEmergency { get; set; }
        public string CanPickup { get; set; }
        public string HomePhoneNumber { get; set; }
        public string CellPhoneNumber { get; set; }
        public string WorkPhoneNumber { get; set; }
        /// <summary>
        /// This comes from the flat relationship record.
        /// </summary>
        public bool IsGuardian { get; set; }
        public string RelationTitle { get; set; }

        //This is not set in anything. It is here to satisfy the student full report as guardian/relationship to the current
        //student on the full report.
        public List<StudentForFullSubItem> StudentPhoneAndEmails { get; set; }

        //This is not set in anything. It is here to satisfy the student full report as guardian/relationship to the current
        //student on the full report.
        public string RightParentTitle { get; set; }

        /// <summary>
        /// These lists hold the same type, so a relative can carry its own relative lists. All
        /// three are null until assigned.
        /// </summary>
        public List<StudentForFull> Relatives { get; set; }
        public List<StudentForFull> LeftRelatives { get; set; }
        public List<StudentForFull> RightRelatives { get; set; }
    }

    public class StudentForFullSubItem
    {
        public string DisplayTitle { get; set; }
        public string RightDisplayTitle { get; set; }
    }
}
