/*
 * Defines the contract phase under the code "contract". It begins with the contract sent, is
 * complete once the contract is returned and can lead only to the enrollment phase, with new
 * objects built per getter.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class ContractLeadPhase : LeadPhaseBase
    {
        public override string UniqueCode
        {
            get { return "contract"; }
        }

        public override LeadStatusBase InitialStatus
        {
            get { return new ContractSentLeadStatus(); }
        }

        public override LeadStatusBase CompletedStatus
        {
            get { return new ContractReturnedLeadStatus(); }
        }

        public override List<LeadPhaseBase> AllowedNextPhases
        {
            get { return new List<LeadPhaseBase>() { new EnrollmentLeadPhase() }; }
        }
    }
}
