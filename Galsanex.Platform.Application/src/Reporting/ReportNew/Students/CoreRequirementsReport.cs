/*
 * Builds the core-requirements-by-student report, with rows from CoreRequirementsQuery and its
 * layout generated at construction by PlainDetailLayout.Build. It also tells the report form how
 * to ask for each parameter: a pick list type per parameter name, a radio group for ProgramChoice,
 * and which pick lists depend on other parameters. Every property returns a newly built dictionary
 * each time it is read.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.CoreRequirements;

namespace Galsanex.Platform.Application.Reporting.ReportNew.Students
{
    /// <summary>
    /// Core requirements by student. Rows come from CoreRequirementsQuery: the requirement, the
    /// term, program and student to gather (as the transcripts ask for them) and the programs of
    /// the requirement, from their lists.
    /// </summary>
    public class CoreRequirementsReport : DevExpressReportWrapper
    {
        /// <summary>
        /// A new query is returned on each read; PlainDetailLayout.Build takes the row type from
        /// this object's type, so the generated labels follow whatever this returns.
        /// </summary>
        public override IReportDatasource ReportDatasource { get { return new CoreRequirementsQuery(); } }

        public CoreRequirementsReport()
        {
            // Build adds a top margin band, then a detail band with a label per plain row field,
            // then one detail report per list property of rows.
            PlainDetailLayout.Build(this);
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                return new Dictionary<string, Type>
                {
                    { "CoreRequirementID", typeof(CoreRequirement.CoreRequirementPickList) },
                    { "GatherTermID", typeof(Term.TermPickList) },
                    { "GatherProgramID", typeof(ProgramsInTermPickList) },
                    { "ProgramID", typeof(Program.ProgramPickList) },
                    { "StartProgramID", typeof(Program.ProgramPickList) },
                    { "EndProgramID", typeof(Program.ProgramPickList) },
                    { "ProgramGroupID", typeof(ProgramGroup.ProgramGroupPickList) },
                    { "AdmissionID", typeof(AdmissionsForTermAndProgramPickList) }
                };
            }
        }

        /// <summary>
        /// The ProgramChoice options are ProgramChoiceWithRangePickList's items, fetched with a
        /// null argument on every read.
        /// </summary>
        public override Dictionary<string, List<PickListItem>> RadioGroups { get { return new Dictionary<string, List<PickListItem>> { { "ProgramChoice", new ProgramChoiceWithRangePickList().GetItems(null) } }; } }

        /// <summary>
        /// Each key's list is tied to the parameters named in its value, comma-separated when there
        /// are several, so GatherProgramID follows GatherTermID and AdmissionID follows both.
        /// </summary>
        public override Dictionary<string, string> DynamicPickList { get { return new Dictionary<string, string> { { "GatherProgramID", "GatherTermID" }, { "AdmissionID", "GatherProgramID,GatherTermID" } }; } }
    }
}
