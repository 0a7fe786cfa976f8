using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Document
    {
        public partial class App
        {
            /// <summary>
            /// The people a guardian is an active guardian of.
            /// </summary>
            private static IQueryable<Guid> wards_of(PlatformDataContext ctx, Guid GuardianPersonID)
            {
                return ctx.tw_Guardians.Where(g => g.PersonID == GuardianPersonID && g.Active).Select(g => g.GuardianOfPersonID);
            }

            /// <summary>
            /// Active documents joined to the assessment-period registrations of the given people's
            /// student records, with the course, term and assessment period titles, newest term
            /// first; only those of course periods released to parents when ReleasedOnly.
            /// </summary>
            private static List<Document.Full> registration_documents(PlatformDataContext ctx, IQueryable<Guid> PersonIDs, bool ReleasedOnly, QueryModifier modifier)
            {
                var q = from d in search_query(ctx, modifier)
                        join dj in ctx.tw_DocumentJoins on d.DocumentID equals dj.DocumentID
                        join rjap in ctx.tw_RegistrationJoinAssessmentPeriods on dj.ParentID equals rjap.RegistrationJoinAssessmentPeriodID
                        join r in ctx.tw_Registrations on rjap.RegistrationID equals r.RegistrationID
                        join e in ctx.tw_Enrollments on r.EnrollmentID equals e.EnrollmentID
                        join a in ctx.tw_Admissions on e.AdmissionID equals a.AdmissionID
                        join s in ctx.tw_Students on a.StudentID equals s.StudentID
                        join c in ctx.tw_Courses on r.CourseID equals c.CourseID
                        join ap in ctx.tw_AssessmentPeriods on rjap.AssessmentPeriodID equals ap.AssessmentPeriodID
                        join t in ctx.tw_Terms on ap.TermID equals t.TermID
                        where PersonIDs.Contains(s.PersonID) && d.Active == true
                              && (!ReleasedOnly || ctx.tw_CourseJoinAssessmentPeriods.Any(x => x.CourseID == r.CourseID && x.AssessmentPeriodID == rjap.AssessmentPeriodID && x.ReleaseToParents))
                        orderby t.BeginDate descending, c.Title, ap.tw_AssessmentPeriodType.Title
                        select new { Document = d, CourseTitle = c.Title, TermTitle = t.Title, AssessmentPeriodTitle = ap.tw_AssessmentPeriodType.Title };
                return q.ToList().Select(x =>
                {
                    x.Document.CourseTitle = x.CourseTitle;
                    x.Document.TermTitle = x.TermTitle;
                    x.Document.AssessmentPeriodTitle = x.AssessmentPeriodTitle;
                    return x.Document;
                }).ToList();
            }

            /// <summary>
            /// STUDENTREPORT documents filed (StudentID metadata) under the student records of the
            /// given people, newest first.
            /// </summary>
            private static List<Document.Full> student_reports(PlatformDataContext ctx, IQueryable<Guid> PersonIDs, QueryModifier modifier)
            {
                var studentIDs = ctx.tw_Students.Where(s => PersonIDs.Contains(s.PersonID)).Select(s => s.StudentID.ToString());
                var qry = from d in search_query(ctx, modifier)
                          join dt in ctx.tw_DocumentTypes on d.DocumentTypeID equals dt.DocumentTypeID
                          where dt.Code == "STUDENTREPORT" &&
                                ctx.tw_DocumentMetaDatas.Where(dm => dm.Key == "StudentID" && studentIDs.Contains(dm.Value)).Select(dm => dm.DocumentID).Contains(d.DocumentID)
                          orderby d.Created descending
                          select d;
                return qry.ToList();
            }

            /// <summary>
            /// The course (assessment) documents of a guardian's wards that their course periods
            /// release to parents.
            /// </summary>
            public static List<Document.Full> GetGuardianCourseDocuments(Guid PersonID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                    return registration_documents(ctx, wards_of(ctx, PersonID), true, modifier);
            }

            /// <summary>
            /// The course (assessment) documents of the person's own registrations.
            /// </summary>
            public static List<Document.Full> GetRegistrationJoinAPDocumentsForPerson(Guid PersonID)
            {
                using (var ctx = NewDataContext)
                    return registration_documents(ctx, ctx.tw_Persons.Where(p => p.PersonID == PersonID).Select(p => p.PersonID), false, null);
            }

            /// <summary>
            /// The student reports of a guardian's wards.
            /// </summary>
            public static List<Document.Full> GetGuardianStudentReports(Guid PersonID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                    return student_reports(ctx, wards_of(ctx, PersonID), modifier);
            }

            /// <summary>
            /// The student reports of a student person, as that student's guardians see them.
            /// </summary>
            public static List<Document.Full> GetGuardianStudentReportsForStudentPerson(Guid PersonID)
            {
                using (var ctx = NewDataContext)
                    return student_reports(ctx, ctx.tw_Persons.Where(p => p.PersonID == PersonID).Select(p => p.PersonID), null);
            }
        }
    }
}
