/*
 * Defines a payment plan policy record: which payment methods are allowed, the flat and percentage
 * fees for offline, ACH, credit card and collection transactions, the collection schedule, and the
 * default invoice terms. The nested App class works from these fields. Its fee helpers turn a flat
 * amount plus a percentage of a base amount into a charge, GetNextCollectionDate maps the timeline
 * to a date, and CreateProcessingFeeInvoice and GetCollectionLineItems turn the fees into invoices
 * and invoice line items. GetDefault creates and records a system policy when the stored setting
 * points nowhere. A nested delete handler refuses deletion while payment plans or lead contract
 * payment schedules reference the policy, and a pick list offers policies for selection, leaving
 * out those a family already uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Transactions;
using System.Xml.Serialization;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Views;

using PpP = Galsanex.Platform.Application.PaymentPlanPolicy.Full;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Persisted policy entity mapped to the tw_PaymentPlanPolicy data row. The CascadingDelete
    /// attribute attaches the nested CascadingDelete class defined below, which blocks deletion
    /// while the policy is in use.
    /// </summary>
    [HasDefaultTrait]
    [PaymentPlanPolicy.CascadingDelete]
    public class PaymentPlanPolicy : GalsanexPlatformObject<PaymentPlanPolicy, Data.tw_PaymentPlanPolicy>
    {
        /// <summary>
        /// Copy reads this key straight after App.New and puts it back after copying properties, so
        /// a copied record keeps its own key rather than the source's.
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.PrimaryKey)]
        [IsRequired]
        [NiceName("Payment Plan Policy"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public Guid PaymentPlanPolicyID { get; set; }
        [IsRequired]
        [StringLength(150)]
        [NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable]
        [NewValue("")]
        public string Title { get; set; }
        [IsRequired]
        [NiceName("Allow Offline"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public bool AllowOffline { get; set; }
        [IsRequired]
        [NiceName("AllowACH"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public bool AllowACH { get; set; }
        [IsRequired]
        [NiceName("Allow Credit Card"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public bool AllowCreditCard { get; set; }
        [IsRequired]
        [NiceName("Require Immediate Full Payment"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public bool RequireImmediateFullPayment { get; set; }
        [IsRequired]
        [NiceName("Require Payment Method In Place"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No")]
        [NewValue(true)]
        public bool RequirePaymentMethodInPlace { get; set; }
        /// <summary>
        /// Unlike the other payment method flags this one is not marked IsRequired, and new records
        /// start with it off.
        /// </summary>
        [NiceName("Require Backup Payment Method In Place"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No")]
        [NewValue(false)]
        public bool RequireBackupPaymentMethodInPlace { get; set; }
        [IsRequired]
        [NiceName("Offline Flat Fee"), Sortable, DataField, DoNotEncode]
        public decimal OfflineFlatFee { get; set; }
        /// <summary>
        /// Percentage fields are nullable although marked required. Every fee calculation in App
        /// treats null as 0, and the values are in percent units divided by 100, so 2.5 means 2.5%
        /// of the base amount.
        /// </summary>
        [IsRequired]
        [NiceName("Offline Percentage"), Sortable, DataField, DoNotEncode]
        public decimal? OfflinePercentage { get; set; }
        [IsRequired]
        [NiceName("Credit Card Flat Fee"), Sortable, DataField, DoNotEncode]
        public decimal CreditCardFlatFee { get; set; }
        [IsRequired]
        [NiceName("Credit Card Percentage"), Sortable, DataField, DoNotEncode]
        public decimal? CreditCardPercentage { get; set; }
        [IsRequired]
        [NiceName("ACH Flat Fee"), Sortable, DataField, DoNotEncode]
        public decimal ACHFlatFee { get; set; }
        [IsRequired]
        [NiceName("ACH Percentage"), Sortable, DataField, DoNotEncode]
        public decimal? ACHPercentage { get; set; }
        [NiceName("Fee Note Public"), Sortable, DataField, DoNotEncode, Searchable]
        [NewValue("")]
        [StringLength(1000)]
        [IsHtmlEditor]
        public string FeeNotePublic { get; set; }
        [NiceName("Fee Note Internal"), Sortable, DataField, DoNotEncode, Searchable]
        [NewValue("")]
        [StringLength(1000)]
        public string FeeNoteInternal { get; set; }
        [IsRequired]
        [NiceName("Default Terms"), Sortable, DataField, DoNotEncode, Searchable]
        [NewValue("")]
        [StringLength(50)]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicyDefaultTermsPickList), Mode = PicklistMode.Combo, AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Default Terms")]
        public string DefaultTerms { get; set; }
        [NiceName("Default Invoice Memo"), Sortable, DataField, DoNotEncode, Searchable]
        [NewValue("")]
        [StringLength(1000)]
        public string DefaultInvoiceMemo { get; set; }
        /// <summary>
        /// Copy always clears this flag on the new record, whatever the source holds.
        /// </summary>
        [IsRequired]
        [NiceName("Default"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public bool Default { get; set; }
        [IsRequired]
        [NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>")]
        [NewValue(true)]
        public bool Active { get; set; }
        /// <summary>
        /// New records start as system policies; GetDefault sets it explicitly and Copy carries the
        /// source's value over.
        /// </summary>
        [IsRequired]
        [NiceName("Is System"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public bool IsSystem { get; set; }
        [IsRequired]
        [NiceName("Collection Code"), Sortable, DataField, DoNotEncode, Searchable]
        [NewValue("")]
        [StringLength(50)]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicyCollectionCodePickList), Mode = PicklistMode.Combo)]
        public string CollectionCode { get; set; }
        /// <summary>
        /// GetNextCollectionDate recognizes Immediate, Daily, Weekly, Monthly and Quarterly here;
        /// any other value, including the None that GetDefault stores, gives no date.
        /// </summary>
        [IsRequired]
        [NiceName("Collection Timeline"), Sortable, DataField, DoNotEncode, Searchable]
        [NewValue("")]
        [StringLength(50)]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicyCollectionTimelinePickList), Mode = PicklistMode.Combo)]
        public string CollectionTimeline { get; set; }
        [IsRequired]
        [NiceName("Collection Per"), Sortable, DataField, DoNotEncode, Searchable]
        [NewValue("")]
        [StringLength(50)]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicyCollectionPerPickList), Mode = PicklistMode.Combo)]
        public string CollectionPer { get; set; }
        /// <summary>
        /// Collection transaction fees count toward HasCharges but not AddsProcessingCharge, and
        /// they are what GetCollectionLineItems and the payment schedule amount helper charge.
        /// </summary>
        [IsRequired]
        [NiceName("Collection Transaction Flat Fee"), Sortable, DataField, DoNotEncode]
        public decimal CollectionTransactionFlatFee { get; set; }
        [IsRequired]
        [NiceName("Collection Transaction Percentage"), Sortable, DataField, DoNotEncode]
        public decimal? CollectionTransactionPercentage { get; set; }
        /// <summary>
        /// Self-reference to another policy; the ForeignKey attribute names Title as the display
        /// column and ParentPaymentPlanPolicyTitle as the label, the same name as the property on
        /// Full.
        /// </summary>
        [NiceName("Parent Payment Plan Policy"), Sortable, DataField, DoNotEncode]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicyParentPickList), Mode = PicklistMode.Combo)]
        [ForeignKey(typeof(PaymentPlanPolicy), nameof(Title), "ParentPaymentPlanPolicyTitle", "Parent Payment Plan Policy")]
        public Guid? ParentPaymentPlanPolicyID { get; set; }

        [IsRequired]
        [NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Created { get; set; }
        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? CreatedBy { get; set; }
        [IsRequired]
        [NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public DateTime Modified { get; set; }
        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Second self-reference to a policy, shown by Title under SecondaryPaymentPlanPolicyTitle
        /// and offered through PaymentPlanPolicyPickList.
        /// </summary>
        [NiceName("Secondary Payment Plan Policy"), Sortable, DataField, DoNotEncode]
        [PicklistField(PicklistName = typeof(PaymentPlanPolicyPickList), Mode = PicklistMode.Combo)]
        [ForeignKey(typeof(PaymentPlanPolicy), nameof(Title), "SecondaryPaymentPlanPolicyTitle", "Secondary Payment Plan Policy")]
        public Guid? SecondaryPaymentPlanPolicyID { get; set; }

        public PaymentPlanPolicy() : base() { }

        public PaymentPlanPolicy(Data.tw_PaymentPlanPolicy obj) : base(obj) { }

        /// <summary>
        /// CommandTimeout is in seconds, so 36000 lets a single command run for up to ten hours.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            return new Data.PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Builds a throwaway instance only to reach GetDataContext, so each read returns a new
        /// context that the caller must dispose, as GetUniqueDefaultTerms does with a using block.
        /// </summary>
        protected static Data.PlatformDataContext NewDataContext
        {
            get
            {
                return new PaymentPlanPolicy().GetDataContext() as Data.PlatformDataContext;
            }
        }

        /// <summary>
        /// True when any of the eight fee components is positive. Null percentages count as 0, and
        /// zero or negative values do not count. Example: a policy whose only non-zero fee is
        /// ACHPercentage = 1.5 gives true.
        /// </summary>
        public bool HasCharges
        {
            get
            {
                if (this.OfflineFlatFee > 0 ||
                    (this.OfflinePercentage ?? 0) > 0 ||
                    this.CreditCardFlatFee > 0 ||
                    (this.CreditCardPercentage ?? 0) > 0 ||
                    this.ACHFlatFee > 0 ||
                    (this.ACHPercentage ?? 0) > 0 ||
                    this.CollectionTransactionFlatFee > 0 ||
                    (this.CollectionTransactionPercentage ?? 0) > 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Same test as HasCharges without the two collection transaction fields, so a policy
        /// charging only a collection fee gives false here, and CreateProcessingFeeInvoice then
        /// returns null.
        /// </summary>
        public bool AddsProcessingCharge
        {
            get
            {
                if (this.OfflineFlatFee > 0 ||
                    (this.OfflinePercentage ?? 0) > 0 ||
                    this.CreditCardFlatFee > 0 ||
                    (this.CreditCardPercentage ?? 0) > 0 ||
                    this.ACHFlatFee > 0 ||
                    (this.ACHPercentage ?? 0) > 0)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Throws on every call with the message below, so nothing can obtain a system class id
        /// from this type.
        /// </summary>
        public override int GetSystemClassId()
        {
            throw new Exception("The type PaymentPlanPolicy does not have its SystemClassId set!");
        }

        public override string SecurableName { get { return "PaymentPlanPolicy"; } }

        /// <summary>
        /// Static application logic for policies; the generic base supplies the Get, New, Update
        /// and Search calls used throughout.
        /// </summary>
        public class App : GalsanexCrudApplicationLogic<Galsanex.Platform.Application.PaymentPlanPolicy, Data.tw_PaymentPlanPolicy, Galsanex.Platform.Application.PaymentPlanPolicy.Full, Guid, Galsanex.Platform.Application.PaymentPlanPolicy.App>
        {
            /// <summary>
            /// Returns the next collection date as a string for the policy's CollectionTimeline,
            /// based on DateOverride or, without one, the current UTC time. A null policy or an
            /// unrecognized timeline gives null.
            /// </summary>
            public static String GetNextCollectionDate(PpP ppp, DateTime? DateOverride)
            {
                if (ppp == null)
                    return null;

                String frequency = ppp.CollectionTimeline;

                DateTime dateToUse = DateOverride == null ? DateTime.UtcNow : DateOverride.Value;

                // Immediate and Daily both collect on the base date itself; for example, an
                // override of 10 March yields 10 March.
                if (frequency == "Immediate" ||
                    frequency == "Daily")
                {
                    return dateToUse.ToProperString();
                }
                else if (frequency == "Weekly")
                {
                    // Weekly collection falls on the coming Monday (the date itself when it is a
                    // Monday), from the UTC date or the override.
                    return dateToUse.AddDays(((int)DayOfWeek.Monday - (int)dateToUse.DayOfWeek + 7) % 7).ToProperString();
                }
                else if (frequency == "Monthly")
                {
                    // First day of the following month whatever the day: 31 January and 1 January
                    // both give 1 February, and December rolls into January of the next year
                    // through AddMonths.
                    return new DateTime(dateToUse.Year, dateToUse.Month, 1).AddMonths(1).ToProperString();
                }
                else if (frequency == "Quarterly")
                {
                    // First day of the next quarter month (January, April, July or October). Month
                    // 2: (3 - 2) % 3 + 1 = 2 months after 1 February, so 1 April. Month 3: (3 - 0)
                    // % 3 + 1 = 1, also 1 April. Month 12 gives 1 January of the next year.
                    return new DateTime(dateToUse.Year, dateToUse.Month, 1).AddMonths((3 - (dateToUse.Month % 3)) % 3 + 1).ToProperString();
                }
                else
                    return null;
            }

            /// <summary>
            /// Returns the system miscellaneous policy whose ID is kept in the
            /// MiscellaneousPaymentPlanPolicyID setting. It creates and saves one when the setting
            /// is empty or names a policy that Get does not find.
            /// </summary>
            public static PaymentPlanPolicy GetDefault()
            {
                Guid? misc_policy = MiscellaneousPaymentPlanPolicyID.GetValue();
                PaymentPlanPolicy misc_policy_obj = null;
                if (misc_policy != null)
                    misc_policy_obj = App.Get(misc_policy.Value);

                // The created policy allows ACH and credit card but not offline, charges no fees
                // and has no collection schedule, so it adds neither processing nor collection
                // charges.
                if (misc_policy_obj == null)
                {
                    misc_policy_obj = App.New();
                    misc_policy_obj.Title = "Miscellaneous (Ad Hoc)";

                    misc_policy_obj.AllowOffline = false;
                    misc_policy_obj.AllowACH = true;
                    misc_policy_obj.AllowCreditCard = true;
                    misc_policy_obj.OfflineFlatFee = 0;
                    misc_policy_obj.OfflinePercentage = 0;

                    misc_policy_obj.ACHFlatFee = 0;
                    misc_policy_obj.ACHPercentage = 0;

                    misc_policy_obj.CreditCardFlatFee = 0;
                    misc_policy_obj.CreditCardPercentage = 0;

                    misc_policy_obj.DefaultTerms = "Due On Receipt";
                    misc_policy_obj.CollectionTransactionFlatFee = 0;
                    misc_policy_obj.CollectionTransactionPercentage = 0;

                    misc_policy_obj.IsSystem = true;

                    misc_policy_obj.CollectionCode = "None";
                    misc_policy_obj.CollectionTimeline = "None";
                    misc_policy_obj.CollectionPer = "Plan";

                    // If saving fails, the exception is thrown before the setting is written, so
                    // the next call tries to create the policy again instead of pointing at an
                    // unsaved ID.
                    ValidationResultCollection results1 = App.Update(misc_policy_obj);
                    if (!results1.WasSuccessful)
                        throw results1.MakeNiceException();

                    // Stores the new key so that later calls load this record instead of creating
                    // another.
                    MiscellaneousPaymentPlanPolicyID.SetValue(misc_policy_obj.PaymentPlanPolicyID);
                }

                return misc_policy_obj;
            }

            /// <summary>
            /// Flat fee plus a percentage of TotalAmount, rounded by RoundForMoney, with a null
            /// percentage counted as 0. Example: flat 0.30, percentage 2.9 and total 100 give 0.30
            /// + 0.029 * 100 = 3.20.
            /// </summary>
            public static Decimal CalculateFee(Decimal FlatFee, Decimal? PercentageFee, Decimal TotalAmount)
            {
                return (FlatFee + ((PercentageFee ?? 0) / 100) * TotalAmount).RoundForMoney();
            }

            /// <summary>
            /// Builds display text for a fee. With a total it shows the computed fee followed by
            /// its parts; without one it shows only the rate. It returns an empty string when no
            /// part is positive or, with a total, when the computed fee is not above zero.
            /// </summary>
            public static String BuildFeeString(Decimal FlatFee, Decimal? PercentageFee, Decimal? TotalAmount)
            {
                if (TotalAmount.HasValue)
                {
                    Decimal fee = CalculateFee(FlatFee, PercentageFee, TotalAmount.Value);
                    if (fee > 0.0M)
                    {
                        // Example with flat 0.30, percentage 2.9 and total 100: the fee of 3.20
                        // formats as "$3.20 (2.9% + $0.30)" under a US culture, since {0:C} uses
                        // the current culture's currency format.
                        if (FlatFee > 0.0M && (PercentageFee ?? 0.0M) > 0.0M)
                            return String.Format("{0:C} ({1}% + {2:C})", fee, PercentageFee, FlatFee);
                        else if (FlatFee > 0.0M)
                            return String.Format("{0:C}", fee);
                        else if ((PercentageFee ?? 0.0M) > 0.0M)
                            return String.Format("{0:C} ({1}%)", fee, PercentageFee);
                    }
                }
                else
                {
                    // Without a total, flat 0.30 and 2.9% give "2.9% + $0.30" under a US culture,
                    // and a flat-only fee shows just the currency amount.
                    if (FlatFee > 0.0M && (PercentageFee ?? 0.0M) > 0.0M)
                        return String.Format("{0}% + {1:C}", PercentageFee, FlatFee);
                    else if (FlatFee > 0.0M)
                        return String.Format("{0:C}", FlatFee);
                    else if ((PercentageFee ?? 0.0M) > 0.0M)
                        return String.Format("{0}%", PercentageFee);
                }

                return "";
            }

            /// <summary>
            /// Builds a separate processing-fee invoice for a payment under the given policy. It
            /// returns null when the policy adds no processing charge. Otherwise it returns the
            /// invoice, which is saved together with its payment schedule only when the line items
            /// total more than zero.
            /// </summary>
            public static Invoice CreateProcessingFeeInvoice(
                Guid PaymentPlanPolicyID,
                String PaymentType,
                Guid? ExternalPaymentProfileID,
                Guid PersonID,
                Dictionary<String, Decimal> InvoiceNumbersAndAmountsForPercentage,
                String Firstname,
                String Lastname,
                Guid FamilyID,
                Guid PaymentPlanID)
            {
                PaymentPlanPolicy ppp = Galsanex.Platform.Application.PaymentPlanPolicy.App.Get(PaymentPlanPolicyID);

                if (ppp.AddsProcessingCharge)
                {
                    Invoice inv = Galsanex.Platform.Application.Invoice.App.New();
                    inv = Invoice.App.ApplyAPEInformationToInvoice(PersonID, inv);

                    // A saved payment method is replaced by its profile's TypeOfPayment, so the
                    // fee line items are computed for the actual method. A missing profile ID
                    // throws before any lookup.
                    if (PaymentType == "Saved Payment Method")
                    {
                        if (!ExternalPaymentProfileID.HasValue)
                            throw new Exception("Did not provide a valid saved payment method");

                        ExternalPaymentProfile saved = Galsanex.Platform.Application.ExternalPaymentProfile.App.Get(ExternalPaymentProfileID.Value);
                        PaymentType = saved.TypeOfPayment;
                    }

                    // Line items are built against the new invoice's ID from the policy, the
                    // invoice-number-to-amount map and the resolved payment type.
                    List<InvoiceLineItem> items = Galsanex.Platform.Application.PaymentPlan.App.GetProcessingFeesSeparateLineItems(ppp, inv.InvoiceID, InvoiceNumbersAndAmountsForPercentage, PaymentType);
                    if (items != null && items.Count > 0)
                    {
                        // Amount and SubTotal both hold the rounded sum of the line totals.
                        inv.Amount = items.Sum(x => x.TotalAmount).RoundForMoney();
                        if (inv.Amount > 0.0M)
                        {
                            inv.SubTotal = items.Sum(x => x.TotalAmount).RoundForMoney();
                            inv.InvoiceNumber = Invoice.App.GenerateInvoiceNumber();
                            inv.OwnerID = PersonID;
                            inv.OwnerSystemClassID = new Person().GetSystemClassId();
                            inv.OwnerDescription = Firstname + " " + Lastname;
                            // Invoice and due dates both use local DateTime.Now, so the fee is due
                            // on the day it is raised.
                            inv.InvoiceDate = DateTime.Now.ToProperString();
                            inv.DueDate = DateTime.Now.ToProperString();
                            inv.FamilyID = FamilyID;
                            inv.InvoiceDescription = String.Format("Credit Card Processing Fee");
                            inv.Terms = "Due on Receipt";
                            inv.PaymentPlanID = PaymentPlanID;

                            // Throws unless the unrounded sum of line totals equals the rounded
                            // Amount, so lines whose total RoundForMoney would change stop the
                            // save.
                            if (items.Sum(x => x.TotalAmount) != inv.Amount)
                                throw new Exception("Invoice amount off j89pwthj89opse4tj89opse4tj8opse4t");

                            // The payment schedule is added only after the invoice and its items
                            // are saved, and a failure at either step is thrown as one exception.
                            ValidationResultCollection results1 = Invoice.App.Update(inv, items);
                            if (results1.WasSuccessful)
                                results1 += Galsanex.Platform.Application.PaymentSchedule.App.AddPaymentScheduleToInvoice(inv);
                            
                            if (!results1.WasSuccessful)
                                throw results1.MakeNiceException();
                        }
                    }

                    return inv;
                }

                return null;
            }

            /// <summary>
            /// Returns the collection-fee line for an invoice: the flat collection fee plus the
            /// collection percentage of AmountForPercentage, unrounded. Example: flat 5 and 1% of
            /// 1200 give one line of 17. The list is empty when both parts are zero.
            /// </summary>
            public static List<InvoiceLineItem> GetCollectionLineItems(
                PaymentPlanPolicy ppp,
                Guid InvoiceID,
                Decimal AmountForPercentage,
                String DescriptionOverride)
            {
                List<InvoiceLineItem> line_items = new List<InvoiceLineItem>();

                // The default accounting item for processing.fee line items is looked up first, so
                // a missing default throws even when the policy has no collection fee.
                List<AccountingItem.Full> accounting_items = AccountingItem.App.GetByInvoiceLineItemType("processing.fee").PagedData;
                AccountingItem.Full processing_fee_item = accounting_items.Where(x => x.Default).FirstOrDefault();
                if (processing_fee_item == null)
                    throw new Exception("No default processing fee accounting item type. Contact support");

                Decimal ppp_total_amount = ppp.CollectionTransactionFlatFee +
                    ((ppp.CollectionTransactionPercentage ?? 0) / 100) * AmountForPercentage;


                // Tests for non-zero rather than positive, so a negative fee part still produces a
                // line.
                if (ppp.CollectionTransactionFlatFee != 0 ||
                    (ppp.CollectionTransactionPercentage ?? 0) != 0)
                {
                    InvoiceLineItem proccessing_fee = Galsanex.Platform.Application.InvoiceLineItem.App.NewWithInvoiceID(InvoiceID);
                    proccessing_fee.Description = String.IsNullOrEmpty(DescriptionOverride) ? "Tuition Payment Plan Fee" : DescriptionOverride;
                    proccessing_fee.Order = 10;
                    proccessing_fee.Quantity = 1.0M;
                    // Quantity 1 with Rate equal to the total keeps Rate times Quantity equal to
                    // TotalAmount.
                    proccessing_fee.Rate = ppp_total_amount;
                    proccessing_fee.TotalAmount = ppp_total_amount;
                    proccessing_fee.AccountingItemID = processing_fee_item.AccountingItemID;
                    proccessing_fee.AccountingClassID = processing_fee_item.DefaultAccountingClassID;
                    line_items.Add(proccessing_fee);
                }

                return line_items;
            }

            /// <summary>
            /// Saves a copy of a policy and returns the validation results; a missing source gives
            /// a failure message instead of an exception.
            /// </summary>
            public static ValidationResultCollection Copy(Guid PaymentPlanPolicyID)
            {
                ValidationResultCollection results_all = ValidationResultCollection.Success;

                PaymentPlanPolicy policy = Galsanex.Platform.Application.PaymentPlanPolicy.App.Get(PaymentPlanPolicyID);
                if (policy == null)
                {
                    results_all.AddResult("", "Could not find the payment plan policy to copy");
                    return results_all;
                }

                PaymentPlanPolicy new_policy = Galsanex.Platform.Application.PaymentPlanPolicy.App.New();
                // The key assigned by New is kept aside and restored after copying, so the copy
                // keeps its own key rather than the source's.
                Guid new_policy_guid = new_policy.PaymentPlanPolicyID;

                Galsanex.Common.Lib.Extension.CopyProperties(new_policy, policy);

                new_policy.PaymentPlanPolicyID = new_policy_guid;
                // The title gains a " (Copy)" suffix, Default is cleared, and the audit fields are
                // set to now and the logged-in user; other fields keep what CopyProperties brought
                // over, IsSystem included.
                new_policy.Title += " (Copy)";
                new_policy.Default = false;

                User logged_in = Galsanex.Platform.Application.User.App.GetLoggedIn();
                new_policy.Created = DateTime.UtcNow;
                new_policy.CreatedBy = logged_in.UserID;
                new_policy.Modified = DateTime.UtcNow;
                new_policy.ModifiedBy = logged_in.UserID;

                results_all += Galsanex.Platform.Application.PaymentPlanPolicy.App.Update(new_policy);

                return results_all;
            }

            /// <summary>
            /// Same arithmetic as the amount in GetCollectionLineItems, applied to the Full type:
            /// flat collection fee plus the collection percentage of AmountForPercent, unrounded,
            /// with a null percentage as 0. Example: flat 2.50 and 3% of 80 give 4.90.
            /// </summary>
            public static Decimal CalculateAmountForJalmeVoPaymentScheduleInvoice(
                    PpP ThePolicy,
                    Decimal AmountForPercent)
            {
                Decimal total = 0.0M;

                total += ThePolicy.CollectionTransactionFlatFee;
                total += ((ThePolicy.CollectionTransactionPercentage ?? 0.0M) / 100) * AmountForPercent;

                return total;
            }

            /// <summary>
            /// Lists each distinct DefaultTerms value stored across all policies. ToList runs the
            /// query inside the using block, before the context is disposed.
            /// </summary>
            public static List<String> GetUniqueDefaultTerms()
            {
                using (var ctx = PaymentPlanPolicy.NewDataContext)
                {
                    List<String> list = (from it in ctx.tw_PaymentPlanPolicies
                                         select it.DefaultTerms).OrderBy(x => x).Distinct().ToList();
                    return list;
                }
            }
        }

        public class SystemFilters
        {
        }

        // Any custom cascading delete handling that needs to happen before/after the base delete process
        public class CascadingDelete : Galsanex.Common.Lib.Application.CascadingDelete
        {
            /// <summary>
            /// Returns success without checks when the object is not a PaymentPlanPolicy. Otherwise
            /// it adds one blocking result for each kind of reference, lead contract payment
            /// schedules and payment plans, stating how many records use the policy.
            /// </summary>
            public override ValidationResultCollection OnBeforeDelete(Object to_delete, Boolean Confirmed, System.Data.Linq.DataContext ctx)
            {
                ValidationResultCollection results_all = ValidationResultCollection.Success;

                PaymentPlanPolicy obj = to_delete as PaymentPlanPolicy;
                if (obj == null)
                    return results_all;

                // The checks run in a read-committed scope that is completed only when no blocking
                // result was added; otherwise it is disposed without Complete and the transaction
                // is not committed.
                using (TransactionScope ts = Galsanex.Common.Lib.TransactionHelper.NewReadCommitted())
                {
                    String additional_messages = "";

                    // Check LeadPaymentSchedule
                    PagedResult<LeadContractPaymentSchedule.Full> aes = LeadContractPaymentSchedule.App.GetByPaymentPlanPolicyID(obj.PaymentPlanPolicyID);
                    if (aes != null && aes.TotalRecords > 0)
                    {
                        results_all += Galsanex.Common.Lib.Validation.ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Lead Contract Payment Schedules are using this Payment Plan Policies for Payment Plan Policy", aes.TotalRecords));
                    }

                    // Check Payment Plan
                    PagedResult<PaymentPlan.Full> pps = Galsanex.Platform.Application.PaymentPlan.App.GetByPaymentPlanPolicyID(obj.PaymentPlanPolicyID);
                    if (pps != null && pps.TotalRecords > 0)
                    {
                        results_all += Galsanex.Common.Lib.Validation.ValidationResult.Exception(String.Format("Cannot delete because <b>{0}</b> Payment Plans are using this Payment Plan Policies for Payment Plan Policy", pps.TotalRecords));
                    }

                    if (!String.IsNullOrEmpty(additional_messages) && results_all.WasSuccessful)
                        results_all.AddResult(new Galsanex.Common.Lib.Validation.ValidationResult() { ResultWarningLevel = Galsanex.Common.Lib.Validation.ValidationResult.ValidateResultWarningLevelEnum.Confirm, Message = "Are you sure you want to delete this record?<br/><br/>" + additional_messages });

                    if (results_all.WasSuccessful)
                        ts.Complete();

                    return results_all;
                }
            }
        }

        /// <summary>
        /// Carries a policy ID, a payment plan ID and an invoice-number-to-amount map, the same
        /// values CreateProcessingFeeInvoice takes in its PaymentPlanPolicyID, PaymentPlanID and
        /// InvoiceNumbersAndAmountsForPercentage parameters.
        /// </summary>
        public class ProcessingFeeGrouping
        {
            public Guid PaymentPlanPolicyID { get; set; }
            public Guid PaymentPlanID { get; set; }
            public Dictionary<String, Decimal> InvoiceNumbersAndAmountsForPercentage { get; set; }
        }

        /// <summary>
        /// Extended policy with display fields. The XmlType attribute sets its XML type name and
        /// namespace for serialization, and the constructors pass an object or an argument array to
        /// ApplicationCommon.Apply to fill the instance.
        /// </summary>
        [XmlType("PaymentPlanPolicyFull", Namespace = "https://www.jalmevo.com/schemas/PaymentPlanPolicyFull")]
        public class Full : PaymentPlanPolicy, IExtend<PaymentPlanPolicy, PaymentPlanPolicy.Full>
        {
            public Full() { }

            public Full(Object obj)
            {
                ApplicationCommon.Apply(this, obj);
            }

            public Full(Object[] args)
            {
                ApplicationCommon.Apply(this, args);
            }
            /// <summary>
            /// Holds the parent's Title under the name given in the ForeignKey attribute on
            /// ParentPaymentPlanPolicyID.
            /// </summary>
            public String ParentPaymentPlanPolicyTitle { get; set; }
            public Boolean HasParent { get; set; }
            public String ACHFeeSummary { get; set; }
        }

        /// <summary>
        /// Pick list of policies, each labelled as Title with CollectionCode in parentheses and
        /// keyed by the policy ID as a string.
        /// </summary>
        public class PaymentPlanPolicyPickList : PickList
        {
            public override List<PickListItem> GetItems(object key)
            {
                ParameterDictionary key_dict = key as ParameterDictionary;
                List<PickListItem> pl = new List<PickListItem>();
                QueryModifier qmod = new QueryModifier();
                qmod.AddColumnFilter(new ColumnFilter("ParentPaymentProfilePolicy", "System.Guid", null));

                var policies = PaymentPlanPolicy.App.Search(qmod).PagedData;

                // When the key carries a FamilyID, policies already used by any of that family's
                // payment plans are left out, so a family is not offered a policy it already has a
                // plan under.
                if(key_dict.ContainsKey("FamilyID"))
                {
                    Guid fam_id = key_dict.GetValueOr<Guid?>("FamilyID", null).Value;

                    List<PaymentPlan.Full> existing_plans = PaymentPlan.App.GetByFamilyID(fam_id).PagedData;

                    if(existing_plans != null)
                    {
                        policies = policies.Where(x => !existing_plans.Select(y => y.PaymentPlanPolicyID).Contains(x.PaymentPlanPolicyID)).ToList();
                    }
                }
                
                foreach (var pol in policies)
                    pl.Add(new PickListItem($"{pol.Title} ({pol.CollectionCode})", pol.PaymentPlanPolicyID.ToString()));
                return pl;
            }
            /// <summary>
            /// The setter ignores assignments, so the operating type is always PaymentPlanPolicy.
            /// </summary>
            public override Type OperatingOnType
            {
                get { return typeof(PaymentPlanPolicy); }
                set { }
            }
            public override Type FinderType
            {
                get { return typeof(PaymentPlanPolicyView); }
            }
        }
    }
}
