/*
 * Turns extended-care attendance data into billable line items and then into invoices.
 * AddDateTimeInfo, AddBillingCharge, AddOvertimeCharge and AddOptOutCharge each read an
 * ExtendedCareBillingQueryResultShape and fill this row's billing window, charge, overtime and fee
 * properties. LineTotal adds those three amounts. AddBillingCharge reads the billing times,
 * rounding minutes and AttendanceType that AddDateTimeInfo stores, so AddDateTimeInfo must run
 * first. GenerateInvoice takes one person's rows and works inside a single transaction: it creates
 * an invoice with one line per session, joins each source row to its invoice line, adds a payment
 * schedule, and finalizes or voids any card payload. ProcessBulkGenerateInvoices runs
 * GenerateInvoice for each selected summary and merges the outcomes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;


namespace Galsanex.Platform.Application
{

    /// <summary>
    /// Holds one billable row (a signup occurrence or a whole-session enrollment) and also the
    /// static logic that invoices lists of such rows. Person-level values such as Name, PersonID,
    /// AllNotInvoiced and the billing dates are read from the first row of a list only.
    /// </summary>
    public class ExtendedCareBillingLineItem
    {
        /// <summary>
        /// A null Billings list returns plain success, and summaries whose Selected is false are
        /// skipped. Each selected summary produces one GenerateInvoice call, and all the results
        /// are folded into a single collection.
        /// </summary>
        public static ValidationResultCollection ProcessBulkGenerateInvoices(List<ExtendedCareBillingSummaryInvoiceShape> Billings, string InvoiceDate, string DueDate, string InvoiceTerms, string InvoiceNote, Guid PaymentPlanPolicyID)
        {
            var results = ValidationResultCollection.Success;
            if (Billings != null)
            {
                var selected = Billings.Where(x => x.Selected);
                foreach (var item in selected)
                {
                    var result = GenerateInvoice(item.LineItems, InvoiceDate, DueDate, InvoiceTerms, InvoiceNote, PaymentPlanPolicyID);
                    // The first message is merged unchanged. After that, the earlier message is
                    // saved before the merge and rebuilt as old message, HTML break, new message,
                    // so each person's outcome appears on its own line.
                    if (string.IsNullOrEmpty(results.Message))
                    {
                        results += result;
                    }
                    else
                    {
                        var original_message = results.Message;
                        results += result;
                        results.Message = string.Format("{0}<br/>{1}", original_message, result.Message);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Expected problems return a message instead of throwing, before any transaction is
        /// opened. These are: no rows, nothing left un-invoiced, a zero or negative total, no
        /// guardian, and a failure to find the family. Only the total cross-check inside the
        /// transaction throws.
        /// </summary>
        public static ValidationResultCollection GenerateInvoice(List<ExtendedCareBillingLineItem> LineItems, string InvoiceDate, string DueDate, string InvoiceTerms, string InvoiceNote, Guid PaymentPlanPolicyID)
        {
            var results = ValidationResultCollection.Success;
            // An empty InvoiceDate falls back to the current time. DueDate has no such default and
            // is passed on as given.
            if (string.IsNullOrEmpty(InvoiceDate))
                InvoiceDate = DateTime.Now.ToProperString();

            // Stops with a single result under an empty key before anything is read from the list.
            if (LineItems == null || LineItems.Count == 0)
            {
                results.AddResult("", "No Billing Line Items Found");
                return results;
            }
            else
            {
                // Initial Set Up
                var sample = LineItems.First();
                // Rows with an InvoiceLineItemJoinID are already on an invoice and are dropped.
                // The first row was captured before filtering, so its Name can still appear in the
                // message when every row was already invoiced.
                LineItems = LineItems.Where(x => !x.InvoiceLineItemJoinID.HasValue).ToList();
                if (LineItems.Count == 0)
                {
                    results.Message = string.Format("{0} has no un-invoiced Signups", sample.Name);
                    return results;
                }
                // The sample is taken again from the filtered list. Its PersonID, Name,
                // AllNotInvoiced and billing dates stand for the whole invoice.
                sample = LineItems.First();
                var PersonID = sample.PersonID;

                //Total
                var Total = sample.AllNotInvoiced;
                // The invoice total is the first row's AllNotInvoiced, not a sum over the rows.
                // Zero or less ends here with a message and creates nothing.
                if (Total <= 0)
                {
                    results.Message = string.Format("Unable to generate invoice for {0} due to no charges for the time period.", sample.Name);
                    return results;
                }

                // Get Person
                Guid? PersonToAddToInvoiceID = null;
                // These three values identify the invoice owner passed to Invoice.App.New. They
                // stay at their defaults only on the early-return path below.
                int PersonSystemClassID = 0;
                string PersonTitle = "";

                //The invoice is assigned to the first guardian of the person,
                //which also covers those who don't have a family yet
                var legacy_default_guardian = Guardian.App.GetByGuardianOfPersonID(PersonID, null).PagedData.OrderBy(x => x.Order).FirstOrDefault();
                // The guardian with the lowest Order is used. With no guardian the invoice would
                // have no owner, so generation stops.
                if (legacy_default_guardian == null)
                {
                    results.Message = string.Format("Unable to generate invoice for {0} because they have no Guardian to assign the invoice to. Check their person record to make sure they have a guardian.", sample.Name);
                    return results;
                }
                else
                {
                    PersonToAddToInvoiceID = legacy_default_guardian.PersonID;
                    // The owner type is the system class id of Person, read from a fresh instance.
                    PersonSystemClassID = new Person().GetSystemClassId();
                    PersonTitle = legacy_default_guardian.PersonTitle;
                }


                // Find or Create Family
                Family.Full family = null;
                // Any exception from finding or creating the ward's family is caught, and only its
                // message is returned, so no invoice is started.
                try
                {
                    family = Family.App.GetOrCreateFamilyForWardPerson(sample.PersonID);
                }
                catch (Exception e)
                {
                    results.Message = e.Message;
                    return results;
                }
                // A null family is recorded under the Family key instead of returning. The
                // transactional block below runs only while results.WasSuccessful holds.
                if (family == null)
                {
                    results.AddResult("Family", "No Family was found, or an error occured creating one.");
                }

                // Collect Payment Profile
                FinalizeAuthNetTransactionPayload finalizeAuthNetTransactionPayload = new FinalizeAuthNetTransactionPayload();
                // These defaults are overwritten by the out parameters of GetOrCreateForFamily.
                PaymentPlan.Full paymentPlan = new PaymentPlan.Full();
                Guid? CreditCardIdToCharge = null;
                if (results.WasSuccessful)
                {
                    // Every write from invoice creation through payment finalization happens in
                    // one read-committed scope. Complete is reached only if every step succeeded.
                    using (var ts = TransactionHelper.NewReadCommitted())
                    {
                        // A new invoice record is created for the guardian before the payment
                        // plan, because the plan setup needs its InvoiceID and InvoiceNumber.
                        var invoice = Invoice.App.New(PersonToAddToInvoiceID.Value, PersonSystemClassID, PersonTitle);


                        // The policy's AllowCreditCard and AllowACH flags limit which payment
                        // profiles of the head of household are considered.
                        var payment_plan_plan = PaymentPlanPolicy.App.Get(PaymentPlanPolicyID);
                        // Only a family member who is head of household, default and financially
                        // responsible qualifies. The first match is used.
                        var head_of_house = family.FamilyMembers
                            .Where(x => x.Role == "HEADOFHOUSEHOLD" && x.Default && x.FinanciallyResponsible)
                            .FirstOrDefault();

                        // With no qualifying member, CreditCardIdToCharge stays null and the
                        // payment plan is set up without a profile.
                        if (head_of_house != null)
                        {

                            // Payment Profile
                            var profile = ExternalPaymentProfile.App.GetByPersonID(head_of_house.PersonID, payment_plan_plan.AllowCreditCard, payment_plan_plan.AllowACH);
                            // A profile flagged Default is preferred. The earliest-created profile
                            // is the fallback, used only when the first lookup yields no value.
                            CreditCardIdToCharge = profile
                                .Where(x => x.Default)
                                .Select(x => x.ExternalPaymentProfileID)
                                .FirstOrDefault()
                                ;
                            if (!CreditCardIdToCharge.HasValue)
                                CreditCardIdToCharge = profile
                                    .OrderBy(x => x.Created)
                                    .Select(x => x.ExternalPaymentProfileID)
                                    .FirstOrDefault();
                        }


                        #region Payment Plan Snippet
                        // Gets or creates the family's payment plan for the invoice total. It can
                        // return a pending card transaction in finalizeAuthNetTransactionPayload,
                        // which is finalized or voided near the end depending on the overall
                        // result.
                        results += PaymentPlan.App.GetOrCreateForFamily(
                            out finalizeAuthNetTransactionPayload,
                            out paymentPlan,
                            PaymentPlanPolicyID,
                            family.FamilyID,
                            invoice.InvoiceID,
                            CreditCardIdToCharge, // ExternalPaymentProfileID
                            null, // BackupExternalPaymentProfileID
                            "Extended Care", // PaymentPlanName
                            Total, //PaymentPlanTotal
                            false, //PaymentPlanWouldCausePlanMatic
                            false, //PaymentPlanIsPlanMaticCompatiblePaymentPlan
                            invoice.InvoiceNumber
                            );
                        #endregion


                        // Invoice Create
                        if (Total != LineItems.Sum(x => x.NotInvoiced).RoundForMoney())
                            throw new Exception("Something doesn't add up");
                        if (paymentPlan != null)
                            invoice.PaymentPlanID = paymentPlan.PaymentPlanID;
                        // SubTotal and Amount both come from the first row's AllNotInvoiced. The
                        // check above requires this to equal the rounded sum of all rows'
                        // NotInvoiced, for example 12.50 + 7.50 = 20.00. A mismatch throws inside
                        // the scope, which is then never completed.
                        invoice.SubTotal = Total;
                        invoice.Amount = Total;
                        invoice.Deleted = false;
                        // The date strings are parsed and converted from the client time zone
                        // before being stored.
                        invoice.InvoiceDate = Convert.ToDateTime(InvoiceDate).NormalizeFromClientTimezone().ToProperString();
                        invoice.DueDate = Convert.ToDateTime(DueDate).NormalizeFromClientTimezone().ToProperString();
                        if (family != null)
                            invoice.FamilyID = family.FamilyID;
                        invoice.Terms = InvoiceTerms;
                        invoice.IsCreditMemo = false;
                        invoice.TypeCode = "Client";
                        // Lists each distinct session title once, comma-separated, in the order
                        // sessions first appear among the rows.
                        invoice.InvoiceDescription = string.Format("Extended Care invoice for {0}, Session(s): {1}",
                            sample.Name,
                            string.Join(",", LineItems.GroupBy(x => x.ExtendedCareSessionID).Select(x => x.First().ExtendedCareSessionTitle)));

                        invoice.DisplayNote = InvoiceNote;
                        var new_line_items = new List<InvoiceLineItem>();
                        // Maps each new invoice line item id to its ExtendedCareSessionID. The
                        // join loops use it to find the invoice line for a source row.
                        var invoice_line_item_extended_care_session = new Dictionary<Guid, Guid>();
                        // Builds one invoice line per session, with Quantity 1 and Rate equal to
                        // the session rows' summed NotInvoiced. For example, rows of 10.00 and
                        // 15.00 give a rate and total of 25.00.
                        foreach (var grouping in LineItems.GroupBy(x => x.ExtendedCareSessionID))
                        {
                            var item = grouping.First();
                            var line_item = InvoiceLineItem.App.NewWithInvoiceID(invoice.InvoiceID);
                            line_item.Quantity = 1;
                            // The first accounting item of type extendedcare.fee supplies the
                            // account and default class for every session line.
                            var accounting_item = AccountingItem.App.GetByInvoiceLineItemType("extendedcare.fee", null).FirstOrDefault();
                            line_item.AccountingItemID = accounting_item.AccountingItemID;
                            // Every session line shows the first row's billing date range in
                            // short-date form, followed by that session's title.
                            line_item.Description = string.Format("{2} from {0:d} - {1:d}", sample.BillingBeginDate, sample.BillingEndDate, item.ExtendedCareSessionTitle);
                            line_item.AccountingClassID = accounting_item.DefaultAccountingClassID;
                            line_item.Rate = grouping.Sum(x => x.NotInvoiced); ;
                            line_item.TotalAmount = line_item.Rate * line_item.Quantity;
                            new_line_items.Add(line_item);
                            invoice_line_item_extended_care_session.Add(line_item.InvoiceLineItemID, grouping.Key);
                        }
                        // The invoice and its lines are saved together, with the lines ordered
                        // from the largest TotalAmount down.
                        results += Invoice.App.Update(invoice, new_line_items.OrderByDescending(x => x.TotalAmount).ToList());

                        if (results.WasSuccessful)
                        {
                            #region Extended Care Session Join
                            // Handles rows that stand for a whole-session enrollment, marked by
                            // the participant-session join class id.
                            foreach (var whole_line in LineItems.Where(x => x.InvoiceLineItemJoinParentSystemClassID == new ExtendedCareParticipantJoinExtendedCareSession().GetSystemClassId() && !x.InvoiceLineItemJoinID.HasValue))
                            {
                                var queryMod = new QueryModifier();
                                queryMod.AddColumnFilter(new ColumnFilter("ExtendedCareSessionID", typeof(Guid).FullName, whole_line.ExtendedCareSessionID.ToString()));
                                // Looks up this participant's enrollment in the row's session by
                                // filtering on ExtendedCareSessionID. The first match is used.
                                var ecpjecs = ExtendedCareParticipantJoinExtendedCareSession.App.GetByExtendedCareParticipantID(whole_line.ExtendedCareParticipantID, queryMod).FirstOrDefault();
                                if (ecpjecs == null)
                                {
                                }
                                else
                                {
                                    var icljecs = InvoiceLineItemJoin.App.GetByParentID(ecpjecs.ExtendedCareParticipantJoinExtendedCareSessionID, null).FirstOrDefault();
                                    // An existing invoice join on this enrollment means the
                                    // session charge was already billed, so no second join is
                                    // made.
                                    if (icljecs != null)
                                    {
                                        // Already billed for this
                                        // Skip This one
                                    }                                
                                    else
                                    {
                                        // Finds the dictionary key whose value is this row's
                                        // session, then the new line item with that id. Each
                                        // session got exactly one line above, so this always
                                        // resolves to that line.
                                        var iccorresponding_line_item = new_line_items.Where(x => x.InvoiceLineItemID == invoice_line_item_extended_care_session.Where(y => y.Value == whole_line.ExtendedCareSessionID).Select(z => z.Key).FirstOrDefault()).FirstOrDefault();
                                        var associated_new_invoice_line_item_join = InvoiceLineItemJoin.App.NewWithInvoiceLineItemID(iccorresponding_line_item.InvoiceLineItemID);
                                        associated_new_invoice_line_item_join.ParentID = ecpjecs.ExtendedCareParticipantJoinExtendedCareSessionID;
                                        associated_new_invoice_line_item_join.ParentSystemClassID = ecpjecs.GetSystemClassId();
                                        // The join stores this row's own rounded amounts. Its
                                        // Total is LineTotal, that is Charge plus OvertimeCharge
                                        // plus Fees.
                                        associated_new_invoice_line_item_join.Fees = whole_line.Fees.RoundForMoney();
                                        associated_new_invoice_line_item_join.Overtime = whole_line.OvertimeCharge.RoundForMoney();
                                        associated_new_invoice_line_item_join.Total = whole_line.LineTotal.RoundForMoney();
                                        associated_new_invoice_line_item_join.Charges = whole_line.Charge.RoundForMoney();
                                        var _sb = new StringBuilder();
                                        _sb.AppendFormat("Charge is for a Whole Session Charge<br/>");
                                        associated_new_invoice_line_item_join.Description = _sb.ToString();

                                        results += InvoiceLineItemJoin.App.Update(associated_new_invoice_line_item_join);
                                    }
                                }
                            }
                            #endregion
                            #region Signups Join
                            // Each un-invoiced signup row gets its own join to its session's
                            // invoice line, with the signup id as parent.
                            foreach (var esi_line in LineItems.Where(x => !x.InvoiceLineItemJoinID.HasValue && x.InvoiceLineItemJoinParentSystemClassID == new ExtendedCareSignup().GetSystemClassId()))
                            {
                                var iccorresponding_line_item = new_line_items.Where(x => x.InvoiceLineItemID == invoice_line_item_extended_care_session.Where(y => y.Value == esi_line.ExtendedCareSessionID).Select(z => z.Key).FirstOrDefault()).FirstOrDefault();
                                var associated_new_invoice_line_item_join = InvoiceLineItemJoin.App.NewWithInvoiceLineItemID(iccorresponding_line_item.InvoiceLineItemID);
                                associated_new_invoice_line_item_join.ParentID = esi_line.ExtendedCareSignupID;
                                associated_new_invoice_line_item_join.Fees = esi_line.Fees.RoundForMoney();
                                associated_new_invoice_line_item_join.Overtime = esi_line.OvertimeCharge.RoundForMoney();
                                associated_new_invoice_line_item_join.Total = esi_line.LineTotal.RoundForMoney();
                                associated_new_invoice_line_item_join.Charges = esi_line.Charge.RoundForMoney();
                                
                                associated_new_invoice_line_item_join.ParentSystemClassID = new ExtendedCareSignup().GetSystemClassId();

                                // The description lists only the recorded details that are
                                // present, each ending in an HTML break.
                                var sb = new StringBuilder();
                                if (!string.IsNullOrEmpty(esi_line.AttendanceType))
                                    sb.AppendFormat("Recorded Status: {0}<br/>",
                                        ExtendedCareAttendanceTypePicklist.GetDisplay(esi_line.AttendanceType));
                                if (esi_line.RecorededCheckInDateTime.HasValue)
                                    sb.AppendFormat("Recorded Check In Time: {0:d}<br/>", esi_line.RecorededCheckInDateTime);
                                if (esi_line.RecordedCheckOutDateTime.HasValue)
                                    sb.AppendFormat("Recorded Check Out Time: {0:d}<br/>", esi_line.RecordedCheckOutDateTime);
                                if (!string.IsNullOrEmpty(esi_line.CheckedOutBy))
                                    sb.AppendFormat("Checked Out By: {0}<br/>", esi_line.CheckedOutBy);
                                // Flags any positive overtime so the overtime amount on the join
                                // can be explained.
                                if (esi_line.OvertimeCharge > 0)
                                    sb.Append("Includes an Overtime Charge<br/>");
                                associated_new_invoice_line_item_join.Description = sb.ToString();
                                results += InvoiceLineItemJoin.App.Update(associated_new_invoice_line_item_join);
                            }
                            #endregion
                        }
                        // One schedule covers the full invoice amount due on the raw DueDate
                        // string. Its reminder lead time comes from the PaymentReminderDays client
                        // setting.
                        if (results.WasSuccessful)
                        {
                            var schedule = PaymentSchedule.App.NewWithInvoiceID(invoice.InvoiceID);
                            schedule.PaymentDueDate = DueDate;
                            schedule.AmountDue = invoice.Amount;
                            schedule.NotifyDaysBefore = ClientSettingBase<int, PaymentReminderDays>.GetValue();
                            results += PaymentSchedule.App.Update(schedule);
                        }
                        if (results.WasSuccessful)
                        {
                            // The format uses only slots 1 and 2, so the message becomes
                            // "Generated Invoice: number for name". ProcessBulkGenerateInvoices
                            // then joins these per-person messages.
                            results.Message = string.Format("Generated Invoice: {1} for {2}"
                                , results.Message, invoice.InvoiceNumber, sample.Name);
                        }

                        // A pending card transaction is finalized only when everything before it
                        // succeeded, and voided otherwise. The finalize result is merged too, so a
                        // failed finalize also prevents the commit.
                        if (finalizeAuthNetTransactionPayload != null)
                        {
                            if (results.WasSuccessful)
                            {
                                results += Payment.App.FinalizeAuthnetTransaction(finalizeAuthNetTransactionPayload);
                            }
                            else
                            {
                                results += Payment.App.VoidAuthnetTransaction(finalizeAuthNetTransactionPayload);
                            }
                        }

                        // Completing the scope is the last step. Any failed result above leaves it
                        // uncompleted.
                        if (results.WasSuccessful)
                            ts.Complete();
                    }
                }
                return results;
            }
        }

        #region	READ METHODS

        #region Extended Care Session  
        public Guid ExtendedCareSessionID { get; set; }
        public Guid ExtendedCareSignupID { get; set; }
        public Guid ExtendedCareParticipantID { get; set; }
        /// <summary>
        /// A value means this row is already joined to an invoice line item. GenerateInvoice drops
        /// such rows.
        /// </summary>
        public Guid? InvoiceLineItemJoinID { get; set; }
        /// <summary>
        /// Decides which join loop in GenerateInvoice handles the row: the participant-session join
        /// class or the signup class.
        /// </summary>
        public int InvoiceLineItemJoinParentSystemClassID { get; set; }
        public string ExtendedCareSessionTitle { get; set; }
        #endregion

        #region Occurrence
        public string AttendanceType { get; set; }
        public DateTime? RecorededCheckInDateTime { get; set; } //CheckedInTime
        public DateTime? RecordedCheckOutDateTime { get; set; } //CheckedOutTime
        /// <summary>
        /// The billing window chosen by AddDateTimeInfo from the raw, non-normalized times. It
        /// stays null unless both check-in and check-out exist. AddBillingCharge later rounds the
        /// check-out up to a whole minute.
        /// </summary>
        public DateTime? BillingCheckInDateTime { get; set; }
        public DateTime? BillingCheckOutDateTime { get; set; }
        
            public DateTime OccurrenceBeginDateTime { get; set; }
            public DateTime OccurrenceEndDateTime { get; set; }

        
        public Guid OccuranceID { get; set; }
        #endregion
            
        #region PerValue and PerType
        public decimal PerValue { get; set; }
        public string PerType { get; set; }
        public decimal OvertimePerValue { get; set; }
        public string OvertimePerType { get; set; }
        #endregion

        #region Calculated Fees etc.
        public decimal Charge { get; set; }
        public string Description { get; set; }
        public decimal OvertimeCharge { get; set; }
        public string OvertimeDescription { get; set; }
        public decimal Fees { get; set; }
        public string FeesDescription { get; set; }
        /// <summary>
        /// Computed on every read, so it always reflects the current Charge, OvertimeCharge and
        /// Fees.
        /// </summary>
        public decimal LineTotal { get { return Charge + OvertimeCharge + Fees; } }
        #endregion

        #region Already Invoiced So Far
        public decimal Invoiced { get; set; }
        /// <summary>
        /// Summed per session by GenerateInvoice to form each invoice line's rate.
        /// </summary>
        public decimal NotInvoiced { get; set; }
        public decimal AllLineTotal { get; set; }

        // FAUX INCLUSION
        public DateTime BillingBeginDate { get; set; }
        public DateTime BillingEndDate { get; set; }
        public string Name { get; set; }
        public string SelectedDateRangeForDisplay { get; set; }
        public string AttendanceTypeForDisplay { get; set; }
        public decimal AllChargeTotal { get; set; }
        public decimal AllFeeTotal { get; set; }
        public decimal AllOvertimeTotal { get; set; }
        public decimal AllInvoiced { get; set; }
        /// <summary>
        /// Used as the invoice total when this row is the first in the list.
        /// </summary>
        public decimal AllNotInvoiced { get; set; }
        public Guid PersonID { get; set; }
        /// <summary>
        /// Grows by a session's per-session rate only the first time AddBillingCharge sees that
        /// session in the shared set.
        /// </summary>
        public decimal WholeSessionCharge { get; set; }
        public decimal WholeSessionJustThisLineCharge { get; set; }
        public string WholeSessionDescription { get; set; }
        public bool IsWholeSession { get; set; }
        public string CheckedOutBy { get; set; }
        /// <summary>
        /// Parsed by AddDateTimeInfo and forced to at least 1 when missing, unparsable or zero,
        /// because AddBillingCharge divides by it.
        /// </summary>
        public int CheckOutRoundingMinutes { get; set; }
        public int OvertimeRoundingMinutes { get; set; }
        /// <summary>
        /// Rounded minutes from the last per-hour or per-minute calculation.
        /// </summary>
        public int BillableMinutes { get; set; }
        public decimal StillDue { get; set; }
        public string SignupModelCode { get; set; }
        public Guid? WholeSessionInvoiceLineItemJoinID { get; set; }
        public decimal WholeSessionInvoiced { get; set; }
        public decimal WholeSessionNotInvoiced { get; set; }
        public string RatePerType { get; set; }
        #endregion
        #endregion

        #region	CALCULATION METHODS

        /// <summary>
        /// Copies identifiers and attendance from the query row, converts recorded times to the
        /// client time zone, and derives the billing window. The early returns leave the billing
        /// window null and the rounding minutes untouched.
        /// </summary>
        public void AddDateTimeInfo(ExtendedCareBillingQueryResultShape result)
        {
            AttendanceType = result.AttendanceType;
            OccurrenceBeginDateTime = result.OccurrenceBeginTime;
            OccurrenceEndDateTime = result.OccurrenceEndTime;
            OccuranceID = result.OccurrenceID;
            ExtendedCareParticipantID = result.ExtendedCareParticipantID;
            ExtendedCareSessionID = result.ExtendedCareSessionID;
            ExtendedCareSignupID = result.ExtendedCareSignupID;
            if (result.CheckedInTime.HasValue)
                RecorededCheckInDateTime = result.CheckedInTime.Value.NormalizeToClientTimezone();
            if (result.CheckedOutTime.HasValue)
                RecordedCheckOutDateTime = result.CheckedOutTime.Value.NormalizeToClientTimezone();


            // Reset first so that a row reused for another result does not keep an older window.
            BillingCheckInDateTime = null; ;
            BillingCheckOutDateTime = null; ;
            // Without a check-in there is nothing to bill by time.
            if (!result.CheckedInTime.HasValue)
                return;

            DateTime? BillingBeginTime = null;
            // CHECKED_IN_TIME bills from the check-in. OCCURRENCE_START_TIME or an empty rule
            // bills from the scheduled start. Any other value leaves the begin time null.
            if (result.BillingBeginTime == "CHECKED_IN_TIME")
                BillingBeginTime = result.CheckedInTime.Value;
            else if (result.BillingBeginTime == "OCCURRENCE_START_TIME" || string.IsNullOrEmpty(result.BillingBeginTime))
                BillingBeginTime = result.OccurrenceBeginTime;

            // Without a check-out the window stays null.
            if (!result.CheckedOutTime.HasValue)
                return;

            DateTime? BillingEndTime = null;
            // The check-out time is capped at the occurrence end. For example, an 18:00 end with a
            // pickup at 18:20 bills until 18:00, and the extra time is left to AddOvertimeCharge.
            if (result.BillingEndTime == "CHECKED_OUT_TIME" || string.IsNullOrEmpty(result.BillingEndTime))
            {
                if (result.CheckedOutTime.Value > result.OccurrenceEndTime)
                    BillingEndTime = result.OccurrenceEndTime;
                else
                    BillingEndTime = result.CheckedOutTime.Value;
            }
            else if (result.BillingEndTime == "OCCURRENCE_END_TIME")
                BillingEndTime = result.OccurrenceEndTime;

            // A missing, unparsable or zero setting becomes 1, meaning no rounding beyond whole
            // minutes.
            int _tempCheckOutRoundingMinutes = 1;
            if (!string.IsNullOrEmpty(result.CheckoutRoundingMinutes))
            {
                if (!int.TryParse(result.CheckoutRoundingMinutes, out _tempCheckOutRoundingMinutes))
                {
                    _tempCheckOutRoundingMinutes = 1;
                }
            }
            if (_tempCheckOutRoundingMinutes == 0) _tempCheckOutRoundingMinutes = 1; 
            CheckOutRoundingMinutes = _tempCheckOutRoundingMinutes;

            int _tempOvertimeRoundingMinutes = 1;
            if (!string.IsNullOrEmpty(result.OvertimeCheckoutRoundingMinutes))
            {
                if (!int.TryParse(result.OvertimeCheckoutRoundingMinutes, out _tempOvertimeRoundingMinutes))
                {
                    _tempOvertimeRoundingMinutes = 1;
                }
            }
            if (_tempOvertimeRoundingMinutes == 0) _tempOvertimeRoundingMinutes = 1; 
            OvertimeRoundingMinutes = _tempOvertimeRoundingMinutes;

            int _tempMinimumRequiredOccurrences = 0;
            if (!string.IsNullOrEmpty(result.MinimumOccurrencesRequired))
            {
                if(int.TryParse(result.MinimumOccurrencesRequired, out _tempMinimumRequiredOccurrences))
                { }
            }

            // The window is assigned only here, so it is set only when both check-in and check-out
            // are present.
            BillingCheckInDateTime = BillingBeginTime;
            BillingCheckOutDateTime = BillingEndTime;

        }




        /// <summary>
        /// Adds the charge for this line according to the rate type
        /// (per hour, per minute, per occurrence or per session)
        /// </summary>
        /// <param name="result"></param>
        /// <param name="WholeSessionSet"></param>
        /// <returns></returns>
        public bool AddBillingCharge(ExtendedCareBillingQueryResultShape result, HashSet<Guid> WholeSessionSet)
        {
            // Returns true only when this call added a not-yet-seen, not-yet-invoiced session's
            // rate to WholeSessionCharge.
            bool AddedAnyWholeSessionRate = false;
            decimal _tempPerValue;

            _tempPerValue = 0.0m;
            // A missing, unparsable or zero rate returns false right away. PerValue, Charge and
            // the ids set at the end are left unchanged.
            if (!string.IsNullOrEmpty(result.RatePerValue))
            {
                if (!decimal.TryParse(result.RatePerValue, out _tempPerValue) || _tempPerValue == 0)
                    return AddedAnyWholeSessionRate;
            }
            else
            {
                return AddedAnyWholeSessionRate;
            }
            PerValue = _tempPerValue;


            // Parsed as a minimum number of billed minutes. A value that cannot be parsed gives 0,
            // which is no minimum.
            int AllowableExtraMinutes = 0;
            if (!string.IsNullOrEmpty(result.BillingMinimumMinutsPerSession))
            {
                int.TryParse(result.BillingMinimumMinutsPerSession, out AllowableExtraMinutes);
            }

            // A time-based charge needs an attendance type that counts for billing and a complete
            // billing window.
            if (ExtendedCareAttendanceTypePicklist.CountForBilling(AttendanceType)
                && BillingCheckInDateTime.HasValue &&
                BillingCheckOutDateTime.HasValue)
            {
                // BillingCheckOutDateTime is overwritten with the adjusted value. On a repeat call
                // the seconds are already zero, so no second minute is added.
                var seconds = BillingCheckOutDateTime.Value.Second;
                var un_rounded_date = new DateTime(
                          BillingCheckOutDateTime.Value.Year,
                          BillingCheckOutDateTime.Value.Month,
                          BillingCheckOutDateTime.Value.Day,
                          BillingCheckOutDateTime.Value.Hour,
                          BillingCheckOutDateTime.Value.Minute,
                          0);
                if (seconds > 0)
                    un_rounded_date = un_rounded_date.AddMinutes(1);
                BillingCheckOutDateTime = un_rounded_date;
                //Round up to the next full minute: the seconds are dropped,
                //and if there were any, a minute is added.

                if (result.RatePerType == "PER_HOUR")
                {
                    // Example: check-in 15:00 and check-out 16:47:30 rounds up to 16:48, giving
                    // 108 minutes. With 15-minute rounding, 7.2 steps round to 7, so 105 minutes.
                    // That is 1.75 hours at 10.00 per hour, which is 17.50. Math.Round on decimal
                    // rounds halves to even, so 6.5 steps become 6.
                    decimal minutes = Convert.ToDecimal((BillingCheckOutDateTime.Value
                       - BillingCheckInDateTime.Value).TotalMinutes);
                    if (AllowableExtraMinutes > minutes)
                        minutes = AllowableExtraMinutes;
                    minutes = (Math.Round(minutes / CheckOutRoundingMinutes)) * CheckOutRoundingMinutes;
                    BillableMinutes = Convert.ToInt32(minutes);
                    var hours = BillableMinutes / 60;
                    var _unty = BillableMinutes % 60;
                    var hourpercent = minutes / 60;
                    Charge = hourpercent * PerValue;
                    Description = string.Format("Rate of {0:C} per hour. {1} hours {2} minutes billable", PerValue, hours, _unty);
                }
                else if (result.RatePerType == "PER_MINUTE")
                {
                    // Same minute rounding as per hour, priced per minute. For example, 105
                    // minutes at 0.20 is 21.00.
                    decimal minutes = Convert.ToDecimal((BillingCheckOutDateTime.Value
                       - BillingCheckInDateTime.Value).TotalMinutes);
                    if (AllowableExtraMinutes > minutes)
                        minutes = AllowableExtraMinutes;
                    minutes = (Math.Round(minutes / CheckOutRoundingMinutes)) * CheckOutRoundingMinutes;
                    BillableMinutes = Convert.ToInt32(minutes);
                    var hours = BillableMinutes / 60;
                    var _unty = BillableMinutes % 60;
                    Charge = minutes * PerValue;
                    Description = string.Format("Rate of {0:C} per minute. {1} hours {2} minutes billable", PerValue, hours, _unty);
                }
                else if (result.RatePerType == "PER_OCCURRENCE")
                {
                    // A flat charge per occurrence, whatever the times.
                    Charge = _tempPerValue;
                    Description = string.Format("{0:C} charged for entire day", _tempPerValue);
                }
                else if (result.RatePerType == "PER_SESSION")
                {
                    // Per-session pricing puts no charge on this row. The session rate goes to
                    // WholeSessionCharge only the first time the session appears in the caller's
                    // shared set, and only if the session has no invoice join yet. The caller must
                    // pass the same set for every row of the person.
                    WholeSessionJustThisLineCharge = _tempPerValue;
                    if (!WholeSessionSet.Contains(result.ExtendedCareSessionID)
                        && !result.WholeSessionInvoiceLineItemJoinID.HasValue
                        )
                    {
                        WholeSessionSet.Add(result.ExtendedCareSessionID);
                        WholeSessionCharge += _tempPerValue;
                        var es = ExtendedCareSession.App.Get(result.ExtendedCareSessionID);
                        if (string.IsNullOrEmpty(WholeSessionDescription))
                            WholeSessionDescription = string.Format("{0:C} charged for entire Session {1}", _tempPerValue, es.Title);
                        else
                            WholeSessionDescription = string.Format("{0}, {1:C} charged for entire Session {2}", WholeSessionDescription, _tempPerValue, es.Title);
                        AddedAnyWholeSessionRate = true;
                    }
                    Charge = 0.0m;
                    Description = string.Format("{0:C} charged for entire Session", _tempPerValue);
                }

                // Rounds whichever charge the branch above set. Unrecognized rate types leave
                // Charge unchanged.
                Charge = Charge.RoundForMoney();
            }

            // These ids are set only when a usable rate was parsed.
            ExtendedCareSessionID = result.ExtendedCareSessionID;
            ExtendedCareSignupID = result.ExtendedCareSignupID;
            return AddedAnyWholeSessionRate;
        }
        /// <summary>
        /// Rounds to the nearest multiple of the interval
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="interval"></param>
        /// <returns></returns>
        private static DateTime DateTimeRound(DateTime dateTime, TimeSpan interval)
        {
            // A zero interval returns the input unchanged.
            if (interval.Ticks == 0)
                return dateTime;
            // Half the interval, rounded up for odd tick counts.
            long halfIntervalTicks = ((interval.Ticks + 1) >> 1);
            // Example with 15 minutes: 10:07:30 becomes 10:15 and 10:07:29 becomes 10:00.
            // Multiples are counted from tick zero, which lines up with the clock for intervals
            // that divide an hour.
            return dateTime.AddTicks(halfIntervalTicks - ((dateTime.Ticks + halfIntervalTicks) % interval.Ticks));
        }

        /// <summary>
        /// Charges for pickup after the occurrence end. It uses the raw check-out time, not the
        /// billing window that AddDateTimeInfo caps at the end.
        /// </summary>
        public void AddOvertimeCharge(ExtendedCareBillingQueryResultShape result)
        {
            // A missing or unparsable rate becomes 0, and no overtime is charged.
            decimal _tempOvertimePerValue = 0.0m;
            if (!string.IsNullOrEmpty(result.OvertimeRatePerValue))
            {
                if (!decimal.TryParse(result.OvertimeRatePerValue, out _tempOvertimePerValue))
                    _tempOvertimePerValue = 0.0m;
            }
            OvertimePerValue = _tempOvertimePerValue;

            // Overtime needs a positive rate and a recorded check-out.
            if (OvertimePerValue > 0
                && result.CheckedOutTime.HasValue)
            {
                // TryParse gives 0 for null, empty or bad text, and that 0 is then forced to 1.
                int _tempOvertimeRoundingMinutes = 1;
                int.TryParse(result.OvertimeCheckoutRoundingMinutes, out _tempOvertimeRoundingMinutes);
                if (_tempOvertimeRoundingMinutes == 0) _tempOvertimeRoundingMinutes = 1;

                var _temCheckOutTime = result.CheckedOutTime.Value;

                // Only a check-out strictly after the occurrence end counts. Rate types other than
                // the three below leave OvertimeCharge unchanged.
                if (result.OccurrenceEndTime < _temCheckOutTime)
                {
                    
                    OvertimePerType = result.OvertimeRatePerType;
                    if (OvertimePerType == "PER_HOUR")
                    {
                        // Example: 20 minutes late with 15-minute rounding gives 1.33 steps,
                        // rounded to 1, so 15 minutes or 0.25 hours. At 40.00 per hour that is
                        // 10.00. The amount is not money-rounded here; the joins round it.
                        decimal alloted_overtime = Convert.ToDecimal((_temCheckOutTime - result.OccurrenceEndTime).TotalHours);
                        alloted_overtime = (Math.Round(alloted_overtime * 60 / _tempOvertimeRoundingMinutes)) * _tempOvertimeRoundingMinutes / 60m;
                        OvertimeCharge = alloted_overtime * OvertimePerValue;
                        OvertimeDescription = string.Format
                            ("Overtime Fee of {0:C} charged for pickup {1} hours past end time of {2} at a rate of {3} per {4}"
                            , OvertimeCharge
                            , alloted_overtime
                            , result.OccurrenceEndTime.NormalizeToClientTimezone().ToShortTimeString()
                            , OvertimePerValue
                            , OvertimePerType);
                    }
                    else if (OvertimePerType == "PER_MINUTE")
                    {
                        // Example: 22 minutes late with 5-minute rounding gives 4.4 steps, rounded
                        // to 4, so 20 minutes. At 1.00 per minute that is 20.00.
                        decimal alloted_overtime = Convert.ToDecimal((_temCheckOutTime - result.OccurrenceEndTime).TotalMinutes);
                        alloted_overtime = (Math.Round(alloted_overtime / _tempOvertimeRoundingMinutes)) * _tempOvertimeRoundingMinutes;
                        OvertimeCharge = alloted_overtime * OvertimePerValue;
                        OvertimeDescription = string.Format
                            ("Overtime Fee of {0:C} charged for pickup {1} minutes past end time of {2} at a rate of {3} per {4}"
                            , OvertimeCharge
                            , alloted_overtime
                            , result.OccurrenceEndTime.NormalizeToClientTimezone().ToShortTimeString()
                            , OvertimePerValue
                            , OvertimePerType);
                    }
                    else if (OvertimePerType == "PER_OCCURRENCE")
                    {
                        // One flat fee however late the pickup.
                        OvertimeCharge = OvertimePerValue;
                        OvertimeDescription = string.Format
                            ("Overtime Fee of {0:C} charged for pickup after {1}"
                            , OvertimeCharge
                            , result.OccurrenceEndTime.NormalizeToClientTimezone().ToShortTimeString());
                    }
                }
            }
        }

        /// <summary>
        /// Sets cancellation or no-show fees from the attendance type and the fee settings. Only
        /// the opt-out and no-show cases change Fees.
        /// </summary>
        public void AddOptOutCharge(ExtendedCareBillingQueryResultShape result)
        {
            AttendanceType = result.AttendanceType;
            // A signup still marked SIGNED_UP whose occurrence ended on or before today's UTC
            // midnight is treated as a no-show.
            if (result.OccurrenceEndTime <= DateTime.UtcNow.Date && result.AttendanceType == "SIGNED_UP")
            {
                AttendanceType = "NO_SHOW";
            }
            // Tests the original attendance type, so a signup converted to no-show above falls to
            // the no-show branch.
            if (result.AttendanceType == "OPT_OUT")
            {
                // An opt-out with no recorded time gets no fee.
                if (!result.OptOutDateTime.HasValue) return;

                // Minutes between the opt-out and the occurrence start. The value is negative when
                // the opt-out came after the start.
                double MinutesLeftBeforeOccurrence = (result.OccurrenceBeginTime - result.OptOutDateTime.Value).TotalMinutes;
                Tuple<string, int, decimal>[] fee_tuple_array_of_doom = null;
                
                var number_of_fees = 0;
                //Opt Out Cut Off and Fee
                int optout_cutoff_minutes = 0;
                decimal optout_fee = 0.0m;
                bool optoutfee = false;
                // Each tier counts only when both its cutoff and its fee parse. number_of_fees
                // sizes the band table.
                if (!string.IsNullOrEmpty(result.OptOutCutOffMinutes) && !string.IsNullOrEmpty(result.OptOutFee))
                {
                    if (int.TryParse(result.OptOutCutOffMinutes, out optout_cutoff_minutes))
                    {
                        if (decimal.TryParse(result.OptOutFee, out optout_fee))
                        {
                            optoutfee = true;
                            number_of_fees++;
                        }
                    }
                }
                
                //Early Cancelation Cut Off and Fee
                int early_cancel_cutoff_minutes = 0;
                decimal early_cancel_fee = 0.0m;
                bool earlyfee = false;
                if (!string.IsNullOrEmpty(result.EarlyCancelationCutOffMinutes) && !string.IsNullOrEmpty(result.EarlyCancelationFee))
                {
                    if (int.TryParse(result.EarlyCancelationCutOffMinutes, out early_cancel_cutoff_minutes))
                    {
                        if (decimal.TryParse(result.EarlyCancelationFee, out early_cancel_fee))
                        {
                            earlyfee = true;
                            number_of_fees++;
                        }
                    }
                }

                //Last Minute Cancel Cut Off and Fee
                int lastminute_cancel_cutoff_minutes = 0;
                decimal lastminute_cancel_fee = 0.0m;
                bool lastminutefee = false;
                if (!string.IsNullOrEmpty(result.LastMinuteCancellationCutOffMinutes) && !string.IsNullOrEmpty(result.LastMinuteCancellationCutOffMinutes))
                {
                    if (int.TryParse(result.LastMinuteCancellationCutOffMinutes, out lastminute_cancel_cutoff_minutes))
                    {
                        if (decimal.TryParse(result.LastMinuteCancellationFee, out lastminute_cancel_fee))
                        {
                            lastminutefee = true;
                            number_of_fees++;
                        }
                    }
                }

                //No show fee
                decimal no_show_fee = 0.0m;
                bool noshowfee = false;
                // The no-show fee takes no part in the tier count. It only sets the amount on the
                // closing band.
                if (!string.IsNullOrEmpty(result.NoShowFee))
                {
                    if (decimal.TryParse(result.NoShowFee, out no_show_fee))
                    {
                        noshowfee = true;
                    }
                    else
                        no_show_fee = 0.0m;
                }

                // With at least one tier, the table holds an unbounded top edge, the tiers in
                // order, and a closing edge at 0 minutes.
                if (number_of_fees > 0)
                {
                    //add the unbounded start and the occurrence start to the list
                    number_of_fees = number_of_fees + 2;
                    MinutesLeftBeforeOccurrence = (result.OccurrenceBeginTime - result.OptOutDateTime.Value).TotalMinutes;
                    fee_tuple_array_of_doom = new Tuple<string, int, decimal>[number_of_fees];
                    

                    int i = 0;
                    fee_tuple_array_of_doom[0] = new Tuple<string, int, decimal>("Infinity", int.MaxValue, 0.0m);
                    i++;
                    if (optoutfee)
                    {
                        fee_tuple_array_of_doom[i] = new Tuple<string, int, decimal>("OPT_OUT_CUT_OFF_MINUTES", optout_cutoff_minutes, optout_fee);
                        i++;
                    }
                    if (earlyfee)
                    {
                        fee_tuple_array_of_doom[i] = new Tuple<string, int, decimal>("EARLY_CANCELLATION_CUT_OFF_MINUTES", early_cancel_cutoff_minutes, early_cancel_fee);
                        i++;
                    }
                    if (lastminutefee)
                    {
                        fee_tuple_array_of_doom[i] = new Tuple<string, int, decimal>("LAST_MINUTE_CANCELLATION_CUT_OFF_MINUTES", lastminute_cancel_cutoff_minutes, lastminute_cancel_fee);
                        i++;
                    }
                    if (noshowfee)
                    {
                        fee_tuple_array_of_doom[i] = new Tuple<string, int, decimal>("Occurrence Start", 0, no_show_fee);
                    }
                    else
                    {
                        fee_tuple_array_of_doom[i] = new Tuple<string, int, decimal>("Occurrence Start", 0, 0.0m);
                    }

                    // Bands lie between neighbouring cutoffs, and they only work when cutoffs
                    // decrease in the order opt-out, early, last-minute. Example with cutoffs 1440
                    // (5.00), 720 (10.00) and 60 (20.00): 1000 minutes left matches the 1440–720
                    // band and charges 5.00. 30 minutes left matches 60–0 and charges 20.00. 2000
                    // minutes left matches the top band and charges 0.
                    for (var x = 1; x < number_of_fees; x++)
                    {
                        if (MinutesLeftBeforeOccurrence < fee_tuple_array_of_doom[x - 1].Item2
                            && MinutesLeftBeforeOccurrence >= fee_tuple_array_of_doom[x].Item2)
                        {
                            // A zero fee still sets Fees to 0 but leaves FeesDescription as it
                            // was.
                            Fees = fee_tuple_array_of_doom[x - 1].Item3;
                            if (Fees > 0)
                                FeesDescription = string.Format("Cancellation fee of {0:C} charged", fee_tuple_array_of_doom[x - 1].Item3);
                        }
                    }
                }
           }
            else if (AttendanceType == "NO_SHOW")
            {
                // A missing or unparsable no-show fee counts as 0.
                decimal no_show_fee = 0.0m;
                if (!string.IsNullOrEmpty(result.NoShowFee))
                {
                    if (!decimal.TryParse(result.NoShowFee, out no_show_fee))
                        no_show_fee = 0.0m;
                }

                // A positive fee is charged. Otherwise Fees is set to 0 and the description
                // records that no fee was charged.
                if (no_show_fee > 0)
                {
                    Fees = no_show_fee;
                    FeesDescription = string.Format("No Show fee of {0:C}", no_show_fee);
                }
                else
                {
                    Fees = 0.0m; ;
                    FeesDescription = string.Format("No Show, No fee charged");
                }
            }
        }
        #endregion
    }
}
