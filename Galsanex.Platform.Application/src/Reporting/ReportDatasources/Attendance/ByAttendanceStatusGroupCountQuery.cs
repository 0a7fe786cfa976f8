/*
 * Counts, for each attendance status group, school year and program, the school-day attendance
 * records that carried a non-present status shown on reports, alongside the number of distinct
 * students enrolled in that program that year. Run picks the enrollments through the shared
 * enrollment logic and builds two sets from them. One set holds the distinct student, program and
 * super term triples for the student counts. The other is a list of attendance and status matches,
 * grouped in memory for the record counts. The class is both the datasource and the row type, so
 * Run returns instances of itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using d = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance
{
    /// <summary>
    /// The report rows are instances of this class, each holding counts for one status group, super
    /// term and program.
    /// </summary>
    public class ByAttendanceStatusGroupCountQuery : GalsanexReportDatasourceBase<ByAttendanceStatusGroupCountQuery.Parameters, ByAttendanceStatusGroupCountQuery>
    { 
        #region Parameters
        public class Parameters
        {
            /// <summary>
            /// When set, the enrollment logic is called with "By Academic Year"; when null, it is
            /// called with no term type.
            /// </summary>
            public Guid? SuperTermID { get; set; }
            /// <summary>
            /// Null keeps every status group; a value keeps only the statuses in that group.
            /// </summary>
            public Guid? AttendanceStatusGroupID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public bool ShowAttritionStudents { get; set; }
             
           
        }
        #endregion

        /// <summary>
        /// Every parameter combination passes, including all IDs left null.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            return ValidationResultCollection.Success;
        }
        /// <summary>
        /// One row per status group, school year and program with non-present school-day records
        /// shown on reports: how many enrolled students the program had that year and how many
        /// of those records fall in the group.
        /// </summary>
        public override List<ByAttendanceStatusGroupCountQuery> Run(Parameters Parameters)
        {
            var school_day_class_id = new SchoolDay().GetSystemClassId();
            // Every query is read into a list inside this using block, because the context is
            // disposed when the block ends.
            using (var ctx = (PlatformDataContext)new Galsanex.Platform.Application.Attendance().GetDataContext())
            {
                // The program choice is always by program group. The term, program and
                // program-range arguments are null, so among the parameters only the super term,
                // the program group and the attrition choice narrow the enrollments.
                var enrollment_ids = Enrollment.App.CreateSuperTermAndTermLogicForEnrollments(ctx, Parameters.SuperTermID.HasValue ? "By Academic Year" : null, null, Parameters.SuperTermID, null,
                    "By Program Group", null, Parameters.ProgramGroupID, null, null, true, false, false, false, false, true, false, false, false, Parameters.ShowAttritionStudents);
                // Enrollments whose term has no super term are dropped. This query stays deferred
                // and is used twice below: once for the student counts and once for the attendance
                // matches.
                var enrolled = from e in ctx.tw_Enrollments
                               where enrollment_ids.Contains(e.EnrollmentID) && e.tw_TermJoinProgram.tw_Term.SuperTermID != null
                               select new { e.tw_Admission.StudentID, Term = e.tw_TermJoinProgram.tw_Term, Program = e.tw_TermJoinProgram.tw_Program, SuperTerm = e.tw_TermJoinProgram.tw_Term.tw_SuperTerm };
                // Distinct runs in the database on the three IDs, so a student enrolled in the
                // same program for two terms of one school year is counted once.
                var students = enrolled.Select(x => new { x.StudentID, x.Program.ProgramID, x.SuperTerm.SuperTermID }).Distinct().ToList()
                    .Select(x => new StudentCountRecord { StudentID = x.StudentID, ProgramID = x.ProgramID, SuperTermID = x.SuperTermID }).ToList();
                // Each enrollment is matched with the student's school-day attendances dated
                // within that enrollment's term. Each attendance is then matched with its arrival
                // or departure status when that status is not present, is shown on attendance
                // reports and belongs to a group, which must be the given group if one is set. An
                // attendance whose arrival and departure both qualify gives two records, and a
                // student in two programs in one term gives records under both programs.
                var records = (from x in enrolled
                               from a in ctx.tw_Attendances
                               where a.AttendeeID == x.StudentID && a.ParentSystemClassID == school_day_class_id
                                   && Convert.ToDateTime(a.AttendedOn) >= Convert.ToDateTime(x.Term.BeginDate) && Convert.ToDateTime(a.AttendedOn) <= Convert.ToDateTime(x.Term.EndDate)
                               from st in ctx.tw_AttendanceStatus
                               where (st.AttendanceStatusID == a.ArrivalStatusID || st.AttendanceStatusID == a.DepartureStatusID) && !st.Present && st.OnAttendanceReports
                                   && st.AttendanceStatusGroupID != null && (Parameters.AttendanceStatusGroupID == null || st.AttendanceStatusGroupID == Parameters.AttendanceStatusGroupID)
                               select new InitialRecord { AttendanceID = a.AttendanceID, StudentID = x.StudentID, AttendanceStatusGroup = st.tw_AttendanceStatusGroup, Program = x.Program, SuperTerm = x.SuperTerm }).ToList();

                // NonPresentCount counts distinct attendance IDs, so an attendance whose arrival
                // and departure are both in one group counts once, and one whose statuses fall in
                // two groups counts once in each. StudentCount is looked up from the enrolled
                // triples, so it includes students with no such records: 30 students and 12
                // qualifying attendances in a group give 30 and 12. A group with no records gets
                // no row.
                return records.GroupBy(r => new { r.AttendanceStatusGroup, r.Program, r.SuperTerm })
                    .Select(g => new ByAttendanceStatusGroupCountQuery
                    {
                        AttendanceStatusGroup = g.Key.AttendanceStatusGroup.Title,
                        AttendanceStatusGroupOrder = g.Key.AttendanceStatusGroup.Order,
                        SuperTerm = g.Key.SuperTerm.Title,
                        SuperTermBeginDate = g.Key.SuperTerm.BeginDate,
                        Program = g.Key.Program.Title,
                        ProgramOrder = g.Key.Program.Order,
                        StudentCount = students.Count(x => x.ProgramID == g.Key.Program.ProgramID && x.SuperTermID == g.Key.SuperTerm.SuperTermID),
                        NonPresentCount = g.Select(x => x.AttendanceID).Distinct().Count()
                    }).ToList();
            }
        }
        #region properties

        public string AttendanceStatusGroup { get; set; }
        public int AttendanceStatusGroupOrder { get; set; }
        public string SuperTerm { get; set; }
        /// <summary>
        /// The super term's BeginDate is copied as stored, not parsed.
        /// </summary>
        public string SuperTermBeginDate { get; set; }
        public string Program { get; set; }
        public int ProgramOrder { get; set; }
        /// <summary>
        /// This count is the same on every group row of a given program and school year, because it
        /// ignores the group.
        /// </summary>
        public int StudentCount { get; set; }
        public int NonPresentCount { get; set; }
        

        #endregion


        #region misc
        /// <summary>
        /// Holds entity references. The two records below keep only their non-nullable IDs.
        /// </summary>
        public class InitialRecord
        {
            /// <summary>
            /// NonPresentCount is the number of distinct values of this ID.
            /// </summary>
            public Guid AttendanceID { get; set; }

            public Guid StudentID { get; set; }

            /// <summary>
            /// These three entity references form the grouping key in Run.
            /// </summary>
            public d.tw_AttendanceStatusGroup AttendanceStatusGroup { get; set; }
            public d.tw_Program Program { get; set; }
            public d.tw_SuperTerm SuperTerm { get; set; }
 
        }
        public class AttendanceRecord
        {
            public Guid AttendanceID { get; set; }
            public Guid AttendanceStatusGroupID { get; set; }
            public Guid ProgramID { get; set; }
            public Guid SuperTermID { get; set; } 
        }

        /// <summary>
        /// There is one record for each distinct student, program and super term; StudentCount
        /// counts these records.
        /// </summary>
        public class StudentCountRecord
        {
            public Guid StudentID { get; set; }
            public Guid ProgramID { get; set; }
            public Guid SuperTermID { get; set; } 
        }

        #endregion
    }
}
