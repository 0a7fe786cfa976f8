/*
 * Static course queries and a single-step course creation path for the Course application logic.
 * The query methods open a fresh PlatformDataContext on each call and page or shape their result
 * through Apply, or materialize a list, before that context is disposed. Several methods depend on
 * ambient state: the logged-in person, the student records of that person, and the current-term
 * client setting. QuickShape is a flat form model. GetNewQuickShape fills it from a new course,
 * and UpdateNewQuickShape turns it back into a course plus teacher and program join rows inside
 * one read-committed transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using System.Data.Linq;
using Galsanex.Platform.Application.Data;
using System.Transactions;
using Galsanex.Common.Lib.Linq;

namespace Galsanex.Platform.Application
{
    public partial class Course : GalsanexPlatformObject<Course, tw_Course>
    {
        public partial class App : GalsanexCrudApplicationLogic<Course, tw_Course, Course.Full, Guid, Course.App>
        {
            /// <summary>
            /// Returns bare courses whose only populated member is Title. The other members keep
            /// their defaults. If a TermJoinProgramID is given and either ID is empty, both IDs are
            /// replaced from the join record, even one that was already set. For example, TermID
            /// empty, ProgramID P and join J with term T2 and program P2 gives T2 and P2. If the
            /// join record is not found, the query runs with the values passed in.
            /// </summary>
            public static PagedResult<Course> GetListOfCoursesForTermProgram(Guid TermID, Guid ProgramID, Guid? TermJoinProgramID, QueryModifier modifier = null)
            {
                if (TermJoinProgramID.HasValue && (TermID == System.Guid.Empty || ProgramID == System.Guid.Empty))
                {
                    TermJoinProgram termJoinProgram = TermJoinProgram.App.Get(TermJoinProgramID.Value);

                    if (termJoinProgram != null)
                    {
                        TermID = termJoinProgram.TermID;
                        ProgramID = termJoinProgram.ProgramID;
                    }
                }

                using (PlatformDataContext dc = NewDataContext)
                {
                    // The join yields one row per matching ProgramJoinCourse record for the
                    // course.
                    var query = from c in dc.tw_Courses
                                join pjc in dc.tw_ProgramJoinCourses on c.CourseID equals pjc.CourseID
                                where c.TermID == TermID && pjc.ProgramID == ProgramID 
                                select new Course { Title = c.Title };

                    // Apply runs while dc is still open, because the deferred query needs the live
                    // context to execute.
                    return query.Apply(dc, modifier);
                }
            }

            /// <summary>
            /// Returns null when nobody is logged in or the person has no student record. When
            /// there are several student records, only the first one returned by GetByPersonID is
            /// used.
            /// </summary>
            public static PagedResult<Course.Full> GetForLoggedInForCurrentTerm(QueryModifier modifier = null)
            {
                Person loggedIn = Person.App.GetLoggedInPerson();
                if (loggedIn == null) return null;

                var students = Student.App.GetByPersonID(loggedIn.PersonID, null);

                if(students != null && students.Count > 0)
                {
                    var StudentID = students.Select(x => x.StudentID).FirstOrDefault();

                    return GetCurrentCoursesForStudentForPortal(StudentID, modifier);
                }
                return null;
            }

            /// <summary>
            /// Selects courses through their term's SuperTermID, so it spans every term under that
            /// super term. A null modifier is replaced with an empty QueryModifier before Apply.
            /// </summary>
            public static PagedResult<Course.Full> GetBySuperTermID(Guid SuperTermID, QueryModifier Modifier = null)
            {
                using (PlatformDataContext dc = NewDataContext)
                {
                    Modifier = Modifier ?? new QueryModifier();

                    IQueryable<Course.Full> query;

 
                        query = from c in dc.tw_Courses
                                where c.tw_Term.SuperTermID == SuperTermID
                                select new Course.Full(c);

                     return query.Apply(dc, Modifier);
                }
            }

            /// <summary>
            /// Like GetBySuperTermID but limited to courses joined to ProgramID. Modifier has no
            /// default, but null is still accepted and replaced.
            /// </summary>
            public static PagedResult<Course.Full> GetBySuperTermIDAndProgramID(Guid SuperTermID, Guid ProgramID, QueryModifier Modifier)
            {
                using (PlatformDataContext dc = NewDataContext)
                {
                    Modifier = Modifier ?? new QueryModifier();

                    IQueryable<Course.Full> query;

                        query = from c in dc.tw_Courses
                                join pjc in dc.tw_ProgramJoinCourses on c.CourseID equals pjc.CourseID
                                where c.tw_Term.SuperTermID == SuperTermID && pjc.ProgramID == ProgramID
                                select new Course.Full(c);

                    return query.Apply(dc, Modifier);
                }
            }
            /// <summary>
            /// Same program join as above, filtered on a single term instead of a super term.
            /// </summary>
            public static PagedResult<Course.Full> GetByTermIDAndProgramID(Guid TermID, Guid ProgramID, QueryModifier Modifier = null)
            {
                using (PlatformDataContext dc = NewDataContext)
                {
                    Modifier = Modifier ?? new QueryModifier();

                    IQueryable<Course.Full> query;

                    query = from c in dc.tw_Courses
                            join pjc in dc.tw_ProgramJoinCourses on c.CourseID equals pjc.CourseID
                            where c.tw_Term.TermID == TermID && pjc.ProgramID == ProgramID
                            select new Course.Full(c);

                    return query.Apply(dc, Modifier);
                }
            }

            /// <summary>
            /// Flat edit model for creating a course in one form. Property values are copied to and
            /// from Course by CopyProperties. ProgramID, DefaultTeacherID and SecondaryTeacherID
            /// become join rows. The assessment period lists and Confirmed go to Update as extra
            /// parameters. The block dates are strings rather than DateTime.
            /// </summary>
            public class QuickShape
            {
                public Guid CourseID { get; set; }
                public string Title { get; set; }
                public string Description { get; set; }
                public decimal Credits { get; set; }
                public Guid? DepartmentID { get; set; }
                public Guid? TermID { get; set; }
                public Guid? ProgramGroupID { get; set; }
                public Guid? ProgramID { get; set; }
                public Guid? DefaultTeacherID { get; set; }
                public Guid? SecondaryTeacherID { get; set; }
                public Guid? MasterCourseID { get; set; }
                public string AssessmentEntryType { get; set; }
                public string CourseNumber { get; set; }
                public Guid? CourseProgramOfStudyID { get; set; }
                public Boolean IsBlock { get; set; }
                public String BlockBeginDate { get; set; }
                public String BlockEndDate { get; set; }
                public List<AssessmentPeriod.Full> AssessmentPeriodsForBlocks { get; set; }
                public List<Guid> AssessmentPeriodIDsForNonBlocks { get; set; }
                public bool? Confirmed { get; set; }
            }
            /// <summary>
            /// Copies the members of a freshly created Course onto a blank shape, so the form
            /// starts with the CourseID and defaults that Course.App.New supplies. CopyProperties
            /// takes the destination first.
            /// </summary>
            public static Course.App.QuickShape GetNewQuickShape()
            {
                Course.App.QuickShape Shape = new Course.App.QuickShape();

                Course newCourse = Course.App.New();

                Extension.CopyProperties(Shape, newCourse);

                return Shape;
            }

            /// <summary>
            /// Throws for a null shape. Otherwise it overlays the shape's values on a new
            /// Course.Full and saves it through Update using the shape's CourseID. It then adds the
            /// optional join rows, accumulating each validation result into results with +=.
            /// </summary>
            public static ValidationResultCollection UpdateNewQuickShape(Course.App.QuickShape Shape)
            {
                if (Shape == null) throw new Exception("A null Shape was provided to UpdateNewquickShape!");

                ValidationResultCollection results = ValidationResultCollection.Success;

                // Everything below shares one read-committed transaction, so the course and its
                // join rows are saved together or not at all.
                using (TransactionScope txn = TransactionHelper.NewReadCommitted())
                {
                    Course.Full course = new Course.Full(Course.App.New());

                    // The shape is the source here, so values from the form, including CourseID,
                    // override the defaults from New.
                    Extension.CopyProperties(course, Shape);

                    ParameterDictionary parms = new ParameterDictionary(course);
                    // The shape members that are not part of the course are added to the parameter
                    // dictionary by hand so that Update receives them alongside the course's own
                    // values.
                    parms["AssessmentPeriodsForBlocks"] = Shape.AssessmentPeriodsForBlocks;
                    parms["AssessmentPeriodIDsForNonBlocks"] = Shape.AssessmentPeriodIDsForNonBlocks;
                    parms["Confirmed"] = Shape.Confirmed;
                    
                    results = Course.App.Update(course.CourseID, parms);

                    // Join rows are attempted only after the course itself saved successfully.
                    // Their CourseID comes from the shape, which matches course.CourseID after the
                    // copy.
                    if(results.WasSuccessful)
                    {
                        if (Shape.DefaultTeacherID.HasValue)
                        {
                            // A null is passed to NewWithAppRole, and the course and teacher IDs
                            // are set on the new join immediately afterwards.
                            CourseJoinTeacher cjt = CourseJoinTeacher.App.NewWithAppRole(null);

                            cjt.CourseID = Shape.CourseID;
                            cjt.TeacherID = Shape.DefaultTeacherID.Value;
                            results += CourseJoinTeacher.App.Update(cjt);
                        }

                        if (Shape.SecondaryTeacherID.HasValue)
                        {
                            CourseJoinTeacher cjt = CourseJoinTeacher.App.NewWithAppRole(null);

                            cjt.CourseID = Shape.CourseID;
                            cjt.TeacherID = Shape.SecondaryTeacherID.Value;
                            results += CourseJoinTeacher.App.Update(cjt);
                        }

                        // Links the new course to the program, which is the link the term/program
                        // queries above join on.
                        if (Shape.ProgramID.HasValue)
                        {
                            ProgramJoinCourse pjc = ProgramJoinCourse.App.New();

                            pjc.CourseID = Shape.CourseID;
                            pjc.ProgramID = Shape.ProgramID.Value;
                            results += ProgramJoinCourse.App.Update(pjc);
                        }
                    }


                    // The scope is completed only when the course and every join update succeeded.
                    // Disposing it without Complete discards all of them, including the course
                    // insert.
                    if (results.WasSuccessful) txn.Complete();
                }

                return results;
            }



            /// <summary>
            /// The students registered in the course of the course assessment period whose
            /// registration is in that assessment period, each with its names, registration, its
            /// registration's join to the period and that join's assessment and latest narrative
            /// (what Write Reports and the reflection and matrix exports read).
            /// </summary>
            public static List<Student.Full> GetStudentsForWriteReports(Guid CourseJoinAssessmentPeriodID, QueryModifier modifier)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Starts from the single course assessment period row, takes every
                    // registration for its course, and keeps those with a registration join to the
                    // same assessment period. The narrative is the most recently modified one of
                    // the default type, or null when none exists.
                    var registrations = (from cjap in ctx.tw_CourseJoinAssessmentPeriods
                                         where cjap.CourseJoinAssessmentPeriodID == CourseJoinAssessmentPeriodID
                                         from r in ctx.tw_Registrations
                                         where r.CourseID == cjap.CourseID
                                         from rjap in ctx.tw_RegistrationJoinAssessmentPeriods
                                         where rjap.RegistrationID == r.RegistrationID && rjap.AssessmentPeriodID == cjap.AssessmentPeriodID
                                         join e in ctx.tw_Enrollments on r.EnrollmentID equals e.EnrollmentID
                                         join a in ctx.tw_Admissions on e.AdmissionID equals a.AdmissionID
                                         join st in ctx.tw_Students on a.StudentID equals st.StudentID
                                         join p in ctx.tw_Persons on st.PersonID equals p.PersonID
                                         join c in ctx.tw_Courses on r.CourseID equals c.CourseID
                                         select new
                                         {
                                             a.StudentID, p.Firstname, p.Lastname, r.RegistrationID, r.CourseID, rjap.AssessmentPeriodID, rjap.RegistrationJoinAssessmentPeriodID,
                                             AssessmentTitle = rjap.tw_Assessment.Title, rjap.PercentageEntered, c.AssessmentEntryType,
                                             NarrativeText = rjap.tw_AssessmentNarratives.Where(n => n.tw_AssessmentNarrativeType.Code == AssessmentNarrative.App.DEFAULT_NARRATIVE_TYPE).OrderByDescending(n => n.Modified).Select(n => n.NarrativeText).FirstOrDefault()
                                         }).ToList();
                    // A student with several qualifying registrations appears here more than once.
                    // Contains below is unaffected by the repeats.
                    var student_ids = registrations.Select(x => x.StudentID).ToList();
                    // Going through search_query applies the caller's modifier. Students in the
                    // registration list that the modifier filters out are dropped from the result.
                    var students = Student.App.search_query(ctx, modifier).Where(s => student_ids.Contains(s.StudentID)).ToList();
                    foreach (var s in students)
                    {
                        // First cannot throw, because students were restricted to IDs taken from
                        // registrations. When a student has several rows, only the first row's
                        // registration details are used.
                        var reg = registrations.First(x => x.StudentID == s.StudentID);
                        s.Firstname = reg.Firstname;
                        s.Lastname = reg.Lastname;
                        s.RegistrationID = reg.RegistrationID;
                        s.CourseID = reg.CourseID;
                        s.AssessmentPeriodID = reg.AssessmentPeriodID;
                        s.CourseJoinAssessmentPeriodID = CourseJoinAssessmentPeriodID;
                        s.RegistrationJoinAssessmentPeriodID = reg.RegistrationJoinAssessmentPeriodID;
                        s.AssessmentTitle = reg.AssessmentTitle;
                        s.PercentageEntered = reg.PercentageEntered;
                        s.AssessmentEntryType = reg.AssessmentEntryType;
                        s.AssessmentNarrativeText = reg.NarrativeText;
                    }
                    return students;
                }
            }

            /// <summary>
            /// The courses of the current term (client setting) that the student is registered in.
            /// </summary>
            public static PagedResult<Course.Full> GetCurrentCoursesForStudentForPortal(Guid StudentID, QueryModifier modifier = null)
            {
                // The term comes from the client setting, not from the registrations.
                Guid? TermID = ClientSettingBase<Guid?, ClientSettings.CurrentTerm>.GetValue();
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // course_ids stays an unexecuted query, so Contains below becomes part of the
                    // same database query.
                    var course_ids = from r in ctx.tw_Registrations
                                     where r.tw_Enrollment.tw_Admission.StudentID == StudentID && r.tw_Course.TermID == TermID
                                     select r.CourseID;
                    return search_query(ctx, modifier).Where(c => course_ids.Contains(c.CourseID)).Apply(ctx, modifier);
                }
            }

            /// <summary>
            /// The courses of the enrollment's term that it is not registered for, each carrying
            /// the EnrollmentID (AddClass reads it); only those of the enrollment's program unless
            /// ShowAll is "true" (ShowAllRegistrationPickList).
            /// </summary>
            public static PagedResult<Course.Full> GetAvailableCoursesButNotRegisteredFor(Guid EnrollmentID, string ShowAll = null, QueryModifier modifier = null)
            {
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Resolves the enrollment's term and program through its TermJoinProgram. A
                    // missing enrollment or join gives null instead of an empty page.
                    var tjp = (from e in ctx.tw_Enrollments
                               join t in ctx.tw_TermJoinPrograms on e.TermJoinProgramID equals t.TermJoinProgramID
                               where e.EnrollmentID == EnrollmentID
                               select new { t.TermID, t.ProgramID }).FirstOrDefault();
                    if (tjp == null) return null;
                    // Courses the enrollment already has a registration for are excluded below by
                    // this subquery.
                    var registered = ctx.tw_Registrations.Where(r => r.EnrollmentID == EnrollmentID).Select(r => r.CourseID);
                    var query = search_query(ctx, modifier).Where(c => c.TermID == tjp.TermID && !registered.Contains(c.CourseID));
                    // Only the exact string "true" lifts the program filter. Null, "True" or any
                    // other value keeps the results to courses joined to the enrollment's program.
                    if (ShowAll != "true")
                    {
                        var inProgram = ctx.tw_ProgramJoinCourses.Where(pjc => pjc.ProgramID == tjp.ProgramID).Select(pjc => pjc.CourseID);
                        query = query.Where(c => inProgram.Contains(c.CourseID));
                    }
                    // The projection passed to Apply stamps EnrollmentID on each returned course
                    // after the query runs.
                    return query.Apply(ctx, modifier, c => { c.EnrollmentID = EnrollmentID; return c; });
                }
            }

            /// <summary>
            /// GetStudentsForWriteReports for an associate: only when the logged-in person teaches
            /// the course of the course assessment period; otherwise none.
            /// </summary>
            public static List<Student.Full> GetStudentsForWriteReportsForLoggedInAssociate(Guid CourseJoinAssessmentPeriodID, QueryModifier modifier)
            {
                // Unlike the other logged-in lookups, failure here yields an empty list rather
                // than null.
                Person loggedIn = Person.App.GetLoggedInPerson();
                if (loggedIn == null) return new List<Student.Full>();
                Guid? CourseID;
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // The cast to Guid? makes FirstOrDefault return null for an unknown period
                    // instead of Guid.Empty. The context is closed before the rights check and the
                    // student query, which opens its own.
                    CourseID = ctx.tw_CourseJoinAssessmentPeriods.Where(cjap => cjap.CourseJoinAssessmentPeriodID == CourseJoinAssessmentPeriodID).Select(cjap => (Guid?)cjap.CourseID).FirstOrDefault();
                }
                // Students are returned only when the period resolves to a course and
                // AssociateHasEditRights allows the logged-in person for that course.
                if (!CourseID.HasValue || !AssociateHasEditRights(CourseID.Value, loggedIn.PersonID)) return new List<Student.Full>();
                return GetStudentsForWriteReports(CourseJoinAssessmentPeriodID, modifier);
            }

            /// <summary>
            /// The calendars of the student portal's assignment calendar: one per course of the term
            /// (the current term when none is given) that the logged-in student is registered in.
            /// </summary>
            public static List<CalendarUI> GetForLoggedInStudentByTermForCalendar(Guid? TermID = null)
            {
                // Returns null when nobody is logged in. A null TermID falls back to the
                // current-term client setting.
                Person loggedIn = Person.App.GetLoggedInPerson();
                if (loggedIn == null) return null;
                TermID = TermID ?? ClientSettingBase<Guid?, ClientSettings.CurrentTerm>.GetValue();
                using (PlatformDataContext ctx = NewDataContext)
                {
                    // Distinct collapses several registrations for the same course into a single
                    // calendar.
                    var courses = (from r in ctx.tw_Registrations
                                   where r.tw_Enrollment.tw_Admission.tw_Student.PersonID == loggedIn.PersonID && r.tw_Course.TermID == TermID
                                   select new { r.CourseID, r.tw_Course.Title }).Distinct().ToList();
                    // The generator is seeded from the current millisecond, so course colours vary
                    // from call to call.
                    Random rand = new Random(DateTime.Now.Millisecond);
                    // Calendars are ordered by course title, and each one's CalendarID is the
                    // course ID as a string.
                    return courses.OrderBy(x => x.Title).Select(x => new CalendarUI
                    {
                        Title = x.Title,
                        CalendarID = x.CourseID.ToString(),
                        Color = Galsanex.Common.Lib.Charts.ChartColors.GenerateRandomRGBColor(rand)
                    }).ToList();
                }
            }

            /// <summary>
            /// Same rows as GetStudentsForWriteReports, but with no modifier, so search_query is
            /// given null and the caller cannot filter or page them.
            /// </summary>
            public static List<Student.Full> GetStudentsForFeedbackImportExport(Guid CourseJoinAssessmentPeriodID)
            {
                return GetStudentsForWriteReports(CourseJoinAssessmentPeriodID, null);
            }
        }
    }
}
