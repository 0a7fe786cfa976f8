/*
 * Bulk-registers students into courses and manages their enrollments. Both auto-register methods
 * take a term's roster from GetForAutoRegister for each program, then pair every enrollment with
 * every auto-register course, skipping students already registered. They fold each registration
 * result into one ValidationResultCollection and append an HTML summary per program to its
 * Message. ChangePrograms applies a single ProgramID update to many enrollments. The query helpers
 * build on search_query with a data context that is disposed when each method returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application {
    public partial class Enrollment : GalsanexPlatformObject<Enrollment, tw_Enrollment>, IFilterable,
                                        Galsanex.Common.Lib.Application.ITitleExpression<Galsanex.Platform.Application.Data.tw_Enrollment>
    {
        public partial class App : GalsanexCrudApplicationLogic<Enrollment, tw_Enrollment, Enrollment.Full, Guid, Enrollment.App>
        {
            /// <summary>
            /// Counters reset for each program, but rc is shared across all of them, so messages
            /// and failures from earlier programs carry into later ones. Example: 2 enrolled
            /// students and 3 auto-register courses, with one student already in one course, gives
            /// 6 pairs: 1 skipped and 5 created.
            /// </summary>
            public static ValidationResultCollection AutoRegisterPrograms(Guid TermID, List<Guid> ProgramIDs)
            {
                // The term is checked before any lookup, so an empty TermID stops the call before
                // anything is written.
                ValidateParameter.EnsureGuidIsNotEmpty<Enrollment.App>(TermID, "TermID", "AutoRegisterPrograms", true);
                ValidationResultCollection rc = ValidationResultCollection.Success;

                // An empty program list is rejected up front, so no registration is attempted.
                if (ProgramIDs.Count == 0) throw new Exception("Unable to determine the Programs to use!  The term selected does not have any Programs tied to it.");
                foreach (Guid p in ProgramIDs)
                {
                    int num_regs_created = 0, num_regs_skipped = 0;
                    // A null result means the program has nothing to register for this term, and
                    // the else branch reports that instead of a summary.
                    Enrollment.App.AutoRegisterEnrollment term_info = Enrollment.App.GetForAutoRegister(p, TermID);
                    if (term_info != null)
                    {
                        List<Enrollment.Full> enrollments = term_info.Enrollments;
                        List<Course> courses = term_info.Courses;
                        int num_students = enrollments.Count;
                        int num_courses = courses.Count;
                        foreach (Course c in courses)
                        {
                            // Courses with AutoRegister turned off are left out of the pairing,
                            // but they still count toward num_courses in the summary.
                            if (!c.AutoRegister) continue;
                            // Existing registrations are loaded once per course, and that list
                            // serves as the lookup for every enrollment in the inner loop.
                            var regs = Galsanex.Platform.Application.Registration.App.GetByCourseID(c.CourseID, null);
                            int num_currently_in_reg = regs != null ? regs.Count : 0;
                            foreach (Enrollment.Full enroll in enrollments)
                            {
                                bool already_registered = false;
                                // A student is taken as registered if any registration in this
                                // course has the same StudentID, whichever enrollment created it.
                                if (regs != null) already_registered = regs.Where(x => x.StudentID == enroll.StudentID).FirstOrDefault() != null;
                                if (!already_registered)
                                {
                                    num_regs_created++;
                                    // A failed creation is recorded in rc and does not stop the
                                    // loop, so the remaining students are still tried.
                                    rc += Galsanex.Platform.Application.Course.App.CreateRegistrationFor(c.CourseID, enroll.EnrollmentID);
                                    // The placeholder goes into the in-memory list so a second
                                    // enrollment for the same student is seen as already
                                    // registered in this course. That keeps one student from
                                    // getting two registrations in one course during a single run.
                                    regs.PagedData.Add
                                    (
                                        new Registration.Full()
                                        {
                                            StudentID = ((Guid)enroll.StudentID)
                                        }
                                    );
                                }
                                else
                                    num_regs_skipped++;
                            }
                        }
                        // Placeholders: {0} students, {1} courses, {2} the plural suffix (based on
                        // the course count), {3} created, {4} skipped, {5} the program title.
                        // Because the text is appended, each program adds its own block.
                        rc.Message += String.Format("<div><b>{5}</b>: <ul><li>Found <b>{0} student{2}</b> enrolled in the program for the selected term eligible for registration. Found <b>{1} course{2}</b> available for registration.</li><li>Of the {0} eligible students for registration, we found <b>{4} existing registration records</b> in the course{2}.</li><li>Of those students, a total of <b>{3} new registrations</b> were added to the course{2}</li><li><em>Note: Each registration is per student, per course. For example, if there 5 students and 10 courses, <b>each</b> eligible student will have 10 new registrations for a total of 50 registration records (5 students * 10 courses = 50 registrations).</em></li></ul></div>",
                                                num_students, num_courses, num_courses > 1 ? "s" : "", num_regs_created, num_regs_skipped, term_info.ProgramTitle);
                        // rc holds results from every program so far, so a failure in an earlier
                        // program also triggers this note.
                        if (!rc.WasSuccessful)
                        {
                            // Only the first collected error is quoted, and the others stay in rc
                            // for the caller.
                            rc.Message = string.Format("{0}<br/><br/>SOME ENROLLMENTS caused errors and were skipped!<br/><br/>First Error: {1}", rc.Message, rc.ExceptionsWarningsAndFatals[0].Message);
                        }
                    }
                    else
                    {
                        rc.Message = "There were no enrollments to register!";
                    }

                }
                return rc;
            }

            /// <summary>
            /// Attempts to change the programs associated with
            /// the given enrollment ids
            /// </summary>
            public static ValidationResultCollection ChangePrograms(Guid ChangeToProgramID, List<Guid> EnrollmentIDs)
            {
                // Starting from Success lets the results of each Update be combined with +=.
                ValidationResultCollection rc = ValidationResultCollection.Success;
                ValidateParameter.EnsureGuidIsNotEmpty<Enrollment.App>(ChangeToProgramID, "ChangeToProgramID", "ChangePrograms", true);

                // Unlike the auto-register methods, this one also rejects a null list before
                // looping.
                if (EnrollmentIDs == null || EnrollmentIDs.Count == 0)
                    throw new Exception("Please provide at least one enrollment to change.");

                foreach (Guid enroll in EnrollmentIDs)
                {
                    // Each enrollment is updated on its own, so one failure does not roll back or
                    // stop the others.
                    rc += Update(enroll, new ParameterDictionary("ProgramID", ChangeToProgramID));
                }
                return rc;
            }

            /// <summary>
            /// Auto registers all enrollments for the given courseid
            /// </summary>
            public static ValidationResultCollection AutoRegisterProgramsForCourse(Guid CourseID, List<Guid> ProgramIDs)
            {
                // Same flow as AutoRegisterPrograms, narrowed to one course. The term comes from
                // that course, and the summary lists the names of the students who were added.
                ValidateParameter.EnsureGuidIsNotEmpty<Enrollment.App>(CourseID, "CourseID", "AutoRegisterProgramsForCourse", true);
                ValidationResultCollection rc = ValidationResultCollection.Success;

                if (ProgramIDs.Count == 0) throw new Exception("Unable to determine the Programs to use!  The course selected does not have any Programs tied to it.");
                // TermID is nullable on the course, and .Value below needs it to be set.
                Galsanex.Platform.Application.Course c = Galsanex.Platform.Application.Course.App.Get(CourseID);
                Guid? TermID = c.TermID;
                foreach (Guid p in ProgramIDs)
                {
                    int num_regs_created = 0, num_regs_skipped = 0;
                    Enrollment.App.AutoRegisterEnrollment term_info = Enrollment.App.GetForAutoRegister(p, TermID.Value);
                    if (term_info != null)
                    {
                        List<Enrollment.Full> enrollments = term_info.Enrollments;
                        List<Course> courses = term_info.Courses;
                        int num_students = enrollments.Count;
                        int num_courses = courses.Count;
                        string course_title = "";
                        List<Person> newly_registered = new List<Person>();
                        foreach (Course course in courses) 
                        {
                            // Only the requested course is processed, and it must also have
                            // AutoRegister set. Otherwise course_title stays empty and the counts
                            // stay at zero.
                            if (course.CourseID != CourseID) continue;
                            if (!course.AutoRegister) continue;
                            course_title = course.Title;
                            var regs = Galsanex.Platform.Application.Registration.App.GetByCourseID(course.CourseID, null);
                            int num_currently_in_reg = regs != null ? regs.Count : 0;
                            foreach (Enrollment.Full enroll in enrollments)
                            {
                                bool already_registered = false;
                                if (regs != null) already_registered = regs.Where(x => x.StudentID == enroll.StudentID).FirstOrDefault() != null;
                                if (!already_registered)
                                {
                                    num_regs_created++;
                                    // Registration is created against the course being looped
                                    // over, which by this point matches CourseID.
                                    rc += Galsanex.Platform.Application.Course.App.CreateRegistrationFor(course.CourseID, enroll.EnrollmentID);
                                    regs.PagedData.Add
                                    (
                                        new Registration.Full()
                                        {
                                            StudentID = ((Guid)enroll.StudentID)
                                        }
                                    );
                                    // The person is looked up by the enrollment's AdmissionID so
                                    // the student can be named in the summary.
                                    newly_registered.Add(Person.App.GetByAdmissionID(enroll.AdmissionID));
                                }
                                else
                                    num_regs_skipped++;
                            }
                        }
                        string person_names = "";
                        // Names are sorted by last name before display, for example "Baker, Ann"
                        // before "Cole, Tim".
                        newly_registered = newly_registered.OrderBy(x => x.Lastname).ToList();
                        foreach (Person p2 in newly_registered)
                        {
                            // The entry equal to the last one gets no trailing <br />, so names
                            // are separated by line breaks with none at the end.
                            if (p2.Equals(newly_registered.Last()))
                                person_names += String.Format("{0}, {1}", p2.Lastname, p2.Firstname);
                            else
                                person_names += String.Format("{0}, {1}<br />", p2.Lastname, p2.Firstname);
                        }
                        // Placeholders: {0} course title, {1} students, {3} skipped, {5} created,
                        // {7} the joined names. {2}, {4} and {6} add "s" only when their count is
                        // above one.
                        rc.Message += String.Format("<div><b>{0}</b>: <ul><li>Found <b>{1} eligible student{2}</b>.</li><li>Of the {1} eligible student{2}, we found <b>{3} student{4}</b> already registered for {0}.</li><li><b>{5} new registration{6}</b> were added to {0}:<ul><li>{7}</li></ul></li></ul></div>",
                                                course_title, num_students, num_students > 1 ? "s" : "",
                                                        num_regs_skipped, num_regs_skipped > 1 ? "s" : "", num_regs_created, num_regs_created > 1 ? "s" : "", person_names);
                        // rc spans all programs here too, so an earlier program's error appends
                        // this note again.
                        if (!rc.WasSuccessful)
                        {
                            rc.Message = string.Format("{0}<br/><br/>SOME ENROLLMENTS caused errors and were skipped!<br/><br/>First Error: {1}", rc.Message, rc.ExceptionsWarningsAndFatals[0].Message);
                        }
                    }
                    else
                    {
                        rc.Message = "There were no enrollments to register!";
                    }

                }
                return rc;
            }

            /// <summary>
            /// Returns all the Enrollments for the given student
            /// </summary>
            public static PagedResult<Full> GetByStudentID(Guid StudentID, QueryModifier modifier = null)
            {
                // The context lives only for this call, and the filtered query is run through
                // Apply before it is disposed.
                using (var ctx = NewDataContext)
                {
                    // An enrollment matches when its AdmissionID belongs to any admission of the
                    // student, so a student with several admissions gets enrollments from all of
                    // them.
                    var query = search_query(ctx, modifier);
                    //now give only the enrollments back that match the studentid given
                    return query.Where(x => ctx.tw_Admissions.Where(a => a.StudentID == StudentID).Select(a => a.AdmissionID).Contains(x.AdmissionID))
                                        .Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// An enrollment is tied to a program only through its TermJoinProgramID row. The
            /// filter keeps enrollments whose joined row carries the given ProgramID.
            /// </summary>
            public static PagedResult<Full> GetByProgramID(Guid ProgramID, QueryModifier modifier = null)
            {
                using (var ctx = NewDataContext)
                {
                    var query = search_query(ctx, modifier);
                    //now give only the enrollments back that match the programid given
                    return query.Where(x => ctx.tw_TermJoinPrograms.Where(tjp => tjp.TermJoinProgramID == x.TermJoinProgramID).Select(tjp => tjp.ProgramID).Contains(ProgramID))
                                        .Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// Returns the most recent enrollment for this admission in this program, or null when
            /// there is none.
            /// </summary>
            public static Enrollment Get(Guid AdmissionID, Guid ProgramID)
            {
                using (var ctx = NewDataContext)
                {
                    // Enrollments are joined to term-program rows so they can be filtered by
                    // ProgramID. If several match, ordering by EnrollmentDate descending picks the
                    // latest.
                    return ctx.tw_Enrollments.Join(ctx.tw_TermJoinPrograms, x => x.TermJoinProgramID, 
                                                          y => y.TermJoinProgramID, 
                                                          (e, tj) => new { e, tj })
                                                          .Where(x => x.e.AdmissionID == AdmissionID && x.tj.ProgramID == ProgramID)
                                                          .OrderByDescending(x => x.e.EnrollmentDate)
                                                          .Select(x => new Enrollment(x.e)).FirstOrDefault();
                }

            }
        }
    }
}
