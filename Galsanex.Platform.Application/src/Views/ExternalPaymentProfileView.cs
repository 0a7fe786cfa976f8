/*
 * Drives the admin and portal screens for stored payment profiles. State configurations load one
 * profile or a list of profiles into a named layout. Action configurations act on the posted
 * values, and layout configurations arrange the fields, grids and toolbars, naming those states
 * and actions by command string. Portal actions send card and bank changes to the merchant account
 * through CustomerProfileActions, and repeat them on a second account when
 * AuthNetConfigJalmeVo.HasJalmeVoAuthorizeNET is set. They then write an ExternalPaymentProfileLog
 * entry and, in several paths, pass the id that entry returns to
 * ExternalPaymentProfileChangeAlert. Many states and forms are built by Override from base or
 * sibling configurations, so a change to Edit, EditForm, ForPersonForm or EditForPortalForm also
 * reaches everything derived from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The base class is parameterised on the model, its Full and App forms, the data table and a
    /// Guid key. It supplies the Grid, Edit, New, Save, Delete, EditForm, NewForm and GridForm
    /// configurations that the overrides below start from. Property names here must match the
    /// strings used in DataFields, templates and GetValueOr lookups, or the value will not reach
    /// the form or the action.
    /// </summary>
    public class ExternalPaymentProfileView : CrudViewBaseSimple<ExternalPaymentProfile, ExternalPaymentProfile.Full, ExternalPaymentProfile.App, Galsanex.Platform.Application.Data.tw_ExternalPaymentProfile, Guid>
    {
        #region Grid Edit Actions

        /// <summary>
        /// Reuses the base Grid state and changes only its command, layout and loader. Its rows
        /// come from ExternalPaymentProfile.App.GetByTransactionDetailID, and its layout is
        /// ForPersonForm under another name.
        /// </summary>
        public StateConfiguration ForTransactionDetail => Grid.Override(t =>
        {
            t.Command = "ForTransactionDetail";
            t.LayoutCommand = "ForTransactionDetailForm";
            t.Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.GetByTransactionDetailID));
        });

        /// <summary>
        /// Loads the selected profile and sets UpdateSavedInfo to true before returning it. When
        /// the form posts back, SaveMethodConfiguration reads UpdateSavedInfo as true and pushes
        /// the card or bank changes to the merchant account. EditForPortalForm removes the checkbox
        /// for this value but keeps it among the data fields, so the preset true still travels with
        /// the form.
        /// </summary>
        public StateConfiguration EditForPortal => Edit.Override(t =>
        {
            t.Command = "EditForPortal";
            t.LayoutCommand = "EditForPortalForm";
            t.Label = LabelConfiguration.TextAndIcon("Update", "tw-icon-id-card");
            t.Method = MethodConfiguration.LambdaMethod(p =>
            {
                // A missing ExternalPaymentProfileID falls back to Guid.Empty instead of failing
                // here, so GetFull decides what comes back for an unknown id.
                var external_payment_profile = ExternalPaymentProfile.App.GetFull(p.GetValueOr("ExternalPaymentProfileID", Guid.Empty));
                external_payment_profile.UpdateSavedInfo = true;
                return external_payment_profile;
            });
        });

        /// <summary>
        /// An admin-only state that shows the raw gateway identifiers for one selected profile. It
        /// is secured by the EDIT right on SystemLog, and ForPersonForm adds its toolbar button
        /// only when PermissionHelper.CurrentUserIsJalmeVoAdmin() is true. Its form saves through
        /// AdminEditSave.
        /// </summary>
        public StateConfiguration AdminEdit => new StateConfiguration
        {
            Command = "AdminEdit",
            LayoutCommand = "AdminEditForm",
            Label = LabelConfiguration.TextAndIcon("Authnet Configuration", "tw-icon-advanced"),
            SecureWith = new ViewSecurity(typeof(SystemLog), "EDIT"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var id = p.GetValueOr<Guid?>("ExternalPaymentProfileID");
                var o = ExternalPaymentProfile.App.GetFull(id.Value);
                return o;
            })
        };

        /// <summary>
        /// The portal list of a person's payment methods. OperatingOnTypes ties this state to
        /// changes of donations, invoices and multipart form requests as well as payment profiles.
        /// The form embeds the ProfileErrors subview above the grid.
        /// </summary>
        public StateConfiguration ForPersonPortal => new StateConfiguration
        {
            Command = "ForPersonPortal",
            LayoutCommand = "ForPersonPortalForm",
            Label = LabelConfiguration.TextAndIcon("Payment Methods", "tw-icon-money"),
            OperatingOnTypes = new List<Type> { typeof(ExternalPaymentProfile), typeof(Donation), typeof(Invoice), typeof(MultiPartFormRequest) },
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // The person id must come from the incoming parameters. Without it the state
                // throws instead of returning an empty list.
                var person_id = p.GetValueOr<Guid?>("PersonID");
                if (!person_id.HasValue)
                {
                    throw new Exception("Unable to locate person record");
                }

                // Calls GetForPerson with true as its second argument. ForPerson calls the same
                // method through MethodInvoke, so that state's arguments come from the parameter
                // binding instead.
                return ExternalPaymentProfile.App.GetForPerson(person_id.Value, true);
            })
        };

        /// <summary>
        /// Derives from ForPerson, so it keeps that state's label and operating types and swaps in
        /// the GetForFamily loader. ForFamilyForm adds a PersonTitle column so each row shows its
        /// owner.
        /// </summary>
        public StateConfiguration ForFamily => ForPerson.Override(t =>
        {
            t.Command = "ForFamily";
            t.LayoutCommand = "ForFamilyForm";
            t.Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.GetForFamily));
        });

        /// <summary>
        /// The base for ForFamily. Its layout ForPersonForm is also the base for
        /// ForTransactionDetailForm and ForFamilyForm.
        /// </summary>
        public StateConfiguration ForPerson => new StateConfiguration
        {
            Command = "ForPerson",
            LayoutCommand = "ForPersonForm",
            Label = LabelConfiguration.TextAndIcon("Payment Methods", "tw-icon-money"),
            OperatingOnTypes = new List<Type> { typeof(ExternalPaymentProfile) },
            Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.GetForPerson))
        };

        /// <summary>
        /// Requires a selected profile and loads it through GetWithCustomerProfile, which fills
        /// RunPaymentForm. The gateway ids on that form are what DoRunPayment later reads.
        /// AdjustGridForm places this button after NewPaymentMethod on the grid toolbar.
        /// </summary>
        public StateConfiguration RunPayment => new StateConfiguration
        {
            Command = "RunPayment",
            LayoutCommand = "RunPaymentForm",
            Label = LabelConfiguration.TextAndIcon("Run Payment", "tw-icon-activate"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.GetWithCustomerProfile))
        };

        /// <summary>
        /// Opens UpdateNicknameForm for the selected row and loads the profile with GetFull. The
        /// ParameterMap pairs ExternalPaymentProfileID with PrimaryKeyID for that call. The change
        /// is saved by SaveNickname.
        /// </summary>
        public StateConfiguration UpdateNickname => new StateConfiguration
        {
            Command = "UpdateNickname",
            LayoutCommand = "UpdateNicknameForm",
            Label = LabelConfiguration.TextAndIcon("Update Nickname", "tw-icon-thumbs-up"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            ParameterMapping = new ParameterMap("ExternalPaymentProfileID", "PrimaryKeyID"),
            Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.GetFull))
        };

        /// <summary>
        /// Uses the same selection, parameter mapping and GetFull loader as UpdateNickname, but
        /// leads to ReplenishFundsForm, whose confirm button runs DoReplenishFunds.
        /// </summary>
        public StateConfiguration ReplenishFunds => new StateConfiguration
        {
            Command = "ReplenishFunds",
            LayoutCommand = "ReplenishFundsForm",
            Label = LabelConfiguration.TextAndIcon("Replenish Funds", "tw-icon-money"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            ParameterMapping = new ParameterMap("ExternalPaymentProfileID", "PrimaryKeyID"),
            Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.GetFull))
        };

        /// <summary>
        /// Read by the TakeAction view link through nameof, so each error row returned by
        /// ProfileErrors can name the view it opens.
        /// </summary>
        [DataField]
        public string ViewNameForAction { get; set; }

        /// <summary>
        /// The command the TakeAction link runs in the view named by ViewNameForAction, chosen per
        /// row.
        /// </summary>
        [DataField]
        public string CommandForAction { get; set; }

        /// <summary>
        /// Fills the {{AppButtonTitle}} placeholder in the TakeAction label, so each error row can
        /// caption its own button.
        /// </summary>
        [DataField]
        public string AppButtonTitle { get; set; }

        /// <summary>
        /// Marked DoNotEncode, so its text is placed in the page unescaped. It is the wide first
        /// column of the ProfileErrorsForm grid.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string ErrorString { get; set; }

        /// <summary>
        /// Portal state for changing a card's CVV2 or expiry. If the id is missing or the profile
        /// is not a credit card, it returns a ValidationResultCollection holding a message instead
        /// of the profile, so the form does not open with the wrong kind of record.
        /// </summary>
        public StateConfiguration PortalUpdateCVVExpiration => new StateConfiguration
        {
            Command = "PortalUpdateCVVExpiration",
            LayoutCommand = "PortalUpdateCVVExpirationForm",
            Label = LabelConfiguration.TextAndIconAndQtip("Update CVV/Expiration", "tw-icon-credit-card", "Select one credit card below by using the checkbox on the left and press this button."),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;
                var id = p.GetValueOr<Guid?>("ExternalPaymentProfileID");
                if (!id.HasValue)
                {
                    // Uses an empty field name, so the message is not tied to any one input.
                    result.AddResult("", "Unable to locate Payment Record. Refresh the page and if the issue persists, contact support.");
                    return result;
                }
                var external_payment_profile = ExternalPaymentProfile.App.GetFull(id.Value);
                // An exact string compare against "Credit Card". A selected profile of type
                // "eCheck" returns the message "...The selected payment profile is of type
                // eCheck".
                if (external_payment_profile.TypeOfPayment != "Credit Card")
                {
                    result.AddResult("Payment Type", string.Format("Select a credit card in order to update the CVV/Expiration. The selected payment profile is of type {0}", external_payment_profile.TypeOfPayment)); 
                    return result;
                }

                // Presets the UpdateSelection radio group to "both", the value under which
                // PortalUpdateCVVExpirationForm ties neither the CVV2 field nor the expiry fields
                // to a condition.
                external_payment_profile.UpdateSelection = "both";
                return external_payment_profile;
            })
        };

        /// <summary>
        /// Builds the list of the person's payment plans that could move onto the selected profile.
        /// Each row is pre-filled with the new fee text and the target profile id, for
        /// SetAsPrimaryForm's grid and DoSetAsPrimary.
        /// </summary>
        public StateConfiguration SetAsPrimary => new StateConfiguration
        {
            Command = "SetAsPrimary",
            LayoutCommand = "SetAsPrimaryForm",
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Label = LabelConfiguration.TextOnly("<img title=\"Set as Primary\" src=\"https://images.example/Assets/Images/contract.png\" style=\"width:16px\" />Use for Payments"),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Both the profile id and the person id must be present. A missing one throws
                // instead of returning an empty grid.
                var id = p.GetValueOr<Guid?>("ExternalPaymentProfileID");
                if (!id.HasValue)
                {
                    throw new Exception("Unable to fine payment profile record");
                }

                var external_payment_profile_id = id.Value;

                var person_id = p.GetValueOr<Guid?>("PersonID");
                if (!person_id.HasValue)
                {
                    throw new Exception("Person record was not found");
                }

                var external_payment_profile = ExternalPaymentProfile.App.GetFull(external_payment_profile_id);
                var customer_profile = ExternalCustomerProfile.App.GetFull(external_payment_profile.ExternalCustomerProfileID);
                // Loads every plan for the person. The second argument is passed as null.
                var payment_plans = PaymentPlan.App.GetListByPersonID(person_id.Value, null);

                // Drops plans that already use this profile and plans of type "Miscellaneous (Ad
                // Hoc)". Example: plans A (already on this profile), B (ad hoc) and C (another
                // profile) leave only C.
                customer_profile.PaymentPlans = payment_plans.Where(x => x.ExternalPaymentProfileID != external_payment_profile_id && x.PaymentPlanType != "Miscellaneous (Ad Hoc)").ToList();
                // Passes the customer profile, already holding the filtered list, together with
                // the unfiltered payment_plans. The returned profile replaces the local one, so
                // the payment-type filters below act on the PaymentPlans it comes back with.
                customer_profile = ExternalCustomerProfile.App.PopulatePaymentPlansForReplace(customer_profile, payment_plans);

                // Keeps only plans that accept the selected method's type. A type other than
                // "Credit Card" or "eCheck" leaves the list unfiltered.
                if (external_payment_profile.TypeOfPayment == "Credit Card")
                {
                    customer_profile.PaymentPlans = customer_profile.PaymentPlans.Where(x => x.AllowCreditCard).ToList();
                }
                else if (external_payment_profile.TypeOfPayment == "eCheck")
                {
                    customer_profile.PaymentPlans = customer_profile.PaymentPlans.Where(x => x.AllowACH).ToList();
                }

                // Sets each row's ExternalPaymentProfileID to the target profile. The grid carries
                // this value and PaymentPlanID as hidden columns, and DoSetAsPrimary reads both
                // from each selected row.
                customer_profile.PaymentPlans.ForEach(x =>
                {
                    x.ExternalPaymentProfileID = external_payment_profile_id;
                    if (external_payment_profile.TypeOfPayment == "eCheck")
                    {
                        // For eCheck the fee text comes from the plan's ACH flat fee and
                        // percentage, with the third argument left null.
                        x.NewFeeSummary = PaymentPlanPolicy.App.BuildFeeString(x.ACHFlatFee, x.ACHPercentage, default(decimal?));
                    }
                    else if (external_payment_profile.TypeOfPayment == "Credit Card")
                    {
                        x.NewFeeSummary = PaymentPlanPolicy.App.BuildFeeString(x.CreditCardFlatFee, x.CreditCardPercentage, default(decimal?));
                    }

                    // A non-empty fee string gets " per Transaction" appended. For example, a fee
                    // string "$1.00 + 2%" (format illustrative) becomes "$1.00 + 2% per
                    // Transaction". An empty or null string becomes "No Fees".
                    if (!String.IsNullOrEmpty(x.NewFeeSummary))
                    {
                        x.NewFeeSummary += " per Transaction";
                    }
                    else
                    {
                        x.NewFeeSummary = "No Fees";
                    }

                    // Produces the title used in the form label, such as "Visa Credit Card (1234)"
                    // from SubType "Visa", TypeOfPayment "Credit Card" and QuickIdentifier "1234".
                    x.SetAsPrimaryExternalPaymentProfileTitle = string.Format("{0} {1} ({2})", external_payment_profile.SubType, external_payment_profile.TypeOfPayment, external_payment_profile.QuickIdentifier);
                });

                // Returns the rows when at least one plan remains. Otherwise it returns a single
                // null value, which carries no ExternalPaymentProfileID, and SetAsPrimaryForm ties
                // both of its sections to that property.
                if (customer_profile.PaymentPlans.Count > 0)
                {
                    return customer_profile.PaymentPlans;
                }

                return new ValueResult<Guid?>(null);
            })
        };

        /// <summary>
        /// Lists the error rows for a person's payment profiles. It answers SaveResult(true) when
        /// there are none, and opens in a window with the first row auto-selected.
        /// ProfileErrorsForm and ProfileErrorsNoGridForm display its output.
        /// </summary>
        public StateConfiguration ProfileErrors => new StateConfiguration
        {
            Command = "ProfileErrors",
            LayoutCommand = "ProfileErrorsForm",
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Launch = LaunchConfiguration.Window,
            Label = LabelConfiguration.TextAndIcon("Errors", "tw-icon-eraser"),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // PersonID is passed on as a nullable Guid, so a missing person reaches
                // GetPaymentProfileErrorsForPerson as null.
                var list = ExternalPaymentProfile.App.GetPaymentProfileErrorsForPerson(p.GetValueOr<Guid?>("PersonID"));
                
                // A null and an empty list are treated the same: both yield SaveResult<bool>(true)
                // instead of an empty row list.
                if (list == null || list.Count == 0) { return new SaveResult<bool>(true); }
                // The portal tab is looked up once, by a fixed id, before the loop, so every row
                // shares the same tab title and enabled flag.
                var tab = PortalTab.App.Get(new Guid("1212C75E-4108-4063-9427-518882837202"));
                foreach (var x in list)
                {
                    // When the tab is found, each row copies its Title and Active state. When it
                    // is not, rows are marked disabled and PaymentPlanTabTitle stays unset, which
                    // leaves {{PaymentPlanTabTitle}} in ProfileErrorsNoGridForm without a tab
                    // name.
                    if(tab != null)
                    {
                        x.PaymentPlanTabTitle = tab.Title;
                        x.PaymentPlanTabEnabled = tab.Active;
                    }
                    else {
                        x.PaymentPlanTabEnabled = false;
                    }
                    
                }

                return list;
            })
        };

        /// <summary>
        /// Derives from EditForPortal but repeats its loader, with UpdateSavedInfo set to true, and
        /// adds a required selection. Its layout EditForResolutionForm saves through
        /// SaveForResolution.
        /// </summary>
        public StateConfiguration EditForResolution => EditForPortal.Override(t =>
        {
            t.Command = "EditForResolution";
            t.LayoutCommand = "EditForResolutionForm";
            t.Selection = SelectionConfiguration.RequiredAndEnableOn();
            t.Method = MethodConfiguration.LambdaMethod(p =>
            {
                var external_payment_profile = ExternalPaymentProfile.App.GetFull(p.GetValueOr("ExternalPaymentProfileID", Guid.Empty));
                external_payment_profile.UpdateSavedInfo = true;
                return external_payment_profile;
            });
        });

        #endregion
        #region Data Properties

        /// <summary>
        /// Holds "cvv", "expiration" or "both", the values offered by the radio group in
        /// PortalUpdateCVVExpirationForm. PortalUpdateCVVExpiration presets it to "both".
        /// </summary>
        [DataField]
        public string UpdateSelection { get; set; }

        /// <summary>
        /// Gates the merchant update in SaveMethodConfiguration. When false, only the local record
        /// is updated and the stored profile is not even loaded.
        /// </summary>
        [DataField]
        [NiceName("Update Saved Payment Info?", "When checked, saving the profile will update the saved information")]
        public bool UpdateSavedInfo { get; set; }

        /// <summary>
        /// Compared against eCheckAccountNumber only while the
        /// EnableECheckMultipleEntryVerification client setting is on. The same setting decides
        /// whether AdjustEditForm shows this field.
        /// </summary>
        [DataField]
        [NiceName("Verify Account Number")]
        public string eCheckAccountNumberVerify { get; set; }

        /// <summary>
        /// The routing-number counterpart of eCheckAccountNumberVerify, checked under the same
        /// client setting.
        /// </summary>
        [DataField]
        [NiceName("Verify Routing Number")]
        public string eCheckRoutingNumberVerify { get; set; }

        /// <summary>
        /// When true on save, the billing fields are validated with
        /// ValidateForAuthorizeNetBillingAddress and sent with the card update as TransactionData.
        /// A failed validation stops the save before any merchant call.
        /// </summary>
        [DataField]
        [NiceName("Update Billing Address?")]
        public bool UpdateBillingAddress { get; set; }

        [DataField]
        [NiceName("Person")]
        public string PersonTitle { get; set; }

        /// <summary>
        /// The merchant customer-profile id. DoRunPayment uses it unless UseJalmeVoAuthnet is set,
        /// and AdminEditForm lets admins edit it.
        /// </summary>
        [DataField]
        [NiceName("Customer Profile ID")]
        public string CustomerProfileID { get; set; }

        /// <summary>
        /// The customer-profile id on the second account. DoRunPayment rejects a run against that
        /// account when this is empty.
        /// </summary>
        [DataField]
        [NiceName("JalmeVo Customer Profile ID")]
        public string JalmeVoCustomerProfileID { get; set; }

        /// <summary>
        /// Drives the UseJalmeVoAuthnet checkbox in RunPaymentForm through data awareness.
        /// </summary>
        [DataField]
        public bool HasJalmeVoAuthnet { get; set; }

        /// <summary>
        /// Read by DoRunPayment with a default of 0. A missing or zero amount stops the run with
        /// "Enter an amount".
        /// </summary>
        [DataField]
        [IsMoney]
        [NiceName("Amount to run")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Switches DoRunPayment from the CustomerProfileID/PaymentProfileID pair to the
        /// JalmeVoCustomerProfileID/JalmeVoPaymentProfileID pair.
        /// </summary>
        [DataField]
        [NiceName("Use JalmeVo Authnet?")]
        public bool UseJalmeVoAuthnet { get; set; }

        [DataField]
        public Address DefaultAddress { get; set; }

        /// <summary>
        /// The label embeds a {{DefaultAddressTitle}} placeholder, so the default address's title
        /// is shown inside the question.
        /// </summary>
        [DataField]
        [NiceName("Use Default Address as Billing Address? ({{DefaultAddressTitle}})")]
        public bool UseDefaultAddress { get; set; }

        [DataField]
        [IsTextArea]
        public string BillingAddress { get; set; }

        [DataField]
        public bool HasAuthnetCustomerProfile { get; set; }

        [DataField]
        [NiceName("Bank Name")]
        public string eCheckBankName { get; set; }

        [DataField]
        [NiceName("Type of Account")]
        [AchAccountTypesPickList]
        public string eCheckTypeOfAccount { get; set; }

        [DataField]
        [NiceName("Name on Account")]
        public string eCheckNameOnAccount { get; set; }

        [DataField]
        [NiceName("Routing Number")]
        public string eCheckRoutingNumber { get; set; }

        [DataField]
        [NiceName("Account Number")]
        public string eCheckAccountNumber { get; set; }

        /// <summary>
        /// The offline card, check and "other" fields below carry IsRequired, so any form that
        /// includes them enforces them. The edit forms in this view list none of them.
        /// </summary>
        [DataField]
        [NiceName("Name on Card")]
        [IsRequired]
        public string OfflineNameOnCard { get; set; }

        [DataField]
        [NiceName("Last four digits of Card Number")]
        [IsRequired]
        public string OfflineLastFourOnCreditCard { get; set; }

        [DataField]
        [NiceName("Check Number")]
        [IsRequired]
        public string CheckNumber { get; set; }

        [DataField]
        [NiceName("Name on Check")]
        [IsRequired]
        public string NameOnCheck { get; set; }

        /// <summary>
        /// A read-write picklist with AllowNew, so a typed name not in
        /// PaymentTypeOtherTypesPickList is accepted as a new entry.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Type")]
        [PicklistField(PicklistName = typeof(PaymentTypeOtherTypesPickList), Mode = PicklistMode.ReadWrite, AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Other Types")]
        public string OtherType { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Name")]
        public string OtherName { get; set; }

        [DataField]
        [NiceName("Account Number")]
        public string OtherAccountNumber { get; set; }

        [DataField]
        [NiceName("Note")]
        public string OtherNote { get; set; }

        [DataField]
        [NiceName("Given By")]
        public string GivenByName { get; set; }

        [DataField]
        [NiceName("Taken By")]
        [PicklistField(PicklistName = typeof(PaymentTypeCashTakenByNamesPickList), AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Cash Taken By Names")]
        public string TakenByName { get; set; }

        [DataField]
        [NiceName("Card Number")]
        [IsRequired]
        public string CardNumber { get; set; }

        [DataField]
        [NiceName("Name on Card")]
        [IsRequired]
        public string NameOnCard { get; set; }

        [DataField]
        [NiceName("CVV2 (3 or 4 digit code on credit card)")]
        [IsRequired]
        public string CVV2 { get; set; }

        /// <summary>
        /// Typed as int? here, but DoCVVExpirationUpdate and SaveMethodConfiguration read
        /// ExpiryMonth and ExpiryYear from the parameters as strings before passing them to
        /// UpdateExistingCard.
        /// </summary>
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

        [DataField]
        public string AVSLevel { get; set; }

        [DataField]
        [NiceName("Billing First Name")]
        public string BillingFirstname { get; set; }

        [DataField]
        [NiceName("Billing Last Name")]
        public string BillingLastname { get; set; }

        [DataField]
        [NiceName("Billing Country")]
        [WorldCountryPickList]
        public string BillingCountryCode { get; set; }

        [DataField]
        [NiceName("Billing Street Address")]
        public string BillingAddressLine1 { get; set; }

        [DataField]
        [NiceName("Billing Street Address Line 2")]
        public string BillingAddressLine2 { get; set; }

        [DataField]
        [NiceName("Billing City")]
        public string BillingCity { get; set; }

        /// <summary>
        /// The region picklist is keyed by BillingCountryCode through DynamicPropertyName, so the
        /// offered regions follow the chosen country.
        /// </summary>
        [DataField]
        [NiceName("Billing State")]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.ReadWrite, DynamicPropertyName = "BillingCountryCode")]
        public string BillingRegion { get; set; }

        /// <summary>
        /// The one billing field marked IsRequired. The complete address is checked by
        /// ValidateForAuthorizeNetBillingAddress only when UpdateBillingAddress is set.
        /// </summary>
        [DataField]
        [NiceName("Billing Zip Code")]
        [IsRequired]
        public string BillingPostalCode { get; set; }

        [DataField]
        [NiceName("Billing Address is the same as Mailing Address")]
        public bool BillingSameAsMailing { get; set; }


        /// <summary>
        /// The grid status cell. When LogIsError is true, LogStatus is shown in red. When
        /// LogIsError is false, the text is "Operational". A row with LogIsError true and LogStatus
        /// "Card declined" therefore shows that text in red.
        /// </summary>
        [DataField]
        [NiceName("Status")]
        [TemplateColumnDisplay(TemplateText = @"{{#if LogIsError}}<font color=""red"">{{LogStatus}}</font>{{/if}}{{#equal LogIsError false}}Operational{{/equal}}")]
        public string LogGridDisplay { get; set; }

        /// <summary>
        /// Text of the latest log status. It is inserted into LogErrorTemplate and into
        /// LogGridDisplay.
        /// </summary>
        [DataField]
        public string LogStatus { get; set; }

        /// <summary>
        /// Controls the red status in LogGridDisplay, the LogErrorTemplate warning on
        /// RunPaymentForm and the edit form, and the EditForPortal button in ForPersonPortalForm.
        /// </summary>
        [DataField]
        public bool LogIsError { get; set; }

        [DataField]
        public List<ExternalPaymentProfile.Full> ExternalPaymentProfiles { get; set; }

        /// <summary>
        /// The template prints the count only when it is greater than 0, so a profile used by no
        /// plans shows an empty cell instead of 0.
        /// </summary>
        [DataField]
        [NiceName("Plans Using")]
        [TemplateColumnDisplay(TemplateText = "{{#gt PaymentPlanCount 0}}{{PaymentPlanCount}}{{/gt}}")]
        public int PaymentPlanCount { get; set; }

        /// <summary>
        /// The key gets a new Guid on creation and is hidden and disabled on forms. The actions
        /// here read it from the parameters as "ExternalPaymentProfileID".
        /// </summary>
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("External Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ExternalPaymentProfileID { get; set; }

        /// <summary>
        /// Foreign key to the owning customer profile, chosen from a picklist. The
        /// FOREXTERNALCUSTOMERPROFILE state filters on it, and NewForExternalCustomerProfileForm
        /// removes it from the form.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExternalCustomerProfile.ExternalCustomerProfilePickList), Mode = PicklistMode.ReadWrite)]
        [ForeignKey(typeof(ExternalCustomerProfile), "CustomerProfileID", "ExternalCustomerProfileTitle", "External Customer Profile")]
        [IsRequired]
        [NiceName("External Customer Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ExternalCustomerProfileID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("External Customer Profile")]
        public string ExternalCustomerProfileTitle { get; set; }

        /// <summary>
        /// The merchant payment-profile id, at most 50 characters. It is passed with
        /// CustomerProfileID in every card or bank update made by the primary account.
        /// </summary>
        [IsRequired]
        [NiceName("Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string PaymentProfileID { get; set; }

        [NiceName("JalmeVo Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string JalmeVoPaymentProfileID { get; set; }

        /// <summary>
        /// Values compared in this view are "Credit Card" and "eCheck". Both SetAsPrimary and the
        /// save path branch on these exact strings, and any other type skips the type-specific
        /// steps.
        /// </summary>
        [IsRequired]
        [NiceName("Type of Payment")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string TypeOfPayment { get; set; }

        [NiceName("Nickname")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string Nickname { get; set; }

        /// <summary>
        /// Shown as "Last 4" in the portal grid, and used in titles such as the "(QuickIdentifier)"
        /// part of SetAsPrimaryExternalPaymentProfileTitle.
        /// </summary>
        [NiceName("Quick Identifier")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string QuickIdentifier { get; set; }

        [IsRequired]
        [NiceName("Default")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Default { get; set; }

        /// <summary>
        /// New profiles start active. The grid toolbars filter on this property through
        /// ActiveColumnFilter, with "true" as the initial value.
        /// </summary>
        [IsRequired]
        [NiceName("Active")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown")]
        [NewValue(true)]
        public virtual bool Active { get; set; }

        [IsRequired]
        [NiceName("Is Business")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool IsBusiness { get; set; }

        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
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
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Shown as "Type" in the portal grid and used in the edit heading "{{SubType}} ending in
        /// {{QuickIdentifier}}".
        /// </summary>
        [IsRequired]
        [NiceName("Sub Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string SubType { get; set; }

        [IsRequired]
        [NiceName("Shared")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool Shared { get; set; }

        /// <summary>
        /// Optional link to invoice contact information. The FORINVOICECONTACTINFORMATION state
        /// filters on it.
        /// </summary>
        [PicklistField(PicklistName = typeof(InvoiceContactInformation.InvoiceContactInformationPickList), Mode = PicklistMode.ReadWrite)]
        [ForeignKey(typeof(InvoiceContactInformation), "FirstName", "InvoiceContactInformationTitle", "Invoice Contact Information")]
        [NiceName("Invoice Contact Information")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? InvoiceContactInformationID { get; set; }

        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Invoice Contact Information")]
        public string InvoiceContactInformationTitle { get; set; }

        [NiceName("Replaced By External Payment Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? ReplacedByExternalPaymentProfileID { get; set; }
        #endregion
        #region Action Configurations

        /// <summary>
        /// Sends new CVV2 and expiry values for the selected card to the primary merchant account,
        /// and to the second account when one is configured. It logs the change only when every
        /// update succeeded. Both updates are attempted even if the first fails, so the result can
        /// hold two errors.
        /// </summary>
        public ActionConfiguration DoCVVExpirationUpdate => new ActionConfiguration
        {
            Command = "DoCVVExpirationUpdate",
            Label = LabelConfiguration.TextAndIconAndQtip("Update Credit Card", "tw-icon-saveandclose", ""),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Close = true,
            ResetDirty = true,

            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;
                var external_payment_profile_id = p.GetValueOr<Guid?>("ExternalPaymentProfileID");
                // Two separate guards give the same message: one for an id missing from the
                // parameters and one for an id that GetFull resolves to null.
                if (!external_payment_profile_id.HasValue)
                {
                    result.AddResult("Payment Profile", "Unable to locate Payment Profile record. Refresh the browser and try again. If this issue persists, contact support");
                    return result;
                }

                var external_payment_profile = ExternalPaymentProfile.App.GetFull(external_payment_profile_id.Value);
                if (external_payment_profile == null)
                {
                    result.AddResult("Payment Profile", "Unable to locate Payment Profile record. Refresh the browser and try again. If this issue persists, contact support");
                    return result;
                }

                var customerProfileID = external_payment_profile.CustomerProfileID;
                var paymentProfileID = external_payment_profile.PaymentProfileID;
                // All three values are sent whatever UpdateSelection says. The form's radio group
                // only changes which inputs are shown.
                var newCVV = p.GetValueOr<String>("CVV2");
                var newExpiryMonth = p.GetValueOr<String>("ExpiryMonth");
                var newExpiryYear = p.GetValueOr<String>("ExpiryYear");

                if (!CustomerProfileActions.UpdateExistingCard(customerProfileID, paymentProfileID, newCVV, newExpiryMonth, newExpiryYear))
                {
                    result.AddResult("", "Error updating card on merchant account");
                }

                if (AuthNetConfigJalmeVo.HasJalmeVoAuthorizeNET)
                {
                    var JalmeVoCustomerProfileID = external_payment_profile.JalmeVoCustomerProfileID;
                    var JalmeVoPaymentProfileID = external_payment_profile.JalmeVoPaymentProfileID;
                    // The trailing true marks this call as the second-account update. The null
                    // between the expiry year and it is the TransactionData argument that the save
                    // path fills with a billing address.
                    if (!CustomerProfileActions.UpdateExistingCard(JalmeVoCustomerProfileID, JalmeVoPaymentProfileID, newCVV, newExpiryMonth, newExpiryYear, null , true))
                    {
                        result.AddResult("", "Error updating card on JalmeVo account");
                    }
                }

                if(result.WasSuccessful)
                {
                    // The log text is built from the Firstname, Lastname and Nickname parameters,
                    // each defaulting to "". With Firstname "Ann", Lastname "Lee" and Nickname
                    // "Work Visa" it reads "Ann Lee updated the CCV2/Expiration date on Work
                    // Visa.", and missing names leave stray spaces.
                    result += ExternalPaymentProfileLog.App.Log(external_payment_profile_id.Value, null, "User Updated CVV2/Expiration Date", false, p.GetValueOr<String>("Firstname", "") + " " + p.GetValueOr<String>("Lastname", "") + " updated the CCV2/Expiration date on " + p.GetValueOr<String>("Nickname", "") + ".");
                }

                // Checked again because the log call can add a failure, and the success message
                // should only appear when the log was written too.
                if(result.WasSuccessful)
                {
                    result.Message = "Your payment method has been successfully updated!";
                }

                return result;
            })
        };

        /// <summary>
        /// Runs once per selected row of SetAsPrimaryForm's grid. It moves one payment plan onto
        /// the chosen profile, keeps the old profile as backup, logs the change and sends alerts.
        /// It returns the incoming parameters, not the validation result.
        /// </summary>
        public ActionConfiguration DoSetAsPrimary => new ActionConfiguration
        {
            Command = "DoSetAsPrimary",
            Label = LabelConfiguration.TextAndIcon("Save to Selected Payment Plan", "tw-icon-saveandclose"),
            Close = true,
            ResetDirty = true,
            CausesDataChange = true,
            OperatingOnTypes = new List<Type> { typeof(PaymentPlan) },
            Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti(),

            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Rows whose bulk-check "Selected" value is false or missing skip all work and are
                // returned as they came.
                var selected = p.GetValueOr<bool>("Selected", false);
                if (selected)
                {
                    var external_payment_profile_id = p.GetValueOr<Guid?>("ExternalPaymentProfileID");
                    if (!external_payment_profile_id.HasValue)
                    {
                        throw new Exception("Unable to find payment profile record");
                    }

                    var payment_profile_id = (Guid)external_payment_profile_id;

                    var payment_plan_id = p.GetValueOr<Guid?>("PaymentPlanID");
                    if (!payment_plan_id.HasValue)
                    {
                        throw new Exception("Unable to find payment plan record");
                    }

                    Guid primary_id = payment_plan_id.Value;

                    var primary = PaymentPlan.App.Get(primary_id);

                    // The current profile id must be copied into BackupExternalPaymentProfileID
                    // before it is overwritten. Swapping the two lines would store the new id as
                    // the backup.
                    primary.BackupExternalPaymentProfileID = primary.ExternalPaymentProfileID;
                    primary.ExternalPaymentProfileID = payment_profile_id;

                    var result = PaymentPlan.App.Update(primary);

                    if (result.WasSuccessful)
                    {
                        Guid? outResult;
                        // The out parameter receives the id of the new log entry, which SendAlerts
                        // takes as its third argument.
                        result += ExternalPaymentProfileLog.App.Log(payment_profile_id, null, "Payment Method Set as Primary for Payment Plan", false, string.Format("Payment Profile set as primary for {0}", primary.Title), out outResult);
                        if(result.WasSuccessful)
                        {
                            // Alert failures are caught and discarded, so a failed alert leaves
                            // the already-saved plan change and its log entry in place.
                            try
                            {
                                ExternalPaymentProfileChangeAlert.SendAlerts(payment_profile_id, null, outResult);
                            }
                            catch (Exception)
                            {
                                // Sending alerts
                            }
                        }
                    }

                }

                return p;
            })
        };

        /// <summary>
        /// Removal goes straight to ExternalPaymentProfile.App.RemovePaymentProfile for the
        /// selected row. CausesDataChange signals that the list has changed once it finishes.
        /// </summary>
        public ActionConfiguration RemovePaymentProfile => new ActionConfiguration
        {
            Command = "RemovePaymentProfile",
            Label = LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            OperatingOnTypes = new List<Type> { typeof(ExternalPaymentProfile) },
            CausesDataChange = true,
            Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.RemovePaymentProfile))
        };

        /// <summary>
        /// Charges Amount once against the chosen account's stored customer and payment profile,
        /// labelled "One Off Payment" and "No Invoice". It reports the outcome in the result
        /// message.
        /// </summary>
        public ActionConfiguration DoRunPayment => new ActionConfiguration
        {
            Command = "DoRunPayment",
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Label = LabelConfiguration.TextAndIcon("Run", "tw-icon-saveandclose"),
            Close = true,
            ResetDirty = true,

            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;

                var use_jalmevo_authnet = p.GetValueOr<bool>("UseJalmeVoAuthnet", false);

                // Despite their names, accountNumber and expDate hold the customer-profile id and
                // the payment-profile id read below. These are the values passed to
                // AuthorizePaymentToCustomerProfile.
                var accountNumber = "";
                var expDate = "";

                // Only the second account's ids are checked for emptiness here, and both messages
                // can be added before the return.
                if (!use_jalmevo_authnet)
                {
                    accountNumber = p.GetValueOr<string>("CustomerProfileID", null);
                    expDate = p.GetValueOr<string>("PaymentProfileID", null);
                }
                else
                {
                    accountNumber = p.GetValueOr<string>("JalmeVoCustomerProfileID", null);
                    expDate = p.GetValueOr<string>("JalmeVoPaymentProfileID", null);

                    if(String.IsNullOrEmpty(accountNumber))
                    {
                        result.AddResult("", "No customer profile for JalmeVo Authnet");
                    }

                    if(String.IsNullOrEmpty(expDate))
                    {
                        result.AddResult("", "No payment profile for JalmeVo Authnet");
                    }
                }

                string resultAuth = "";
                string msg = "";

                var PaymentAmount = p.GetValueOr<decimal>("Amount", 0m);

                // Only an amount of exactly zero is rejected. This check runs after the id checks,
                // so one response can list missing ids and a missing amount together.
                if (PaymentAmount == 0)
                {
                    result.AddResult("", "Enter an amount");
                }

                // Stops before any charge is attempted once any check above has failed.
                if (!result.WasSuccessful)
                {
                    return result;
                }

                string authorization = CustomerProfileActions.AuthorizePaymentToCustomerProfile(
                    accountNumber, expDate, PaymentAmount, 
                    ref resultAuth, ref msg, 
                    "One Off Payment", "No Invoice", 
                    use_jalmevo_authnet
                );

                // The messages are chosen in order. A non-empty msg from the gateway call is an
                // error. Otherwise a returned authorization code such as "ABC123" gives "Payment
                // success, authcode: ABC123". Otherwise the message is plain "Payment success".
                if (!String.IsNullOrEmpty(msg))
                {
                    result.AddResult("", msg);
                }
                else if (!String.IsNullOrEmpty(authorization))
                {
                    result.Message = "Payment success, authcode: " + authorization;
                }
                else
                {
                    result.Message = "Payment success";
                }

                return result;
            })
        };

        /// <summary>
        /// Gets or creates the merchant customer profile for PersonID, using the Email parameter or
        /// the fallback address when it is missing. The work runs inside an
        /// AuthnetCustomerProfileTransaction passed by ref.
        /// </summary>
        public ActionConfiguration ForceCreate => new ActionConfiguration
        {
            Command = "ForceCreate",
            Label = LabelConfiguration.TextAndIcon("Force Create", "tw-icon-hand-shake-o"),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;
                var authnetCustomerProfile = new AuthnetCustomerProfileTransaction();
                var personID = p.GetValueOr<Guid?>("PersonID");
                var email = p.GetValueOr<String>("Email", "payments@portal.example");
                ExternalCustomerProfile.Full external_profile = null;

                // The transaction object is passed by ref so GetOrCreateAuthnetCustomerProfile can
                // replace or fill it. The out parameter receives the matching
                // ExternalCustomerProfile record, which this action does not use further.
                result += ExternalCustomerProfile.App.GetOrCreateAuthnetCustomerProfile(ref authnetCustomerProfile, personID.Value, email, out external_profile);

                // On failure the transaction is cancelled before returning, so work started inside
                // it is not left open.
                if(!result.WasSuccessful)
                {
                    authnetCustomerProfile.CancelTransaction(null);
                    return result;
                }

                // A failed inner transaction result is only written to SystemLog as a warning. It
                // is not added to the returned result, so the action can still report success.
                if(!authnetCustomerProfile.Transaction.Result.WasSuccessful)
                {
                    SystemLog.App.LogResults("WARNING Authnet Transaction Issue", authnetCustomerProfile.Transaction.Result);
                }
                

                return result;
            })
        };

        /// <summary>
        /// Admin save for the AdminEditForm gateway ids, delegated to SaveForAdmin. Its
        /// OperatingOnTypes name both customer and payment profiles, since those ids belong to
        /// both.
        /// </summary>
        public ActionConfiguration AdminEditSave => new ActionConfiguration
        {
            Command = "AdminEditSave",
            Close = true,
            Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose"),
            OperatingOnTypes = new List<Type> { typeof(ExternalCustomerProfile), typeof(ExternalPaymentProfile) },
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            ResetDirty = true,
            CausesDataChange = true,
            Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.SaveForAdmin))
        };

        /// <summary>
        /// Saves only the nickname. It loads the record with Get, replaces Nickname (null when the
        /// parameter is missing) and writes it back with Update, whose result is returned.
        /// </summary>
        public ActionConfiguration SaveNickname => new ActionConfiguration
        {
            Command = "SaveNickname",
            Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose"),
            Close = true,
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            CausesDataChange = true,
            OperatingOnTypes = new List<Type> { typeof(ExternalPaymentProfile) },
            ResetDirty = true,
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var external_payment_profile_id = p.GetValueOr<Guid?>("ExternalPaymentProfileID");
                if (!external_payment_profile_id.HasValue)
                {
                    throw new Exception("Unable to find Payment Profile Record ID");
                }

                var updated_external_payment_profile = ExternalPaymentProfile.App.Get((Guid)external_payment_profile_id);
                updated_external_payment_profile.Nickname = p.GetValueOr<string>("Nickname", null);

                var result = ExternalPaymentProfile.App.Update(updated_external_payment_profile);

                return result;
            })
        };

        /// <summary>
        /// Marks a profile as having funds again, but only after the ConfirmReplenish checkbox is
        /// ticked. It then writes a "Funds Added" log entry and sends alerts.
        /// </summary>
        public ActionConfiguration DoReplenishFunds => new ActionConfiguration
        {
            Command = "DoReplenishFunds",
            Label = LabelConfiguration.TextAndIcon("Confirm", "tw-icon-saveandclose"),
            Close = true,

            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),

            CausesDataChange = true,
            OperatingOnTypes = new List<Type> { typeof(ExternalPaymentProfile) },
            ResetDirty = true,
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                var result = ValidationResultCollection.Success;

                var confirm_replenish = p.GetValueOr<bool>("ConfirmReplenish", false);
                // An unticked box adds an Issue-level result with ReturnAnyConfirmationResult set,
                // so nothing is logged and the user gets the message.
                if(!confirm_replenish)
                {
                    result += new ValidationResult
                    {
                        ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Issue,
                        ReturnAnyConfirmationResult = true,
                        Message = "You must confirm funds have been added to the account to mark this issue resolved."
                    };
                }
                else {
                    var id = p.GetValueOr<Guid?>("ExternalPaymentProfileID");
                    if(!id.HasValue) {
                        result.AddResult("Error", "unable to locate payment profile. please contact support. #&78SAD468AIU23");
                        return result;
                    }

                    Guid? outResult;
                    outResult = null;
                    // The log entry carries the optional TransactionDetailID, the logged-in
                    // display name and the server's local time. Its new id comes back through
                    // outResult for SendAlerts.
                    result += ExternalPaymentProfileLog.App.Log((Guid)id, p.GetValueOr<Guid?>("TransactionDetailID"), "Funds Added", false, String.Format("Payment Profile marked as having funds by {0} at {1}", User.App.GetLoggedInDisplayName(), System.DateTime.Now), out outResult);
                    if (result.WasSuccessful)
                    {
                        // Alert failures are swallowed here too, so the returned result reflects
                        // only the log write.
                        try
                        {
                            ExternalPaymentProfileChangeAlert.SendAlerts(id.Value, null, outResult);
                        }
                        catch (Exception)
                        {
                            // Sending alerts
                        }
                    }
                }


                return result;
            })
        };


        /// <summary>
        /// The Save action of the base class, renamed and set to close the window. It therefore
        /// runs SaveMethodConfiguration like any other edit save.
        /// </summary>
        public ActionConfiguration SaveForResolution => Save.Override(t =>
        {
            t.Command = "SaveForResolution";
            t.Close = true;
            t.Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose");
        });



        #endregion
        #region Form Configurations


        /// <summary>
        /// The portal form for DoCVVExpirationUpdate. The radio group chooses which inputs react:
        /// CVV2 is tied to UpdateSelection being "expiration", and the month and year fields to it
        /// being "cvv". Under "both" none of the three is tied to the selection.
        /// </summary>
        public LayoutConfiguration PortalUpdateCVVExpirationForm => new FormConfiguration
        {
            LayoutCommand = "PortalUpdateCVVExpirationForm",
            Label = LabelConfiguration.TextOnly("Update Credit Card CCV/Expiration"),
            TopToolbar = new List<ToolbarItemConfiguration> { 
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("DoCVVExpirationUpdate"),
            },
            DataFields = new List<string> { "ExternalPaymentProfileID", "UpdateSelection", "CVV2", "ExpiryMonth", "ExpiryYear" },
            Items = new List<LayoutFieldConfiguration> {
                FieldConfiguration.RadioGroup("UpdateSelection", "Update?", new RadioGroupConfiguration
                {
                    Items = new List<PickListItem>
                    {
                        new PickListItem("CVV2", "cvv"),
                        new PickListItem("Expiration Date", "expiration"),
                        new PickListItem("Both", "both")
                    }
                }),
                FieldConfiguration.Auto("CVV2").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "UpdateSelection", Type = DataAwareChangeTypeEnum.ValueChanged, Value = "expiration" }),
                FieldConfiguration.Auto("ExpiryMonth").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "UpdateSelection", Type = DataAwareChangeTypeEnum.ValueChanged, Value = "cvv" }),
                FieldConfiguration.Auto("ExpiryYear").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "UpdateSelection", Type = DataAwareChangeTypeEnum.ValueChanged, Value = "cvv" })
            }
        };

        /// <summary>
        /// The grid of plans produced by SetAsPrimary, with a bulk check whose value is posted as
        /// "Selected" for each row to DoSetAsPrimary. PaymentPlanID and ExternalPaymentProfileID
        /// ride along as zero-width columns.
        /// </summary>
        public LayoutConfiguration SetAsPrimaryForm => new FormConfiguration
        {
            LayoutCommand = "SetAsPrimaryForm",
            Label = LabelConfiguration.TextOnly("Set as Primary for {{SetAsPrimaryExternalPaymentProfileTitle}}"),
            TopToolbar = new List<ToolbarItemConfiguration> {
                ToolbarItemConfiguration.Action("DoSetAsPrimary"),
                ToolbarItemConfiguration.Action("Close")
            },
            DataFields = new List<string> { "ExternalPaymentProfileID", "ExternalPaymentProfileTitle", "SetAsPrimaryExternalPaymentProfileTitle", "AllowOffline", "AllowACH", "AllowCreditCard", "RequireImmediateFullPayment", "RequirePaymentMethodInPlace", "RequireBackupPaymentMethodInPlace", "OfflineFlatFee", "OfflinePercentage", "CreditCardFlatFee", "CreditCardPercentage", "ACHFlatFee", "ACHPercentage", "PaymentPlans", "CreditCardFeeSummary", "ACHFeeSummary", "ReplacedByExternalPaymentProfileID", "InvoicesSummary", "InvoicesSummaryGrid", "PaymentPlanTitle", "PaymentPlanID", "ExisitingExternalPaymentProfileTitle", "NewFeeSummary", "PaymentPlanCount" },
            Items = new List<LayoutFieldConfiguration>
            {
                new FieldSetConfiguration {
                    // The instructions and grid are tied to ExternalPaymentProfileID. When
                    // SetAsPrimary returns its single null value instead of rows, that property
                    // has no value, and the heading below, tied to the same property with
                    // DoesntExist, takes their place.
                    DataAwareness = new DataAwareChangeConfiguration { 
                        PropertyName = "ExternalPaymentProfileID", 
                        Type = DataAwareChangeTypeEnum.ValueChanged, 
                        Value = null
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h4>Instructions</h4><p>Below you will find any payment plans not currently using your {{SetAsPrimaryExternalPaymentProfileTitle}} payment method and may be paid with it. Select any or all to begin using this payment method instead. Please note, there may be changes in your fees depending on the type of payment method you are changing from and to.</p>"),
                        new GridConfiguration
                        {
                            EmptyTemplate = "No Replaceable Payment Plans Found",
                            IncludeBulkCheckAsPropertyName = "Selected",
                            ColumnSetup = new List<GridColumnConfiguration> { 
                                GridColumnConfiguration.Simple("PaymentPlanID", 0),
                                GridColumnConfiguration.Simple("ExternalPaymentProfileID", 0),
                                GridColumnConfiguration.Simple("PaymentPlanTitle", 100, "Payment Plan"), 
                                GridColumnConfiguration.Simple("InvoicesSummaryGrid", 100, "Current Balance"), 
                                GridColumnConfiguration.Simple("ExisitingExternalPaymentProfileTitle", 100, "Current Payment Method"), 
                                GridColumnConfiguration.Simple("NewFeeSummary", 100, "Fees for new Method")
                            }
                        }
                    }
                },
                FieldConfiguration.TemplateField("<h2>This is already the used for all outstanding invoices.</h2>").WithDataAwareness(new DataAwareChangeConfiguration
                {
                    PropertyName = "ExternalPaymentProfileID",
                    Type = DataAwareChangeTypeEnum.DoesntExist,
                    Value = null
                }),
            }
        };

        /// <summary>
        /// A variant of ProfileErrorsForm that drops the grid and points the user to the tab named
        /// by PaymentPlanTabTitle, which ProfileErrors copies from the portal tab. The fieldset
        /// keeps the same HideErrorGrid condition.
        /// </summary>
        public LayoutConfiguration ProfileErrorsNoGridForm => ProfileErrorsForm.Override(t =>
        {
            t.LayoutCommand = "ProfileErrorsNoGridForm";
            t.Items = new List<LayoutFieldConfiguration>
            {
                new FieldSetConfiguration
                {
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField(@"<span style='color: red; font-weight: bold'>IMPORTANT!</span> Payment Methods associated with your account are flagged as in error and must be addressed! Please go to the {{PaymentPlanTabTitle}} tab to address<br/>"),
                    },
                    DataAwareness = new DataAwareChangeConfiguration()
                    {
                        PropertyName = "HideErrorGrid",
                        Value = true,
                        Type = DataAwareChangeTypeEnum.ValueChanged
                    },
                    CssClass = "tw-import-warning alert-danger alert"
                }
            };
        });

        /// <summary>
        /// Shows the error rows returned by ProfileErrors in a grid named
        /// ExternalPaymentProfileLogErrorGrid. Double-clicking a row runs TakeAction, which opens
        /// the view and command named on that row. The whole fieldset is tied to HideErrorGrid
        /// being true.
        /// </summary>
        public LayoutConfiguration ProfileErrorsForm => new FormConfiguration
        {
            LayoutCommand = "ProfileErrorsForm",
            Label = LabelConfiguration.EmptyLabel(),
            DataFields = new List<string> { "ErrorString", "ExternalPaymentProfileID", "ExternalPaymentProfileLogID",  "Error", "ExternalPaymentProfileLogErrorGrid", "HideErrorGrid", "TakeAction", "AppButtonTitle", "ViewNameForAction", "CommandForAction", "PaymentPlanTabTitle" },
            Items = new List<LayoutFieldConfiguration>
            {
                new FieldSetConfiguration
                {
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField(@"<span style='color: red; font-weight: bold'>IMPORTANT!</span> Payment Methods associated with your account are flagged as in error and must be addressed!<br/>"),
                        new GridConfiguration
                        {
                            HideCheckmarks = true,
                            ColumnSetup = new List<GridColumnConfiguration> {
                                GridColumnConfiguration.Simple("ErrorString", 200, ""),
                                GridColumnConfiguration.Simple("TakeAction", 100, ""),
                                GridColumnConfiguration.Simple("ExternalPaymentProfileLogID", 0)
                            },
                            DoubleClickPropertyName = "TakeAction",
                            CssClass = "tw-import-warning alert-danger alert",
                            PropertyName = "ExternalPaymentProfileLogErrorGrid"
                        }
                    },
                    DataAwareness = new DataAwareChangeConfiguration()
                    {
                        PropertyName = "HideErrorGrid",
                        Value = true,
                        Type = DataAwareChangeTypeEnum.ValueChanged
                    },
                    CssClass = "tw-import-warning alert-danger alert"
                }
            }
        };

        /// <summary>
        /// The one checkbox posts ConfirmReplenish, which DoReplenishFunds requires before it logs
        /// anything. The other data fields only identify the profile.
        /// </summary>
        public LayoutConfiguration ReplenishFundsForm => new FormConfiguration
        {
            LayoutCommand = "ReplenishFundsForm",
            Label = LabelConfiguration.TextOnly("Confirm Replenish Funds"),
            DataFields = new List<string> { "ExternalPaymentProfileID", "Nickname", "TypeOfPayment", "SubType", "QuickIdentifier", "ConfirmReplenish" },
            TopToolbar = new List<ToolbarItemConfiguration> {
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("DoReplenishFunds"),
            },
            Items = new List<LayoutFieldConfiguration> {
                FieldConfiguration.CheckBox("ConfirmReplenish", "Yes the funds in the account have been replenished.")
            }
        };

        /// <summary>
        /// Lets only Nickname be edited. The template line shows the type, subtype and quick
        /// identifier read-only, using the data fields listed with it.
        /// </summary>
        public LayoutConfiguration UpdateNicknameForm => new FormConfiguration
        {
            LayoutCommand = "UpdateNicknameForm",
            Label = LabelConfiguration.TextOnly("Update account nickname"),
            DataFields = new List<string> { "ExternalPaymentProfileID", "Nickname", "TypeOfPayment", "SubType", "QuickIdentifier" },
            TopToolbar = new List<ToolbarItemConfiguration> {
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("SaveNickname"),
            },
            Items = new List<LayoutFieldConfiguration> {
                FieldConfiguration.Auto("Nickname"),
                FieldConfiguration.TemplateField("Type: {{TypeOfPayment}} - {{SubType}} Quick Identifier: {{QuickIdentifier}}")
            }
        };    

        /// <summary>
        /// EditForPortalForm with a toolbar whose save button is SaveForResolution instead of the
        /// inherited one.
        /// </summary>
        public LayoutConfiguration EditForResolutionForm => EditForPortalForm.Override(t =>
        {
            t.TopToolbar = new List<ToolbarItemConfiguration> {
                ToolbarItemConfiguration.Action("Close"),
                ToolbarItemConfiguration.Action("SaveForResolution"),
            };
            t.LayoutCommand = "EditForResolutionForm";
        });

        /// <summary>
        /// Starts from the base EditForm and removes inputs the portal user may not change,
        /// including the UpdateSavedInfo checkbox. UpdateSavedInfo is then added back as a data
        /// field, so the true value preset by EditForPortal is still posted to the save.
        /// </summary>
        public LayoutConfiguration EditForPortalForm => EditForm.Override(t =>
        {
            t.LayoutCommand = "EditForPortalForm";
            t.Items.RemoveBy("Nickname");
            t.Items.RemoveBy("Default");
            t.Items.RemoveBy("Active");
            t.Items.RemoveBy("IsBusiness");
            t.Items.RemoveBy("UpdateSavedInfo");
            t.DataFields.Add("UpdateSavedInfo");

            // Removes the Default and Active columns only when the form contains a grid. A form
            // without one skips this step.
            var grid = t.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.ColumnSetup.RemoveBy("Default");
                grid.ColumnSetup.RemoveBy("Active");
            }

        });

        /// <summary>
        /// Same layout as ForPersonForm, registered under its own layout command for
        /// ForTransactionDetail.
        /// </summary>
        public LayoutConfiguration ForTransactionDetailForm => ForPersonForm.Override(t =>
        {
            t.LayoutCommand = "ForTransactionDetailForm";
        });

        /// <summary>
        /// Adds PersonTitle as a data field and, when a grid exists, inserts its column at index 1,
        /// right after the first column (LogGridDisplay in ForPersonForm).
        /// </summary>
        public LayoutConfiguration ForFamilyForm => ForPersonForm.Override(t =>
        {
            t.DataFields.Add("PersonTitle");
            t.LayoutCommand = "ForFamilyForm";
            var grid = t.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.ColumnSetup.InsertAt(1, GridColumnConfiguration.Simple("PersonTitle", 100));
            }
        });

        /// <summary>
        /// Edits only the four gateway ids, laid out in pairs of primary and second account. The
        /// label warns that changes are risky.
        /// </summary>
        public LayoutConfiguration AdminEditForm => new FormConfiguration
        {
            LayoutCommand = "AdminEditForm",
            DataFields = new List<string> { "ExternalPaymentProfileID", "ExternalCustomerProfileID", "CustomerProfileID", "JalmeVoCustomerProfileID", "PaymentProfileID", "JalmeVoPaymentProfileID" },
            TopToolbar = new List<ToolbarItemConfiguration> {
                    ToolbarItemConfiguration.Action("AdminEditSave"),
                    ToolbarItemConfiguration.Action("Close")
            },
            Label = LabelConfiguration.TextOnly("DO NOT CHANGE THESE VALUES UNLESS YOU KNOW WHAT YOU'RE DOING"),
            Items = new List<LayoutFieldConfiguration> {
                new FH(new FFH { FieldConfiguration.Auto("CustomerProfileID"), FieldConfiguration.Auto("JalmeVoCustomerProfileID") }),
                new FH(new FFH { FieldConfiguration.Auto("PaymentProfileID"), FieldConfiguration.Auto("JalmeVoPaymentProfileID") }),
            }
        };

        /// <summary>
        /// The portal's saved payment methods screen. It embeds the ProfileErrors subview above the
        /// grid, and its grid columns are view links (UpdateNicknameGrid, ReplaceGrid,
        /// SetAsPrimary) that open those states for the row.
        /// </summary>
        public LayoutConfiguration ForPersonPortalForm => new FormConfiguration
        {
            LayoutCommand = "ForPersonPortalForm",
            DataFields = new List<string> { "PersonID", "ExternalPaymentProfileID", "ExternalCustomerProfileID", "CustomerProfileID", "JalmeVoCustomerProfileID", "PaymentProfileID", "JalmeVoPaymentProfileID", "TypeOfPayment", "Nickname", "QuickIdentifier", "Default", "Active", "IsBusiness", "SubType", "LogStatus", "LogIsError", "PaymentPlanCount", "HideSetAsPrimary", "PaymentPlanTitles"},
            Label = LabelConfiguration.TextOnly("Saved Payment Methods"),
            // Lets user view/replace their payment profiles (start new profile creation from here)
            ListenForDataChanges = true,
            TopToolbar = new List<ToolbarItemConfiguration> {
                // Manually add a "new" button to bypass the security check
                ToolbarItemConfiguration.Action("NewPaymentMethod"),
                ToolbarItemConfiguration.Action("EditForPortal").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "LogIsError", Value = true, Type = DataAwareChangeTypeEnum.DoesntExist }),
                ToolbarItemConfiguration.Action("Replace"),
                ToolbarItemConfiguration.Action("RemovePaymentProfile"),
                ToolbarItemConfiguration.Action("UpdateNickname"),
                ToolbarItemConfiguration.Action("PortalUpdateCVVExpiration"),
            },
            Items = new List<LayoutFieldConfiguration> {
                SubviewConfiguration.SimpleAsFit("", typeof(ExternalPaymentProfileView), "ProfileErrors"),
                new GridConfiguration { 
                    HideCheckmarks = false, 
                    ColumnSetup = new List<GridColumnConfiguration>{ 
                        GridColumnConfiguration.Simple("UpdateNicknameGrid", 80, "Nickname"), 
                        GridColumnConfiguration.Simple("ReplaceGrid", 80, "Replace"), 
                        GridColumnConfiguration.Simple("SetAsPrimary", 80, "Set As Primary"), 
                        GridColumnConfiguration.Simple("PaymentPlanTitles", 100, "Used For"), 
                        GridColumnConfiguration.Simple("SubType", 50, "Type"), 
                        GridColumnConfiguration.Simple("QuickIdentifier", 50, "Last 4"),
                        GridColumnConfiguration.Simple("ExternalPaymentProfileID", 0)
                    } 
                }
            }
        };

        /// <summary>
        /// Built in a getter each time it is read, so whether the AdminEdit button appears depends
        /// on the current user's permissions at that moment. The Active picklist starts with
        /// "true".
        /// </summary>
        public LayoutConfiguration ForPersonForm
        {
            get
            {
                var toolbar = new List<ToolbarItemConfiguration> {
                    ToolbarItemConfiguration.Action("NewPaymentMethod"),
                    ToolbarItemConfiguration.Action("Edit"),
                    ToolbarItemConfiguration.Action("Delete"),
                    ToolbarItemConfiguration.Action("ExternalPaymentProfileLogs"),
                    ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, "true")
                };
                // Adds the AdminEdit button for users for whom
                // PermissionHelper.CurrentUserIsJalmeVoAdmin() is true. The AdminEdit state itself
                // is still secured by its own ViewSecurity.
                if (PermissionHelper.CurrentUserIsJalmeVoAdmin())
                {
                    toolbar.Add(ToolbarItemConfiguration.Action("AdminEdit").WithLabel(LabelConfiguration.TextAndIcon("<em>Authnet Configuration</em>", "tw-icon-advanced")));
                }

                return new FormConfiguration
                {
                    LayoutCommand = "ForPersonForm",
                    DataFields = new List<string> { "PersonID", "ExternalPaymentProfileID", "ExternalCustomerProfileID", "CustomerProfileID", "JalmeVoCustomerProfileID", "PaymentProfileID", "JalmeVoPaymentProfileID", "TypeOfPayment", "Nickname", "QuickIdentifier", "Default", "Active", "IsBusiness", "SubType", "LogGridDisplay", "LogStatus", "LogIsError" },
                    Label = LabelConfiguration.TextAndIcon("Payment Methods", "tw-icon-money"),
                    TopToolbar = toolbar,
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration> {
                        new GridConfiguration
                        {
                            // Double-clicking a row runs the inherited Edit state, so the standard
                            // edit form opens.
                            DoubleClickPropertyName = "Edit",
                            ColumnSetup = new List<GridColumnConfiguration> {
                                GridColumnConfiguration.Simple("LogGridDisplay", 50),
                                GridColumnConfiguration.Simple("Nickname", 100),
                                GridColumnConfiguration.Simple("TypeOfPayment", 50),
                                GridColumnConfiguration.Simple("SubType", 50),
                                GridColumnConfiguration.Simple("QuickIdentifier", 50),
                                GridColumnConfiguration.Simple("Default", 50),
                                GridColumnConfiguration.Simple("Active", 50),
                                GridColumnConfiguration.Simple("ExternalPaymentProfileID", 0)
                            },
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration> { 
                        PagingConfiguration.OnWithPageSize(ClientSettingBase<int, ClientSettings.RecordsPerPageCompaniesTable>.GetValue())
                    }
                };
            }
        }

        /// <summary>
        /// The form behind DoRunPayment. It carries the gateway ids as data fields, shows the log
        /// error warning, and shows the UseJalmeVoAuthnet checkbox tied to HasJalmeVoAuthnet.
        /// </summary>
        public LayoutConfiguration RunPaymentForm => new FormConfiguration
        {
            LayoutCommand = "RunPaymentForm",
            DataFields = new List<string> { "ExternalPaymentProfileID", "CustomerProfileID", "JalmeVoCustomerProfileID", "PaymentProfileID", "JalmeVoPaymentProfileID", "QuickIdentifier", "TypeOfPayment", "Default", "Active", "UseJalmeVoAuthnet", "HasJalmeVoAuthnet", "LogStatus", "LogIsError" },
            Label = LabelConfiguration.TextOnly("Run Payment"),
            TopToolbar = new List<ToolbarItemConfiguration> {
                    ToolbarItemConfiguration.Action("DoRunPayment"),
                    ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration> {
                FieldConfiguration.TemplateField(LogErrorTemplate).WithDataAwareness(new DataAwareChangeConfiguration{ Type = DataAwareChangeTypeEnum.DoesntExist, Value = true, PropertyName = "LogIsError" }),
                FieldConfiguration.TemplateField("Run payment against {{TypeOfPayment}} {{QuickIdentifier}}"),
                FieldConfiguration.CheckBox("UseJalmeVoAuthnet").WithDataAwareness(new DataAwareChangeConfiguration{ Type = DataAwareChangeTypeEnum.DoesntExist, Value = true, PropertyName = "HasJalmeVoAuthnet" }),
                FieldConfiguration.Auto("Amount")
            }
        };

        /// <summary>
        /// Shared warning text for RunPaymentForm and the edit form. {{LogStatus}} is filled from
        /// the profile's latest log status, as in "...flagged with an error. Card declined. Please
        /// update...".
        /// </summary>
        [TemplateField]
        public string LogErrorTemplate => "<p class=\"alert alert-danger\"><span class=\"text-danger\">Warning:</span> This payment profile has been flagged with an error. {{LogStatus}}. Please update the information to address the issue.</p>";

        #endregion
        #region View Links

        /// <summary>
        /// A per-row link whose target view and command are read from ViewNameForAction and
        /// CommandForAction at run time, with its caption taken from AppButtonTitle. This lets each
        /// error row in ProfileErrorsForm send the user somewhere different.
        /// </summary>
        public ViewLinkConfiguration TakeAction => new ViewLinkConfiguration
        {
            GetViewNameFromPropertyName = nameof(ExternalPaymentProfileView.ViewNameForAction),
            GetCommandFromPropertyName = nameof(ExternalPaymentProfileView.CommandForAction),
            Label = LabelConfiguration.TextOnly("{{AppButtonTitle}}"),
            Selection = SelectionConfiguration.RequiredAndEnableOn()
        };


        /// <summary>
        /// Grid-cell form of the UpdateNickname state. The cell shows an icon followed by the row's
        /// current nickname.
        /// </summary>
        public ViewLinkConfiguration UpdateNicknameGrid => new ViewLinkConfiguration
        {
            Command = "UpdateNickname",
            ViewName = typeof(ExternalPaymentProfileView),
            Selection = SelectionConfiguration.IsRequired(),
            Label = LabelConfiguration.TextOnly("<img title=\"Update Nickname\" src=\"https://images.example/Assets/Images/mask.png\" style=\"width:16px\" />{{Nickname}}")
        };

        /// <summary>
        /// Grid-cell link to the EditForPortal state of this view, shown as an icon with the word
        /// "Update".
        /// </summary>
        public ViewLinkConfiguration EditForPortalGrid => new ViewLinkConfiguration
        {
            Command = "EditForPortal",
            ViewName = typeof(ExternalPaymentProfileView),
            Selection = SelectionConfiguration.IsRequired(),
            Label = LabelConfiguration.TextOnly("<img title=\"Update Payment Method\" src=\"https://images.example/Assets/Images/inquiry.png\" style=\"width:16px\" />Update")
        };

        /// <summary>
        /// Replacement happens in ExternalCustomerProfileView's "Replace" command, not in this
        /// view. ReplaceGrid is the same link drawn as an image inside the grid.
        /// </summary>
        public ViewLinkConfiguration Replace => new ViewLinkConfiguration
        {
            Command = "Replace",
            ViewName = typeof(ExternalCustomerProfileView),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Label = LabelConfiguration.TextAndIcon("Replace", "tw-icon-refresh")
        };


        public ViewLinkConfiguration ReplaceGrid => new ViewLinkConfiguration
        {
            Command = "Replace",
            ViewName = typeof(ExternalCustomerProfileView),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Label = LabelConfiguration.TextOnly("<img title=\"Replace Payment Method\" src=\"https://images.example/Assets/Images/gift-complete-match.png\" style=\"width:16px\" />Replace")
        };

        /// <summary>
        /// Opens the selected profile's logs from ExternalPaymentProfileLogView in a separate
        /// window.
        /// </summary>
        public ViewLinkConfiguration ExternalPaymentProfileLogs => new ViewLinkConfiguration
        {
            Command = "FOREXTERNALPAYMENTPROFILE",
            ViewName = typeof(ExternalPaymentProfileLogView),
            Label = LabelConfiguration.TextAndIcon("View Logs", "tw-icon-login"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            Launch = LaunchConfiguration.Window,
        };

        /// <summary>
        /// Adding a payment method starts ExternalCustomerProfileView's "NEW" command instead of
        /// this view's own New state. AdjustGridForm swaps the base "New" button for this link.
        /// </summary>
        public ViewLinkConfiguration NewPaymentMethod => new ViewLinkConfiguration
        {
            Command = "NEW",
            ViewName = typeof(ExternalCustomerProfileView),
            Label = LabelConfiguration.TextAndIcon("Add Payment Methods", "tw-icon-addnew")
        };

        #endregion
        #region Grid View

        /// <summary>
        /// Base grid columns: customer profile title, a hidden customer profile id and Default. The
        /// grid opens sorted by ExternalCustomerProfileTitle ascending.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList
        {
            {  "ExternalCustomerProfileTitle", 120 },
            {  "ExternalCustomerProfileID", 0 },
            { "Default", 63 },
        };

        public override string GridLabelText => "External Payment Profiles";

        public override SortBy GridInitialSort => new SortBy { PropertyName = "ExternalCustomerProfileTitle", Direction = Galsanex.Common.Lib.Linq.SortDirection.Ascending };


        /// <summary>
        /// Starts from the base toolbar and inserts the Active filter after the item matched as a
        /// separator. The filter is set up with "true", as in ForPersonForm.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            List<ToolbarItemConfiguration> toolbar = base.GridTopToolbar();

            toolbar.InsertAfter(t => t.Type == ToolbarItemType.Separator, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Bool, "By Active Status", 120, false, true, false, true, "true"));

            return toolbar;
        }

        /// <summary>
        /// The order matters. "New" is first replaced with NewPaymentMethod, and only then can
        /// RunPayment be inserted after "NewPaymentMethod", because that item does not exist before
        /// the replacement.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.TopToolbar.ReplaceBy(x => x.PropertyName == "New", ToolbarItemConfiguration.Action("NewPaymentMethod"));
            layout.TopToolbar.InsertAfter("NewPaymentMethod", ToolbarItemConfiguration.Action("RunPayment"));
            return layout;
        }

        #endregion
        #region Edit Form

        /// <summary>
        /// The edit save. It optionally validates a new billing address. When UpdateSavedInfo is
        /// set, it pushes card or bank changes to the primary account and, when configured, the
        /// second account. Only if every earlier step succeeded does it update the local record,
        /// then write a log entry, and on portal pages send alerts. Each stage runs only while
        /// result.WasSuccessful still holds.
        /// </summary>
        public override MethodConfiguration SaveMethodConfiguration => MethodConfiguration.LambdaMethod(p =>
        {
            var result = ValidationResultCollection.Success;
            Guid id = p.GetValueOr<Guid>("ExternalPaymentProfileID", Guid.Empty);
            var type_of_payment = p.GetValueOr<String>("TypeOfPayment", null);
            var update_saved_info = p.GetValueOr<bool>("UpdateSavedInfo", false);


            // The posted values are copied onto a PaymentOptionsShape so the eCheck and billing
            // fields can be read as typed properties. OnlinePaymentType is set from TypeOfPayment.
            var payment_profile = new PaymentOptionsShape();
            payment_profile.ApplyDictionary(p);
            payment_profile.OnlinePaymentType = type_of_payment;

            var updateBillingAddress = p.GetValueOr<bool>("UpdateBillingAddress", false);
            TransactionData transactionData = null;

            // The billing address is checked first, before any merchant call. An invalid address
            // returns at once and nothing is updated anywhere.
            if (updateBillingAddress)
            {
                var first_name = p.GetValueOr<String>("BillingFirstname", null);
                var last_name = p.GetValueOr<String>("BillingLastname", null);
                var billingAddress = new Address
                {
                    SalutationFirstname = first_name,
                    SalutationLastname = last_name,
                    Address1 = payment_profile.BillingAddressLine1,
                    Address2 = payment_profile.BillingAddressLine2,
                    City = payment_profile.BillingCity,
                    Region = payment_profile.BillingRegion,
                    PostalCode = payment_profile.BillingPostalCode,
                    CountryCode = payment_profile.BillingCountryCode,
                    County = payment_profile.BillingCountryCode,
                };

                // The same address goes into TransactionData, which is passed to both card updates
                // below. When UpdateBillingAddress is false the argument stays null.
                transactionData = new TransactionData();
                transactionData.ApplyAddress(billingAddress.Address1, billingAddress.Address2, billingAddress.City, billingAddress.Region, billingAddress.PostalCode, billingAddress.CountryCode, billingAddress.ActualSalutationFirstname, billingAddress.ActualSalutationLastname);
                result += billingAddress.ValidateForAuthorizeNetBillingAddress();

                if (!result.WasSuccessful)
                {
                    return result;
                }
            }

            // The stored profile is loaded only when UpdateSavedInfo is set. Otherwise all four
            // gateway ids stay null and no merchant call is made.
            ExternalPaymentProfile.Full stored_payment_profile = update_saved_info ? ExternalPaymentProfile.App.GetFull(id) : null;
            var ActiveCustomerProfileID = stored_payment_profile?.CustomerProfileID;
            var ActivePaymentProfileID = stored_payment_profile?.PaymentProfileID;
            var JalmeVoCustomerProfileID = stored_payment_profile?.JalmeVoCustomerProfileID;
            var JalmeVoPaymentProfileID = stored_payment_profile?.JalmeVoPaymentProfileID;

            if (update_saved_info && stored_payment_profile == null)
            {
                result.AddResult("Payment Profile", "Unable to locate Payment Profile record. Refresh the browser and try again. If this issue persists, contact support");
                return result;
            }

            if (update_saved_info)
            {


                // Card updates to the two accounts are attempted one after the other, and their
                // failures accumulate. The second call happens even if the first failed.
                if (type_of_payment == "Credit Card")
                {
                    var new_cvv = p.GetValueOr<String>("CVV2", null);
                    var new_month = p.GetValueOr<String>("ExpiryMonth", null);
                    var new_year = p.GetValueOr<String>("ExpiryYear", null);

                    if(!CustomerProfileActions.UpdateExistingCard(ActiveCustomerProfileID, ActivePaymentProfileID, new_cvv, new_month, new_year, transactionData))
                    {
                        result.AddResult("", "Error updating card on merchant account");
                    }

                    if (AuthNetConfigJalmeVo.HasJalmeVoAuthorizeNET)
                    {
                        if (!CustomerProfileActions.UpdateExistingCard(JalmeVoCustomerProfileID, JalmeVoPaymentProfileID, new_cvv, new_month, new_year, transactionData, true))
                        {
                            result.AddResult("", "Error updating card on JalmeVo account");
                        }
                    }
                }
                else if (type_of_payment == "eCheck")
                {
        
                    // Both numbers are required. An empty value adds a field-specific message
                    // rather than stopping immediately, so every missing field is reported at
                    // once.
                    if (String.IsNullOrEmpty(payment_profile.eCheckRoutingNumber))
                    {
                        result.AddResult("RoutingNumber", "Please provide the bank account's Routing Number.");

                    }

                    if (String.IsNullOrEmpty(payment_profile.eCheckAccountNumber))
                    {
                        result.AddResult("AccountNumber", "Please provide the Account Number of the account.");
                    }

                    // With verification enabled, each number must be typed twice. A mismatch is
                    // reported only when the first entry is non-empty. For example, account "1234"
                    // with verify "1243" adds "Entered Account numbers do not match", while an
                    // empty account only gets the "provide" message.
                    if (ClientSettingBase<bool, ClientSettings.EnableECheckMultipleEntryVerification>.GetValue())
                    {
                        if (String.IsNullOrEmpty(payment_profile.eCheckAccountNumberVerify))
                        {
                            result.AddResult("AccountNumber", "Please provide the bank account's Account Number.");
                        }

                        if (payment_profile.eCheckAccountNumber != payment_profile.eCheckAccountNumberVerify && !String.IsNullOrEmpty(payment_profile.eCheckAccountNumber))
                        {
                            result.AddResult("AccountNumber", "Entered Account numbers do not match");
                        }

                        if (String.IsNullOrEmpty(payment_profile.eCheckRoutingNumberVerify))
                        {
                            result.AddResult("RoutingNumber", "Please provide the bank account's Routing Number.");
                        }

                        if (payment_profile.eCheckRoutingNumber != payment_profile.eCheckRoutingNumberVerify && !String.IsNullOrEmpty(payment_profile.eCheckRoutingNumber))
                        {
                            result.AddResult("RoutingNumber", "Entered Routing numbers do not match");
                        }
                    }

                    // The bank account is sent to the merchant only after every check above has
                    // passed. The second account is updated only if the primary update also
                    // succeeded.
                    if (result.WasSuccessful)
                    {
                        if (!CustomerProfileActions.UpdateBankAccount(ActiveCustomerProfileID, ActivePaymentProfileID, payment_profile.eCheckNameOnAccount, payment_profile.eCheckRoutingNumber, payment_profile.eCheckAccountNumber, payment_profile.eCheckTypeOfAccount))
                        {
                            result.AddResult("", "Error updating bank account with merchant");
                        }

                        if (AuthNetConfigJalmeVo.HasJalmeVoAuthorizeNET && result.WasSuccessful)
                        {
                            if (!CustomerProfileActions.UpdateBankAccount(JalmeVoCustomerProfileID, JalmeVoPaymentProfileID, payment_profile.eCheckNameOnAccount, payment_profile.eCheckRoutingNumber, payment_profile.eCheckAccountNumber, payment_profile.eCheckTypeOfAccount, true))
                            {
                                result.AddResult("", "Error updating bank account with JalmeVo");
                            }
                        }
                    }

                }
            }

            // The local record is updated from the posted values only after validation and any
            // merchant updates have succeeded, so a failed gateway call leaves the stored profile
            // unchanged.
            if (result.WasSuccessful)
            {
                result += ExternalPaymentProfile.App.Update(id, p);
            }

            Guid? outResult = null;
            if(result.WasSuccessful)
            {
                // The log names the user by the ProviderUserKey of PermissionHelper.GetUser() and
                // returns the new log id through outResult.
                result += ExternalPaymentProfileLog.App.Log(id, null, "User Updated Payment Profile", false, string.Format("Payment Profile updated by {0}", Galsanex.Common.Lib.PermissionHelper.GetUser().ProviderUserKey.ToString()), out outResult);
            }

            // Alerts go out only on portal pages. Unlike the action paths above, their result is
            // added to the returned result instead of being swallowed.
            if (result.WasSuccessful && Galsanex.Common.Lib.PermissionHelper.PageIsPortal)
            {
                result += ExternalPaymentProfileChangeAlert.SendAlerts(id, null, outResult);
            }

            return result;
        });

        /// <summary>
        /// The Edit state loads the full profile through ExternalPaymentProfile.App.GetFull.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.GetFull));

        /// <summary>
        /// Replaces the base edit layout entirely. It adds the extra data fields that the save
        /// reads, builds card and bank fieldsets tied to TypeOfPayment, builds a billing address
        /// block tied to UpdateBillingAddress, and finishes with either an admin tab or a
        /// modifiable fieldset.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("PersonTitle");
            layout.DataFields.Add("BillingFirstName");
            layout.DataFields.Add("BillingLastName");
            layout.DataFields.Add("UpdatebillingAddress");
            layout.DataFields.Add("LogStatus");
            layout.DataFields.Add("LogIsError");
            layout.DataFields.Add("eCheckAccountNumberVerify");
            layout.DataFields.Add("eCheckRoutingNumberVerify");
            layout.DataFields.Add("CustomerProfileID");
            layout.DataFields.Add("JalmeVoCustomerProfileID");

            // Tied to TypeOfPayment with the value "eCheck", so this block belongs to bank
            // profiles. The card block below is tied to "Credit Card" in the same way.
            var bank_account = new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Update Bank Account"),
                Items = new List<LayoutFieldConfiguration>
                {
                    new FH(new FFH { FieldConfiguration.Auto("eCheckAccountNumber"), FieldConfiguration.Auto("eCheckRoutingNumber") })
                },
                DataAwareness = new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.DoesntExist, Value = "eCheck", PropertyName = "TypeOfPayment" }
            };

            // Adds the verify inputs under the same client setting that makes
            // SaveMethodConfiguration compare them, so the form and the save agree.
            if (ClientSettingBase<bool, ClientSettings.EnableECheckMultipleEntryVerification>.GetValue())
            {
                bank_account.Items.Add(new FH(new FFH { FieldConfiguration.Auto("eCheckAccountNumberVerify"), FieldConfiguration.Auto("eCheckRoutingNumberVerify") }));
            }

            var credit_card = new FieldSetConfiguration
            {
                Items = new List<LayoutFieldConfiguration>
                {
                    new FieldSetConfiguration
                    {
                        Label = LabelConfiguration.TextOnly("Update Credit Card"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            new FH(new FFH { FieldConfiguration.Auto("CVV2"), FieldConfiguration.Auto("ExpiryMonth"), FieldConfiguration.Auto("ExpiryYear") })
                        }
                    }
                },
                DataAwareness = new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.DoesntExist, Value = "Credit Card", PropertyName = "TypeOfPayment" }
            };

            layout.Label = LabelConfiguration.TextOnly("Payment Profile for {{PersonTitle}}");
            layout.Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField(LogErrorTemplate).WithDataAwareness(new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.DoesntExist, Value = true, PropertyName = "LogIsError" }),
                FieldConfiguration.TemplateField("<h4>{{#notEmpty Nickname}}{{Nickname}}: {{/notEmpty}}{{SubType}} ending in {{QuickIdentifier}}</h4>"),
                FieldConfiguration.Auto("Nickname"),
                FieldConfiguration.Auto("Default"),
                FieldConfiguration.Auto("Active"),
                FieldConfiguration.Auto("IsBusiness"),
                FieldConfiguration.CheckBox("UpdateSavedInfo"),
                credit_card,
                bank_account,
                FieldConfiguration.CheckBox("UpdateBillingAddress"),
                new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Update Billing Address"),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("BillingFirstname"), FieldConfiguration.Auto("BillingLastname") }).WithLabelWidth(100),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("BillingAddressLine1"), FieldConfiguration.Auto("BillingAddressLine2") }).WithLabelWidth(100),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> {
                            FieldConfiguration.Auto("BillingCity").WithSize(SizeConfiguration.FlexValue(30)),
                            FieldConfiguration.Auto("BillingRegion").WithSize(SizeConfiguration.FlexValue(15)),
                            FieldConfiguration.Auto("BillingPostalCode").WithSize(SizeConfiguration.FlexValue(15))
                        }).WithLabelWidth(100),
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("BillingCountryCode") }).WithLabelWidth(100)
                    },
                    DataAwareness = new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.DoesntExist, Value = true, PropertyName = "UpdateBillingAddress" }
                }
            };

            // Admins outside the portal get a tab set with the profile logs and the modifiable
            // tab. Everyone else gets only the modifiable fieldset, keyed by
            // ExternalCustomerProfileID instead of ExternalPaymentProfileID.
            if (PermissionHelper.CurrentUserIsJalmeVoAdmin() && !PermissionHelper.PageIsPortal)
            {
                layout.Items.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration> {
                        SubviewConfiguration.SimpleAsFit("<em>Logs</em>", typeof(ExternalPaymentProfileLogView), "FOREXTERNALPAYMENTPROFILE"),
                        GetModifiableTab(nameof(this.ExternalPaymentProfileID))
                    }
                });
            }
            else
            {
                layout.Items.Add(GetModifiableFieldset(nameof(this.ExternalCustomerProfileID)));
            }

            return layout;
        }

        public override string EditFormTitle => "Edit External Payment Profile";

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Uses OverrideNewFormItems when it is set, otherwise the adjusted NewFormFields.
                // The tab of related subviews is then appended to that list.
                List<LayoutFieldConfiguration> items = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                items.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration> {
                        SubviewConfiguration.SimpleAsFit("Payment Type Externals", typeof(PaymentTypeExternalView), "FOREXTERNALPAYMENTPROFILE"),
                        SubviewConfiguration.SimpleAsFit("External Payment Profile Logs", typeof(ExternalPaymentProfileLogView), "FOREXTERNALPAYMENTPROFILE"),
                        SubviewConfiguration.SimpleAsFit("Transaction Details", typeof(TransactionDetailView), "FOREXTERNALPAYMENTPROFILE"),
                        SubviewConfiguration.SimpleAsFit("Payment Plans", typeof(PaymentPlanView), "FOREXTERNALPAYMENTPROFILE"),
                        GetModifiableTab(nameof(this.ExternalPaymentProfileID))
                    }
                });

                return items;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new-form data fields and adds each audit and title field only
                // when it is missing. From { "ExternalPaymentProfileID" } this yields that id plus
                // Created, CreatedBy, Modified, ModifiedBy, ExternalCustomerProfileTitle and
                // InvoiceContactInformationTitle, with no duplicates.
                var fields = NewFormAdditionalDataFields;
                var all = fields.ToList();
                if (!all.Contains(nameof(this.Created))) { all.Add(nameof(this.Created)); }
                if (!all.Contains(nameof(this.CreatedBy))) { all.Add(nameof(this.CreatedBy)); }
                if (!all.Contains(nameof(this.Modified))) { all.Add(nameof(this.Modified)); }
                if (!all.Contains(nameof(this.ModifiedBy))) { all.Add(nameof(this.ModifiedBy)); }
                if (!all.Contains(nameof(this.ExternalCustomerProfileTitle))) { all.Add(nameof(this.ExternalCustomerProfileTitle)); }
                if (!all.Contains(nameof(this.InvoiceContactInformationTitle))) { all.Add(nameof(this.InvoiceContactInformationTitle)); }
                fields = all.ToArray();
                return fields;
            }
        }

        #endregion
        #region New Form

        public override string NewFormTitle => "Add External Payment Profile";

        /// <summary>
        /// Fields of the base new form, in display order. EditFormFields builds on the same list,
        /// so a field added here also appears on the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>()
        {
            FieldConfiguration.Auto(nameof(this.ExternalCustomerProfileID)),
            FieldConfiguration.Auto(nameof(this.PaymentProfileID)),
            FieldConfiguration.Auto(nameof(this.JalmeVoPaymentProfileID)),
            FieldConfiguration.Auto(nameof(this.TypeOfPayment)),
            FieldConfiguration.Auto(nameof(this.Nickname)),
            FieldConfiguration.Auto(nameof(this.QuickIdentifier)),
            FieldConfiguration.Auto(nameof(this.Default)),
            FieldConfiguration.Auto(nameof(this.Active)),
            FieldConfiguration.Auto(nameof(this.IsBusiness)),
            FieldConfiguration.Auto(nameof(this.SubType)),
            FieldConfiguration.Auto(nameof(this.Shared)),
            FieldConfiguration.Auto(nameof(this.InvoiceContactInformationID)),
            FieldConfiguration.Auto(nameof(this.ReplacedByExternalPaymentProfileID)),
        };

        public override string[] NewFormAdditionalDataFields => new string[] { nameof(this.ExternalPaymentProfileID) };

        #endregion
        #region Edit for External Customer Profile

        /// <summary>
        /// The grid of profiles belonging to one customer profile, loaded by
        /// GetByExternalCustomerProfileID. OperatingOnTypeMatchPropertyName ties it to the parent
        /// through ExternalCustomerProfileID.
        /// </summary>
        public virtual StateConfiguration ForExternalCustomerProfile => RunAdjustment(Grid).Override(t =>
        {
            t.Command = "FOREXTERNALCUSTOMERPROFILE";
            t.LayoutCommand = "FOREXTERNALCUSTOMERPROFILEFORM";
            t.Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.GetByExternalCustomerProfileID));
            t.OperatingOnTypeMatchPropertyName = nameof(this.ExternalCustomerProfileID);
        });

        /// <summary>
        /// Adapts the base grid to a child list. It drops the now-redundant customer profile column
        /// and renames New, Delete and double-click to the FOREXTERNALCUSTOMERPROFILE variants, and
        /// removes the Tree item from the bottom toolbar when there is one.
        /// </summary>
        public virtual LayoutConfiguration ForExternalCustomerProfileForm => RunAdjustment(GridForm).Override(t =>
        {
            t.LayoutCommand = "FOREXTERNALCUSTOMERPROFILEFORM";
            t.Items.ChangeBy(a => a is GridConfiguration, a =>
            {
                GridConfiguration grid = a as GridConfiguration;
                grid.ColumnSetup.RemoveBy(nameof(this.ExternalCustomerProfileTitle));
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                {
                    x.PropertyName = "DeleteForExternalCustomerProfile";
                    x.Title = "Remove";
                    return x;
                });
                grid.DoubleClickPropertyName = "EditForExternalCustomerProfile";
                // The new "Edit " entry is inserted after "Edit" before "Edit" is retitled. The
                // retitle matches PropertyName "Edit" only, so it leaves the inserted entry's
                // title alone.
                grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForExternalCustomerProfile", Title = "Edit " });
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                {
                    x.Title = "Edit Relationship to ";
                    return x;
                });
                return grid;
            });
            t.TopToolbar.ChangePropertyName("New", "NewForExternalCustomerProfile");
            // Applies AdjustGridSort only when the inherited form has no initial sort, so an
            // existing sort is kept.
            if (t.InitialSort == null) { AdjustGridSort(t); }
            t.TopToolbar.ChangePropertyName("Delete", "DeleteForExternalCustomerProfile");
            t.Label = LabelConfiguration.TextOnly("External Payment Profiles");
            if (t.BottomToolbar != null) { t.BottomToolbar.RemoveBy("Tree"); }
            t.FocusPropertyName = FirstFocusableField(t.Items);
        });

        /// <summary>
        /// Header for the add form. {{#with __view}} switches the template context so
        /// {{CustomerProfileID}} is read from there rather than from the new record.
        /// </summary>
        [TemplateField]
        public string NewForExternalCustomerProfileTemplate => "<div class='tw-info-header'>Add External Payment Profile to External Customer Profile <b>{{#with __view}}{{CustomerProfileID}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForExternalCustomerProfile => RunAdjustment(New).Override(t =>
        {
            t.Command = "NEWFOREXTERNALCUSTOMERPROFILE";
            t.LayoutCommand = "NEWFOREXTERNALCUSTOMERPROFILEFORM";
            t.Label = LabelConfiguration.TextAndIcon(default(string), "tw-icon-addnew");
        });

        /// <summary>
        /// Adapts the new form for use under a customer profile. The parent link field is removed,
        /// the header template is placed first, and the key field is wrapped in a find-or-create
        /// fieldset. The Enter key and the save button are switched to SaveNewAndNew.
        /// </summary>
        public virtual LayoutConfiguration NewForExternalCustomerProfileForm => RunAdjustment(NewForm).Override(t =>
        {
            var nfm = new ParameterMap("ExternalPaymentProfileTitle", "ExternalPaymentProfileTitle");
            t.LayoutCommand = "NEWFOREXTERNALCUSTOMERPROFILEFORM";
            t.Items.RemoveBy(nameof(this.ExternalCustomerProfileID));
            t.Label.Text = "Add External Payment Profile to External Customer Profile";
            // Passes the name of the [TemplateField] property, not its text, unlike the forms
            // above that pass LogErrorTemplate's text directly.
            t.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForExternalCustomerProfileTemplate)));
            t.Items.ReplaceBy(x => x.PropertyName == nameof(this.ExternalPaymentProfileID), new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Find an existing External Payment Profile or create a new one..."),
                Layout = FieldSetLayout.Anchorcontainer,
                Items = new List<LayoutFieldConfiguration> {
                    { FieldConfiguration.Auto(nameof(this.ExternalPaymentProfileID)).WithSize(SizeConfiguration.Anchor95) },
                },
            });
            t.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
            t.TopToolbar.SetEnter("SaveNewAndNew");
            t.FocusPropertyName = FirstFocusableField(t.Items);
        });

        public virtual StateConfiguration EditForExternalCustomerProfile => RunAdjustment(Edit).Override(t =>
        {
            t.Command = "EDITFOREXTERNALCUSTOMERPROFILE";
            t.LayoutCommand = "EDITFOREXTERNALCUSTOMERPROFILEFORM";
            t.Label = LabelConfiguration.TextAndIcon(default(string), "tw-icon-edit");
        });

        /// <summary>
        /// The base edit form with the customer profile link removed, since the parent already
        /// supplies it. The first focusable field is then marked.
        /// </summary>
        public virtual LayoutConfiguration EditForExternalCustomerProfileForm => RunAdjustment(EditForm).Override(t =>
        {
            t.LayoutCommand = "EDITFOREXTERNALCUSTOMERPROFILEFORM";
            t.Items.RemoveBy(nameof(this.ExternalCustomerProfileID));
            MarkFirstFocusField(t.Items);
        });

        /// <summary>
        /// The base Delete action under its own command, relabelled "Remove" for use from the
        /// customer profile grid.
        /// </summary>
        public virtual ActionConfiguration DeleteForExternalCustomerProfile => RunAdjustment(Delete).Override(t =>
        {
            t.Command = "DELETEFOREXTERNALCUSTOMERPROFILE";
            t.Label.Text = "Remove";
        });

        /// <summary>
        /// The same child-grid pattern as ForExternalCustomerProfile, keyed by
        /// InvoiceContactInformationID and loaded through GetByInvoiceContactInformationID.
        /// </summary>
        public virtual StateConfiguration ForInvoiceContactInformation => RunAdjustment(Grid).Override(t =>
        {
            t.Command = "FORINVOICECONTACTINFORMATION";
            t.LayoutCommand = "FORINVOICECONTACTINFORMATIONFORM";
            t.Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), nameof(ExternalPaymentProfile.App.GetByInvoiceContactInformationID));
            t.OperatingOnTypeMatchPropertyName = nameof(this.InvoiceContactInformationID);
        });

        /// <summary>
        /// Mirrors ForExternalCustomerProfileForm step for step, using the
        /// FORINVOICECONTACTINFORMATION names and dropping the InvoiceContactInformationTitle
        /// column instead.
        /// </summary>
        public virtual LayoutConfiguration ForInvoiceContactInformationForm => RunAdjustment(GridForm).Override(t =>
        {
            t.LayoutCommand = "FORINVOICECONTACTINFORMATIONFORM";
            t.Items.ChangeBy(a => a is GridConfiguration, a =>
            {
                GridConfiguration grid = a as GridConfiguration;
                grid.ColumnSetup.RemoveBy(nameof(this.InvoiceContactInformationTitle));
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                {
                    x.PropertyName = "DeleteForInvoiceContactInformation";
                    x.Title = "Remove";
                    return x;
                });
                grid.DoubleClickPropertyName = "EditForInvoiceContactInformation";
                grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForInvoiceContactInformation", Title = "Edit " });
                grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                {
                    x.Title = "Edit Relationship to ";
                    return x;
                });
                return grid;
            });
            t.TopToolbar.ChangePropertyName("New", "NewForInvoiceContactInformation");
            if (t.InitialSort == null) { AdjustGridSort(t); }
            t.TopToolbar.ChangePropertyName("Delete", "DeleteForInvoiceContactInformation");
            t.Label = LabelConfiguration.TextOnly("External Payment Profiles");
            if (t.BottomToolbar != null) { t.BottomToolbar.RemoveBy("Tree"); }
            t.FocusPropertyName = FirstFocusableField(t.Items);
        });

        /// <summary>
        /// Header for the add form under invoice contact information. It reads {{FirstName}}
        /// through the {{#with __view}} context.
        /// </summary>
        [TemplateField]
        public string NewForInvoiceContactInformationTemplate => "<div class='tw-info-header'>Add External Payment Profile to Invoice Contact Information <b>{{#with __view}}{{FirstName}}{{/with}}</b></div>";

        public virtual StateConfiguration NewForInvoiceContactInformation => RunAdjustment(New).Override(t =>
        {
            t.Command = "NEWFORINVOICECONTACTINFORMATION";
            t.LayoutCommand = "NEWFORINVOICECONTACTINFORMATIONFORM";
            t.Label = LabelConfiguration.TextAndIcon(default(string), "tw-icon-addnew");
        });

        /// <summary>
        /// Mirrors NewForExternalCustomerProfileForm. It removes InvoiceContactInformationID, puts
        /// its own header template first, wraps the key field in a find-or-create fieldset and
        /// saves with SaveNewAndNew.
        /// </summary>
        public virtual LayoutConfiguration NewForInvoiceContactInformationForm => RunAdjustment(NewForm).Override(t =>
        {
            var nfm = new ParameterMap("ExternalPaymentProfileTitle", "ExternalPaymentProfileTitle");
            t.LayoutCommand = "NEWFORINVOICECONTACTINFORMATIONFORM";
            t.Items.RemoveBy(nameof(this.InvoiceContactInformationID));
            t.Label.Text = "Add External Payment Profile to Invoice Contact Information";
            t.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForInvoiceContactInformationTemplate)));
            t.Items.ReplaceBy(x => x.PropertyName == nameof(this.ExternalPaymentProfileID), new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Find an existing External Payment Profile or create a new one..."),
                Layout = FieldSetLayout.Anchorcontainer,
                Items = new List<LayoutFieldConfiguration> {
                    { FieldConfiguration.Auto(nameof(this.ExternalPaymentProfileID)).WithSize(SizeConfiguration.Anchor95) },
                },
            });
            t.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
            t.TopToolbar.SetEnter("SaveNewAndNew");
            t.FocusPropertyName = FirstFocusableField(t.Items);
        });

        public virtual StateConfiguration EditForInvoiceContactInformation => RunAdjustment(Edit).Override(t =>
        {
            t.Command = "EDITFORINVOICECONTACTINFORMATION";
            t.LayoutCommand = "EDITFORINVOICECONTACTINFORMATIONFORM";
            t.Label = LabelConfiguration.TextAndIcon(default(string), "tw-icon-edit");
        });

        /// <summary>
        /// The base edit form without the invoice contact link, with the first focusable field
        /// marked.
        /// </summary>
        public virtual LayoutConfiguration EditForInvoiceContactInformationForm => RunAdjustment(EditForm).Override(t =>
        {
            t.LayoutCommand = "EDITFORINVOICECONTACTINFORMATIONFORM";
            t.Items.RemoveBy(nameof(this.InvoiceContactInformationID));
            MarkFirstFocusField(t.Items);
        });

        /// <summary>
        /// The base Delete action, given its own command and the label "Remove" for the invoice
        /// contact grid.
        /// </summary>
        public virtual ActionConfiguration DeleteForInvoiceContactInformation => RunAdjustment(Delete).Override(t =>
        {
            t.Command = "DELETEFORINVOICECONTACTINFORMATION";
            t.Label.Text = "Remove";
        });

        #endregion
    }
}
