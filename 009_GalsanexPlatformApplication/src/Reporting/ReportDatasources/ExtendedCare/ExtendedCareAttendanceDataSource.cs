using System;
using System.Collections.Generic;
using Galsanex.Platform.Application.Reporting.ReportDatasources;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare
{
    /// <summary>
    /// Extended Care Attendance Data Source
    /// </summary>
    class ExtendedCareAttendanceDataSource : GalsanexReportDatasourceBase<ExtendedCareAttendanceDataSource.Parameters, ExtendedCareAttendanceDataSource>
    {

        /// <summary>
        /// Validates the parameters
        /// </summary>
        /// <param name="Parameters">The paraeters</param>
        /// <returns>Validation Results</returns>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            // Start from Success and add one result per missing field, so every problem is
            // reported together.
            var result = Common.Lib.Validation.ValidationResultCollection.Success;

            // ProgramID is required here whatever ChooseProgramType holds.
            if (!Parameters.ProgramID.HasValue) { result.AddResult("ProgramID", "Please provide a Program"); }
            // When GetForToday is true, both range ends may be left null and nothing is added.
            if (!Parameters.GetForToday)
            {
                // Each missing end adds its own result, so a range with neither end set gives two
                // results with the same message.
                if (!Parameters.DateRangeStart.HasValue) result.AddResult("DateRangeStart", "Date range must be specified when not generating for just today.");
                if (!Parameters.DateRangeEnd.HasValue) result.AddResult("DateRangeEnd", "Date range must be specified when not generating for just today.");
            }

            return result;
        }

        /// <summary>
        /// Parameters for the report
        /// </summary>
        public class Parameters
        {
            /// <summary>
            /// This validator never reads ChooseProgramType.
            /// </summary>
            public string ChooseProgramType {get;set;}
            public Guid? ProgramID { get; set; }
            public bool GetForToday { get; set; }
            public DateTime? DateRangeStart { get; set; }
            public DateTime? DateRangeEnd { get; set; }
        }
        public string ExtendedCareSessionTitle { get; set; }
        public string ExtendedCareSessionGroupTitle { get; set; }
        public string BeginDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Date { get; set; }
        public string ParticipantName { get; set; }
    }

    public class ExtendedCareAttendanceTodayDatasource : GalsanexReportDatasourceBase<ExtendedCareAttendanceTodayDatasource.Parameters, ExtendedCareAttendanceTodayDatasource>
    {
        /// <summary>
        /// Validates the parameters
        /// </summary>
        /// <param name="Parameters">The parameters</param>
        /// <returns>Validation Results</returns>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var result = Common.Lib.Validation.ValidationResultCollection.Success;
            // ProgramID is only required when ChooseProgramType is exactly "Individual Program".
            // The comparison is ordinal and case sensitive, so null or any other text skips the
            // check.
            if (Parameters.ChooseProgramType == "Individual Program") 
            {
                if (!Parameters.ProgramID.HasValue) { result.AddResult("ProgramID", "Please provide a Program"); }
            }
            return result;
        }

        /// <summary>
        /// Parameters for the report
        /// </summary>
        public class Parameters
        {
            public string ChooseProgramType { get; set; }
            public Guid? ProgramID { get; set; }
        }
        public string BeginDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string Date { get; set; }
        public string ProgramName { get; set; }
        /// <summary>
        /// ProgramID is nullable on the row as well as in Parameters.
        /// </summary>
        public Guid? ProgramID { get; set; }
        public int ProgramOrder { get; set; }
        public List<ExtendedCareAttendanceShape> Participants { get; set; }

    }
}
