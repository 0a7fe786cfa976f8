/*
 * Defines today's extended care attendance report on DevExpressReportWrapper. It supplies the
 * datasource, builds a plain detail layout in the constructor, and describes the parameter form.
 * The ChooseProgramType radio group starts at all programs and decides whether the ProgramID pick
 * list applies. Each property builds a new object on every read.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.ExtendedCare;

namespace Galsanex.Platform.Application.Reporting.ReportNew.ExtendedCare
{
    /// <summary>
    /// Extended care attendance for today. Rows come from ExtendedCareAttendanceTodayDatasource:
    /// all programs or one, chosen from the program list.
    /// </summary>
    public class ExtendedCareAttendanceTodayReport : DevExpressReportWrapper
    {
        /// <summary>
        /// Returns a new datasource instance on each access, so no state carries over between
        /// reads.
        /// </summary>
        public override IReportDatasource ReportDatasource { get { return new ExtendedCareAttendanceTodayDatasource(); } }

        public ExtendedCareAttendanceTodayReport()
        {
            PlainDetailLayout.Build(this);
        }

        public override Dictionary<string, List<PickListItem>> RadioGroups { get { return new Dictionary<string, List<PickListItem>> { { "ChooseProgramType", new ExtendedCareProgramChoicePickList().GetItems(null) } }; } }

        public override Dictionary<string, Type> PropertyPickListMap { get { return new Dictionary<string, Type> { { "ProgramID", typeof(Program.ProgramPickList) } }; } }

        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness
        {
            // ProgramID is hidden unless ChooseProgramType equals the PROGRAM choice. Renaming
            // either property must be matched in RadioGroups, PropertyPickListMap and
            // InitialValues.
            get { return new Dictionary<string, DataAwareChangeConfiguration> { { "ProgramID", new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.HideIfNot, PropertyName = "ChooseProgramType", Value = ExtendedCareProgramChoicePickList.PROGRAM } } }; }
        }

        /// <summary>
        /// Starting at ALLPROGRAMS keeps ProgramID hidden until one program is chosen.
        /// </summary>
        public override Dictionary<string, object> InitialValues { get { return new Dictionary<string, object> { { "ChooseProgramType", ExtendedCareProgramChoicePickList.ALLPROGRAMS } }; } }
    }
}
