using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Registration
    {
        public partial class App
        {
            /// <summary>
            /// Rows of the registration cleanup: each registration of the term's courses with its
            /// join row for the assessment period, narrowed by the optional filters. AssessmentString
            /// is an assessment ID, or AssessmentsWithNonePickList._NONE for rows with no assessment;
            /// NarrativeType true/false keeps rows with/without a narrative. Selected, when given,
            /// keeps only those registrations.
            /// </summary>
            public static PagedResult<Registration.Full> AdvancedSearch(Guid TermID, Guid AssessmentPeriodID, Guid? ProgramID, Guid? ProgramGroupID,
                string AssessmentString, bool? NarrativeType, Guid? StudentID, Guid? TeacherID, Guid? CourseID, Guid? CreditTypeID,
                QueryModifier modifier = null, List<Guid> Selected = null)
            {
                using (var ctx = NewDataContext)
                {
                    var rows = from r in ctx.tw_Registrations
                               join rjap in ctx.tw_RegistrationJoinAssessmentPeriods on r.RegistrationID equals rjap.RegistrationID
                               where r.tw_Course.TermID == TermID && rjap.AssessmentPeriodID == AssessmentPeriodID
                               select new { r, rjap };

                    if (ProgramID.HasValue) rows = rows.Where(x => x.r.tw_Enrollment.tw_TermJoinProgram.ProgramID == ProgramID.Value);
                    if (ProgramGroupID.HasValue) rows = rows.Where(x => ctx.tw_ProgramGroupJoinPrograms.Any(pg => pg.ProgramGroupID == ProgramGroupID.Value && pg.ProgramID == x.r.tw_Enrollment.tw_TermJoinProgram.ProgramID));
                    if (StudentID.HasValue) rows = rows.Where(x => x.r.tw_Enrollment.tw_Admission.StudentID == StudentID.Value);
                    if (TeacherID.HasValue) rows = rows.Where(x => ctx.tw_CourseJoinTeachers.Any(t => t.CourseID == x.r.CourseID && t.TeacherID == TeacherID.Value));
                    if (CourseID.HasValue) rows = rows.Where(x => x.r.CourseID == CourseID.Value);
                    if (CreditTypeID.HasValue) rows = rows.Where(x => x.r.CreditTypeID == CreditTypeID.Value);
                    if (Selected != null && Selected.Count > 0) rows = rows.Where(x => Selected.Contains(x.r.RegistrationID));

                    if (AssessmentString == AssessmentsWithNonePickList._NONE) rows = rows.Where(x => x.rjap.AssessmentID == null);
                    else if (!string.IsNullOrEmpty(AssessmentString)) {
                        var assessmentID = new Guid(AssessmentString);
                        rows = rows.Where(x => x.rjap.AssessmentID == assessmentID);
                    }

                    if (NarrativeType == true) rows = rows.Where(x => ctx.tw_AssessmentNarratives.Any(n => n.RegistrationJoinAssessmentPeriodID == x.rjap.RegistrationJoinAssessmentPeriodID && n.NarrativeText != null && n.NarrativeText != ""));
                    else if (NarrativeType == false) rows = rows.Where(x => !ctx.tw_AssessmentNarratives.Any(n => n.RegistrationJoinAssessmentPeriodID == x.rjap.RegistrationJoinAssessmentPeriodID && n.NarrativeText != null && n.NarrativeText != ""));

                    var teachers = from t in ctx.tw_CourseJoinTeachers orderby t.Default descending select t;

                    return rows.Select(x => new Full(x.r)
                    {
                        RegistrationJoinAssessmentPeriodID = x.rjap.RegistrationJoinAssessmentPeriodID,
                        CourseTitle = x.r.tw_Course.Title,
                        CreditTypeTitle = x.r.tw_CreditType.Title,
                        EnrollmentTitle = x.r.tw_Enrollment.tw_Admission.tw_Student.SearchName,
                        StudentID = x.r.tw_Enrollment.tw_Admission.StudentID,
                        FirstName = x.r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Firstname,
                        LastName = x.r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Lastname,
                        TermTitle = x.r.tw_Course.tw_Term.Title,
                        ProgramID = x.r.tw_Enrollment.tw_TermJoinProgram.ProgramID,
                        ProgramTitle = x.r.tw_Enrollment.tw_TermJoinProgram.tw_Program.Title,
                        AssessmentID = x.rjap.AssessmentID,
                        AssessmentTitle = x.rjap.tw_Assessment.Title,
                        AssessmentPeriodTitle = x.rjap.tw_AssessmentPeriod.AssessmentDueDate.ToString(),
                        TeacherID = teachers.Where(t => t.CourseID == x.r.CourseID).Select(t => (Guid?)t.TeacherID).FirstOrDefault(),
                        TeacherFirstName = teachers.Where(t => t.CourseID == x.r.CourseID).Select(t => t.tw_Teacher.tw_Person.Firstname).FirstOrDefault(),
                        TeacherLastName = teachers.Where(t => t.CourseID == x.r.CourseID).Select(t => t.tw_Teacher.tw_Person.Lastname).FirstOrDefault(),
                        TeacherTitle = teachers.Where(t => t.CourseID == x.r.CourseID).Select(t => t.tw_Teacher.tw_Person.Firstname + " " + t.tw_Teacher.tw_Person.Lastname).FirstOrDefault(),
                        AssessmentNarrativeText = ctx.tw_AssessmentNarratives
                            .Where(n => n.RegistrationJoinAssessmentPeriodID == x.rjap.RegistrationJoinAssessmentPeriodID && n.NarrativeText != null && n.NarrativeText != "")
                            .OrderByDescending(n => n.Modified)
                            .Select(n => n.NarrativeText)
                            .FirstOrDefault(),
                    }).Apply(ctx, modifier, x =>
                    {
                        if (!string.IsNullOrEmpty(x.AssessmentNarrativeText)) x.AssessmentNarrativeText = TextHelper.GetCleanTextFromHtml(x.AssessmentNarrativeText);
                        return x;
                    });
                }
            }
        }
    }
}
