/*
 * Declares the guardian-email variant of the per-course registration datasource. It names
 * RegistrationView, a fixed GUID, a title and RegistrationID as the parent-key property, and lists
 * the columns as properties. No GetRawData is overridden here, so row retrieval is left to the
 * base class, with StudentCourseEmailWithParent as the second generic argument. Compared with
 * RegistrationStudentForCourseQuery, it adds PersonID and the parent name and email columns and
 * omits StudentEmailAddress.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Objects.Shapes;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources {
    /// <summary>
    /// The class itself is the third generic argument and carries the column list, while
    /// StudentCourseEmailWithParent is the second.
    /// </summary>
    public class RegistrationGuardiansForCourseQuery : GalsanexDatasourceBase<Registration, StudentCourseEmailWithParent, RegistrationGuardiansForCourseQuery> {

        public override Type ViewName() {
            return typeof(RegistrationView);
        }

        public override Guid DatasourceID() {
            return new Guid("281653E5-5873-464B-9636-9B5F6C4AED8E");
        }

        public override string DatasourceTitle() {
            return "Registration Guardians for Course";
        }

        public override string MetaDataParentPropertyName() {
            // Must match the RegistrationID property below; here that key is Guid?, unlike the
            // non-nullable keys in the person and health datasources.
            return "RegistrationID";
        }

        public Guid? RegistrationID { get; set; }
        /// <summary>
        /// PersonID and the three Parent columns are the fields that set this column list apart
        /// from the student-only one.
        /// </summary>
        public Guid? PersonID { get; set; }
        public string ParentFirstname { get; set; }
        public string ParentLastname { get; set; }
        public string ParentEmailAddress { get; set; }
        public Guid? StudentID { get; set; }
        public string CourseTitle { get; set; }
        public string ProgramTitle { get; set; }
        public string TermTitle { get; set; }
        public string AppRoleType { get; set; }
        public string StudentFirstname { get; set; }
        public string StudentLastname { get; set; }
        public string StudentNickname { get; set; }
        public string StudentGender { get; set; }
        public string StudentGenderPronoun { get; set; }
        public string StudentPersonalPronounSubject { get; set; }
        public string StudentPersonalPronounVerb { get; set; }
        public string StudentPersonalPronounObject { get; set; }
        public string StudentPossessivePronoun { get; set; }
        public string StudentPossessiveAdjective { get; set; }
        public string StudentSonDaughterChild { get; set; }
        public string StudentIdentification { get; set; }
        /// <summary>
        /// CourseCredits is a non-nullable decimal, while HoursOfInstruction and RegPercentCredit
        /// below are nullable.
        /// </summary>
        public decimal CourseCredits { get; set; }
        public bool CourseOnTranscript { get; set; }
        public bool CourseIsHonors { get; set; }
        public string CourseDescription { get; set; }
        public string CourseDescriptionHTML { get; set; }
        public string DepartmentTitle { get; set; }
        public string CourseNumber { get; set; }
        public decimal? HoursOfInstruction { get; set; }
        public string ProgramGroupTitle { get; set; }
        public decimal? RegPercentCredit { get; set; }
        public string RegCreditType { get; set; }
        public bool RegOnTranscript { get; set; }
        public bool RegInGPA { get; set; }
        public bool RegIsHonors { get; set; }
        public string FinalAssessment { get; set; }
        public string FinalNarrative { get; set; }
        public string TeacherTitle { get; set; }
    }
}
