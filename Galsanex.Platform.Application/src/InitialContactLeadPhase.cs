/*
 * Defines the first phase of a lead, coded "initial.contact", going from initial contact to
 * contact completed. From here a lead may jump straight to inquiry, application, contract or
 * enrollment, but not to application decision.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class InitialContactLeadPhase : LeadPhaseBase
    {
        public override string UniqueCode
        {
            get { return "initial.contact"; }
        }

        public override LeadStatusBase InitialStatus
        {
            get { return new InitialContactLeadStatus(); }
        }

        public override LeadStatusBase CompletedStatus
        {
            get { return new InitialContactCompletedLeadStatus(); }
        }

        public override List<LeadPhaseBase> AllowedNextPhases
        {
            get { return new List<LeadPhaseBase>() { new InquiryLeadPhase(), new ApplicationLeadPhase(), new ContractLeadPhase(), new EnrollmentLeadPhase() }; }
        }
    }
}
