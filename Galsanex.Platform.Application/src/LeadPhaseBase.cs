/*
 * Sets the shape of every lead phase: a code, its allowed next phases, and its starting and
 * finished statuses. Also lists the six known phases in order, from initial contact through
 * enrollment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galsanex.Platform.Application
{
    public abstract class LeadPhaseBase
    {
        public abstract string UniqueCode
        {
            get;
        }

        public abstract List<LeadPhaseBase> AllowedNextPhases
        {
            get;
        }

        public abstract LeadStatusBase InitialStatus
        {
            get;
        }

        public abstract LeadStatusBase CompletedStatus
        {
            get;
        }

        public static List<LeadPhaseBase> GetPhases()
        {
            return new List<LeadPhaseBase>()
            {
                new InitialContactLeadPhase(),
                new InquiryLeadPhase(),
                new ApplicationLeadPhase(),
                new ApplicationDecisionLeadPhase(),
                new ContractLeadPhase(),
                new EnrollmentLeadPhase()
            };
        }

        /// <summary>
        /// Matches by exact, case-sensitive string equality over a newly built list, and an unknown
        /// or null code gives null. For example, "Inquiry" finds nothing, while "inquiry" returns a
        /// new InquiryLeadPhase.
        /// </summary>
        public static LeadPhaseBase GetByCode(String Code)
        {
            return LeadPhaseBase.GetPhases().Where(x => x.UniqueCode == Code).FirstOrDefault();
        }
    }
}
