using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Reporting.Objects;
using Galsanex.Platform.Application.Reporting.Objects.CoreRequirements;
using System;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Reporting.ReportDatasources.CoreRequirements
{
    /// <summary>
    /// Datasource whose rows are CoreRequirementStudent. The nested Parameters carries the filters
    /// and the header and footer display switches.
    /// </summary>
    public class CoreRequirementsQuery : GalsanexReportDatasourceBase<CoreRequirementsQuery.Parameters, CoreRequirementStudent>
    {
        public class Parameters
        {
            public Guid? CoreRequirementID { get; set; }
            public Guid? GatherTermID { get; set; }
            public Guid? GatherProgramID { get; set; }
            public string ProgramChoice { get; set; }
            public Guid? ProgramID { get; set; }
            public Guid? StartProgramID { get; set; }
            public Guid? EndProgramID { get; set; }
            public Guid? ProgramGroupID { get; set; }
            public Guid? AdmissionID { get; set; }
            public bool ShowLogoInHeader { get; set; }
            public bool ShowStudentBirthdayInHeader { get; set; }
            public bool ShowGraduationDateInHeader { get; set; }
            public bool ShowStudentPrimaryAddressInHeader { get; set; }
            public bool ShowPrintedOnDateInFooter { get; set; }
            public bool ShowFooterLine { get; set; }
            public bool ShowUnassessed { get; set; }
            public bool ShowCoreRequirementNote { get; set; }
            public string ReportMessage { get; set; }
        }

        /// <summary>
        /// Every check runs, so all failures are returned together. Core requirement, term and
        /// gather program are always required. The program checks depend on ProgramChoice matching
        /// one of the exact strings below; any other value, including null, adds no program check.
        /// </summary>
        public override ValidationResultCollection ValidateParameters(Parameters Parameters)
        {
            var Results = ValidationResultCollection.Success;

            if (!Parameters.CoreRequirementID.HasValue)            
                Results.AddResult(nameof(Parameters.CoreRequirementID), "Please select a Core Requirement");

            if (Parameters.ProgramChoice == "By Program" && !Parameters.ProgramID.HasValue)
                Results.AddResult(nameof(Parameters.ProgramID), "Please select a Program.");

            if (Parameters.ProgramChoice == "By Program Group" && !Parameters.ProgramGroupID.HasValue)
                Results.AddResult(nameof(Parameters.ProgramGroupID), "Please select a Program Group.");

            // "By Range" needs at least one end, and either end alone passes. The error is filed
            // under the literal key "ProgramStartID", so anything matching errors to fields must
            // use that key.
            if (Parameters.ProgramChoice == "By Range" && (!Parameters.StartProgramID.HasValue && !Parameters.EndProgramID.HasValue))
                Results.AddResult("ProgramStartID", "Please select a Start or Ending Program or both.");

            // GatherTermID and GatherProgramID are required whatever ProgramChoice is.
            if (!Parameters.GatherTermID.HasValue)            
                Results.AddResult(nameof(Parameters.GatherTermID), "Please select a Term to display Students for.");            
            
            if (!Parameters.GatherProgramID.HasValue)
                Results.AddResult(nameof(Parameters.GatherProgramID), "Please select a Program to display Students for.");


            return Results;
        }
    }
}
