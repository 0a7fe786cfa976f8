/*
 * Defines the "Contracts" chart columns. All three look up the same contract-returned status and
 * differ only in the second argument to GetSimpleForStatus. The labels pair null with All, false
 * with New and true with Re-enrollment.
 */
using System;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Charts.DataColumnGroups.Leads
{
    public class ContractDataColumnGroup : ChartDataColumnGroupBase
    {
        public override string Title => "Contracts";

        [ChartDataColumnMethod("AFECB4EF-AC05-4A96-8CD8-2F33E183E538", "Contract Completed: All")]
        public static ChartDataColumnValueResult ContractCompletedAll(ChartDateRange Range)
        {
            var unique_code = new ContractReturnedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            // Here null is passed, and the columns below pass false and true instead; that
            // argument alone separates the All column from the New and Re-enrollment columns.
            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, null, Range);
        }

        [ChartDataColumnMethod("73B22521-12AE-4503-9C9B-298ECE39F6D4", "Contract Completed: New")]
        public static ChartDataColumnValueResult ContractCompletedNew(ChartDateRange Range)
        {
            var unique_code = new ContractReturnedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, false, Range);
        }

        [ChartDataColumnMethod("5FEEAA27-7A6C-49C5-AF82-FBDF2211CC22", "Contract Completed: Re-enrollment")]
        public static ChartDataColumnValueResult ContractCompletedReenrollment(ChartDateRange Range)
        {
            var unique_code = new ContractReturnedLeadStatus().UniqueCode;
            var status = LeadStatus.App.GetByCode(unique_code);

            return ChartDataColumnHelper.GetSimpleForStatus(status.LeadStatusID, true, Range);
        }
    }
}
