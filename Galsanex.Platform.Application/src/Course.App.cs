/*
 * Holds the course application logic: read helpers for a course's assessment periods, teacher edit
 * rights, super term, and course lists missing a master course or assessment periods, plus an
 * Update override. Update runs in one read-committed transaction. It refuses term or entry-type
 * changes that would clash with existing registrations or entered assessments, then calls the base
 * CRUD update. When no course existed beforehand, it also copies teachers, evaluation matrix, core
 * requirements and tags from a course template and links assessment periods. The transaction is
 * completed only if every step succeeded, so a failure anywhere leaves nothing committed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class Course : GalsanexPlatformObject<Course, tw_Course>, IFilterable, ITitleAndDescription
    {
        public partial class App : GalsanexCrudApplicationLogic<Course, tw_Course, Full, Guid, App>
        {
            /// <summary>
            /// The course's assessment periods (only AssessmentPeriodID when given), each with the
            /// period's assessment rows of the course's registrations in QuickAssessments.
            /// </summary>
            public static List<CourseJoinAssessmentPeriod.Full> GetQuickAssessmentsFor(Guid CourseID, Guid? AssessmentPeriodID = null)
            {
                // PagedData can be null, so it falls back to an empty list; the loop below then
                // does nothing and an empty list is returned.
                var periods = CourseJoinAssessmentPeriod.App.GetByCourseID(CourseID).PagedData ?? new List<CourseJoinAssessmentPeriod.Full>();
                // With a period ID given, the list shrinks to matching periods and is empty when
                // the course has no such period.
                if (AssessmentPeriodID.HasValue)
                    periods = periods.Where(p => p.AssessmentPeriodID == AssessmentPeriodID.Value).ToList();
                // One data context serves the ID query and the row query for every period.
                using (var db = NewDataContext)
                {
                    foreach (var period in periods)
                    {
                        // Only assessment rows whose registration belongs to this course are
                        // picked, so other courses sharing the same period are excluded.
                        var ids = (from r in db.tw_RegistrationJoinAssessmentPeriods
                                   join reg in db.tw_Registrations on r.RegistrationID equals reg.RegistrationID
                                   where reg.CourseID == CourseID && r.AssessmentPeriodID == period.AssessmentPeriodID
                                   select r.RegistrationJoinAssessmentPeriodID).ToList();
                        // The period objects from the list are filled in place, and that same list
                        // is returned.
                        period.QuickAssessments = GalsanexCrudApplicationLogicBase<RegistrationJoinAssessmentPeriod, tw_RegistrationJoinAssessmentPeriod, RegistrationJoinAssessmentPeriod.Full, RegistrationJoinAssessmentPeriod.App>
                            .search_query(db).Where(x => ids.Contains(x.RegistrationJoinAssessmentPeriodID)).ToList();
                    }
                }
                return periods;
            }

            /// <summary>
            /// Whether the person teaches the course (an associate may edit only their own courses).
            /// </summary>
            public static bool AssociateHasEditRights(Guid CourseID, Guid PersonID)
            {
                using (var db = NewDataContext)
                {
                    // True as soon as any teacher link of the course points to a teacher row with
                    // this PersonID.
                    return (from cjt in db.tw_CourseJoinTeachers
                            join t in db.tw_Teachers on cjt.TeacherID equals t.TeacherID
                            where cjt.CourseID == CourseID && t.PersonID == PersonID
                            select cjt).Any();
                }
            }


            public static Guid? GetSuperTermOfCourse(Guid CourseID)
            {
                using (var db = Course.NewDataContext)
                {
                    // The inner join drops a course with no matching term, so null is returned
                    // both for a missing course or term and for a term whose SuperTermID is null.
                    return (from c in db.tw_Courses
                            join t in db.tw_Terms on c.TermID equals t.TermID
                            where c.CourseID == CourseID
                            select t.SuperTermID).FirstOrDefault();
                }
            }
            
            public static PagedResult<Full> GetCoursesWithoutMasterCourses(QueryModifier modifier = null)
            {
                using var db = NewDataContext;
                modifier = modifier ?? new QueryModifier();
                // The filter is added to the caller's modifier object itself, so a modifier passed
                // in still carries it after the call.
                modifier.AddColumnFilter(new ColumnFilter(nameof(Course.MasterCourseID), "System.Guid", null));

                return Search(modifier);
            }


            public static PagedResult<Full> GetCoursesWithoutAssessmentPeriods(QueryModifier Modifiers)
            {
                using var db = NewDataContext;

                // Distinct IDs of courses that have at least one period link; the join keeps only
                // links whose course row exists.
                var coursesWithAssessmentPeriods = (from cjap in db.tw_CourseJoinAssessmentPeriods
                                                    join c in db.tw_Courses on cjap.CourseID equals c.CourseID
                                                    select new { CourseID = cjap.CourseID })
                    .Distinct();
                
                // The term join leaves out any course without a matching term, and only the listed
                // fields of Full are filled; the rest keep their defaults.
                var coursesWithoutAssessmentPeriods = (from p in (from c in db.tw_Courses
                                                                  join t in db.tw_Terms on c.TermID equals t.TermID
                                                                  select new Full
                                                                  {
                                                                      CourseID = c.CourseID,
                                                                      Title = c.Title,
                                                                      TermID = t.TermID,
                                                                      TermTitle = t.Title,
                                                                      TermCode = t.Code,
                                                                      IsBlock = c.IsBlock,
                                                                      InGPA = c.InGPA,
                                                                      InCollegeAdmissionGPA = c.InCollegeAdmissionGPA,
                                                                      IsHonors = c.IsHonors,
                                                                      IsWeighted = c.IsWeighted
                                                                  })
                                                       where !coursesWithAssessmentPeriods.Any(cwithap => cwithap.CourseID == p.CourseID)
                                                       select p);

                // The caller's modifiers are applied to the composed query against the same
                // context.
                return coursesWithoutAssessmentPeriods.Apply(db, Modifiers);
            }

            public static Course ApplyAdditionalNewValues(Course course)
            {
                // The new course's term comes from the WorkingTerm client setting and may be null.
                course.TermID = ClientSettingBase<Guid?, WorkingTerm>.GetValue();
                return course;
            }

            public static Full GetForAssociate(Guid PrimaryKeyID)
            {
                var associate = Person.App.GetLoggedInPerson();
                var fullCourse = GetFull(PrimaryKeyID);
                // CanEdit is only set when both the course and the logged-in person exist;
                // otherwise it keeps whatever GetFull returned.
                if (fullCourse != null && associate != null)
                {
                    fullCourse.CanEdit = AssociateHasEditRights(fullCourse.CourseID, associate.PersonID);
                }
        
                return fullCourse;
            }

            public static string MakeNiceTitle(Full course)
            {
                // A null course gives an empty string; for example, Title "Algebra" with TermTitle
                // "Fall" gives "Algebra - Fall".
                if (course == null)
                    return "";
                return $"{course.Title} - {course.TermTitle}";
            }

            //overrides method in CRUD App Logic

            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes)
            {
                // Passing null for the explicit IDs means a new course takes its periods from the
                // Changes entry or from its term.
                return Course.App.Update(PrimaryKeyID, Changes, null);
            }

            public static ValidationResultCollection Update(Guid PrimaryKeyID, ParameterDictionary Changes, List<Guid> ExplicitAssessmentPeriodIDs)
            {
                var result = ValidationResultCollection.Success;
                // Every early return below leaves the scope without Complete, so nothing written
                // inside it is kept.
                using (var ts = TransactionHelper.NewReadCommitted())
                {
                    // A null course means no row existed yet; the rest of the method treats this
                    // call as creating the course.
                    var course = Course.App.Get(PrimaryKeyID);

                    // The term guard only runs when TermID is among the changes and differs. For
                    // example, a course with 3 registrations is refused with "...has 3
                    // registrations tied to it."
                    if (course != null && Changes.ContainsKey("TermID"))
                    {
                        var old = course.TermID;
                        var nu = Changes.GetValueOr<Guid?>("TermID", null);
                        if (old != nu)
                        {
                            var regs = Registration.App.GetByCourseID(PrimaryKeyID);
                            if (regs.Count > 0)
                            {
                                result += ValidationResult.InvalidField(nameof(Course.TermID), $"The Term cannot be changed because this course has {regs.Count} registrations tied to it.");
                                // Returning here happens before the base update, so the course is
                                // not saved.
                                return result;
                            }
                        }
                    }

                    //Do not allow an old time assignment type to be changed after comments/grades are entered.
                    if(course != null && Changes.ContainsKey("AssessmentEntryType"))
                    {
                        var old = course.AssessmentEntryType;
                        var nu = Changes.GetValueOr<string>("AssessmentEntryType", null);
                        if(old != nu)
                        {
                            // Only registrations with assessments already entered block the
                            // change; an unchanged value never triggers this query.
                            var regOccurs = RegistrationJoinAssessmentPeriod.App.GetByCourseIDAndNotEmpty(PrimaryKeyID);
                            if(regOccurs.Count > 0)
                            {
                                result += ValidationResult.InvalidField(nameof(Course.AssessmentEntryType), $"The Assessment Entry Type cannot be changed because this course has {regOccurs.Count} registrations with Assessments already entered.");
                                return result;
                            }
                        }
                    }

                    // The base CRUD update does the actual insert or update, and its result
                    // replaces the success value set above.
                    result = GalsanexCrudApplicationLogic<Course, tw_Course, Full, Guid, App>.Update(PrimaryKeyID, Changes);

                    // Template copying only happens for a newly created course whose changes name
                    // a non-empty template ID.
                    if (course == null && result.WasSuccessful && Changes.ContainsKey("CourseTemplateID"))
                    {
                        var ctID = Changes.GetValueOr<Guid>("CourseTemplateID", Guid.Empty);
                        if (ctID != Guid.Empty)
                        {
                            //add teachers
                            result += AddTeachersFromCourseTemplate(ctID, PrimaryKeyID, Changes.GetValueOr<Guid?>("MissingTeacherID", null));

                            // Each later template step runs only while every earlier one has
                            // succeeded, so the chain stops at the first failure.
                            if (result.WasSuccessful)
                                result += AddEvaluationMatrixFromCourseTemplate(ctID, PrimaryKeyID);

                            if (result.WasSuccessful)
                                result += CoreRequirement.App.AttachToCourseFromCourseTemplate(ctID, PrimaryKeyID);

                            //add tags
                            if (result.WasSuccessful)
                            {
                                // Tag links of the template are copied to the course with the same
                                // tag and Active flag. The loop does not stop on a failed save,
                                // but any failure keeps the transaction from completing.
                                var tjs = TagJoin.App.GetByParentID(ctID);
                                if (tjs != null && tjs.Count > 0)
                                {
                                    
                                    foreach (var item in tjs)
                                    {
                                        var tag = TagJoin.App.New();
                                        tag.ParentID = PrimaryKeyID;
                                        // The parent class ID is taken from a fresh Course
                                        // instance.
                                        tag.ParentSystemClassID = new Course().GetSystemClassId();
                                        tag.TagID = item.TagID;
                                        tag.Active = item.Active;
                                        result += TagJoin.App.Update(tag);
                                    }
                                }
                            }
                        }
                    }

                    //Reconcile the Assessment Periods for the course based on the billing term (if a billing term is supplied)
                    //Only do this when the course was being created, changing the term of an existing course should not automatically cause the course terms to be changed.
                    if (result.WasSuccessful && course == null)
                    {
                        // The course is reloaded after the base update, so IsBlock and TermID
                        // reflect the saved values.
                        course = Course.App.Get(PrimaryKeyID);
                        if (!course.IsBlock)
                        {
                            var periodIDs = Changes.GetValueOr<List<Guid>>("AssessmentPeriodIDsForNonBlocks", null);

                            // For non-block courses the source of periods is chosen in order: the
                            // explicit parameter first, then AssessmentPeriodIDsForNonBlocks, then
                            // the course's term. Nothing is linked when all three are missing. The
                            // Confirmed flag is passed on to the reconcile call.
                            if (ExplicitAssessmentPeriodIDs != null) result += CourseJoinAssessmentPeriod.App.ReconcileByCourseIDAndAssessmentPeriodIDs(course.CourseID, ExplicitAssessmentPeriodIDs, Changes.GetValueOr<bool?>("Confirmed", null));
                            else if (periodIDs != null) result += CourseJoinAssessmentPeriod.App.ReconcileByCourseIDAndAssessmentPeriodIDs(course.CourseID, periodIDs, Changes.GetValueOr<bool?>("Confirmed", null));
                            else if (course.TermID != null) result += ReconcileAssessmentPeriodsByTerm(course.TermID.Value, course.CourseID);
                        }
                        else
                        {
                            // For block courses only the periods flagged Include are linked, each
                            // carrying its own ReleaseToParents value.
                            var periods = Changes.GetValueOr<List<AssessmentPeriod.Full>>("AssessmentPeriodsForBlocks", null);

                            if (periods != null)
                            {
                                foreach (var period in periods)
                                {
                                    if (period.Include)
                                    {
                                        var join = CourseJoinAssessmentPeriod.App.NewWithCourseID(PrimaryKeyID);
                                        join.AssessmentPeriodID = period.AssessmentPeriodID;
                                        join.ReleaseToParents = period.ReleaseToParents;
                                        result += CourseJoinAssessmentPeriod.App.Update(join);
                                        // The first failed link replaces the message and returns
                                        // at once, leaving the transaction uncompleted.
                                        if (!result.WasSuccessful)
                                        {
                                            result.Message = "Unable to reconcile the course's assessment periods.";
                                            return result;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                    // Complete is reached only when all earlier steps succeeded, committing the
                    // update and the template and period work together.
                    if (result.WasSuccessful)
                        ts.Complete();
                }
                
                // The returned collection holds the accumulated results of every step that ran.
                return result;
            }
        }
    }
}
