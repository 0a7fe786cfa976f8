/*
 * Builds the payment step used by several donation, recurring-gift and multi-part form flows.
 * Public data-field properties describe each payment input with its label, pick list and required
 * flag. StateConfiguration properties each build a PaymentOptionsShape from the request parameters
 * p, and LayoutConfiguration properties assemble forms from static fieldset builders. Control
 * passes from a state's lambda, which reads parameters, client settings and stored records to set
 * starting values, to the form it names, where visibility rules on PaymentMode, OnlinePaymentType
 * and OfflinePaymentType show or hide panels. In the multi-part form, a reaction turns each
 * OnlinePaymentType choice back into a PaymentMode. Gateway flags, client settings and the portal
 * test are read each time a getter or builder runs, so a form follows the configuration in force
 * when it is built.
 */
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast.Fields;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using LFC = Galsanex.Common.Admin.Views.LayoutFieldConfiguration;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// States build a PaymentOptionsShape with starting values, and layouts build the forms. Each
    /// state names its form through LayoutCommand, and the form must carry the same LayoutCommand.
    /// </summary>
    [PublicView]
    public class UnifiedPaymentItemsView : ViewConfiguration
    {
        /// <summary>
        /// A value of 0 hides the credit checkbox in the MPF form.
        /// </summary>
        [DataField]
        public decimal UnappliedAccountCredit { get; set; }

        /// <summary>
        /// The label shows the smaller of the available credit and CreditToUseAmount. For example,
        /// credit 120 against 500 reads "Use 120 of your 120", and credit 600 against 500 reads
        /// "Use 500 of your 600".
        /// </summary>
        [DataField]
        [NiceName("Use {{#lt UnappliedAccountCredit CreditToUseAmount}}{{money UnappliedAccountCredit}}{{/lt}}{{#gt UnappliedAccountCredit CreditToUseAmount}}{{money CreditToUseAmount}}{{/gt}}{{#equal UnappliedAccountCredit CreditToUseAmount}}{{money CreditToUseAmount}}{{/equal}} of your {{money UnappliedAccountCredit}} Available Credit")]
        public bool UseAccountCredit { get; set; }

        /// <summary>
        /// Amount the credit checkbox label compares against UnappliedAccountCredit. The MPF state
        /// starts it at the fee structure's GrandTotalAmount. With 0 credit the label is never
        /// seen, because the checkbox hides when UnappliedAccountCredit is 0.
        /// </summary>
        [DataField]
        public decimal CreditToUseAmount { get; set; }

        /// <summary>
        /// Text and Value items read by the radio groups through GetItemsFromPropertyName. The
        /// admin and recurring forms bind the chosen Value to PaymentMode, while the MPF form binds
        /// it to OnlinePaymentType. The Values therefore have to be the exact strings the panels'
        /// visibility rules test: "AuthorizeNet" or "Offline" for PaymentMode, and "Credit Card",
        /// "eCheck", "Saved Payment Method" or "Check" in the MPF flow.
        /// </summary>
        [DataField]
        public List<PickListItem> PaymentModeOptions { get; set; }

        /// <summary>
        /// Drives which top-level panel is visible. The rules in this view test for "Offline",
        /// "AuthorizeNet" and "None", so any other value shows none of those panels. In the MPF
        /// form it is not chosen directly: the OnlinePaymentType reaction sets it.
        /// </summary>
        [DataField]
        public string PaymentMode { get; set; }

        /// <summary>
        /// Chooses which offline panel is shown. The panels test for exactly "Offline Credit Card",
        /// "Payroll Deduction", "Check", "Other" and "Cash", and the offline radio items supply the
        /// value. The MPF state starts it at "Check".
        /// </summary>
        [DataField]
        public string OfflinePaymentType { get; set; }

        /// <summary>
        /// Chooses the online panel: "Credit Card", "eCheck" or "Saved Payment Method". In the MPF
        /// flow it can also hold "Check", which shows the check instructions, and the reaction maps
        /// it to a PaymentMode. Saved profiles offered in ExternalPaymentProfileID follow this
        /// value.
        /// </summary>
        [DataField]
        public string OnlinePaymentType { get; set; }

        /// <summary>
        /// The eCheck fields below appear only in the gateway eCheck panel, which is added only
        /// when the gateway allows eChecks and is visible only while OnlinePaymentType is "eCheck".
        /// </summary>
        [DataField]
        [NiceName("Bank Name")]
        public string eCheckBankName { get; set; }

        /// <summary>
        /// The account type choices come from the pick-list attribute, and the layout marks the
        /// field required with WithRequired.
        /// </summary>
        [DataField]
        [NiceName("Type of Account")]
        [AchAccountTypesPickList]
        public string eCheckTypeOfAccount { get; set; }

        /// <summary>
        /// Rendered through FieldConfiguration.Auto at the top of the eCheck panel, without the
        /// WithRequired call that the other eCheck fields get.
        /// </summary>
        [DataField]
        [NiceName("Name on Account")]
        public string eCheckNameOnAccount { get; set; }

        /// <summary>
        /// Paired on one row with the account number. Both are marked required by the layout.
        /// </summary>
        [DataField]
        [NiceName("Routing Number")]
        public string eCheckRoutingNumber { get; set; }

        /// <summary>
        /// The two Verify fields are added to the eCheck panel only when the
        /// EnableECheckMultipleEntryVerification setting is on. With the setting off, the form
        /// never shows them.
        /// </summary>
        [DataField]
        [NiceName("Verify Routing Number")]
        public string eCheckRoutingNumberVerify { get; set; }

        /// <summary>
        /// Account number, laid out on the same row as the routing number in the eCheck panel.
        /// </summary>
        [DataField]
        [NiceName("Account Number")]
        public string eCheckAccountNumber { get; set; }

        /// <summary>
        /// Second entry of the account number, shown only under the same verification setting as
        /// the routing-number check.
        /// </summary>
        [DataField]
        [NiceName("Verify Account Number")]
        public string eCheckAccountNumberVerify { get; set; }

        /// <summary>
        /// OfflineNameOnCard and OfflineLastFourOnCreditCard live only in the "Pay by Offline
        /// Credit Card" panel. That panel is visible while OfflinePaymentType is "Offline Credit
        /// Card", in both the one-off and the recurring offline options.
        /// </summary>
        [DataField]
        [NiceName("Name on Card")]
        [IsRequired]
        public string OfflineNameOnCard { get; set; }

        /// <summary>
        /// Holds only the last four digits for an offline card payment. No full card number is
        /// collected for offline cards.
        /// </summary>
        [DataField]
        [NiceName("Last four digits of Card Number")]
        [IsRequired]
        public string OfflineLastFourOnCreditCard { get; set; }

        /// <summary>
        /// Entered in the one-off offline Check panel. The recurring offline options show a notice
        /// for Check instead, so no check number can be entered there.
        /// </summary>
        [DataField]
        [NiceName("Check Number")]
        [IsRequired]
        public string CheckNumber { get; set; }

        /// <summary>
        /// Shares a row with CheckNumber in the one-off Check panel and is absent from the
        /// recurring variant.
        /// </summary>
        [DataField]
        [NiceName("Name on Check")]
        [IsRequired]
        public string NameOnCheck { get; set; }

        /// <summary>
        /// Appears only in the "Other" panel. The pick list is limited to its items, but AllowNew
        /// lets a new name be typed, as the empty text says. The payroll panel shows a fixed type
        /// label instead of this field.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Type")]
        [PicklistField(PicklistName = typeof(PaymentTypeOtherTypesPickList), Mode = PicklistMode.PickOnly, AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Other Types")]
        public string OtherType { get; set; }

        /// <summary>
        /// Shared by the Payroll Deduction and Other panels, so whichever of the two is visible
        /// writes the same property.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Name")]
        public string OtherName { get; set; }

        /// <summary>
        /// Shared with the payroll panel in the same way as OtherName.
        /// </summary>
        [DataField]
        [NiceName("Account Number")]
        public string OtherAccountNumber { get; set; }

        /// <summary>
        /// Shared with the payroll panel in the same way as OtherName.
        /// </summary>
        [DataField]
        [NiceName("Note")]
        public string OtherNote { get; set; }

        /// <summary>
        /// Cash panel field in the one-off offline options. The recurring variant replaces the cash
        /// fields with a notice.
        /// </summary>
        [DataField]
        [NiceName("Given By")]
        public string GivenByName { get; set; }

        /// <summary>
        /// Unlike OtherType, no PickOnly mode is set here. With AllowNew, a typed name can be kept
        /// alongside the listed names.
        /// </summary>
        [DataField]
        [NiceName("Taken By")]
        [PicklistField(PicklistName = typeof(PaymentTypeCashTakenByNamesPickList), AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Cash Taken By Names")]
        public string TakenByName { get; set; }

        /// <summary>
        /// Card fields below sit in the gateway card panel, which is added only when the gateway
        /// allows cards and is visible only while OnlinePaymentType is "Credit Card". The layout
        /// also calls WithRequired on card number, CVV2 and both expiry parts.
        /// </summary>
        [DataField]
        [NiceName("Card Number")]
        [IsRequired]
        public string CardNumber { get; set; }

        /// <summary>
        /// First field of the card panel, rendered through Auto without an extra WithRequired call.
        /// </summary>
        [DataField]
        [NiceName("Name on Card")]
        [IsRequired]
        public string NameOnCard { get; set; }

        /// <summary>
        /// Laid out on one row with CardNumber.
        /// </summary>
        [DataField]
        [NiceName("CVV2 (3 or 4 digit code on credit card)")]
        [IsRequired]
        public string CVV2 { get; set; }

        /// <summary>
        /// Nullable, so a form with no month picked carries null. The layout renders it as a Select
        /// fed by the month pick-list attribute.
        /// </summary>
        [DataField]
        [NiceName("Expires Month")]
        [CreditCardExpiresMonthPickList]
        [IsRequired]
        public int? ExpiryMonth { get; set; }

        /// <summary>
        /// Nullable like ExpiryMonth. It shares the expiry row with it in the card panel.
        /// </summary>
        [DataField]
        [NiceName("Expires Year")]
        [CreditCardExpiresYearPickList]
        [IsRequired]
        public int? ExpiryYear { get; set; }

        /// <summary>
        /// The layouts decide which billing fields to show from AuthNetConfig.AVSLevel, not from
        /// this property: "zipcode" adds only the postal code, and "address" adds the full billing
        /// address group.
        /// </summary>
        [DataField]
        public string AVSLevel { get; set; }

        /// <summary>
        /// Its value is passed to the BillingRegion pick list as the dynamic property, so changing
        /// the country changes the regions offered.
        /// </summary>
        [DataField]
        [NiceName("Billing Country")]
        [WorldCountryPickList]
        public string BillingCountryCode { get; set; }

        /// <summary>
        /// Part of the address-level billing group. It hides, with the other inner fields, while
        /// BillingSameAsMailing is true.
        /// </summary>
        [DataField]
        [NiceName("Billing Street Address")]
        public string BillingAddressLine1 { get; set; }

        /// <summary>
        /// Rendered at width 5 of the three-field row with region (4) and postal code (3).
        /// </summary>
        [DataField]
        [NiceName("Billing City")]
        public string BillingCity { get; set; }

        /// <summary>
        /// Region choices follow the selected BillingCountryCode.
        /// </summary>
        [DataField]
        [NiceName("Billing State")]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.PickOnly, DynamicPropertyName = "BillingCountryCode")]
        public string BillingRegion { get; set; }

        /// <summary>
        /// The only billing field at "zipcode" level, where it sits in the card panel beside an
        /// empty cell. At "address" level it is the last field of the city row instead.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Billing Zip Code")]
        public string BillingPostalCode { get; set; }

        /// <summary>
        /// When true, the nested address fieldset is hidden. The checkbox itself stays visible.
        /// </summary>
        [DataField]
        [NiceName("Billing Address is the same as Mailing Address")]
        public bool BillingSameAsMailing { get; set; }

        /// <summary>
        /// Saved profiles offered follow the current OnlinePaymentType.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.PickOnly, DynamicPropertyName = "OnlinePaymentType")]
        [ForeignKey(typeof(ExternalPaymentProfile), "PaymentProfileID", "ExternalPaymentProfileTitle", "External Payment Profile")]
        [NiceName("Saved Payment Method")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public System.Guid? ExternalPaymentProfileID { get; set; }

        /// <summary>
        /// The ForeignKey attribute on ExternalPaymentProfileID names this property as the display
        /// title of the chosen profile.
        /// </summary>
        [DataField][NiceName("Saved Payment Method")]
        public string ExternalPaymentProfileTitle { get; set; }

        /// <summary>
        /// Defaults to true for new values. Every state in this view sets it explicitly.
        /// </summary>
        [DataField]
        [NiceName("Save this payment method for later?", "<img src='https://assets.example/authlogo' width='300px'><br /> All saved payment methods are securely saved with Authorize.net for future use. <strong>JalmeVo, Inc. does not store any payment data.</strong")]
        [NewValue(true)]
        public bool SavePaymentMethodForLater { get; set; }

        [DataField]
        [NiceName("Payment Method Nick Name")]
        public string Nickname { get; set; }

        /// <summary>
        /// In the MPF state it is filled from the parameter of the same name, and
        /// PaymentModeOptions starts from that same parameter. It is replaced only when a payment
        /// policy applies.
        /// </summary>
        [DataField]
        public List<PickListItem> PaymentTypesAvailable { get; set; }

        /// <summary>
        /// Not encoded, so markup in the client setting renders as HTML. It is shown in the MPF
        /// panel that appears when OnlinePaymentType is "Check".
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string PayByCheckText { get; set; }

        /// <summary>
        /// Bound to the save checkbox's visibility rule. True hides the checkbox, which then keeps
        /// whatever SavePaymentMethodForLater the state set. Every state in this view sets it.
        /// </summary>
        [DataField]
        public bool DisableSavePaymentMethodForLater { get; set; }

        /// <summary>
        /// Appears by name in the shared data-field list. The MPF state fills the shape's value of
        /// the same name from the selected schedule.
        /// </summary>
        public System.Guid? PaymentPlanPolicyID { get; set; }

        /// <summary>
        /// Options for an existing recurring gift. Requires DonationRecurTemplateID, and saving is
        /// always off and locked.
        /// </summary>
        public StateConfiguration PaymentOptionsForExistingRecur
        {
            // Each read of a state or layout property in this class builds a new configuration and
            // lambda, so nothing is shared between reads.
            get
            {
                return new StateConfiguration()
                {
                    Command = "PAYMENTOPTIONSFOREXISTINGRECUR",
                    LayoutCommand = "PAYMENTOPTIONSFORM",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // Reading with a null default turns a missing key into null, which the
                        // next line rejects.
                        System.Guid? donationRecurTemplateID = p.GetValueOr<System.Guid?>("DonationRecurTemplateID", null);
                        // This state cannot run without a recurring template, so a missing ID
                        // throws instead of building an empty shape.
                        if (donationRecurTemplateID == null) throw new System.Exception("The DonationRecurTemplateID was null!");
                        // The loaded template supplies the shape's starting values through
                        // ApplyDonationRecurTemplate.
                        DonationRecurTemplate drt = DonationRecurTemplate.App.Get(donationRecurTemplateID.Value);
                        // Saving starts off. Because ApplyDonationRecurTemplate runs after this
                        // initializer, any save value it sets replaces this one. Only the disable
                        // flag is forced afterwards.
                        PaymentOptionsShape posh = new PaymentOptionsShape() { SavePaymentMethodForLater = false };
                        posh.ApplyDonationRecurTemplate(drt);
                        // Set after the template is applied, so the checkbox ends disabled
                        // whatever the template sets.
                        posh.DisableSavePaymentMethodForLater = true;
                        // Returned as the form data for PAYMENTOPTIONSFORM, the admin layout with
                        // mode radios.
                        return posh;
                    })
                };
            }

        }

        /// <summary>
        /// Shape offering the payment modes, with saving off and the checkbox hidden.
        /// </summary>
        public StateConfiguration NewPaymentOptions
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NEWPAYMENTOPTIONS",
                    LayoutCommand = "PAYMENTOPTIONSFORM",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // Takes no values from p itself. The parameters only pass through to the
                        // pick list.
                        PaymentOptionsShape posh = new PaymentOptionsShape() { SavePaymentMethodForLater = false };
                        // The mode items come from the pick list for these parameters, before any
                        // gateway filtering.
                        posh.PaymentModeOptions = new PaymentModePickList().GetItems(p);
                        // Filtering on Value means an item whose Value is "AuthorizeNet" is
                        // removed whatever its Text says. With a gateway configured, the list is
                        // left as built.
                        if(!AuthNetConfig.HasAuthorizeNET) posh.PaymentModeOptions.RemoveBy(x=>x.Value == "AuthorizeNet");
                        // Paired with saving set off above, so the admin form never shows the save
                        // checkbox for a new payment.
                        posh.DisableSavePaymentMethodForLater = true;
                        return posh;
                    })
                };
            }

        }

        /// <summary>
        /// Multi-part form payment step. Fees and credit come from FeeStructure and the selected
        /// schedule's policy.
        /// </summary>
        public StateConfiguration PaymentOptionsMPF
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "PaymentOptionsMPF",
                    LayoutCommand = "PaymentOptionsMPFForm",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // Null is the default when the key is missing, and feeStruct is read in
                        // the initializer below.
                        MultiPartFormFeeStructure feeStruct = p.GetValueOr<MultiPartFormFeeStructure>("FeeStructure", null);
                        // FeeStructure must be supplied, since GrandTotalAmount is read here as
                        // the starting CreditToUseAmount. OnlinePaymentType starts null so the
                        // policy steps or the fallback choose it. PaymentModeOptions and
                        // PaymentTypesAvailable both start from the same parameter.
                        PaymentOptionsShape posh = new PaymentOptionsShape()
                        {
                            OnlinePaymentType = null,
                            SavePaymentMethodForLater = true,
                            PaymentTypesAvailable = p.GetValueOr<List<PickListItem>>("PaymentTypesAvailable", null),
                            OfflinePaymentType = "Check",
                            PaymentModeOptions = p.GetValueOr<List<PickListItem>>("PaymentTypesAvailable", null),
                            PayByCheckText = ClientSettingBase<string, ClientSettings.PaymentCheckText>.GetValue(),
                            CreditToUseAmount = feeStruct.GrandTotalAmount
                        };
                        // Without a MultiPartFormInstanceID, only the passed-in options and the
                        // fallback default below apply.
                        System.Guid? mpfInstanceID = p.GetValueOr<System.Guid?>("MultiPartFormInstanceID", null);
                        // The whole contract, credit and policy block depends on this ID. Without
                        // it, execution goes straight to the fallback default.
                        if (mpfInstanceID != null)
                        {
                            // FirstOrDefault gives null when no contract matches, and only the
                            // first match is used when several do.
                            LeadContract.Full leadContractFull = LeadContract.App.GetByMultiPartFormInstanceID(mpfInstanceID.Value).FirstOrDefault();
                            // Credit, policy fees and saved methods are worked out only when the
                            // first contract for the instance has a responsible person. Otherwise
                            // the shape keeps the options passed in through PaymentTypesAvailable.
                            if (leadContractFull != null && leadContractFull.ResponsiblePersonID != null)
                            {
                                // The summary supplies the family, the selected schedules and
                                // their policies used below.
                                LeadContractSummary leadCD = LeadContract.App.GetLeadContractSummary(leadContractFull.LeadContractID);

                                // A missing summary returns a validation collection with this
                                // message instead of a shape, so no form values are produced for
                                // this call.
                                if (leadCD == null)
                                {
                                    ValidationResultCollection rc = ValidationResultCollection.Success;
                                    rc.AddResult("", "Unable to retrieve lead contract summary information.");
                                    return rc;
                                }

                                // With no FamilyID, UnappliedAccountCredit keeps its default of 0.
                                // The credit checkbox then stays hidden, and nonFeeAmount below
                                // equals TotalAmount.
                                if (leadCD.FamilyID != null)
                                {
                                    // The unapplied balance is stored even when it is zero or
                                    // negative. Only the pre-tick below requires it to be
                                    // positive.
                                    posh.UnappliedAccountCredit = Family.App.GetUnappliedBalance(leadCD.FamilyID.Value);
                                    // Credit is pre-ticked only when the balance is positive and
                                    // tuition management is on. The credit checkbox is rendered
                                    // only under that same setting.
                                    if (posh.UnappliedAccountCredit > 0 && ClientSettingBase<bool, ClientSettings.EnableTuitionManagement>.GetValue())
                                    {
                                        posh.UseAccountCredit = true;
                                    }
                                }

                                // FirstOrDefault gives null when no schedule is selected, and the
                                // null check below then skips the whole policy block.
                                LeadContractPaymentSchedule.Full finalizedSchedule = leadCD.SelectedPaymentSchedule.FirstOrDefault();
                                // A null or empty policy ID both count as no policy. In that case
                                // the options, fees and default from this block are all skipped.
                                if (finalizedSchedule != null && finalizedSchedule.PaymentPlanPolicyID != null && finalizedSchedule.PaymentPlanPolicyID != System.Guid.Empty)
                                {
                                    // Copied only once the policy ID is known to be non-null and
                                    // non-empty.
                                    posh.PaymentPlanPolicyID = finalizedSchedule.PaymentPlanPolicyID;
                                    // When no plan matches, PaymentPlanID and HasPaymentPlan keep
                                    // the shape's defaults.
                                    PaymentPlan pp_inf = finalizedSchedule.MatchingPaymentPlan;
                                    if (pp_inf != null)
                                    {
                                        // Set before HasPaymentPlan so the plan summary has the
                                        // plan ID.
                                        posh.PaymentPlanID = pp_inf.PaymentPlanID;
                                        // HasPaymentPlan is true only for a plan not paid offline.
                                        // In the MPF layout, true shows the plan summary and hides
                                        // the online payment fields, which are visible only when
                                        // it is false.
                                        posh.HasPaymentPlan = pp_inf.IsPaidOffline == false;
                                    }

                                    // Replaces the list copied from PaymentTypesAvailable. Once a
                                    // policy is found, only the methods that policy allows are
                                    // offered, in the order added: saved method, eCheck, Credit
                                    // Card, offline.
                                    posh.PaymentModeOptions = new List<PickListItem>();
                                    // The first selected schedule supplies the policy that decides
                                    // the allowed methods, flat fees, percentages and the save
                                    // requirement.
                                    PaymentPlanPolicy activePaymentPolicy = leadCD.SelectedPaymentSchedule.FirstOrDefault().PaymentPlanPolicy;
                                    // Saved profiles are looked up for the responsible person and
                                    // passed the policy's card and ACH permissions. An empty or
                                    // null result adds no saved-method option and leaves the
                                    // default to the branches below.
                                    List<ExternalPaymentProfile.Full> _externalPaymentMethods = ExternalPaymentProfile.App.GetByPersonID(leadContractFull.ResponsiblePersonID.Value, activePaymentPolicy.AllowCreditCard, activePaymentPolicy.AllowACH);
                                    // The same test is repeated after the policy branches, where
                                    // it sets the default type.
                                    if (_externalPaymentMethods != null && _externalPaymentMethods.Count > 0)
                                    {
                                        // Added before the policy's own types so the saved-method
                                        // choice is listed first.
                                        posh.PaymentModeOptions.Add(new PickListItem("Saved Payment Method", "Saved Payment Method"));
                                    }
                                    
                                    // Amount the percentage fees are charged on: the fee-structure
                                    // TotalAmount less the family's unapplied credit, floored at
                                    // zero. For example, a total of 500 with 120 credit gives 380,
                                    // and a credit of 600 gives 0, so no percentage fee is charged
                                    // on a fully covered balance.
                                    decimal nonFeeAmount = feeStruct.TotalAmount - posh.UnappliedAccountCredit < 0 ? 0 : feeStruct.TotalAmount - posh.UnappliedAccountCredit;
                                    // Credit actually consumed is the smaller of the credit and
                                    // TotalAmount. For example, 120 credit on 500 uses 120, and
                                    // 600 credit on 500 uses 500. This and nonFeeAmount always sum
                                    // to TotalAmount.
                                    posh.CreditThatWasApplied = posh.UnappliedAccountCredit <= feeStruct.TotalAmount ? posh.UnappliedAccountCredit : feeStruct.TotalAmount;

                                    // The ACH, Credit Card and Offline branches are independent
                                    // checks, not else-ifs, so a policy can add any combination of
                                    // the three options.
                                    if (activePaymentPolicy.AllowACH)
                                    {
                                        // Text and Value are both "eCheck", which matches the
                                        // eCheck panel's visibility value and the reaction's
                                        // mapping to AuthorizeNet.
                                        posh.PaymentModeOptions.Add(new PickListItem("eCheck", "eCheck"));
                                        // eCheck is the preferred default whenever the policy
                                        // allows ACH. The credit card and offline branches below
                                        // only set a default when the earlier types are not
                                        // allowed.
                                        posh.OnlinePaymentType = "eCheck";
                                        // Flat fees are copied only when positive. Zero or
                                        // negative leaves the shape's own value in place.
                                        if (activePaymentPolicy.ACHFlatFee > 0) posh.ACHFlatFee = activePaymentPolicy.ACHFlatFee;
                                        // A null rate leaves both ACHPercentage and
                                        // ACHPercentageAmount untouched. The fee summary below is
                                        // still built and receives the null rate.
                                        if (activePaymentPolicy.ACHPercentage != null)
                                        {
                                            // The raw rate is stored even when it is zero, but a
                                            // zero rate leaves the amount unset.
                                            posh.ACHPercentage = activePaymentPolicy.ACHPercentage.Value;
                                            // The percentage is a whole-number rate applied to
                                            // nonFeeAmount, not to the grand total. For example, 1
                                            // percent of 380 gives 3.80.
                                            if (activePaymentPolicy.ACHPercentage > 0 && feeStruct != null)
                                                posh.ACHPercentageAmount = activePaymentPolicy.ACHPercentage.Value * nonFeeAmount / 100;
                                        }
                                        // Built from the policy's own values, not from the
                                        // shape's, so a zero flat fee is passed on here even
                                        // though it was not copied to the shape. The result shows
                                        // in the eCheck and saved-method panels only when not
                                        // empty.
                                        posh.ACHFeeSummary = PaymentPlanPolicy.App.BuildFeeString(activePaymentPolicy.ACHFlatFee, activePaymentPolicy.ACHPercentage, nonFeeAmount);
                                    }
                                    // Evaluated even when ACH was allowed, so both online options
                                    // can be listed, with eCheck first.
                                    if (activePaymentPolicy.AllowCreditCard)
                                    {
                                        // Text and Value are "Credit Card", the value the card
                                        // panel and the reaction both test for.
                                        posh.PaymentModeOptions.Add(new PickListItem("Credit Card", "Credit Card"));
                                        // Credit Card becomes the default only when ACH is off,
                                        // keeping eCheck first in preference.
                                        if (!activePaymentPolicy.AllowACH) posh.OnlinePaymentType = "Credit Card";
                                        // Same positive-only copy as the ACH flat fee.
                                        if (activePaymentPolicy.CreditCardFlatFee > 0) posh.CreditCardFlatFee = activePaymentPolicy.CreditCardFlatFee;
                                        // Null rate handling matches the ACH branch.
                                        if (activePaymentPolicy.CreditCardPercentage != null)
                                        {
                                            posh.CreditCardPercentage = activePaymentPolicy.CreditCardPercentage.Value;
                                            // Same rule as eCheck. For example, a rate of 2.9 on a
                                            // nonFeeAmount of 380 gives 11.02.
                                            if (activePaymentPolicy.CreditCardPercentage > 0.0M && feeStruct != null)
                                                posh.CreditCardPercentageAmount = activePaymentPolicy.CreditCardPercentage.Value * nonFeeAmount / 100;
                                        }
                                        // Summary shown at the top of the card panel and in the
                                        // saved-method panel when not empty.
                                        posh.CCFeeSummary = PaymentPlanPolicy.App.BuildFeeString(activePaymentPolicy.CreditCardFlatFee, activePaymentPolicy.CreditCardPercentage, nonFeeAmount);
                                    }
                                    // Offline is offered only when the policy allows it. Its
                                    // option is added last, after any online options.
                                    if (activePaymentPolicy.AllowOffline)
                                    {
                                        // The Value "Check" is the value the MPF
                                        // check-instructions panel and the reaction's Offline
                                        // mapping look for. The Text is only the label.
                                        posh.PaymentModeOptions.Add(new PickListItem("Offline Payment", "Check"));
                                        // Same positive-only copy as the online flat fees.
                                        if (activePaymentPolicy.OfflineFlatFee > 0) posh.OfflineFlatFee = activePaymentPolicy.OfflineFlatFee;
                                        if (activePaymentPolicy.OfflinePercentage != null)
                                        {
                                            posh.OfflinePercentage = activePaymentPolicy.OfflinePercentage.Value;
                                            // Offline percentage uses the same base. A rate of
                                            // zero or a null rate leaves OfflinePercentageAmount
                                            // unset.
                                            if (activePaymentPolicy.OfflinePercentage > 0.0M && feeStruct != null)
                                                posh.OfflinePercentageAmount = activePaymentPolicy.OfflinePercentage.Value * nonFeeAmount / 100;
                                        }
                                        // Check is the default only when the policy allows neither
                                        // online method.
                                        if (!activePaymentPolicy.AllowACH && !activePaymentPolicy.AllowCreditCard) posh.OnlinePaymentType = "Check";
                                        // Built whenever offline is allowed, even if neither the
                                        // flat fee nor the percentage was copied.
                                        posh.OfflineFeeSummary = PaymentPlanPolicy.App.BuildFeeString(activePaymentPolicy.OfflineFlatFee, activePaymentPolicy.OfflinePercentage, nonFeeAmount);
                                    }
                                    // A policy that requires a stored method forces saving on and
                                    // also sets the disable flag. That flag hides the save
                                    // checkbox, so the payer cannot untick it.
                                    if (activePaymentPolicy.RequirePaymentMethodInPlace)
                                    {
                                        // Overrides the true or false value from earlier steps.
                                        // Combined with the disable flag, the stored method is
                                        // kept without asking.
                                        posh.SavePaymentMethodForLater = true;
                                        // Also hides the save checkbox on portal pages, while the
                                        // storage notice stays visible because saving is true.
                                        posh.DisableSavePaymentMethodForLater = true;
                                    }
                                    if (_externalPaymentMethods != null && _externalPaymentMethods.Count > 0)
                                    {
                                        // Runs after every policy branch so that a person with any
                                        // saved profile always starts on Saved Payment Method.
                                        // This overrides the eCheck, Credit Card or Check default
                                        // chosen above, so moving it earlier would let those
                                        // defaults win.
                                        posh.OnlinePaymentType = "Saved Payment Method";
                                    }
                                }
                            }
                        }
                        // Fallback when no default was chosen: no contract, no policy, or a policy
                        // that allowed nothing the branches set. It takes the Value, not the Text,
                        // of the first option, so an option listed as "Offline Payment" yields
                        // "Check". With no options at all, OnlinePaymentType stays null.
                        if (string.IsNullOrEmpty(posh.OnlinePaymentType) && posh.PaymentModeOptions != null && posh.PaymentModeOptions.Count > 0)
                        {
                            // Example: with a policy-free list whose first item has Text "Offline
                            // Payment" and Value "Check", OnlinePaymentType becomes "Check", and
                            // the reaction then sets PaymentMode to "Offline".
                            posh.OnlinePaymentType = posh.PaymentModeOptions.Select(x=>x.Value).FirstOrDefault();
                        }

                        // Reached on every path except the missing-summary return above, which
                        // yields a validation collection instead.
                        return posh;
                        })
                };
            }

        }

        /// <summary>
        /// Mode options come from the pick list and are preset from the give-once choice.
        /// </summary>
        public StateConfiguration NewPaymentOptionsWithOptionAdjust
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NEWPAYMENTOPTIONSWITHOPTIONADJUST",
                    LayoutCommand = "PAYMENTOPTIONSFORM",
                    Method = MethodConfiguration.LambdaMethod(p => {

                        // Created without an initializer. The save fields are set explicitly at
                        // the end.
                        PaymentOptionsShape posh = new PaymentOptionsShape();
                        
                        // Set on the parameters before the pick list is built from them, so
                        // GetItems receives the flag.
                        p["ListenForGiveOnceOption"] = true;
                        // GetItems sees ListenForGiveOnceOption because it was written into p
                        // first.
                        posh.PaymentModeOptions = new PaymentModePickList().GetItems(p);
                        //auto set
                        string futureGiveOption = p.GetValueOr<string>("GiveOncePaymentScheduleChoice", null);
                        // Only "Future" and "LogPastDonation" preset a mode. Any other choice,
                        // including a missing one, leaves PaymentMode unset, so none of the
                        // mode-driven panels shows until the user picks one.
                        if(futureGiveOption == "Future") {
                            //must set value before removing option
                            if(AuthNetConfig.HasAuthorizeNET) posh.PaymentMode = "AuthorizeNet";
                        } else if(futureGiveOption == "LogPastDonation") {
                            // Logging a past donation always starts in offline mode, whether or
                            // not a gateway is configured.
                            posh.PaymentMode = "Offline";
                        }
                        // Runs only after PaymentMode is chosen. Without a gateway, the
                        // AuthorizeNet option is dropped and "Future" leaves PaymentMode unset.
                        if(!AuthNetConfig.HasAuthorizeNET) posh.PaymentModeOptions.RemoveBy(x=>x.Value == "AuthorizeNet");
                        // Saving off with the checkbox hidden, the same as NewPaymentOptions.
                        posh.SavePaymentMethodForLater = false;
                        posh.DisableSavePaymentMethodForLater = true;

                        // Returned to PAYMENTOPTIONSFORM, the same admin layout NewPaymentOptions
                        // uses.
                        return posh;
                    })
                };
            }

        }

        /// <summary>
        /// Pairs with a form that holds only the recurring offline options and no mode radios.
        /// PaymentMode is still preset here, but that form has no rule that depends on it.
        /// </summary>
        public StateConfiguration ChangePaymentOptionsForManualRecur
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "ChangePaymentOptionsForManualRecur",
                    LayoutCommand = "ChangePaymentOptionsForManualRecurForm",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The remaining steps match NewPaymentOptionsWithOptionAdjust, minus the
                        // gateway filtering.
                        PaymentOptionsShape posh = new PaymentOptionsShape();

                        // Same defaults as the adjusting state, but the AuthorizeNet option is not
                        // removed here when no gateway is configured.
                        p["ListenForGiveOnceOption"] = true;
                        // Mode items are built after the flag is written into p, as in the
                        // adjusting state.
                        posh.PaymentModeOptions = new PaymentModePickList().GetItems(p);
                        //auto set
                        string futureGiveOption = p.GetValueOr<string>("GiveOncePaymentScheduleChoice", null);
                        // "Future" presets AuthorizeNet only when a gateway is configured, and
                        // "LogPastDonation" always presets Offline.
                        if (futureGiveOption == "Future")
                        {
                            if (AuthNetConfig.HasAuthorizeNET) posh.PaymentMode = "AuthorizeNet";
                        }
                        else if (futureGiveOption == "LogPastDonation")
                        {
                            posh.PaymentMode = "Offline";
                        }

                        // Same save handling as the other non-MPF states.
                        posh.SavePaymentMethodForLater = false;
                        posh.DisableSavePaymentMethodForLater = true;

                        // Returned to ChangePaymentOptionsForManualRecurForm.
                        return posh;
                    })
                };
            }

        }

        /// <summary>
        /// Same defaults as ChangePaymentOptionsForManualRecur, for a new manual recurring gift.
        /// </summary>
        public StateConfiguration NewPaymentOptionsForManualRecur
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NewPaymentOptionsForManualRecur",
                    LayoutCommand = "NewPaymentOptionsForManualRecurForm",
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Same steps as ChangePaymentOptionsForManualRecur. Its form does use
                        // PaymentMode to choose between the offline and gateway panels.
                        PaymentOptionsShape posh = new PaymentOptionsShape();

                        p["ListenForGiveOnceOption"] = true;
                        // When a gateway exists, these items feed the mode radios of
                        // NewPaymentOptionsForManualRecurForm.
                        posh.PaymentModeOptions = new PaymentModePickList().GetItems(p);
                        //auto set
                        string futureGiveOption = p.GetValueOr<string>("GiveOncePaymentScheduleChoice", null);
                        // The preset follows the give-once choice exactly as in the other two
                        // recurring states.
                        if (futureGiveOption == "Future")
                        {
                            if (AuthNetConfig.HasAuthorizeNET) posh.PaymentMode = "AuthorizeNet";
                        }
                        else if (futureGiveOption == "LogPastDonation")
                        {
                            posh.PaymentMode = "Offline";
                        }

                        // Saving stays off, with the checkbox hidden.
                        posh.SavePaymentMethodForLater = false;
                        posh.DisableSavePaymentMethodForLater = true;

                        // Returned to NewPaymentOptionsForManualRecurForm.
                        return posh;
                    })
                };
            }

        }

        /// <summary>
        /// Pairs with PUBLICONLINEONLYFORM, which contains only the gateway options. PaymentMode
        /// and PaymentModeOptions are therefore not needed here.
        /// </summary>
        public StateConfiguration PublicOnlineOnly
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "PUBLICONLINEONLY",
                    LayoutCommand = "PUBLICONLINEONLYFORM",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        // Public entry starts on Credit Card, with saving off and the save
                        // checkbox hidden.
                        PaymentOptionsShape posh = new PaymentOptionsShape() { OnlinePaymentType = "Credit Card" };
                        // Saving off together with the hidden checkbox means new card or eCheck
                        // details are not kept.
                        posh.SavePaymentMethodForLater = false;
                        posh.DisableSavePaymentMethodForLater = true;
                        // Returned to PUBLICONLINEONLYFORM.
                        return posh;
                        })
                };
            }

        }

        /// <summary>
        /// Uses the same form as PublicOnlineOnly and differs only in its save settings.
        /// </summary>
        public StateConfiguration PublicOnlineOnlyAllowSaving
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "PublicOnlineOnlyAllowSaving",
                    LayoutCommand = "PUBLICONLINEONLYFORM",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        PaymentOptionsShape posh = new PaymentOptionsShape() { OnlinePaymentType = "Credit Card" };
                        // Pre-ticked. Example: with no ForceSavePaymentMethod parameter, the
                        // checkbox shows ticked and the payer may untick it.
                        posh.SavePaymentMethodForLater = true;
                        // ForceSavePaymentMethod defaults to false. When true, saving stays on and
                        // the checkbox is hidden, so the payer cannot opt out.
                        posh.DisableSavePaymentMethodForLater = p.GetValueOr<bool>("ForceSavePaymentMethod", false);
                        return posh;
                        })
                };
            }

        }
        /// <summary>
        /// Admin layout targeted by PAYMENTOPTIONSFOREXISTINGRECUR, NEWPAYMENTOPTIONS and
        /// NEWPAYMENTOPTIONSWITHOPTIONADJUST. It shows the mode radios, the offline and gateway
        /// panels and the none message, inside a 500-high form.
        /// </summary>
        public LayoutConfiguration PaymentOptionsForm
        {
            get
            {
                // A new fieldset is built on each read, so the gateway and portal checks inside it
                // use current values.
                FieldSetConfiguration adminPaymentOptionsFieldset = GetAdminPaymentOptionsFieldset();
                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "PAYMENTOPTIONSFORM",
                    Size = SizeConfiguration.HeightValue(500),
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        adminPaymentOptionsFieldset
                    }
                };
                return layout;
            }
        }

        /// <summary>
        /// MPF layout. Its fieldset and reaction are built together here, and the reaction is what
        /// keeps PaymentMode in step, since this form has no PaymentMode radios.
        /// </summary>
        public LayoutConfiguration PaymentOptionsMPFForm
        {
            get
            {
                // The variable name is reused, but this is the MPF fieldset, not the admin one.
                FieldSetConfiguration adminPaymentOptionsFieldset = GetMPFPaymentOptionsFieldset();
                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "PaymentOptionsMPFForm",
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        adminPaymentOptionsFieldset
                    },
                    Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration(){Trigger = new ReactionTriggerConfiguration(new[]{"OnlinePaymentType"}),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("UnifiedPaymentTypeSelectionReconciler",p=>{
                                // Keeps PaymentMode in step with the MPF radio group, which binds
                                // OnlinePaymentType rather than PaymentMode. Credit Card, eCheck
                                // and Saved Payment Method map to AuthorizeNet, and Check maps to
                                // Offline. Any other value, including null, gives "None", which
                                // shows the no-payment message.
                                string oPaymentType = p.GetValueOr<string>("OnlinePaymentType", null);
                                // Default used when nothing below matches.
                                string paymentMode = "None";
                                // The three online choices all go through the gateway, so they
                                // share one mode.
                                if(oPaymentType == "Credit Card" || oPaymentType == "eCheck" || oPaymentType == "Saved Payment Method") paymentMode = "AuthorizeNet";
                                else if(oPaymentType == "Check") {
                                    paymentMode = "Offline";
                                }
                                // The reaction returns only PaymentMode. Example: choosing "Check"
                                // yields PaymentMode "Offline", and the none message stays hidden.
                                return new { PaymentMode = paymentMode };
                            })}
                    }
                };
                return layout;
            }
        }

        /// <summary>
        /// Form of offline one-off options with no mode radios and no gateway panel.
        /// </summary>
        public LayoutConfiguration PaymentOptionsOfflineOnlyNoFieldsetForm
        {
            get
            {
                // Reuses the offline form's items without a surrounding fieldset.
                List<LayoutFieldConfiguration> fencc = OfflineOnlineOnlyForm.Items;
                // Reading OfflineOnlineOnlyForm builds that form anew, so its item list belongs
                // only to this form.
                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "PaymentOptionsOfflineOnlyNoFieldsetForm",
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = fencc
                };
                // No size is set, unlike the admin form.
                return layout;
            }
        }

        /// <summary>
        /// Shows the same mode radios and panels as PaymentOptionsForm.
        /// </summary>
        public LayoutConfiguration PaymentOptionsNoFieldsetForm
        {
            get
            {
                // Same items as the admin fieldset, without its "Payment Options" wrapper or
                // label.
                List<LayoutFieldConfiguration> fencc = GetAdminPaymentOptionsFieldset().Items;
                // Keeps the 500 height of PaymentOptionsForm.
                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "PAYMENTOPTIONSNOFIELDSETFORM",
                    Size = SizeConfiguration.HeightValue(500),
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = fencc
                };
                return layout;
            }
        }

        /// <summary>
        /// Same items as PaymentOptionsNoFieldsetForm, but with no fixed height.
        /// </summary>
        public LayoutConfiguration PaymentOptionsNoFieldsetFormNoSize
        {
            get
            {
                // A separate call builds separate instances from those of the sized variant.
                List<LayoutFieldConfiguration> fencc = GetAdminPaymentOptionsFieldset().Items;
                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "PaymentOptionsNoFieldsetFormNoSize",
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = fencc
                };
                return layout;
            }
        }

        /// <summary>
        /// Used by ChangePaymentOptionsForManualRecur. It offers the recurring offline options
        /// only, with no gateway panel, mode radios or none message.
        /// </summary>
        public LayoutConfiguration ChangePaymentOptionsForManualRecurForm
        {
            get
            {
                // No visibility rule is attached, so the offline recurring panel always shows
                // here.
                FieldSetConfiguration offlineAutomaticRO = GetOfflineAutomaticRecurOptions();
                FieldSetConfiguration adminPaymentOptionsFieldset = new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Payment Options"),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        offlineAutomaticRO
                    }
                };
                // Only the inner items are used, so the "Payment Options" label is not rendered,
                // and only offline recur options are offered.
                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "ChangePaymentOptionsForManualRecurForm",
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = adminPaymentOptionsFieldset.Items
                };
                return layout;
            }
        }

        /// <summary>
        /// Used by NewPaymentOptionsForManualRecur. With a gateway it mirrors the admin form but
        /// uses the recurring offline panel, in which Check and Cash show notices instead of entry
        /// fields.
        /// </summary>
        public LayoutConfiguration NewPaymentOptionsForManualRecurForm
        {
            get
            {
                // Read once, so the whole layout is built against one gateway state.
                bool authNetExists = AuthNetConfig.HasAuthorizeNET;
                FieldSetConfiguration offlineAutomaticRO = GetOfflineAutomaticRecurOptions();
                FieldSetConfiguration authORO = GetAuthorizeNetOptions();
                FieldConfiguration none = GetNoneField();

                // Bound to PaymentMode. Its items come from the PaymentModeOptions that the
                // matching state filled.
                RadioGroupConfiguration paymentModeRadios = new RadioGroupConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Choose to process payment in JalmeVo with Authorize.net or use another method processed outside of JalmeVo"),
                    GetItemsFromPropertyName = "PaymentModeOptions",
                    GetItemsTextPropertyName = "Text",
                    GetItemsValuePropertyName = "Value",
                    PropertyName = "PaymentMode",
                };
                // Used only as a holder. Just its Items reach the form, so its label is not
                // rendered.
                FieldSetConfiguration adminPaymentOptionsFieldset = new FieldSetConfiguration()
                {
                    Label = LabelConfiguration.TextOnly("Payment Options"),
                    Items = new List<LayoutFieldConfiguration>()
                };

                // Without a gateway there are no mode radios, and the offline recur panel has no
                // visibility rule, so it always shows.
                if (authNetExists)
                {
                    // The radios come first, so they sit above the panels they control.
                    adminPaymentOptionsFieldset.Items.Add(paymentModeRadios);
                    // Visible only while PaymentMode is "Offline".
                    offlineAutomaticRO.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PaymentMode", Value = "Offline", Type = DataAwareChangeTypeEnum.Visible });
                    // Visible only while PaymentMode is "AuthorizeNet".
                    authORO.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PaymentMode", Value = "AuthorizeNet", Type = DataAwareChangeTypeEnum.Visible });
                    adminPaymentOptionsFieldset.Items.Add(offlineAutomaticRO);
                    adminPaymentOptionsFieldset.Items.Add(authORO);
                }
                else
                {
                    // Without a gateway, only the offline panel is added, and no radios.
                    adminPaymentOptionsFieldset.Items.Add(offlineAutomaticRO);
                }

                // Shown in both cases when PaymentMode is "None".
                adminPaymentOptionsFieldset.Items.Add(none.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PaymentMode", Value = "None", Type = DataAwareChangeTypeEnum.Visible }));

                // Sized to a height of 500, like the admin form.
                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "NewPaymentOptionsForManualRecurForm",
                    Size = SizeConfiguration.HeightValue(500),
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = adminPaymentOptionsFieldset.Items
                };
                return layout;
            }
        }

        /// <summary>
        /// Gateway options in their own fieldset and nothing else. The radio group there sets
        /// OnlinePaymentType, and the state starts it on Credit Card.
        /// </summary>
        public LayoutConfiguration PublicOnlineOnlyForm
        {
            get
            {
                // Includes the saved-method panel and the save checkbox only when the page is a
                // portal page.
                FieldSetConfiguration authORO = GetAuthorizeNetOptions();

                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "PUBLICONLINEONLYFORM",
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        authORO
                    }
                };
                return layout;
            }
        }

        /// <summary>
        /// Despite its name, it holds the one-off offline options only: the offline type radio and
        /// its panels.
        /// </summary>
        public LayoutConfiguration OfflineOnlineOnlyForm
        {
            get
            {
                // GetOfflineOptions builds the one-off offline fieldset, not the recurring
                // variant.
                FieldSetConfiguration offlineAutomaticRO = GetOfflineOptions();

                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "OfflineOnlineOnlyForm",
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        offlineAutomaticRO
                    }
                };
                return layout;
            }
        }
        

       
        /// <summary>
        /// Gateway items only, with no PaymentMode radios and no offline panel.
        /// </summary>
        public LayoutConfiguration AuthNetOnlyForm
        {
            // Reuses the gateway fieldset's items and drops the fieldset itself.
            get
            {
                // Taken from a new fieldset, so the list is not shared with another form.
                List<LayoutFieldConfiguration> fields = GetAuthorizeNetOptions().Items;

                LayoutConfiguration layout = new FormConfiguration
                {
                    LayoutCommand = "AUTHNETONLYFORM",
                    DataFields = UnifiedPaymentItemsView.GetDatafields(),
                    Items = fields
                };
                return layout;
            }
        }

        /// <summary>
        /// Display-only view of a recurring gift's donor, fund and note values, shown as templates.
        /// Edits happen on the recurring gift itself.
        /// </summary>
        public static FormConfiguration ReadOnly()
        {
            // Each field is a template that renders its placeholders, with empty fallbacks such as
            // "No Campaign". The Donor line is disabled when ParentSystemClassID is "0", the
            // profile line when ParentID is null, and the profile subview is realized once
            // DonorProfileID is set.
            FormConfiguration form = new FormConfiguration
            {
                Items = new List<LayoutFieldConfiguration>()
                {
                    new FieldSetConfiguration
                    {
                        // The first group shows donor and profile on the left and the profile
                        // subview on the right, each in a container of flex 6.
                        Label = LabelConfiguration.TextOnly("Donor Information (Informational Only, to adjust these value please edit the recurring gift)"),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new FH(new FFH{
                                { 
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>(){
                                        FieldConfiguration.TemplateField("<h4>Donor</h4><p>{{ParentTitle}}</p>")
                                            .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="ParentSystemClassID",Value="0",Type=DataAwareChangeTypeEnum.Disable}),
                                        FieldConfiguration.TemplateField("<h4>Donor Profile</h4><p>{{DonorProfileTitle}}</p>")
                                            .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="ParentID",Value=null,Type=DataAwareChangeTypeEnum.Disable})
                                    })
                                },
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.TemplateField("DonorProfileMessageTemplate"),
                                        SubviewConfiguration.Simple("null",typeof(DonationAdminNewView),"DONORPROFILEINFO").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="DonorProfileID", Type=DataAwareChangeTypeEnum.Realization})
                                    })
                                }
                            })
                        }
                    },
                    FieldConfiguration.TemplateField("<h4>Giving Name</h4><p>{{GivingName}}</p>"),
                    FieldConfiguration.TemplateField("<h4>Donate Anonymously?</h4><p>{{#if DonateAnonymously}}Yes{{/if}}{{#equal DonateAnonymously false}}No{{/equal}}</p>"),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Donation Campaign Appeal Fund"),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new FH(new FFH{
                                FieldConfiguration.TemplateField("<h4>Donation Campaign</h4>{{#notEmpty DonationCampaignTitle}}<p>{{DonationCampaignTitle}}</p>{{/notEmpty}}{{#empty DonationCampaignTitle}}<p>No Campaign</p>{{/empty}}"),
                                FieldConfiguration.TemplateField("<h4>Donation Appeal</h4>{{#notEmpty DonationAppealTitle}}<p>{{DonationAppealTitle}}</p>{{/notEmpty}}{{#empty DonationAppealTitle}}<p>No Appeal</p>{{/empty}}"),
                                FieldConfiguration.TemplateField("<h4>Donation Fund</h4>{{#notEmpty FundTitle}}<p>{{FundTitle}}</p>{{/notEmpty}}{{#empty FundTitle}}<p>No Fund</p>{{/empty}}")
                            })
                        }
                    },
                    ContainerConfiguration.Fieldset("Additional Donation Information", new FieldSetConfiguration {
                        CssClass = "tw-donation-newform-additional-info",
                        Items = new List<LayoutFieldConfiguration>() {
                            SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRID")
                                .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="MetaDataGroupID", Type=DataAwareChangeTypeEnum.Realization})
                                .WithPropertyName("MetaDatas").WithMap(new ParameterMap("DonationID","ParentID").AddTo("SystemClassID","ParentSystemClassID"))
                        },
                    }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "MetaDataGroupID", Value = null, Type = DataAwareChangeTypeEnum.Hidden }),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Dedication"),
                        Collapsible = true,
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new FH(new FFH{
                                {FieldConfiguration.TemplateField("<h4>In Memory Of</h4>{{#notEmpty InMemoryOf}}<p>{{InMemoryOf}}</p>{{/notEmpty}}{{#empty InMemoryOf}}<p>N/A</p>{{/empty}}"),6 },
                                {FieldConfiguration.TemplateField("<h4>In Honor Of</h4>{{#notEmpty InHonorOf}}<p>{{InHonorOf}}</p>{{/notEmpty}}{{#empty InHonorOf}}<p>N/A</p>{{/empty}}"), 6}
                            })
                        }
                    },

                    ContainerConfiguration.Fieldset("Notes, Solicitor, and Misc", new FieldSetConfiguration
                    {
                        Collapsible = true,
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("<h4>Personal Note</h4>{{PersonalizedNote}}{{#empty PersonalizedNote}}N/A{{/empty}}"),
                            FieldConfiguration.TemplateField("<h4>Note from Donor (Private)</h4>{{DonorsNote}}{{#empty DonorsNote}}N/A{{/empty}}"),
                            FieldConfiguration.TemplateField("<h4>Internal Notes (Private)</h4>{{Note}}{{#empty Note}}N/A{{/empty}}"),
                        }
                    })
                    ,
                    new FieldSetConfiguration{
                        Collapsible=true,
                        Collapsed=true,
                        Label=LabelConfiguration.TextOnly("Gift Matching"),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TemplateField("Please edit the recuring gift to view/adjust Gift Matching information")
                        }
                    }
                }
            };
            // The metadata fieldset inside is hidden while MetaDataGroupID is null. Its subview
            // pairs DonationID with ParentID and SystemClassID with ParentSystemClassID.
            return form;
        }
        /// <summary>
        /// Donor and fund part of the read-only view, without anonymity, dedication or notes.
        /// </summary>
        public static FormConfiguration ReadOnlyDonorInformation()
        {
            // Same donor group and campaign, appeal and fund group as ReadOnly, with the same
            // disable and realization rules.
            FormConfiguration form = new FormConfiguration
            {
                Items = new List<LayoutFieldConfiguration>()
                {
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Donor Information (Informational Only, to adjust these value please edit the recurring gift)"),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new FH(new FFH{
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>(){
                                        FieldConfiguration.TemplateField("<h4>Donor</h4><p>{{ParentTitle}}</p>")
                                            .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="ParentSystemClassID",Value="0",Type=DataAwareChangeTypeEnum.Disable}),
                                        FieldConfiguration.TemplateField("<h4>Donor Profile</h4><p>{{DonorProfileTitle}}</p>")
                                            .WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="ParentID",Value=null,Type=DataAwareChangeTypeEnum.Disable})
                                    })
                                },
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>(){
                                        FieldConfiguration.TemplateField("DonorProfileMessageTemplate"),
                                        SubviewConfiguration.Simple("null",typeof(DonationAdminNewView),"DONORPROFILEINFO").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="DonorProfileID", Type=DataAwareChangeTypeEnum.Realization})
                                    })
                                }
                            })
                        }
                    },
                    FieldConfiguration.TemplateField("<h4>Giving Name</h4><p>{{GivingName}}</p>"),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Donation Campaign Appeal Fund"),
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new FH(new FFH{
                                FieldConfiguration.TemplateField("<h4>Donation Campaign</h4>{{#notEmpty DonationCampaignTitle}}<p>{{DonationCampaignTitle}}</p>{{/notEmpty}}{{#empty DonationCampaignTitle}}<p>No Campaign</p>{{/empty}}"),
                                FieldConfiguration.TemplateField("<h4>Donation Appeal</h4>{{#notEmpty DonationAppealTitle}}<p>{{DonationAppealTitle}}</p>{{/notEmpty}}{{#empty DonationAppealTitle}}<p>No Appeal</p>{{/empty}}"),
                                FieldConfiguration.TemplateField("<h4>Donation Fund</h4>{{#notEmpty FundTitle}}<p>{{FundTitle}}</p>{{/notEmpty}}{{#empty FundTitle}}<p>No Fund</p>{{/empty}}")
                            })
                        }
                    }
                }
            };
            // Returned without a LayoutCommand, like the other static forms.
            return form;
        }
        /// <summary>
        /// Short summary with editable dedication and notes.
        /// </summary>
        public static FormConfiguration ReadOnlyCondensed()
        {
            // Opens with plain template lines. The dedication and notes groups then use Auto and
            // TextArea fields, so those values can be edited, unlike in ReadOnly.
            FormConfiguration form = new FormConfiguration
            {
                Items = new List<LayoutFieldConfiguration>()
                {
                     FieldConfiguration.TemplateField("<h3>Donation Information</h3>"),
                     FieldConfiguration.TemplateField("Template: {{DonationTemplateTitle}}"),
                    FieldConfiguration.TemplateField("Campaign: {{#notEmpty DonationCampaignTitle}}{{DonationCampaignTitle}}{{/notEmpty}}{{#empty DonationCampaignTitle}}No Campaign{{/empty}}"),
                    FieldConfiguration.TemplateField("Appeal: {{#notEmpty DonationAppealTitle}}{{DonationAppealTitle}}{{/notEmpty}}{{#empty DonationAppealTitle}}No Appeal{{/empty}}"),
                    FieldConfiguration.TemplateField("Fund: {{#notEmpty FundTitle}}{{FundTitle}}{{/notEmpty}}{{#empty FundTitle}}No Fund{{/empty}}</br>"),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Dedication"),
                        Collapsible = true,
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new FH(new FFH{
                                {FieldConfiguration.Auto("InMemoryOf"),6 },
                                {FieldConfiguration.Auto("InHonorOf") , 6}
                            })
                        }
                    },

                    ContainerConfiguration.Fieldset("Notes, Solicitor, and Misc", new FieldSetConfiguration
                    {
                        Collapsible = true,
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TextArea("PersonalizedNote"),
                            FieldConfiguration.TextArea("DonorsNote"),
                            FieldConfiguration.TextArea("Note"),
                            FieldConfiguration.Auto("SolicitorPersonID"),
                        }
                    })
                    ,
                }
            };
            // Solicitor is edited here too, through the SolicitorPersonID field.
            return form;
        }
        /// <summary>
        /// Editable anonymity, dedication and notes only.
        /// </summary>
        public static FormConfiguration EditableAditionalInformation() {
            // Same dedication and notes groups as ReadOnlyCondensed, with the anonymity field
            // first and no summary lines.
            FormConfiguration form = new FormConfiguration
            {
                Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.Auto("DonateAnonymously"),
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Dedication"),
                        Collapsible = true,
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new FH(new FFH{
                                {FieldConfiguration.Auto("InMemoryOf"),6 },
                                {FieldConfiguration.Auto("InHonorOf") , 6}
                            })
                        }
                    },

                    ContainerConfiguration.Fieldset("Notes, Solicitor, and Misc", new FieldSetConfiguration
                    {
                        Collapsible = true,
                        Collapsed = true,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            FieldConfiguration.TextArea("PersonalizedNote"),
                            FieldConfiguration.TextArea("DonorsNote"),
                            FieldConfiguration.TextArea("Note"),
                            FieldConfiguration.Auto("SolicitorPersonID"),
                        }
                    })
                    ,
                }
            };
            // Both dedication fields take half the row each.
            return form;
        }

        /// <summary>
        /// One list serves as DataFields for every form in this view, so a change here affects all
        /// of them.
        /// </summary>
        static List<string> GetDatafields()
        {
            // A new list is built on every call, so no form can change another's field list. Names
            // here are matched against shape values by the form, so a value bound by a form but
            // missing here may not reach it.
            return new List<string>()
                {
                    "PaymentMode",
                    "OfflinePaymentType",
                    "OnlinePaymentType",
                    "OfflineNameOnCard",
                    "OfflineLastFourOnCreditCard",
                    "OfflineTypeOfAccount",
                    "OfflineNameOnAccount",
                    "NameOnCheck",
                    "CheckNumber",
                    "OtherType",
                    "OtherName",
                    "OtherAccountNumber",
                    "OtherNote",
                    "GivenByName",
                    "TakenByName",
                    "CardNumber",
                    "CVV2",
                    "ExpiryMonth",
                    "ExpiryYear",
                    "eCheckNameOnAccount",
                    "eCheckTypeOfAccount",
                    "eCheckBankName",
                    "eCheckRoutingNumber",
                    "eCheckRoutingNumberVerify",
                    "eCheckAccountNumber",
                    "eCheckAccountNumberVerify",
                    "AVSLevel",
                    "BillingCountryCode",
                    "BillingAddressLine1",
                    "BillingCity",
                    "BillingRegion",
                    "BillingPostalCode",
                    "BillingSameAsMailing",
                    "HideAuthNetOption",
                    "PaymentModeOptions",
                    "ExternalPaymentPlanID",
                    "CustomerProfileID",
                    "PaymentProfileID",
                    "SavePaymentMethodForLater",
                    "DisableSavePaymentMethodForLater",
                    "PaymentTypesAvailable",
                    "PayByCheckText",
                    "CreditCardFee",
                    "ACHFee",
                    "OfflineFee",
                    "CreditCardFlatFee",
                    "CreditCardPercentage",
                    "ACHFlatFee",
                    "ACHPercentage",
                    "OfflineFlatFee",
                    "OfflinePercentage",
                    "PaymentPlanID",
                    "HasPaymentPlan",
                    "PaymentPlanPolicyID",
                    "CCFeeSummary",
                    "ACHFeeSummary",
                    "UnappliedAccountCredit",
                    "UseAccountCredit",
                    "CreditToUseAmount"
                };
        }
        /// <summary>
        /// Builds the MPF payment block: the credit checkbox, the plan summary, then the gateway
        /// options with the MPF radio group, the check instructions panel and the none message
        /// nested inside.
        /// </summary>
        static FieldSetConfiguration GetMPFPaymentOptionsFieldset()
        {
            bool authxExists = AuthNetConfig.HasAuthorizeNET;
            FieldSetConfiguration offlineRO, authRO;
            // A fresh none field, so the visibility rule added below stays on this instance only.
            FieldConfiguration none = GetNoneField();
            // With tuition management off, an empty template field is added in place of the
            // checkbox. The plan summary subview shows only while HasPaymentPlan is true.
            FieldSetConfiguration topOptions = new FieldSetConfiguration {
                Label = LabelConfiguration.EmptyLabel(),
                Items = new List<LayoutFieldConfiguration>()
                {
                        ClientSettingBase<bool, ClientSettings.EnableTuitionManagement>.GetValue() ? FieldConfiguration.CheckBox("UseAccountCredit").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName = "UnappliedAccountCredit",Value = 0,Type = DataAwareChangeTypeEnum.Hidden}) : FieldConfiguration.TemplateField(""),
                        SubviewConfiguration.Simple("",typeof(PaymentPlanView),"PaymentPlanSummary").WithDataAwareness(new DataAwareChangeConfiguration(){PropertyName="HasPaymentPlan", Value=true, Type = DataAwareChangeTypeEnum.Visible}),
                }
            };
            // offlineRO is the same object as topOptions, not a copy. Adding authRO to it below
            // nests the online options inside topOptions, which is what gets returned.
            offlineRO = topOptions;

            // Built fresh, so replacing its radio group and visibility does not touch the fieldset
            // used by other forms.
            authRO = GetAuthorizeNetOptions();
            // Assigned directly, so the online options show only while HasPaymentPlan is false.
            // When a plan applies, the plan summary shows instead.
            authRO.DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "HasPaymentPlan", Value = false, Type = DataAwareChangeTypeEnum.Visible };

            // Unlike the gateway fieldset's fixed radio items, these are read at render time from
            // PaymentModeOptions, which the MPF state filled.
            var onlinetypeField = FieldConfiguration.RadioGroup("OnlinePaymentType", "<h5>Choose how you wish to pay</h5>", new RadioGroupConfiguration { GetItemsFromPropertyName="PaymentModeOptions", GetItemsTextPropertyName="Text", GetItemsValuePropertyName="Value" });
            // Swaps the fixed online radio group bound to OnlinePaymentType for one whose items
            // come from PaymentModeOptions. The payer then sees only the types the policy allowed,
            // plus Saved Payment Method.
            authRO.Items.ReplaceBy("OnlinePaymentType", onlinetypeField);
            // Shown only when Check is chosen. The fee line appears only when OfflineFee is above
            // zero, and the check instructions come from PayByCheckText.
            authRO.Items.Add(new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Payment Information"), 
                Items = new List<LFC> { 
                    FieldConfiguration.TemplateField("{{#gt OfflineFee 0}}${{OfflineFee}} Fee For Offline Payment.{{/gt}}"),
                    FieldConfiguration.TemplateField("{{PayByCheckText}}"),
                }, DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "OnlinePaymentType", Value = "Check", Type = DataAwareChangeTypeEnum.Visible }
            });
            // The reaction sets PaymentMode to "None" for any OnlinePaymentType it does not
            // recognise, which shows this message.
            authRO.Items.Add(none.WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "PaymentMode", Value = "None", Type = DataAwareChangeTypeEnum.Visible }));

            // The online block is added after the credit checkbox and plan summary, so it renders
            // below them.
            offlineRO.Items.Add(authRO);

            // Returns the holder that now contains everything, including the nested online block.
            return topOptions;
        }
        /// <summary>
        /// Builds the admin payment block used by PaymentOptionsForm and the two no-fieldset forms:
        /// mode radios bound to PaymentMode, the one-off offline panel, the gateway panel when one
        /// is configured, and the none message.
        /// </summary>
        static FieldSetConfiguration GetAdminPaymentOptionsFieldset()
        {
            bool authxExists = AuthNetConfig.HasAuthorizeNET;
            // One-off offline options, with entry fields for check and cash.
            FieldSetConfiguration offlineRO = GetOfflineOptions();
            FieldSetConfiguration authRO = GetAuthorizeNetOptions();
            FieldConfiguration none = GetNoneField();
            // Items come from PaymentModeOptions at render time, so the state decides which modes
            // are offered.
            RadioGroupConfiguration paymentModeRadios = new RadioGroupConfiguration
            {
                Label = LabelConfiguration.TextOnly("Choose to process payment in JalmeVo with Authorize.net or use another method processed outside of JalmeVo"),
                GetItemsFromPropertyName = "PaymentModeOptions",
                GetItemsTextPropertyName = "Text",
                GetItemsValuePropertyName = "Value",
                PropertyName = "PaymentMode"
            };
            // Labelled "Payment Options". The no-fieldset forms take only its Items, so this label
            // appears only in PaymentOptionsForm.
            FieldSetConfiguration fs = new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Payment Options"),
                Items = new List<LayoutFieldConfiguration>()
            };
            // With a gateway, the mode radios choose which of the offline and gateway panels is
            // visible. Each panel shows only for its own PaymentMode value.
            if (authxExists)
            {
                // Radios come before both panels.
                fs.Items.Add(paymentModeRadios);
                offlineRO.WithDataAwareness(new DataAwareChangeConfiguration
                {
                    PropertyName = "PaymentMode",
                    Value = "Offline",
                    Type = DataAwareChangeTypeEnum.Visible
                });
                authRO.WithDataAwareness(new DataAwareChangeConfiguration
                {
                    PropertyName = "PaymentMode",
                    Value = "AuthorizeNet",
                    Type = DataAwareChangeTypeEnum.Visible
                });
                // Offline panel first, then the gateway panel, in render order.
                fs.Items.Add(offlineRO);
                fs.Items.Add(authRO);
            }
            else
            {
                // Without a gateway, the radios stay but are relabelled, and only the offline
                // panel is added. Choosing AuthorizeNet therefore shows no panel.
                paymentModeRadios.Label = LabelConfiguration.TextOnly("Process payment outside of JalmeVo");
                // In the states that remove the AuthorizeNet item when no gateway is configured,
                // the relabelled radios no longer offer it.
                fs.Items.Add(paymentModeRadios);
                offlineRO.WithDataAwareness(new DataAwareChangeConfiguration
                {
                    PropertyName = "PaymentMode",
                    Value = "Offline",
                    Type = DataAwareChangeTypeEnum.Visible
                });
                // Visible only while PaymentMode is "Offline", the same rule as in the gateway
                // case.
                fs.Items.Add(offlineRO);
            }
            // Added in both cases, and visible only when PaymentMode is "None".
            fs.Items.Add(none.WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "PaymentMode", Value = "None", Type = DataAwareChangeTypeEnum.Visible}));
            // The none message is always last.
            return fs;
        }

        /// <summary>
        /// Variant without the saved-method panel and without a save checkbox. On portal pages it
        /// shows the storage notice unconditionally, and the radio items come straight from the
        /// gateway's card and eCheck flags.
        /// </summary>
        public static FieldSetConfiguration GetNewSavedPaymentMethodOptions()
        {
            // Gateway flags are read once for the panel additions. The radio items below read them
            // again.
            bool hasCC = AuthNetConfig.AllowCreditCards;
            bool hasECheck = AuthNetConfig.AllowEChecks;

            var creditmethods = new FieldSetConfiguration {
                CssClass = "tw-subfieldset-level1",
                Label = LabelConfiguration.TextOnly("Pay with Credit Card online"),
                Items = new List<LFC>(),
                PropertyName = "UnifiedNewCardPayment",
            };
            var eftMethods = new FieldSetConfiguration
            {
                CssClass = "tw-subfieldset-level1",
                Label = LabelConfiguration.TextOnly("Pay with eCheck online"),
                Items = new List<LFC>(),
                PropertyName = "UnifiedNewACHPayment",
            };
            // Stays null off portal pages and is used only under the same test.
            FieldSetConfiguration saveMethodForLater = null;
            // On portal pages the storage notice is built as a plain template, with no checkbox
            // and no visibility rule.
            if (PermissionHelper.PageIsPortal)
            {
                string _authInfo = GetAuthInfo();
                saveMethodForLater = new FieldSetConfiguration
                {
                    CssClass = "tw-subfieldset-level1",
                    Label = LabelConfiguration.EmptyLabel(),
                    Items = new List<LFC> { FieldConfiguration.TemplateField(_authInfo) }
                };
            }
            // The card fee line shows the summary alone, without the "Fee For Credit Card." suffix
            // used in GetAuthorizeNetOptions.
            creditmethods.Items.AddRange(new LFC[]
                {
                    FieldConfiguration.TemplateField("{{#notEmpty CCFeeSummary}}{{CCFeeSummary}}{{/notEmpty}}"),
                    FieldConfiguration.Auto("NameOnCard"),
                    new Horizontal { FieldConfiguration.Auto("CardNumber").WithRequired(),FieldConfiguration.Auto("CVV2").WithRequired() },
                    new Horizontal { FieldConfiguration.Select("ExpiryMonth").WithRequired(),FieldConfiguration.Select("ExpiryYear").WithRequired()}
                });
            // Required flags match those in GetAuthorizeNetOptions.
            eftMethods.Items.AddRange(new LFC[]
            {
                FieldConfiguration.TemplateField("{{#notEmpty ACHFeeSummary}}{{ACHFeeSummary}}{{/notEmpty}}"),
                FieldConfiguration.Auto("eCheckNameOnAccount"),
                new Horizontal { FieldConfiguration.Auto("eCheckTypeOfAccount").WithRequired(), FieldConfiguration.Auto("eCheckBankName").WithRequired() },
                new Horizontal { FieldConfiguration.Auto("eCheckRoutingNumber").WithRequired(), FieldConfiguration.Auto("eCheckAccountNumber").WithRequired() }
            });
            // Verification fields are added only when the setting is on.
            if (ClientSettingBase<bool, ClientSettings.EnableECheckMultipleEntryVerification>.GetValue())
            {
                eftMethods.Items.Add(new Horizontal { FieldConfiguration.Auto("eCheckRoutingNumberVerify").WithRequired(), FieldConfiguration.Auto("eCheckAccountNumberVerify").WithRequired() });
            }
            // Zip-level verification adds the postal code to the card panel only.
            if (AuthNetConfig.AVSLevel == "zipcode")
            {
                creditmethods.Items.Add(new Horizontal { FieldConfiguration.Auto("BillingPostalCode"), FieldConfiguration.TemplateField("<div></div>") });
            }
            // Values "Credit Card" and "eCheck" must match the visibility values on the two panels
            // below. The eCheck item's text differs from its value.
            var paymentTypeOptions = new List<PickListItem>();
            // The card item is listed before eCheck in the radios, while the eCheck panel is added
            // before the card panel below.
            if (AuthNetConfig.AllowCreditCards) paymentTypeOptions.Add(new PickListItem("Credit Card", "Credit Card"));
            // Text "eCheck/ACH" is only the label. The stored value is "eCheck".
            if (AuthNetConfig.AllowEChecks) paymentTypeOptions.Add(new PickListItem("eCheck/ACH", "eCheck"));
            var onlineRadios = new RadioGroupConfiguration
            {
                Items = paymentTypeOptions,
                Label = LabelConfiguration.TextOnly("Choose method of payment"),
                PropertyName = "OnlinePaymentType",
            };
            // Unlabelled holder whose items are the radios and the panels.
            var topOptions = new FieldSetConfiguration
            {
                Items = new List<LFC>(),
                
            };
            // Radios are added first, above the panels they show.
            topOptions.Items.Add(onlineRadios);
            creditmethods.WithDataAwareness(new DataAwareChangeConfiguration
            {
                PropertyName = "OnlinePaymentType",
                Value = "Credit Card",
                Type = DataAwareChangeTypeEnum.Visible
            });
            eftMethods.WithDataAwareness(new DataAwareChangeConfiguration
            {
                PropertyName = "OnlinePaymentType",
                Value = "eCheck",
                Type = DataAwareChangeTypeEnum.Visible
            });
            // Each panel is added only when its payment type is enabled, matching the radio items
            // built from the same flags.
            if (hasECheck) topOptions.Items.Add(eftMethods);
            if (hasCC) topOptions.Items.Add(creditmethods);
            // saveMethodForLater is built only under the same portal test, so it is never null
            // when added.
            if (PermissionHelper.PageIsPortal) topOptions.Items.Add(saveMethodForLater);
            // Address-level verification adds the full billing group at the end, after the notice.
            if (AuthNetConfig.AVSLevel == "address")
            {
                var billingAddress = new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Billing Address"),
                    Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.CheckBox("BillingSameAsMailing"),
                                new FieldSetConfiguration(){
                                    Label = LabelConfiguration.TextOnly("null"),
                                    Items = new List<LFC>
                                    {
                                        FieldConfiguration.Auto("BillingCountryCode"),
                                        FieldConfiguration.Auto("BillingAddressLine1"),
                                        new FH(new FFH
                                        {
                                            {FieldConfiguration.Auto("BillingCity"), 5},
                                            {FieldConfiguration.Select("BillingRegion"), 4},
                                            {FieldConfiguration.Auto("BillingPostalCode"), 3}
                                        })
                                    },
                                    DataAwareness = new DataAwareChangeConfiguration {
                                        PropertyName = "BillingSameAsMailing",
                                        Value = true,
                                        Type = DataAwareChangeTypeEnum.Hidden
                                    }
                                }
                            }
                };
                topOptions.Items.Add(billingAddress);
            }
            // Contains no saved-method panel and no save checkbox.
            return topOptions;
        }

        /// <summary>
        /// Builds the storage notice from client settings. US, CA and UK are expanded to country
        /// names, and any other code is shown as stored.
        /// </summary>
        static string GetAuthInfo()
        {
            // Country is read from client settings and expanded by the switch below.
            string countryCode = ClientSettingBase<string, ClientSettings.CompanyCountry>.GetValue();
            // No default branch, so any unmatched value, null included, passes through unchanged.
            // Example: "CA" becomes "Canada", while "DE" stays "DE".
            switch (countryCode)
            {
                case "US":
                    countryCode = "United States";
                    break;

                case "CA":
                    countryCode = "Canada";
                    break;

                case "UK":
                    countryCode = "United Kingdom";
                    break;
            }

            // Fixed logo and text come first, before the company details from settings.
            string _authInfo = "<img src='https://assets.example/authlogo' width='300px'> ";
            _authInfo += "The payment plan selected requires a payment method to be securely saved with Authorize.net for the automated running of future payments. JalmeVo, Inc. (based in Lakeview, ST) does not store any payment data.";
            // Company name, city, state and country are joined with fixed separators. Empty
            // settings leave blank gaps in the sentence.
            _authInfo += " " + ClientSettingBase<string, ClientSettings.CompanyName>.GetValue() + " is located in " + ClientSettingBase<string, ClientSettings.CompanyCity>.GetValue() + ", " + ClientSettingBase<string, ClientSettings.CompanyState>.GetValue() + " " + countryCode +
                ". All sales are final unless otherwise stated in this form.";
            // The caller places this string in a template field, so its markup renders.
            return _authInfo;
        }


     
        /// <summary>
        /// Builds the gateway fieldset: the online radios, then the saved-method panel on portal
        /// pages, eCheck, card, the save notice on portal pages, and billing address when
        /// verification asks for it. Each panel is visible only for its own OnlinePaymentType
        /// value. The admin, public, recurring and MPF forms all call this, and the MPF builder
        /// then replaces the radios and the visibility.
        /// </summary>
        public static FieldSetConfiguration GetAuthorizeNetOptions()
        {
            bool hasCC = AuthNetConfig.AllowCreditCards;
            bool hasECheck = AuthNetConfig.AllowEChecks;
            // The profile pick list follows OnlinePaymentType, and this panel is visible only
            // while that value is "Saved Payment Method". Both fee lines are included, and each
            // appears only when its summary is not empty.
            var savedPaymentMethodsPanel = new FieldSetConfiguration
            {
                PropertyName = "SavedMethodFieldset",
                CssClass = "tw-subfieldset-level1",
                Label = LabelConfiguration.TextOnly("Pay with saved payment method"),
                Items = new List<LFC>
                    {
                            FieldConfiguration.Picklist("ExternalPaymentProfileID"),
                            FieldConfiguration.TemplateField("{{#notEmpty CCFeeSummary}}{{CCFeeSummary}} Fee For Credit Card. {{/notEmpty}}"),
                            FieldConfiguration.TemplateField("{{#notEmpty ACHFeeSummary}}{{ACHFeeSummary}} Fee For eCheck. {{/notEmpty}}")
                    }
            };
            // Despite its name, this is the card panel.
            var credECheck = new FieldSetConfiguration
            {
                CssClass = "tw-subfieldset-level1",
                Label = LabelConfiguration.TextOnly("Pay with Credit Card online"),
                Items = new List<LFC>(),
                PropertyName = "UnifiedNewCardPayment",
            };
            // The eCheck panel. Its visibility value "eCheck" matches the radio item's value.
            var echeckECheck = new FieldSetConfiguration
            {
                CssClass = "tw-subfieldset-level1",
                Label = LabelConfiguration.TextOnly("Pay with eCheck online"),
                Items = new List<LFC>(),
                PropertyName = "UnifiedNewACHPayment",
            };
            // Stays null off portal pages. It is added only under the same test.
            FieldSetConfiguration saveMethodForLater = null;
            // Saving and the storage notice are offered only on portal pages.
            if (PermissionHelper.PageIsPortal)
            {
                string _authInfo = GetAuthInfo();
                // Visible only for new Credit Card or eCheck entry, not for a saved method or
                // check, since only newly entered details can be saved.
                saveMethodForLater = new FieldSetConfiguration
                {
                    CssClass = "tw-subfieldset-level1",
                    Label = LabelConfiguration.EmptyLabel(),
                    Items = new List<LFC>
                                {
                                FieldConfiguration.CheckBox("SavePaymentMethodForLater").WithDataAwareness(new DataAwareChangeConfiguration {
                                    PropertyName = "DisableSavePaymentMethodForLater",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.Hidden
                                }),
                                    FieldConfiguration.TemplateField(_authInfo).WithDataAwareness(new DataAwareChangeConfiguration
                                        {
                                            PropertyName = "SavePaymentMethodForLater",
                                            Value = true,
                                            Type = DataAwareChangeTypeEnum.Visible
                                        })
                                },
                    DataAwareness = new DataAwareChangeConfiguration()
                    {
                        Type = DataAwareChangeTypeEnum.Visible,
                        PropertyName = "OnlinePaymentType",
                        Value = "Credit Card||eCheck"
                    }
                };
            }
            // Fee summary first, then name, then card number with CVV2, then expiry month and
            // year.
            credECheck.Items.AddRange(new LFC[]
                {
                    FieldConfiguration.TemplateField("{{#notEmpty CCFeeSummary}}{{CCFeeSummary}} Fee For Credit Card. {{/notEmpty}}"),
                    FieldConfiguration.Auto("NameOnCard"),
                    new Horizontal { FieldConfiguration.Auto("CardNumber").WithRequired(),FieldConfiguration.Auto("CVV2").WithRequired() },
                    new Horizontal { FieldConfiguration.Select("ExpiryMonth").WithRequired(),FieldConfiguration.Select("ExpiryYear").WithRequired()}
                });
            // Fee summary, then name on account, then two rows of required bank fields.
            echeckECheck.Items.AddRange(new LFC[]
            {
                FieldConfiguration.TemplateField("{{#notEmpty ACHFeeSummary}}{{ACHFeeSummary}} Fee For eCheck. {{/notEmpty}}"),
                FieldConfiguration.Auto("eCheckNameOnAccount"),
                new Horizontal { FieldConfiguration.Auto("eCheckTypeOfAccount").WithRequired(), FieldConfiguration.Auto("eCheckBankName").WithRequired() },
                new Horizontal { FieldConfiguration.Auto("eCheckRoutingNumber").WithRequired(), FieldConfiguration.Auto("eCheckAccountNumber").WithRequired() }
            });
            // Verification fields are added only when the setting is on. They are required like
            // the fields they repeat.
            if (ClientSettingBase<bool, ClientSettings.EnableECheckMultipleEntryVerification>.GetValue())
            {
                // The verification row goes after the routing and account row it repeats.
                echeckECheck.Items.Add(new Horizontal { FieldConfiguration.Auto("eCheckRoutingNumberVerify").WithRequired(), FieldConfiguration.Auto("eCheckAccountNumberVerify").WithRequired() });
            }
            // Zip-level address verification adds only the postal code, to the card panel only.
            // The empty div fills the second column of the row.
            if (AuthNetConfig.AVSLevel == "zipcode")
            {
                // Added to the card panel only, so eCheck payments never ask for a postal code.
                credECheck.Items.Add(new Horizontal { FieldConfiguration.Auto("BillingPostalCode"), FieldConfiguration.TemplateField("<div></div>") });
            }
            // Online radio items come from the fixed online pick list built with no parameters,
            // not from PaymentModeOptions. The MPF fieldset replaces this group.
            var onlineRadios = new RadioGroupConfiguration
            {
                Items = new PaymentTypeForOnlinePickList().GetItems(null),
                Label = LabelConfiguration.TextOnly("Choose method of payment"),
                PropertyName = "OnlinePaymentType",
            };
            // Unlabelled holder for the radios and panels.
            var topOptions = new FieldSetConfiguration
            {
                Items = new List<LFC>(),

            };
            // Radios go first. The MPF builder swaps this item by its OnlinePaymentType property
            // name.
            topOptions.Items.Add(onlineRadios);
            // Card panel shows only for "Credit Card".
            credECheck.WithDataAwareness(new DataAwareChangeConfiguration
            {
                PropertyName = "OnlinePaymentType",
                Value = "Credit Card",
                Type = DataAwareChangeTypeEnum.Visible
            });
            // eCheck panel shows only for "eCheck".
            echeckECheck.WithDataAwareness(new DataAwareChangeConfiguration
            {
                PropertyName = "OnlinePaymentType",
                Value = "eCheck",
                Type = DataAwareChangeTypeEnum.Visible
            });
            // Saved-method panel shows only for "Saved Payment Method".
            savedPaymentMethodsPanel.WithDataAwareness(new DataAwareChangeConfiguration
            {
                PropertyName = "OnlinePaymentType",
                Value = "Saved Payment Method",
                Type = DataAwareChangeTypeEnum.Visible
            });
            // savedPaymentMethodsPanel and saveMethodForLater exist only on portal pages. The same
            // PageIsPortal test guards their addition, so a null saveMethodForLater is never
            // added.
            if (PermissionHelper.PageIsPortal) topOptions.Items.Add(savedPaymentMethodsPanel);
            // eCheck panel is added before the card panel, and each appears only when the gateway
            // configuration allows it.
            if (hasECheck)
            {
                // Added only when the gateway allows eChecks.
                topOptions.Items.Add(echeckECheck);
            }
            if (hasCC)
            {
                // Added only when the gateway allows cards.
                topOptions.Items.Add(credECheck);
            }
            if (PermissionHelper.PageIsPortal)
            {
                // The save notice goes after both entry panels, so it sits below whichever one is
                // visible.
                topOptions.Items.Add(saveMethodForLater);
            }
            // Address-level verification adds a full billing address. The inner fields hide while
            // "same as mailing" is ticked.
            if (AuthNetConfig.AVSLevel == "address")
            {
                // The inner address fieldset hides while BillingSameAsMailing is true. The
                // checkbox above it stays visible.
                var billingAddress = new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Billing Address"),
                    Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.CheckBox("BillingSameAsMailing"),
                                new FieldSetConfiguration(){
                                    Label = LabelConfiguration.TextOnly("null"),
                                    Items = new List<LFC>
                                    {
                                        FieldConfiguration.Auto("BillingCountryCode"),
                                        FieldConfiguration.Auto("BillingAddressLine1"),
                                        new FH(new FFH
                                        {
                                            {FieldConfiguration.Auto("BillingCity"), 5},
                                            {FieldConfiguration.Select("BillingRegion"), 4},
                                            {FieldConfiguration.Auto("BillingPostalCode"), 3}
                                        })
                                    },
                                    DataAwareness = new DataAwareChangeConfiguration {
                                        PropertyName = "BillingSameAsMailing",
                                        Value = true,
                                        Type = DataAwareChangeTypeEnum.Hidden
                                    }
                                }
                            }
                };
                topOptions.Items.Add(billingAddress);
            }

            // Callers either use the fieldset as one item or take its Items directly.
            return topOptions;
        }

        /// <summary>
        /// One radio for OfflinePaymentType, followed by one panel per type. Each panel is visible
        /// only when the radio holds its exact value, so the panel values must match the offline
        /// pick list's values.
        /// </summary>
        static FieldSetConfiguration GetOfflineOptions()
        {
            // Labelled holder for the offline type radio and all the offline panels.
            var offlineAutomatic = new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Offline/Other Payment Options"),
            };
            // Radio items come from the offline pick list built with no parameters, so they are
            // the same in every form that uses this builder.
            var selectionItems = new List<LFC> 
                {
                    new RadioGroupConfiguration(){Label = LabelConfiguration.TextOnly("Select type of payment"), PropertyName = "OfflinePaymentType", Items = new PaymentTypeForOfflinePickList().GetItems(null)}
                };
            // Offline card panel: name and last four digits only.
            selectionItems.Add(new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Pay by Offline Credit Card"),
                Items = new List<LFC>()
                    {  FieldConfiguration.Auto("OfflineNameOnCard"),
                        FieldConfiguration.Auto("OfflineLastFourOnCreditCard")
                    },
                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Offline Credit Card" }
            });
            // Its items are created separately and added below.
            var payrollDeduction = new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Payroll Deduction")
            };
            payrollDeduction.Items = new List<LFC>();
            // Payroll deduction shows a fixed type label and reuses OtherName, OtherAccountNumber
            // and OtherNote, the same properties as Other. Only one panel is visible at a time, so
            // the shared properties hold the details for whichever type was chosen.
            payrollDeduction.Items.Add(new FH(new FFH {
                FieldConfiguration.TemplateField("Type</br><p>Payroll Deduction</p>"),
                FieldConfiguration.Auto("OtherName"),
            }));
            payrollDeduction.Items.Add(new FH(new FFH {
                FieldConfiguration.Auto("OtherAccountNumber"),
                FieldConfiguration.Auto("OtherNote"),
            }));
            // Visible only while OfflinePaymentType is "Payroll Deduction".
            payrollDeduction.DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Payroll Deduction" };
            selectionItems.Add(payrollDeduction);
            // One-off Check panel with name and check number on one row.
            selectionItems.Add(new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Pay by Check"),
                Items = new List<LFC>
                    {
                        new FH(new FFH {
                            FieldConfiguration.Auto("NameOnCheck"),
                            FieldConfiguration.Auto("CheckNumber"),
                        })
                    },
                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Check" }
            });
            // Other panel. It is the only panel that lets the user pick OtherType.
            selectionItems.Add(new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Pay by Other Payment Method"),
                Items = new List<LayoutFieldConfiguration>()
                {
                    new FH(new FFH {
                        FieldConfiguration.Auto("OtherType"),
                        FieldConfiguration.Auto("OtherName"),
                    }),
                    new FH(new FFH {
                        FieldConfiguration.Auto("OtherAccountNumber"),
                        FieldConfiguration.Auto("OtherNote"),
                    }),
                },
                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Other" }
            });
            // Cash panel with the giver's and taker's names.
            selectionItems.Add(new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Pay by Cash"),
                Items = new List<LFC> { FieldConfiguration.Auto("GivenByName"), FieldConfiguration.Auto("TakenByName") },
                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Cash" }
            });
            // Radio first, then the panels in the order added.
            offlineAutomatic.Items = selectionItems;
            return offlineAutomatic;
        }

        /// <summary>
        /// Recurring variant of the offline options. Check and Cash show notices instead of entry
        /// fields, because every installment is logged with the same details, so check numbers and
        /// cash handlers cannot be recorded per installment.
        /// </summary>
        static FieldSetConfiguration GetOfflineAutomaticRecurOptions()
        {
            // Same holder and radio as GetOfflineOptions. Only the Check and Cash panels differ.
            var offlineAutomatic = new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Offline/Other Payment Options"),
            };
            var selectionItems = new List<LFC> 
                {
                    new RadioGroupConfiguration(){Label = LabelConfiguration.TextOnly("Select type of payment"), PropertyName = "OfflinePaymentType", Items = new PaymentTypeForOfflinePickList().GetItems(null)}
                };
            // Offline card panel identical to the one-off version.
            selectionItems.Add(new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Pay by Offline Credit Card"),
                Items = new List<LFC>()
                    {  FieldConfiguration.Auto("OfflineNameOnCard"),
                        FieldConfiguration.Auto("OfflineLastFourOnCreditCard")
                    },
                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Offline Credit Card" }
            });
            // Payroll panel identical to the one-off version, again reusing the Other properties.
            var payrollDeduction = new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Payroll Deduction")
            };
            payrollDeduction.Items = new List<LFC>();
            payrollDeduction.Items.Add(new FH(new FFH {
                FieldConfiguration.TemplateField("Type</br><p>Payroll Deduction</p>"),
                FieldConfiguration.Auto("OtherName"),
            }));
            payrollDeduction.Items.Add(new FH(new FFH {
                FieldConfiguration.Auto("OtherAccountNumber"),
                FieldConfiguration.Auto("OtherNote"),
            }));
            payrollDeduction.DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Payroll Deduction" };
            selectionItems.Add(payrollDeduction);
            // Labelled "Payment Information" and holding only a notice, so no check details are
            // collected in recurring mode.
            selectionItems.Add(new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Payment Information"),
                Items = new List<LFC>
                        {
                            FieldConfiguration.TemplateField("<ul><li>Each installment will be logged as paid by check but because you have selected a payment/installment option above that requires each installment to be paid exactly the same (without varying any details) then you will not be able to log distinct check numbers for each installment with this method.</li><li>This option is ideal if you want to process checks quickly but don't need to store check numbers.</li><li>If you would like to enter specific details for each payment, then choose another payment/installment option above instead.</li></ul>")
                        },
                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Check" }
            });
            // Other panel identical to the one-off version.
            selectionItems.Add(new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Pay by Other Payment Method"),
                Items = new List<LayoutFieldConfiguration>()
                {
                    new FH(new FFH {
                        FieldConfiguration.Auto("OtherType"),
                        FieldConfiguration.Auto("OtherName"),
                    }),
                    new FH(new FFH {
                        FieldConfiguration.Auto("OtherAccountNumber"),
                        FieldConfiguration.Auto("OtherNote"),
                    })
                },
                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Other" }
            });
            // Cash panel that shows a notice instead of the Given By and Taken By fields.
            selectionItems.Add(new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Pay by Cash"),
                Items = new List<LFC>
                        {
                            FieldConfiguration.TemplateField("<ul><li>Each installment will be logged as paid by cash but because you have selected a payment/installment option above that requires each installment to be paid exactly the same (without varying any details) then you will not be able to log distinct information about each cash payment.</li><li>This option is ideal if you want to process cash payments quickly but don't need to store additional information about the payments such as who handled the cash when it was received.</li><li>If you would like to enter specific details for each payment, then choose another payment/installment option above instead.</li></ul>")
                        },
                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "OfflinePaymentType", Type = DataAwareChangeTypeEnum.Visible, Value = "Cash" }
            });
            // Radio and panels are assigned together as the fieldset's items.
            offlineAutomatic.Items = selectionItems;
            return offlineAutomatic;
        }

        /// <summary>
        /// Message shown when PaymentMode is "None". Each caller attaches its own visibility rule.
        /// </summary>
        static FieldConfiguration GetNoneField()
        {
            // Returns a new field on each call, so the visibility rule each caller attaches does
            // not leak into another layout.
            return FieldConfiguration.TemplateField("No payment information is required at this time.");
        }
    }
}
