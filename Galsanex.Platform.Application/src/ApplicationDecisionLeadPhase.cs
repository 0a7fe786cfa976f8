/*
 * Defines the application-decision phase of a lead: its code is "application.decision", it starts
 * in progress and completes as accepted, and it allows a move to either the contract or the
 * enrollment phase. Each getter builds new instances.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class ApplicationDecisionLeadPhase : LeadPhaseBase
    {
        public override string UniqueCode
        {
            get { return "application.decision"; }
        }

        public override LeadStatusBase InitialStatus
        {
            get { return new ApplicationDecisionInProgressLeadStatus(); }
        }

        public override LeadStatusBase CompletedStatus
        {
            get { return new ApplicationDecisionAcceptedLeadStatus(); }
        }

        public override List<LeadPhaseBase> AllowedNextPhases
        {
            get { return new List<LeadPhaseBase>() { new ContractLeadPhase(), new EnrollmentLeadPhase() }; }
        }
    }
}
