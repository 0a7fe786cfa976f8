/*
 * Runs one paged report query over a term's registrations. Each row gets its join row for the
 * assessment period, that join row's first non-empty narrative, the course's teacher and the
 * student, reached through enrollment and admission. The optional filters only narrow this base
 * query. Rows are then projected into Full, and the caller's modifier is applied inside the same
 * data context, which is disposed on return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Registration
    {
        public partial class App : GalsanexCrudApplicationLogic<Registration, tw_Registration, Full, Guid, App>
        {
            /// <summary>
            /// The registrations of the term's courses for the report-card cleanup, each with its
            /// assessment and narrative for the assessment period. Every other filter is optional:
            /// the program or program group of the enrollment, the assessment
            /// (AssessmentsWithNonePickList._NONE for none given), whether a narrative is written,
            /// the student, a teacher of the course, the course, the credit type, and
            /// RegistrationIDs when any are given.
            /// </summary>
            public static PagedResult<Full> AdvancedSearch(Guid TermID, Guid AssessmentPeriodID, Guid? ProgramID, Guid? ProgramGroupID, string AssessmentString, bool? NarrativeType, Guid? StudentID, Guid? TeacherID, Guid? CourseID, Guid? CreditTypeID, QueryModifier modifier, List<Guid> RegistrationIDs = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // rjap is null when the registration has no join row for the period, and the
                    // filters and projection below allow for that.
                    var q = from r in ctx.tw_Registrations
                            where r.tw_Course.TermID == TermID
                            let rjap = ctx.tw_RegistrationJoinAssessmentPeriods.Where(x => x.RegistrationID == r.RegistrationID && x.AssessmentPeriodID == AssessmentPeriodID).FirstOrDefault()
                            let narrative = ctx.tw_AssessmentNarratives.Where(n => n.RegistrationJoinAssessmentPeriodID == rjap.RegistrationJoinAssessmentPeriodID && n.NarrativeText != null && n.NarrativeText != "").Select(n => n.NarrativeText).FirstOrDefault()
                            let teacher = ctx.tw_CourseJoinTeachers.Where(t => t.CourseID == r.CourseID).OrderByDescending(t => t.Default).Select(t => t.tw_Teacher).FirstOrDefault()
                            let student = r.tw_Enrollment.tw_Admission.tw_Student
                            select new { r, rjap, narrative, teacher, student };

                    if (ProgramID != null)
                        q = q.Where(x => x.r.tw_Enrollment.tw_TermJoinProgram.ProgramID == ProgramID);
                    // The enrollment's program must be a member of the group through the group
                    // join table.
                    if (ProgramGroupID != null)
                        q = q.Where(x => ctx.tw_ProgramGroupJoinPrograms.Any(pg => pg.ProgramGroupID == ProgramGroupID && pg.ProgramID == x.r.tw_Enrollment.tw_TermJoinProgram.ProgramID));
                    // Checked before the empty test. _NONE matches registrations with no join row
                    // and those whose join row has no assessment.
                    if (AssessmentString == AssessmentsWithNonePickList._NONE)
                        q = q.Where(x => x.rjap == null || x.rjap.AssessmentID == null);
                    else if (!string.IsNullOrEmpty(AssessmentString))
                    {
                        // Any other non-empty value must parse as a Guid. new Guid throws a
                        // FormatException otherwise.
                        var assessmentID = new Guid(AssessmentString);
                        q = q.Where(x => x.rjap != null && x.rjap.AssessmentID == assessmentID);
                    }
                    // A null NarrativeType applies no narrative filter.
                    if (NarrativeType == true)
                        q = q.Where(x => x.narrative != null);
                    else if (NarrativeType == false)
                        q = q.Where(x => x.narrative == null);
                    if (StudentID != null)
                        q = q.Where(x => x.student.StudentID == StudentID);
                    // Matches any teacher of the course, not only the Default one shown in the
                    // row. A row can therefore display a teacher other than TeacherID.
                    if (TeacherID != null)
                        q = q.Where(x => ctx.tw_CourseJoinTeachers.Any(t => t.CourseID == x.r.CourseID && t.TeacherID == TeacherID));
                    if (CourseID != null)
                        q = q.Where(x => x.r.CourseID == CourseID);
                    if (CreditTypeID != null)
                        q = q.Where(x => x.r.CreditTypeID == CreditTypeID);
                    // An empty list is treated like null, so it applies no filter rather than
                    // matching nothing.
                    if (RegistrationIDs != null && RegistrationIDs.Count > 0)
                        q = q.Where(x => RegistrationIDs.Contains(x.r.RegistrationID));

                    // The Guid? casts let StudentID, TeacherID and
                    // RegistrationJoinAssessmentPeriodID come out null when the related row is
                    // missing. AssessmentPeriodTitle is the title of the period's type.
                    var rows = q.Select(x => new Full(x.r)
                    {
                        CourseTitle = x.r.tw_Course.Title,
                        CreditTypeTitle = x.r.tw_CreditType.Title,
                        StudentID = (Guid?)x.student.StudentID,
                        FirstName = x.student.tw_Person.Firstname,
                        LastName = x.student.tw_Person.Lastname,
                        EnrollmentTitle = x.student.tw_Person.Firstname + " " + x.student.tw_Person.Lastname,
                        TermTitle = x.r.tw_Course.tw_Term.Title,
                        ProgramID = (Guid?)x.r.tw_Enrollment.tw_TermJoinProgram.ProgramID,
                        ProgramTitle = x.r.tw_Enrollment.tw_TermJoinProgram.tw_Program.Title,
                        TeacherID = (Guid?)x.teacher.TeacherID,
                        TeacherFirstName = x.teacher.tw_Person.Firstname,
                        TeacherLastName = x.teacher.tw_Person.Lastname,
                        TeacherTitle = x.teacher.tw_Person.Firstname + " " + x.teacher.tw_Person.Lastname,
                        AssessmentPeriodTitle = ctx.tw_AssessmentPeriods.Where(ap => ap.AssessmentPeriodID == AssessmentPeriodID).Select(ap => ap.tw_AssessmentPeriodType.Title).FirstOrDefault(),
                        RegistrationJoinAssessmentPeriodID = (Guid?)x.rjap.RegistrationJoinAssessmentPeriodID,
                        AssessmentID = x.rjap.AssessmentID,
                        AssessmentTitle = ctx.tw_Assessments.Where(a => a.AssessmentID == x.rjap.AssessmentID).Select(a => a.Title).FirstOrDefault(),
                        AssessmentNarrativeText = x.narrative
                    });
                    // Apply must run here, inside the using block, because the query reads from
                    // ctx, which is disposed when the block ends.
                    return rows.Apply(ctx, modifier);
                }
            }
        }
    }
}
