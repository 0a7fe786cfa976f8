/*
 * Defines the inquiry phase, coded "inquiry", running from a submitted to a completed inquiry.
 * From here a lead may go to application, contract or enrollment, skipping application decision,
 * and each getter builds its objects afresh.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class InquiryLeadPhase : LeadPhaseBase
    {
        public override string UniqueCode
        {
            get { return "inquiry"; }
        }

        public override LeadStatusBase InitialStatus
        {
            get { return new InquirySubmittedLeadStatus(); }
        }

        public override LeadStatusBase CompletedStatus
        {
            get { return new InquiryCompletedLeadStatus(); }
        }

        public override List<LeadPhaseBase> AllowedNextPhases
        {
            get { return new List<LeadPhaseBase>() { new ApplicationLeadPhase(), new ContractLeadPhase(), new EnrollmentLeadPhase() }; }
        }
    }
}
