/*
 * Creates courses for a term from course templates and sets up the records that hang off them:
 * program links, teachers, evaluation matrices, assessment periods and student registrations.
 * CreateFrom matches each requested template against the curriculum's generate list. It sends
 * templates that need a new course to Create, which builds the course with New, saves it through
 * Update and links it to the program. For templates whose courses already exist, it only ensures
 * the program link and reconciles assessment periods. Every method gathers its outcome into a
 * ValidationResultCollection using +=.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{

    public partial class Course : GalsanexPlatformObject<Course, tw_Course>, IFilterable, ITitleAndDescription
    {

        #region App

        public partial class App : Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Course, tw_Course, Course.Full, System.Guid, Course.App>
        {
            /// <summary>
            /// Returns one collection for the whole batch, and its Message reports how many courses
            /// were created.
            /// </summary>
            public static ValidationResultCollection CreateFrom(List<System.Guid> CourseTemplateIDs, bool ExistingOption, System.Guid CurriculaID, System.Guid TermID, System.Guid? MissingTeacherID, List<System.Guid> AssessmentPeriodIDs)
            {
                // Starts as Success, and each later step adds its results, so one failure anywhere
                // marks the whole batch as failed.
                var vrc = ValidationResultCollection.Success;

                var curricula = Curricula.App.Get(CurriculaID);
                // An unknown curricula throws instead of coming back as a failed validation
                // result.
                if (curricula == null) throw new System.Exception("The curricula provided to CreateFrom is unknown!");

                // Loaded once so the loop below can look up existing program links in memory.
                var programCourses = ProgramJoinCourse.App.GetByProgramID(curricula.ProgramID);

                var created_count = 0;

                // Each generate entry carries a CourseTemplateID, a CourseID and an Exists flag,
                // and one template can appear in more than one entry.
                var gens = CurriculaJoinCourseTemplate.App.GetCoursesForGenerate(CurriculaID, TermID);

                foreach (var course_template_id in CourseTemplateIDs)
                {
                    var exists = gens.Where(e => e.CourseTemplateID == course_template_id)
                        .ToList();

                    // not exist an option to check if exist OR, it doesn't exist, OR it exist but theres only only and its not exist
                    if (ExistingOption || exists.Count == 0 || (exists.Count == 1 && !exists[0].Exists))
                    {
                        // A course is created when ExistingOption is set, when the template has no
                        // generate entry, or when its single entry is not yet a real course. Two
                        // entries for one template always take the else branch, whatever their
                        // Exists flags say.
                        vrc += Create(course_template_id, TermID, curricula.ProgramID, MissingTeacherID, AssessmentPeriodIDs);

                        // WasSuccessful reads the accumulated collection, not only this Create
                        // call, so a course is counted only if nothing before it has failed.
                        if (vrc.WasSuccessful) created_count++;
                    }
                    else 
                    {
                        //update teacherID since it can be modified and cant go in defaults
                        if (exists != null)
                        {
                            // Each existing course for the template gets the same two repairs: a
                            // program link if it has none, and an assessment period reconcile.
                            foreach (var course in exists)
                            {
                                // Compares against the list loaded before the loop, so links added
                                // inside this loop are not seen by later lookups.
                                var pc = programCourses.FirstOrDefault(p => p.CourseID == course.CourseID);

                                if (pc == null)
                                {
                                    var pj = ProgramJoinCourse.App.New();
                                    pj.ProgramID = curricula.ProgramID;
                                    pj.CourseID = course.CourseID;

                                    vrc += ProgramJoinCourse.App.Update(pj);
                                }

                                // Brings the course's assessment period joins in line with the IDs
                                // passed to CreateFrom.
                                vrc += CourseJoinAssessmentPeriod.App.ReconcileByCourseIDAndAssessmentPeriodIDs(course.CourseID, AssessmentPeriodIDs);
                            }
                        }
                    }
                }

                if (vrc.WasSuccessful)
                {
                    // Only courses created in this run are counted, and updated existing courses
                    // are left out of the number.
                    vrc.Message = $"Successfully created {created_count} Courses.";
                }

                return vrc;
            }
            
            /// <summary>
            /// Returns the course's assessment periods for one page, with periods still open first
            /// and past-due periods after them.
            /// </summary>
            public static List<AssessmentPeriod.Full> GetAssessmentPeriodForWriteReports(System.Guid CourseID, Galsanex.Common.Lib.QueryModifier modifier = null)
            {
                // Rejects an empty CourseID before any reconcile or query runs.
                ValidateParameter.EnsureGuidIsNotEmpty<Course.App>(CourseID, nameof(CourseID), nameof(GetAssessmentPeriodForWriteReports));

                // firts reconcile the reg.
                var rcs = RegistrationJoinAssessmentPeriod.App.ReconcileForCourse(CourseID);
                // Read once in UTC so every due date on the page is compared against the same
                // moment.
                var now = System.DateTime.UtcNow;

                using (var dc = NewDataContext)
                {
                    // The modifier shapes the base search here and is applied again to the
                    // projection below.
                    var ap_q = AssessmentPeriod.App.search_query(dc, modifier);
                    var cap_q = dc.tw_CourseJoinAssessmentPeriods;

                    // The inner join keeps only periods that have a join row for this course.
                    var joined_q = from ap in ap_q
                                   join cjap in cap_q on ap.AssessmentPeriodID equals cjap.AssessmentPeriodID
                                   where cjap.CourseID == CourseID
                                   orderby ap.AssessmentDueDate // use this as sort to query but not in data...
                                   select new { ap, cjap };

                    // AssessmentEntryType comes from the course itself, reached through the join
                    // row, not from the assessment period.
                    var projection_query = joined_q.Select(a => new AssessmentPeriod.Full(a.ap)
                    {
                        AssessmentPeriodTypeTitle = a.ap.AssessmentPeriodTypeTitle,
                        AssessmentDueDate = a.ap.AssessmentDueDate,
                        AssociateDueDate = a.ap.AssociateDueDate,
                        CourseJoinAssessmentPeriodID = a.cjap.CourseJoinAssessmentPeriodID,
                        AssessmentEntryType = a.cjap.tw_Course.AssessmentEntryType
                    });

                    // Paging happens here, so the reordering below only rearranges rows inside the
                    // current page.
                    var applied = projection_query.Apply(dc, modifier);

                    var pageData = applied.PagedData;

                    // reorder pageData so it can give me always first the ones that are not past due and then go for the past due.
                    var result = new List<AssessmentPeriod.Full>();

                    // A due date equal to now counts as past due. For example, due dates of
                    // yesterday, next week and tomorrow come out as tomorrow, next week,
                    // yesterday.
                    var data_not_past_due = pageData.Where(x => x.AssessmentDueDate > now).OrderBy(x => x.AssessmentDueDate).ToList();
                    var data_past_due = pageData.Where(x => x.AssessmentDueDate <= now).OrderBy(x => x.AssessmentDueDate).ToList();

                    result.AddRange(data_not_past_due);
                    result.AddRange(data_past_due);

                    return result;
                }
            }

            /// <summary>
            /// Copies the template's teacher assignments onto the course. If the template has none,
            /// it adds MissingTeacherID in the TEACHER role instead.
            /// </summary>
            public static ValidationResultCollection AddTeachersFromCourseTemplate(System.Guid CourseTemplateID, System.Guid CourseID, System.Guid? MissingTeacherID)
            {
                // add teachers
                var vrc = ValidationResultCollection.Success;

                // If either ID is empty, it returns Success and does no database work.
                if (CourseTemplateID != System.Guid.Empty && CourseID != System.Guid.Empty)
                {
                    // only go to the db if neccesary instead of else with AddTeachersFromCourseTemplate(LoginCredentials)

                    // a course template with no teachers would never make teachers
                    var ctts = CourseTemplateJoinTeacher.App.GetByCourseTemplateID(CourseTemplateID).PagedData ?? new List<CourseTemplateJoinTeacher.Full>();

                    // The fallback teacher is added only to the in-memory list and is marked
                    // Default. It is then saved through the same duplicate check as real template
                    // teachers.
                    if (ctts.Count == 0 && MissingTeacherID.HasValue)
                    {
                        // Looks up or creates the TEACHER role type, so the fallback always has a
                        // role ID.
                        var teacher_role_id = ApplicationRoleType.App.GetOrCreateDefaultFor("TEACHER", "TEACHER");

                        ctts.Add(new CourseTemplateJoinTeacher.Full
                        {
                            TeacherID = MissingTeacherID.Value,
                            ApplicationRoleTypeID = teacher_role_id,
                            Default = true
                        });
                    }

                    if (ctts != null && ctts.Count > 0)
                    {
                        // here check to see if it already exists then just replace that teacher id mt is default just update property 
                        var course_teachers = CourseJoinTeacher.App.GetByCourseID(CourseID);

                        foreach (var teach in ctts)
                        {
                            // A teacher is skipped when the course already has the same teacher in
                            // the same role, which makes repeated calls add nothing new. If
                            // course_teachers is null, no teachers are added.
                            if (course_teachers != null && course_teachers.Where(x => x.TeacherID == teach.TeacherID && x.ApplicationRoleTypeID == teach.ApplicationRoleTypeID).FirstOrDefault() is null)
                            {
                                // The new join starts with this course's ID, and teacher, role and
                                // Default are copied from the template entry.
                                var t = CourseJoinTeacher.App.NewWithCourseID(CourseID);

                                t.TeacherID = teach.TeacherID;
                                t.ApplicationRoleTypeID = teach.ApplicationRoleTypeID;
                                t.Default = teach.Default;

                                vrc += CourseJoinTeacher.App.Update(t);
                            }
                        }
                    }
                }
                return vrc;
            }

            /// <summary>
            /// Adds a course join for every assessment period in the term that the course lacks. It
            /// never removes joins the course already has.
            /// </summary>
            public static ValidationResultCollection ReconcileAssessmentPeriodsByTerm(System.Guid TermID, System.Guid CourseID)
            {
                var vrc = ValidationResultCollection.Success;

                using (NewDataContext)
                {
                    // If the term has no periods, the method returns Success without changing
                    // anything.
                    var assessment_periods = AssessmentPeriod.App.GetByTermID(TermID);
                    var course_assessment_periods = CourseJoinAssessmentPeriod.App.GetByCourseID(CourseID);

                    if (assessment_periods != null && assessment_periods.Count > 0)
                    {
                        foreach (var period in assessment_periods)
                        {
                            // Matches on AssessmentPeriodID only, so an existing join of any kind
                            // counts as present.
                            var existing_apath = course_assessment_periods.Where(x => x.AssessmentPeriodID == period.AssessmentPeriodID).FirstOrDefault();

                            if (existing_apath is null)
                            {
                                var appath = CourseJoinAssessmentPeriod.App.NewWithCourseID(CourseID);
                                appath.AssessmentPeriodID = period.AssessmentPeriodID;
                                vrc += CourseJoinAssessmentPeriod.App.Update(appath);
                            }
                        }
                    }

                }
                return vrc;
            }

            /// <summary>
            /// Copies the template's evaluation matrix joins onto the course, keeping Active and
            /// Order.
            /// </summary>
            public static ValidationResultCollection AddEvaluationMatrixFromCourseTemplate(System.Guid CourseTemplateID, System.Guid CourseID)
            {
                var vrc = ValidationResultCollection.Success;

                if (CourseTemplateID != System.Guid.Empty && CourseID != System.Guid.Empty)
                {
                    // The template and the course are both looked up as parents in the same join
                    // table.
                    var matrices = EvaluationMatrixJoin.App.GetByParentID(CourseTemplateID);
                    if (matrices != null && matrices.Count > 0)
                    {
                        // set existing matrices
                        var course_eval_matrices = EvaluationMatrixJoin.App.GetByParentID(CourseID);

                        foreach (var eval in matrices)
                        {
                            // Skips matrices the course already has, matched by
                            // EvaluationMatrixID. If course_eval_matrices is null, nothing is
                            // copied.
                            if (course_eval_matrices != null && course_eval_matrices.Where(x => x.EvaluationMatrixID == eval.EvaluationMatrixID).FirstOrDefault() is null)
                            {
                                var c = EvaluationMatrixJoin.App.NewWithEvaluationMatrixID(eval.EvaluationMatrixID);
                                c.Active = eval.Active;
                                c.ParentID = CourseID;
                                // Marks the new join's parent as a course by using the system
                                // class ID of a fresh Course instance.
                                c.ParentSystemClassID = new Course().GetSystemClassId();
                                c.Order = eval.Order;

                                vrc += EvaluationMatrixJoin.App.Update(c);
                            }
                        }
                    }
                }
                return vrc;
            }

            /// <summary>
            /// Builds an unsaved course from New and fills it with the template's settings when a
            /// template ID is given.
            /// </summary>
            public static Course New(System.Guid? CourseTemplateID, System.Guid? TermID)
            {
                Course c = New();

                if (CourseTemplateID.HasValue)
                {
                    // The template is read with Get and used straight away, so the template ID
                    // must exist.
                    var course_template = CourseTemplate.App.Get(CourseTemplateID.Value);

                    c.CourseTemplateID = course_template.CourseTemplateID;

                    c.Title = course_template.Title;
                    c.Description = course_template.Description;
                    c.InGPA = course_template.InGPA;
                    c.InCollegeAdmissionGPA = course_template.InCollegeAdmissionGPA;
                    c.OnReport = course_template.OnReport;
                    c.OnTranscript = course_template.OnTranscript;
                    c.AutoRegister = course_template.AutoRegister;
                    c.Credits = course_template.Credits;
                    c.DepartmentID = course_template.DepartmentID;
                    // The template's DefaultCourseNumber becomes the course's CourseNumber.
                    c.CourseNumber = course_template.DefaultCourseNumber;
                    c.ProgramGroupID = course_template.ProgramGroupID;
                    c.IsHonors = course_template.IsHonors;
                    c.HoursOfInstruction = course_template.HoursOfInstruction;
                    c.HideGradebook = course_template.HideGradebook;
                    c.MasterCourseID = course_template.MasterCourseID;
                    c.AssessmentEntryType = course_template.AssessmentEntryType;
                    c.AssessmentGroupID = course_template.AssessmentGroupID;
                    c.IsWeighted = course_template.IsWeighted;
                    c.IsCollegePrep = course_template.IsCollegePrep;
                    c.CourseProgramOfStudyID = course_template.CourseProgramOfStudyID;
                }

                // Applies to courses with or without a template: if no assessment group is set,
                // the default group is used when one exists.
                if (!c.AssessmentGroupID.HasValue)
                {
                    var ag = AssessmentGroup.App.GetDefault();

                    if (ag != null) c.AssessmentGroupID = ag.AssessmentGroupID;
                }

                // TermID is set only when given, and otherwise keeps whatever New assigned.
                if (TermID.HasValue) c.TermID = TermID.Value;

                return c;
            }

            /// <summary>
            /// Registers an enrollment into a course at full credit and joins the registration to
            /// each of the course's assessment periods.
            /// </summary>
            public static ValidationResultCollection CreateRegistrationFor(System.Guid CourseID, System.Guid EnrollmentID)
            {
                // Every registration made here gets 100 percent of credit.
                const int PercentageOfCredit = 100;

                var vrc = ValidationResultCollection.Success;

                var enrollment = Enrollment.App.Get(EnrollmentID);
                var course = Course.App.Get(CourseID);

                // If either the enrollment or the course is missing, the method returns Success
                // with nothing created.
                if (enrollment != null && course != null)
                {
                    var admission = Admission.App.Get(enrollment.AdmissionID);
                    var student_id = admission.StudentID;

                    var reg = Registration.App.NewFull(CourseID);

                    reg.EnrollmentID = EnrollmentID;
                    // Transcript, report, GPA, honors and weighting flags are copied from the
                    // course, while the credit type comes from the enrollment.
                    reg.OnTranscript = course.OnTranscript;
                    reg.OnReport = course.OnReport;

                    reg.InGPA = course.InGPA;
                    reg.InCollegeAdmissionGPA = course.InCollegeAdmissionGPA;
                    reg.IsHonors = course.IsHonors;

                    reg.IsWeighted = course.IsWeighted;

                    reg.CreditTypeID = enrollment.CreditTypeID;

                    reg.PercentageOfCredit = PercentageOfCredit;

                    // The registration is saved before the joins below, and they use its
                    // RegistrationID whether or not this save succeeded.
                    vrc += Registration.App.Update(reg);

                    var asmnt = AssessmentPeriod.App.GetByCourseID(course.CourseID);

                    foreach (var ap in asmnt)
                    {
                        // Checks for an existing join first so that repeated calls do not
                        // duplicate registration–period links.
                        var reg_join = RegistrationJoinAssessmentPeriod.App.GetByRegistrationIDAndAssessmentPeriodID(reg.RegistrationID, ap.AssessmentPeriodID);

                        if (reg_join is null)
                        {
                            var regJoin = RegistrationJoinAssessmentPeriod.App.NewWithAssessmentPeriodID(ap.AssessmentPeriodID);
                            regJoin.RegistrationID = reg.RegistrationID;

                            vrc += RegistrationJoinAssessmentPeriod.App.Update(regJoin);
                        }
                    }
                }
                return vrc;
            }

            /// <summary>
            /// Creates one course from a template and links it to the program, with both steps
            /// inside one read-committed transaction.
            /// </summary>
            public static ValidationResultCollection Create(System.Guid CourseTemplateID, System.Guid TermID, System.Guid ProgramID, System.Guid? MissingTeacherID, List<System.Guid> ExplicitAssessmentPeriodIDs = null)
            {
                // Complete is called only when every step succeeded.
                using (var ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    var course = Course.App.New(CourseTemplateID, TermID);

                    // Turns the course's values into a parameter dictionary and adds
                    // MissingTeacherID as an extra entry for Update to receive.
                    var data = new Galsanex.Common.Lib.ParameterDictionary(course);
                    data["MissingTeacherID"] = MissingTeacherID;

                    var vrc = Course.App.Update(course.CourseID, data, ExplicitAssessmentPeriodIDs);

                    if (vrc.WasSuccessful)
                    {
                        // The program link is made only after the course saves successfully, so a
                        // failed save leaves no link behind.
                        var pc = ProgramJoinCourse.App.New(ProgramID);
                        pc.CourseID = course.CourseID;

                        vrc += ProgramJoinCourse.App.Update(pc);
                    }

                    if (vrc.WasSuccessful) ts.Complete();

                    return vrc;
                }
            }
        }

        #endregion
    }

}
