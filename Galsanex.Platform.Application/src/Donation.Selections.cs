/*
 * Builds named computed columns for donation queries. Each column is an expression over a
 * tw_Donation row that looks up related fund, campaign, appeal, donor-name, payment and
 * matching-gift data. AdditionalSelections returns a dictionary from column name to expression.
 * The expressions capture the given DataContext and a date string taken once at the start, so they
 * are meant to run inside queries on that context. Paid, due and overdue amounts come from the
 * payment schedules and applied payments of the donation's invoice.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using System.Data.Linq;
using System.Linq.Expressions;
using System.Linq;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public partial class Donation : GalsanexPlatformObject<Donation, tw_Donation>, IDonation, IFilterable, IUserAware<Donation.Full>
    {
        public partial class App : GalsanexCrudApplicationLogic<Donation, tw_Donation, Donation.Full, Guid, Donation.App>
        {
            public override Dictionary<string, Expression<Func<tw_Donation, object>>> AdditionalSelections(DataContext Context)
            {
                // The client's current time is formatted once, so every row's Overdue test uses
                // the same moment. That test compares strings, so it relies on this value and
                // PaymentDueDate sharing one sortable format.
                var due = ClientSettings.ClientSettingsHelper.ClientNow().ToProperString();

                var exprs = new Dictionary<string, Expression<Func<tw_Donation, object>>>();

                exprs.Add("FundCode", d => Context.GetTable<tw_Fund>().Where(fund => fund.FundID == d.FundID).Select(x => x.Code).FirstOrDefault());
                exprs.Add("CampaignCode", d => Context.GetTable<tw_DonationCampaign>().Where(c => c.DonationCampaignID == d.DonationCampaignID).Select(x => x.Code).FirstOrDefault());
                exprs.Add("AppealCode", d => Context.GetTable<tw_DonationAppeal>().Where(a => a.DonationAppealID == d.DonationAppealID).Select(x => x.Code).FirstOrDefault());
                // Uses the person's "First Last" name when a person row matches ParentID. If none
                // matches, the lookup yields null and the company title is used instead.
                exprs.Add("SearchName", d => Context.GetTable<tw_Person>()
                    .Where(p => p.PersonID == d.ParentID)
                    .Select(p => p.Firstname + " " + p.Lastname)
                    .FirstOrDefault() ?? Context.GetTable<tw_Company>()
                    .Where(c => c.CompanyID == d.ParentID)
                    .Select(c => c.Title)
                    .FirstOrDefault());


                // Sum over nullable amounts gives null when no payments are applied, and ?? 0
                // turns that into zero. For example, payments of 40 and 60 against a 100 invoice
                // give true.
                exprs.Add("PaidInFull", d =>
                    (d.tw_Invoice.tw_PaymentAppliedToInvoices.Select(x => (decimal?)x.Amount).Sum() ?? 0) >= d.tw_Invoice.Amount);

                exprs.Add("LastPaymentScheduleDueDate", d =>
                    d.tw_Invoice.tw_PaymentSchedules
                    .OrderByDescending(x => x.PaymentDueDate)
                    .Select(x => x.PaymentDueDate)
                    .FirstOrDefault());

                // For an open pledge of 200 with 50 applied, 50 / 200 * 100 = 25. The int cast
                // drops any fraction. Donation types other than the two pledge kinds get null.
                exprs.Add("PercentComplete", d =>
                    d.DonationType == "Completed Pledge"
                        ? 100 : d.DonationType == "Open Pledge"
                            ? (int)(((d.tw_Invoice.tw_PaymentAppliedToInvoices.Select(x => (decimal?)x.Amount).Sum() ?? 0) / d.Amount) * 100) : (int?)null);

                exprs.Add("AmountPaid", d =>
                    d.tw_Invoice.tw_PaymentAppliedToInvoices.Select(x => x.Amount).Sum());

                // In-kind takes precedence. An open pledge counts as automatic when its invoice
                // has at least one subscription that has no canceled date (null or empty) and is
                // not complete.
                exprs.Add("DonationSubType", d => d.InKind ? "In-Kind" : (d.DonationType == "Open Pledge" ? (Context.GetTable<tw_PaymentSubscription>().Where(ds => ds.ParentID == d.InvoiceID).Where(ds => ds.CanceledDate == "" || ds.CanceledDate == null).Where(ds => ds.Complete == false).Count() > 0 ? "Automatic Payments" : "Offline Payments") : null));

                // Waiting means a matching name is set, this donation is not itself linked to a
                // match, and no other donation points back to it.
                exprs.Add("IsGiftMatchWaiting", d =>
                    d.GiftMatchingName != null
                    && d.GiftMatchingName != ""
                    && d.MatchingGiftDonationID == null
                    && Context.GetTable<tw_Donation>().Where(x => x.MatchingGiftDonationID == d.DonationID).Count() == 0);

                // Either link direction counts: this donation references a match, or another
                // donation references this one.
                exprs.Add("IsGiftMatchingComplete", d =>
                    d.MatchingGiftDonationID != null
                    || Context.GetTable<tw_Donation>().Where(x => x.MatchingGiftDonationID == d.DonationID).Count() > 0);

                exprs.Add("IsOtherGiftMatch", d =>
                    Context.GetTable<tw_Donation>().Where(x => x.MatchingGiftDonationID == d.DonationID).Count() > 0);

                exprs.Add("OtherMatchingGiftDonationID", d =>
                    Context.GetTable<tw_Donation>().Where(x => x.MatchingGiftDonationID == d.DonationID).Select(x => x.DonationID).FirstOrDefault());

                exprs.Add("DonorProfileActualGivingName", d => d.tw_DonorProfile.GivingNameOverride != null && d.tw_DonorProfile.GivingNameOverride != "" ? d.tw_DonorProfile.GivingNameOverride : d.tw_DonorProfile.CalculatedGivingName);

                // The expected total is the sum of scheduled amounts when any schedule exists,
                // otherwise the donation amount; all applied payments are subtracted. With no
                // schedules, an amount of 300 and 120 paid, this gives 180.
                exprs.Add("AmountDue", d =>
                    (Context.GetTable<tw_PaymentSchedule>().Where(ps => ps.InvoiceID == d.InvoiceID).Count() == 0
                        ? d.Amount
                        : (Context.GetTable<tw_PaymentSchedule>().Where(ps => ps.InvoiceID == d.InvoiceID).Select(ps => (decimal?)ps.AmountDue).Sum() ?? 0))
                    -
                    (Context.GetTable<tw_Invoice>().Join(Context.GetTable<tw_PaymentAppliedToInvoice>(), i => i.InvoiceID, pai => pai.InvoiceID, (i, pai) => new { i, pai }).Where(x => d.InvoiceID == x.i.InvoiceID).Select(x => (decimal?)x.pai.Amount).Sum() ?? 0)
                    );


                // Only schedule entries due strictly before the captured date are summed, while
                // all applied payments are subtracted. For example, 200 past due with 50 paid
                // gives 150.
                exprs.Add("Overdue", d =>
                    (Context.GetTable<tw_PaymentSchedule>().Where(ps => string.Compare(due, ps.PaymentDueDate) > 0 && ps.InvoiceID == d.InvoiceID).Select(ps => (decimal?)ps.AmountDue).Sum() ?? 0)
                    -
                    (Context.GetTable<tw_Invoice>().Join(Context.GetTable<tw_PaymentAppliedToInvoice>(), i => i.InvoiceID, pai => pai.InvoiceID, (i, pai) => new { i, pai }).Where(x => d.InvoiceID == x.i.InvoiceID).Select(x => (decimal?)x.pai.Amount).Sum() ?? 0)
                    );

                return exprs;
            }
        }
    }
}
