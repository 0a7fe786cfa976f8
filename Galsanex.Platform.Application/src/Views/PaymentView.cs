/*
 * Describes the admin and portal screens for payment records as configuration objects. Each
 * StateConfiguration ties a command to a layout command and to a method that loads data. Each
 * ActionConfiguration runs a save or a job. Each LayoutConfiguration is the form that a state's
 * LayoutCommand names. A typical path runs from state to form to action. For example,
 * ApplyToInvoice prefills a new payment with the invoice's amount due, ApplyToInvoiceForm shows
 * it, and SaveForInvoice builds one payment-type object from the posted fields and passes it to
 * Payment.App.ApplyNewPaymentToInvoiceAndClose. The data-field properties mostly carry values
 * between client and server, and a few getters compute display values from the transformed record.
 */
namespace Galsanex.Platform.Application.Views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.AuthNet.Lib;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Helpers;
    using Galsanex.Common.Lib.Linq;
    using Galsanex.Common.Lib.Security;
    using Galsanex.Common.Lib.Validation;
    using Galsanex.Platform.Application.ClientSettings;
    using Galsanex.Platform.Application.Data;
    using static Galsanex.Platform.Application.Extensions;
    using Fast = Galsanex.Common.Admin.Views.Fast;

    /// <summary>
    /// Many members copy a state or layout that the base class provides (Grid, GridForm, NewForm,
    /// Edit, New, Delete) and then rename its command, layout command or method. The command
    /// strings set here must match the names that the forms and toolbars refer to.
    /// </summary>
    public class PaymentView : CrudViewBaseSimple<Payment, Payment.Full, Payment.App, tw_Payment, Guid>
    {
        /// <summary>The Payment records of one system class: a tab of System Class's edit form.</summary>
        public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
            .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Payment.App), "GetByParentSystemClassID"));

        #region Transformed properties

        /// <summary>
        /// Only a carrier field; PaymentConfirmationForm lists it among the data fields sent with
        /// the confirmation layout.
        /// </summary>
        [NiceName("Unapplied Credit")]
        [DataField]
        public decimal UnappliedAccountCredit { get; set; }

        /// <summary>
        /// Read under the key "PaymentOptions" by DistributeAmountForFamily,
        /// SaveForTuitionSubscription and SaveForInvoicePublic. The UnifiedPaymentItemsView
        /// subviews in SetUpTuitionPaymentPlanForm and ApplyToInvoicePortalForm are bound to this
        /// property name, so renaming it would cut those flows off from the payment details.
        /// </summary>
        [NiceName("Payment Options")]
        [DataField]
        public PaymentOptionsShape PaymentOptions { get; set; }

        [NiceName("Invoice Number")]
        [DataField]
        public string InvoiceNumber { get; set; }

        [TemplateColumnDisplay(TemplateText = "{{money AvailableCreditAmount}}")]
        [DataField]
        public decimal AvailableCreditAmount { get; set; }

        /// <summary>
        /// Shown as a money-formatted column that AdjustGridColumns appends, and added to the edit
        /// form's data fields by AdjustEditForm.
        /// </summary>
        [NiceName("Unapplied Credit")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountUnapplied}}")]
        [DataField]
        public decimal AmountUnapplied { get; set; }

        /// <summary>
        /// Paired with AmountUnapplied in both the grid columns and the edit form;
        /// AdjustEditFormItems shows the two side by side as raw template values.
        /// </summary>
        [NiceName("Unapplied Credit")]
        [TemplateColumnDisplay(TemplateText = "{{money AmountApplied}}")]
        [DataField]
        public decimal AmountApplied { get; set; }

        /// <summary>
        /// The grid in UnappliedForFamilyForm binds to this property by name. Its rows are whatever
        /// Payment.App.SearchUnappliedForFamily returns for the UnappliedForFamily state.
        /// </summary>
        [DataField, NiceName("Un Applied")]
        public List<Payment.Full> Unapplies { get; set; }

        /// <summary>
        /// Appears as a grid column and as the value filtered by the status picklist that
        /// AdjustGridForm adds to the grid toolbar.
        /// </summary>
        [NiceName("Authnet Status")]
        [DataField]
        public string AuthnetCurrentStatus { get; set; }

        /// <summary>
        /// Listed in AssignToFamilyForm's data fields so the value travels with that form.
        /// </summary>
        [DataField]
        public bool? Confirmed { get; set; }

        /// <summary>
        /// The AssignToFamily state writes a human-readable summary here, either the list of
        /// blocking invoices or the family the payment belongs to. AssignToFamilyForm renders it
        /// inside a paragraph template.
        /// </summary>
        [DataField]
        public string ApplySummary { get; set; }
        /// <summary>
        /// Helper fields shown by DistributeAmountForFamilyForm: the chosen schedule option, the
        /// amount left to apply and the total already applied.
        /// </summary>
        [DataField]
        public string ScheduleChoice { get; set; }
        [DataField]
        public decimal RemainingToApply { get; set; }
        [DataField]
        public decimal ApplyAmountTotal { get; set; }

        /// <summary>
        /// A payment-type picker whose choices come from InvoicePaymentTypeWithCreditPickList. The
        /// attributes match PaymentType apart from the picklist.
        /// </summary>
        [IsRequired]
        [NiceName("Payment Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [InvoicePaymentTypeWithCreditPickList]
        public string PaymentTypeFamily { get; set; }

        [DataField]
        [NiceName("Use Available Credit?")]
        public bool UseCredit { get; set; }

        /// <summary>
        /// The saved-profile picklist is dynamic and depends on the ExternalCustomerProfileID
        /// property. SaveForInvoicePublic reads this key when the type is "Saved Payment Method".
        /// OverrideNewFormItems shows it only for that type.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(ExternalPaymentProfilesForExternalCustomerProfilePickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "ExternalCustomerProfileID")]
        [NiceName("Saved payment method used")]
        public Guid? ExternalPaymentProfileID { get; set; }

        /// <summary>
        /// The family-scoped version of the saved-profile picker. ApplyToFamilyForm swaps the
        /// ExternalPaymentProfileID field for this one, and SaveForFamily reads this key, not
        /// ExternalPaymentProfileID.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(ExternalPaymentProfileByFamilyPickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Saved payment method used")]
        public Guid? FamilyExternalPaymentProfileID { get; set; }

        /// <summary>
        /// Required by SaveForFamily, which throws if it is missing. AssignToFamily prefills it
        /// from the payment's current parent before AssignToFamilyForm shows the picker.
        /// </summary>
        [PicklistField(PicklistName = typeof(Family.FamilyPickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Family")]
        [DataField]
        public Guid FamilyID { get; set; }

        /// <summary>
        /// Each element is one row of the inline list in DistributeAmountForFamilyForm. In that
        /// list every invoice row has its own AmountToApply money field.
        /// </summary>
        [DataField]
        public List<Invoice.Full> FamilyInvoices { get; set; }

        [DataField]
        public decimal AvailableCredit { get; set; }

        [DataField]
        public string AmountDisplay { get; set; }
        /// <summary>
        /// The name is used at two levels: once on the payment (returned by
        /// DistributeAmountForFamily, default 0) and once on each FamilyInvoices row in the
        /// distribute form.
        /// </summary>
        [DataField]
        public decimal AmountToApply { get; set; }

        /// <summary>
        /// Passed to ExternalPaymentBatch.App.ReconcileAuthnetBatchs by GetBatchList; defaults to
        /// false when not posted.
        /// </summary>
        [DataField]
        [NiceName("Check to force all batches to be run regardless of if they have run before.")]
        public bool Force { get; set; }

        /// <summary>
        /// The lower bound of the settlement range that GetBatchList reconciles. When it is not
        /// posted, it defaults to 30 days before the current time.
        /// </summary>
        [ManagedDateTime]
        [NiceName("First Date")]
        [DataField]
        public DateTime FirstSettlementDate { get; set; }

        /// <summary>
        /// The upper bound of the settlement range; GetBatchList uses the current time when it is
        /// not posted.
        /// </summary>
        [ManagedDateTime]
        [NiceName("Last Date")]
        [DataField]
        public DateTime LastSettlementDate { get; set; }

        [DataField]
        public bool IsJalmeVoAuthnet { get; set; }
        [DataField]
        public string ErrorMessage { get; set; }
        [DataField]
        public string SubmittedOn { get; set; }
        [DataField]
        public bool IsAuthnet { get; set; }

        /// <summary>
        /// Listed in AuthnetPaymentStatusForm's data fields. That form's state loads data through
        /// Payment.App.GetConsolidatedForPaymentID, and the TransactionDetailTemplate renders it.
        /// </summary>
        [DataField]
        public List<Payment.App.ConsolidatedShapeRow> Rows { get; set; }
        [DataField]
        public Guid? TransactionDetailID { get; set; }

        /// <summary>
        /// SaveForTuitionSubscription passes this list as-is to
        /// CreateAllSubscriptionsForPaymentSchedule. SetUpTuitionPaymentPlanForm renders each entry
        /// as a table row.
        /// </summary>
        [DataField]
        public List<PaymentSchedule.Full> PaymentSchedules { get; set; }
        /// <summary>
        /// PaymentConfirmation reads it and passes it to both confirmation-text builds. It also
        /// reads CreditAmount from it, so the value must be present for a confirmation text to be
        /// produced.
        /// </summary>
        [DataField]
        public MultiPartFormFeeStructure FeeStructure { get; set; }

        /// <summary>
        /// The portal's payment-type field, with choices from InvoicePaymentPublicTypePickList. It
        /// is listed in ApplyToInvoicePortalForm's data fields.
        /// </summary>
        [IsRequired]
        [NiceName("Payment Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [InvoicePaymentPublicTypePickList]
        public virtual string PaymentTypePublic { get; set; }

        [DataField]
        [NiceName("Description")]
        public string PaymentDescription { get; set; }

        /// <summary>
        /// A computed, read-only status. HTML encoding is turned off so the colored span renders as
        /// markup. Declined takes priority over pending, and the resolved flag picks the variant.
        /// For example: resolved with declined gives a dark-red "Declined (resolved)"; unresolved
        /// and pending gives a blue "Pending"; no flags set gives the green "Accepted" default.
        /// Posted values are discarded by the empty setter.
        /// </summary>
        [DataField]
        [NiceName("Status")]
        [DoNotEncode]
        public string PaymentStatus
        {
            get
            {
                // All three flags are read by name from the transformed record. This only works
                // while that record exposes boolean Pending, Declined and Resolved values.
                var pending = this.GetFromTransformObject<bool>("Pending");
                var declined = this.GetFromTransformObject<bool>("Declined");
                var resolved = this.GetFromTransformObject<bool>("Resolved");
                // The default when neither declined nor pending is set, whether or not the payment
                // is resolved.
                var display = "<span style=\"color:#090;\">Accepted</span>";
                if (resolved)
                {
                    if (declined)
                    {
                        display = "<span style=\"color:#900;\">Declined (resolved)</span>";
                    }
                    else if (pending)
                    {
                        display = "<span style=\"color:#009;\">Pending (resolved)</span>";
                    }
                }
                else
                {
                    if (declined)
                    {
                        display = "<span style=\"color:#F00;\">Declined (unresolved)</span>";
                    }
                    else if (pending)
                    {
                        display = "<span style=\"color:#00F;\">Pending</span>";
                    }
                }

                return display;

            }
            set { }
        }

        [DataField]
        [NiceName("Bank Name")]
        public string AchBankName { get; set; }

        [DataField]
        [NiceName("Type of Account")]
        [AchAccountTypesPickList]
        public string AchAccountType { get; set; }

        [DataField]
        [NiceName("Name on Account")]
        public string AchNameOnAccount { get; set; }

        [DataField]
        [NiceName("Routing Number")]
        public string AchRoutingNumber { get; set; }

        [DataField]
        [NiceName("Account Number")]
        public string AchAccountNumber { get; set; }

        /// <summary>
        /// The getter always returns "Unknown" and writes are dropped. ApplyToInvoice therefore
        /// puts the real formatted address into the returned dictionary under this same key, which
        /// is what the form shows.
        /// </summary>
        [DataField]
        [NiceName("Billing Address used to run card")]
        public string BillingAddressText
        {
            get { return "Unknown"; }
            set { }
        }
        [DataField]
        [NiceName("Type")]
        public string DonationType { get; set; }
        [DataField]
        [NiceName("Country")]
        [WorldCountryPickList]
        public string BillingCountryCode
        {
            // The view always reports the company country from client settings, and falls back to
            // "US" when that setting returns null. Posted values are ignored by the setter. The
            // save actions read the posted parameter, not this property.
            get { return Application.ClientSettings.CompanyCountry.GetValue() ?? "US"; }
            set { }
        }

        [DataField]
        [NiceName("Address")]
        public string BillingAddress1 { get; set; }

        [DataField]
        [NiceName("City")]
        public string BillingCity { get; set; }

        /// <summary>
        /// The region list is dynamic and depends on the CountryCode property.
        /// </summary>
        [DataField]
        [NiceName("State")]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = "CountryCode")]
        public string BillingRegion { get; set; }

        [DataField]
        [NiceName("Zip Code")]
        public string BillingPostalCode { get; set; }

        #region Various Payment Types

        // This isn't a real field so I could pass along the InvoiceID from one form to another.
        [DataField]
        public Guid InvoiceID { get; set; }

        public string InvoiceDescription { get; set; }

        /// <summary>
        /// Each of these required type-specific fields is shown by OverrideNewFormItems only when
        /// PaymentType equals the matching type, such as "Credit Card" or "Check".
        /// </summary>
        [DataField]
        [NiceName("Last four digits of Card Number")]
        [IsRequired]
        public string LastFourOnCreditCard { get; set; }

        [DataField]
        [NiceName("Check Number")]
        [IsRequired]
        public string CheckNumber { get; set; }

        [DataField]
        [NiceName("Name on Check")]
        [IsRequired]
        public string NameOnCheck { get; set; }

        [DataField]
        [NiceName("Name on Card")]
        [IsRequired]
        public string NameOnCard { get; set; }

        /// <summary>
        /// The picklist allows new values, so a typed name that is not yet on the list is still
        /// accepted as OtherType.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Type")]
        [PicklistField(PicklistName = typeof(PaymentTypeOtherTypesPickList), Mode = PicklistMode.Dynamic, AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Other Types")]
        public string OtherType { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Name")]
        public string OtherName { get; set; }

        [DataField]
        [NiceName("Account Number")]
        public string AccountNumber { get; set; }

        [DataField]
        [NiceName("Note")]
        public string OtherNote { get; set; }

        [DataField]
        [NiceName("Externally Processed Payment", "This is a payment that is processed outside of JalmeVo. For example, a payroll deduction is processed externally by the organization issuing the paycheck at the time a paycheck is issued.")]
        public bool AutoPayment { get; set; }

        [DataField]
        [NiceName("Given By")]
        public string GivenByName { get; set; }

        [DataField]
        [NiceName("Taken By")]
        [PicklistField(PicklistName = typeof(PaymentTypeCashTakenByNamesPickList), AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Cash Taken By Names")]
        public string TakenByName { get; set; }

        /// <summary>
        /// The full card fields are read by the save actions only when
        /// AuthNetConfig.HasAuthorizeNET is true. Under the same condition, OverrideNewFormItems
        /// replaces LastFourOnCreditCard on the form with these fields.
        /// </summary>
        [DataField]
        [NiceName("Card Number")]
        [IsRequired]
        public string CardNumber { get; set; }

        [DataField]
        [NiceName("CVV2 (3 or 4 digit code on credit card)")]
        [IsRequired]
        public string CVV2 { get; set; }

        [DataField]
        [NiceName("Expires Month")]
        [CreditCardExpiresMonthPickList]
        [IsRequired]
        public int? ExpiryMonth { get; set; }

        [DataField]
        [NiceName("Expires Year")]
        [CreditCardExpiresYearPickList]
        [IsRequired]
        public int? ExpiryYear { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets Payments used for transform.
        /// </summary>
        public List<Payment.Full> Payments { get; set; }

        /// <summary>
        /// PaymentConfirmation writes generated HTML here. HTML encoding is turned off so
        /// PaymentConfirmationForm's "{{ConfirmationText}}" template renders it as markup.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string ConfirmationText { get; set; }

        [DataField]
        public string ProcessingFeeAmount { get; set; }

        /// <summary>
        /// Read by PaymentConfirmation and passed into both confirmation-text builds.
        /// </summary>
        [DataField]
        public string AuthorizationCodes { get; set; }
        #endregion

        #region states

        /// <summary>
        /// The first step of the family payment wizard. If no PaymentOptions were posted, it
        /// returns a failed validation and the wizard does not move on. Otherwise it returns only
        /// the amount, the family and the options, so the distribute form starts from those values.
        /// </summary>
        public StateConfiguration DistributeAmountForFamily => new StateConfiguration()
        {
            Command = "DistributeAmountForFamily",
            LayoutCommand = "DistributeAmountForFamilyForm",
            Label = LabelConfiguration.TextAndIconAndQtip("Next", "tw-icon-chevron-right", "In the next step you'll choose how the payment is distributed across invoices or as an Account Credit"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var paymentOptions = p.GetValueOr<PaymentOptionsShape>("PaymentOptions", null);
                if (paymentOptions == null)
                {
                    // Starting from Success and adding a result is how this file builds a failure;
                    // the same pattern is checked later with WasSuccessful.
                    var failResult = ValidationResultCollection.Success;
                    failResult.AddResult("", "Please Provide Payment Information");
                    return failResult;
                }
                // A missing AmountToApply becomes 0 and a missing FamilyID stays null.
                return new { AmountToApply = p.GetValueOr<decimal>("AmountToApply", 0), FamilyID = p.GetValueOr<Guid?>("FamilyID", null), PaymentOptions = paymentOptions };
            })
        };

        /// <summary>
        /// Lists payments of one family that are not applied to invoices, using the grid's query
        /// modifiers for paging and sorting.
        /// </summary>
        public StateConfiguration UnappliedForFamily => new StateConfiguration
        {
            Command = "UnappliedForFamily",
            LayoutCommand = "UnappliedForFamilyForm",
            Label = LabelConfiguration.TextAndIconAndQtip("Unassigned Payments", "tw-icon-payment", "See unassigned payments for the chosen family"),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var FamilyID = p.GetValueOr<Guid?>("FamilyID", null);
                // FamilyID.Value throws InvalidOperationException when no FamilyID was posted, so
                // callers must always supply one.
                var result = Payment.App.SearchUnappliedForFamily(FamilyID.Value, p.GetQueryModifiers());
                return result;
            }),
        };

        /// <summary>
        /// Prepares the "move to another family" form. A payment that is still applied to any
        /// invoice or credit memo is refused with a message. Otherwise the full record is returned,
        /// with FamilyID and ApplySummary prefilled from the payment's current owner.
        /// </summary>
        public StateConfiguration AssignToFamily => new StateConfiguration()
        {
            Command = "AssignToFamily",
            LayoutCommand = "AssignToFamilyForm",
            Label = LabelConfiguration.TextAndIconAndQtip("Move to Another Family", "tw-icon-attachresource", "If the payment is not applied to any invoices, assign it to a Family as a credit on their account."),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;
                var paymentID = p.GetValueOr<Guid?>("PaymentID", null);
                // Without a PaymentID, the error is recorded, the lookup below is skipped, and the
                // failed result is returned.
                if (!paymentID.HasValue)
                {
                    result.AddResult("PaymentID", "Unable to locate the Payment Record, please refresh and try again. If the issue persists, contact support");
                }
                if (result.WasSuccessful)
                {
                    var paymentRecord = Payment.App.GetFull(paymentID.Value);
                    // Passing null query modifiers and taking PagedData gives the invoice
                    // applications of this payment.
                    var applies = PaymentAppliedToInvoice.App.GetByPaymentID(paymentID.Value, null).PagedData;
                    if (applies != null && applies.Count > 0)
                    {
                        // For example, two applications titled A and B give "Found 2 invoices (or
                        // Credit Memos) this payment is applied to. Un-apply before proceeding. A,
                        // B.". The same text is stored on the record and added as the blocking
                        // error.
                        paymentRecord.ApplySummary = string.Format("Found {0} invoices (or Credit Memos) this payment is applied to. Un-apply before proceeding. {1}.", applies.Count, string.Join(", ", applies.Select(x => x.InvoiceTitle)));
                        result.AddResult("Payment Applied", paymentRecord.ApplySummary);
                    }
                    else
                    {
                        // When the current owner is a family, that family becomes the default in
                        // the picker.
                        if (paymentRecord.ParentSystemClassID == new Family().GetSystemClassId())
                        {
                            var parent = Family.App.Get(paymentRecord.ParentID);
                            if (parent != null)
                            {
                                paymentRecord.FamilyID = parent.FamilyID;
                                paymentRecord.ApplySummary = "Payment is currently applied to " + parent.AccountTitle;
                            }
                        }
                        else if (paymentRecord.ParentSystemClassID == new Person().GetSystemClassId())
                        {
                            // When the current owner is a person, the family the person was added
                            // to earliest (lowest Created) becomes the default. The summary lists
                            // every family of that person.
                            var fsfps = Family.App.GetByPersonID(paymentRecord.ParentID, null).PagedData;
                            if (fsfps != null && fsfps.Count > 0)
                            {
                                var first = fsfps.OrderBy(x => x.Created).FirstOrDefault();
                                paymentRecord.FamilyID = first.FamilyID;
                                paymentRecord.ApplySummary = "Family(s) the current owner of this payment belong to: " + string.Join(", ", fsfps.Select(x => x.AccountTitle)) + ".";
                            }
                        }

                        // The record is returned even when the owner is neither a family nor a
                        // person, or no family was found. In that case FamilyID and ApplySummary
                        // keep their loaded values.
                        return paymentRecord;
                    }
                }
                // Reached only when PaymentID was missing or the payment is still applied, so the
                // form receives the errors and no record.
                return result;
            })
        };

        public StateConfiguration ApplyToFamily => new StateConfiguration()
        {
            Command = "ApplyToFamily",
            LayoutCommand = "ApplyToFamilyForm",
            Label = LabelConfiguration.TextAndIcon("Apply Credit", "tw-icon-apply"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "ApplyToFamily")
        };

        public StateConfiguration View => new StateConfiguration()
        {
            Command = "View",
            LayoutCommand = "ViewForm",
            Label = LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "GetFull")
        };

        /// <summary>
        /// The portal list of payments for a person's families. It is refreshed when Donation,
        /// Invoice or MultiPartFormRequest data changes.
        /// </summary>
        public StateConfiguration PortalGrid => new StateConfiguration
        {
            Command = "PortalGrid",
            LayoutCommand = "PortalGridForm",
            Label = LabelConfiguration.TextAndIcon("Payments", "tw-icon-payment"),
            OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(Invoice), typeof(MultiPartFormRequest) },
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var loggedInPersonID = Person.App.GetLoggedInPerson().PersonID;
                // When no PersonID is posted, the logged-in person's own payments are shown.
                var personID = p.GetValueOr<Guid>("PersonID", loggedInPersonID);
                // Another person's payments are shown only if the two share at least one family.
                // For example, if the caller is in families A and B and the requested person is in
                // B and C, the match on B allows it. If the requested person is only in C, or
                // either list is null, the request throws.
                if (personID != loggedInPersonID)
                {
                    var myFamilies = Family.App.GetByPersonID(loggedInPersonID, null).PagedData;
                    var theirFamilies = Family.App.GetByPersonID(personID, null).PagedData;
                    if (myFamilies == null || theirFamilies == null || !theirFamilies.Any(t => myFamilies.Any(m => m.FamilyID == t.FamilyID)))
                        throw new System.Exception("Unable to find payments for the requested person.");
                }

                return Payment.App.GetForFamilyByPersonID(personID, p.GetQueryModifiers());
            })
        };

        /// <summary>
        /// Uses the base GRIDFORM layout. The ForFamilyForm layout further down is a separate
        /// layout command.
        /// </summary>
        public StateConfiguration ForFamily => new StateConfiguration
        {
            Command = "ForFamily",
            LayoutCommand = "GRIDFORM",
            Label = LabelConfiguration.TextAndIcon("Payments", "tw-icon-payment"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "GetByFamilyID"),
        };

        /// <summary>
        /// Returns the posted parameters unchanged as the form's data. PortalApplyPaymentForm shows
        /// only a placeholder template.
        /// </summary>
        public StateConfiguration PortalApplyPayment => new StateConfiguration
        {
            Command = "PortalApplyPayment",
            LayoutCommand = "PortalApplyPaymentForm",
            Label = LabelConfiguration.TextAndIcon("Make a Payment", "tw-icon-addnew"),
            Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var invoices = p.GetValueAsListOrNull<Invoice.Full>("PortalApplyNewPayment");
                return p;

            })
        };

        /// <summary>
        /// Reuses the base Grid state and gives it its own command, layout and loader, so the same
        /// grid lists payments of one transaction detail.
        /// </summary>
        public virtual StateConfiguration ForTransactionDetail
        {
            get
            {
                var state = this.Grid;
                state.Command = "ForTransactionDetail";
                state.LayoutCommand = "ForTransactionDetailForm";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "GetByTransactionDetailID");
                return state;
            }
        }

        /// <summary>
        /// Only prefills the batch form: an empty BatchID, a start one day before the current time,
        /// and the current time as the end. Reconciliation itself runs in the GetBatchList action.
        /// </summary>
        public StateConfiguration RunBatch => new StateConfiguration()
        {
            Command = "RunBatch",
            LayoutCommand = "RunBatchForm",
            Label = LabelConfiguration.TextAndIcon("Run Batch", "tw-icon-addtobatch"),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = new { BatchID = "", First = DateTime.Now.AddDays(-1), Last = DateTime.Now };
                return result;
            })
        };

        public StateConfiguration AuthnetPaymentStatus => new StateConfiguration()
        {
            Command = "AuthnetPaymentStatus",
            LayoutCommand = "AuthnetPaymentStatusForm",
            Label = LabelConfiguration.TextAndIcon("Payment Status", "tw-icon-payment"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "GetConsolidatedForPaymentID")
        };

        /// <summary>
        /// Builds the confirmation page after a payment. It looks up the lead contract of a
        /// multi-part form instance, gathers that invoice's payment schedules that are still due,
        /// and generates one text for the screen and one for email. The email text is sent to the
        /// contract's confirmation recipients. Every failure is swallowed, so the posted parameters
        /// are always returned, with ConfirmationText set only when the whole build succeeded.
        /// </summary>
        public StateConfiguration PaymentConfirmation => new StateConfiguration()
        {
            Command = "PaymentConfirmation",
            LayoutCommand = "PaymentConfirmationForm",
            Label = LabelConfiguration.TextAndIcon("Payment Confirmation", "tw-icon-book"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                try
                {
                    var authCodes = p.GetValueOr<string>("AuthorizationCodes", null);
                    var schedules = new List<PaymentSchedule.Full>();
                    var isOfflinePayment = p.GetValueOr<bool>("IsOfflinePayment", false);
                    var multiPartFormInstanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                    LeadContract.Full contract = null;
                    // Schedules and the email are only involved when the posted
                    // MultiPartFormInstanceID leads to a contract. Otherwise schedules stays empty
                    // and no email is sent.
                    if (multiPartFormInstanceID.HasValue)
                    {
                        contract = LeadContract.App.GetByMultiPartFormInstanceID(multiPartFormInstanceID.Value, null).FirstOrDefault();
                        if (contract != null && contract.InvoiceID != null)
                        {
                            var invoiceID = contract.InvoiceID.Value;
                            var invoice = Invoice.App.GetByWithPaymentSchedules(invoiceID);
                            // Keeps schedules whose PaymentDueDate string compares at or after the
                            // current time rendered by ToProperString. This follows date order
                            // only when both strings use the same sortable format.
                            schedules = invoice.PaymentSchedules.Where(x => String.Compare(x.PaymentDueDate, System.DateTime.Now.ToProperString()) >= 0).ToList();
                        }
                    }

                    var feeStructure = p.GetValueOr<MultiPartFormFeeStructure>("FeeStructure", null);
                    var ProcessingFeeAmount = p.GetValueOr<decimal>("ProcessingFeeAmount", 0);
                    // A missing FeeStructure makes this line throw. The outer catch then skips the
                    // text, and the page gets no ConfirmationText.
                    var AccountCredit = feeStructure.CreditAmount;
                    // The two builds differ only in the boolean argument: false for the on-screen
                    // text and true for the email body.
                    string message = Payment.App.CreateContractConfirmationText(ProcessingFeeAmount, feeStructure, schedules, p.GetValueOr<string>("PaymentPlanPolicyFeeNotePublic", null), null, false, authCodes, isOfflinePayment, AccountCredit);
                    string emailMessage = Payment.App.CreateContractConfirmationText(ProcessingFeeAmount, feeStructure, schedules, p.GetValueOr<string>("PaymentPlanPolicyFeeNotePublic", null), null, true, authCodes, isOfflinePayment, AccountCredit);
                    // Send email to bursar regardless of the type of payment..
                    if (contract != null)
                    {
                        // Email failures are swallowed here so they cannot stop the on-screen
                        // confirmation text from being set below.
                        try
                        {
                            LeadContract.App.SendConfirmationEmail(contract, emailMessage);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    p["ConfirmationText"] = message;
                }
                catch
                { }

                return p;
            })
        };

        /// <summary>
        /// Echoes the posted parameters back as the form's data. The plan is created later by
        /// SaveForTuitionSubscription.
        /// </summary>
        public StateConfiguration SetUpTuitionPaymentPlan => new StateConfiguration
        {
            Command = "SetUpTuitionPaymentPlan",
            LayoutCommand = "SetUpTuitionPaymentPlanForm",
            Label = LabelConfiguration.TextAndIcon("Set up payment plan", "tw-icon-addnew"),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                return p;
            })
        };

        /// <summary>
        /// Prepares the portal "Add Payment" form for one invoice. When a payment plan exists for
        /// the invoice, it sets HasFee and builds the list of payment choices that Authorize.Net
        /// and the plan allow. The parameters are returned wrapped in a single-element list.
        /// </summary>
        public StateConfiguration ApplyToInvoicePortal => new StateConfiguration
        {
            Command = "ApplyToInvoicePortal",
            LayoutCommand = "ApplyToInvoicePortalForm",
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
                if (invoiceID == null)
                    throw new System.Exception("Unable to find Invoice Record");

                var invoiceGuid = invoiceID.GetValueOrDefault();

                var hasFee = false;

                var invoice = Invoice.App.Get(invoiceGuid);
                // The payment plan is looked up with the invoice ID. Without a plan, none of the
                // payment-choice keys are set.
                var invoicePaymentPlan = PaymentPlan.App.GetFull(invoiceGuid);
                if (invoicePaymentPlan != null)
                {
                    p["HasFee"] = true;
                    var pickOptions = new List<PickListItem>();
                    var pickDefault = "";
                    // Without Authorize.Net the option list stays empty. The default is then ""
                    // and ShowPaymentChoice is false.
                    if (AuthNetConfig.HasAuthorizeNET)
                    {
                        var atLeastOne = false;

                        if (AuthNetConfig.AllowCreditCards && invoicePaymentPlan.AllowCreditCard)
                        {
                            pickOptions.Add(new PickListItem("Credit Card", "Credit Card"));
                            pickDefault = "Credit Card";
                            atLeastOne = true;
                        }

                        // eCheck always goes to the front, and its default overrides the card
                        // default. For example, with both allowed the list is eCheck, Credit Card,
                        // Saved Payment Method and the default is eCheck. With only cards allowed
                        // it is Credit Card, Saved Payment Method and the default is Credit Card.
                        if (AuthNetConfig.AllowEChecks && invoicePaymentPlan.AllowACH)
                        {
                            var newOption = new PickListItem("eCheck", "eCheck");
                            if (pickOptions.Count == 0)
                                pickOptions.Add(newOption);
                            else
                                pickOptions.Insert(0, newOption);

                            p["eCheckTypeOfAccount"] = "Checking";
                            pickDefault = "eCheck";
                            atLeastOne = true;
                        }

                        // The saved-method option is offered only when at least one live method
                        // was added. So a list never holds only "Saved Payment Method".
                        if (atLeastOne)
                            pickOptions.Add(new PickListItem("Saved Payment Method", "Saved Payment Method"));
                    }

                    p["PaymentChoice"] = pickDefault;
                    // The choice is shown only when there is something to pick. For example, two
                    // or more options show the picker, and zero options hide it.
                    p["ShowPaymentChoice"] = pickOptions.Count > 1;
                    p["PaymentTypesAvailable"] = pickOptions;
                }

                p["UseDefaultAddress"] = false;

                return new List<object>() { p };
            })
        };

        /// <summary>
        /// Prepares the staff "apply payment to invoice" form. Invoices with active automatic
        /// recurring subscriptions are refused. Otherwise it builds a new payment from the
        /// parameters, sets its amount and owner from the invoice, and returns it as a dictionary
        /// with the invoice ID and a billing-address line added.
        /// </summary>
        public virtual StateConfiguration ApplyToInvoice => new StateConfiguration()
        {
            Command = "APPLYTOINVOICE",
            LayoutCommand = "APPLYTOINVOICEFORM",
            Mask = "Loading...",
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
                if (invoiceID == null)
                    throw new System.Exception("An InvoiceID was not provided! Please contact tech support.");
                // Manual payments are blocked whenever any active subscription exists for the
                // invoice, and the thrown message reaches the user.
                var subscriptions = PaymentSubscription.App.GetActiveFor(invoiceID);
                if (subscriptions != null && subscriptions.Count > 0)
                {
                    throw new System.Exception("This Invoice uses Automatic Recur Billing and cannot have payment added manually.");
                }

                var newPayment = GalsanexCrudApplicationLogicBase<Payment, tw_Payment, Payment.Full, Payment.App>.New(p);
                // The default amount is what is due on the invoice as of the current UTC time. A
                // posted AmountDue, handled next, replaces it.
                newPayment.Amount = Invoice.App.GetAmountDueAsOf(invoiceID.Value, DateTime.UtcNow);

                // This has to be done because of pass through on pick lists, the amountDue is being send with the amount possibly being zero which the pick list detects
                // to show a request to provide an amount value.
                var amountDue = p.GetValueOr<decimal?>("AmountDue", null);
                var forcePaymentDate = p.GetValueOr<string>("PaymentDate", null);
                if (amountDue.HasValue)
                    newPayment.Amount = amountDue.Value;

                // if time is provided in the invoice's open date we need to be able to provide something better for a payment date than that as default.
                if (!string.IsNullOrEmpty(forcePaymentDate))
                {
                    newPayment.PaymentDate = forcePaymentDate;
                }

                var invoiceRecord = Invoice.App.Get(invoiceID.Value);
                // The payment belongs to the invoice's family when it has one, and otherwise to
                // the invoice owner, with the system class chosen to match. For example, an
                // invoice with a FamilyID gets the Family system class.
                newPayment.ParentID = invoiceRecord.FamilyID ?? invoiceRecord.OwnerID;
                newPayment.ParentSystemClassID = (invoiceRecord.FamilyID != null) ? new Family().GetSystemClassId() : invoiceRecord.OwnerSystemClassID;

                // Converting to a dictionary lets keys that are not on the payment, such as
                // InvoiceID and BillingAddressText, travel to the form.
                var paymentObj = newPayment.AsDictionary();
                paymentObj["InvoiceID"] = invoiceID;
                // When BillingAddress1 is empty, the text asks staff to enter an address. That
                // text is what the credit-card section of the form shows.
                if (invoiceRecord != null && !string.IsNullOrEmpty(invoiceRecord.BillingAddress1))
                {
                    paymentObj["BillingAddressText"] = AddressHelper.MakeAddressForReportNoCrLf(invoiceRecord.BillingAddress1, invoiceRecord.BillingAddress2, invoiceRecord.BillingCity, invoiceRecord.BillingRegion, invoiceRecord.BillingPostalCode, invoiceRecord.BillingCountry);
                }
                else
                {
                    paymentObj["BillingAddressText"] = "Billing Address is unknown!  Please provide an address";
                }

                return paymentObj;
            })
        };
        #endregion

        #region action configurations
        /// <summary>
        /// Saves the family chosen in AssignToFamilyForm through Payment.App.AssignToFamily. It
        /// closes and refreshes the caller, and lists ParentTitle as the parameter to apply from
        /// the return.
        /// </summary>
        public ActionConfiguration DoAssignToFamily => new ActionConfiguration
        {
            Command = "DoAssignToFamily",
            Label = LabelConfiguration.TextAndIconAndQtip("Save", "tw-icon-saveandclose", "Assign this payment to the selected Family"),
            CausesDataChange = true,
            OperatingOnTypes = new List<Type>() { typeof(Payment), typeof(PaymentAppliedToInvoice) },
            Close = true,
            ResetDirty = true,
            Refresh = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            ApplyParametersOnReturn = new List<string>() { "ParentTitle" },
            Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "AssignToFamily"),
        };

        /// <summary>
        /// Saves a new payment to a family as account credit. It reads the posted payment type,
        /// builds the matching payment-type object, and calls ApplyNewPaymentToFamilyAsCredit
        /// inside one read-committed transaction. The gateway transaction is finalized on success
        /// and voided on failure. If PaymentType is empty, nothing is saved and Success is
        /// returned.
        /// </summary>
        public ActionConfiguration SaveForFamily => new ActionConfiguration
        {
            Command = "SaveForFamily",
            Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose"),
            CausesDataChange = true,
            OperatingOnTypes = new List<Type>() { typeof(Invoice), typeof(Payment), typeof(PaymentAppliedToInvoice), typeof(PaymentSchedule), typeof(Family) },
            Close = true,
            ResetDirty = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;
                //Get Family
                var familyID = p.GetValueOr<Guid?>("FamilyID", null);
                // A missing FamilyID throws instead of returning a validation message, so the
                // caller must always post one.
                if (!familyID.HasValue)
                    throw new System.Exception("Unable to locate Family Record");

                // Start data collection on payment record
                var paymentType = p.GetValueOr<string>("PaymentType", null);
                FinalizeAuthNetTransactionPayload finalize = new FinalizeAuthNetTransactionPayload();
                var amountApplied = p.GetValueOr<decimal>("Amount", 0);
                if (!result.WasSuccessful)
                    return result;

                var paymentDate = p.GetValueOr<string>("PaymentDate", null);
                // A missing date becomes the server's local current time, rendered by
                // ToProperString.
                if (String.IsNullOrEmpty(paymentDate))
                {
                    paymentDate = DateTime.Now.ToProperString();
                }

                // Convert.ToDateTime parses with the current culture and throws FormatException
                // when the posted string cannot be parsed.
                var paymentDateValue = Convert.ToDateTime(paymentDate);
                // At most one of these holders is filled, selected by the exact PaymentType
                // string. The others stay null, and all of them are passed positionally to the
                // save call.
                PaymentTypeCheck paymentTypeCheck = null;
                PaymentTypeCreditCard.Full paymentTypeCreditCard = null;
                PaymentTypeOther paymentTypeOther = null;
                PaymentTypeCash paymentTypeCash = null;
                PaymentTypeAdjustment paymentTypeAdjustment = null;
                PaymentTypeAch.Full paymentTypeAch = null;
                PaymentTypeExternal.Full paymentTypeExternal = null;
                if (!String.IsNullOrEmpty(paymentType))
                {
                    if (paymentType == "Check")
                    {
                        paymentTypeCheck = new PaymentTypeCheck()
                        {
                            CheckNumber = p.GetValueOr<string>("CheckNumber", null),
                            NameOnCheck = p.GetValueOr<string>("NameOnCheck", null),
                        };
                    }
                    else if (paymentType == "Credit Card")
                    {
                        paymentTypeCreditCard = new PaymentTypeCreditCard.Full()
                        {
                            CardType = "",
                            NameOnCard = p.GetValueOr<string>("NameOnCard", null),
                            LastFour = p.GetValueOr<string>("LastFourOnCreditCard", null),
                        };
                        // Full card data and the billing address are collected only when
                        // Authorize.Net is configured. Otherwise only the name and last four
                        // digits are recorded.
                        if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.HasAuthorizeNET)
                        {
                            paymentTypeCreditCard.CardNumber = p.GetValueOr<string>("CardNumber", null);
                            paymentTypeCreditCard.CVV2 = p.GetValueOr<string>("CVV2", null);
                            paymentTypeCreditCard.ExpiryMonth = p.GetValueOr<int?>("ExpiryMonth", null);
                            paymentTypeCreditCard.ExpiryYear = p.GetValueOr<int?>("ExpiryYear", null);

                            // Error-checking occurs in transaction processing or else the data is not available.
                            paymentTypeCreditCard.BillingAddress1 = p.GetValueOr<string>("BillingAddress1", null);
                            paymentTypeCreditCard.BillingCity = p.GetValueOr<string>("BillingCity", null);
                            paymentTypeCreditCard.BillingRegion = p.GetValueOr<string>("BillingRegion", null);
                            paymentTypeCreditCard.BillingPostalCode = p.GetValueOr<string>("BillingPostalCode", null);
                            paymentTypeCreditCard.BillingCountryCode = p.GetValueOr<string>("BillingCountryCode", null);
                        }
                    }
                    else if (paymentType == "Cash")
                    {
                        paymentTypeCash = new PaymentTypeCash()
                        {
                            GivenByName = p.GetValueOr<string>("GivenByName", null),
                            TakenByName = p.GetValueOr<string>("TakenByName", null),
                        };
                    }
                    else if (paymentType == "Other")
                    {
                        paymentTypeOther = new PaymentTypeOther()
                        {
                            OtherPaymentType = p.GetValueOr<string>("OtherType", null),
                            Name = p.GetValueOr<string>("OtherName", null),
                            AccountNumber = p.GetValueOr<string>("AccountNumber", null),
                            Note = p.GetValueOr<string>("OtherNote", null),
                        };
                    }
                    else if (paymentType == "Adjustment")
                    {
                        // An adjustment records the same amount as the payment itself.
                        paymentTypeAdjustment = new PaymentTypeAdjustment()
                        {
                            AdjustmentAmount = amountApplied
                        };
                    }
                    else if (paymentType == "eCheck")
                    {
                        // eCheck is rejected with an exception, not a validation result, when
                        // Authorize.Net is not set up.
                        if (!Galsanex.Common.AuthNet.Lib.AuthNetConfig.HasAuthorizeNET)
                        {
                            throw new System.Exception("eCheck payments cannot be made. (Authorize.Net is not setup)");
                        }

                        paymentTypeAch = new PaymentTypeAch.Full()
                        {
                            BankName = p.GetValueOr<string>("AchBankName", null),
                            RoutingNumber = p.GetValueOr<string>("AchRoutingNumber", null),
                            NameOnAccount = p.GetValueOr<string>("AchNameOnAccount", null),
                            AccountType = p.GetValueOr<string>("AchAccountType", null),
                            AccountNumber = p.GetValueOr<string>("AchAccountNumber", null),
                        };
                    }
                    else if (paymentType == "Saved Payment Method")
                    {
                        // When no saved profile is posted, the external holder stays null and the
                        // save still runs with no payment-type object.
                        var externalPaymentProfileID = p.GetValueOr<Guid?>("FamilyExternalPaymentProfileID", null);
                        if (externalPaymentProfileID.HasValue)
                        {
                            var epp = ExternalPaymentProfile.App.GetFull(externalPaymentProfileID.Value);
                            paymentTypeExternal = new PaymentTypeExternal.Full()
                            {
                                ExternalPaymentProfileID = externalPaymentProfileID.Value,
                                JalmeVoCustomerProfileID = epp.JalmeVoCustomerProfileID,
                                JalmeVoPaymentProfileID = epp.JalmeVoPaymentProfileID,
                                CustomerProfileID = epp.CustomerProfileID,
                                PaymentProfileID = epp.PaymentProfileID,
                                UseJalmeVoAuthnet = false
                            };
                        }

                    }
                    else if (paymentType == "Available Credit")
                    {
                        // Choosing available credit always fails with a message, which also skips
                        // the save block below.
                        result.AddResult("", "Feature not yet implemented, Please head to the individual credit memos and apply payments from there.");
                    }
                    else
                    {
                        result.AddResult("", "Select a Valid Payment type to continue");
                    }

                    // Transaction Processing is here for the new transaction.
                    if (result.WasSuccessful)
                    {
                        var paymentTransactionDescription = string.Format("Payment Applied to invoice Type {0} of amount {1}", paymentType, amountApplied);
                        Dictionary<Guid, decimal> appliedDetails = new Dictionary<Guid, decimal>();
                        // Recording the payment and finalizing or voiding the gateway transaction
                        // share one transaction scope. The scope is completed only when everything
                        // succeeded.
                        using (var ts = TransactionHelper.NewReadCommitted())
                        {
                            // finalize is set by the callee through the out parameter. When it is
                            // non-null, a gateway transaction was started and must be finalized or
                            // voided below.
                            result += Payment.App.ApplyNewPaymentToFamilyAsCredit(out finalize, familyID.Value, paymentType, false, paymentDateValue, amountApplied, paymentTypeCheck, paymentTypeCreditCard, paymentTypeAch, paymentTypeCash, paymentTypeOther, paymentTypeAdjustment, paymentTypeExternal);
                            if (finalize != null)
                            {
                                if (result.WasSuccessful)
                                {
                                    result += Payment.App.FinalizeAuthnetTransaction(finalize);
                                }
                                else
                                {
                                    // On failure the started gateway transaction is voided, so no
                                    // charge remains for a payment that was not recorded.
                                    Payment.App.VoidAuthnetTransaction(finalize);
                                }
                            }

                            if (result.WasSuccessful)
                            {
                                // Without this call, leaving the using block does not commit the
                                // work done inside the scope.
                                ts.Complete();
                            }
                        }
                    }
                }
                // Transaction finalized if all in one transaction.

                return result;
            }),
        };

        /// <summary>
        /// Runs batch reconciliation for the posted settlement range. Missing dates default to the
        /// last 30 days up to now, and Force defaults to false.
        /// </summary>
        public ActionConfiguration GetBatchList => new ActionConfiguration()
        {
            Command = "GetBatchList",
            Label = LabelConfiguration.TextAndIcon("Get Batch List", "tw-icon-globe"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                DateTime FirstDate = p.GetValueOr<DateTime>("FirstSettlementDate", DateTime.Now.AddDays(-30));
                DateTime LastDate = p.GetValueOr<DateTime>("LastSettlementDate", DateTime.Now);
                var forceIt = p.GetValueOr<bool>("Force", false);
                var result = ExternalPaymentBatch.App.ReconcileAuthnetBatchs(FirstDate, LastDate, forceIt);
                return result;
            })
        };

        /// <summary>
        /// Creates the recurring subscriptions for an invoice's payment schedule. It builds AVS
        /// data from the billing fields in PaymentOptions, using the configured AVS level.
        /// PaymentOptions and InvoiceID must both be present, because the code dereferences them
        /// without checks.
        /// </summary>
        public ActionConfiguration SaveForTuitionSubscription => new ActionConfiguration
        {
            Command = "SaveForTuitionSubscription",
            Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose"),
            Close = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                List<PaymentSchedule.Full> schedules = p.GetValueOr<List<PaymentSchedule.Full>>("PaymentSchedules", null);
                var invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
                var invoiceSystemClassID = new Invoice().GetSystemClassId();
                decimal amount = p.GetValueOr<decimal>("Amount", 0M);
                var paymentOptions = p.GetValueOr<PaymentOptionsShape>("PaymentOptions", null);
                var avsInfoToUse = new AVSInfo()
                {
                    AVSLevel = AuthNetConfig.AVSLevel,
                    BillingAddressLine1 = paymentOptions.BillingAddressLine1,
                    BillingCity = paymentOptions.BillingCity,
                    BillingRegion = paymentOptions.BillingRegion,
                    BillingCountryCode = paymentOptions.BillingCountryCode,
                    BillingPostalCode = paymentOptions.BillingPostalCode
                };

                // The third argument is passed as an empty string; the payment object comes from
                // PaymentOptions.GetPaymentObject.
                var result = PaymentSubscription.App.CreateAllSubscriptionsForPaymentSchedule(invoiceID.Value, invoiceSystemClassID, "", amount, schedules, avsInfoToUse, paymentOptions.GetPaymentObject());
                return result;
            })
        };
        /// <summary>
        /// The portal save-and-apply action. It takes the payment type from
        /// PaymentOptions.OnlinePaymentType and rejects amounts above what the invoice still owes.
        /// It accepts only Credit Card, eCheck or Saved Payment Method, then calls
        /// ApplyNewPaymentToInvoiceAndClose. When PaymentOptions is missing, it returns Success
        /// without saving anything.
        /// </summary>
        public virtual ActionConfiguration SaveForInvoicePublic => new ActionConfiguration()
        {
            Command = "SaveForInvoicePublic",
            Label = LabelConfiguration.TextAndIcon("Save and Apply", "tw-icon-saveandclose"),
            CausesDataChange = true,
            OperatingOnTypes = new List<Type>() { typeof(Invoice), typeof(Payment), typeof(PaymentAppliedToInvoice), typeof(PaymentSchedule) },
            Close = true,
            ResetDirty = true,
            Mask = "Saving payment and applying to invoice..",
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;
                var paymentOptions = p.GetValueOr<PaymentOptionsShape>("PaymentOptions", null);
                if (paymentOptions == null)
                    return result;
                var paymentType = paymentOptions.OnlinePaymentType;
                var amount = p.GetValueOr<decimal>("Amount", 0);
                var validateInvoiceID = p.GetValueOr<Guid?>("InvoiceID", null);
                if (!validateInvoiceID.HasValue)
                    throw new System.Exception("An InvoiceID was not provided so I cannot save and apply this payment.  Please contact tech support!");

                var invoiceID = validateInvoiceID.Value;
                // Date and Date only are supported by the backend code which uses multiple formats all in one, so give it what it needs in Date-only format.

                // The client timezone normalization must be used because we are bypassing the normalization steps when we use the current time!
                // Missed data will otherwise not get picked in the payment log system... which is the primary target of this code.
                var paymentDate = p.GetValueOr<string>("PaymentDate", null);
                if (string.IsNullOrEmpty(paymentDate))
                    paymentDate = Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();

                // Convert.ToDateTime uses the current culture and throws on a string it cannot
                // parse.
                var paymentDateValue = Convert.ToDateTime(paymentDate);
                var invoice = Invoice.App.GetFull(invoiceID);
                // A null StillDue counts as 0. For example, with 150 still due a posted 200 fails
                // with "Amount cannot be greater than invoice's outstanding amount ($150.00)", in
                // the server culture's currency format.
                if (amount > invoice.StillDue.GetValueOrDefault())
                    result.AddResult("Amount", string.Format("Amount cannot be greater than invoice's outstanding amount ({0:C})", invoice.StillDue.GetValueOrDefault()));

                PaymentTypeCheck paymentTypeCheck = null;
                PaymentTypeCreditCard.Full paymentTypeCreditCard = null;
                PaymentTypeOther paymentTypeOther = null;
                PaymentTypeCash paymentTypeCash = null;
                PaymentTypeAdjustment paymentTypeAdjustment = null;
                PaymentTypeAch.Full paymentTypeAch = null;
                PaymentTypeExternal.Full paymentTypeExternal = null;
                // The branch also needs a successful result so far. When the amount check failed,
                // the else branch below runs and adds "Please choose the payment type." to that
                // error.
                if (!String.IsNullOrEmpty(paymentType) && result.WasSuccessful)
                {
                    if (paymentType == "Credit Card")
                    {
                        paymentTypeCreditCard = new PaymentTypeCreditCard.Full()
                        {
                            CardType = "",
                            NameOnCard = p.GetValueOr<string>("NameOnCard", null),
                            LastFour = p.GetValueOr<string>("LastFourOnCreditCard", null),
                        };
                        if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.HasAuthorizeNET)
                        {
                            paymentTypeCreditCard.CardNumber = p.GetValueOr<string>("CardNumber", null);
                            paymentTypeCreditCard.CVV2 = p.GetValueOr<string>("CVV2", null);
                            paymentTypeCreditCard.ExpiryMonth = p.GetValueOr<int?>("ExpiryMonth", null);
                            paymentTypeCreditCard.ExpiryYear = p.GetValueOr<int?>("ExpiryYear", null);

                            // Error-checking occurs in transaction processing or else the data is not available.
                            paymentTypeCreditCard.BillingAddress1 = p.GetValueOr<string>("BillingAddress1", null);
                            paymentTypeCreditCard.BillingCity = p.GetValueOr<string>("BillingCity", null);
                            paymentTypeCreditCard.BillingRegion = p.GetValueOr<string>("BillingRegion", null);
                            paymentTypeCreditCard.BillingPostalCode = p.GetValueOr<string>("BillingPostalCode", null);
                            paymentTypeCreditCard.BillingCountryCode = p.GetValueOr<string>("BillingCountryCode", null);
                        }
                    }
                    else if (paymentType == "eCheck")
                    {
                        if (!AuthNetConfig.HasAuthorizeNET)
                        {
                            throw new System.Exception("eCheck payments cannot be made. (Authorize.Net is not setup)");
                        }

                        paymentTypeAch = new PaymentTypeAch.Full()
                        {
                            BankName = p.GetValueOr<string>("AchBankName", null),
                            RoutingNumber = p.GetValueOr<string>("AchRoutingNumber", null),
                            NameOnAccount = p.GetValueOr<string>("AchNameOnAccount", null),
                            AccountType = p.GetValueOr<string>("AchAccountType", null),
                            AccountNumber = p.GetValueOr<string>("AchAccountNumber", null),
                        };
                    }
                    else if (paymentType == "Saved Payment Method")
                    {
                        var externalPaymentProfileID = p.GetValueOr<Guid?>("ExternalPaymentProfileID", null);
                        // A missing profile is reported as a validation error, and the gate below
                        // keeps .Value from being read.
                        if (!externalPaymentProfileID.HasValue)
                            result.AddResult("Saved Payment Method", "Please select a payment method");

                        if (result.WasSuccessful)
                        {
                            var epp = ExternalPaymentProfile.App.GetFull(externalPaymentProfileID.Value);
                            // Only the profile IDs are copied here; unlike SaveForFamily, the
                            // other flags are not set.
                            paymentTypeExternal = new PaymentTypeExternal.Full()
                            {
                                ExternalPaymentProfileID = externalPaymentProfileID.Value,
                                CustomerProfileID = epp.CustomerProfileID,
                                PaymentProfileID = epp.PaymentProfileID
                            };
                        }
                    }
                    else result.AddResult(ValidationResult.InvalidField("PaymentType", "The payment type provided was not known! (" + paymentType + ")"));

                    if (result.WasSuccessful)
                    {
                        var paymentDescription = string.Format("Payment Applied to invoice Type {0} of amount {1}", paymentType, amount);

                        // Call Newer method that handles schedules as well..
                        result += Payment.App.ApplyNewPaymentToInvoiceAndClose(amount, invoiceID, null, default(int?), paymentType, paymentTypeCheck, paymentTypeCreditCard, paymentTypeCash, paymentTypeOther, paymentTypeAdjustment, paymentTypeAch, paymentDateValue, null, paymentDescription, paymentTypeExternal);
                    }
                }
                else result.AddResult(ValidationResult.InvalidField("PaymentType", "Please choose the payment type."));
                return result;
            })
        };
        /// <summary>
        /// The staff save-and-apply action used by ApplyToInvoiceForm. It accepts Check, Credit
        /// Card, Cash, Other, Adjustment and eCheck, builds the matching payment-type object, and
        /// applies the payment to the invoice through ApplyNewPaymentToInvoiceAndClose with no
        /// saved profile.
        /// </summary>
        public virtual ActionConfiguration SaveForInvoice => new ActionConfiguration()
        {
            Command = "SAVEFORINVOICE",
            Label = LabelConfiguration.TextAndIcon("Save and Apply", "tw-icon-saveandclose"),
            CausesDataChange = true,
            OperatingOnTypes = new List<Type>() { typeof(Invoice), typeof(Payment), typeof(PaymentAppliedToInvoice), typeof(PaymentSchedule) },
            Close = true,
            ResetDirty = true,
            Mask = "Saving payment and applying to invoice..",
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;

                var paymentType = p.GetValueOr<string>("PaymentType", null);
                var amount = p.GetValueOr<decimal>("Amount", 0);
                var invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);

                // The client timezone normalization must be used because we are bypassing the normalization steps when we use the current time!
                // Missed data will otherwise not get picked in the payment log system... which is the primary target of this code.
                var paymentDate = p.GetValueOr<string>("PaymentDate", null);
                if (string.IsNullOrEmpty(paymentDate))
                    paymentDate = Application.ClientSettings.ClientSettingsHelper.NormalizeToClientTimezone(DateTime.UtcNow).ToProperString();
                // The date is parsed before the InvoiceID check, so an unparseable date throws
                // even when InvoiceID is also missing.
                var paymentDateValue = Convert.ToDateTime(paymentDate);
                if (!invoiceID.HasValue)
                    throw new System.Exception("An InvoiceID was not provided so I cannot save and apply this payment.  Please contact tech support!");

                PaymentTypeCheck paymentTypeCheck = null;
                PaymentTypeCreditCard.Full paymentTypeCreditCard = null;
                PaymentTypeOther paymentTypeOther = null;
                PaymentTypeCash paymentTypeCash = null;
                PaymentTypeAdjustment paymentTypeAdjustment = null;
                PaymentTypeAch.Full paymentTypeAch = null;
                if (!String.IsNullOrEmpty(paymentType))
                {
                    if (paymentType == "Check")
                    {
                        paymentTypeCheck = new PaymentTypeCheck()
                        {
                            CheckNumber = p.GetValueOr<string>("CheckNumber", null),
                            NameOnCheck = p.GetValueOr<string>("NameOnCheck", null),
                        };
                    }
                    else if (paymentType == "Credit Card")
                    {
                        paymentTypeCreditCard = new PaymentTypeCreditCard.Full()
                        {
                            CardType = "",
                            NameOnCard = p.GetValueOr<string>("NameOnCard", null),
                            LastFour = p.GetValueOr<string>("LastFourOnCreditCard", null),
                        };
                        if (Galsanex.Common.AuthNet.Lib.AuthNetConfig.HasAuthorizeNET)
                        {
                            paymentTypeCreditCard.CardNumber = p.GetValueOr<string>("CardNumber", null);
                            paymentTypeCreditCard.CVV2 = p.GetValueOr<string>("CVV2", null);
                            paymentTypeCreditCard.ExpiryMonth = p.GetValueOr<int?>("ExpiryMonth", null);
                            paymentTypeCreditCard.ExpiryYear = p.GetValueOr<int?>("ExpiryYear", null);

                            // Error-checking occurs in transaction processing or else the data is not available.
                            paymentTypeCreditCard.BillingAddress1 = p.GetValueOr<string>("BillingAddress1", null);
                            paymentTypeCreditCard.BillingCity = p.GetValueOr<string>("BillingCity", null);
                            paymentTypeCreditCard.BillingRegion = p.GetValueOr<string>("BillingRegion", null);
                            paymentTypeCreditCard.BillingPostalCode = p.GetValueOr<string>("BillingPostalCode", null);
                            paymentTypeCreditCard.BillingCountryCode = p.GetValueOr<string>("BillingCountryCode", null);
                        }
                    }
                    else if (paymentType == "Cash")
                    {
                        paymentTypeCash = new PaymentTypeCash()
                        {
                            GivenByName = p.GetValueOr<string>("GivenByName", null),
                            TakenByName = p.GetValueOr<string>("TakenByName", null),
                        };
                    }
                    else if (paymentType == "Other")
                    {
                        paymentTypeOther = new PaymentTypeOther()
                        {
                            OtherPaymentType = p.GetValueOr<string>("OtherType", null),
                            Name = p.GetValueOr<string>("OtherName", null),
                            AccountNumber = p.GetValueOr<string>("AccountNumber", null),
                            Note = p.GetValueOr<string>("OtherNote", null),
                        };
                    }
                    else if (paymentType == "Adjustment")
                    {
                        paymentTypeAdjustment = new PaymentTypeAdjustment()
                        {
                            AdjustmentAmount = amount
                        };
                    }
                    else if (paymentType == "eCheck")
                    {
                        if (!Galsanex.Common.AuthNet.Lib.AuthNetConfig.HasAuthorizeNET)
                        {
                            throw new System.Exception("eCheck payments cannot be made. (Authorize.Net is not setup)");
                        }

                        paymentTypeAch = new PaymentTypeAch.Full()
                        {
                            BankName = p.GetValueOr<string>("AchBankName", null),
                            RoutingNumber = p.GetValueOr<string>("AchRoutingNumber", null),
                            NameOnAccount = p.GetValueOr<string>("AchNameOnAccount", null),
                            AccountType = p.GetValueOr<string>("AchAccountType", null),
                            AccountNumber = p.GetValueOr<string>("AchAccountNumber", null),
                        };
                    }
                    else result.AddResult(ValidationResult.InvalidField("PaymentType", "The payment type provided was not known! (" + paymentType + ")"));

                    if (result.WasSuccessful)
                    {
                        var paymentDescription = string.Format("Payment Applied to invoice Type {0} of amount {1}", paymentType, amount);

                        // Call Newer method that handles schedules as well..
                        result += Payment.App.ApplyNewPaymentToInvoiceAndClose(amount, invoiceID.Value, null, default(int?), paymentType, paymentTypeCheck, paymentTypeCreditCard, paymentTypeCash, paymentTypeOther, paymentTypeAdjustment, paymentTypeAch, paymentDateValue, null, paymentDescription, null);
                    }
                }
                else result.AddResult(ValidationResult.InvalidField("PaymentType", "Please choose the payment type."));
                return result;
            })
        };
        #endregion

        #region layout configurations

        /// <summary>
        /// The distribute step of the family payment wizard. It shows the helper amounts, a radio
        /// group whose items come from PaymentScheduleApplyChoicePickList, and one money field per
        /// family invoice. Negative amounts are not allowed. The Save button runs SaveForFamily.
        /// </summary>
        public LayoutConfiguration DistributeAmountForFamilyForm => new FormConfiguration()
        {
            LayoutCommand = "DistributeAmountForFamilyForm",
            Label = LabelConfiguration.TextOnly("Distribute Payment"),
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("SaveForFamily") },
            DataFields = new List<string>() { "AmountToApply", "AmountDisplay", "ApplyAmountTotal", "RemainingToApply", "ScheduleChoice", "InvoiceNumber", "PaymentOptions" },
            Items = new List<LayoutFieldConfiguration>()
            {
                new BoxFormConfiguration(){ Collapsed = false, Collapsible = false, Label = LabelConfiguration.TextOnly("Distribute Amount"), Items = new List<LayoutFieldConfiguration>(){
                    FieldConfiguration.TemplateField("Update the Amount Field to recalculate these helper values"),
                    FieldConfiguration.Auto("AmountDisplay").WithTemplate("Payment Amount: {{AmountDisplay}}"),
                    FieldConfiguration.Auto("ApplyAmountTotal").WithTemplate("Total Applied: {{money ApplyAmountTotal}}"),
                    FieldConfiguration.Auto("RemainingToApply").WithTemplate("Remaining: {{money RemainingToApply}}"),
                    FieldConfiguration.RadioGroup("ScheduleChoice", "Schedule Choice", new RadioGroupConfiguration(){ Items = new PaymentScheduleApplyChoicePickList().GetItems(null)}),
                    new InlineListConfiguration()
                    {
                        PropertyName = "FamilyInvoices",
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<hr>"),
                            new FH(new FFH()
                            {
                                FieldConfiguration.TemplateField("Invoice: {{InvoiceNumber}}"),
                                FieldConfiguration.TemplateField("Invoice Balance: {{money Balance}}"),
                                FieldConfiguration.MoneyField("AmountToApply", "Amount", new MoneyFieldConfiguration(){ AllowNegative = false }),
                            })
                        }
                    }
                }}
            }

        };

        /// <summary>
        /// Read-only grid of a family's unassigned payments. Double-clicking a row or using the
        /// context menu runs Edit, labelled "View". Its data fields must include every column the
        /// grid shows.
        /// </summary>
        public LayoutConfiguration UnappliedForFamilyForm => new FormConfiguration()
        {
            LayoutCommand = "UnappliedForFamilyForm",
            Label = LabelConfiguration.TextOnly("Unapplied Payments for Family"),
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Edit").WithLabel(LabelConfiguration.TextAndIconAndQtip("View", "tw-icon-quick-view", "View Payment Information")) },
            DataFields = new List<string>() { "PaymentID", "ParentID", "ParentSystemClassID", "ParentSystemClassTitle", "ParentTitle", "PaymentType", "PaymentDate", "PaymentDescription", "TransactionId", "AuthnetCurrentStatus", "Amount", "Unapplies", "AmountApplied", "AmountUnapplied" },
            IgnoreDirty = true,
            ListenForDataChanges = true,
            Items = new List<LayoutFieldConfiguration>()
            {
                new GridConfiguration()
                {
                    // IncludeBulkCheckAsPropertyName sends the grid's row checkboxes as an
                    // "Include" value on each row.
                    DoubleClickPropertyName = "Edit",
                    ColumnSetup = new List<GridColumnConfiguration>()
                    {
                        GridColumnConfiguration.Simple("PaymentID", 0),
                        GridColumnConfiguration.Simple("ParentTitle", 100),
                        GridColumnConfiguration.Simple("PaymentType", 100),
                        GridColumnConfiguration.Simple("PaymentDate", 100),
                        GridColumnConfiguration.Simple("Amount", 100),
                        GridColumnConfiguration.Simple("PaymentDescription", 100),
                        GridColumnConfiguration.Simple("TransactionId", 100),
                        GridColumnConfiguration.Simple("AuthnetCurrentStatus", 100),
                        GridColumnConfiguration.Simple("AmountApplied", 100),
                        GridColumnConfiguration.Simple("AmountUnapplied", 100),
                    },
                    ContextMenu = new List<ContextMenuConfiguration>() { new ContextMenuConfiguration() { PropertyName = "Edit", Title = "View" } },
                    PropertyName = "Unapplies",
                    IncludeBulkCheckAsPropertyName = "Include"
                }
            },
            BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
        };

        /// <summary>
        /// Adjusts the base grid form and changes only its layout command and label.
        /// </summary>
        public LayoutConfiguration ForFamilyForm
        {
            get
            {
                var layout = RunAdjustment(this.GridForm);
                layout.LayoutCommand = "ForFamilyForm";
                layout.Label = LabelConfiguration.TextOnly("Payments Applied to Invoicess");
                return layout;
            }
        }

        /// <summary>
        /// The confirmation form for AssignToFamily. It shows amount, date and ApplySummary as a
        /// template, plus the FamilyID picker. DoAssignToFamily performs the save.
        /// </summary>
        public LayoutConfiguration AssignToFamilyForm => new FormConfiguration()
        {
            LayoutCommand = "AssignToFamilyForm",
            Label = LabelConfiguration.TextOnly("Assign Payment to a Family"),
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("DoAssignToFamily"), ToolbarItemConfiguration.Action("Close") },
            DataFields = new List<string>() { "PaymentID", "ParentTitle", "ParentSystemClassID", "ParentSystemClassTitle", "FamilyID", "Amount", "PaymentDate", "ApplySummary", "Confirmed" },
            Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("<h1>Payment Amount: {{money Amount}}</h1><h1>Payment Date: {{PaymentDate}}</h1><p>{{ApplySummary}}</p>"),
                FieldConfiguration.Auto("FamilyID"),
            }
        };

        /// <summary>
        /// Reuses the adjusted new-payment form for family credit. It swaps the save button for
        /// SaveForFamily, adds the card, billing and distribution fields to the data sent, and
        /// replaces the saved-profile picker with the family-scoped one so that SaveForFamily's key
        /// is filled.
        /// </summary>
        public LayoutConfiguration ApplyToFamilyForm
        {
            get
            {
                var layout = RunAdjustment(this.NewForm);
                layout.LayoutCommand = "ApplyToFamilyForm";
                layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("SaveForFamily") };
                layout.DataFields = layout.DataFields
                    .AddTo("InvoiceID")
                    .AddTo("CardNumber")
                    .AddTo("CVV2")
                    .AddTo("ExpiryMonth")
                    .AddTo("ExpiryYear")
                    .AddTo("BillingAddressText")
                    .AddTo("BillingAddress1")
                    .AddTo("BillingCity")
                    .AddTo("BillingRegion")
                    .AddTo("BillingPostalCode")
                    .AddTo("BillingCountryCode")
                    .AddTo("FamilyInvoices")
                    .AddTo("AmountToApply")
                    .AddTo("AmountDisplay")
                    .AddTo("AvailableCredit")
                    .AddTo("ApplyAmountTotal")
                    .AddTo("RemainingToApply")
                    .AddTo("ScheduleChoice");
                layout.Items.ReplaceBy(x => x.PropertyName == "ExternalPaymentProfileID", FieldConfiguration.Picklist("FamilyExternalPaymentProfileID", new PicklistConfiguration() { PicklistName = typeof(ExternalPaymentProfileByFamilyPickList), Mode = PicklistMode.Dynamic }));
                return layout;
            }
        }

        /// <summary>
        /// A portal summary of one payment. It shows description, amount and date, above a
        /// PaymentAppliedToInvoiceView subview run with its ForPaymentPortal command.
        /// </summary>
        public LayoutConfiguration ViewForm => new FormConfiguration()
        {
            LayoutCommand = "ViewForm",
            Label = LabelConfiguration.TextOnly("Payment Details"),
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close") },
            DataFields = new List<string>() { "PaymentID", "PaymentDescription", "Amount", "PaymentDate" },
            Items = new List<LayoutFieldConfiguration>()
            {
                new FH(new FFH()
                {
                    FieldConfiguration.TemplateField("<h4>Payment Description</h4><p>{{PaymentDescription}}</p>"),
                    FieldConfiguration.TemplateField("<h4>Amount</h4><p>{{money Amount}}</p>"),
                    FieldConfiguration.TemplateField("<h4>Payment Date</h4><p>{{PaymentDate}}</p>"),
                }),
                SubviewConfiguration.SimpleAsFit("", typeof(PaymentAppliedToInvoiceView), "ForPaymentPortal"),
            }
        };
        /// <summary>
        /// Portal grid with checkmarks hidden, newest payment first. Double-clicking a row opens
        /// the View state.
        /// </summary>
        public LayoutConfiguration PortalGridForm => new FormConfiguration()
        {
            LayoutCommand = "PortalGridForm",
            DataFields = new List<string>() { "PaymentID", "PaymentType", "PaymentDate", "Amount", "PaymentDescription" },
            ListenForDataChanges = true,
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("View") },
            InitialSort = new SortBy() { PropertyName = "PaymentDate", Direction = SortDirection.Desc },
            Items = new List<LayoutFieldConfiguration>()
            {
                new GridConfiguration()
                {
                    HideCheckmarks = true,
                    DoubleClickPropertyName = "View",
                    ColumnSetup = new List<GridColumnConfiguration>()
                    {
                        GridColumnConfiguration.Simple("PaymentID", 0),
                        GridColumnConfiguration.Simple("View", 50, "View"),
                        GridColumnConfiguration.Simple("PaymentDate", 100),
                        GridColumnConfiguration.Simple("Amount", 100),
                        GridColumnConfiguration.Simple("PaymentDescription", 100, "Description"),
                        GridColumnConfiguration.Simple("PaymentType", 100)
                    }
                }
            }
        };

        public LayoutConfiguration PortalApplyPaymentForm => new FormConfiguration()
        {
            LayoutCommand = "PortalApplyPaymentForm",
            Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("Placeholder")
            }
        };

        /// <summary>
        /// Uses the base grid form unchanged apart from the layout command that
        /// ForTransactionDetail points to.
        /// </summary>
        public LayoutConfiguration ForTransactionDetailForm
        {
            get
            {
                var layout = this.GridForm;
                layout.LayoutCommand = "ForTransactionDetailForm";
                return layout;
            }
        }


        /// <summary>
        /// IgnoreDirty lets this form close without a dirty-data prompt. GetBatchList reads these
        /// three fields when it runs.
        /// </summary>
        public LayoutConfiguration RunBatchForm => new FormConfiguration()
        {
            LayoutCommand = "RunBatchForm",
            IgnoreDirty = true,
            DataFields = new List<string>() { "FirstSettlementDate", "LastSettlementDate", "Force" },
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("GetBatchList") },
            Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.DatePicker("FirstSettlementDate", "First Date", new DatePickerConfiguration()),
                FieldConfiguration.DatePicker("LastSettlementDate", "Last Date", new DatePickerConfiguration()),
                FieldConfiguration.CheckBox("Force")
            }
        };

        /// <summary>
        /// Holds one template field. Its content comes from the TransactionDetailTemplate property
        /// below, which is marked as a template field.
        /// </summary>
        public LayoutConfiguration AuthnetPaymentStatusForm => new FormConfiguration()
        {
            LayoutCommand = "AuthnetPaymentStatusForm",
            Label = LabelConfiguration.TextOnly("Payment Log"),
            DataFields = new List<string>() { "PaymentID", "TransactionDetailID", "SubmittedOn", "Rows", "TransactionId", "ExternalTransactionID", "ErrorMessage", "IsJalmeVoAuthnet" },
            Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("TransactionDetailTemplate"),
            },
        };
        /// <summary>
        /// The page is just the generated ConfirmationText. The other data fields are listed so the
        /// values posted with the confirmation travel with the form.
        /// </summary>
        public LayoutConfiguration PaymentConfirmationForm
        {
            get
            {
                var gridForm = this.GridForm;
                return new FormConfiguration()
                {
                    LayoutCommand = "PaymentConfirmationForm",
                    DataFields = new List<string>() { "Payments", "ConfirmationText", "CreditCardFlatFee", "CreditCardPercentage", "ACHFlatFee", "ACHPercentage", "OfflineFlatFee", "OfflinePercentage", "ProcessingFeeAmount", "PaymentSchedules", "FeeStructure", "AmountRemaining", "AuthorizationCodes", "UnappliedAccountCredit" },
                    Label = LabelConfiguration.EmptyLabel(),
                    Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.TemplateField("{{ConfirmationText}}") }
                };
            }
        }

        /// <summary>
        /// Shows the payment-options subview above a row per payment schedule. A row adds "paid /
        /// remains" only when AmountRemaining and AmountAppliedTo are both non-zero and differ. For
        /// example, 100 applied and 200 remaining shows both lines, while 0 applied shows only the
        /// status.
        /// </summary>
        public LayoutConfiguration SetUpTuitionPaymentPlanForm => new FormConfiguration()
        {
            LayoutCommand = "SetUpTuitionPaymentPlanForm",
            DataFields = new List<string>() { "PaymentSchedules", "PaymentDueDate", "AmountDue", "Color", "Status", "AmountRemaining", "AmountAppliedTo", "DonationID", "PaymentOptions", "GivingName", "DonorProfileTitle", "SearchName", "DonatedOn", "Amount", "Payments", "PaymentSchedules", "PledgeDescription", "ApplyPledgeAmount", "Amount", "AmountPaid", "AmountRemaining", "NextPaymentDate", "NextPaymentAmount", "OverdueAmount", "Overdue", "SendConfirmationEmail", "HasConfirmationEmail", "PaymentDate" },
            Label = LabelConfiguration.TextOnly("Set-up Tuition Payment Plan"),
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("SaveForTuitionSubscription") },
            Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField("<h3>Payment Schedule:</h3>"),
                SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONS").WithPropertyName("PaymentOptions"),
                new InlineListConfiguration()
                {
                    PropertyName = "PaymentSchedules",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField("<tr>\r\n                                    <td>{{date PaymentDueDate 'm/d/Y'}}</td>\r\n                                    <td>{{money AmountDue}}</td>\r\n                                    <td><span class=\"{{Color}}\">{{Status}}\r\n                                                {{#notEqual AmountRemaining 0}}\r\n                                                    {{#notEqual AmountAppliedTo 0}}\r\n                                                        {{#notEqual AmountAppliedTo AmountRemaining}}\r\n                                                        <br/><span class=\"tw-tiny-text bolder\">\r\n                                                        {{money AmountAppliedTo}} paid<br/>\r\n                                                        {{money AmountRemaining}} remains\r\n                                                        </span>\r\n                                                        {{/notEqual}}\r\n                                                    {{/notEqual}}\r\n                                                {{/notEqual}}\r\n                                        </span>\r\n                                    </td>\r\n                                </tr>")
                    }
                }
            }
        };

        /// <summary>
        /// The portal payment form. Its whole body is the PUBLICONLINEONLY payment-items subview
        /// bound to PaymentOptions. The long data-field list carries every value that subview and
        /// SaveForInvoicePublic read.
        /// </summary>
        public LayoutConfiguration ApplyToInvoicePortalForm => new FormConfiguration()
        {
            LayoutCommand = "ApplyToInvoicePortalForm",
            Items = new List<LayoutFieldConfiguration>()
            {
                SubviewConfiguration.SimpleAsFit("", typeof(UnifiedPaymentItemsView), "PUBLICONLINEONLY").WithPropertyName("PaymentOptions"),
            },
            DataFields = new List<string>() { "InvoiceID", "CardNumber", "CVV2", "ExpiryMonth", "ExpiryYear", "BillingAddressText", "BillingAddress1", "BillingCity", "BillingRegion", "BillingPostalCode", "BillingCountryCode", "ParentID", "ParentSystemClassID", "PaymentTypePublic", "PaymentDate", "Amount", "TransactionId", "PaymentDescription", "PaymentStatus", "AccountNumber", "OtherNote", "OnlinePaymentType", "PaymentOptions", "Completed", "MultiPartFormInstanceID", "HasFee", "FeeStructure", "PreviousStepID", "RequireSignature", "Signature", "NoneShallPass", "IncompleteText", "SignatureChoice", "PaymentChoice", "ShowSignatureChoice", "ShowPaymentChoice", "PayByCheckText", "AlreadyCompleted", "ShowHelpUsCover", "HelpUsCoverCostsTemplateText", "HelpUsCoverCostsPercentage", "IWantToHelpCoverCosts", "AmountToDonate", "GivingName", "BillingFirstname", "BillingLastname", "BillingCountryCode", "BillingAddressLine1", "BillingAddressLine2", "BillingCity", "BillingRegion", "BillingPostalCode", "BillingSameAsMailing", "HideAuthNetOption", "PaymentModeOptions", "DefaultAddressTitle", "UseDefaultAddress", "DefaultAddress", "SavePaymentMethodForLater", "DisableSavePaymentMethodForLater", "PaymentPlanPolicyID", "CreditCardFlatFee", "CreditCardPercentage", "ACHFlatFee", "ACHPercentage", "OfflineFlatFee", "OfflinePercentage", "PaymentPlanPolicyFeeNotePublic" },
            TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("SaveForInvoicePublic"), ToolbarItemConfiguration.Action("Close") },
            Label = LabelConfiguration.TextOnly("Add Payment"),
        };

        /// <summary>
        /// The adjusted new-payment form reused for staff invoice payments. It runs SaveForInvoice
        /// and adds InvoiceID and the card and billing fields, which ApplyToInvoice prefills.
        /// </summary>
        public virtual LayoutConfiguration ApplyToInvoiceForm
        {
            get
            {
                var layout = RunAdjustment(this.NewForm);
                layout.LayoutCommand = "APPLYTOINVOICEFORM";
                layout.TopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Action("SaveForInvoice"), ToolbarItemConfiguration.Action("Close") };
                layout.DataFields = layout.DataFields
                    .AddTo("InvoiceID")
                    .AddTo("CardNumber")
                    .AddTo("CVV2")
                    .AddTo("ExpiryMonth")
                    .AddTo("ExpiryYear")
                    .AddTo("BillingAddressText")
                    .AddTo("BillingAddress1")
                    .AddTo("BillingCity")
                    .AddTo("BillingRegion")
                    .AddTo("BillingPostalCode")
                    .AddTo("BillingCountryCode");
                return layout;
            }
        }
        #endregion

        #region view link configs

        /// <summary>
        /// Opens PaymentAppliedToInvoiceView's ForPaymentPortal command in a window for the
        /// selected row.
        /// </summary>
        public ViewLinkConfiguration ForPaymentPortal => new ViewLinkConfiguration
        {
            ViewName = typeof(PaymentAppliedToInvoiceView),
            Command = "ForPaymentPortal",
            Launch = LaunchConfiguration.Window,
            Label = LabelConfiguration.TextAndIcon("View Payment", "tw-icon-quick-view"),
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };
        #endregion

        #region Template Fields
        /// <summary>
        /// Builds a new TransactionDetailView on each read to reuse its template text.
        /// </summary>
        [TemplateField]
        public string TransactionDetailTemplate => new TransactionDetailView().TransactionDetailTemplate;
        #endregion

        #region view configurations
        /// <summary>
        /// The default Delete button is removed for everyone. A relabelled "Remove" button is added
        /// back only for users who pass PermissionHelper's admin check. Two picklist filters are
        /// added, one on status and one on payment owner type.
        /// </summary>
        public override Common.Admin.Views.LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.RemoveBy("Delete");
            if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
                layout.TopToolbar.Add(ToolbarItemConfiguration.Action("Delete").WithLabel(LabelConfiguration.TextAndIcon("<em>Remove</em>", "tw-icon-delete")));

            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(AuthNetTransactionStatusPickList), "AuthnetCurrentStatus", PrimitiveType.String, "Status", 100, true));
            layout.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(PaymentParentTypesPickList), "ParentSystemClassID", PrimitiveType.Number, "Payment Owner Type", 100, true));
            return layout;
        }

        /// <summary>
        /// Renames the payer columns and appends description, transaction, status and applied or
        /// unapplied amounts to the default columns.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return
                   Columns
                     .ChangeTitle("ParentTitle", "Payer")
                     .ChangeTitle("ParentSystemClassTitle", "Payer Type")
                     .AddTo(GridColumnConfiguration.Simple("PaymentDescription", 200))
                     .AddTo(GridColumnConfiguration.Simple("TransactionId", 100))
                     .AddTo(GridColumnConfiguration.Simple("AuthnetCurrentStatus", 100))
                     .AddTo(GridColumnConfiguration.Simple("AmountApplied", 100))
                     .AddTo(GridColumnConfiguration.Simple("AmountUnapplied", 100));
        }

        public override string GridInitialSortProperty => "PaymentDate";

        public override SortDirection GridInitialSortDirection => SortDirection.Desc;

        /// <summary>
        /// The edit form loads the full payment through Payment.App.GetFull, not the default
        /// loader.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(Payment.App), "GetFull");

        /// <summary>
        /// Adds the extra fields that AdjustEditFormItems templates display. Without them the
        /// templates would render empty. The null-conditional add skips the AssignToFamily button
        /// when no toolbar exists.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("PaymentDescription");
            layout.DataFields.Add("PaymentStatus");
            layout.DataFields.Add("AccountNumber");
            layout.DataFields.Add("OtherNote");
            layout.DataFields.Add("IsAuthnet");
            layout.DataFields.Add("TransactionId");
            layout.DataFields.Add("TransactionDetailID");
            layout.DataFields.Add("ParentTitle");
            layout.DataFields.Add("AmountApplied");
            layout.DataFields.Add("AmountUnapplied");
            layout.Label = LabelConfiguration.TextOnly("Edit Payment for {{ParentTitle}}");
            layout.ListenForDataChanges = true;
            layout.TopToolbar?.Add(ToolbarItemConfiguration.Action("AssignToFamily"));
            return layout;
        }

        /// <summary>
        /// Builds the edit form items from scratch and ignores the incoming Fields. The header
        /// shows type, amount and status. Rows hold description with a Resolved checkbox, the
        /// "Other" details and the applied amounts, and a tab strip holds the related subviews,
        /// including this view's own AuthnetPaymentStatus state.
        /// </summary>
        public override List<LayoutFieldConfiguration> AdjustEditFormItems(List<LayoutFieldConfiguration> Fields)
        {
            var fields = new List<LayoutFieldConfiguration>();
            fields.Add(new FH(new FFH()
            {
                FieldConfiguration.Auto("PaymentType").WithTemplate("<h3>{{PaymentType}}</h3>").WithRequired(false),
                FieldConfiguration.Auto("Amount").WithTemplate("<h3>{{money Amount}}</h3>").WithRequired(false),
                FieldConfiguration.Auto("PaymentStatus").WithTemplate("<h3>{{PaymentStatus}}</h3>").WithRequired(false),
            }));
            fields.Add(FieldConfiguration.TemplateField("Payment Date: {{PaymentDate}}"));
            fields.Add(new FH(new FFH()
            {
                {FieldConfiguration.Auto("PaymentDescription").WithTemplate("{{PaymentDescription}}"), 8},
                {FieldConfiguration.CheckBox("Resolved", "Resolved"), 4},
            }));
            fields.Add(new FH(new FFH()
            {
                {FieldConfiguration.Auto("OtherNote").WithTemplate("{{OtherNote}}"), 8},
                {FieldConfiguration.Auto("AccountNumber").WithTemplate("{{AccountNumber}}"), 8},
            }));
            fields.Add(new FH(new FFH()
            {
                FieldConfiguration.TemplateField("{{AmountApplied}}"),
                FieldConfiguration.TemplateField("{{AmountUnapplied}}"),
            }));
            fields.AddTo(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>()
            {
                SubviewConfiguration.SimpleAsFit("Applied to Invoice(s)", typeof(PaymentAppliedToInvoiceView), "FORPAYMENT"),
                SubviewConfiguration.SimpleAsFit("Authnet Status", typeof(PaymentView), "AuthnetPaymentStatus"),
                SubviewConfiguration.SimpleAsFit("All Logs", typeof(TransactionDetailLogView), "FORTRANSACTIONDETAIL"),
                GetModifiableTab("PaymentID")
            }});
            return fields;
        }

        /// <summary>
        /// Each type-specific field is shown through data awareness only when PaymentType has the
        /// matching value. Amount is hidden while the type is null or "Available Credit", and
        /// PaymentDate is hidden only while the type is null. The getter always returns a list.
        /// </summary>
        public override List<LayoutFieldConfiguration> OverrideNewFormItems
        {
            get
            {
                var fields = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Picklist("PaymentType"),
                    FieldConfiguration.Auto("PaymentDate").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.NotEquals, Value = "null" }),
                    FieldConfiguration.Auto("NameOnCard").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Credit Card" }),
                    FieldConfiguration.Auto("LastFourOnCreditCard").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Credit Card" }),
                    FieldConfiguration.Auto("NameOnCheck").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Check" }),
                    FieldConfiguration.Auto("CheckNumber").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Check" }),
                    FieldConfiguration.Auto("OtherType").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Other" }),
                    FieldConfiguration.Auto("OtherName").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Other" }),
                    FieldConfiguration.Auto("AccountNumber").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Other" }),
                    FieldConfiguration.Auto("OtherNote").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Other" }),
                    FieldConfiguration.Auto("GivenByName").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Cash" }),
                    FieldConfiguration.Auto("TakenByName").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Cash" }),
                    FieldConfiguration.TemplateField("To apply credit, go to a specific invoice and click on 'Apply Available Credit'").WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Available Credit" }),
                    FieldConfiguration.MoneyField("Amount", "Amount", new MoneyFieldConfiguration()).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.NotEquals, Value = "null,Available Credit" })
                };

                // With Authorize.Net, the billing fields are inserted before LastFourOnCreditCard
                // and the expiry row after it. Then LastFourOnCreditCard is replaced by card
                // number and CVV2. The replacement must come last, because the inserts locate
                // their position by that field.
                if (AuthNetConfig.HasAuthorizeNET)
                {
                    var dai = new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Credit Card" };
                    fields = fields
                        .InsertBefore(x => x.PropertyName == "LastFourOnCreditCard",
                            FieldConfiguration.Auto("BillingAddressText").WithTemplate("<b>{{BillingAddressText}}</b>").WithDataAwareness(dai))
                        .InsertBefore(x => x.PropertyName == "LastFourOnCreditCard",
                            FieldConfiguration.TemplateField("<div class=\"form-group\"><span class=\"text-danger\"><i class=\"icon-exclamation-triangle\"></i> Note: If the address in the preceding line does not match the address of the card you are about to run, then please enter a new billing address below.</span></div>").WithDataAwareness(dai))
                        .InsertBefore(x => x.PropertyName == "LastFourOnCreditCard",
                            new Fast.Horizontal(new Fast.Fields.Horizontal() { FieldConfiguration.Auto("BillingCountryCode"), FieldConfiguration.Auto("BillingAddress1") }).WithDataAwareness(dai))
                        .InsertBefore(x => x.PropertyName == "LastFourOnCreditCard",
                            new Fast.Horizontal(new Fast.Fields.Horizontal() { FieldConfiguration.Auto("BillingCity"), FieldConfiguration.Auto("BillingRegion"), FieldConfiguration.Auto("BillingPostalCode") }).WithDataAwareness(dai))
                        .InsertAfter("LastFourOnCreditCard", new Fast.Horizontal(new Fast.Fields.Horizontal() { FieldConfiguration.Auto("ExpiryMonth").WithRequired(), FieldConfiguration.Auto("ExpiryYear").WithRequired() }).WithDataAwareness(dai))
                        .ReplaceBy("LastFourOnCreditCard", new Fast.Horizontal(new Fast.Fields.Horizontal() { FieldConfiguration.Auto("CardNumber").WithRequired(), FieldConfiguration.Auto("CVV2").WithRequired() }).WithDataAwareness(dai));

                    // Adds the eCheck bank-account fields as one container after PaymentDate,
                    // visible only when the type is "eCheck".
                    var eCheckAwareness = new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "eCheck" };
                    fields = fields.InsertAfter("PaymentDate", ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.Auto("AchBankName").WithRequired(),
                            FieldConfiguration.Auto("AchAccountType").WithRequired(),
                            FieldConfiguration.Auto("AchNameOnAccount").WithRequired(), FieldConfiguration.TemplateField("<img src=\"https://cdn.example/Assets/Images/echeck.jpg\">"),
                            new Fast.Horizontal(new Fast.Fields.Horizontal() { FieldConfiguration.Auto("AchRoutingNumber").WithRequired(), FieldConfiguration.Auto("AchAccountNumber").WithRequired() })
                            }).WithDataAwareness(eCheckAwareness));
                    // Adds the saved-profile picker after PaymentDate, visible only when the type
                    // is "Saved Payment Method".
                    fields = fields.InsertAfter(x => x.PropertyName == "PaymentDate", ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto("ExternalPaymentProfileID") }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentType", Type = DataAwareChangeTypeEnum.Equals, Value = "Saved Payment Method" }));
                }

                return fields;
            }
        }

        #region GridView

        [DataField]
        [Sortable]
        [Searchable]
        [DoNotEncode]
        [NiceName("Item Title")]
        public string ParentTitle { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Item Type")]
        public string ParentSystemClassTitle { get; set; }

        /// <summary>
        /// Chooses the editor view for the payment's parent from ParentSystemClassID, so
        /// EditParentDynamic can open the right screen. Written values are ignored.
        /// </summary>
        [DataField]
        public Type EditorViewType
        {
            get
            {
                return TraitHelper.GetEditorViewType(this.GetFromTransformObject<int?>("ParentSystemClassID"));
            }
            set { }
        }

        [DataField]
        public string EditParentCommand { get { return "EDIT"; } }
        /// <summary>
        /// Gives the name of the parent type's first primary key, for example the key name of the
        /// Family type for a family-owned payment. It returns null when ParentSystemClassID is
        /// missing, the type is unknown, the instance is not an IGalsanexLinqObject, or the type
        /// has no keys. Activator.CreateInstance needs a public parameterless constructor on that
        /// type.
        /// </summary>
        [DataField]
        public string MapParentIDToOnEdit
        {
            get
            {
                var systemClassID = this.GetFromTransformObject<int?>("ParentSystemClassID");
                if (systemClassID.HasValue)
                {
                    var type = SystemClass.App.GetType(systemClassID.Value);
                    if (type != null)
                    {
                        var trakobj = Activator.CreateInstance(type) as IGalsanexLinqObject;
                        if (trakobj != null)
                        {
                            var primaryKeyNames = trakobj.PrimaryKeyNames;
                            if (primaryKeyNames.Length > 0) return primaryKeyNames[0];
                        }
                    }
                }

                return null;
            }

            set { }
        }

        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Payment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid PaymentID { get; set; }

        [IsRequired]
        [NiceName("Payer")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentID { get; set; }

        /// <summary>
        /// The foreign-key attribute joins SystemClass and exposes its Title as
        /// ParentSystemClassTitle, which is the "Payer Type" grid column.
        /// </summary>
        [PicklistField(PicklistName = typeof(SystemClass.SystemClassPickList), Mode = PicklistMode.Fixed)]
        [Common.Lib.Application.ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Payer Type")]
        [IsRequired]
        [NiceName("Payer Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID { get; set; }

        [IsRequired]
        [NiceName("Payment Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [StringLength(50)]
        [Searchable]
        [NewValue("")]
        [PicklistField(PicklistName = typeof(InvoicePaymentTypePickList), Mode = PicklistMode.Dynamic)]
        public virtual string PaymentType { get; set; }

        /// <summary>
        /// The date is held as a string and shown date-only. SaveForFamily, SaveForInvoice and
        /// SaveForInvoicePublic parse it with Convert.ToDateTime.
        /// </summary>
        [IsRequired]
        [NiceName("Payment Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        [ManagedDate]
        [Searchable]
        public virtual string PaymentDate { get; set; }

        [IsRequired]
        [NiceName("Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public virtual decimal Amount { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        [NiceName("Transaction")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string TransactionId { get; set; }

        /// <summary>
        /// The columns with width 0 are hidden carriers. EditorViewType, MapParentIDToOnEdit,
        /// EditParentCommand and ParentID are what EditParentDynamic reads from the selected row.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var columns = new FastColumnList();
                columns.Add("PaymentID", 0);
                columns.Add("ParentID", 0);
                columns.Add("ParentTitle", 200);
                columns.Add("EditorViewType", 0);
                columns.Add("MapParentIDToOnEdit", 0);
                columns.Add("EditParentCommand", 0);
                columns.Add("ParentSystemClassID", 0);
                columns.Add("ParentSystemClassTitle", 100);
                columns.Add("PaymentType", 120);
                columns.Add("PaymentDate", 120);
                columns.Add("Amount", 120);
                return columns;
            }
        }

        public override string GridLabelText => "Payments";

        public override SortBy GridInitialSort => new SortBy() { PropertyName = "ParentSystemClassID", Direction = SortDirection.Asc };

        /// <summary>
        /// Removes the default New button from the grid toolbar, so payments are created through
        /// the invoice and family flows.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            return base.GridTopToolbar().RemoveBy("New").Cleanup();
        }

        #endregion

        #region EditParentDynamicView
        /// <summary>
        /// Turns the base Edit state into "edit the payment's parent". Each row names its own view,
        /// command and key mapping through the hidden grid columns.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                var state = this.Edit;
                state.Command = "EDITPARENTDYNAMIC";
                state.GetViewNameFromPropertyName = "EditorViewType";
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }

        #endregion

        #region Edit and New forms
        public override string EditFormTitle => "Edit Payment";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Because OverrideNewFormItems here always returns a list, the fallback to
                // AdjustNewFormItems only matters for a subclass that returns null.
                var fields = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                fields.RemoveBy("ParentID");
                fields.RemoveBy("ParentSystemClassID");
                fields.Add(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>()
                {
                    SubviewConfiguration.SimpleAsFit("Payment Applied To Invoices", typeof(PaymentAppliedToInvoiceView), "FORPAYMENT"),
                    SubviewConfiguration.SimpleAsFit("Payment Type Checks", typeof(PaymentTypeCheckView), "FORPAYMENT"),
                    SubviewConfiguration.SimpleAsFit("Payment Type Credit Cards", typeof(PaymentTypeCreditCardView), "FORPAYMENT"),
                    SubviewConfiguration.SimpleAsFit("Payment Type Cashs", typeof(PaymentTypeCashView), "FORPAYMENT"),
                    SubviewConfiguration.SimpleAsFit("Payment Type Others", typeof(PaymentTypeOtherView), "FORPAYMENT"),
                    SubviewConfiguration.SimpleAsFit("Payment Type Adjustments", typeof(PaymentTypeAdjustmentView), "FORPAYMENT"),
                    SubviewConfiguration.SimpleAsFit("Payment Type Achs", typeof(PaymentTypeAchView), "FORPAYMENT"),
                    SubviewConfiguration.SimpleAsFit("Payment Type Externals", typeof(PaymentTypeExternalView), "FORPAYMENT"),
                    GetModifiableTab("PaymentID")
                }});
                return fields;
            }
        }

        /// <summary>
        /// Starts from the new-form extra fields and adds the audit fields only when absent, so a
        /// subclass that already lists one does not get a duplicate.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var dataFields = this.NewFormAdditionalDataFields.ToList();
                if (!dataFields.Contains("Created")) dataFields.Add("Created");
                if (!dataFields.Contains("CreatedBy")) dataFields.Add("CreatedBy");
                if (!dataFields.Contains("Modified")) dataFields.Add("Modified");
                if (!dataFields.Contains("ModifiedBy")) dataFields.Add("ModifiedBy");
                return dataFields.ToArray();
            }
        }

        public override string NewFormTitle => "Add Payment";

        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
        {
            FieldConfiguration.Auto("ParentID"),
            FieldConfiguration.Auto("ParentSystemClassID"),
            FieldConfiguration.Auto("PaymentType"),
            FieldConfiguration.Auto("PaymentDate"),
            FieldConfiguration.Auto("Amount"),
            FieldConfiguration.Auto("TransactionId")
        };

        public override string[] NewFormAdditionalDataFields => new string[] { "PaymentID" };
        #endregion

        #region PaymentView.ParentFinderView
        /// <summary>
        /// Handles the "Add Existing" picker. OnSelect builds a payment from the parameters, points
        /// it at the chosen parent and its system class, and updates it. The PaymentID comes from
        /// PrimaryKeyID and becomes Guid.Empty when that is missing.
        /// </summary>
        public class ParentFinderView : ParentFinderView<Payment, Payment>
        {
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                var composite = GalsanexCrudApplicationLogicBase<Payment, tw_Payment, Payment.Full, Payment.App>.New(Parameters);
                composite.ParentID = ParentID;
                composite.ParentSystemClassID = ParentSystemClassID;
                composite.PaymentID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                return GalsanexCrudApplicationLogic<Payment, tw_Payment, Payment.Full, Guid, Payment.App>.Update(composite);
            }

            public override List<Type> OperatingOnTypes
            {
                get
                {
                    var l = new List<Type>();
                    l.Add(typeof(Payment));
                    return l;
                }
            }

            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType => typeof(Payment);
            }
        }
        #endregion

        #region PaymentView.NiceView
        /// <summary>
        /// The join view that lists payments of a parent record through Payment.Composite.
        /// Quick-add and update go through the delegates returned below.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<Payment, Payment.Full, Payment.App, tw_Payment, Guid, Payment, Payment.Composite, Guid, PaymentView.NiceView>
        {
            [DataField]
            public string PaymentTitle { get; set; }

            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Payment")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid PaymentID { get; set; }

            [IsRequired]
            [NiceName("Payment Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [NewValue("")]
            [InvoicePaymentTypePickList]
            public virtual string PaymentType { get; set; }

            [IsRequired]
            [NiceName("Payment Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
            [ManagedDate]
            [Searchable]
            public virtual string PaymentDate { get; set; }

            [IsRequired]
            [NiceName("Amount")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
            public virtual decimal Amount { get; set; }

            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
            public virtual DateTime Created { get; set; }

            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? CreatedBy { get; set; }

            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            [NiceName("Transaction")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(100)]
            [NewValue("")]
            public virtual string TransactionId { get; set; }

            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            public Guid? InvoiceID { get; set; }
            public Guid? PrimaryKeyID { get; set; }
            public string Type { get; set; }
            public string InvoiceDescription { get; set; }
            public string EditCommand { get; set; }
            public string EditViewName { get; set; }
            public Guid? ThingID { get; set; }
            public int? ThingSystemClassID { get; set; }
            public string PaymentDescription { get; set; }
            public string LastFourOnCreditCard { get; set; }
            public string CheckNumber { get; set; }
            public string NameOnCheck { get; set; }
            public string NameOnCard { get; set; }
            public string OtherType { get; set; }
            public string OtherName { get; set; }
            public string AccountNumber { get; set; }
            public string OtherNote { get; set; }
            public bool AutoPayment { get; set; }
            public string GivenByName { get; set; }
            public string TakenByName { get; set; }
            public decimal? AdjustmentAmount { get; set; }
            public string Bank { get; set; }
            public string AccountType { get; set; }
            public Guid DeclinedPaymentID { get; set; }
            public string InvoiceNumber { get; set; }
            public string otid { get; set; }
            public string ConfirmationText { get; set; }
            public string ProcessingFeeAmount { get; set; }
            public bool IsAuthnet { get; set; }
            public string AuthnetCurrentStatus { get; set; }
            public string TransactionErrorMessage { get; set; }
            public Guid? TransactionDetailID { get; set; }
            public string ExternalTransactionID { get; set; }
            public string ExternalReferenceTransactionID { get; set; }

            public override StateConfiguration Grid
            {
                get
                {
                    // Adds Payment to the types the base grid state already refreshes on.
                    var state = base.Grid;
                    state.OperatingOnTypes.Add(typeof(Payment));
                    return state;
                }
            }

            /// <summary>
            /// Reflection picks the SearchComposites overload taking a Guid and a QueryModifier. An
            /// override set in OverrideGridMethodConfiguration takes precedence.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration => OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(Payment.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));

            public override Type MainViewType
            {
                get { return typeof(PaymentView); }
                set { }
            }

            public override Type JoinConcernViewType
            {
                get { return typeof(PaymentView); }
                set { }
            }

            public override string JoinConcernTitlePropertyName
            {
                get { return "PaymentTitle"; }
                set { }
            }

            public override string QuickAddEmptyStringErrorMessage
            {
                get { return "Please provide a Payment!"; }
                set { }
            }

            public override string QuickSaveMask
            {
                get { return "Saving Payment"; }
                set { }
            }

            public override string AddLinkText
            {
                get { return "[+] Add Payment..."; }
                set { }
            }

            public override Func<Guid, int, Payment> MethodForNewJoinObject
            {
                get { return Payment.App.New; }
                set { }
            }

            public override Func<Payment, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get { return GalsanexCrudApplicationLogic<Payment, tw_Payment, Payment.Full, Guid, Payment.App>.Update; }
                set { }
            }

            public override Func<Guid, int, string, Payment.Composite> MethodForNewComposite
            {
                get { return Payment.App.NewComposite; }
                set { }
            }

            public override Func<Payment.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get { return Payment.App.UpdateComposite; }
                set { }
            }
        }
        #endregion

        /// <summary>
        /// Sets the state to refresh on Payment plus any extra types TraitHelper reports for
        /// Payment. This replaces whatever operating types the state had before.
        /// </summary>
        public StateConfiguration ChangeForPayment(StateConfiguration state)
        {
            var operatingOnTypes = new List<Type>() { typeof(Payment) };
            var moreOperatingOnTypes = TraitHelper.GetOperatingOnTypesFor<Payment>();
            if (moreOperatingOnTypes != null)
            {
                foreach (var type in moreOperatingOnTypes)
                    operatingOnTypes.AddTo(type);
            }

            state.OperatingOnTypes = operatingOnTypes;

            return state;
        }

        /// <summary>
        /// Puts the parent finder first, removes New, and re-points the EditForPaymentForm button
        /// to EditParentDynamic.
        /// </summary>
        public LayoutConfiguration ChangeForPaymentForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForPaymentForm", "EditParentDynamic");
            return layout;
        }

        /// <summary>
        /// Opens the new-record view named by the row's ViewName property. On return, every
        /// parameter is passed to SaveParentFinderNew.
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew => new ViewLinkConfiguration
        {
            Command = "NEW",
            GetViewNameFromPropertyName = "ViewName",
            Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
            Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration() { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string>() { "*" } })
        };

        public ActionConfiguration SaveParentFinderNew => new ActionConfiguration()
        {
            Command = "PARENTFINDERSAVENEW",
            CausesDataChange = true,
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Both key casings are accepted. If either the class ID or the primary key is
                // missing, the action does nothing and reports success.
                var classid = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                var primaryKeyID = p.GetValueOr<Guid?>("PrimaryKeyID", null);
                if (!classid.HasValue) return ValidationResult.Successful;
                if (!primaryKeyID.HasValue) return ValidationResult.Successful;

                // Creates a payment from the returned parameters, with the newly created record as
                // its parent.
                var start = GalsanexCrudApplicationLogicBase<Payment, tw_Payment, Payment.Full, Payment.App>.New(p);
                start.ParentID = primaryKeyID.Value;
                start.ParentSystemClassID = classid.Value;
                return GalsanexCrudApplicationLogic<Payment, tw_Payment, Payment.Full, Guid, Payment.App>.Update(start);
            })
        };

        /// <summary>
        /// Opens ParentFinderView in a window and passes this row's PaymentID as its ParentID
        /// parameter.
        /// </summary>
        public ViewLinkConfiguration ParentFinder => new ViewLinkConfiguration()
        {
            ViewName = typeof(PaymentView.ParentFinderView),
            Command = "FIND",
            Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew"),
            Launch = LaunchConfiguration.Window,
            ParameterMapping = new ParameterMap("PaymentID", "ParentID")
        };

        /// <summary>
        /// Reuses the base Grid state to list payments under one parent, through
        /// Payment.App.GetByParentID.
        /// </summary>
        public virtual StateConfiguration ForParent
        {
            get
            {
                var state = this.Grid;
                state.Command = "FORPARENT";
                state.LayoutCommand = "FORPARENTFORM";
                state.Method = MethodConfiguration.MethodInvoke(typeof(Payment.App), "GetByParentID");
                return state;
            }
        }


        /// <summary>
        /// Takes the base grid form and removes the parent columns and data fields, because every
        /// row shares the same parent. Double-click and a context menu item open the payment
        /// itself. The base Edit and Delete buttons are renamed to their for-parent versions, and
        /// the toolbar is then cleaned up.
        /// </summary>
        public virtual LayoutConfiguration ForParentForm
        {
            get
            {
                var layout = this.GridForm;
                layout.LayoutCommand = "FORPARENTFORM";
                layout.Items.ChangeBy(a => a is GridConfiguration, (a) =>
                 {
                     var g = a as GridConfiguration;
                     g.ColumnSetup.RemoveBy("ParentID");
                     g.ColumnSetup.RemoveBy("ParentTitle");
                     g.ColumnSetup.RemoveBy("ParentSystemClassTitle");
                     g.DoubleClickPropertyName = "EditPayment";
                     g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditPayment", Title = "Edit Payment" });
                     g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to Payment"; return x; });
                     return g;
                 });
                AdjustGridSort(layout);
                var dataFields = layout.DataFields;
                dataFields.Remove("ParentID");
                dataFields.Remove("ParentTitle");
                dataFields.Remove("ParentSystemClassTitle");
                layout.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action("EditPayment"));
                layout.TopToolbar.ChangePropertyName("Edit", "EditForParent");
                layout.TopToolbar.ChangePropertyName("Delete", "DeleteForParent");
                layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("NewForParent"));
                layout.TopToolbar.RemoveBy("EditParentDynamic");
                layout.Label = LabelConfiguration.TextOnly("Payments");
                layout.TopToolbar = ToolbarItemConfiguration.CleanupToolbarList(layout.TopToolbar);
                if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");
                return layout;
            }
        }

        /// <summary>
        /// Reuses the base New state under its own command and layout, with an icon-only label.
        /// </summary>
        public virtual StateConfiguration NewForParent
        {
            get
            {
                var state = this.New;
                state.Command = "NEWFORPARENT";
                state.LayoutCommand = "NEWFORPARENTFORM";
                state.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return state;
            }
        }

        /// <summary>
        /// Removes the parent fields and wraps the PaymentID field in a three-column fieldset, so
        /// the form picks or creates a payment for the current parent. PaymentID gets the focus.
        /// </summary>
        public virtual LayoutConfiguration NewForParentForm
        {
            get
            {
                var layout = this.NewForm;
                var pMap = new ParameterMap("PaymentTitle", "PaymentTitle");
                layout.LayoutCommand = "NEWFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                layout.Items.ReplaceBy(x => x.PropertyName == "PaymentID", new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Find an existing Payment or create a new one..."),
                    Layout = FieldSetLayout.ThreeColumn,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.Auto("PaymentID").WithSize(SizeConfiguration.Anchor95)
                    }
                });
                layout.FocusPropertyName = "PaymentID";
                return layout;
            }
        }

        /// <summary>
        /// Reuses the base Edit state for editing the relationship, shown as an icon-only button.
        /// </summary>
        public virtual StateConfiguration EditForParent
        {
            get
            {
                var state = this.Edit;
                state.Command = "EDITFORPARENT";
                state.LayoutCommand = "EDITFORPARENTFORM";
                state.Label = LabelConfiguration.IconOnly("tw-icon-edit-relation");
                return state;
            }
        }

        /// <summary>
        /// The base edit form without the parent fields, with the focus moved to the first
        /// remaining field.
        /// </summary>
        public virtual LayoutConfiguration EditForParentForm
        {
            get
            {
                var layout = this.EditForm;
                layout.LayoutCommand = "EDITFORPARENTFORM";
                layout.Items.RemoveBy("ParentID");
                layout.Items.RemoveBy("ParentSystemClassID");
                MarkFirstFocusField(layout.Items);
                return layout;
            }
        }

        public override LabelConfiguration EditButtonLabel => LabelConfiguration.IconOnly("tw-icon-edit-relation");

        public virtual ViewLinkConfiguration EditPayment => new ViewLinkConfiguration
        {
            ViewName = typeof(PaymentView),
            Command = "EDIT",
            Label = LabelConfiguration.TextAndIcon("Edit Payment", "tw-icon-edit"),
            Launch = LaunchConfiguration.Window,
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };

        /// <summary>
        /// Opens a fresh new-payment window. IgnoreParameters "*" keeps the caller's parameters
        /// from being passed in.
        /// </summary>
        public virtual ViewLinkConfiguration NewPayment => new ViewLinkConfiguration
        {
            ViewName = typeof(PaymentView),
            Command = "NEW",
            Label = LabelConfiguration.TextAndIcon("Create New Payment", "tw-icon-addnew"),
            Launch = LaunchConfiguration.Window,
            IgnoreParameters = new List<string> { "*" }
        };
        /// <summary>
        /// Reuses the base Delete action under its own command and clears the label text so only
        /// the icon remains.
        /// </summary>
        public ActionConfiguration DeleteForParent
        {
            get
            {
                var action = this.Delete;
                action.Command = "DELETEFORPARENT";
                action.Label.Text = null;
                return action;
            }
        }
        #endregion

    }
}
