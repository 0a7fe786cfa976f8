using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

namespace Galsanex.Platform.Application
{
    #region Class Definition
    public partial class Course : GalsanexPlatformObject<Course, Galsanex.Platform.Application.Data.tw_Course>, IFilterable, ITitleAndDescription {
    #region Class Implementation
        /// <summary>
        /// Provides scoped application logic for the Course class
        /// </summary>
        public partial class App : GalsanexCrudApplicationLogic<Course, Galsanex.Platform.Application.Data.tw_Course, Course.Full, System.Guid, Course.App>
        {
            /// <summary>
            /// Returns courses that pass the modifier's search but have no CourseJoinTeacher row
            /// for TeacherID.
            /// </summary>
            public static PagedResult<Course.Full> GetNotInTeacher(Guid TeacherID, QueryModifier modifier = null)
            {
                using (var dc = NewDataContext) {

                    // The join table has to come from the same dc as search_query, because LINQ to
                    // SQL refuses a query that mixes tables from two data contexts.
                    var tbl = CourseJoinTeacher.App.table(dc);

                    // Courses linked to TeacherID are excluded by a subquery on the join table,
                    // not by loading its rows, so LINQ to SQL sends one statement with a NOT
                    // EXISTS style test. When the teacher has no links, every course that
                    // search_query yields comes back. A course listed twice in the join table is
                    // still excluded only once and is never duplicated.
                    var qry = search_query(dc, modifier)
                        .Where(a => tbl.Where(b => (b.TeacherID == TeacherID)).Select(b => b.CourseID).Contains(a.CourseID) == false);

                    // LINQ to SQL queries are deferred, so the paged result must be produced here
                    // while dc is still open. Moving Apply after the using block would run the
                    // query on a disposed context.
                    return qry.Apply(dc, modifier);
                }
            }

            public static PagedResult<Course.Full> GetNotInPerson(Guid PersonID, QueryModifier modifier = null)
            {
                using (var dc = NewDataContext) {

                    var tbl = CourseJoinPerson.App.table(dc);

                    // Same anti-join as GetNotInTeacher, on CourseJoinPerson; the table must share
                    // dc and Apply must run inside the using block.
                    var qry = search_query(dc, modifier)
                        .Where(a => tbl.Where(b => (b.PersonID == PersonID)).Select(b => b.CourseID).Contains(a.CourseID) == false);

                    return qry.Apply(dc, modifier);
                }
            }

            public static PagedResult<Course.Full> GetNotInCoreRequirementArea(Guid CoreRequirementAreaID, QueryModifier modifier = null)
            {
                using (var dc = NewDataContext) {

                    var tbl = CoreRequirementAreaJoinCourse.App.table(dc);

                    // Same anti-join as GetNotInTeacher, on CoreRequirementAreaJoinCourse, matched
                    // by CourseID.
                    var qry = search_query(dc, modifier)
                        .Where(a => tbl.Where(b => (b.CoreRequirementAreaID == CoreRequirementAreaID)).Select(b => b.CourseID).Contains(a.CourseID) == false);

                    return qry.Apply(dc, modifier);
                }
            }

            public static PagedResult<Course.Full> GetNotInAssessmentPeriod(Guid AssessmentPeriodID, QueryModifier modifier = null)
            {
                using (var dc = NewDataContext) {

                    var tbl = CourseJoinAssessmentPeriod.App.table(dc);

                    // Same anti-join as GetNotInTeacher, on CourseJoinAssessmentPeriod.
                    var qry = search_query(dc, modifier)
                        .Where(a => tbl.Where(b => (b.AssessmentPeriodID == AssessmentPeriodID)).Select(b => b.CourseID).Contains(a.CourseID) == false);

                    return qry.Apply(dc, modifier);
                }
            }

