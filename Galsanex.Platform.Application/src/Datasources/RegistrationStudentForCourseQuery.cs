/*
 * Declares the student-email variant of the per-course registration datasource, with
 * RegistrationView, a fixed GUID, a title and RegistrationID as the parent-key property. It has no
 * GetRawData override, so the base class handles rows, with StudentCourseEmail as the second
 * generic argument. The properties list the columns. They match
 * RegistrationGuardiansForCourseQuery except that the parent fields are absent and
 * StudentEmailAddress is present.
 */
using System;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Objects.Shapes;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application.Datasources {
    public class RegistrationStudentForCourseQuery : GalsanexDatasourceBase<Registration, StudentCourseEmail, RegistrationStudentForCourseQuery> {

        public override Type ViewName() {
            return typeof(RegistrationView);
        }

        public override Guid DatasourceID() {
            // This GUID differs from the guardian variant's, even though both share
            // RegistrationView and the same parent key.
            return new Guid("9CB09548-B893-40B7-8CFE-0CD425ED5D32");
        }

        public override string DatasourceTitle() {
            return "Registration Students for Course";
        }

        public override string MetaDataParentPropertyName() {
            // Names the nullable RegistrationID below; renaming that property without updating
            // this string leaves it pointing at no property.
            return "RegistrationID";
        }

        public Guid? RegistrationID { get; set; }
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
        /// <summary>
        /// This is the one column here that the guardian variant lacks; that variant carries the
        /// parent's address instead.
        /// </summary>
        public string StudentEmailAddress { get; set; }
        public string StudentIdentification { get; set; }
        public decimal CourseCredits { get; set; }
        public bool CourseOnTranscript { get; set; }
        public bool CourseIsHonors { get; set; }
        public string CourseDescription { get; set; }
        public string CourseDescriptionHTML { get; set; }
        public string DepartmentTitle { get; set; }
        public string CourseNumber { get; set; }
        public decimal? HoursOfInstruction { get; set; }
        public string ProgramGroupTitle { get; set; }
        /// <summary>
        /// Registration-level fields (prefixed Reg) sit beside course-level ones (prefixed Course),
        /// so RegOnTranscript and CourseOnTranscript are separate columns.
        /// </summary>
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
