/*
 * Gathers the data behind auto-registration. For one term and program, GetForAutoRegister loads
 * the program's courses flagged for auto-registration and the enrollments flagged for
 * auto-registration that also pass the shared enrollment filter. The two GetQualifying methods
 * first read program IDs in a short-lived data context, then call GetForAutoRegister once per
 * program, each call opening its own context, and turn the results into count rows. The two
 * single-student lookups resolve an enrollment ID first and then load the full object through Get.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data;
using System.Linq.Expressions;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;

using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using System.Web;

namespace Galsanex.Platform.Application
{
    public partial class Enrollment : GalsanexPlatformObject<Enrollment, Data.tw_Enrollment>, IFilterable, ITitleExpression<tw_Enrollment>
    {
        public partial class App : GalsanexCrudApplicationLogic<Enrollment, tw_Enrollment, Full, Guid, App>
        {
            /// <summary>
            /// Returns null when no term-program link matches the pair, because FirstOrDefault
            /// finds no row. Otherwise Courses holds the term's auto-register courses that
            /// tw_ProgramJoinCourses ties to the program, and Enrollments holds the link's
            /// auto-register enrollments, each carrying the admission's StudentID.
            /// </summary>
            public static AutoRegisterEnrollment GetForAutoRegister(Guid ProgramID, Guid TermID)
            {
                using (var ctx = NewDataContext)
                {
                    var ClientCurrentDate = ClientSettingsHelper.ClientNow().ToProperString();


                    // The result is used below only as a set of enrollment IDs checked with
                    // Contains. An enrollment therefore needs both its own AutoRegister flag and
                    // membership in this filtered set.
                    var enrollment_query = CreateSuperTermAndTermLogicForEnrollments(ctx
                            , "By Term"
                                , TermID
                                , null
                                , null
                            , "By Program"
                                , ProgramID
                                , null
                                , null
                                , null
                            , true
                            , true
                            , true
                            , true
                            , false
                            , true
                            , true
                            , true
                            , false
                            , true)
                            ;

                    // The nested queries and their ToList calls run against ctx. FirstOrDefault
                    // must run the whole projection while the using block is still open.
                    var result =  ctx.tw_TermJoinPrograms
                        .Join( ctx.tw_Programs
                        , tjp => tjp.ProgramID
                        , p => p.ProgramID
                        , (tjp, p) => new { tjp = tjp, p = p }
                        )
                        .Where(
                            x => x.tjp.TermID == TermID
                            && x.tjp.ProgramID == ProgramID
                        )
                        .OrderBy(x => x.p.Order)
                        .Select(x => new AutoRegisterEnrollment
                        {
                            ProgramID = x.tjp.ProgramID
                            , ProgramTitle = x.p.Title
                            , TermID = x.tjp.TermID
                            , Courses = ctx.tw_Courses
                                    .Where(
                                        c =>
                                        c.TermID == TermID
                                        && c.AutoRegister == true
                                        && ctx.tw_ProgramJoinCourses
                                            .Where(pjc => pjc.ProgramID == x.tjp.ProgramID)
                                            .Select(pjc => pjc.CourseID)
                                            .Contains(c.CourseID)
                                    )
                                    .Select(c => new Course(c))
                                    .ToList()
                            , Enrollments = ctx.tw_Enrollments
                                    .Join(
                                        ctx.tw_Admissions
                                            , e => e.AdmissionID
                                            , a => a.AdmissionID
                                            , (e, a) => new { e, a }
                                    )
                                    .Where(ea => 
                                        ea.e.TermJoinProgramID == x.tjp.TermJoinProgramID 
                                        && ea.e.AutoRegister 
                                        && enrollment_query.Contains(ea.e.EnrollmentID)
                                     )
                                    .Select(ea => new Full(ea.e){
                                        StudentID = (Guid?)ea.a.StudentID,
                                    })
                                .ToList()
                        })
                        .FirstOrDefault()
                        ;

                    // Callers must handle a null result. Both GetQualifying methods skip null
                    // entries.
                    return result;
                }
            }

            /// <summary>
            /// The student's enrollment on the term-program link for TermID and ProgramID, or null
            /// when the student has none.
            /// </summary>
            public static Enrollment GetForStudent(Guid StudentID, Guid TermID, Guid ProgramID)
            {
                using (var ctx = NewDataContext)
                {
                    // The cast to Guid? makes FirstOrDefault return null rather than an empty Guid
                    // when nothing matches. No ordering is applied, so if several enrollments
                    // match, which one comes back is left to the database.
                    var EnrollmentID = (from e in ctx.tw_Enrollments
                                        where e.tw_Admission.StudentID == StudentID
                                            && e.tw_TermJoinProgram.TermID == TermID
                                            && e.tw_TermJoinProgram.ProgramID == ProgramID
                                        select (Guid?)e.EnrollmentID).FirstOrDefault();
                    // Get loads the full object by ID while ctx is still open.
                    return EnrollmentID == null ? null : Get(EnrollmentID.Value);
                }
            }

            /// <summary>
            /// The student's enrollment that a registration in the course belongs to: one in the
            /// course's term whose program is linked to the course. Null when there is none.
            /// </summary>
            public static Enrollment DeriveForRegistration(Guid StudentID, Guid CourseID)
            {
                using (var ctx = NewDataContext)
                {
                    // This pairs each enrollment with the course row. A pair survives only if the
                    // enrollment belongs to the student, sits in the course's term, and its
                    // program is linked to the course. For example, a student enrolled in programs
                    // A and B of that term gets the A enrollment only if A, and not B, is joined
                    // to the course.
                    var EnrollmentID = (from e in ctx.tw_Enrollments
                                        from c in ctx.tw_Courses
                                        where c.CourseID == CourseID && c.TermID == e.tw_TermJoinProgram.TermID
                                            && e.tw_Admission.StudentID == StudentID
                                            && ctx.tw_ProgramJoinCourses.Any(pjc => pjc.CourseID == CourseID && pjc.ProgramID == e.tw_TermJoinProgram.ProgramID)
                                        select (Guid?)e.EnrollmentID).FirstOrDefault();
                    // Returns null when no enrollment meets all three conditions.
                    return EnrollmentID == null ? null : Get(EnrollmentID.Value);
                }
            }

            /// <summary>
            /// The programs of the term that have auto-register courses and auto-register
            /// enrollments in it, with their counts: the rows the Auto-Register screen offers.
            /// </summary>
            public static List<AutoRegisterProgram> GetQualifyingAutoRegisters(Guid TermID)
            {
                List<Guid> ProgramIDs;
                using (var ctx = NewDataContext)
                {
                    // The IDs are read in order of the programs' Order value, and that order
                    // carries through to the returned list. This context closes before the loop
                    // below opens one context per program.
                    ProgramIDs = (from tjp in ctx.tw_TermJoinPrograms
                                  join p in ctx.tw_Programs on tjp.ProgramID equals p.ProgramID
                                  where tjp.TermID == TermID
                                  orderby p.Order
                                  select p.ProgramID).ToList();
                }
                // A program is kept only when it has at least one auto-register course and at
                // least one qualifying enrollment. For example, a program with 3 courses and 0
                // enrollments is dropped. One with 3 courses and 12 enrollments becomes a row with
                // CourseCount 3 and StudentCount 12.
                return ProgramIDs.Select(p => GetForAutoRegister(p, TermID))
                    .Where(x => x != null && x.Courses.Count > 0 && x.Enrollments.Count > 0)
                    .Select(x => new AutoRegisterProgram { ProgramID = x.ProgramID, ProgramTitle = x.ProgramTitle, CourseCount = x.Courses.Count, StudentCount = x.Enrollments.Count })
                    .ToList();
            }

            /// <summary>
            /// The programs tied to an auto-register course that have auto-register enrollments in
            /// the course's term, with their counts.
            /// </summary>
            public static List<AutoRegisterProgram> GetQualifyingAutoRegistersForCourse(Guid CourseID)
            {
                List<Guid> ProgramIDs;
                Guid? TermID;
                using (var ctx = NewDataContext)
                {
                    // The course's term decides which term-program links are checked for each
                    // linked program.
                    TermID = ctx.tw_Courses.Where(c => c.CourseID == CourseID).Select(c => c.TermID).FirstOrDefault();
                    // These are the programs joined to the course, in program Order.
                    ProgramIDs = (from pjc in ctx.tw_ProgramJoinCourses
                                  join p in ctx.tw_Programs on pjc.ProgramID equals p.ProgramID
                                  where pjc.CourseID == CourseID
                                  orderby p.Order
                                  select p.ProgramID).ToList();
                }
                // When the term lookup yields null, the method returns an empty list without
                // building any auto-register data.
                if (TermID == null) return new List<AutoRegisterProgram>();
                // Requiring the course among x.Courses means the course itself must be flagged for
                // auto-registration, since GetForAutoRegister only loads such courses. CourseCount
                // is fixed at 1 because each row counts only this course, and StudentCount is
                // still the program's full count of qualifying enrollments.
                return ProgramIDs.Select(p => GetForAutoRegister(p, TermID.Value))
                    .Where(x => x != null && x.Courses.Any(c => c.CourseID == CourseID) && x.Enrollments.Count > 0)
                    .Select(x => new AutoRegisterProgram { ProgramID = x.ProgramID, ProgramTitle = x.ProgramTitle, CourseCount = 1, StudentCount = x.Enrollments.Count })
                    .ToList();
            }
        }
    }
}
