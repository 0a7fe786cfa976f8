/*
 * Models a lead's status workflow as one class per status, each with a dotted code string and a
 * list of the statuses it may move to next. Moving a lead into a status goes through
 * LeadStatusBase.Enter, which runs a before-hook, logs the status code, then runs an after-hook,
 * all in one read-committed transaction that commits only if every step succeeded. Several
 * statuses use the after-hook to reconcile inquiry or application data. Statuses are found at
 * runtime by reflection, and looked up by their code string.
 */
using System.Collections.Generic;
using System.Transactions;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using System.Linq;
using System;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Has no AllowedNextStatuses override, so the base empty list applies and no further status is
    /// listed from here.
    /// </summary>
    public class InquiryCompletedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "inquiry.completed";

        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            // The reconcile result is merged into Enter's result, so a failure here leaves the
            // transaction uncompleted and the status log row is not committed.
            return LeadInquiry.App.TryReconcile(LeadID);
        }
    }

    public class InquirySubmittedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "inquiry.submitted";

        /// <summary>
        /// A new list of new instances is built on every read. LeadStatusBase does not override
        /// Equals, so checking membership by reference never matches another instance; compare by
        /// UniqueCode, as GetByCode does.
        /// </summary>
        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>()
        {
            new ApplicationCreatedLeadStatus(),
            new ApplicationUnderwayLeadStatus(),
            new ApplicationFailedNotCompletedOrReturnedLeadStatus(),
            new InquiryOnHoldLeadStatus(),
            new InquiryCompletedLeadStatus(),
            new InquirySkippedLeadStatus(),
        };

        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadInquiry.App.TryReconcile(LeadID);
        }
    }

    public class InitialContactLeadStatus : LeadStatusBase
    {
        /// <summary>
        /// Unlike the other codes here, this one has no dotted phase prefix.
        /// </summary>
        public override string UniqueCode => "initialcontact";

        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>
        {
            new InitialContactCompletedLeadStatus(),
            new InitialContactSkippedLeadStatus()
        };
    }

    public class ApplicationSubmittedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.submitted";

        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>()
        {
            new ApplicationOnHoldLeadStatus(),
            new ApplicationWithdrawnLeadStatus(),
            new ApplicationFailedNotCompletedLeadStatus(),
            new ApplicationSkippedLeadStatus(),
            new ApplicationCompletedLeadStatus(),
        };

        /// <summary>
        /// Unlike the application statuses that reconcile through LeadInquiry, this one reconciles
        /// through LeadApplication.
        /// </summary>
        public override Galsanex.Common.Lib.Validation.ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadApplication.App.TryReconcile(LeadID);
        }
    }

    /// <summary>
    /// Although the code is in the application phase, entering it reconciles the inquiry, and it
    /// lists no next statuses.
    /// </summary>
    public class ApplicationFailedNotCompletedOrReturnedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.failed.notcompletedorreturned";

        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadInquiry.App.TryReconcile(LeadID);
        }
    }

    public class ApplicationUnderwayLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.underway";

        /// <summary>
        /// Allows moves back into inquiry statuses (skipped or completed) as well as to the failed
        /// application status.
        /// </summary>
        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>()
        {
            new ApplicationFailedNotCompletedOrReturnedLeadStatus(),
            new InquirySkippedLeadStatus(),
            new InquiryCompletedLeadStatus(),
        };

        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadInquiry.App.TryReconcile(LeadID);
        }
    }

    public class ApplicationCreatedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.created";

        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>()
        {
            new ApplicationUnderwayLeadStatus(),
            new ApplicationFailedNotCompletedOrReturnedLeadStatus(),
            new InquirySkippedLeadStatus(),
            new InquiryCompletedLeadStatus(),
        };

        public override ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            return LeadInquiry.App.TryReconcile(LeadID);
        }
    }

    public class ApplicationDecisionAcceptedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.decision.accepted";
        /// <summary>
        /// This is the only status here that overrides CompletesPhase; every other status keeps the
        /// base default of false.
        /// </summary>
        public override bool CompletesPhase => true;
    }

    public class ApplicationDecisionWaitlistedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.decision.waitlisted";
        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>()
        {
            new ApplicationDecisionWithdrawnLeadStatus(),
            new ApplicationDecisionDeniedLeadStatus(),
            new ApplicationDecisionAcceptedLeadStatus(),
            new ApplicationDecisionSkippedLeadStatus()
        };
    }

    public class ApplicationDecisionOnHoldLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.decision.onhold";
        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>
        {
            new ApplicationDecisionWithdrawnLeadStatus(),
            new ApplicationDecisionDeniedLeadStatus(),
            new ApplicationDecisionWaitlistedLeadStatus(),
            new ApplicationDecisionAcceptedLeadStatus(),
            new ApplicationDecisionSkippedLeadStatus()
        };
    }

    /// <summary>
    /// Has no hooks and no next statuses, so entering it only writes the log row.
    /// </summary>
    public class ApplicationDecisionDeniedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.decision.denied";
    }

    public class ApplicationDecisionWithdrawnLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.decision.withdrawn";
    }

    public class ApplicationDecisionInProgressLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "application.decision.inprogress";

        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>
        {
            new ApplicationDecisionOnHoldLeadStatus(),
            new ApplicationDecisionWaitlistedLeadStatus(),
            new ApplicationDecisionWithdrawnLeadStatus(),
            new ApplicationDecisionDeniedLeadStatus(),
            new ApplicationDecisionAcceptedLeadStatus(),
            new ApplicationDecisionSkippedLeadStatus()
        };
    }

    /// <summary>
    /// The code string does not follow the class name, so looking this status up with GetByCode
    /// needs "contract.submittedreturned".
    /// </summary>
    public class ContractReturnedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "contract.submittedreturned";
    }

    public class ContractOnHoldLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "contract.onhold";
        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>
        {
            new ContractNotCompletedOrReturnedLeadStatus(),
            new ContractReturnedLeadStatus(),
            new ContractSkippedLeadStatus()
        };
    }

    public class ContractNotCompletedOrReturnedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "contract.notcompletedorreturned";
    }

    public class ContractSentLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "contract.sent";
        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>
        {
            new ContractNotCompletedOrReturnedLeadStatus(),
            new ContractOnHoldLeadStatus(),
            new ContractReturnedLeadStatus(),
            new ContractSkippedLeadStatus()
        };
    }

    public class EnrollmentCompletedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "enrollment.completed";
    }

    public class EnrollmentFailedLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "enrollment.failed";
    }

    public class EnrollmentInProgressLeadStatus : LeadStatusBase
    {
        public override string UniqueCode => "enrollment.inprogress";

        public override List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>
        {
            new EnrollmentAcademicHoldLeadStatus(),
            new EnrollmentFailedLeadStatus(),
            new EnrollmentCompletedLeadStatus(),
            new EnrollmentSkippedLeadStatus()
        };
    }

    /// <summary>
    /// Base for every status. Subclasses must supply UniqueCode, and may override the transition
    /// list, the phase flag, the skip flag and the two enter hooks.
    /// </summary>
    public abstract class LeadStatusBase
    {
        public abstract string UniqueCode { get; }
        /// <summary>
        /// The default empty list means a status that does not override this lists no outgoing
        /// transitions.
        /// </summary>
        public virtual List<LeadStatusBase> AllowedNextStatuses => new List<LeadStatusBase>();
        public virtual bool CompletesPhase => false;
        /// <summary>
        /// Runs before anything is logged. A failing result here stops Enter before the log insert
        /// and the after-hook.
        /// </summary>
        public virtual ValidationResultCollection OnBeforeEnter(Guid LeadID)
        {
            var val = ValidationResultCollection.Success;
            return val;
        }
        public virtual ValidationResultCollection OnAfterEnter(Guid LeadID)
        {
            var val = ValidationResultCollection.Success;
            return val;
        }
        /// <summary>
        /// No status shown here overrides this, so each reports false.
        /// </summary>
        public virtual bool IsSkip => false;
        /// <summary>
        /// The order is before-hook, log insert, after-hook, and each step runs only if the merged
        /// result so far is successful. For example, if the before-hook succeeds but the insert
        /// fails, the after-hook is skipped and the insert's failure is returned.
        /// </summary>
        public ValidationResultCollection Enter(Guid LeadID)
        {
            // Database work done by the hooks and the log insert runs inside this scope, so it is
            // committed or dropped together.
            using (var scope = TransactionHelper.NewReadCommitted())
            {
                var val = OnBeforeEnter(LeadID);
                if (val.WasSuccessful)
                {
                    // The += merges the insert's results into val, so a single failure from either
                    // side makes val unsuccessful.
                    val += LeadStatusLog.App.Insert(LeadID, UniqueCode);
                    if (val.WasSuccessful)
                    {
                        var after = OnAfterEnter(LeadID);
                        val += after;
                    }
                }

                // When any step failed, the scope is disposed without Complete, so nothing done in
                // it is committed. The failing result is still returned to the caller.
                if (val.WasSuccessful) scope.Complete();
                return val;
            }
        }

        /// <summary>
        /// Builds every status anew on each call and returns the first whose code matches with
        /// ordinal, case-sensitive string equality. It returns null when none matches. If two
        /// classes share a code, which one wins depends on the order reflection returns them in.
        /// </summary>
        public static LeadStatusBase GetByCode(string UniqueCode)
        {
            var all = GetStatuses();
            return all.Where(x => x.UniqueCode == UniqueCode).FirstOrDefault();
        }
        public static List<LeadStatusBase> GetStatuses()
        {
            // Only types in this assembly whose immediate base is LeadStatusBase are included, so
            // a class deriving from another status class is never listed. Each type is created
            // with Activator.CreateInstance, which needs a public parameterless constructor.
            var statuses = typeof(LeadStatusBase).Assembly.GetTypes().Where(x => x.BaseType == typeof(LeadStatusBase)).Select(x =>
             Activator.CreateInstance(x) as LeadStatusBase).ToList();

            return statuses;
        }
    }
}
