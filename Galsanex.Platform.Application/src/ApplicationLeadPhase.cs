/*
 * Defines the application phase of a lead under the code "application". It starts as submitted,
 * completes as completed and allows only one next phase, application decision. Every getter
 * returns newly created objects.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class ApplicationLeadPhase : LeadPhaseBase
    {
        public override string UniqueCode
        {
            get { return "application"; }
        }

        public override LeadStatusBase InitialStatus
        {
            get { return new ApplicationSubmittedLeadStatus(); }
        }

        public override LeadStatusBase CompletedStatus
        {
            get { return new ApplicationCompletedLeadStatus(); }
        }

        public override List<LeadPhaseBase> AllowedNextPhases
        {
            get { return new List<LeadPhaseBase>() { new ApplicationDecisionLeadPhase() }; }
        }
    }
}
