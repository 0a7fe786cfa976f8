/*
 * Defines the payment schedule record that belongs to an academic year (SuperTermID) and can be
 * linked to a payment plan policy, along with the logic around it. The record class holds the
 * persisted columns, and the App class adds lookups, an HTML summary builder and a transactional
 * copy of a schedule together with its items. The CascadingDelete class either lists or removes
 * the item rows before a schedule is deleted. The Full subclass carries joined titles and
 * calculated amounts that are filled in before BuildScheduleSummary renders them into Title. The
 * pick list turns a lead or academic year into selectable schedules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Linq;
using System.Data.Linq;
using System.Xml.Serialization;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// LeadContractPaymentSchedule Application Object
    /// </summary>
    [OrderedTrait(OrderPerParentPropertyName = "SuperTermID")]
    [LeadContractPaymentSchedule.CascadingDelete]
    public partial class LeadContractPaymentSchedule : GalsanexPlatformObject<LeadContractPaymentSchedule, Galsanex.Platform.Application.Data.tw_LeadContractPaymentSchedule>
    {
        /// <summary>
        /// Primary key; a new record gets a fresh unique identifier through NewValue, and Copy
        /// replaces it with Guid.NewGuid() so the copy never shares the key.
        /// </summary>
        [NiceName("Lead Contract Payment Schedule")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
		[Disabled]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.UNIQUEIDENTIFIER)]
        [IsRequired]
        public Guid LeadContractPaymentScheduleID { get; set; }

        /// <summary>
        /// Plain text in storage, but BuildScheduleSummary overwrites it in memory with the
        /// rendered HTML block, and Copy appends " - Copy" to it.
        /// </summary>
        [NiceName("Title")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(100)]
        [IsRequired()]
        [Searchable]
        [NewValue("")]
        public String Title { get; set; }

        /// <summary>
        /// Nullable, and BuildScheduleSummary treats null the same as 0 when it checks for fees;
        /// two decimals are allowed and negatives are permitted.
        /// </summary>
        [NiceName("Payment Schedule Fee (Flat Amount)", "Positive Number for a Fee, Negative Number for a discount ")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsNumberField(AllowDecimals = true, AllowNegatives = true, DecimalPrecision = 2)]
        [TemplateColumnDisplay(TemplateText = "{{#exists FeeAmount}}{{money FeeAmount}}{{/exists}}")]
        public Decimal? FeeAmount { get; set; }

        /// <summary>
        /// Parent key that the OrderedTrait attribute names as the grouping for Order, and the
        /// filter column used by GetBySuperTermID, GetApplicableForLead and the pick list.
        /// </summary>
        [NiceName("Academic Year")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(SuperTerm.SuperTermPickList), Mode = PicklistMode.Select)]
        [ForeignKey(typeof(SuperTerm), "Title", "SuperTermTitle", "Academic Year")]
        [IsRequired]
        public Guid SuperTermID { get; set; }

        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsRequired]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public Boolean Active { get; set; }

        /// <summary>
        /// Sort position within the academic year; GetApplicableForLead and BuildScheduleSummary
        /// both sort ascending on it.
        /// </summary>
        [NiceName("Order")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsRequired]
        public Int32 Order { get; set; }

        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsRequired]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DATETIME)]
        public DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
		[Disabled]
        public Guid? CreatedBy { get; set; }

        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsRequired]
        [Disabled]
        [NewValue(NewValue.SpecialValue.DATETIME)]
        public DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
		[Disabled]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Nullable like FeeAmount, and a null value also counts as zero when fees are checked; the
        /// display template appends a percent sign.
        /// </summary>
        [NiceName("Payment Schedule Fee (Percentage)", "Positive amount for fee. Negative amount for discount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsNumberField(true)]
        [TemplateColumnDisplay(TemplateText = "{{#exists PercentageAmount}}{{PercentageAmount}}%{{/exists}}")]
        public Decimal? PercentageAmount { get; set; }

        /// <summary>
        /// Chosen from LeadContractPaymentScheduleDiscountPickList and stored as a string of up to
        /// 50 characters; new records start empty.
        /// </summary>
        [NiceName("Percentage Applied To")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(LeadContractPaymentScheduleDiscountPickList), Mode = PicklistMode.Select)]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        public String PercentageAppliedTo { get; set; }

        [NiceName("Invoiced To JalmeVo")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsRequired]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public Boolean InvoicedToJalmeVo { get; set; }

        /// <summary>
        /// Required and not nullable, but it has no NewValue default, so new records start at the
        /// decimal default of 0.
        /// </summary>
        [NiceName("Round To Nearest")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsRequired]
        public Decimal RoundToNearest { get; set; }


        /// <summary>
        /// Optional link to a policy; AdditionalSelections reads the policy's FeeNotePublic through
        /// this relation, and GetByPaymentPlanPolicyID filters on it.
        /// </summary>
        [NiceName("Payment Plan Policy")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ForeignKey(typeof(PaymentPlanPolicy), "Title", "PaymentPlanPolicyTitle", "Payment Plan Policy")]
        [PicklistField(PicklistName = typeof(Galsanex.Platform.Application.PaymentPlanPolicy.PaymentPlanPolicyPickList), Mode = PicklistMode.Select)]
        public Guid? PaymentPlanPolicyID { get; set; }

        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [IsRequired]
        [NewValue(false)]
        [BoolDisplay("Yes", "No", "unknown")]
        public Boolean Default { get; set; }

        [NiceName("Require Tuition Insurance")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(true)]
        [BoolDisplay("Yes", "No", "unknown")]
        [IsRequired]
        public Boolean RequireTuitionInsurance { get; set; }

        /// <summary>
        /// The date is kept as a string of up to 50 characters, marked ManagedDate, and it starts
        /// empty.
        /// </summary>
        [NiceName("Tuition Insurance Due Date Override")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Galsanex.Common.Lib.Application.ManagedDate]
        [Searchable]
        [NewValue("")]
        public String TuitionInsuranceDueDateOverride { get; set; }

        public LeadContractPaymentSchedule() { }

        public LeadContractPaymentSchedule(Galsanex.Platform.Application.Data.tw_LeadContractPaymentSchedule obj) : base(obj) { }

        /// <summary>
        /// Every call creates a new PlatformDataContext on the configured connection; LINQ to SQL
        /// reads CommandTimeout in seconds, so 36000 allows ten hours per command.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new Galsanex.Platform.Application.Data.PlatformDataContext(GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Static code has no instance to call GetDataContext on, so a throwaway empty record is
        /// created just to reach it.
        /// </summary>
        protected static Galsanex.Platform.Application.Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new LeadContractPaymentSchedule().GetDataContext() as Galsanex.Platform.Application.Data.PlatformDataContext;

            }
        }

        /// <summary>
        /// Always throws, so any caller that asks this type for a system class id fails at run
        /// time.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type LeadContractPaymentSchedule does not have its SystemClassId set!");
        }

        public override string SecurableName
        {
            get
            {
                return "LeadContractPaymentSchedule";
            }
        }

        public partial class App : GalsanexCrudApplicationLogic<LeadContractPaymentSchedule, Galsanex.Platform.Application.Data.tw_LeadContractPaymentSchedule, LeadContractPaymentSchedule.Full, Guid, App>
        {
            /// <summary>
            /// The active schedules of the super term (the lead's own when none is given), in Order.
            /// </summary>
            public static List<LeadContractPaymentSchedule.Full> GetApplicableForLead(Guid LeadID, Guid? SuperTermID)
            {
                // When no academic year is given, the lead's own is used. If the lead is not
                // found, no filter is added and active schedules from every academic year are
                // returned.
                if (SuperTermID == null)
                {
                    var lead = Lead.App.Get(LeadID);
                    if (lead != null) SuperTermID = lead.SuperTermID;
                }
                var modifier = new QueryModifier();
                if (SuperTermID != null) modifier.AddColumnFilter(new ColumnFilter("SuperTermID", typeof(Guid).FullName, SuperTermID.Value.ToString()));
                // Active filtering and ordering run in memory on the page that Search returns, not
                // in the query.
                return Search(modifier).PagedData.Where(x => x.Active).OrderBy(x => x.Order).ToList();
            }

            public static PagedResult<LeadContractPaymentSchedule.Full> GetBySuperTermID(Guid SuperTermID, QueryModifier modifier = null)
            {
                // The caller's modifier is changed in place by adding the filter, so reusing that
                // modifier object later keeps the SuperTermID filter.
                modifier = modifier ?? new QueryModifier();
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("SuperTermID", typeof(Guid).FullName, SuperTermID.ToString()));
                return Search(modifier);
            }

            public static LeadContractPaymentSchedule NewWithSuperTermID(Guid SuperTermID)
            {
                // Creates an unsaved record whose SuperTermID is preset through the parameter
                // dictionary given to New.
                var result = New(new ParameterDictionary().AddTo("SuperTermID", SuperTermID));
                return result;
            }

            public static PagedResult<LeadContractPaymentSchedule.Full> GetByPaymentPlanPolicyID(Guid PaymentPlanPolicyID, QueryModifier modifier = null)
            {
                modifier = modifier ?? new QueryModifier();
                // As in GetBySuperTermID, a modifier the caller passes in keeps the added
                // PaymentPlanPolicyID filter afterward.
                modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("PaymentPlanPolicyID", typeof(Guid).FullName, PaymentPlanPolicyID.ToString()));
                return Search(modifier);
            }

            public static LeadContractPaymentSchedule NewWithPaymentPlanPolicyID(Guid PaymentPlanPolicyID)
            {
                var result = New(new ParameterDictionary().AddTo("PaymentPlanPolicyID", PaymentPlanPolicyID));
                return result;
            }

            /// <summary>
            /// Adds FeeNotePublic from the linked payment plan policy to every selection, read
            /// through the tw_PaymentPlanPolicy navigation on the data row.
            /// </summary>
            public override Dictionary<string, System.Linq.Expressions.Expression<Func<Galsanex.Platform.Application.Data.tw_LeadContractPaymentSchedule, object>>> AdditionalSelections(DataContext Context)
            {
                Dictionary<string, System.Linq.Expressions.Expression<Func<Galsanex.Platform.Application.Data.tw_LeadContractPaymentSchedule, object>>> additional_selections = new Dictionary<string, System.Linq.Expressions.Expression<Func<Galsanex.Platform.Application.Data.tw_LeadContractPaymentSchedule, object>>>();
                additional_selections.Add("FeeNotePublic", x => x.tw_PaymentPlanPolicy.FeeNotePublic);
                return additional_selections;
            }

            /// <summary>
            /// Replaces each schedule's Title with an HTML block built from its precomputed
            /// Display* strings and item lists, then returns the same list. The objects are changed
            /// in place, so the original titles are lost. A null list returns null.
            /// </summary>
            public static List<LeadContractPaymentSchedule.Full> BuildScheduleSummary(List<LeadContractPaymentSchedule.Full> Schedules)
            {
                if (Schedules == null) return null;

                var any_fees = Schedules.Where(x => (x.FeeAmount ?? 0) != 0 || (x.PercentageAmount ?? 0) != 0 || (x.PaymentPlanPolicy != null && x.PaymentPlanPolicy.HasCharges)).Count() > 0;

                var cultureInfo = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
                cultureInfo.NumberFormat.CurrencyNegativePattern = 1;
                // Running counter that makes element ids unique per schedule. The first schedule
                // in Order gets doDueToday-1 and doDueLater-1, the second gets -2, and so on.
                int inc = 0;

                // The client setting is read once per call. When true, items that are already due
                // move into the due-today list and only future items stay in the due-later list.
                var RollupMissedPaymentSchedulesInDeposit = ClientSettings.RollupMissedPaymentSchedulesInDeposit.GetValue();

                foreach (var sched in Schedules.OrderBy(x=>x.Order))
                {
                    var sb = new System.Text.StringBuilder();
                    inc++;
                    sb.Append(String.Format("<div><b>{0}</b>", sched.Title));
                    if (sched.PaymentPlanPolicy != null)
                    {
                        if(!string.IsNullOrEmpty(sched.PaymentPlanPolicy.FeeNotePublic))
                        {
                            // Quotes are turned into entities because the note and title go inside
                            // single-quoted title and data-content attributes of the popover span.
                            var comment = sched.PaymentPlanPolicy.FeeNotePublic.Replace("\"", "&quot;").Replace("'", "&#39;");
                            var title = sched.PaymentPlanPolicy.Title.Replace("\"", "&quot;").Replace("'", "&#39;");
                            var html = String.Format("<span style='margin-bottom: 10px' data-rel='popover' data-trigger='hover' title='{0}' data-content='{1}'> <span class='icon-question-circle blue'></span></span>",title,comment);
                            sb.Append(html);
                        }
                    }
                    if (!string.IsNullOrEmpty(sched.DisplayGrandTotal))
                        sb.Append(String.Format("<br/>{0}<br/>", sched.DisplayGrandTotal));
                    if (!string.IsNullOrEmpty(sched.DisplayDueToday))
                        sb.Append(String.Format("<br/>{0}", sched.DisplayDueToday));
                    // The opening of the due-today list uses this condition, and the closing at
                    // the later check uses the identical one, so the ol and div tags stay
                    // balanced. Both must be changed together.
                    if (!string.IsNullOrEmpty(sched.DisplayScheduleFee) || sched.MatchingPaymentPlan != null || !string.IsNullOrEmpty(sched.DisplayPlanFee) || (!string.IsNullOrEmpty(sched.DisplayDeposit) && !sched.PayingAllToday))
                        sb.Append(String.Format(
                            "<span  style='margin-bottom: 10px' data-target='#doDueToday-{0}'></span><div id='doDueToday-{0}' style=''><ol>",
                            inc));
                    if (!string.IsNullOrEmpty(sched.DisplayScheduleFee))
                        sb.Append(String.Format("<li>{0}</li>", sched.DisplayScheduleFee));
                    // The existing-plan line appears only when a schedule fee is also shown, even
                    // though a matching plan alone is enough to open the list.
                    if (sched.MatchingPaymentPlan != null && !String.IsNullOrEmpty(sched.DisplayScheduleFee))
                        sb.Append(String.Format("<li><span color=\"green\">Add to Existing Payment Plan ({0})</span></li>", sched.MatchingPaymentPlan.Title));       
                    if (!string.IsNullOrEmpty(sched.DisplayPlanFee))
                        sb.Append(String.Format("<li>{0}</li>", sched.DisplayPlanFee));
                    if (!string.IsNullOrEmpty(sched.DisplayDeposit) && !sched.PayingAllToday)
                        sb.Append(String.Format("<li>{0}</li>", sched.DisplayDeposit));

                    if (sched.MakeupItems != null)
                    {
                        foreach (var payment in sched.MakeupItems)
                        {
                            // Items flagged as the contract deposit payment are skipped here and
                            // in every loop below, because the deposit appears through
                            // DisplayDeposit.
                            if (payment.IsPaymentScheduleItemForContractDepositPayment)
                                continue;
                            // Amount is written with the C2 currency format of the current thread
                            // culture, and DueDate is parsed by Convert.ToDateTime and shown as
                            // MM/dd/yyyy.
                            sb.Append(String.Format("<li>{1:C2} due on {0}</li>", Convert.ToDateTime(payment.DueDate).ToString("MM/dd/yyyy"), payment.Amount));
                        }
                    }

                    if (RollupMissedPaymentSchedulesInDeposit && sched.Items != null)
                    {
                        // DueDate is a string compared against the current time rendered by
                        // ToProperString, so the past/future split is only right when both use the
                        // same sortable format. An item dated exactly now counts as already due.
                        var passedPayments = sched.Items.Where(x => String.Compare(x.DueDate, DateTime.Now.ToProperString()) <= 0).ToList();
                        if (passedPayments.Count > 0)
                        {
                            foreach (var payment in sched.Items.Where(x => String.Compare(x.DueDate, DateTime.Now.ToProperString()) <= 0).ToList())
                            {
                                if (payment.IsPaymentScheduleItemForContractDepositPayment)
                                    continue;
                                sb.Append(String.Format("<li>{1:C2} due on {0}</li>", Convert.ToDateTime(payment.DueDate).ToString("MM/dd/yyyy"), payment.Amount));
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(sched.DisplayScheduleFee) || sched.MatchingPaymentPlan != null || !string.IsNullOrEmpty(sched.DisplayPlanFee) || (!string.IsNullOrEmpty(sched.DisplayDeposit) && !sched.PayingAllToday))
                        sb.Append("</ol></div>");


                    // When everything is paid today, the due-later text and its whole list are
                    // left out.
                    if (!string.IsNullOrEmpty(sched.DisplayDueLater) && !sched.PayingAllToday)
                        sb.Append(String.Format("<br/>{0}", sched.DisplayDueLater));
                    if (!sched.PayingAllToday)
                    {
                        sb.Append(String.Format("<span style='margin-bottom: 10px' data-target='#doDueLater-{0}'></span><div id='doDueLater-{0}' style=''><ol>", inc));
                        // With roll-up on, only items after now are listed here, because earlier
                        // items were already added to the due-today list above. With roll-up off,
                        // every non-deposit item is listed here.
                        if (RollupMissedPaymentSchedulesInDeposit)
                        {
                            foreach (var payment in sched.Items.Where(x => String.Compare(x.DueDate, DateTime.Now.ToProperString()) > 0).ToList())
                            {
                                if (payment.IsPaymentScheduleItemForContractDepositPayment)
                                    continue;
                                sb.Append(String.Format("<li>{1:C2} due on {0}</li>", Convert.ToDateTime(payment.DueDate).ToString("MM/dd/yyyy"), payment.Amount));
                            }
                        }
                        else
                        {
                            foreach (var payment in sched.Items)
                            {
                                if (payment.IsPaymentScheduleItemForContractDepositPayment)
                                    continue;
                                sb.Append(String.Format("<li>{1:C2} due on {0}</li>", Convert.ToDateTime(payment.DueDate).ToString("MM/dd/yyyy"), payment.Amount));
                            }
                        }
                        sb.Append("</ol></div>");
                    }

                    sb.Append("</div>");
                    // The built HTML goes into Title, so a second call on the same list would wrap
                    // HTML that is already there.
                    sched.Title = sb.ToString();
                }
                return Schedules;
            }

            /// <summary>
            /// Duplicates a schedule and all its items inside one read-committed scope. For
            /// example, "Fall Plan" becomes "Fall Plan - Copy" with a new id. The scope is
            /// completed only when the parent and every item saved successfully.
            /// </summary>
            public static ValidationResultCollection Copy(Guid LeadContractPaymentScheduleID)
            {
                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    var result = ValidationResultCollection.Success;

                    var original = Get(LeadContractPaymentScheduleID);

                    // A missing source record throws instead of returning a failed validation
                    // result, so callers must handle the exception.
                    if (original == null) throw new Exception("The Payment Schedule indicated was not found!");

                    var new_row = New();
                    new_row.CopyProperties(original);
                    // The id is replaced after CopyProperties because that call also copied the
                    // source's primary key.
                    new_row.LeadContractPaymentScheduleID = Guid.NewGuid();
                    new_row.Title = new_row.Title + " - Copy";

                    result += Update(new_row);

                    if (result.WasSuccessful)
                    {
                        // Items are looked up by the source schedule's id, and each copy is then
                        // pointed at the new parent through its LeadContractPaymentScheduleID.
                        var items = Galsanex.Platform.Application.LeadContractPaymentScheduleItem.App.GetByLeadContractPaymentScheduleID(LeadContractPaymentScheduleID, null).PagedData;

                        if (items != null && items.Count > 0)
                        {
                            foreach (var item in items)
                            {
                                var new_item = LeadContractPaymentScheduleItem.App.New();
                                new_item.CopyProperties(item);
                                new_item.LeadContractPaymentScheduleItemID = Guid.NewGuid();
                                new_item.LeadContractPaymentScheduleID = new_row.LeadContractPaymentScheduleID;
                                result += LeadContractPaymentScheduleItem.App.Update(new_item);
                                // The loop stops at the first failed item save. The scope is then
                                // not completed, and the failed result is returned.
                                if (!result.WasSuccessful)
                                {
                                    break;
                                }
                            }
                        }
                    }

                    if (result.WasSuccessful)
                    {
                        scope.Complete();
                    }

                    return result;
                }
            }
        }


        public class SystemFilters
        {

        }

        /// <summary>
        /// Handles cascading deletes of related records. 
        /// </summary>
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Runs in two passes. Without confirmation it only counts child items and returns a
            /// Confirmable warning. Once confirmed, it deletes every child item before the schedule
            /// itself goes.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(object to_delete, bool Confirmed, DataContext ctx)
            {
                var result = ValidationResultCollection.Success;
                var operatingObject = to_delete as LeadContractPaymentSchedule;

                // Objects of any other type pass through with a successful result and nothing is
                // deleted.
                if (operatingObject == null) return result;

                using (var scope = TransactionHelper.NewReadCommitted())
                {
                    string confirmationMessage = "";
                    int recordCount = 0;                    
                    //Lead Contract Payment Schedule Item
                    {
                        var results = LeadContractPaymentScheduleItem.App.GetByLeadContractPaymentScheduleID(operatingObject.LeadContractPaymentScheduleID, null);
                        if (results != null && results.TotalRecords > 0)
                        {
                            if (Confirmed)
                            {
                                //cascading delete is confirmed, delete the records
                                foreach (var child in results)
                                {
                                    result += LeadContractPaymentScheduleItem.App.Delete(child.LeadContractPaymentScheduleItemID, true);
                                    // A failed child delete returns at once from inside the using
                                    // block, so scope.Complete is skipped for that delete.
                                    if (!result.WasSuccessful) return result;
                                }
                            }
                            else
                            {
                                //cascading delete is not confirmed yet, so build the confirmation message
                                recordCount = results.TotalRecords ?? 0;
                                // For example, with 3 items the warning reads "<b>3</b> Lead
                                // Contract Payment Schedule Items will also be deleted." after the
                                // fixed question.
                                if(recordCount > 0) confirmationMessage += String.Format("<b>{0}</b> Lead Contract Payment Schedule Items will also be deleted.<br/>", recordCount);

                            }
                        }
                    }
                    
                    //if there is a confirmation message and the result to this point was successful, then we need to set the confirmation message and return the result
                    if (!string.IsNullOrEmpty(confirmationMessage) && result.WasSuccessful) result.AddResult(new ValidationResult() { ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Confirmable, Message = "Are you sure you want to delete this record?<br/><br/>" + confirmationMessage });

                    // The scope completes even on the unconfirmed pass, which has changed no data
                    // but returns the Confirmable warning.
                    if (result.WasSuccessful) scope.Complete();
                    return result;
                }
            }
        }


        #region Application Object Sub-classes

        /// <summary>
        /// The subclass carries joined titles and working values that are filled in before display,
        /// and its constructors copy values from an object or an argument array through
        /// ApplicationCommon.Apply.
        /// </summary>
        [XmlType("LeadContractPaymentScheduleFull", Namespace = "https://schemas.example/LeadContractPaymentScheduleFull")]
        public class Full : LeadContractPaymentSchedule, IExtend<LeadContractPaymentSchedule, LeadContractPaymentSchedule.Full>
        {
            public Full() { }

            public Full(object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }

            /// <summary>
            /// Marked DataField and named the same as the display column in SuperTermID's
            /// ForeignKey attribute, so it holds the joined academic year title.
            /// </summary>
            [DataField]
            [NiceName("Academic Year")]
            public String SuperTermTitle
            {
                get;
                set;
            }

            /// <summary>
            /// Holds the joined policy title that the ForeignKey on PaymentPlanPolicyID names as
            /// its display column.
            /// </summary>
            [DataField]
            [NiceName("Payment Plan Policy")]
            public String PaymentPlanPolicyTitle
            {
                get;
                set;
            }

            /// <summary>
            /// Schedule items with due dates. BuildScheduleSummary lists them under due later, or
            /// splits them by date when roll-up is on, and skips the deposit item. The due-later
            /// path reads this without a null check.
            /// </summary>
            public List<LeadContractPaymentScheduleItem.Full> Items { get; set; }
            /// <summary>
            /// Extra items that BuildScheduleSummary lists under due today, ahead of any rolled-up
            /// past-due items; null is allowed and simply skipped.
            /// </summary>
            public List<LeadContractPaymentScheduleItem.Full> MakeupItems { get; set; }
            /// <summary>
            /// The policy object itself, not the id. BuildScheduleSummary uses it for the popover
            /// note and title, and its HasCharges flag counts it as a fee.
            /// </summary>
            public PaymentPlanPolicy PaymentPlanPolicy { get; set; }

            public PaymentPlan.Full ExistingPaymentPlan { get; set; }
                        
            public bool FamilyIsAlreadyOnPaymentPlan { get; set; }
            public decimal PaymentPlanAmount { get; set; }
            public decimal CalculatedPercentageAmount { get; set; }
            public decimal AmountForPaymentScheduleFeeCalculation { get; set; }
            public decimal AmountDueLaterForThisPaymentSchedule { get; set; }
            /// <summary>
            /// The Display* strings are prebuilt text. BuildScheduleSummary adds each one only when
            /// it is non-empty and does not format them further.
            /// </summary>
            public string DisplayGrandTotal { get; set; }
            public string DisplayPlanFee { get; set; }
            public decimal PaymentPlanPolicyCollectionAmount { get; set;}
            public string DisplayDeposit { get; set; }
            public string DisplayDueToday { get; set; }
            public string DisplayScheduleFee { get; set; }
            public string DisplayDueLater { get; set; }
            /// <summary>
            /// A non-null plan, together with a non-empty DisplayScheduleFee, adds the "Add to
            /// Existing Payment Plan" line with the plan's Title.
            /// </summary>
            public PaymentPlan MatchingPaymentPlan { get; set; }
            public bool IsSelectedPaymentSchedule { get; set; }
            /// <summary>
            /// When true, BuildScheduleSummary hides the deposit line, the due-later text and the
            /// due-later item list.
            /// </summary>
            public bool PayingAllToday { get; set; }
            

        }
        #endregion


        public class LeadContractPaymentSchedulePickList : Galsanex.Common.Admin.Views.PickList
        {

            /// <summary>
            /// The key may be a ParameterDictionary holding SuperTermID and/or LeadID; any other
            /// key is treated as an empty dictionary, which lists every schedule sorted by Title.
            /// </summary>
            public override List<PickListItem> GetItems(object key)
            {
                var results = new List<PickListItem>();
                var modifier = QueryModifier.EnsureDefaultSorting(null, "Title");

                var parameters = key as ParameterDictionary ?? new ParameterDictionary();

                List<LeadContractPaymentSchedule.Full> allSchedules = null;

                var SuperTermID = parameters.GetValueOr<Guid?>("SuperTermID", null);

                // A lead is used to find the academic year only when no SuperTermID was passed in.
                if (SuperTermID == null && parameters.ContainsKey("LeadID"))
                {
                    var leadID = parameters.GetValueOr<Guid?>("LeadID", null);
                    if (leadID != null)
                    {
                        var lead = Lead.App.Get(leadID.Value);
                        SuperTermID = lead.SuperTermID;
                    }
                }

                if (SuperTermID != null) modifier.AddColumnFilter(new Galsanex.Common.Lib.Linq.ColumnFilter("SuperTermID", typeof(Guid).FullName, SuperTermID.Value.ToString()));
                // When a LeadID is present, GetApplicableForLead supplies the list, which holds
                // only active schedules in Order. The Title-sorted modifier is then not used.
                if (parameters.GetValueOr<Guid?>("LeadID", null) != null)
                {
                    allSchedules = LeadContractPaymentSchedule.App.GetApplicableForLead(parameters.GetValueOr<Guid?>("LeadID", null).Value, SuperTermID);
                }
                else
                {
                    allSchedules = App.Search(modifier).PagedData;
                }

                // An empty result still gives one entry, "None to display", with a null value, so
                // the select is never blank.
                if (allSchedules == null || allSchedules.Count == 0)
                    return new List<PickListItem> { new PickListItem("None to display",null) };

                foreach (var item in allSchedules)
                    results.Add(new PickListItem(Convert.ToString(item.Title), Convert.ToString(item.LeadContractPaymentScheduleID)));

                return results;
            }

            /// <summary>
            /// The setter is empty, so this property always reports LeadContractPaymentSchedule.
            /// </summary>
            public override Type OperatingOnType { get { return typeof(Galsanex.Platform.Application.LeadContractPaymentSchedule); } set { } }

            public override System.Type FinderType { get { return typeof(Galsanex.Platform.Application.Views.LeadContractPaymentScheduleView); } }
        }
    }
}
