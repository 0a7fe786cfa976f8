using System;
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
            public Guid? SuperTermID { get; set; }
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
        #region properties

        public string AttendanceStatusGroup { get; set; }
        public int AttendanceStatusGroupOrder { get; set; }
        public string SuperTerm { get; set; }
        public string SuperTermBeginDate { get; set; }
        public string Program { get; set; }
        public int ProgramOrder { get; set; }
        public int StudentCount { get; set; }
        public int NonPresentCount { get; set; }
        

        #endregion


        #region misc
        /// <summary>
        /// Holds entity references. The two records below keep only their non-nullable IDs.
        /// </summary>
        public class InitialRecord
        {
            public Guid AttendanceID { get; set; }

            public Guid StudentID { get; set; }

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

        public class StudentCountRecord
        {
            public Guid StudentID { get; set; }
            public Guid ProgramID { get; set; }
            public Guid SuperTermID { get; set; } 
        }

        #endregion
    }
}
