/*
 * Defines the enrollment phase under the code "enrollment", running from in progress to completed.
 * Its next-phase list is always empty, which makes it the end point of the phases that
 * LeadPhaseBase enumerates.
 */
using System.Collections.Generic;

namespace Galsanex.Platform.Application
{
    public class EnrollmentLeadPhase : LeadPhaseBase
    {
        public override string UniqueCode
        {
            get { return "enrollment"; }
        }

        public override LeadStatusBase InitialStatus
        {
            get { return new EnrollmentInProgressLeadStatus(); }
        }

        public override LeadStatusBase CompletedStatus
        {
            get { return new EnrollmentCompletedLeadStatus(); }
        }

        public override List<LeadPhaseBase> AllowedNextPhases
        {
            get { return new List<LeadPhaseBase>(); }
        }
    }
}
