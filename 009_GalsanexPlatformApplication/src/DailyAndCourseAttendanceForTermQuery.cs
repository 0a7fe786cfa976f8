using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq.Dynamic;
using System.Web;
using System.Web.Script.Serialization;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Excel.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Reporting.ReportDatasources.Attendance.DailyAndCourseForTerm;

namespace Galsanex.Platform. Application.Reporting.ReportDatasources.Attendance {
    /// <summary>
    /// One instance is built per student. It carries that student's daily attendance summary and
    /// two per-course lists.
    /// </summary>
    public class DailyAndCourseAttendanceForTermQuery : GalsanexReportDatasourceBase<DailyAndCourseAttendanceForTermQuery.Parameters, DailyAndCourseAttendanceForTermQuery> {

        #region Parameters
        public class Parameters {
            public string ChooseTermType { get; set; }

            public Guid? TermID { get; set; }
            public Guid? SuperTermID { get; set; }

            public string ChooseProgramType { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }

            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }

            public Guid? StudentID { get; set; }

            public string AttendanceTypes { get; set; }

            public Guid? CourseID { get; set; }

            public bool HideStudentsWithPerfectCourseAttendance { get; set; }
            public bool DisplayCoursePresentCounts { get; set; }
            public bool DisplayCourseTruancyCounts { get; set; }
            public bool DisplayDailyAttendanceCounts { get; set; }
        }

        /// <summary>
        /// This mutates the caller's Parameters: a blank ChooseTermType becomes "By Term" before
        /// the checks run.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters) {
            var vrc = ValidationResultCollection.Success;

            if (string.IsNullOrEmpty(Parameters.ChooseTermType)) {
                Parameters.ChooseTermType = "By Term"; //UI will be more responsive if you just keep this as blank.
            }

            // The comparison is exact and case-sensitive. Any value other than "By Term" takes the
            // school-year path and needs SuperTermID instead of TermID.
            if (Parameters.ChooseTermType == "By Term") {
                if (!Parameters.TermID.HasValue) vrc.AddResult("TermID", "Please select a term.");
            } else {
                if (!Parameters.SuperTermID.HasValue) vrc.AddResult("SuperTermID", "Please select a school year.");
            }


            // Errors accumulate in vrc, so a missing term and missing attendance types are
            // reported together, not one at a time.
            if (string.IsNullOrEmpty(Parameters.AttendanceTypes)) {
                vrc.AddResult("AttendanceTypes", "Please make a Arrivals/Departures selection, the report cannot be run without a selection.");
            }
            return vrc;
        }
        #endregion

        #region Properties
        public Guid StudentID { get; set; }
        public string StudentName { get; set; }
        public string StudentLastname { get; set; }
        public string StudentFirstname { get; set; }
        public string StudentIdentification { get; set; }
        public Guid? ProgramID { get; set; }
        public string ProgramTitle { get; set; }
        public int ProgramOrder { get; set; }
        public DailyAttendance DailyAttendanceSummary { get; set; }
        public List<CourseAttendance> CourseAttendanceSummary { get; set; }
        public List<CourseAttendance> CourseDaysPresentSummary { get; set; }
        #endregion
    }
}
