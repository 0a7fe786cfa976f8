/*
 * Produces a flat course roster for one term. It takes the students from
 * ByProgramAndTermStudentOnlyQuery and pairs each one with every course of that term they are
 * registered in. Validation requires only TermID. Run turns its own parameters into a
 * ByTermThenProgramQuery.Parameters, forcing term-based selection and all three completion flags
 * on. It then loads (student, course) pairs from registrations in one query and joins them to the
 * students in memory through a lookup keyed by student.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.SchoolDirectories
{
    public class ByProgramAndTermStudentOnlyByCourseQuery : GalsanexReportDatasourceBase<ByProgramAndTermStudentOnlyByCourseQuery.Parameters, FlatCourseStudent>
    {
        // CourseID can be null, because user doesn't have to choose a course.
        public class Parameters
        {
            public Guid? CourseID { get; set; }
            public Guid? TermID { get; set; }
            /// <summary>
            /// Passed through unchanged to the student query, which interprets it together with
            /// ProgramID, ProgramGroupID, StartProgramID and EndProgramID.
            /// </summary>
            public string ChooseProgramType { get; set; }
            public string ChooseTermType { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            /// <summary>
            /// ShowStudentBirthday, ShowAttritionStudents and UseOccurrences default to false when
            /// not set.
            /// </summary>
            public bool ShowStudentBirthday { get; set; }
            public string Month { get; set; }
            public bool ShowAttritionStudents { get; set; }
            public bool UseOccurrences { get; set; }
        }

        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var results = ValidationResultCollection.Success;

            // Only TermID is required. CourseID, every program choice and Month may be null and
            // still pass.
            if (!Parameters.TermID.HasValue)
                results.AddResult("TermID", "Please select a term!");
            
            return results;
        }

        /// <summary>
        /// One row per student of the term's chosen programs (ByProgramAndTermStudentOnlyQuery;
        /// ShowAttritionStudents keeps those who left) and course of the term the student is registered in
        /// (only CourseID when one is chosen), by course, then program and student.
        /// </summary>
        public override List<FlatCourseStudent> Run(Parameters Parameters)
        {
            // ChooseTermType is fixed to "By Term" and SuperTermID is left unset, so TermID alone
            // scopes the students. The three completion flags are always true, whatever the caller
            // chose.
            var students = new ByProgramAndTermStudentOnlyQuery().Run(new ByTermThenProgramQuery.Parameters
            {
                ChooseTermType = "By Term", TermID = Parameters.TermID, ChooseProgramType = Parameters.ChooseProgramType, ProgramID = Parameters.ProgramID,
                ProgramGroupID = Parameters.ProgramGroupID, StartProgramID = Parameters.StartProgramID, EndProgramID = Parameters.EndProgramID,
                ShowStudentBirthday = Parameters.ShowStudentBirthday, ShowAttritionStudents = Parameters.ShowAttritionStudents, Month = Parameters.Month,
                StudentswhoCompletedTermandContinuedOn = true, StudentswhoGraduatedatendofTerm = true, StudentleftaftercompletingTermDidntGraduate = true
            });
            // The context stays open only while the course query is materialized. The final join
            // runs over in-memory data.
            using (PlatformDataContext ctx = new PlatformDataContext(Connection.GetConnectionString()))
            {
                // A null CourseID matches every course of the term. The query is materialized with
                // ToList, and ToLookup then groups the pairs by StudentID. Nickname comes from the
                // person record of the registered student.
                var courses = (from c in ctx.tw_Courses
                               where c.TermID == Parameters.TermID && (Parameters.CourseID == null || c.CourseID == Parameters.CourseID)
                               join r in ctx.tw_Registrations on c.CourseID equals r.CourseID
                               select new { r.tw_Enrollment.tw_Admission.StudentID, c.CourseID, c.Title, r.tw_Enrollment.tw_Admission.tw_Student.tw_Person.Nickname }).ToList().ToLookup(x => x.StudentID);
                // A missing key in a lookup yields an empty sequence, so students with no matching
                // registration produce no rows. For example, a student registered in three courses
                // yields three rows. The rows are ordered by course title, then program order,
                // last name and first name.
                return (from s in students
                        from c in courses[s.StudentID.Value]
                        orderby c.Title, s.ProgramOrder, s.StudentLastName, s.StudentFirstName
                        select new FlatCourseStudent
                        {
                            // StudentDobString uses ToShortDateString, so its format follows the
                            // current culture.
                            TermID = s.TermID, TermTitle = s.TermTitle, TermBeginDate = s.TermBeginDate, TermEndDate = s.TermEndDate,
                            ProgramID = s.ProgramID, ProgramTitle = s.ProgramTitle, ProgramAbbreviation = s.ProgramAbbreviation, ProgramOrder = s.ProgramOrder,
                            StudentProgramRowNumber = s.StudentProgramRowNumber, StudentDob = s.StudentDob, StudentDobString = s.StudentDob.HasValue ? s.StudentDob.Value.ToShortDateString() : null,
                            StudentID = s.StudentID, StudentTitle = s.StudentTitle, StudentFirstName = s.StudentFirstName, StudentLastName = s.StudentLastName,
                            CourseID = c.CourseID, CourseTitle = c.Title, StudentNickName = c.Nickname
                        }).ToList();
            }
        }
    }
}
