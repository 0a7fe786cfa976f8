/*
 * Plain report data holders for a student's core requirements, with no behaviour of their own. The
 * shapes nest as CoreRequirementStudent, then its Programs list of CoreRequirementProgram, then
 * each program's Areas list of Area, then each area's Courses list of CourseLineItem.
 * CoreRequirementLineItem is a flat row that carries program, area and course columns together,
 * and a list of these sits in AsLineItems. Every constructor is empty, so each list property
 * starts as null and must be assigned before a consumer iterates it.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Web;
using Galsanex.Common.Admin;

namespace Galsanex.Platform.Application.Reporting.Objects.CoreRequirements
{
    /// <summary>
    /// One requirement area inside a program. Its credit figures are non-nullable decimals, so an
    /// unset value reads as 0, unlike the nullable area credits on CoreRequirementLineItem.
    /// </summary>
    public class Area
    {
        public string Title { get; set; }
        public decimal Percentage { get; set; }
        public string LetterGrade { get; set; }
        public string GradeDisplay { get; set; }
        public decimal CreditsEarned { get; set; }
        public decimal CreditsRequired { get; set; }
        /// <summary>
        /// CreditsNeeded is stored, not computed, so nothing in this class keeps it equal to
        /// CreditsRequired minus CreditsEarned.
        /// </summary>
        public decimal CreditsNeeded { get; set; }
        public List<CourseLineItem> Courses { get; set; }
        public Area()
        {

        }
    }
    /// <summary>
    /// One flattened row that repeats program and area values for every course. The several
    /// RowNumber and Order fields are plain ints, and this class enforces no ordering or uniqueness
    /// among them.
    /// </summary>
    public class CoreRequirementLineItem
    {
        public Guid StudentID { get; set; }
        public Guid AdmissionID { get; set; }
        public Guid ProgramOrProgramGroupID { get; set; }
        public string ProgramOrProgramGroupTitle { get; set; }
        public int OverallProgramRowNumber { get; set; }
        public int CoreRequirementInProgramRowNumber { get; set; }
        public int ProgramOrder { get; set; }
        public int CourseInCoreRequirementAreaRowNumber { get; set; }
        public Guid CoreRequirementAreaID { get; set; }
        public string CoreRequirementAreaTitle { get; set; }
        public int CoreRequirementAreaOrder { get; set; }
        /// <summary>
        /// Nullable, so a row can leave the area's required or earned credits unknown. Copying them
        /// into Area's non-nullable decimals needs a default chosen for null.
        /// </summary>
        public decimal? CoreRequirementAreaCreditsRequired { get; set; }
        public decimal? CoreRequirementAreaCreditsEarned { get; set; }
        public string CoreRequirementAreaGradeDisplay { get; set; }
        public int CourseRowNumber { get; set; }
        public Guid CourseID { get; set; }
        public string CourseTitle { get; set; }
        public string CourseNumber { get; set; }
        /// <summary>
        /// The master course columns are optional and can be null independently of the non-nullable
        /// CourseID.
        /// </summary>
        public Guid? MasterCourseID { get; set; }
        public string MasterCourseTitle { get; set; }
        public string MasterCourseNumber { get; set; }
        public string CourseGradeDisplay { get; set; }
        public decimal? CourseCreditsEarned { get; set; }
        public string CourseAssessmentTitle { get; set; }
        public decimal? CoursePercentageEntered { get; set; }
        public decimal? CourseAssessmentPercentWhenEntered { get; set; }
        /// <summary>
        /// Three independent flags. Nothing here ties HasAssessment to the nullable assessment
        /// columns above, so a reader should check both the flag and the values.
        /// </summary>
        public bool HasAssessment { get; set; }
        public bool AssessmentEarnedCredit { get; set; }
        public bool RegistrationEarnedCredit { get; set; }
        public CoreRequirementLineItem()
        {

        }

    }
    public class CoreRequirementProgram
    {
        public string Title { get; set; }
        public int Order { get; set; }
        public List<Area> Areas { get; set; }
        public CoreRequirementProgram()
        {

        }
    }
    /// <summary>
    /// Holds both the nested Programs tree and the flat AsLineItems list. The class does not keep
    /// the two in step.
    /// </summary>
    public class CoreRequirementStudent
    {
        public List<CoreRequirementProgram> Programs { get; set; }
        public List<CoreRequirementLineItem> AsLineItems { get; set; }
        public Guid AdmissionID { get; set; }
        public Guid StudentID { get; set; }
        public string CoreRequirementTitle { get; set; }
        public string StudentPrimaryAddressForDisplay { get; set; }
        public string StudentPrimaryAddressSalutation { get; set; }
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string StudentIdentification { get; set; }
        public string GovernmentIdentification { get; set; }
        public string StudentNameDisplay { get; set; }
        public string ClassOfTitle { get; set; }
        /// <summary>
        /// DateOfBirth, Enrolled and Graduated are strings, so any date formatting happens before
        /// they are set.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string Gender { get; set; }
        public string Enrolled { get; set; }
        public string Graduated { get; set; }
        public string SchoolTitle { get; set; }
        public string SchoolAddress1 { get; set; }
        public string SchoolAddress2 { get; set; }
        public string SchoolCity { get; set; }
        public string SchoolState { get; set; }
        public string SchoolZipCode { get; set; }
        public string SchoolPhoneNumber { get; set; }
        public string SchoolAddressDisplay { get; set; }
        public string CoreRequirementNote { get; set; }
        public CoreRequirementStudent()
        {

        }
    }
    /// <summary>
    /// One course inside an Area. Its numbers are non-nullable, so a missing grade or credit shows
    /// as 0.
    /// </summary>
    public class CourseLineItem
    {
        public string Title { get; set; }
        public string CourseNumber { get; set; }
        public int Order { get; set; }
        public decimal Percentage { get; set; }
        public string LetterGrade { get; set; }
        public string GradeDisplay { get; set; }
        public decimal CreditsEarned { get; set; }
        public CourseLineItem()
        {

        }
    }
}
