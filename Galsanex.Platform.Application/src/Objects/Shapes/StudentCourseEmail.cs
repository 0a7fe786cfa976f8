/*
 * Declares the flat set of student, course, registration, teacher and pronoun fields used for
 * course-related email content. A subclass adds the parent's name and email address.
 */
using System;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Objects.Shapes
{
    /// <summary>
    /// Adds parent fields for messages that also concern a parent. Its PersonID is declared with
    /// new, which hides the base PersonID rather than overriding it. A value set through a
    /// StudentCourseEmailWithParent reference is stored apart from the one read through a
    /// StudentCourseEmail reference, so both must be assigned if both are read.
    /// </summary>
    public class StudentCourseEmailWithParent : StudentCourseEmail
    {
        public string ParentFirstname { get; set; }
        public string ParentLastname { get; set; }
        public string ParentEmailAddress { get; set; }
        public new Guid? PersonID { get; set; }
    }

    public class StudentCourseEmail
    {
        /// <summary>
        /// Holds the full Person record next to the flattened Student fields. Nothing here keeps
        /// the two in agreement.
        /// </summary>
        public Person.Full Person { get; set; }
        public Guid? RegistrationID { get; set; }
        public Guid? StudentID { get; set; }
        public Guid? PersonID { get; set; }
        public string CourseTitle { get; set; }
        public string ProgramTitle { get; set; }
        public string TermTitle { get; set; }
        public string AppRoleType { get; set; }
        public string StudentFirstname { get; set; }
        public string StudentLastname { get; set; }
        public string StudentNickname { get; set; }
        public string StudentGender { get; set; }
        public string StudentEmailAddress { get; set; }
        public string StudentIdentification { get; set; }
        public decimal CourseCredits { get; set; }
        public bool CourseOnTranscript { get; set; }
        public bool CourseIsHonors { get; set; }
        public string CourseDescription { get; set; }
        /// <summary>
        /// Plain and HTML descriptions are separate properties, so each must be filled on its own.
        /// </summary>
        public string CourseDescriptionHTML { get; set; }
        public string DepartmentTitle { get; set; }
        public string CourseNumber { get; set; }
        public decimal? HoursOfInstruction { get; set; }
        public string ProgramGroupTitle { get; set; }
        public decimal RegPercentCredit { get; set; }
        public string RegCreditType { get; set; }
        public bool RegOnTranscript { get; set; }
        public bool RegInGPA { get; set; }
        public bool RegIsHonors { get; set; }
        public string FinalAssessment { get; set; }
        public string FinalNarrative { get; set; }
        public string TeacherTitle { get; set; }
        public string StudentGenderPronoun { get; set; }
        /// <summary>
        /// The NiceName attribute attaches the label "Student Son/Daughter/Child" to this property
        /// in place of its identifier.
        /// </summary>
        [NiceName("Student Son/Daughter/Child")]
        public string StudentSonDaughterChild { get; set; }
        /// <summary>
        /// The pronoun and possessive fields are plain strings chosen by the caller. Nothing here
        /// derives them from StudentGender.
        /// </summary>
        public string StudentPersonalPronounSubject { get; set; }
        public string StudentPersonalPronounVerb { get; set; }
        public string StudentPersonalPronounObject { get; set; }
        public string StudentPossessivePronoun { get; set; }
        public string StudentPossessiveAdjective { get; set; }
    }
}
