/*
 * Defines a boolean Lead Contracts setting for requiring verification of offline signatures. Its
 * database default text is true, so the requirement is on unless it is changed.
 */
namespace Galsanex.Platform.Application.ClientSettings
{
    public class RequireVerificationForOfflineSignaturesForLeadContracts : ClientSettingBase<bool, RequireVerificationForOfflineSignaturesForLeadContracts>
    {
        public override string Title => "Require Verification For Offline Signatures For Lead Contracts";
        public override string Key => "leadcontracts.require-offline-signature-verification";
        public override string CategoryTitle => "Lead Contracts";
        public override string DefaultValueForDatabase => "true";
    }
}
