/*
 * Defines a boolean Lead Contracts setting stored under leadcontracts.rollup.missed.payments. This
 * class overrides no database default.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RollupMissedPaymentSchedulesInDeposit : ClientSettingBase<bool, RollupMissedPaymentSchedulesInDeposit>
    {
        public override string Title => "Rollup Missed Payments";
        public override string Key => "leadcontracts.rollup.missed.payments";
        public override string CategoryTitle => "Lead Contracts";
    }
}
