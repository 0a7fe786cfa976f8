/*
 * Builds, without running it, a query that yields one row per instalment of an offline payment
 * plan's invoice, for sending reminders. Each row is filled from the schedule, its invoice and
 * plan, the plan's policy and the invoice owner. Two correlated sums over the invoice decide how
 * much of the instalment is still open. Because the result is an IQueryable, it runs only when
 * enumerated, and that must happen while ctx is still open.
 */
using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    public partial class PaymentSchedule
    {
        public partial class App : GalsanexCrudApplicationLogic<PaymentSchedule, tw_PaymentSchedule, Full, Guid, App>
        {
            /// <summary>
            /// The instalments of person-owned invoices on active payment plans paid offline, for
            /// the end-user payment reminders: each with its invoice, owner, plan policy fees
            /// (paid by check) and, from the payments applied to the invoice up to Now, whether it
            /// is covered (instalments are covered in due-date order) and what of it remains.
            /// </summary>
            public static IQueryable<Full> BuildSearchFullForOfflinePaymentPlanReminder(PlatformDataContext ctx, QueryModifier modifier, DateTime Now)
            {
                // Resolved once in memory and passed into the query as a value, so only invoices
                // owned by a Person pass the owner filter.
                int person_scid = new Person().GetSystemClassId();
                // policy and person come from FirstOrDefault, so a plan without a policy still
                // yields rows. The nullable casts with ?? below then turn its missing fees into 0
                // and its id into Guid.Empty. due_through counts every instalment of the invoice
                // due on or before this one's date, ties included.
                return from ps in ctx.tw_PaymentSchedules
                       join i in ctx.tw_Invoices on ps.InvoiceID equals i.InvoiceID
                       from pp in ctx.tw_PaymentPlans
                       where i.PaymentPlanID == pp.PaymentPlanID
                       where pp.Active && !pp.Hidden && pp.IsPaidOffline && !i.Deleted && !i.IsCreditMemo && i.OwnerSystemClassID == person_scid
                       let policy = ctx.tw_PaymentPlanPolicies.Where(x => x.PaymentPlanPolicyID == pp.PaymentPlanPolicyID).FirstOrDefault()
                       let person = ctx.tw_Persons.Where(x => x.PersonID == i.OwnerID).FirstOrDefault()
                       let applied = ctx.tw_PaymentAppliedToInvoices.Where(a => a.InvoiceID == i.InvoiceID && a.Created <= Now).Sum(a => (decimal?)a.Amount) ?? 0
                       let due_through = ctx.tw_PaymentSchedules.Where(x => x.InvoiceID == i.InvoiceID && x.PaymentDueDate.CompareTo(ps.PaymentDueDate) <= 0).Sum(x => (decimal?)x.AmountDue) ?? 0
                       select new Full(ps)
                       {
                           // For example, take instalments of 100 due in January and February,
                           // with 150 applied by Now. January has due_through 100, so Paid is true
                           // and AmountRemaining is 100 - 150 = -50. February has due_through 200,
                           // so Paid is false and AmountRemaining is 50, the smaller of 50 and
                           // 100.
                           PaymentScheduleID = ps.PaymentScheduleID,
                           InvoiceID = ps.InvoiceID,
                           PaymentDueDate = ps.PaymentDueDate,
                           AmountDue = ps.AmountDue,
                           LastRemindedDate = ps.LastRemindedDate,
                           Paid = due_through <= applied,
                           AmountRemaining = due_through - applied >= ps.AmountDue ? ps.AmountDue : due_through - applied,
                           InvoiceNumber = i.InvoiceNumber,
                           InvoiceDescription = i.InvoiceDescription,
                           InvoiceDate = i.InvoiceDate,
                           InvoiceAmount = i.Amount,
                           InvoiceBalanceToday = i.Amount - applied,
                           PaymentPlanID = pp.PaymentPlanID,
                           FamilyID = pp.FamilyID,
                           PersonID = i.OwnerID,
                           PersonFirstname = person.Firstname,
                           PersonLastname = person.Lastname,
                           PersonEmailAddress = ctx.tw_EmailAddresses.Where(e => e.ParentID == i.OwnerID && e.Default).Select(e => e.Email).FirstOrDefault(),
                           EPPTypeOfPayment = "Check",
                           PaymentPlanPolicyID = (Guid?)policy.PaymentPlanPolicyID ?? Guid.Empty,
                           PaymentPlanPolicyNotes = policy.FeeNotePublic,
                           OfflineFlatFee = (decimal?)policy.OfflineFlatFee ?? 0,
                           OfflinePercentage = policy.OfflinePercentage,
                           CreditCardFlatFee = (decimal?)policy.CreditCardFlatFee ?? 0,
                           CreditCardPercentage = policy.CreditCardPercentage,
                           ACHFlatFee = (decimal?)policy.ACHFlatFee ?? 0,
                           ACHPercentage = policy.ACHPercentage
                       };
            }
        }
    }
}
