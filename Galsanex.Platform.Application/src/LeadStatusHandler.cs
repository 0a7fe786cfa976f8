/*
 * Defines lead statuses as small subclasses of LeadStatusBase, each identified by a lowercase
 * dotted UniqueCode string. The statuses whose codes end in skipped return true from IsSkip. Four
 * statuses list the statuses a lead may move to next through AllowedNextStatuses. Several run a
 * reconcile step through OnAfterEnter once a lead has entered them. Those calls go to
 * LeadInquiry.App for inquiry statuses and to LeadApplication.App for application statuses, keyed
 * by the lead's ID, and their validation results are handed straight back to the caller.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Overrides only UniqueCode, so IsSkip, AllowedNextStatuses and OnAfterEnter keep whatever
    /// LeadStatusBase provides.
    /// </summary>
    public class InitialContactCompletedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "initialcontact.completed";
            }
        }
    }

    public class InitialContactSkippedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "initialcontact.skipped";
            }
        }

        /// <summary>
        /// Marks this status as a skip, while the matching completed status leaves IsSkip as the
        /// base provides it.
        /// </summary>
        public override bool IsSkip
        {
            get
            {
                return true;
            }
        }

    }

    public class InquiryOnHoldLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "inquiry.onhold";
            }
        }

        public override List<LeadStatusBase> AllowedNextStatuses
        {
            get
            {
                // A new list of new status instances is built on every read, so a caller that adds
                // to or removes from the returned list does not change what the next caller sees.
                List<LeadStatusBase> tmp = new List<LeadStatusBase>();
                // From inquiry on hold a lead may move into the application stage or close the
                // inquiry as completed or skipped, five targets in all.
                tmp.Add(new ApplicationCreatedLeadStatus());
                tmp.Add(new ApplicationUnderwayLeadStatus());
                tmp.Add(new ApplicationFailedNotCompletedOrReturnedLeadStatus());
                tmp.Add(new InquiryCompletedLeadStatus());
                tmp.Add(new InquirySkippedLeadStatus());
                return tmp;
            }
        }

        /// <summary>
        /// Entering the hold asks LeadInquiry.App to reconcile this lead; the returned
        /// ValidationResultCollection is passed back unchanged, so any failure it reports reaches
        /// whoever made the transition.
        /// </summary>
        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadInquiry.App.TryReconcile(LeadID);
        }
    }

    public class InquirySkippedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "inquiry.skipped";
            }
        }

        /// <summary>
        /// Reconciles the inquiry for this lead in the same way as the inquiry on-hold status does.
        /// </summary>
        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadInquiry.App.TryReconcile(LeadID);
        }

        public override bool IsSkip
        {
            get
            {
                return true;
            }
        }

    }

    public class ApplicationFailedNotCompletedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "application.failed.notcompleted";
            }
        }

        /// <summary>
        /// Every application status in this file except the decision skip reconciles through
        /// LeadApplication.App rather than LeadInquiry.App, returning its results unchanged.
        /// </summary>
        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadApplication.App.TryReconcile(LeadID);
        }
    }

    public class ApplicationCompletedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "application.completed";
            }
        }

        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadApplication.App.TryReconcile(LeadID);
        }

    }

    public class ApplicationWithdrawnLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "application.withdrawn";
            }
        }

        /// <summary>
        /// A withdrawn application lists failed, skipped and completed as next statuses; submitted
        /// is not listed here, while the on-hold status below lists it.
        /// </summary>
        public override List<LeadStatusBase> AllowedNextStatuses
        {
            get
            {
                List<LeadStatusBase> tmp = new List<LeadStatusBase>();
                tmp.Add(new ApplicationFailedNotCompletedLeadStatus());
                tmp.Add(new ApplicationSkippedLeadStatus());
                tmp.Add(new ApplicationCompletedLeadStatus());
                return tmp;
            }
        }

        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadApplication.App.TryReconcile(LeadID);
        }

    }

    public class ApplicationOnHoldLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "application.onhold";
            }
        }

        public override List<LeadStatusBase> AllowedNextStatuses
        {
            get
            {
                List<LeadStatusBase> tmp = new List<LeadStatusBase>();
                // The on-hold list is the withdrawn list plus submitted and withdrawn, so a held
                // application can resume or be withdrawn as well as be closed.
                tmp.Add(new ApplicationSubmittedLeadStatus());
                tmp.Add(new ApplicationWithdrawnLeadStatus());
                tmp.Add(new ApplicationFailedNotCompletedLeadStatus());
                tmp.Add(new ApplicationSkippedLeadStatus());
                tmp.Add(new ApplicationCompletedLeadStatus());
                return tmp;
            }
        }

        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadApplication.App.TryReconcile(LeadID);
        }
    }

    public class ApplicationSkippedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "application.skipped";
            }
        }

        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadApplication.App.TryReconcile(LeadID);
        }

        public override bool IsSkip
        {
            get
            {
                return true;
            }
        }

    }

    /// <summary>
    /// Unlike the application skip, this status does not override OnAfterEnter, so entering it runs
    /// only what LeadStatusBase.OnAfterEnter does.
    /// </summary>
    public class ApplicationDecisionSkippedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "application.decision.skipped";
            }
        }
        public override bool IsSkip
        {
            get
            {
                return true;
            }
        }

    }

    /// <summary>
    /// Like the decision skip, this status overrides only UniqueCode and IsSkip and runs no
    /// reconcile of its own.
    /// </summary>
    public class ContractSkippedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "contract.skipped";
            }
        }
        public override bool IsSkip
        {
            get
            {
                return true;
            }
        }

    }

    public class EnrollmentAcademicHoldLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "enrollment.academichold";
            }
        }

        /// <summary>
        /// An enrollment on academic hold lists failed, completed and skipped as next statuses;
        /// unlike the inquiry and application holds it does not override OnAfterEnter.
        /// </summary>
        public override List<LeadStatusBase> AllowedNextStatuses
        {
            get
            {
                List<LeadStatusBase> tmp = new List<LeadStatusBase>();
                tmp.Add(new EnrollmentFailedLeadStatus());
                tmp.Add(new EnrollmentCompletedLeadStatus());
                tmp.Add(new EnrollmentSkippedLeadStatus());
                return tmp;
            }
        }
    }

    public class EnrollmentSkippedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode
        {
            get
            {
                return "enrollment.skipped";
            }
        }

        public override bool IsSkip
        {
            get
            {
                return true;
            }
        }

    }
}
