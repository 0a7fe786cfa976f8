using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Reporting.ReportDatasources.HealthInfo;
using Galsanex.Platform.Application.Reporting.ReportNew.Attendance;

namespace Galsanex.Platform.Application.Reporting.ReportNew.HealthInfo
{
    /// <summary>
    /// Full health info of the selected students. Rows come from HealthInfoFullQuery: the term or
    /// year, programs and student asked for as the attendance by program (AttendanceByProgramReport)
    /// asks for them, and the conditions, vaccinations and medication categories from their lists.
    /// </summary>
    public class HealthInfoFullReport : DevExpressReportWrapper
    {
        private readonly AttendanceByProgramReport like = new AttendanceByProgramReport();

        public override IReportDatasource ReportDatasource { get { return new HealthInfoFullQuery(); } }

        public HealthInfoFullReport()
        {
            PlainDetailLayout.Build(this);
        }

        public override Dictionary<string, Type> PropertyPickListMap
        {
            get
            {
                var map = like.PropertyPickListMap;
                foreach (var prefix in new[] { "", "Missing" })
                {
                    map.Add(prefix + "HealthConditionID", typeof(HealthCondition.HealthConditionPickList));
                    map.Add(prefix + "HealthVaccinationID", typeof(HealthVaccination.HealthVaccinationPickList));
                    map.Add(prefix + "HealthMedicationCategoryID", typeof(HealthMedicationCategory.HealthMedicationCategoryPickList));
                }
                return map;
            }
        }

        public override Dictionary<string, List<PickListItem>> RadioGroups { get { return like.RadioGroups; } }
        public override Dictionary<string, string> PropertyNiceNameMap { get { return like.PropertyNiceNameMap; } }
        public override Dictionary<string, DataAwareChangeConfiguration> DataAwareness { get { return like.DataAwareness; } }
        public override Dictionary<string, string> DynamicPickList { get { return like.DynamicPickList; } }
        public override Dictionary<string, object> InitialValues { get { return like.InitialValues; } }
    }
}
