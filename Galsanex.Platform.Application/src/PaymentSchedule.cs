/*
 * Stores the amounts due on given dates for one invoice and holds the logic that creates, reshapes
 * and reports on those amounts. The App class builds a new invoice's schedule by scaling another
 * invoice's remaining schedule to a new total, then fixes rounding drift on the latest rows. It
 * derives Paid, Partial, Overdue and Unpaid states by walking schedules in due-date order against
 * the total applied to the invoice. It also moves amounts between schedules through Transfer,
 * Split and Merge, and runs the payment-plan reminder query. Full adds computed, non-stored fields
 * that these methods and queries fill in. Due dates are strings, so every ordering and comparison
 * of them is by text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using System.Xml.Serialization;
using System.Transactions;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.ClientSettings;


namespace Galsanex.Platform.Application
{
    /// <summary>
    /// A PaymentSchedule is created when an Invoice is created so that a person(s) can see what is due and when
    /// </summary>
    [PaymentSchedule.CascadingDelete]
    [GenerateOrder("PaymentScheduleID", "InvoiceID", "PaymentDueDate", "NotifyDaysBefore", "AmountDue", "Note")]
    public partial class PaymentSchedule : GalsanexPlatformObject<PaymentSchedule, tw_PaymentSchedule>, IFilterable
    {
        /// <summary>
        /// New rows get a fresh Guid key. CalculateNewSchedules takes this id from App.New, so its
        /// preview rows already carry the key they are saved under.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.Guid)]
        [IsRequired]
        [NiceName("Payment Schedule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public Guid PaymentScheduleID { get; set; }
        /// <summary>
        /// Required link to the owning invoice. GetByInvoiceID, the status methods and Transfer's
        /// same-invoice check all match rows on this value.
        /// </summary>
        [ForeignKey(typeof(Invoice), "InvoiceNumber", "InvoiceTitle", "Invoice")]
        [IsRequired]
        [NiceName("Invoice")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(Invoice.InvoicePickList),
                                                                                                        Mode = PicklistMode.ModalPopupAdd)]
        public Guid InvoiceID { get; set; }
        /// <summary>
        /// The due date is kept as text. OrderBy, the reminder query's CompareTo and the DueToday
        /// equality check all compare the raw string, so running totals follow the text order of
        /// the stored values.
        /// </summary>
        [IsRequired]
        [NiceName("Payment Due Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.DateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeFull)]
        [ManagedDate]
        [Searchable]
        public string PaymentDueDate { get; set; }
        /// <summary>
        /// Reminder lead time. AddPaymentScheduleToInvoice, and Split when no value is passed, fill
        /// it from the PaymentReminderDays client setting.
        /// </summary>
        [IsRequired]
        [NiceName("Notify Days Before")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public int NotifyDaysBefore { get; set; }
        /// <summary>
        /// The amount is negative for credit memos. CalculateNewSchedules negates every row when
        /// IsCreditMemo is set, and NewFromInvoice rejects rows whose sign does not match the
        /// invoice.
        /// </summary>
        [IsRequired]
        [NiceName("Amount Due")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money AmountDue}}")]
        public decimal AmountDue { get; set; }
        /// <summary>
        /// Optional text of at most 200 characters, empty by default. The schedule picklist uses it
        /// both as the label and as the sort column.
        /// </summary>
        [NiceName("Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(200), Searchable, NewValue("")]
        public string Note { get; set; }
        [IsRequired]
        [NiceName("Created"), Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeFull)]
        public DateTime Created { get; set; }
        [NiceName("Created By"), Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? CreatedBy { get; set; }
        [IsRequired]
        [NiceName("Modified"), Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DateTime)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTimeFull)]
        public DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public Guid? ModifiedBy { get; set; }
        /// <summary>
        /// Text date of the last reminder, empty by default. The reminder query passes it through
        /// unchanged so callers can tell whether a reminder was already sent.
        /// </summary>
        [NiceName("Last Reminded Date"), Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50), NewValue("")]
        [ManagedDate]
        public string LastRemindedDate { get; set; }

        public PaymentSchedule() : base() { }
        /// <summary>
        /// Builds the entity from a stored row, as opposed to the default constructor used for new
        /// records.
        /// </summary>
        public PaymentSchedule(tw_PaymentSchedule obj) : base(obj) { }
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // Each call opens a new context with a CommandTimeout of 36000 seconds. Callers own it
            // and must dispose it.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Every read of this property creates a new context. Each use here sits in a using block
        /// so the connection is released.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            get { return new PaymentSchedule().GetDataContext() as PlatformDataContext; }
        }

        /// <summary>
        /// The given id is used as the filter on an otherwise empty modifier. The filtered
        /// search_query is counted inside the context's lifetime.
        /// </summary>
        int IFilterable.GetFilterCount(Guid FilterIDOrFilterConditionID)
        {
            QueryModifier qm = new QueryModifier();
            qm.FilterID = FilterIDOrFilterConditionID;
            using (PlatformDataContext ctx = NewDataContext)
            {
                var items = App.search_query(ctx, qm);
                var retVal = items.Apply(ctx, qm).Count();
                return retVal;
            }
        }

        /// <summary>
        /// Fixed class id for this type. The reminder query compares the same kind of value, taken
        /// from Person, with an invoice's OwnerSystemClassID.
        /// </summary>
        public override int GetSystemClassId()
        {
            return 202;
        }

        /// <summary>
        /// Name under which access to this type is checked.
        /// </summary>
        public override string SecurableName
        {
            get { return "PaymentSchedule"; }
        }

        public partial class App : GalsanexCrudApplicationLogic<PaymentSchedule, tw_PaymentSchedule, Full, Guid, App>
        {
            /// <summary>
            /// The Full rows as search_query gives them, for the queries that build on them.
            /// </summary>
            public static IQueryable<Full> search_query_full(System.Data.Linq.DataContext ctx, QueryModifier modifier = null)
            {
                return search_query(ctx, modifier);
            }

            public const string __PAID = "Paid";

            /// <summary>
            /// The InvoiceID filter is added to the caller's modifier object itself, so reusing
            /// that modifier afterwards keeps the filter.
            /// </summary>
            public static PagedResult<Full> GetByInvoiceID(Guid InvoiceID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new ColumnFilter("InvoiceID", "System.Guid", InvoiceID.ToString()));
                return App.Search(modifier);
            }

            /// <summary>
            /// Returns a new schedule with defaults and the invoice id set. Nothing is saved here,
            /// so the caller must still call Update.
            /// </summary>
            public static new PaymentSchedule NewWithInvoiceID(Guid InvoiceID)
            {
                PaymentSchedule retVal = App.New(new ParameterDictionary().AddTo("InvoiceID", InvoiceID));

                return (retVal);
            }

            /// <summary>
            /// Adds an IsARB flag to each row. It is true when at least one PaymentSubscription
            /// with ParentID equal to the schedule's invoice is not canceled (null or empty
            /// CanceledDate) and not Complete.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<tw_PaymentSchedule, object>>> AdditionalSelections(System.Data.Linq.DataContext Context)
            {
                Dictionary<string, System.Linq.Expressions.Expression<Func<tw_PaymentSchedule, object>>> retVal = new Dictionary<string, System.Linq.Expressions.Expression<Func<tw_PaymentSchedule, object>>>();
                retVal.Add("IsARB", p => (
                                                            from ds in Context.GetTable<tw_PaymentSubscription>()
                                                            where ds.ParentID == p.InvoiceID && (ds.CanceledDate == null || ds.CanceledDate == "")
                                                            where ds.Complete == false
                                                            select ds).Count() > 0);
                return retVal;
            }

            /// <summary>
            /// Builds unsaved schedule rows for a new invoice from another invoice's schedules due
            /// on or after PaymentScheduleDateChoice. Each kept row gets either its share of the
            /// old total (weighted) or an equal split, rounded, and the rounding difference is then
            /// pushed onto the latest rows. For example, old rows of 100, 100 and 200 with a new
            /// amount of 1000 give 250, 250 and 500 weighted. Unweighted, they give 333.33 each,
            /// and the 0.01 shortfall goes to the latest due row.
            /// </summary>
            public static List<Full> CalculateNewSchedules(decimal NewInvoiceAmount, Guid? NewInvoiceID, Invoice.Full CopyFromInvoice, string PaymentScheduleDateChoice, bool WeightedSchedule, decimal RoundToNearest, string RoundingChoice, bool IsCreditMemo)
            {
                List<Full> retVal = new List<Full>();
                // With no source invoice or no schedules there is nothing to copy, so the result
                // is an empty list rather than null.
                if (CopyFromInvoice == null || CopyFromInvoice.PaymentSchedules == null || CopyFromInvoice.PaymentSchedules.Count == 0) { return retVal; }
                // Only source rows due on or after the chosen date are copied. Earlier instalments
                // are dropped, and their amounts are spread over the remaining ones.
                var use_ps = (from ps in CopyFromInvoice.PaymentSchedules
                              where Extension.ToDateTime(ps.PaymentDueDate) >= Extension.ToDateTime(PaymentScheduleDateChoice)
                              select ps).ToList();
                if (use_ps == null || use_ps.Count == 0) { return retVal; }
                // The work is done on absolute values, and credit memos get their sign back at the
                // end. A zero RoundToNearest after this means plain money rounding.
                NewInvoiceAmount = Math.Abs(NewInvoiceAmount);
                RoundToNearest = Math.Abs(RoundToNearest);
                var sum_of_existing_payments = use_ps.Sum(x => x.AmountDue);

                // Maps each source id to its rounded share of the new amount. When RoundToNearest
                // is positive, PaymentScheduleRoundingPickList.Round applies the step and
                // RoundingChoice before money rounding. For example, a 1/3 share of 1000 with a
                // step of 5 is first rounded to a multiple of 5 as RoundingChoice directs.
                var weights = use_ps.ToDictionary(x => x.PaymentScheduleID, x => (RoundToNearest <= 0 ? (x.AmountDue / use_ps.Sum(s => s.AmountDue) * NewInvoiceAmount).RoundForMoney() : PaymentScheduleRoundingPickList.Round(x.AmountDue / use_ps.Sum(s => s.AmountDue) * NewInvoiceAmount, RoundToNearest, RoundingChoice).RoundForMoney()).RoundForMoney());

                // For an unweighted schedule every entry is overwritten with the same rounded
                // equal split, so the weighted values computed above are discarded.
                if (WeightedSchedule == false)
                {
                    decimal equal_split = (RoundToNearest <= 0 ? (NewInvoiceAmount / use_ps.Count).RoundForMoney() : PaymentScheduleRoundingPickList.Round(NewInvoiceAmount / use_ps.Count, RoundToNearest, RoundingChoice).RoundForMoney()).RoundForMoney();
                    foreach (var key in weights.Keys.ToList())
                    {
                        weights[key] = equal_split;
                    }
                }

                // The drift left by rounding. A positive value means the rows fall short of the
                // new amount, and a negative value means they exceed it.
                decimal toBeAdded = NewInvoiceAmount - weights.Sum(x => x.Value);
                int PaymentNo = 1;
                foreach (var src_ps in use_ps)
                {
                    // This share is only reported through Weighting and the explanation text. The
                    // amount itself comes from the map built above.
                    decimal weighting = WeightedSchedule ? src_ps.AmountDue / sum_of_existing_payments : ((decimal)1.0 / (decimal)use_ps.Count);
                    decimal amt = weights.Where(x => x.Key == src_ps.PaymentScheduleID).Select(x => x.Value).FirstOrDefault();
                    string ExplainString = "";
                    // Explains rows that rounding reduced to zero even though the invoice is not
                    // zero. For example, a 2% share of 100 with a step of 5 shows $2.00 rounding
                    // to $0.
                    if (amt == 0 && NewInvoiceAmount != 0)
                    {
                        if (WeightedSchedule)
                        {
                            ExplainString = $"  -  <code>Amount before rounding {weighting * NewInvoiceAmount:C2} (Weighting {weighting:P}) rounds to $0 with rounding of {RoundToNearest}</code>";
                        } else
                        {
                            ExplainString = $"  -  <code>Amount before rounding {weighting * NewInvoiceAmount:C2} rounds to $0 with rounding of {RoundToNearest}</code>";
                        }
                    }
                    // App.New supplies the new id, audit fields, note and reminder days. A missing
                    // NewInvoiceID gets a throwaway Guid, so rows for an unsaved invoice still
                    // have an invoice id.
                    var model = App.New();
                    retVal.Add(new Full()
                    {
                        AmountDue = amt,
                        MathExplain = ExplainString,
                        Weighting = weighting,
                        Created = model.Created,
                        CreatedBy = model.CreatedBy,
                        InvoiceID = NewInvoiceID ?? Guid.NewGuid(),
                        LastRemindedDate = model.LastRemindedDate,
                        Modified = model.Modified,
                        ModifiedBy = model.ModifiedBy,
                        Note = model.Note,
                        NotifyDaysBefore = model.NotifyDaysBefore,
                        PaymentDueDate = src_ps.PaymentDueDate,
                        PaymentScheduleID = model.PaymentScheduleID
                    });
                    ++PaymentNo;
                }


                // If every row rounded to zero, the whole new amount goes on the earliest due row.
                // That way the total is still carried.
                if ((retVal.Sum(x => x.AmountDue) == 0))
                {
                    var addTarget = retVal.OrderBy(x => x.PaymentDueDate).FirstOrDefault();
                    if (addTarget != null)
                    {
                        addTarget.AmountDue = NewInvoiceAmount;
                        addTarget.MathExplain = $"  -  <code>Rounding requires {Math.Abs(NewInvoiceAmount):C2} to be added from this schedule</code>";
                    }
                } else
                {
                    // Otherwise the drift is corrected from the latest due row backwards. A
                    // shortfall is added to the latest row in one step. An excess is taken from
                    // that row, and if it is larger than the row, the row drops to 0 and the rest
                    // carries to the next earlier row. For example, an excess of 30 against a
                    // latest row of 20 and an earlier row of 50 leaves 0 and 40.
                    foreach (var rrec in retVal.OrderByDescending(x => x.PaymentDueDate))
                    {
                        if (toBeAdded == 0) { break; }
                        if (toBeAdded > 0)
                        {
                            // The explanation is only shown for corrections above ten cents.
                            // Smaller adjustments clear any earlier explanation.
                            if (Math.Abs(toBeAdded) > 0.10m)
                            {
                                rrec.MathExplain = $"  -  <code>Rounding requires {Math.Abs(toBeAdded):C2} to be added from this schedule</code>";
                            } else
                            {
                                rrec.MathExplain = "";
                            }
                            rrec.AmountDue += toBeAdded;
                            break;
                        }
                        if (toBeAdded < 0)
                        {
                            if (Math.Abs(toBeAdded) <= Math.Abs(rrec.AmountDue))
                            {
                                if (Math.Abs(toBeAdded) > 0.10m)
                                {
                                    rrec.MathExplain = $"  -  <code>Rounding requires {Math.Abs(toBeAdded):C2} to be removed from this schedule</code>";
                                }
                                rrec.AmountDue += toBeAdded;
                                toBeAdded = 0;
                            } else
                            {
                                // The whole row is consumed here. NewFromInvoice later skips rows
                                // left at zero, so no record is saved for them.
                                rrec.MathExplain = $"  -  <code>Rounding requires this schedule to be removed</code>";
                                toBeAdded += rrec.AmountDue;
                                rrec.AmountDue = 0;
                            }
                        }
                    }
                }
                // Restores the negative sign for credit memos after all the positive-valued
                // rounding work.
                if (IsCreditMemo)
                {
                    retVal.ForEach(x => x.AmountDue = x.AmountDue * -1);
                }

                // Returned in due-date text order, not in the order the corrections were applied.
                return retVal.OrderBy(x => x.PaymentDueDate).ToList();
            }


            /// <summary>
            /// Computes the schedules for NewInvoice from the copied invoice and saves each nonzero
            /// row inside one read-committed transaction. The transaction is completed only if
            /// every save and sign check passed. Otherwise disposing it without Complete rolls back
            /// the rows already saved.
            /// </summary>
            public static ValidationResultCollection NewFromInvoice(Invoice NewInvoice, Guid CopyFromInvoiceID, 
                string PaymentScheduleDateChoice, bool WeightedSchedule, decimal RoundToNearest, string RoundingChoice)
            {
                using (var transaction = TransactionHelper.NewReadCommitted())
                {
                    ValidationResultCollection retVal = ValidationResultCollection.Success;
                    var old_invoice = Invoice.App.GetByWithPaymentSchedules(CopyFromInvoiceID);
                    var ps_to_insert = CalculateNewSchedules(NewInvoice.Amount, NewInvoice.InvoiceID, old_invoice, PaymentScheduleDateChoice, 
                        WeightedSchedule, RoundToNearest, RoundingChoice, NewInvoice.IsCreditMemo);

                    // Rows zeroed by the rounding correction are dropped instead of being stored
                    // as empty instalments.
                    foreach (var new_ps in ps_to_insert.Where(x => x.AmountDue != 0))
                    {
                        if (retVal.WasSuccessful == false) { break; }
                        // A normal invoice needs positive amounts and a credit memo negative ones.
                        // The first row that breaks this adds a result and stops the loop, which
                        // leaves the transaction uncompleted.
                        if ((NewInvoice.IsCreditMemo == false && new_ps.AmountDue <= 0) ||
                            (NewInvoice.IsCreditMemo == true && new_ps.AmountDue >= 0))
                        {
                            retVal.AddResult("AmountDue", $"{new_ps.AmountDue:C2} for {new_ps.PaymentDueDate} is invalid. Please Adjust payment schedule parameters");
                            break;
                        }
                        retVal += Update(new_ps);
                    }
                    if (retVal.WasSuccessful == true) { transaction.Complete(); }
                    return retVal;
                }

            }

            /// <summary>
            /// Plain search, routed through SearchFull so every caller gets Full rows.
            /// </summary>
            public static PagedResult<Full> Search(QueryModifier modifier = null)
            {
                return SearchFull(modifier);
            }

            public static PagedResult<Full> SearchFull(QueryModifier modifier = null)
            {
                // The paged result is built by Apply while the context is still open. The context
                // is disposed when the method returns.
                using (PlatformDataContext ctx = NewDataContext)
                {
                    var q = search_query_full(ctx, modifier);
                    return q.Apply(ctx, modifier);
                }
            }

            public static IQueryable<Full> BuildSearchFullForPaymentPlanReminder(PlatformDataContext ctx, QueryModifier modifier = null)
            {
                // Uses the current UTC time as the cut-off for which applied payments count.
                IQueryable<Full> q = BuildSearchFullForPaymentPlanReminder(ctx, modifier, DateTime.UtcNow);

                return q;
            }

            public static ValidationResultCollection AddPaymentScheduleToInvoice(Invoice Invoice)
            {
                // Wraps the plain invoice in Invoice.Full so both overloads share one body.
                return AddPaymentScheduleToInvoice(new Invoice.Full(Invoice));
            }
            /// <summary>
            /// Saves an invoice's schedules. If the invoice has none, a single row is created for
            /// the full invoice amount, due now, with the client's reminder days.
            /// </summary>
            public static ValidationResultCollection AddPaymentScheduleToInvoice(Invoice.Full Invoice)
            {
                ValidationResultCollection retVal = ValidationResultCollection.Success;

                // If there was no payment schedule then add the current date
                if (Invoice.PaymentSchedules == null || Invoice.PaymentSchedules.Count == 0)
                {
                    var PaymentSchedule = New();
                    PaymentSchedule.PaymentDueDate = DateTime.Now.ToProperString();
                    PaymentSchedule.NotifyDaysBefore = ClientSettingBase<int, ClientSettings.PaymentReminderDays>.GetValue();
                    PaymentSchedule.InvoiceID = Invoice.InvoiceID;
                    PaymentSchedule.AmountDue = Invoice.Amount;
                    retVal += Update(PaymentSchedule);

                    return retVal;
                }

                // Saves the existing rows in order. After the first failed save the later rows are
                // skipped, and the failure is returned.
                foreach (var ps in Invoice.PaymentSchedules)
                {
                    if (retVal.WasSuccessful)
                        retVal += Update(ps);
                }

                return retVal;
            }

            public static PagedResult<Full> GetByInvoiceIDsWithStatusIntact(PlatformDataContext ctx, List<Guid> InvoiceIDs, QueryModifier modifier = null)
            {

                var AllPaymentsByInvoice = ctx.tw_PaymentAppliedToInvoices
                    .GroupBy(p => p.InvoiceID, p => p.Amount)
                    .Select(g => new { Amount = g.Sum(), InvoiceId = g.Key });

                var RetVal = Invoice.App.Search(null).PagedData;

                return null;
                
            }

            /// <summary>
            /// Loads one invoice's schedules and marks each Paid, Partial, Overdue or Unpaid by
            /// walking them in due-date order against the total applied to the invoice. For
            /// example, with rows of 100, 100 and 100 and 150 paid, the first is Paid. The second
            /// has 50 applied and 50 remaining and is Partial unless overdue. The third has 0
            /// applied and is Unpaid or Overdue.
            /// </summary>
            public static PagedResult<Full> GetByInvoiceIDWithStatusIntact(Guid InvoiceID, QueryModifier modifier = null)
            {

                // The paid total comes from applied-payment records, not from any field on the
                // schedules.
                decimal TotalAmountPaidToInvoice = PaymentAppliedToInvoice.App.GetTotalAppliedToInvoice(InvoiceID);

                var invoiceFilter = new QueryModifier();
                invoiceFilter.AddColumnFilter(new ColumnFilter("InvoiceID", "System.Guid", InvoiceID.ToString()));
                // Only the caller's sorts are carried into the search. Filters and paging from the
                // caller are not passed on, and paging is handled at the end.
                if (modifier != null)
                {
                    if (modifier.HasSorts)
                        invoiceFilter.Sorts = modifier.Sorts;
                }

                var invoice = Invoice.App.Get(InvoiceID);

                // Today's start is taken in the client's time zone. DueToday is set only when a
                // stored due date equals this exact text.
                var TodayAtMidnight = Extension.MakeStartDate(ClientSettings.ClientSettingsHelper.ClientNow());
                string DateForIndicator = TodayAtMidnight.ToProperString();
                PagedResult<Full> retVal = Search(invoiceFilter);

                decimal RunningTotalOfPayments = 0;
                bool FoundPaymentSchedule = false;

                // Running totals follow the text order of PaymentDueDate.
                var orderby = retVal.OrderBy(x => x.PaymentDueDate);
                foreach (var instance in orderby)
                {
                    // After this step the running total holds everything due up to and including
                    // this row.
                    RunningTotalOfPayments += instance.AmountDue;
                    // If the status has not yet already been set continue, otherwise move on to the next record in the list 
                    if (TotalAmountPaidToInvoice < RunningTotalOfPayments && !invoice.IsCreditMemo || TotalAmountPaidToInvoice > RunningTotalOfPayments && invoice.IsCreditMemo)
                    {
                        if (instance.PaymentDueDate == DateForIndicator)
                            instance.DueToday = true;

                        instance.AmountAppliedTo = 0;
                        // A row counts as overdue only once its whole due day ended before today
                        // started.
                        if (Extension.MakeEndDate(instance.PaymentDueDate.ToDateTime()) < TodayAtMidnight)
                        {
                            instance.Status = "Overdue";
                            instance.Color = "red";
                            instance.Overdue = true;
                        }
                        // Only the first row not covered by the payments can receive a partial
                        // amount. The rows after it keep 0 applied.
                        if (!FoundPaymentSchedule)
                        {
                            decimal OnePaymentSchedule = RunningTotalOfPayments - TotalAmountPaidToInvoice;
                            if (OnePaymentSchedule > 0 && !invoice.IsCreditMemo || OnePaymentSchedule < 0 && invoice.IsCreditMemo)
                            {
                                FoundPaymentSchedule = true;
                                // Applied is this row's amount minus the uncovered part. In the
                                // example the second row gets 100 minus 50, which is 50.
                                instance.AmountAppliedTo = instance.AmountDue - OnePaymentSchedule;
                                instance.AmountRemaining = OnePaymentSchedule;
                                // An overdue row keeps its Overdue status even when part of it is
                                // paid. A row with nothing applied stays without Partial.
                                if (instance.Status != "Overdue" && instance.AmountAppliedTo != 0)
                                {
                                    instance.Status = "Partial";
                                    instance.Color = "blue";
                                    instance.Partial = true;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The running total is within what was paid, so this row is fully covered.
                        instance.Status = "Paid";
                        instance.AmountAppliedTo = instance.AmountDue;
                        instance.Color = "green";
                        instance.Paid = true;
                    }
                    // Rows not marked by the branches above are Unpaid.
                    if (String.IsNullOrEmpty(instance.Status))
                    {
                        instance.Status = "Unpaid";
                        instance.Unpaid = true;
                    }
                    if(instance.AmountAppliedTo == null)
                        instance.AmountAppliedTo = 0;
                    // Remaining is recomputed for every row from the applied amount, so it is also
                    // filled for Paid and Unpaid rows.
                    instance.AmountRemaining = instance.AmountDue - instance.AmountAppliedTo.GetValueOrDefault();
                }

                // Without caller sorts, the rows are ordered by due date here and paged in memory.
                // TotalRecords counts the whole invoice. With sorts, the search result is returned
                // as the search built it.
                if (modifier != null && modifier.HasPaging && !modifier.HasSorts)
                {
                    var data = retVal.OrderBy(x => x.PaymentDueDate).Skip(modifier.Paging.Start).Take(modifier.Paging.Limit).ToList();
                    retVal = new PagedResult<Full>
                    {
                        PagedData = data,
                        TotalRecords = retVal.Count()
                    };
                }
                else if (modifier == null || !modifier.HasSorts)
                {
                    var data = retVal.OrderBy(x => x.PaymentDueDate).ToList();
                    retVal = new PagedResult<Full>
                    {
                        PagedData = data,
                        TotalRecords = retVal.Count()
                    };
                }
                return retVal;
            }

            /// <summary>
            /// Sets Status and AmountAppliedTo on the given items in place, using the same
            /// running-total walk as GetByInvoiceIDWithStatusIntact. Here overdue is judged against
            /// UTC today and there is no credit-memo case. When the paid total is zero or less, no
            /// row is marked Paid, Partial or Overdue. The list is returned in its original order.
            /// </summary>
            public static List<Full> ApplyStatusTo(decimal TotalAmountPaidToInvoie, List<PaymentSchedule.Full> ScheduleItems)
            {
                decimal RunningTotalOfPayments = 0;
                bool FoundPaymentSchedule = false;
                foreach (var instance in ScheduleItems.OrderBy(x => x.PaymentDueDate))
                {
                    RunningTotalOfPayments += instance.AmountDue;
                    if (TotalAmountPaidToInvoie > 0)
                    {
                        if (TotalAmountPaidToInvoie < RunningTotalOfPayments)
                        {
                            instance.AmountAppliedTo = 0;
                            // Overdue means the due day ended before today's UTC start.
                            if (Extension.MakeEndDate(instance.PaymentDueDate.ToDateTime()) < Extension.MakeStartDate(DateTime.UtcNow))
                            {
                                instance.Status = "Overdue";
                            }
                            if (!FoundPaymentSchedule)
                            {
                                decimal OnePaymentSchedule = RunningTotalOfPayments - TotalAmountPaidToInvoie;
                                if (OnePaymentSchedule > 0)
                                {
                                    FoundPaymentSchedule = true;
                                    // The Overdue status set just above takes priority over
                                    // Partial, but the applied amount is still recorded.
                                    if (instance.Status != "Overdue")
                                        instance.Status = "Partial";
                                    instance.AmountAppliedTo = instance.AmountDue - OnePaymentSchedule;
                                }
                            }
                        }
                        else
                        {
                            instance.Status = "Paid";
                            instance.AmountAppliedTo = instance.AmountDue;
                        }
                    }
                    // Keeps any status already on the item, and fills Unpaid only when none is
                    // set.
                    if (String.IsNullOrEmpty(instance.Status))
                        instance.Status = "Unpaid";

                    if (instance.AmountAppliedTo == null)
                        instance.AmountAppliedTo = 0;
                }

                return ScheduleItems;

            }

            /// <summary>
            /// Moves an amount from one schedule of an invoice to another and deletes the source
            /// once it reaches zero. A missing schedule or a different invoice throws. A bad amount
            /// returns validation errors and changes nothing. For example, moving 40 from a 40
            /// source to a 60 target leaves the target at 100 and deletes the source.
            /// </summary>
            public static ValidationResultCollection Transfer(Guid PaymentScheduleID, Guid OtherPaymentScheduleID, decimal AmountToTransfer)
            {
                ValidationResultCollection retVal = ValidationResultCollection.Success;

                var PaymentScheduleSource = App.Get(PaymentScheduleID);

                if (PaymentScheduleSource == null)
                    throw new Exception("The payment schedule indicated in Transfer does not exist.");

                var PaymentScheduleOther = App.Get(OtherPaymentScheduleID);
                if (PaymentScheduleOther == null)
                    throw new Exception("The other payment schedule indicated in Transfer does not exist.");

                if (PaymentScheduleSource.InvoiceID != PaymentScheduleOther.InvoiceID)
                    throw new Exception("Amounts cannot be transferred between payment schedules which belong to DIFFERENT invoices!");

                // Only amounts from just above zero up to the source's full amount are moved. The
                // error results are added before any change is made.
                if (AmountToTransfer <= 0)
                    retVal += new ValidationResult { PropertyCode = "AmountToTransfer", Message = "The amount to transfer cannot be zero or less!", ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error };
                else if (AmountToTransfer > PaymentScheduleSource.AmountDue)
                    retVal += new ValidationResult { PropertyCode = "AmountToTransfer", Message = $"The amount to transfer cannot be greater than {PaymentScheduleSource.AmountDue - 1:C2}", ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Error };
                else
                {

                    PaymentScheduleOther.AmountDue += AmountToTransfer;
                    PaymentScheduleSource.AmountDue -= AmountToTransfer;

                    // The target is saved before the source, and each save adds its own result to
                    // the collection.
                    retVal += App.Update(PaymentScheduleOther);
                    retVal += App.Update(PaymentScheduleSource);

                    // A source emptied by the transfer is deleted rather than kept as a zero
                    // instalment.
                    if (PaymentScheduleSource.AmountDue == 0)
                    {
                        retVal += App.Delete(PaymentScheduleSource, true);
                    }
                }
                return retVal;

            }

            /// <summary>
            /// Splits part of a schedule into a new row due on NewDueDate, optionally moving the
            /// original to DueDate. The amount may be at most the original minus 1, so a row of 100
            /// can give up to 99.
            /// </summary>
            public static ValidationResultCollection Split(Guid PaymentScheduleID, DateTime? DueDate, DateTime NewDueDate, decimal Amount, int? ReminderDays)
            {
                ValidationResultCollection retVal = ValidationResultCollection.Success;

                var PaymentSchedule = App.Get(PaymentScheduleID);
                if (PaymentSchedule == null)
                    return ValidationResultCollection.CreateException("The payment schedule indicated does not exist!");
                if (Amount > (PaymentSchedule.AmountDue - 1))
                    return ValidationResultCollection.CreateException("The amount to transfer cannot be greater than the amount of the original schedule payment.");

                if (!ReminderDays.HasValue)
                    ReminderDays = ClientSettingBase<int, ClientSettings.PaymentReminderDays>.GetValue();
                var NewSchedule = New();
                NewSchedule.InvoiceID = PaymentSchedule.InvoiceID;
                NewSchedule.AmountDue = Amount;
                NewSchedule.NotifyDaysBefore = ReminderDays.Value;
                NewSchedule.PaymentDueDate = NewDueDate.ToProperString();
                // The new row is saved first. The original is reduced only if that save succeeded,
                // so a failed insert leaves the original amount unchanged.
                retVal += Update(NewSchedule);
                if (retVal.WasSuccessful)
                {
                    if (DueDate.HasValue)
                    {
                        PaymentSchedule.PaymentDueDate = DueDate.ToProperString();
                    }
                    PaymentSchedule.AmountDue -= Amount;
                    retVal += Update(PaymentSchedule);
                }
                return retVal;
            }

            /// <summary>
            /// Adds the amounts of the listed schedules to the target, saves the target, then
            /// deletes each listed id, all in one read-committed transaction. Listed ids that no
            /// longer exist add nothing. Exceptions become error results instead of escaping.
            /// </summary>
            public static ValidationResultCollection Merge(Guid PaymentScheduleID, DateTime? DueDate, List<Guid> PaymentScheduleToMerge)
            {
                ValidationResultCollection retVal = ValidationResultCollection.Success;
                try
                {
                    using (var transaction = TransactionHelper.NewReadCommitted())
                    {
                        var PaymentSchedule = App.Get(PaymentScheduleID);
                        // Returning here disposes the transaction without Complete, so nothing is
                        // committed.
                        if (PaymentSchedule == null) return (ValidationResultCollection.CreateException("The target payment schedule does not exist in Merge!"));
                        if (DueDate.HasValue) PaymentSchedule.PaymentDueDate = DueDate.ToProperString();

                        foreach (var psid in PaymentScheduleToMerge)
                        {
                            var ps_to_merge = App.Get(psid);

                            if (ps_to_merge != null)
                            {
                                PaymentSchedule.AmountDue += ps_to_merge.AmountDue;
                            }
                        }

                        if (retVal.WasSuccessful)
                        {
                            retVal += App.Update(PaymentSchedule);
                            if (retVal.WasSuccessful)
                            {
                                // Deletes run only after the target's new total was saved. The
                                // transaction completes only if all of them succeed.
                                foreach (var psid in PaymentScheduleToMerge) retVal += App.Delete(psid, true);
                            }
                        }

                        if (retVal.WasSuccessful) transaction.Complete();
                    }
                }
                catch (Exception ex) { retVal += ValidationResultCollection.CreateException(ex.Message); }
                return retVal;
            }

            /// <summary>
            /// The instalments of person-owned invoices on active payment plans run against a saved
            /// payment method, for the end-user payment reminders: as the offline variant, with the
            /// plan's payment profile in place of the check.
            /// </summary>
            public static IQueryable<Full> BuildSearchFullForPaymentPlanReminder(PlatformDataContext ctx, QueryModifier modifier, DateTime Now)
            {
                // Used to keep only invoices owned by a person.
                int person_scid = new Person().GetSystemClassId();
                // Rows are kept for plans that are active, not hidden and not paid offline, on
                // invoices that are not deleted and not credit memos. Policy, payment profile and
                // person are looked up with FirstOrDefault, so a missing one gives nulls that are
                // defaulted below.
                return from ps in ctx.tw_PaymentSchedules
                       join i in ctx.tw_Invoices on ps.InvoiceID equals i.InvoiceID
                       from pp in ctx.tw_PaymentPlans
                       where i.PaymentPlanID == pp.PaymentPlanID
                       where pp.Active && !pp.Hidden && !pp.IsPaidOffline && !i.Deleted && !i.IsCreditMemo && i.OwnerSystemClassID == person_scid
                       let policy = ctx.tw_PaymentPlanPolicies.Where(x => x.PaymentPlanPolicyID == pp.PaymentPlanPolicyID).FirstOrDefault()
                       let epp = ctx.tw_ExternalPaymentProfiles.Where(x => x.ExternalPaymentProfileID == pp.ExternalPaymentProfileID).FirstOrDefault()
                       let person = ctx.tw_Persons.Where(x => x.PersonID == i.OwnerID).FirstOrDefault()
                       let applied = ctx.tw_PaymentAppliedToInvoices.Where(a => a.InvoiceID == i.InvoiceID && a.Created <= Now).Sum(a => (decimal?)a.Amount) ?? 0
                       let due_through = ctx.tw_PaymentSchedules.Where(x => x.InvoiceID == i.InvoiceID && x.PaymentDueDate.CompareTo(ps.PaymentDueDate) <= 0).Sum(x => (decimal?)x.AmountDue) ?? 0
                       select new Full(ps)
                       {
                           // The initializer overwrites values copied from the row by Full(ps)
                           // with those computed in the query.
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
                           ExternalPaymentProfileID = (Guid?)epp.ExternalPaymentProfileID ?? Guid.Empty,
                           EPPTypeOfPayment = epp.TypeOfPayment,
                           EPPNickname = epp.Nickname,
                           EPPQuickIdentifier = epp.QuickIdentifier,
                           EPPSubType = epp.SubType,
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

        public class SystemFilters
        {
            public SystemFilters() { }
        }

        /// <summary>
        /// Runs before a schedule is deleted. Objects that are not schedules pass through with
        /// success.
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection retVal = ValidationResultCollection.Success;
                PaymentSchedule item = to_delete as PaymentSchedule;
                if (item == null) return retVal;

                using (var transaction = TransactionHelper.NewReadCommitted())
                {
                        // With this text left empty, no confirmation result is added, so the
                        // delete proceeds on a successful result.
                        string is_INVOICE = "";
                       
                        if (!String.IsNullOrEmpty(is_INVOICE))
                        if (retVal.WasSuccessful) retVal.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Really, Message = "Are you sure you want to delete this record?<br/><br/>" + is_INVOICE });
                    if (retVal.WasSuccessful) transaction.Complete();
                    return retVal;

                }
            }
        }

        /// <summary>
        /// Read model for schedules. It adds non-stored fields filled by search selections, the
        /// status methods, CalculateNewSchedules and the reminder query.
        /// </summary>
        [System.Xml.Serialization.XmlType("PaymentScheduleFull", Namespace = "https://schemas.example/PaymentScheduleFull")]
        public class Full : PaymentSchedule, IExtend<PaymentSchedule, PaymentSchedule.Full>
        {
            public Full() : base() { }
            /// <summary>
            /// Fills this instance from obj through ApplicationCommon.Apply. The reminder query
            /// uses this with a table row before setting its own values.
            /// </summary>
            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }
            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            [NiceName("Invoice")]
            [DataField]
            public string InvoiceTitle { get; set; }

            /// <summary>
            /// Set by GetByInvoiceIDWithStatusIntact as the amount due minus the amount applied,
            /// and by the reminder query as the uncovered part capped at AmountDue.
            /// </summary>
            public decimal? AmountRemaining { get; set; }
            /// <summary>
            /// One of Paid, Partial, Overdue or Unpaid after the status methods run.
            /// </summary>
            public string Status { get; set; }
            /// <summary>
            /// Amount of the applied payments counted against this row. The status methods replace
            /// null with 0.
            /// </summary>
            public decimal? AmountAppliedTo { get; set; }
            /// <summary>
            /// Filled from the IsARB entry of AdditionalSelections.
            /// </summary>
            public bool IsARB { get; set; }
            public DateTime PaymentAsDate { get; set; }
            /// <summary>
            /// Set to red, blue or green only by GetByInvoiceIDWithStatusIntact.
            /// </summary>
            public string Color { get; set; }
            public bool Partial { get; set; }
            public bool Unpaid { get; set; }
            public bool Outstanding { get; set; }
            public bool IsPastDue { get; set; }
            public bool Overdue { get; set; }
            public bool Paid { get; set; }

            /// <summary>
            /// Set only when the due-date text equals today's start in client time.
            /// </summary>
            public bool DueToday { get; set; }

            public string AuthNetRecurringUnits { get; set; }

            /// <summary>
            /// Guid.Empty from the reminder query when the plan has no matching profile.
            /// </summary>
            public Guid ExternalPaymentProfileID { get; set; }

            public string ExternalPaymentProfileTitle { get; set; }

            public string PersonEmailAddress { get; set; }

            public string InvoiceOwnerTitle { get; set; }

            public string PersonFirstname { get; set; }

            public string PersonLastname { get; set; }

            public Guid? PaymentPlanID { get; set; }

            public PaymentPlan.Full PaymentPlan { get; set; }

            public Guid? FamilyID { get; set; }

            public Guid PersonID { get; set; }

            public string EPPTypeOfPayment { get; set; }

            public string EPPNickname { get; set; }

            public string EPPQuickIdentifier { get; set; }

            public string EPPSubType { get; set; }

            public bool EPPLogIsError { get; set; }

            public string EPPLogSummary { get; set; }

            public string PaymentPlanPolicyNotes { get; set; }

            /// <summary>
            /// Guid.Empty from the reminder query when the plan has no matching policy.
            /// </summary>
            public Guid PaymentPlanPolicyID { get; set; }

            public decimal ProcessingFee { get; set; }

            public decimal OfflineFlatFee { get; set; }

            public decimal? OfflinePercentage { get; set; }

            public decimal CreditCardFlatFee { get; set; }

            public decimal? CreditCardPercentage { get; set; }

            public decimal ACHFlatFee { get; set; }

            public decimal? ACHPercentage { get; set; }

            public decimal InvoiceAmount { get; set; }

            public string InvoiceNumber { get; set; }

            public string InvoiceNote { get; set; }

            public string InvoiceDescription { get; set; }

            /// <summary>
            /// Invoice amount minus payments applied up to the reminder query's Now.
            /// </summary>
            public decimal InvoiceBalanceToday { get; set; }

            public decimal InvoicePaymentAmount { get; set; }

            public decimal InvoiceBalanceAfterPayment { get; set; }

            public bool InvoiceIsCreditMemo { get; set; }

            public bool InvoiceIsJalmeVo { get; set; }
            public string UpcomingPaymentDateList { get; set; }
            public string InvoiceEmailSummary { get; set; }
            public decimal InvoiceDueToday { get; set; }
            public string InvoiceThisDueDate { get; set; }
            public Guid InvoiceThisSchedulePaymentScheduleID { get; set; }
            public string InvoiceDate { get; set; }
            public decimal AmountToRun { get; set; }
            public decimal PercentForAdjust { get; set; }
            public string FamilyTitle { get; set; }
            public string PaymentPlanType { get; set; }
            public string InvoiceGridSummary { get; set; }
            public decimal TotalAppliedToInvoice { get; set; }
            public Dictionary<Guid, decimal> InvoicesAndAmounts { get; set; }
            public string CustomerProfileID { get; set; }

            public string JalmeVoCustomerProfileID { get; set; }

            public string PaymentProfileID { get; set; }
            public string JalmeVoPaymentProfileID { get; set; }

            public decimal? Previous { get; set; }
            public decimal? Future { get; set; }
            public string PaymentPlanTitle { get; set; }

            public bool IsPaidOffline { get; set; }

            /// <summary>
            /// Share used for this row in CalculateNewSchedules: the old amount over the old total
            /// when weighted, or one over the row count otherwise.
            /// </summary>
            public decimal Weighting { get; set; }

            /// <summary>
            /// HTML fragment from CalculateNewSchedules that explains rounding to zero or the
            /// amount added or removed for drift. It is empty when nothing needs explaining.
            /// </summary>
            public string MathExplain { get; set; }
        }
    }
}

namespace Galsanex.Platform.Application
{
    public partial class PaymentSchedule
    {
        /// <summary>
        /// Picklist of all schedules sorted by Note. Each is labelled by its note, with its id as
        /// the value. When nothing is found, a single "None to display" entry with a null value is
        /// returned instead.
        /// </summary>
        public class PaymentSchedulePickList : PickList
        {
            /// <returns>A list of choices to be selected</returns>
            public override List<PickListItem> GetItems(object key)
            {
                List<PickListItem> retVal = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Note");

                PagedResult<Full> paged = null;
                bool do_find = true;
                if (do_find) paged = App.Search(modifier);
                if (paged == null || paged.TotalRecords == 0)
                {
                    return new List<PickListItem>() { new PickListItem("None to display", null) };
                }
                else
                {
                    foreach (var item in paged) retVal.Add(new PickListItem(item.Note.ToString(), item.PaymentScheduleID.ToString()));
                }
                return retVal;
            }

            /// <summary>
            /// The setter ignores assignments, so the picklist always reports PaymentSchedule.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(PaymentSchedule); } set { } }
            /// <summary>
            /// View used to find schedules from this picklist.
            /// </summary>
            public override Type FinderType
            {
                get
                {
                    return typeof(Views.PaymentScheduleView);
                }
            }
        }
    }
}
