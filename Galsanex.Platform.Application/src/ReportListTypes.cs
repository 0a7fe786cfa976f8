/*
 * Supplies enrollment option lists chosen by course, by term and program, or by student. Each
 * reads its IDs from a ParameterDictionary key and queries Enrollment.App. The course and student
 * lists add a "None to display" item with a null value when nothing is found. The term list
 * returns null when empty, and the course list also returns null when no CourseID is passed.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application
{
    public class EnrollmentForCourseNotRegistrationPickList : PickList
    {
        /// <summary>
        /// Lists the enrollments that GetCanRegisterForCourse returns for the CourseID, sorted in
        /// memory by AdmissionPersonTitle. Each item shows that title and has the EnrollmentID as
        /// its value.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            var results = new List<PickListItem>();

            var parms = key as ParameterDictionary ?? new ParameterDictionary();

            if (parms != null)
            {
                var courseId = parms.GetValueOr<System.Guid?>("CourseID", null);

                if (courseId != null)
                {
                    var enrollmentList = Enrollment.App.GetCanRegisterForCourse(courseId.Value);

                    foreach (var enrollment in enrollmentList.OrderBy(x=>x.AdmissionPersonTitle))
                    {
                        results.Add(new PickListItem(enrollment.AdmissionPersonTitle, enrollment.EnrollmentID.ToString()));
                    }

                    // Once a course is given the list is never empty; the placeholder has a null
                    // value, so picking it stores nothing.
                    if (results.Count == 0) results.Add(new PickListItem("None to display", null));

                    return results;
                }
            }

            return null;
        }
    }

    public class EnrollmentsForTermAndProgramPickList : PickList
    {
        /// <summary>
        /// A TermID together with a ProgramID narrows by both, and a TermID alone lists the whole
        /// term. A ProgramID alone, or no IDs at all, gives no items. Both branches sort by
        /// AdmissionPersonTitle and skip a null query result.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            var results = new List<PickListItem>();

            var parms = key as ParameterDictionary ?? new ParameterDictionary();

            if (parms != null)
            {
                var termId = parms.GetValueOr<System.Guid?>("TermID", null);
                var programId = parms.GetValueOr<System.Guid?>("ProgramID", null);

                if (termId != null && programId != null)
                {
                    var enrollmentList = Enrollment.App.GetByTermAndProgram(termId.Value, programId.Value, null);
                    
                    if (enrollmentList != null)
                    {
                        foreach (var enrollment in enrollmentList.OrderBy(x => x.AdmissionPersonTitle))
                        {
                            results.Add(new PickListItem(enrollment.AdmissionPersonTitle, enrollment.EnrollmentID.ToString()));
                        }
                    }
                }
                else if (termId != null)
                {
                    var enrollmentList = Enrollment.App.GetByTerm(termId.Value);
                    if (enrollmentList != null)
                    {
                        foreach (var enrollment in enrollmentList.OrderBy(x => x.AdmissionPersonTitle))
                        {
                            results.Add(new PickListItem(enrollment.AdmissionPersonTitle, enrollment.EnrollmentID.ToString()));
                        }
                    }
                }
            }

            // An empty result becomes null, unlike the "None to display" placeholder the other two
            // lists return.
            return (results.Count == 0) ? null : results;
        }
    }

    public class EnrollmentsForStudentPickList : PickList
    {
        public override List<PickListItem> GetItems(object key)
        {
            var results = new List<PickListItem>();
            var parms = key as ParameterDictionary ?? new ParameterDictionary();

            if (parms != null)
            {
                var studentId = parms.GetValueOr<System.Guid?>("StudentID", null);

                if (studentId != null)
                {
                    // The sort, ProgramOrder descending, is handed to the query itself, and the
                    // results are used in that order with no further sort in memory.
                    var sortProgramOrder = new QueryModifier();
                    sortProgramOrder.AddSort(new Galsanex.Common.Lib.Linq.SortBy() {
                        PropertyName = "ProgramOrder",
                        Direction = Galsanex.Common.Lib.Linq.SortDirection.DESC
                    });

                    var enrollmentList = Enrollment.App.GetByStudentID(studentId.Value, sortProgramOrder);
                    if (enrollmentList != null)
                    {
                        foreach (var enrollment in enrollmentList)
                        {
                            // Labels read "Program - Term"; for example, ProgramTitle "Nursing"
                            // and TermTitle "Fall" give "Nursing - Fall".
                            results.Add(new PickListItem(string.Format("{0} - {1}", enrollment.ProgramTitle, enrollment.TermTitle), enrollment.EnrollmentID.ToString()));
                        }
                    }
                }
            }

            // This also applies when no StudentID is given, so this list never returns null or an
            // empty list.
            if (results.Count == 0) results.Add(new PickListItem("None to display", null));
            return results;
        }
    }
}
