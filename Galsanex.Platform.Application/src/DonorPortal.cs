/*
 * Supplies the donor portal with the logged-in donor's active and completed giving, and with
 * detail records for a single pledge, recurring gift or completed donation. The two list methods
 * find the donor profiles joined to the logged-in person and build a deferred query over donations
 * (plus recurring templates for active items). They then apply the campaign and type filters, run
 * the query through the query modifier, and fill display text such as descriptions, progress and
 * payment method on each returned row. The detail methods load one record through Donation.App or
 * DonationRecurTemplate.App and copy its fields into a portal shape. Several of the display
 * strings contain HTML bold, line-break and span tags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Linq.Expressions;
using Galsanex.Platform.Application.ClientSettings;
using System.Web;
using Galsanex.Platform.Application.Views.Portals.Donor;
using Galsanex.Common.Lib.Helpers;

namespace Galsanex.Platform.Application
{
    public class DonorPortal
    {
        public class App
        {
            /// <summary>
            /// Returns null, not an empty page, when nobody is logged in. Otherwise it unions open
            /// pledges with the uncanceled recurring templates of the person's donor profiles and
            /// filters and pages them in the database. Overdue, PaymentDescription, Description,
            /// EditViewName, EditCommand and Progress are then set on each row in memory.
            /// </summary>
            public static PagedResult<Portals.DonorPortal.ActiveDonation> GetActiveDonationsForLoggedIn(QueryModifier modifier, string DonationTypeFilter, Guid? DonationCampaignID)
            {
                // get logged in person's ID.
                var person = Person.App.GetLoggedInPerson();

                if (person == null)
                    return null;

                // These two system class IDs tag each row with its source once the two queries are
                // unioned, and the loop below branches on them, so the two values must differ for
                // that branching to work.
                int donation_pscid = new Donation().GetSystemClassId();
                int recur_pscid = new DonationRecurTemplate().GetSystemClassId();

                // condense active donations.. new strategy 12-15-18
               
                using (var ctx = new Donation().NewDataContext)
                {
                    // Kept as a query rather than a list, so each Contains below becomes a
                    // subquery on the donor profiles whose join row points at this person; a
                    // person with several profiles sees items from all of them.
                    var dp_query =
                        from p in ctx.tw_DonorProfileJoins
                        where p.ParentID == person.PersonID
                        select p.DonorProfileID;

                    // These labels fill the Type column, and the type filter compares against
                    // them, so a filter matches only through these exact strings. The recurring
                    // label is a display value and differs from the Recur Gift donation type used
                    // on donation rows.
                    string open_pledge_type = "Open Pledge";
                    string recur_gift_type = "Recurring Gift";
                    // Client-local now as a string. Overdue below compares it with NextPaymentDate
                    // as strings, so the result follows date order only when both strings share a
                    // format that sorts chronologically.
                    string currdatetime = ClientSettingsHelper.ClientNow().ToProperString();
                    // Only Open Pledge donations count as active here; the other donation types
                    // are listed by GetCompletedDonationsForLoggedIn.
                    var donationsdata = ctx.tw_Donations.Where(d => dp_query.Contains(d.DonorProfileID)).Where(d => d.DonationType == "Open Pledge");
                    

                    // Each open pledge becomes one row. ScheduleType is DaysOfMonth when the
                    // pledge has days of month set, and Periodic otherwise. AmountPaid sums the
                    // payments applied to the pledge's invoice, and LastPaymentDate and
                    // LastPaymentAmount come from the latest of those payments by payment date.
                    var openpledges = from d in donationsdata
                                    select new Portals.DonorPortal.ActiveDonation()
                                    {
                                        // NextPaymentDate and NextPaymentAmount come from the
                                        // earliest schedule whose running total of AmountDue
                                        // exceeds the total paid; that total counts every schedule
                                        // due on or before it. Example: three schedules of 100
                                        // with 150 paid give running totals of 100, 200 and 300.
                                        // The second schedule is next, and its full 100 is the
                                        // amount, not the 50 left on it. When payments cover every
                                        // schedule, both are null. HasSubscriptions is true when
                                        // the invoice has a payment subscription that is neither
                                        // canceled nor complete.
                                        ParentSystemClassID = donation_pscid,
                                        ParentID = d.DonationID,
                                        Amount = d.Amount,
                                        Type = open_pledge_type,
                                        StartedOnDate = d.DonatedOn,
                                        ScheduleType = d.DaysOfMonth != null && d.DaysOfMonth != "" ? "DaysOfMonth" : "Periodic",
                                        EveryInterval = d.PledgeEveryInterval,
                                        EveryCount = d.PledgeEveryCount ?? 0,
                                        ForInterval = d.PledgeForInterval,
                                        ForCount = d.PledgeForCount ?? 0,
                                        DaysOfMonth = d.DaysOfMonth,
                                        AmountPaid = d.tw_Invoice.tw_PaymentAppliedToInvoices.Sum(x => x.Amount),

                                        LastPaymentDate = d.tw_Invoice.tw_PaymentAppliedToInvoices.OrderByDescending(a => a.tw_Payment.PaymentDate).Select(a => a.tw_Payment.PaymentDate).FirstOrDefault(),
                                        LastPaymentAmount = d.tw_Invoice.tw_PaymentAppliedToInvoices.OrderByDescending(a => a.tw_Payment.PaymentDate).Select(a => a.tw_Payment.Amount).FirstOrDefault(),
                                        NextPaymentDate = d.tw_Invoice.tw_PaymentSchedules.Where(a => d.tw_Invoice.tw_PaymentSchedules.Where(ps2 => String.Compare(ps2.PaymentDueDate, a.PaymentDueDate) <= 0).Sum(ps2 => ps2.AmountDue)
                                                           > (d.tw_Invoice.tw_PaymentAppliedToInvoices.Sum(py => (decimal?)py.Amount) ?? 0)
                                                              ).OrderBy(a => a.PaymentDueDate).Select(a => a.PaymentDueDate).FirstOrDefault(),
                                        NextPaymentAmount = d.tw_Invoice.tw_PaymentSchedules.Where(a => d.tw_Invoice.tw_PaymentSchedules.Where(ps2 => String.Compare(ps2.PaymentDueDate, a.PaymentDueDate) <= 0).Sum(ps2 => ps2.AmountDue)
                                                         > (d.tw_Invoice.tw_PaymentAppliedToInvoices.Sum(py => (decimal?)py.Amount) ?? 0)
                                                            ).OrderBy(a => a.PaymentDueDate).Select(a => (decimal?)a.AmountDue).FirstOrDefault(),
                                            DonationCampaignID = d.DonationCampaignID,
                                            DonationCampaignTitle = d.tw_DonationCampaign.Title,
                                            CreditCardLastFour = d.CreditCardLastFour,
                                            CreditCardNameOnCard = d.CreditCardNameOnCard,
                                            CheckNameOnAccount = d.eCheckNameOnAccount,
                                            CheckTypeOfAccount = d.eCheckTypeOfAccount,
                                            HasSubscriptions = ctx.tw_PaymentSubscriptions.Where(ds => ds.ParentID == d.InvoiceID && (ds.CanceledDate == "" || ds.CanceledDate == null) && ds.Complete == false ).Count() > 0,
                                            FirstScheduleAmount = d.tw_Invoice.tw_PaymentSchedules.OrderBy(ps => ps.PaymentDueDate).Select(ps => (decimal?)ps.AmountDue).FirstOrDefault()
                                    };



                    // A recurring template counts as active unless CanceledDate is set; null and
                    // empty both mean not canceled. ExpiredDate plays no part in this filter.
                    var recurdatadata = ctx.tw_DonationRecurTemplates.Where(d => dp_query.Contains(d.DonorProfileID)).Where(d => d.CanceledDate == null || d.CanceledDate == "");
                    
                    var recurings = from d in recurdatadata
                                    select new Portals.DonorPortal.ActiveDonation()
                                    {
                                        // Recurring rows give the pledge-only members empty values
                                        // (ForInterval empty, ForCount and FirstScheduleAmount 0),
                                        // so both sides of the union set the same members in the
                                        // same order. AmountPaid sums the payments applied to the
                                        // invoices of every donation made from the template. The
                                        // last-payment fields come from the latest donation by
                                        // DonatedOn, and the next payment is the stored
                                        // CalculatedNextRecurDate at the template's amount.
                                        ParentSystemClassID = recur_pscid,
                                        ParentID = d.DonationRecurTemplateID,
                                        Amount = d.Amount,
                                        Type = recur_gift_type,
                                        StartedOnDate = d.StartDate,
                                        ScheduleType = d.RecurType,
                                        EveryInterval = d.RecurEveryInterval,
                                        EveryCount = d.RecurEveryCount ?? 0,
                                        ForInterval = "",
                                        ForCount = 0,
                                        DaysOfMonth = d.DaysOfMonth,
                                        AmountPaid = d.tw_Donations.Sum(dn => dn.tw_Invoice.tw_PaymentAppliedToInvoices.Select(x => x.Amount).Sum()),
                                        LastPaymentDate = d.tw_Donations.OrderByDescending(a => a.DonatedOn).Select(a => a.DonatedOn).FirstOrDefault(),
                                        LastPaymentAmount = d.tw_Donations.OrderByDescending(a => a.DonatedOn).Select(a => a.Amount).FirstOrDefault(),
                                        NextPaymentDate = d.CalculatedNextRecurDate,
                                        NextPaymentAmount = d.Amount,
                                        DonationCampaignID = d.DonationCampaignID,
                                        DonationCampaignTitle = d.tw_DonationCampaign.Title,
                                        CreditCardLastFour = d.LastFourOnCard,
                                        CreditCardNameOnCard = d.NameOnCard,
                                        CheckNameOnAccount = d.NameOnAccount,
                                        CheckTypeOfAccount = d.TypeOfAccount,
                                        HasSubscriptions = ctx.tw_PaymentSubscriptions.Where(ds => ds.ParentID == d.DonationRecurTemplateID && (ds.CanceledDate == "" || ds.CanceledDate == null) && ds.Complete == false).Count() > 0,
                                        FirstScheduleAmount = 0
                                    };

                    // Union is a set union, so rows equal in every member collapse into one. Rows
                    // from different sources still differ by ParentID and ParentSystemClassID.
                    var u = openpledges.Union(recurings);
                    
                    

                    // When no campaign ID is passed, this filter is skipped and rows from every
                    // campaign stay in.
                    if (DonationCampaignID.HasValue)
                    {
                        u = u.Where(x => x.DonationCampaignID == DonationCampaignID);
                    }

                    // Only these two exact filter values narrow the list. Any other non-empty
                    // value, like an empty one, keeps both pledges and recurring gifts.
                    if (!string.IsNullOrEmpty(DonationTypeFilter))
                    {
                        if (DonationTypeFilter == "Open Pledges")
                        {
                            u = u.Where(x => x.Type == open_pledge_type);
                        }
                        else if (DonationTypeFilter == "Recurring Gifts")
                        {
                            u = u.Where(x => x.Type == recur_gift_type);
                        }
                    }

                    // The campaign and type filters are already part of the query when the
                    // modifier is applied, so the modifier works on the narrowed set.
                    var result = u.Apply(ctx, modifier);

                    foreach (var r in result)
                    {
                        // String.Compare puts null before every string, so a row with no
                        // NextPaymentDate is marked Overdue; this includes a pledge whose
                        // schedules are all covered.
                        r.Overdue = String.Compare(r.NextPaymentDate, currdatetime) < 0;
                        // The payment method follows from whether a card's last four digits are
                        // stored. Example: a card with an active subscription gives Credit Card,
                        // followed on a new line by a small-font automatic payments note. Without
                        // a subscription, the text is Manual Payments whatever the method.
                        var pt = string.IsNullOrEmpty(r.CreditCardLastFour) ? "eCheck" : "Credit Card";
                        pt = $"{(r.HasSubscriptions? pt: "Manual Payments")}{(r.HasSubscriptions ? "<br/><span style=\"font-size:12px;\">(automatic payments)</span>" : "")}";
                        r.PaymentDescription = pt;

                        if (r.ParentSystemClassID == donation_pscid)
                        {
                            // An open pledge's description combines the bold total, the first
                            // installment amount and the pledge schedule wording.
                            var pd = Donation.App.GetPledgeDescription(r.StartedOnDate.ToDateTime(), r.ScheduleType,
                                    r.EveryInterval, r.EveryCount, r.ForInterval, r.ForCount, r.DaysOfMonth, true);
                            pd = $"<b>{r.Amount:C2}</b> paid in installments of<br/>{r.FirstScheduleAmount:C2} {pd}";
                            r.Description = pd;
                            r.EditViewName = typeof(ActiveDonationView).GetFullName();
                            r.EditCommand = "MAIN";
                            // Progress is AmountPaid as a percentage of Amount, formatted to two
                            // places; for example, 300 paid on 1200 gives 25. A null or zero
                            // AmountPaid shows 0.
                            r.Progress = $"{((r.AmountPaid > 0) ? TextHelper.FormatDecimalToTwoPlaces(100 * r.AmountPaid.Value / r.Amount) : "0")}% Complete";
                        }
                        else if (r.ParentSystemClassID == recur_pscid)
                        {
                            // A template object is assembled from the row's fields only so that
                            // GetRecurDescription can word the schedule; nothing is loaded or
                            // saved here.
                            var ri = new DonationRecurTemplate.Full()
                            {
                                RecurType = r.ScheduleType,
                                DaysOfMonth = r.DaysOfMonth,
                                RecurEveryCount = r.EveryCount,
                                RecurEveryInterval = r.EveryInterval,
                                StartDate = r.StartedOnDate
                            };
                            var ridesc = DonationRecurTemplate.App.GetRecurDescription(ri);
                            // Lowercases the first character so the wording reads on after the
                            // bold amount.
                            ridesc = ridesc.Substring(0, 1).ToLower() + ridesc.Substring(1);
                            r.Description = $"<b>{r.Amount:C2}</b> {ridesc}";
                            r.EditViewName = typeof(ActiveRecurringGiftView).GetFullName();
                            r.EditCommand = "MAIN";
                            // A null AmountPaid shows as zero in currency format.
                            r.Progress = $"{r.AmountPaid.GetValueOrDefault():C2} Given so far";
                        }                       
                    }

                    return result;
                }
            }

            /// <summary>
            /// ApplyPledgeAmount is the overdue amount when the pledge is overdue, and the next
            /// payment amount otherwise.
            /// </summary>
            public static Portals.DonorPortal.ActiveDonation GetActiveDonationForPayment(Guid ParentID)
            {
                var get = GetActiveDonation(ParentID);
                if (get.Overdue) get.ApplyPledgeAmount = get.OverdueAmount; else get.ApplyPledgeAmount = get.NextPaymentAmount;
                return get;
            }

            /// <summary>
            /// ParentID is read as a donation ID. Every value comes from the admin shape of that
            /// donation, so Overdue and NextPaymentDate here come from Donation.App and not from
            /// the string comparison used in the list. A null Amount becomes 0.
            /// </summary>
            public static Portals.DonorPortal.ActiveDonation GetActiveDonation(Guid ParentID)
            {
                var d = Donation.App.GetExistingDonationAsAdminShapeWithPayments(ParentID);
                var r = new Portals.DonorPortal.ActiveDonation()
                {
                    DonationID = d.DonationID,
                    DonorProfileID = d.DonorProfileID,
                    Payments = d.Payments,
                    PaymentSchedules = d.PaymentSchedules,
                    PaymentDescription = d.PaymentDescription,
                    PledgeDescription = d.PledgeDescription,
                    PledgeCompletePercent = d.PledgeCompletePercent,
                    TypeDescription = d.TypeDescription,
                    AmountRemaining = d.AmountRemaining,
                    Amount = d.Amount.GetValueOrDefault(),
                    GivingName = d.GivingName,
                    AmountPaid = d.AmountPaid,
                    HasSubscriptions = d.HasAutomaticPayments,
                    NextPaymentAmount = d.NextPaymentAmount,
                    NextPaymentDate = d.NextPaymentDate,
                    Overdue = d.Overdue,
                    OverdueAmount = d.OverdueAmount
                    
                };
                // Payments are sorted oldest first when present; a null list stays null.
                if (r.Payments != null)
                {
                    r.Payments = r.Payments.OrderBy(x => x.PaymentDate).ToList();
                }
                return r;
            }

            /// <summary>
            /// Copies a recurring template, with its recent transactions, into the portal shape;
            /// the recur and payment descriptions are worded from that full record.
            /// </summary>
            public static Portals.DonorPortal.OpenRecurringGift GetActiveDonationRecurTemplate(Guid ParentID)
            {
                var get = DonationRecurTemplate.App.GetFullWithRecentTransactions(ParentID);
                var r = new Portals.DonorPortal.OpenRecurringGift()
                {
                    DonationRecurTemplateID=get.DonationRecurTemplateID,
                    DonorProfileID=get.DonorProfileID,
                    Amount=get.Amount,
                    TotalDonated=get.TotalDonated,
                    GivingName = get.GivingName,
                    CalculatedNextRecurDate = get.CalculatedNextRecurDate,
                    StartDate = get.StartDate,
                    RecurDescription = DonationRecurTemplate.App.GetRecurDescription(get),
                    PaymentDescription=DonationRecurTemplate.App.GetPaymentDescription(get),
                    LatestTransactions=get.LatestTransactions,
                    OfflinePayments=get.OfflinePayments,
                    CanceledDate=get.CanceledDate
                    
                };

                return r;
            }

            public static Portals.DonorPortal.CompletedDonation GetCompletedDonation(Guid DonationID)
            {
                // DonorProfileID.Value below throws InvalidOperationException when the donation
                // has no donor profile.
                var d = Donation.App.GetExistingDonationAsAdminShapeWithPayments(DonationID);
                var r = new Portals.DonorPortal.CompletedDonation()
                {
                    DonationID = d.DonationID,
                    DonorProfileID = d.DonorProfileID.Value,
                    Type = d.DonationType,
                    GivingName = d.GivingName,
                    Payments = d.Payments,
                    PaymentSchedules = d.PaymentSchedules,
                    DonateAnonymously = d.DonateAnonymously,
                    DonationCampaignID = d.DonationCampaignID,
                    DonationCampaignTitle = d.DonationCampaignTitle
                };
                // A donation made from a recurring template is described by that template's amount
                // and schedule, whatever its DonationType. Otherwise only Gift and Completed
                // Pledge get a description, and other types leave it unset.
                if (d.DonationRecurTemplateID.HasValue)
                {
                    var rt = Galsanex.Platform.Application.DonationRecurTemplate.App.GetFull(d.DonationRecurTemplateID.Value);
                    var recdesc = DonationRecurTemplate.App.GetRecurDescription(rt);
                    recdesc = recdesc.Substring(0, 1).ToLower() + recdesc.Substring(1);
                    r.Description = $"From recurring gift given <b>{rt.Amount:C2}</b> {recdesc}";
                }
                else
                {
                    if (d.DonationType == "Gift")
                    {
                        var desc = $"One-time gift of {d.Amount:C2}.";
                        r.Description = desc;
                    }
                    else if (d.DonationType == "Completed Pledge")
                    {
                        var desc = Donation.App.GetPledgeDescription(d.PledgeStartDate.ToDateTime(), d.PledgeScheduleType,
                            d.PledgeEveryInterval, d.PledgeEveryCount, d.PledgeForInterval, d.PledgeForCount, d.PledgeDaysOfMonth, true);
                        // The pledge text is the schedule wording followed by the pledge start
                        // date in short date form.
                        desc = $"Pledge of <b>{d.Amount:C2}</b> paid {desc} starting on {d.PledgeStartDate.ToDateTimeNullable():d}";
                        r.Description = desc;
                    }
                }
                // In-kind details go in their own HTML block. A missing description or value
                // prints Not Entered in italics, and the final value shown is the donation amount
                // rather than either estimate.
                if (d.InKind)
                {
                    var indesc = d.InKindDescription;
                    if (string.IsNullOrEmpty(indesc)) indesc = "<i>Not Entered.</i>";
                    var inper = d.InKindPerceivedValue == null ? "<i>Not Entered.</i>" : $"{d.InKindPerceivedValue:C2}";
                    var infair = d.InKindFairMarketValue == null ? "<i>Not Entered.</i>" : $"{d.InKindFairMarketValue:C2}";
                    r.InKindDescription = $"<p>{indesc}</p><p>Perceived Value: {inper}<br/>Fair Market Value: {infair}<br/>Final Value: <b>{d.Amount:C2}</b></p>";
                }
                return r;
            }

            /// <summary>
            /// Returns null when nobody is logged in. Otherwise it lists every donation of the
            /// person's donor profiles except open pledges, filters and pages them in the database,
            /// and then words each row's Description in memory.
            /// </summary>
            public static PagedResult<Portals.DonorPortal.CompletedDonation> 
                GetCompletedDonationsForLoggedIn(QueryModifier modifier, string TypeFilter, Guid? DonationCampaignID)
            {
                // get logged in person's ID.
                var person = Person.App.GetLoggedInPerson();
                if (person == null)
                    return null;

                int donation_pscid = new Donation().GetSystemClassId();
                int recur_template_pscid = new DonationRecurTemplate().GetSystemClassId();

                using (var ctx = new Donation().NewDataContext)
                {
                    var dp_query =
                    from p in ctx.tw_DonorProfileJoins
                    where p.ParentID == person.PersonID
                    select p.DonorProfileID;

                    var donationsdata = ctx.tw_Donations.Where(d => dp_query.Contains(d.DonorProfileID)).Where(d => d.DonationType != "Open Pledge");
                        



                    var dons = from d in donationsdata
                               select new Portals.DonorPortal.CompletedDonation()
                               {
                                   // For Recur Gift rows, the schedule interval and count come
                                   // from the linked template; for other rows they come from the
                                   // pledge fields. PaymentType is the type of one payment applied
                                   // to the invoice. No order is given, so when several types
                                   // differ the pick is not fixed, and it is null when no payment
                                   // is applied.
                                   DonationID = d.DonationID,
                                   DonorProfileID = d.DonorProfileID,
                                   GivingName = d.GivingName,
                                   ParentSystemClassID = donation_pscid,
                                   ParentID = d.DonationID,
                                   Amount = d.Amount,
                                   Type = d.DonationType,
                                   StartedOnDate = d.DonatedOn,
                                   ScheduleType = d.DaysOfMonth != null && d.DaysOfMonth != "" ? "DaysOfMonth" : "Periodic",
                                   EveryInterval = d.DonationType == "Recur Gift" ? d.tw_DonationRecurTemplate.RecurEveryInterval : d.PledgeEveryInterval,
                                   EveryCount = d.DonationType == "Recur Gift" ? (d.tw_DonationRecurTemplate.RecurEveryCount ?? 0) : (d.PledgeEveryCount ?? 0),
                                   ForInterval = d.PledgeForInterval,
                                   ForCount = d.PledgeForCount ?? 0,
                                   DaysOfMonth = d.DaysOfMonth,
                                   LastPaymentDate = d.tw_Invoice.tw_PaymentAppliedToInvoices.OrderByDescending(a => a.tw_Payment.PaymentDate).Select(a => a.tw_Payment.PaymentDate).FirstOrDefault(),
                                   LastPaymentAmount = d.tw_Invoice.tw_PaymentAppliedToInvoices.OrderByDescending(a => a.tw_Payment.PaymentDate).Select(a => a.tw_Payment.Amount).FirstOrDefault(),
                                   DonationRecurTemplateID = d.DonationRecurTemplateID,
                                   DonationCampaignID = d.DonationCampaignID,
                                   DonationCampaignTitle = d.tw_DonationCampaign.Title,
                                   DonatedOn = d.DonatedOn,
                                   InKind = d.InKind,
                                   InKindDescription = d.InKindDescription,
                                   PaymentType = ctx.tw_Payments.Where(p => d.tw_Invoice.tw_PaymentAppliedToInvoices.Select(x => x.PaymentID).Contains(p.PaymentID)).Select(p => p.PaymentType).FirstOrDefault()
                               };

                    // sortie the statuses.. null list is all.
                    if (!string.IsNullOrEmpty(TypeFilter))
                    {
                        // The filter values Gifts, Pledges and Recurs map to the stored donation
                        // types; any other non-empty value filters nothing.
                        if (TypeFilter == "Gifts")
                        {
                            dons = dons.Where(x => x.Type == "Gift");
                        }
                        else if (TypeFilter == "Pledges")
                        {
                            dons = dons.Where(x => x.Type == "Completed Pledge");
                        }
                        else if (TypeFilter == "Recurs")
                        {
                            dons = dons.Where(x => x.Type == "Recur Gift");
                        }
                    }

                    if (DonationCampaignID.HasValue)
                    {
                        dons = dons.Where(x => x.DonationCampaignID == DonationCampaignID);
                    }

                    var val = dons.Apply(ctx, modifier);
                    foreach (var r in val)
                    {
                        //if the donation is a pledge then set it to pledge
                        if (r.Type == "Completed Pledge")
                        {
                            // The description of a completed pledge is its schedule wording from
                            // GetPledgeDescription.
                            r.Description = Donation.App.GetPledgeDescription(r.StartedOnDate.ToDateTime(), r.ScheduleType,
                                r.EveryInterval, r.EveryCount, r.ForInterval, r.ForCount, r.DaysOfMonth);
                            // Turns the schedule wording into past tense by replacing each occur
                            // with occurred; a null description becomes empty first.
                            r.Description = (r.Description ?? "").Replace("occur", "occurred");
                        }
                        else if (r.Type == "Gift")
                        {
                            // In-kind gifts show their own description. Other gifts name the
                            // payment type, which prints as empty when no payment is applied.
                            if (r.InKind)
                            {
                                r.Description = $"In-kind gift: {r.InKindDescription}";
                            }
                            else
                            {
                                r.Description = $"Paid in full at time of donation via {r.PaymentType}.";
                            }
                        }
                        else if (r.Type == "Recur Gift")
                        {
                            // The template is built without StartDate; the start shown is the
                            // row's StartedOnDate, which holds DonatedOn, in short date form.
                            var ri = new DonationRecurTemplate.Full()
                            {
                                RecurType = r.ScheduleType,
                                DaysOfMonth = r.DaysOfMonth,
                                RecurEveryCount = r.EveryCount,
                                RecurEveryInterval = r.EveryInterval
                            };

                            var rdesc = $"From recurring gift: {DonationRecurTemplate.App.GetRecurDescription(ri)} starting {r.StartedOnDate.ToDateTime():d}";
                            r.Description = rdesc;
                        }
                    }
                    return val;
                }
            }
        }
    }
}
