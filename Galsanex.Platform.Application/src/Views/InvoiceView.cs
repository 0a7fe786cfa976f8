/*
 * Holds the fields an invoice screen binds to, on a generic CRUD base typed over Invoice, its Full
 * and App shapes, the tw_Invoice record and a Guid key. It also has one private helper that prints
 * an invoice to PDF. Most members are attribute-tagged auto-properties with no logic of their own.
 * Several picklist attributes point at other properties by name in DynamicPropertyName strings, so
 * renaming such a property means editing those strings too. CreateInvoicePdf looks up the invoice
 * and runs SingleInvoiceReport, then packs the bytes and a file title into PdfGenerationData
 * inside an InvoicePdfResult.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Platform.Application.Data;
    using Galsanex.Common.Lib.Validation;

    public partial class InvoiceView : Galsanex.Common.Admin.Views.CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, Galsanex.Platform.Application.Data.tw_Invoice, System.Guid>
    {

        [DataField]
        [NiceName("Confirm Delete")]
        public string DeleteConfirmText { get; set; }

        /// <summary>
        /// The date is held as a string rather than a DateTime and tagged ManagedDate, as
        /// PaymentScheduleDateChoice is, so these plain auto-properties do no parsing or formatting
        /// themselves.
        /// </summary>
        [NiceName("Payment Date")]
        [DataField]
        [ManagedDate]
        public string PaymentDate { get; set; }

        [DataField]
        public string ScheduleChoice { get; set; }

        [DataField]
        [NiceName("Available Credit")]
        public decimal AvailableCredit { get; set; }

        /// <summary>
        /// OriginalPercentage, OriginalAmount, NewAmount and NewPercentage carry no range
        /// attribute, so these declarations alone do not hold a percentage to 0 through 100 or make
        /// the pairs add up.
        /// </summary>
        [DataField]
        [NiceName("Percentage for Original")]
        public decimal OriginalPercentage { get; set; }

        [DataField]
        [NiceName("Amount for Original Invoice")]
        public decimal OriginalAmount { get; set; }

        [DataField]
        [NiceName("Amount for New Invoice")]

        public decimal NewAmount { get; set; }

        [DataField]
        [NiceName("Percentage for New")]
        public decimal NewPercentage { get; set; }

        /// <summary>
        /// The value is nullable, so no family need be chosen. NewOwnerID's picklist refers to this
        /// property by name in DynamicPropertyName, so the two must be renamed together.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(Family.FamilyPickList), Mode = PicklistMode.SearchAndShow)]
        [NiceName("Family For New")]

        public Guid? NewFamilyID { get; set; }

        /// <summary>
        /// The string "NewFamilyID" must match the property above exactly, because attribute
        /// strings are not checked by the compiler and a mismatch only shows at run time.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(PersonInFamilyPickList), Mode = PicklistMode.SearchAndShow, DynamicPropertyName = "NewFamilyID")]
        [NiceName("Owner For New")]

        public Guid? NewOwnerID { get; set; }

        /// <summary>
        /// Both payment-schedule picklists set AllowBlank = false, but only
        /// PaymentScheduleTypeChoice also carries IsRequired.
        /// </summary>
        [DataField]
        [NiceName("Select Payment Schedule Options")]
        [PicklistField(PicklistName = typeof(PaymentScheduleRoundingPickList), Mode = PicklistMode.SearchAndShow, AllowBlank = false)]

        public string RoundingChoice { get; set; }


        [DataField]
        [NiceName("Select Payment Schedule Options")]
        [PicklistField(PicklistName = typeof(PaymentScheduleTypeChoicePickList), Mode = PicklistMode.SearchAndShow, AllowBlank = false)]
        [IsRequired]
        public string PaymentScheduleTypeChoice { get; set; }


        /// <summary>
        /// The value is a decimal step for rounding schedule amounts; per its help text, 0.25 gives
        /// quarters and 1 gives whole dollars.
        /// </summary>
        [DataField]
        [NiceName("Round to Nearest", "Will round the payment schedule amounts to the nearest value. (Ex: .25 to the nearest quarter, 1 to the nearest dollar")]
        public decimal RoundToNearest { get; set; }


        [DataField]
        [NiceName("Match Payment Schedules on Date or after", "Only payment schedule dates on or after the selected date will be used for the new invoice")]
        [ManagedDate]

        public string PaymentScheduleDateChoice { get; set; }


        [DataField]
        [NiceName("Weighted Schedules", "Based on relative amounts.")]
        public bool WeightedSchedule { get; set; }

        [DataField]
        [DoNotEncode]
        public string PaymentScheduleCopySummary { get; set; }


        /// <summary>
        /// DynamicPropertyName lists two property names, PaymentScheduleTypeChoice and PersonID, in
        /// one comma-separated string, and both must keep those exact names. The Guid is
        /// non-nullable, so an unset value reads as Guid.Empty rather than null.
        /// </summary>
        [DataField]
        [NiceName("Invoice to Copy Payment Schedule From")]
        [PicklistField(PicklistName = typeof(PaymentScheduleCopyInvoicePickList), Mode = PicklistMode.SearchAndShow, DynamicPropertyName = "PaymentScheduleTypeChoice,PersonID")]

        public Guid PaymentScheduleToCopyInvoiceID { get; set; }

        [DataField]
        public bool ShowExtendedCareLineItems { get; set; }

        /// <summary>
        /// The fee totals, summary strings and payment amounts that follow are independent
        /// auto-properties. Setting one never updates another, so whatever fills them must keep the
        /// related values consistent.
        /// </summary>
        [DataField]
        public decimal PayPlanFees { get; set; }

        [DataField]
        public string ACHFeeSummary { get; set; }

        [DataField]
        public string CCFeeSummary { get; set; }

        [DataField]
        public string CTFeeSummary { get; set; }

        [DataField]
        public decimal PaySubTotal { get; set; }

        [DataField]
        public decimal PayACHFees { get; set; }

        [DataField]
        public decimal PayCCFees { get; set; }

        [DataField]
        public bool NoOutstandingInvoices { get; set; }

        [DataField]
        public string SelectedPaymentType { get; set; }

        [DataField]
        public decimal PayACHAmount { get; set; }

        [DataField]
        public decimal PayCCAmount { get; set; }


        [DataField]
        public bool ForceSavePaymentMethod { get; set; }

        [DataField]
        public PaymentOptionsShape PaymentOptions { get; set; }

        [DataField]
        public bool RequireSetupAutoPay { get; set; }

        /// <summary>
        /// The label is a template that picks its wording from RequireSetupAutoPay. The if block
        /// renders when it is true and the equal-false block when it is false, so for a bool
        /// exactly one sentence appears.
        /// </summary>
        [DataField]
        [NiceName("{{#if RequireSetupAutoPay}}This payment plan requires you to set up auto-payment based on your selected payment method below{{/if}}{{#equal RequireSetupAutoPay false}}Set up auto-payment based on the selected payment method{{/equal}}")]
        public bool SetupAutoPay { get; set; }

        [DataField]
        public bool ShowAlreadyOnAutoPay { get; set; }

        [DataField]
        public bool ShowPaymentInfo { get; set; }

        /// <summary>
        /// This list and the two below have no initializer, so they start as null; readers must
        /// allow for null as well as for an empty list.
        /// </summary>
        [DataField]
        public List<PaymentPlan.Full> PaymentPlans { get; set; }

        [DataField]
        public List<Invoice.Full> PaymentPlanInvoices { get; set; }

        [DataField]
        public List<Invoice.Full> AlreadyOnAutoPay { get; set; }

        [DataField]
        public bool HasPayments { get; set; }


        #region FAMILY ROW
        /// <summary>
        /// The money-formatted amount is wrapped in a red span only when IsPastDue is true. PastDue
        /// uses the same pattern, while the other due columns only format the value.
        /// </summary>
        [DataField]
        [NiceName("Next Amount")]
        [TemplateColumnDisplay(TemplateText = "{{#if IsPastDue}}<span style='color: red;'>{{/if}}{{money NextAmount}}{{#if IsPastDue}}</span>{{/if}}")]
        public decimal? NextAmount { get; set; }

        [DataField]
        [NiceName("Past Due")]
        [TemplateColumnDisplay(TemplateText = "{{#if IsPastDue}}<span style='color: red;'>{{/if}}{{money PastDue}}{{#if IsPastDue}}</span>{{/if}}")]
        public decimal? PastDue { get; set; }

        [DataField]
        [NiceName("Future Due")]
        [TemplateColumnDisplay(TemplateText = "{{money FutureDue}}")]
        public decimal? FutureDue { get; set; }

        [DataField]
        [NiceName("Total Due")]
        [TemplateColumnDisplay(TemplateText = "{{money TotalDue}}")]
        public decimal? TotalDue { get; set; }

        [DataField]
        [NiceName("Current Due")]
        [TemplateColumnDisplay(TemplateText = "{{money CurrentDue}}")]
        public decimal? CurrentDue { get; set; }

        /// <summary>
        /// Unlike the nullable due amounts above, Balance and TotalPaid are plain decimals that
        /// default to 0 rather than null. Balance is the only amount in this region marked
        /// Sortable.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money Balance}}")]
        [Sortable]
        public decimal Balance { get; set; }

        [DataField]
        [NiceName("Total Paid")]
        [TemplateColumnDisplay(TemplateText = "{{money TotalPaid}}")]
        public decimal TotalPaid { get; set; }


        [DataField]
        [NiceName("Amount to Apply")]

        public decimal AmountToApply { get; set; }

        [DataField]
        public decimal AvailableAmount { get; set; }

        #endregion

        #region LINE ITEM FIELDS
        /// <summary>
        /// These text titles go with the ID fields below. Every line item set's ForeignKey
        /// attributes name AccountingItemTitle or AccountingClassTitle as the display property.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Accounting Item")]
        public string AccountingItemTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Accounting Class")]
        public string AccountingClassTitle { get; set; }

        [DataField]
        public Guid? DefaultAccountingClassID { get; set; }

        /// <summary>
        /// This begins the first of five line item sets; it has no suffix and the others end in 2
        /// to 5. Each set holds a quantity, item, class, description, rate and total, so adding a
        /// field to one set means adding it to all five by hand.
        /// </summary>
        [DataField]
        [NiceName("Quantity")]
        public decimal LineItemQuantity { get; set; }

        /// <summary>
        /// The item ID is required and non-nullable, unlike the class ID below, which may be null.
        /// An unselected item therefore reads as Guid.Empty.
        /// </summary>
        [IsRequired]
        [PicklistField(PicklistName = typeof(AccountingItemAllPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingItem), "Title", "AccountingItemTitle", "Accounting Item")]
        [NiceName("Accounting Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LineItemAccountingItemID { get; set; }

        [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingClass), "Title", "AccountingClassTitle", "Accounting Class")]
        [NiceName("Accounting Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? LineItemAccountingClassID { get; set; }

        [DataField]
        [NiceName("Description")]
        public string LineItemDescription { get; set; }

        /// <summary>
        /// AllowNegatives = true lets the rate go below zero. The total is a separate
        /// auto-property, so nothing here recomputes it when the quantity or rate changes.
        /// </summary>
        [DataField]
        [NiceName("Rate")]
        [IsNumberField(AllowNegatives = true)]
        public decimal LineItemRate { get; set; }

        [DataField]
        [NiceName("Total")]
        public decimal LineItemTotalAmount { get; set; }

        /// <summary>
        /// The second set matches the first attribute for attribute, including the shared title
        /// properties named in ForeignKey.
        /// </summary>
        [DataField]
        [NiceName("Quantity")]
        public decimal LineItemQuantity2 { get; set; }

        [IsRequired]
        [PicklistField(PicklistName = typeof(AccountingItemAllPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingItem), "Title", "AccountingItemTitle", "Accounting Item")]
        [NiceName("Accounting Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LineItemAccountingItemID2 { get; set; }

        [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingClass), "Title", "AccountingClassTitle", "Accounting Class")]
        [NiceName("Accounting Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? LineItemAccountingClassID2 { get; set; }

        [DataField]
        [NiceName("Description")]
        public string LineItemDescription2 { get; set; }

        [DataField]
        [NiceName("Rate")]
        [IsNumberField(AllowNegatives = true)]
        public decimal LineItemRate2 { get; set; }

        [DataField]
        [NiceName("Total")]
        public decimal LineItemTotalAmount2 { get; set; }

        [DataField]
        [NiceName("Quantity")]
        public decimal LineItemQuantity3 { get; set; }

        [IsRequired]
        [PicklistField(PicklistName = typeof(AccountingItemAllPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingItem), "Title", "AccountingItemTitle", "Accounting Item")]
        [NiceName("Accounting Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LineItemAccountingItemID3 { get; set; }

        [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingClass), "Title", "AccountingClassTitle", "Accounting Class")]
        [NiceName("Accounting Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? LineItemAccountingClassID3 { get; set; }

        [DataField]
        [NiceName("Description")]
        public string LineItemDescription3 { get; set; }

        [DataField]
        [NiceName("Rate")]
        [IsNumberField(AllowNegatives = true)]
        public decimal LineItemRate3 { get; set; }

        [DataField]
        [NiceName("Total")]
        public decimal LineItemTotalAmount3 { get; set; }

        [DataField]
        [NiceName("Quantity")]
        public decimal LineItemQuantity4 { get; set; }

        [IsRequired]
        [PicklistField(PicklistName = typeof(AccountingItemAllPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingItem), "Title", "AccountingItemTitle", "Accounting Item")]
        [NiceName("Accounting Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LineItemAccountingItemID4 { get; set; }

        [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingClass), "Title", "AccountingClassTitle", "Accounting Class")]
        [NiceName("Accounting Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? LineItemAccountingClassID4 { get; set; }

        [DataField]
        [NiceName("Description")]
        public string LineItemDescription4 { get; set; }

        [DataField]
        [NiceName("Rate")]
        [IsNumberField(AllowNegatives = true)]
        public decimal LineItemRate4 { get; set; }

        [DataField]
        [NiceName("Total")]
        public decimal LineItemTotalAmount4 { get; set; }

        [DataField]
        [NiceName("Quantity")]
        public decimal LineItemQuantity5 { get; set; }

        [IsRequired]
        [PicklistField(PicklistName = typeof(AccountingItemAllPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingItem), "Title", "AccountingItemTitle", "Accounting Item")]
        [NiceName("Accounting Item")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid LineItemAccountingItemID5 { get; set; }

        [PicklistField(PicklistName = typeof(AccountingClass.AccountingClassPickList), Mode = PicklistMode.SearchAndShow)]
        [ForeignKey(typeof(AccountingClass), "Title", "AccountingClassTitle", "Accounting Class")]
        [NiceName("Accounting Class")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? LineItemAccountingClassID5 { get; set; }

        [DataField]
        [NiceName("Description")]
        public string LineItemDescription5 { get; set; }

        [DataField]
        [NiceName("Rate")]
        [IsNumberField(AllowNegatives = true)]
        public decimal LineItemRate5 { get; set; }

        [DataField]
        [NiceName("Total")]
        public decimal LineItemTotalAmount5 { get; set; }

        /// <summary>
        /// Only one charge type is declared, not one per numbered line item set.
        /// </summary>
        [DataField]
        [NiceName("Charge Type")]
        [PicklistField(PicklistName = typeof(InvoiceLineItemTypePickList), Mode = PicklistMode.SearchAndShow)]

        public string LineItemType { get; set; }

        #endregion

        #region FAMILY FIELDS
        /// <summary>
        /// The template reads four flags and, checked case by case, always emits exactly one label.
        /// Precedence runs Past Due, then Outstanding, then Current, then Paid in Full, then No
        /// Billing when all four are false. Example: with PaidInFull and IsOutstanding both true
        /// and IsPastDue false, the label is Outstanding, since the Paid in Full block needs
        /// IsOutstanding false. The template never reads StatusCode's own value.
        /// </summary>
        [DataField]
        [NiceName("Status")]
        [TemplateColumnDisplay(TemplateText = @"




{{#equal PaidInFull false}}
{{#equal IsCurrent false}}
{{#equal IsOutstanding false}}
{{#equal IsPastDue false}}
<span>No Billing</span>
{{/equal}}
{{/equal}}
{{/equal}}
{{/equal}}

{{#if PaidInFull}}
{{#equal IsCurrent false}}
{{#equal IsOutstanding false}}
{{#equal IsPastDue false}}
<span style='color: green;'>Paid in Full</span>
{{/equal}}
{{/equal}}
{{/equal}}
{{/if}}

{{#if IsCurrent}}
{{#equal IsOutstanding false}}
{{#equal IsPastDue false}}
<span>Current</span>
{{/equal}}
{{/equal}}
{{/if}}

{{#if IsOutstanding}}
{{#equal IsPastDue false}}
<span>Outstanding</span>
{{/equal}}
{{/if}}

{{#if IsPastDue}}
<span style='color: red;'>Past Due</span>
{{/if}}



")]
        public string StatusCode { get; set; }
        #endregion

        /// <summary>
        /// DynamicPropertyName names PersonID, so renaming PersonID means updating this string and
        /// the one on PaymentScheduleToCopyInvoiceID.
        /// </summary>
        [DataField]
        [NiceName("Billing Address")]
        [PicklistField(PicklistName = typeof(AddressJoin.AddressJoinPickList), Mode = PicklistMode.SearchAndShow, OperatingOnType = typeof(AddressJoin), DynamicPropertyName ="PersonID" )]
        
        public Guid? AddressID { get; set; }

        /// <summary>
        /// PersonID and CompanyID both carry IsRequired and the Owner label, and both picklists
        /// name OwnerSystemClassID in DynamicPropertyName. The shown title comes from PersonTitle,
        /// named both as JITDisplayPropertyName and in the ForeignKey attribute.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.DisplayOnly, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}", DynamicPropertyName = "OwnerSystemClassID")]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Owner")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? PersonID { get; set; }


        /// <summary>
        /// The setup matches PersonID but points at a company. Its new-record title template is
        /// {{Title}}, where PersonID's builds "Lastname, Firstname", and its display title comes
        /// from CompanyTitle.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Company.CompanyPickList), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.DisplayOnly, JITDisplayPropertyName = "CompanyTitle", FinderNewReturnTitlePropertyName = "{{Title}}", DynamicPropertyName = "OwnerSystemClassID")]
        [ForeignKey(typeof(Company), null, "CompanyTitle", "Company")]
        [IsRequired]
        [NiceName("Owner")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public Guid? CompanyID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Company")]
        public string CompanyTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Person")]
        public string PersonTitle { get; set; }

        [DataField]
        public List<Guid> PersonIDs { get; set; }

        [DataField]
        [PicklistField(PicklistName = typeof(ExternalCustomerProfileForPersonsPickList), Mode = PicklistMode.SearchAndShow)]
        [NiceName("Person who paid")]
        public Guid? ExternalCustomerProfileID { get; set; }

        /// <summary>
        /// The picklist refers to ExternalCustomerProfileID by name, so the saved-payment-method
        /// list relies on that property name staying the same.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(ExternalPaymentProfilesForExternalCustomerProfilePickList), Mode=PicklistMode.SearchAndShow, DynamicPropertyName ="ExternalCustomerProfileID")]
        [NiceName("Saved payment method used")]

        public Guid? ExternalPaymentProfileID { get; set; }



        [DataField]
        public List<Invoice.Full> SelectedInvoices { get; set; }

        [DataField]
        [IsMoney]
        [NiceName("Amount of Transaction")]
        public decimal SettledAmount { get; set; }


        [DataField]
        [IsMoney]
        [NiceName("Amount to Add to this Invoice")]
        public decimal AmountToAttach { get; set; }

        [DataField]
        public bool HasInvoice { get; set; }

        [DataField]
        public decimal FeeAmount { get; set; }

        [DataField]
        public string DueDateformated { get; set; }

        [DataField]
        public string Title { get; set; }

        /// <summary>
        /// Like the other list fields, this list starts as null until something assigns it.
        /// </summary>
        [DataField]
        public List<PaymentSchedule.Full> PaymentSchedules { get; set; }

        //UI properties:
        [DataField]
        public string EditViewName { get; set; }

        [DataField]
        public string EditCommand { get; set; }

        /// <summary>
        /// Booleans default to false, so each of these UI flags stays off until something sets it.
        /// </summary>
        [DataField]
        public bool ShowApplyPayment { get; set; }

        [DataField]
        public bool ShowApplyPaymentSchedule { get; set; }

        [DataField]
        public bool IsARB { get; set; }

        [DataField]
        public bool IsGiftPaidInFull { get; set; }

        [DataField]
        public bool IsRecurGift { get; set; }


        [DataField]
        [Searchable]
        [Sortable]
        [NiceName("Billing Address")]
        public string BillingAddress { get; set; }

        /// <summary>
        /// The invoice printed (SingleInvoiceReport) as a PDF, kept with what names its file.
        /// </summary>
        public class PdfGenerationData
        {
            /// <summary>
            /// The invoice key is kept for the caller only; GenerateArgsForPdfGeneration does not
            /// pass it on.
            /// </summary>
            public Guid InvoiceID { get; set; }
            /// <summary>
            /// CreateInvoicePdf sets this to "Invoice " plus the invoice number, so number 1042
            /// gives "Invoice 1042".
            /// </summary>
            public string PublicDisplayTitle { get; set; }
            /// <summary>
            /// Holds the raw PDF bytes exactly as the report helper returned them.
            /// </summary>
            public byte[] Content { get; set; }

            /// <summary>
            /// Returns the same array object held in Content, not a copy, so changes made through
            /// either reference show in both.
            /// </summary>
            public byte[] GetPdfContent() { return Content; }

            /// <summary>
            /// Builds a parameter set with the single key "PublicDisplayTitle"; with the example
            /// above, its value is "Invoice 1042".
            /// </summary>
            public ParameterDictionary GenerateArgsForPdfGeneration()
            {
                return new ParameterDictionary("PublicDisplayTitle", PublicDisplayTitle);
            }
        }

        /// <summary>
        /// On either failure in CreateInvoicePdf, Success stays false and PdfData stays null, with
        /// one message in ResultCollection. On success all three are set.
        /// </summary>
        public class InvoicePdfResult
        {
            public bool Success { get; set; }
            public PdfGenerationData PdfData { get; set; }
            public ValidationResultCollection ResultCollection { get; set; }
        }

        /// <summary>
        /// The lookup runs before the report because the invoice number is needed for the title,
        /// and a missing invoice then returns early without running the report. The method is
        /// static, so it touches no view instance state.
        /// </summary>
        private static InvoicePdfResult CreateInvoicePdf(Guid invoiceID)
        {
            var invoice = Invoice.App.Get(invoiceID);
            if (invoice == null)
                return new InvoicePdfResult { ResultCollection = new ValidationResultCollection("", "Unable to locate the invoice.") };

            // The report is named by its type's full-name string and receives the invoice key as
            // the parameter "InvoiceID".
            byte[] bytes = Reporting.DevExpressReportHelper.RunReportAndReturnPDF(typeof(Reporting.SingleInvoiceReport).GetFullName(), new ParameterDictionary("InvoiceID", invoiceID));
            // Only null counts as failure here; an empty array passes through as a success with
            // empty Content.
            if (bytes == null)
                return new InvoicePdfResult { ResultCollection = new ValidationResultCollection("", "Unable to create the invoice PDF.") };

            // On success, the shared ValidationResultCollection.Success value is paired with PDF
            // data titled from the invoice number loaded above.
            return new InvoicePdfResult
            {
                Success = true,
                ResultCollection = ValidationResultCollection.Success,
                PdfData = new PdfGenerationData { InvoiceID = invoiceID, PublicDisplayTitle = "Invoice " + invoice.InvoiceNumber, Content = bytes }
            };
        }
    }
}