            #region Property Invokers
            /// <summary>
            /// Gets a paged result for the 'ByAssessmentGroupID' property invoker
            /// </summary>
            /// <param name="AssessmentGroupID">The value of the 'AssessmentGroupID' property</param>
            /// <param name="modifier">Include results shaping options by passing a query modifier.</param>
            /// <returns>A paged result with the shape of Full.</returns>
            public static PagedResult<Course.Full> GetByAssessmentGroupID(System.Guid AssessmentGroupID, QueryModifier modifier = null)
            {
                // A null modifier is accepted and replaced with a fresh one, so the filter always
                // has somewhere to go.
                modifier = modifier ?? new QueryModifier();
                // The column is named by string and the value is passed as text typed
                // "System.Guid", so renaming the property breaks this only at run time.
                // Guid.ToString() gives the hyphenated 8-4-4-4-12 form of 36 characters. The
                // filter is added to the caller's own modifier, so a modifier reused afterwards
                // still carries it.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("AssessmentGroupID", "System.Guid", AssessmentGroupID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Gets a new Course instance with the default values and the 'AssessmentGroupID' property defined.
            /// </summary>
            /// <param name="AssessmentGroupID">The value of the 'AssessmentGroupID' property</param>
            /// <returns>A new Course instance</returns>
            public static Course NewWithAssessmentGroupID(Guid AssessmentGroupID)
            {
                // The key must spell the property name exactly, since it is matched by string and
                // the compiler does not check it.
                var result = New(new ParameterDictionary().AddTo("AssessmentGroupID", AssessmentGroupID));
                return result;
            }
            /// <summary>
            /// Gets a paged result for the 'ByCourseProgramOfStudyID' property invoker
            /// </summary>
            /// <param name="CourseProgramOfStudyID">The value of the 'CourseProgramOfStudyID' property</param>
            /// <param name="modifier">Include results shaping options by passing a query modifier.</param>
            /// <returns>A paged result with the shape of Full.</returns>
            public static PagedResult<Course.Full> GetByCourseProgramOfStudyID(System.Guid CourseProgramOfStudyID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // As in GetByAssessmentGroupID, the column name is a string and the caller's
                // modifier is changed in place.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("CourseProgramOfStudyID", "System.Guid", CourseProgramOfStudyID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Gets a new Course instance with the default values and the 'CourseProgramOfStudyID' property defined.
            /// </summary>
            /// <param name="CourseProgramOfStudyID">The value of the 'CourseProgramOfStudyID' property</param>
            /// <returns>A new Course instance</returns>
            public static Course NewWithCourseProgramOfStudyID(Guid CourseProgramOfStudyID)
            {
                // The key must match the property name exactly, as in NewWithAssessmentGroupID.
                var result = New(new ParameterDictionary().AddTo("CourseProgramOfStudyID", CourseProgramOfStudyID));
                return result;
            }
            /// <summary>
            /// Gets a paged result for the 'ByCourseTemplateID' property invoker
            /// </summary>
            /// <param name="CourseTemplateID">The value of the 'CourseTemplateID' property</param>
            /// <param name="modifier">Include results shaping options by passing a query modifier.</param>
            /// <returns>A paged result with the shape of Full.</returns>
            public static PagedResult<Course.Full> GetByCourseTemplateID(System.Guid CourseTemplateID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // As in GetByAssessmentGroupID, the column name is a string and the caller's
                // modifier is changed in place.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("CourseTemplateID", "System.Guid", CourseTemplateID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Gets a new Course instance with the default values and the 'CourseTemplateID' property defined.
            /// </summary>
            /// <param name="CourseTemplateID">The value of the 'CourseTemplateID' property</param>
            /// <returns>A new Course instance</returns>
            public static Course NewWithCourseTemplateID(Guid CourseTemplateID)
            {
                var result = New(new ParameterDictionary().AddTo("CourseTemplateID", CourseTemplateID));
                return result;
            }
            /// <summary>
            /// Gets a paged result for the 'ByDepartmentID' property invoker
            /// </summary>
            /// <param name="DepartmentID">The value of the 'DepartmentID' property</param>
            /// <param name="modifier">Include results shaping options by passing a query modifier.</param>
            /// <returns>A paged result with the shape of Full.</returns>
            public static PagedResult<Course.Full> GetByDepartmentID(System.Guid DepartmentID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // As in GetByAssessmentGroupID, the column name is a string and the caller's
                // modifier is changed in place.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("DepartmentID", "System.Guid", DepartmentID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Gets a new Course instance with the default values and the 'DepartmentID' property defined.
            /// </summary>
            /// <param name="DepartmentID">The value of the 'DepartmentID' property</param>
            /// <returns>A new Course instance</returns>
            public static Course NewWithDepartmentID(Guid DepartmentID)
            {
                // The key must match the property name exactly, as in NewWithAssessmentGroupID.
                var result = New(new ParameterDictionary().AddTo("DepartmentID", DepartmentID));
                return result;
            }
            /// <summary>
            /// Gets a paged result for the 'ByMasterCourseID' property invoker
            /// </summary>
            /// <param name="MasterCourseID">The value of the 'MasterCourseID' property</param>
            /// <param name="modifier">Include results shaping options by passing a query modifier.</param>
            /// <returns>A paged result with the shape of Full.</returns>
            public static PagedResult<Course.Full> GetByMasterCourseID(System.Guid MasterCourseID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // As in GetByAssessmentGroupID, the column name is a string and the caller's
                // modifier is changed in place.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("MasterCourseID", "System.Guid", MasterCourseID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Gets a new Course instance with the default values and the 'MasterCourseID' property defined.
            /// </summary>
            /// <param name="MasterCourseID">The value of the 'MasterCourseID' property</param>
            /// <returns>A new Course instance</returns>
            public static Course NewWithMasterCourseID(Guid MasterCourseID)
            {
                var result = New(new ParameterDictionary().AddTo("MasterCourseID", MasterCourseID));
                return result;
            }
            /// <summary>
            /// Gets a paged result for the 'ByTermID' property invoker
            /// </summary>
            /// <param name="TermID">The value of the 'TermID' property</param>
            /// <param name="modifier">Include results shaping options by passing a query modifier.</param>
            /// <returns>A paged result with the shape of Full.</returns>
            public static PagedResult<Course.Full> GetByTermID(System.Guid TermID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // As in GetByAssessmentGroupID, the column name is a string and the caller's
                // modifier is changed in place.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("TermID", "System.Guid", TermID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Gets a new Course instance with the default values and the 'TermID' property defined.
            /// </summary>
            /// <param name="TermID">The value of the 'TermID' property</param>
            /// <returns>A new Course instance</returns>
            public static Course NewWithTermID(Guid TermID)
            {
                // The key must match the property name exactly, as in NewWithAssessmentGroupID.
                var result = New(new ParameterDictionary().AddTo("TermID", TermID));
                return result;
            }
            /// <summary>
            /// Gets a paged result for the 'ByProgramGroupID' property invoker
            /// </summary>
            /// <param name="ProgramGroupID">The value of the 'ProgramGroupID' property</param>
            /// <param name="modifier">Include results shaping options by passing a query modifier.</param>
            /// <returns>A paged result with the shape of Full.</returns>
            public static PagedResult<Course.Full> GetByProgramGroupID(System.Guid ProgramGroupID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // As in GetByAssessmentGroupID, the column name is a string and the caller's
                // modifier is changed in place.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("ProgramGroupID", "System.Guid", ProgramGroupID.ToString()));
                return Search(modifier);
            }
            /// <summary>
            /// Gets a new Course instance with the default values and the 'ProgramGroupID' property defined.
            /// </summary>
            /// <param name="ProgramGroupID">The value of the 'ProgramGroupID' property</param>
            /// <returns>A new Course instance</returns>
            public static Course NewWithProgramGroupID(Guid ProgramGroupID)
            {
                var result = New(new ParameterDictionary().AddTo("ProgramGroupID", ProgramGroupID));
                return result;
            }
            #endregion
        }
    #endregion
    }
    #endregion
}
