/*
 * Configures the screens for designing, filling in, signing and paying for a multi-part form
 * instance. StateConfiguration properties load data for a command, ActionConfiguration properties
 * handle buttons, and LayoutConfiguration properties lay out each layout command. A run starts at
 * RUNTIME, where Save stores page items and Next or Previous also return the page to show, then
 * Last changes to FINAL. FINAL checks the instance and offers signature and payment choices, and
 * Accept or AcceptAndPay, picked by HasFee, completes it and changes to DONE. Steps share data
 * through the parameter dictionary p, the DataField properties and a per-instance cache entry
 * holding the last online payment type.
 */
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Platform.Application.Reporting;
using Galsanex.Platform.Application.Reporting.ReportNew.MultiPartForms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Transactions;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Each StateConfiguration names a LayoutCommand that matches the LayoutCommand of one
    /// LayoutConfiguration here. For example, RUNTIME pairs with RUNTIMEFORM and FINAL with
    /// FINALFORM, so renaming one side needs the other renamed too. The DataField properties are
    /// the named values that the lambdas read from and write into p, and that the forms list in
    /// their DataFields.
    /// </summary>
    public class MPFDynamicView : ViewConfiguration
    {
        /// <summary>
        /// Written only by the DONE state. It holds the PaymentOptions shape's
        /// CreditThatWasApplied, and only when that shape reported an UnappliedAccountCredit above
        /// zero. Otherwise the incoming value is left as it was.
        /// </summary>
        [DataField]
        public decimal UnappliedAccountCredit { get; set; }

        /// <summary>
        /// Set by the DONE state, and only when HasFee is true and PaymentOptions was supplied. It
        /// is true when the payment mode is anything other than "AuthorizeNet", or when that mode
        /// is used with the online type "Check". It is false only for "AuthorizeNet" combined with
        /// a different online type.
        /// </summary>
        [DataField]
        public bool IsOfflinePayment { get; set; }

        /// <summary>
        /// The PicklistField attribute draws the choices from the external payment profile pick
        /// list. It does so in DynamicProperty mode keyed on OnlinePaymentType, so the list offered
        /// depends on that property's current value.
        /// </summary>
        [DataField]
        [PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.DynamicProperty, DynamicPropertyName = "OnlinePaymentType")]
        [ForeignKey(typeof(ExternalPaymentProfile), "PaymentProfileID", "ExternalPaymentProfileTitle", "External Payment Profile")]
        [NiceName("External Payment Profile")]
        [Sortable]
        [DoNotEncode]
        public Guid? ExternalPaymentProfileID { get; set; }

        [DataField]
        [NiceName("External Payment Profile")]
        public string ExternalPaymentProfileTitle { get; set; }

        /// <summary>
        /// Set to true by FINAL when the form shows help-cover costs and its payment settings allow
        /// it. The CheckPaymentChoice reaction recomputes it each time the payment type changes,
        /// and it shows or hides the Help Us Cover Costs box in FINALFORM.
        /// </summary>
        [DataField]
        public bool ShowHelpUsCover { get; set; }

        /// <summary>
        /// A check box in FINALFORM. Any change to it fires the HelpCoverCosts reaction, and while
        /// it is true the donor information container is shown. AcceptAndPay passes its value on as
        /// donateExtraForFees.
        /// </summary>
        [DataField]
        [NiceName("Yes!  I want to help cover the processing fees for this form by making a small one-time gift")]
        public bool IWantToHelpCoverCosts { get; set; }

        /// <summary>
        /// Entered through a money field that rejects negatives. The HelpCoverCosts reaction may
        /// prefill it from the configured percentage, and any change fires AmountToDonateChanged to
        /// recompute the fee display. AcceptAndPay reads it as a nullable decimal.
        /// </summary>
        [DataField]
        public decimal? AmountToDonate { get; set; }

        /// <summary>
        /// Filled by FINAL with the text of the template named by a client setting. When that
        /// setting is unset or no template is found, a fixed default sentence is used instead.
        /// </summary>
        [DataField]
        public string HelpUsCoverCostsTemplateText { get; set; }

        /// <summary>
        /// Rendered into the label of the AmountToDonate field, for example "estimated 3% fees"
        /// when the client setting returns 3.
        /// </summary>
        [DataField]
        public int HelpUsCoverCostsPercentage { get; set; }

        [DataField]
        public string DonorProfileAddress { get; set; }

        [DataField]
        public string DonorProfilePhoneNumber { get; set; }

        [DataField]
        public string DonorProfileEmailAddress { get; set; }

        /// <summary>
        /// Chosen through a radio group whose items come from DonorProfiles. A change fires
        /// GetGivingNameForDonorProfileID, and any value shows the donor information subview.
        /// AcceptAndPay forwards it with the payment.
        /// </summary>
        [DataField]
        public Guid? DonorProfileID { get; set; }

        /// <summary>
        /// Source list for the donor profile radio group, which uses DonorProfileID as the value
        /// and ActualGivingName as the text. It is filled by the HelpCoverCosts reaction when no
        /// profile was selected yet.
        /// </summary>
        [DataField]
        public List<DonorProfileJoin.Full> DonorProfiles { get; set; }

        /// <summary>
        /// Filled from the selected donor profile's ActualGivingName by two reactions, unless the
        /// user already typed a name. AcceptAndPay forwards it as givingName.
        /// </summary>
        [DataField]
        [NiceName("Giving Name")]
        [DoNotEncode]
        public string GivingName { get; set; }

        /// <summary>
        /// The payment choices FINAL built for this form, in the order that FINAL decided.
        /// </summary>
        [DataField]
        public List<PickListItem> PaymentTypesAvailable { get; set; }

        /// <summary>
        /// True when FINAL finds the instance already has a CompletedOn value. FINALFORM then shows
        /// only the already-completed message and none of the completion controls.
        /// </summary>
        [DataField]
        public bool AlreadyCompleted { get; set; }

        [DataField]
        public HttpPostedFile UploadedFile { get; set; }

        /// <summary>
        /// Fee breakdown set by FINAL from GetFeeStructure and replaced by each payment reaction.
        /// FeeStructureTemplate renders its Details, JalmeVoDetails and GrandTotalAmountDisplay.
        /// </summary>
        [DataField]
        public MultiPartFormFeeStructure FeeStructure { get; set; }

        /// <summary>
        /// Set to true by FINAL when there is something to pay. FINALFORM shows Accept when it is
        /// not true and AcceptAndPay when it is, and DONE only derives payment details and shows
        /// payment review when it is true.
        /// </summary>
        [DataField]
        public bool HasFee { get; set; }

        ///credit card fields.
        [DataField]
        [NiceName("Name on Card")]
        public string NameOnCard { get; set; }

        [DataField]
        [NiceName("Card Number")]
        public string CardNumber { get; set; }

        [DataField]
        [CreditCardExpiresMonthPickList]
        [NiceName("Expire Month")]
        public string ExpiryMonth { get; set; }

        [DataField]
        [CreditCardExpiresYearPickList]
        [NiceName("Expire Year")]
        public string ExpiryYear { get; set; }

        [DataField]
        [NiceName("Billing Zip Code")]
        public string PostalCode { get; set; }

        ///echeck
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
        /// Key of the base type behind a page item. DesignTime needs it to look up the title and
        /// view name, and it is the only field DESIGNFORM and RUNFORM bind.
        /// </summary>
        [DataField]
        public Guid MPFBaseID { get; set; }

        [DataField]
        public string Title { get; set; }

        /// <summary>
        /// Full name of the base type's view, from MPFHelper.GetTypeFullName. Subviews in
        /// DESIGNTIMEFORM, RUNTIMEFORM and PREVIEWFORM use it as the view to load, with the DESIGN
        /// or RUN command.
        /// </summary>
        [DataField]
        public string MPFBaseViewName { get; set; }

        /// <summary>
        /// The instance being filled in. Most methods throw or return early without it, and it is
        /// also part of the cache key "{id}CurrentOnlinePaymentType".
        /// </summary>
        [DataField]
        public Guid MultiPartFormInstanceID { get; set; }

        [DataField]
        public Guid? MultiPartFormPageItemID { get; set; }

        [DataField]
        public List<LayoutFieldConfiguration> Fields { get; set; }

        [DataField]
        public List<MultiPartFormPageItem> PageItems { get; set; }

        [DataField]
        public string Description { get; set; }

        /// <summary>
        /// Page to go back to. The Previous button is shown only when this is not null, and FINAL
        /// sets it to the page the user came from.
        /// </summary>
        [DataField]
        public Guid? PreviousStepID { get; set; }

        /// <summary>
        /// Page to move to. RUNTIMEFORM shows Next when this is not "null" and Last when it is
        /// "null", so on the final page the user is sent to FINAL instead of another page.
        /// </summary>
        [DataField]
        public Guid? NextStepID { get; set; }

        /// <summary>
        /// The agreement check box. FINAL and DONE both reset it to false, and Accept and
        /// AcceptAndPay add a validation error when it is not checked.
        /// </summary>
        [DataField]
        [NiceName("I verify that the information in this form is accurate and up to date.")]
        public bool Completed { get; set; }

        [DataField]
        public List<PickListItem> Breadcrumbs { get; set; }

        /// <summary>
        /// Set to true by FINAL when the form requires a signature. It shows the Signature Required
        /// box.
        /// </summary>
        [DataField]
        public bool RequireSignature { get; set; }

        /// <summary>
        /// Either "eSignature" or "Offline" from the radio group, or the form's fixed
        /// SignaturesAllowed value. "Offline" makes the completion actions treat the signer as
        /// offline.
        /// </summary>
        [DataField]
        public string SignatureChoice { get; set; }

        /// <summary>
        /// Default payment mode chosen by FINAL: "eCheck" when offered, else "Credit Card", else
        /// "Check".
        /// </summary>
        [DataField]
        public string PaymentChoice { get; set; }

        /// <summary>
        /// True when the form allows any signature type, which lets the user pick between
        /// eSignature and Offline. The completion actions read a missing value as true.
        /// </summary>
        [DataField]
        public bool ShowSignatureChoice { get; set; }

        /// <summary>
        /// True only when FINAL offers more than one payment type.
        /// </summary>
        [DataField]
        public bool ShowPaymentChoice { get; set; }

        [DataField]
        public string Signature { get; set; }

        /// <summary>
        /// Set to true by FINAL when PerformFinalCheck fails. FINALFORM then shows IncompleteText
        /// in place of the review, signature, payment and completion controls.
        /// </summary>
        [DataField]
        public bool NoneShallPass { get; set; }

        /// <summary>
        /// Holds the final-check messages joined with no separator, so each message needs its own
        /// markup or spacing.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string IncompleteText { get; set; }

        /// <summary>
        /// Success message from FINAL. When the instance has more than one signatory, an HTML list
        /// of their signing status is appended to it.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string CompleteText { get; set; }

        [DataField]
        [DoNotEncode]
        public string PayByCheckText { get; set; }

        /// <summary>
        /// Exactly one of MustClaim, AlreadyClaimed and AllowEdit is true for a logged-in person,
        /// and all three are false when nobody is logged in. Each reads ResponsiblePersonID through
        /// GetFromTransformObject. For example, no responsible person makes MustClaim true, another
        /// person's ID makes AlreadyClaimed true, and the caller's own ID makes AllowEdit true.
        /// </summary>
        [DataField]
        public bool MustClaim
        {
            get
            {
                var p = Person.App.GetLoggedInPerson();
                if (p != null)
                {
                    // A missing ResponsiblePersonID means nobody has taken the instance yet, so a
                    // logged-in caller must claim it first.
                    if (!GetFromTransformObject<Guid?>("ResponsiblePersonID").HasValue) return true;
                }
                return false;
            }
        }

        [DataField]
        public bool AlreadyClaimed
        {
            get
            {
                var p = Person.App.GetLoggedInPerson();
                if (p != null)
                {
                    var rpid = GetFromTransformObject<Guid?>("ResponsiblePersonID");
                    // The instance belongs to someone other than the caller.
                    if(rpid.HasValue && rpid.Value != p.PersonID)
                        return true;
                }
                return false;
            }
        }

        [DataField]
        public bool AllowEdit
        {
            get
            {
                var p = Person.App.GetLoggedInPerson();
                if (p != null)
                {
                    var rpid = GetFromTransformObject<Guid?>("ResponsiblePersonID");
                    // Only the responsible person may edit.
                    if (rpid.HasValue && rpid.Value == p.PersonID)
                        return true;
                }
                return false;
            }
        }

        [DataField]
        [NiceName("Email Address")]
        public string ActualEmailAddressTitle { get; set; }

        [DataField]
        [NiceName("Phone Number")]
        public string ActualPhoneNumberTitle { get; set; }

        [DataField]
        [NiceName("Mailing Address")]
        public string ActualAddressTitle { get; set; }

        [DataField]
        public string DonorProfileTitle { get; set; }

        [DataField]
        [NiceName("Save payment method for later?")]
        public bool SavePaymentMethodForLater { get; set; }

        [DataField]
        [NiceName("Nickname for payment method")]
        public string Nickname { get; set; }

        [DataField]
        public Address DefaultAddress { get; set; }

        /// <summary>
        /// The label embeds {{DefaultAddressTitle}}, which FINALFORM lists as a data field. FINAL
        /// resets this to false each time the form loads.
        /// </summary>
        [DataField]
        [NiceName("Use Default Address as Billing Address? ({{DefaultAddressTitle}})")]
        public bool UseDefaultAddress { get; set; }

        [DataField]
        [IsTextArea]
        public string BillingAddress { get; set; }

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
        /// Region choices depend on BillingCountryCode through a DynamicProperty pick list, so
        /// changing the country changes the regions offered.
        /// </summary>
        [DataField]
        [NiceName("Billing State")]
        [PicklistField(PicklistName = typeof(WorldRegionPickList),Mode = PicklistMode.DynamicProperty, DynamicPropertyName = "BillingCountryCode")]
        public string BillingRegion { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Billing Zip Code")]
        public string BillingPostalCode { get; set; }

        [DataField]
        [NiceName("Billing Address is the same as Mailing Address")]
        public bool BillingSameAsMailing { get; set; }

        [DataField]
        public bool DisableSavePaymentMethodForLater { get; set; }
        [DataField]
        public Guid? PaymentPlanPolicyID { get; set; }
        [DataField]
        public string PaymentPlanPolicyFeeNotePublic { get; set; }
        [DataField]
        public string AuthorizationCodes { get; set; }
        [DataField]
        public string Firstname { get; set; }
        [DataField]
        public string Lastname { get; set; }

        /// <summary>
        /// Loaded as the DONORPROFILEINFO subview inside FINALFORM whenever DonorProfileID has any
        /// value. It fetches the full donor profile, which DONORPROFILEINFOFORM renders through
        /// LoggedInDonorInformationTemplate.
        /// </summary>
        public StateConfiguration DonorProfileInfo
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DONORPROFILEINFO",
                    LayoutCommand = "DONORPROFILEINFOFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "GetFull"),
                    OperatingOnTypes = new List<Type>
                    {
                        typeof(DonorProfile),
                        typeof(DonorProfileJoin),
                        typeof(Address),
                        typeof(AddressJoin),
                        typeof(PhoneNumber),
                        typeof(PhoneNumberJoin),
                        typeof(EmailAddress)
                    }
                };
            }
        }

        /// <summary>
        /// Requires a selection and loads the instance through GetFullForNonRequest. ParameterMap
        /// pairs MultiPartFormInstanceID with the PrimaryKeyID parameter that the method takes.
        /// </summary>
        public StateConfiguration RuntimeWithClaim
        {
            get
            {
                return
                    new StateConfiguration
                    {
                        Command = "RUNTIMEWITHCLAIM",
                        LayoutCommand = "RUNTIMEWITHCLAIMFORM",
                        Selection = SelectionConfiguration.RequiredAndEnableOn(),
                        Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "GetFullForNonRequest"),
                        ParameterMapping = new ParameterMap("MultiPartFormInstanceID","PrimaryKeyID")
                    };
            }
        }


        /// <summary>
        /// Reached when Accept or AcceptAndPay succeed, because both set OnSuccessChangeToCommand
        /// to "DONE". The lambda returns p itself with a few values adjusted for the confirmation
        /// screen.
        /// </summary>
        public StateConfiguration Done
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DONE",
                    LayoutCommand = "DONEFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Clears the agreement box so the confirmation screen does not carry a
                        // checked state.
                        p["Completed"] = false;
                       
                        // With no fee, or no PaymentOptions in p, IsOfflinePayment and
                        // UnappliedAccountCredit are left untouched.
                        var hasFee = p.GetValueOr<bool>("HasFee", false);
                        if(hasFee)
                        {
                            var payShape = p.GetValueOr<PaymentOptionsShape>("PaymentOptions", null);
                            if(payShape != null)
                            {
                                // For example, mode "AuthorizeNet" with online type "Credit Card"
                                // gives false, with online type "Check" gives true, and mode
                                // "Offline" gives true.
                                if(payShape.PaymentMode == "AuthorizeNet")
                                {
                                    if (payShape.OnlinePaymentType == "Check")
                                        p["IsOfflinePayment"] = true;
                                    else
                                        p["IsOfflinePayment"] = false;
                                }
                                else
                                {
                                    p["IsOfflinePayment"] = true;
                                }
                                // Only when the shape had credit available is the amount actually
                                // applied exposed. A credit of 50 with 30 applied shows 30.
                                if (payShape.UnappliedAccountCredit > 0)
                                {
                                    p["UnappliedAccountCredit"] = payShape.CreditThatWasApplied;
                                }
                            }
                        }

                        return new List<object> { p };
                    })
                };
            }
        }

        /// <summary>
        /// Reached from Last through OnSuccessChangeToCommand. It checks that the instance can be
        /// finished, and then fills the signature, payment and help-cover values that FINALFORM
        /// shows.
        /// </summary>
        public StateConfiguration Final
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "FINAL",
                    LayoutCommand = "FINALFORM",
                    Label = LabelConfiguration.Html("<span style=\"font-color: blue;font-weight:bold;\">Final Page</span>"),
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var mpfID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        if (!mpfID.HasValue)
                            throw new Exception("A MultiPartFormInstanceID is required to use this form!");

                        // Clears the remembered online payment type. Without this, the
                        // CheckPaymentChoice reaction would skip recomputing fees when the first
                        // payment type reported matched one cached on an earlier visit.
                        HttpContext.Current.Cache.Remove(string.Format("{0}CurrentOnlinePaymentType", mpfID));

                        // Set before the checks so it is in p on every return path. The signatory
                        // list may be appended to it further down.
                        p["CompleteText"] = "The form has been submitted successfully! Click the Back button above to go back.";
                        // On failure the method returns right away with NoneShallPass set, so no
                        // signature, fee or payment values are computed for a form that cannot be
                        // completed.
                        var check = MultiPartFormInstance.App.PerformFinalCheck(mpfID.Value, false);
                        if (!check.WasSuccessful)
                        {
                            p["NoneShallPass"] = true;
                            p["IncompleteText"] = string.Join("", check.ExceptionsWarningsAndFatals.Select(x=>x.Message).ToList());
                            return new List<object> { p };
                        }

                        // A form someone else already finished returns with only AlreadyCompleted
                        // set. The remaining defaults at the end of the lambda are not applied on
                        // that path.
                        var instance = MultiPartFormInstance.App.GetFull(mpfID.Value);
                        if (!string.IsNullOrEmpty(instance.CompletedOn))
                        {
                            p["AlreadyCompleted"] = true;
                            return new List<object> { p };
                        }

                        var mpf = MultiPartForm.App.Get(instance.MultiPartFormID);
                        if(mpf.RequireSignature)
                        {
                            p["RequireSignature"] = true;
                            // A SignaturesAllowed value of "Any" or empty lets the user choose,
                            // starting on eSignature. Any other value, such as "Offline", becomes
                            // the fixed choice and hides the radio group.
                            if (mpf.SignaturesAllowed == "Any" || string.IsNullOrEmpty(mpf.SignaturesAllowed))
                            {
                                p["ShowSignatureChoice"] = true;
                                p["SignatureChoice"] = "eSignature";
                            }
                            else
                            {
                                p["ShowSignatureChoice"] = false;
                                p["SignatureChoice"] = mpf.SignaturesAllowed;
                            }

                            // The names feed the "You are logged in and signing as" text in
                            // FINALFORM.
                            var per = Person.App.GetLoggedInPerson();
                            p["LoggedInFirstname"] = per.Firstname;
                            p["LoggedInLastname"] = per.Lastname;


                            var mpfInstancePerson = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID(mpfID.Value, per.PersonID);
                            var finalChecks = MultiPartFormInstance.App.CheckIfHasRequiredSignaturesAndAllCompleted(mpfID.Value);
                            // Sorts by SignatureDate descending and then by SearchName, so the
                            // list order depends on those two values.
                            var allPersons = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceID(mpfID.Value).OrderByDescending(x => x.SignatureDate).ThenBy(x => x.SearchName);
                            // The signatory notice is built only when more than one person is
                            // joined to the instance. A single signer sees just the success text.
                            if (allPersons.Count() > 1)
                            {
                                var signedOfflineString = "<br /><br /><span class='icon-exclamation-circle' style='font-size: 18px; color: red;'></span> Contract will be fully completed once all signatures are collected.<br><strong>Please Be Aware:</strong> Each person listed below may view all <strong>RESPONSES</strong> and <strong>FINANCIAL DATA</strong> on the contract. <br><em>If any of these persons should NOT have this access, please contact the school immediately.</em><br><br>";
                                // The heading depends on whether all required signatures are in
                                // and all parts are complete.
                                if (!finalChecks)
                                    signedOfflineString += "<strong>Waiting on signatures from:</strong><br />";
                                else
                                    signedOfflineString += "<strong>Signatories to this contract:</strong>";

                                bool isOffline = false;
                                foreach (var s in allPersons)
                                {
                                    // Each row's offline flag is read per person, and a missing
                                    // value counts as not offline.
                                    isOffline = s.IsOffline.GetValueOrDefault();
                                    // Names are HTML-encoded because the text is rendered as
                                    // markup. Signed rows show either the offline verification
                                    // date or the e-signature date.
                                    if (s.IsSignedOrVerified)
                                        signedOfflineString += string.Format("<em>{0}</em>{1}<br />", HttpUtility.HtmlEncode(s.SearchName), isOffline ? " (signed offline, verified " + s.VerificationDate + ") - Completed" : " (e-signed " + s.eSignatureDate + ") - Completed");
                                    else
                                    {
                                        // Unsigned rows for other people say how they must sign.
                                        // The caller's own unsigned row appears only when they
                                        // sign offline, and an unsigned online caller gets no row.
                                        if (s.MultiPartFormInstanceJoinPersonID != mpfInstancePerson.MultiPartFormInstanceJoinPersonID)
                                            signedOfflineString += string.Format("<em>{0}</em>{1}<br />", HttpUtility.HtmlEncode(s.SearchName), isOffline ? " (they must print and sign)" : " (they must log in to portal to e-sign)");
                                        else if (s.MultiPartFormInstanceJoinPersonID == mpfInstancePerson.MultiPartFormInstanceJoinPersonID && isOffline)
                                            signedOfflineString += string.Format("<em>{0}</em> (please print and sign)<br />", HttpUtility.HtmlEncode(s.SearchName));
                                    }

                                }

                                p["CompleteText"] += signedOfflineString + "<br />";
                            }

                        }

                        // Fees are computed fresh from the instance. The second argument is passed
                        // as true.
                        var feeStruct = MultiPartFormInstance.App.GetFeeStructure(mpfID.Value, true);


                        // Payment is required either when something is due now or when a payment
                        // plan policy exists. For example, a GrandTotalAmount of 0 with a policy
                        // still sets HasFee.
                        if (feeStruct != null && (feeStruct.GrandTotalAmount > 0 || feeStruct.PaymentPlanPolicy != null))
                        {

                            p["PayByCheckText"] = ClientSettingBase<string, PaymentCheckText>.GetValue();
                            p["FeeStructure"] = feeStruct;
                            p["HasFee"] = true;


                            var paymentList = new List<PickListItem>();
                            string defaultPaymentMode = "";
                            // Online options are offered only when the Authorize.Net configuration
                            // is present. Each online type also needs both the global switch and
                            // the form's PaymentsAllowed value to permit it.
                            if (AuthNetConfig.HasAuthorizeNET)
                            {
                                bool canOnline = false;
                                

                                if (AuthNetConfig.AllowCreditCards)
                                {
                                    if (mpf.PaymentsAllowed == "Credit Card" || mpf.PaymentsAllowed == "Any" || mpf.PaymentsAllowed == "Credit Card or Offline Check" || mpf.PaymentsAllowed == "AnyOnline")
                                    {
                                        paymentList.Add(new PickListItem("Credit Card", "Credit Card"));
                                        defaultPaymentMode = "Credit Card";
                                        canOnline = true;
                                    }
                                       
                                }

                                if(AuthNetConfig.AllowEChecks)
                                {
                                    if (mpf.PaymentsAllowed == "eCheck" || mpf.PaymentsAllowed == "Any" || mpf.PaymentsAllowed == "eCheck of Offline Check" || mpf.PaymentsAllowed == "AnyOnline")
                                    {
                                        var eCheck = new PickListItem("eCheck", "eCheck");
                                        // An eCheck goes to the front of the list. For example,
                                        // with both online types allowed and PaymentsAllowed
                                        // "Any", the list ends as eCheck, Credit Card, Saved
                                        // Payment Method, Offline Payment, with "eCheck" as the
                                        // default.
                                        if (paymentList.Count == 0)
                                            paymentList.Add(eCheck);
                                        else
                                            paymentList.Insert(0, eCheck);

                                        // Preselects a checking account whenever eCheck is
                                        // offered.
                                        p["eCheckTypeOfAccount"] = "Checking";
                                        defaultPaymentMode = "eCheck";
                                        canOnline = true;
                                    }
                                }
                                // "Saved Payment Method" is offered only alongside at least one
                                // online type.
                                if (canOnline)
                                    paymentList.Add(new PickListItem("Saved Payment Method", "Saved Payment Method"));
                            }

                            // The offline option is added when nothing else was offered, so the
                            // list is never empty. For example, PaymentsAllowed "Credit Card" with
                            // cards switched off yields only "Offline Payment", with default
                            // "Check" and ShowPaymentChoice false.
                            if (paymentList.Count == 0 || mpf.PaymentsAllowed == "Check" || mpf.PaymentsAllowed == "Any" || mpf.PaymentsAllowed == "eCheck of Offline Check" || mpf.PaymentsAllowed == "Credit Card or Offline Check")
                            {
                                paymentList.Add(new PickListItem("Offline Payment", "Check"));
                                if(string.IsNullOrEmpty(defaultPaymentMode))
                                    defaultPaymentMode = "Check";
                            }

                            p["PaymentChoice"] = defaultPaymentMode;
                            p["ShowPaymentChoice"] = paymentList.Count > 1;
                            p["PaymentTypesAvailable"] = paymentList;



                            // Because && binds tighter than ||, this reads as ShowHelpUsCoverCosts
                            // and (PaymentsAllowed is not "Check", or "Any" with an online type
                            // enabled). For example, "Check" gives false, while "Credit Card"
                            // gives true whatever the online switches are.
                            if (mpf.ShowHelpUsCoverCosts && (mpf.PaymentsAllowed != "Check" || mpf.PaymentsAllowed == "Any" && (AuthNetConfig.AllowCreditCards || AuthNetConfig.AllowEChecks)))
                            {
                                p["ShowHelpUsCover"] = true;
                                var templateID = ClientSettingBase<Guid?, MultiPartFormHelpUsCoverTemplateID>.GetValue();
                                var helpUsCoverCostsPercentage = ClientSettingBase<decimal, MultiPartFormHelpUsCoverPercentage>.GetValue();
                                // A missing template setting or a missing template falls back to
                                // the fixed default sentence.
                                var template = templateID == null ? null : Template.App.Get(templateID.Value);
                                var templateText = template == null ? "Help us cover costs by donating an additional amount." : template.TemplateText;
                                p["HelpUsCoverCostsTemplateText"] = templateText;
                                p["HelpUsCoverCostsPercentage"] = helpUsCoverCostsPercentage;
                            }

                                

                        }
                        // Records the page the user came from as PreviousStepID. It is a FINALFORM
                        // data field alongside the BACK toolbar action.
                        p["PreviousStepID"] = p["MultiPartFormPageID"];
                        p["Completed"] = false;
                        // The billing address choice starts unchecked on each load.
                        p["UseDefaultAddress"] = false;

                        return new List<object> { p };
                    })
                };
            }
        }

        /// <summary>
        /// A page item view answers DESIGN and RUN. Here both return no data, and their forms show
        /// "No fields to display".
        /// </summary>
        public StateConfiguration Design
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DESIGN",
                    LayoutCommand = "DESIGNFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        return null;
                    })
                };
            }
        }

        public StateConfiguration DesignTime
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "DESIGNTIME",
                    LayoutCommand = "DESIGNTIMEFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        // Without a base ID, an object with an empty Title comes back, so
                        // DESIGNTIMEFORM's Title-guarded heading stays hidden.
                        var mpfBaseID = p.GetValueOr<Guid?>("MPFBaseID", null);
                        if (!mpfBaseID.HasValue) return new { Title = "" };
                        var fields = new ParameterDictionary();
                        var baseType = MPFHelper.GetType(mpfBaseID.Value);
                            
                        fields["MPFBaseID"] = mpfBaseID;
                        fields["Title"] = baseType.Title;
                        // The view name stored here is what DESIGNTIMEFORM loads as the DESIGN
                        // subview, bound to DesignFields.
                        fields["MPFBaseViewName"] = MPFHelper.GetTypeFullName(mpfBaseID.Value);
                        fields["MultiPartFormPageItemID"] = p.GetValueOr<Guid?>("MultiPartFormPageItemID", null);
                        fields["MultiPartFormPageID"] = p.GetValueOr<Guid?>("MultiPartFormPageID", null);
                        
                        return new List<object> { fields };
                    })
                };
            }
        }
        
        public StateConfiguration Run
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "RUN",
                    LayoutCommand = "RUNFORM",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        return null;
                    })
                };
            }
        }

        /// <summary>
        /// Loads one page of an instance as a step with its page items. It auto-selects the first
        /// row and opens inline.
        /// </summary>
        public StateConfiguration RunTime
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "RUNTIME",
                    LayoutCommand = "RUNTIMEFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Inline,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var mpfID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        if (!mpfID.HasValue)
                        {
                            // Without an instance there is nothing to load, so no data is returned
                            // and no exception is raised.
                            return null;
                        }

                        var mpfPageID = p.GetValueOr<Guid?>("MultiPartFormPageID", null);

                        if (!mpfPageID.HasValue)
                        {
                            // With no page given, the instance's first page is used. The exception
                            // below is raised only when even that cannot be found.
                            var firstPage = MultiPartFormInstance.App.GetFirstPage(mpfID.Value);
                            if (firstPage != null)
                                mpfPageID = firstPage.MultiPartFormPageID;
                        }

                        if (!mpfPageID.HasValue)
                            throw new Exception("A MultiPartFormPageID was not provided!");

                        // Returns the page as a step. RUNTIMEFORM binds its PageItems,
                        // Breadcrumbs, NextStepID and PreviousStepID.
                        var pageItems = MultiPartFormPage.App.GetAsStep(mpfID.Value, mpfPageID.Value);

                        if (pageItems.PageItems != null)
                        {
                            foreach (var item in pageItems.PageItems)
                            {
                                // Each item is stamped with the instance ID, so its RUN subview
                                // and later saves know which instance they belong to.
                                item.MultiPartFormInstanceID = mpfID.Value;
                            }
                        }

                        return pageItems;

                    })
                };
            }
        }

        /// <summary>
        /// Checks the form ID, a different key from the instance ID that other states use, and
        /// throws without it. Otherwise it returns no data.
        /// </summary>
        public StateConfiguration Preview
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "PREVIEW",
                    LayoutCommand = "PREVIEWFORM",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.Inline,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var mpfID = p.GetValueOr<Guid?>("MultiPartFormID", null);
                        if (!mpfID.HasValue)
                        {
                            throw new Exception("A MultiPartFormID was not provided!");
                        }

                        return null;
                    })

                };
            }
        }

        public ActionConfiguration Close { get { return ActionLibrary.Close("Close", "Cancel"); } }

        /// <summary>
        /// Completes a form that has no fee. All database changes run in one read-committed
        /// TransactionScope, and disposing the scope without calling Complete rolls them back. The
        /// completion alert, signatory signing and report storage run after that scope closes.
        /// </summary>
        public ActionConfiguration Accept
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "ACCEPT",
                    ResetDirty = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Complete", "tw-icon-saveandnext"),
                    OnSuccessChangeToCommand = "DONE",
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>
                    {
                        typeof(MultiPartFormRequest)
                    },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {

                        var check = ValidationResultCollection.Success;
                        Guid? mpfInstanceID = null;
                        var instanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        var sig = p.GetValueOr<string>("Signature", null);
                        // The signature date is taken in client time before any work. It may be
                        // blanked later for an offline responsible signer.
                        var sigDate = ClientSettingsHelper.ClientNow().ToProperString();
                        bool isOfflineSort = false;
                        using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                        {
                            if (!instanceID.HasValue)
                                throw new Exception("A MultiPartFormInstanceID was not provided!!  I cannot proceed, please contact Tech Support.");

                            var instance = MultiPartFormInstance.App.Get(instanceID.Value);
                            // A form already finished by another user returns a message without
                            // changing anything. Leaving the using block without Complete commits
                            // nothing.
                            if (!string.IsNullOrEmpty(instance.CompletedOn))
                            {
                                check.Message = "The form was already completed by someone else successfully.";
                                return check;
                            }

                            var person = Person.App.GetLoggedInPerson();

                            // A missing ShowSignatureChoice counts as true, so a request without
                            // it still enforces the eSignature rule.
                            var showSigChoice = p.GetValueOr<bool>("ShowSignatureChoice", true);
                            var sigChoice = p.GetValueOr<string>("SignatureChoice", null);
                            if (showSigChoice && sigChoice == "eSignature")
                            {
                                // An empty eSignature adds an error but does not return. The
                                // update below still runs, but the failed check then skips the
                                // final check and completion, and the scope is not committed.
                                if (string.IsNullOrEmpty(sig))
                                    check.AddResult("Signature", "A signature must be provided to complete the form");
                            }

                            var mpf = MultiPartForm.App.Get(instance.MultiPartFormID);

                            var loggedInPersonName = string.Format("{0} {1}", person.Firstname, person.Lastname);
                            // Names are compared lower-cased after joining first and last name
                            // with a single space. For example, "Ann Lee" matches "ann lee", but
                            // not "Ann  Lee" or "A. Lee".
                            var loggedInName = loggedInPersonName.ToLower();
                            var sigName = sig != null ? sig.ToLower() : "";

                            var confirmedWarning = p.GetValueOr<bool?>("Confirmed", null);
                            // The warning is raised only on the first submit, while Confirmed is
                            // absent, and only when an eSignature is actually in play. It asks the
                            // client for confirmation and returns before any database change.
                            if (!confirmedWarning.HasValue && loggedInName != sigName && (mpf.RequireSignature && mpf.SignaturesAllowed == "eSignature" || (showSigChoice && sigChoice== "eSignature")))
                            {
                                check = check + new ValidationResult
                                {
                                    ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning, 
                                    ReturnAnyConfirmationResult = true, 
                                    Message = "You're logged in as '" + loggedInPersonName + "' but your eSignature reads '" + sig + "'. If you're logged in to the wrong account (e.g., your spouse's account) please have them sign instead. If you want to proceed anyway with a MISMATCHED signature, hit 'Cancel'. To make a correction instead, click 'OK'."

                                };
                                return check;
                            }

                            // Per the message, OK sends Confirmed as true, and that stops with a
                            // request to correct the signature. Confirmed false goes on with the
                            // mismatched signature.
                            if (confirmedWarning == true)
                            {
                                check.AddResult("eSignature", "Please correct the eSignature.");
                                return check;
                            }

                            var completed = p.GetValueOr<bool>("Completed", false);
                            if (!completed)
                            {
                                check.AddResult("Completed", "Please check the Agree checkbox!");
                            }

                            // Offline handling applies when the user picked Offline or the form
                            // only allows offline signatures.
                            isOfflineSort = sigChoice == "Offline" || mpf.SignaturesAllowed == "Offline";

                            if (isOfflineSort)
                            {
                                // Makes sure the caller is a signatory on the instance, then flags
                                // their join row as offline.
                                check += MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryByMultiPartFormInstanceIDAndPersonID(instanceID.Value, person.PersonID);
                                var p2i = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID(instanceID.Value, person.PersonID);
                                p2i.IsOffline = isOfflineSort;
                                check += MultiPartFormInstanceJoinPerson.App.Update(p2i);

                                LeadContract.Full contract = LeadContract.App.GetByMultiPartFormInstanceID(instanceID.Value).FirstOrDefault();

                                // Only the contract's responsible person gets the placeholder
                                // signature "First Last will Sign Offline" with an empty date.
                                // Other offline signers keep whatever they typed.
                                if (contract != null && person.PersonID == contract.ResponsiblePersonID)
                                {
                                    sig = string.Format("{0} will Sign Offline", person.Firstname + " " + person.Lastname);
                                    sigDate = "";
                                }
                            }

                            instance.Signature = sig;

                            // SignatureDate is written only when there is a signature, so an
                            // offline signer with no typed signature leaves it unchanged.
                            if (!string.IsNullOrEmpty(instance.Signature))
                            {
                                instance.SignatureDate = sigDate;
                            }

                            check += MultiPartFormInstance.App.Update(instance);

                            // Each later step runs only while every earlier result succeeded:
                            // update, then the final check with true, then Complete with client
                            // time and the offline flag.
                            if (check.WasSuccessful)
                            {

                                check += MultiPartFormInstance.App.PerformFinalCheck(instanceID.Value, true);

                            
                               
                            }

                            if (check.WasSuccessful)
                            {
                                check += MultiPartFormInstance.App.Complete(instanceID.Value, sig, ClientSettingsHelper.ClientNow(), isOfflineSort);

                            }

                            // Kept outside the scope so the steps after the transaction know which
                            // instance was completed.
                            mpfInstanceID = instanceID; 


                            if (check.WasSuccessful)
                                scope.Complete();
                        }

                        // The alert is sent only after the commit. Its failure is logged, and a
                        // failure of the logging itself is swallowed, so neither affects the
                        // returned result.
                        if (check.WasSuccessful && mpfInstanceID.HasValue)
                        {
                            try { MultiPartForm.App.SendCompletionAlert(mpfInstanceID.Value); } catch (Exception ex) { try { SystemLog.App.Quick("Unable to send alert: " + ex.Message, ex.StackTrace); } catch { } }
                        }


                        // Runs after the commit, so a failure here adds to the returned check but
                        // does not undo the completion.
                        if (mpfInstanceID.HasValue && mpfInstanceID.Value != Guid.Empty && check.WasSuccessful)
                        {
                            LeadContract.Full contract = LeadContract.App.GetByMultiPartFormInstanceID(mpfInstanceID.Value).FirstOrDefault();
                            LeadApplication.Full application = LeadApplication.App.GetByMultiPartFormInstanceID(mpfInstanceID.Value).FirstOrDefault();


                            // A contract takes precedence over an application. When neither is
                            // linked, the generic instance report below is stored instead.
                            if (contract != null || application != null)
                            {
                                Lead.Full lead = new Lead.Full();
                                System.Collections.Generic.Dictionary<string, string> Params = new System.Collections.Generic.Dictionary<string, string>();
                                ParameterDictionary reportParams = new ParameterDictionary();
                                String reportType = typeof(MultiPartFormsReport).GetFullName();
                                reportParams["ReportType"] = reportType;
                                if (contract != null)
                                {
                                    lead = Lead.App.GetFull(contract.LeadID);
                                    Params["LeadID"] = contract.LeadID.ToString();
                                    Params["LeadContractID"] = contract.LeadContractID.ToString();
                                    Params["MultiPartFormID"] = contract.MultiPartFormID.ToString();
                                    Params["MultiPartFormInstanceID"] = contract.MultiPartFormInstanceID.ToString();
                                    reportParams["MultiPartFormInstanceID"] = contract.MultiPartFormInstanceID;
                                    if (!string.IsNullOrEmpty(sig))
                                    {
                                        // Records the signature against the contract's responsible
                                        // person with the same date and offline flag used above.
                                        // For the offline placeholder case, that date is empty.
                                        check += MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryAndSign(mpfInstanceID.Value, contract.ResponsiblePersonID.Value, sig, sigDate, isOfflineSort);
                                    }
                                }
                                else
                                {
                                    lead = Lead.App.GetFull(application.LeadID);
                                    Params["LeadID"] = application.LeadID.ToString();
                                    Params["LeadApplicationID"] = application.LeadApplicationID.ToString();
                                    Params["MultiPartFormID"] = application.MultiPartFormID.ToString();
                                    Params["MultiPartFormInstanceID"] = application.MultiPartFormInstanceID.ToString();
                                    reportParams["MultiPartFormInstanceID"] = application.MultiPartFormInstanceID;

                                }

                                // Title and filename use server time. For example, Ann Lee with
                                // SuperTermTitle "Fall Term" gives "Ann Lee Fall Term Enrollment
                                // Contract - <date> <time>" and a filename with all spaces removed
                                // before MakeValidFileName.
                                var title = String.Concat(lead.Firstname, " ", lead.Lastname, " ", lead.SuperTermTitle, " ", (contract != null ? "Enrollment Contract" : "Application"), " - ", System.DateTime.Now.ToShortDateString(), " ", System.DateTime.Now.ToShortTimeString());
                                var filename = String.Concat(lead.Firstname, lead.Lastname, lead.SuperTermTitle, (contract != null ? "EnrollmentContract" : "Application"), "-", System.DateTime.Now.ToShortDateString(), "_", System.DateTime.Now.ToShortTimeString());
                                filename = FileHelper.MakeValidFileName(filename.Replace(" ", string.Empty));
                                // The report may be null, and then no document is written and
                                // check is left as is.
                                DevExpressReportWrapper MPFInstanceReport = DevExpressReportHelper.SetupAndPrepareReportForRun(reportType, reportParams);
                                if (MPFInstanceReport != null)
                                {
                                    MPFInstanceReport.DocumentMetaDataReportType = contract != null ? "LEADCONTRACTREPORT" : "LEADAPPLICATIONREPORT";
                                    MPFInstanceReport.CreateDocument();
                                    // Stores the generated report among the lead's documents with
                                    // the Params keys attached.
                                    check += DevExpressReportHelper.WriteReportToDocuments(MPFInstanceReport, "LEADREPORT", title, filename, Params);
                                }
                            }
                            else
                            {
                                var mpfinstance = MultiPartFormInstance.App.Get(mpfInstanceID.Value);
                                var mpf = MultiPartForm.App.GetFull(mpfinstance.MultiPartFormID);
                                System.Collections.Generic.Dictionary<string, string> Params = new System.Collections.Generic.Dictionary<string, string>();
                                ParameterDictionary reportParams = new ParameterDictionary();
                                String reportType = typeof(MultiPartFormsReport).GetFullName();
                                reportParams["ReportType"] = reportType;
                                Params["MultiPartFormID"] = mpfinstance.MultiPartFormID.ToString();
                                Params["MultiPartFormInstanceID"] = mpfinstance.MultiPartFormInstanceID.ToString();

                                if (mpf != null)
                                {
                                    Params["MultiPartFormTitle"] = mpf.Title;
                                    Params["SystemClassID"] = mpf.SystemClassID.ToString();
                                    
                                }
                                reportParams["MultiPartFormInstanceID"] = mpfinstance.MultiPartFormInstanceID;

                                // The title falls back to "MultiPageFormInstance" when the form
                                // cannot be loaded. The " for <system class>" part is added only
                                // when it can.
                                var title = String.Concat(mpfinstance.MultiPartFormInstanceID, " - ", (mpf != null ? mpf.Title : "MultiPageFormInstance"), (mpf != null ? (" for " + mpf.SystemClassTitle) : ""), " - ", System.DateTime.Now.ToShortDateString(), " ", System.DateTime.Now.ToShortTimeString());
                                var filename = String.Concat(mpfinstance.MultiPartFormInstanceID, (mpf != null ? mpf.Title : "MultiPageFormInstance"), (mpf != null ? "For" + mpf.SystemClassTitle : ""), "-", System.DateTime.Now.ToShortDateString(), "_", System.DateTime.Now.ToShortTimeString());
                                filename = FileHelper.MakeValidFileName(filename.Replace(" ", string.Empty));
                                DevExpressReportWrapper MPFInstanceReport = DevExpressReportHelper.SetupAndPrepareReportForRun(reportType, reportParams);

                                if (MPFInstanceReport != null)
                                {
                                    // For example, SystemClassTitle "Student Record" gives
                                    // "STUDENTRECORDMPFREPORT". An empty title or a missing form
                                    // gives "MPFINSTANCEREPORT".
                                    MPFInstanceReport.DocumentMetaDataReportType = mpf != null ? (!String.IsNullOrEmpty(mpf.SystemClassTitle) ? mpf.SystemClassTitle.Replace(" ", String.Empty).ToUpper() + "MPFREPORT" : "MPFINSTANCEREPORT") : "MPFINSTANCEREPORT";
                                    MPFInstanceReport.CreateDocument();
                                    check += DevExpressReportHelper.WriteReportToDocuments(MPFInstanceReport, "MULTIPAGEFORMREPORT", title, filename, Params);
                                }
                            }
                        }

                        // Clears the remembered payment type so a new visit to FINAL starts fresh.
                        if (check.WasSuccessful) HttpContext.Current.Cache.Remove(string.Format("{0}CurrentOnlinePaymentType", mpfInstanceID));

                        return check;

                    })
                };
            }
        }

        /// <summary>
        /// The Save getter builds a new ActionConfiguration on every access, so changing the
        /// command, close flag and label here does not alter the Save button.
        /// </summary>
        public ActionConfiguration SaveAndClose
        {
            get
            {
                var action = Save;
                action.Command = "SAVEANDCLOSE";
                action.Close = true;
                action.Label = LabelConfiguration.TextAndIcon("Save and back to all forms", "tw-icon-close");
                return action;
            }
        }

        /// <summary>
        /// Completes a form that requires payment, reporting progress 0 and then 1 through
        /// MPFHelper while the client polls. AuthorizationCodes is copied back into the view on
        /// return.
        /// </summary>
        public ActionConfiguration AcceptAndPay
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "ACCEPTANDPAY",
                    ResetDirty = true,
                    OperatingOnTypes = new List<Type>
                    {
                        typeof(MultiPartFormRequest)
                    },
                    CausesDataChange = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Proceed and Complete", "tw-icon-saveandnext"),
                    OnSuccessChangeToCommand = "DONE",
                    PollDuring = true,
                    ApplyParametersOnReturn = new List<string>{ "AuthorizationCodes"},
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var check = ValidationResultCollection.Success;
                        MPFHelper.PutProgress(0);

                        var mpfID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        if (!mpfID.HasValue)
                            throw new Exception("A MultiPartFormInstanceID was not provided!!  I cannot proceed, please contact Tech Support.");

                        // The already-completed check and the signature checks run before any
                        // transaction. The scope is opened only once payment options validate.
                        var instance = MultiPartFormInstance.App.Get(mpfID.Value);
                        if (!string.IsNullOrEmpty(instance.CompletedOn))
                        {
                            check.Message = "The form was already completed by someone else successfully.";
                            return check;
                        }

                        var person = Person.App.GetLoggedInPerson();

                        // The signature rules are the same as in Accept: an empty eSignature is an
                        // error, a name mismatch asks for confirmation, and Confirmed true asks
                        // for a correction.
                        var showSigChoice = p.GetValueOr<bool>("ShowSignatureChoice", true);
                        var sigChoice = p.GetValueOr<string>("SignatureChoice", null);
                        var sig = p.GetValueOr<string>("Signature", null);
                        if (showSigChoice && sigChoice == "eSignature")
                        {
                            if (string.IsNullOrEmpty(sig))
                                check.AddResult("Signature", "A signature must be provided to complete the form");
                        }

                        var mpf = MultiPartForm.App.Get(instance.MultiPartFormID);

                        var loggedInPersonName = string.Format("{0} {1}", person.Firstname, person.Lastname);
                        var loggedInName = loggedInPersonName.ToLower();
                        var sigName = sig != null ? sig.ToLower() : "";

                        var confirmedWarning = p.GetValueOr<bool?>("Confirmed", null);
                        if (!confirmedWarning.HasValue && loggedInName != sigName && (mpf.RequireSignature && mpf.SignaturesAllowed == "eSignature" || (showSigChoice && sigChoice == "eSignature")))
                        {
                            check = check + new ValidationResult
                            {
                                ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Warning,
                                ReturnAnyConfirmationResult = true,
                                Message = "You're logged in as '" + loggedInPersonName + "' but your eSignature reads '" + sig + "'. If you're logged in to the wrong account (e.g., your spouse's account) please have them sign instead. If you want to proceed anyway with a MISMATCHED signature, hit 'Cancel'. To make a correction instead, click 'OK'."

                            };
                            return check;
                        }

                        if (confirmedWarning == true)
                        {
                            check.AddResult("eSignature", "Please correct the eSignature.");
                            return check;
                        }

                        var completed = p.GetValueOr<bool>("Completed", false);
                        if (!completed)
                        {
                            check.AddResult("Completed", "Please check the Agree checkbox!");
                        }
                        else
                        {
                            // Payment options come from the PaymentOptions subview. Without them
                            // the request stops with an error that has no field key.
                            var payOptions = p.GetValueOr<PaymentOptionsShape>("PaymentOptions", null);
                            if (payOptions == null)
                            {
                                check.AddResult("", "No Payment Options Found");
                                return check;
                            }
                            // Validate runs with SavePaymentMethodForLater switched off. The
                            // user's choice is then restored, so the payment call still sees it.
                            var saveForLater = payOptions.SavePaymentMethodForLater;
                            if (saveForLater)
                                payOptions.SavePaymentMethodForLater = false;

                            //This payShape should just be going to an offline payment
                            if (payOptions.OnlinePaymentType == "Check")
                                payOptions.PaymentMode = "Offline";

                            check += payOptions.Validate();
                            payOptions.SavePaymentMethodForLater = saveForLater;

                            if (check.WasSuccessful)
                            {
                                // The online type is used for mode "AuthorizeNet", and the offline
                                // type otherwise. For example, a rewritten "Check" has mode
                                // "Offline", so OfflinePaymentType is read.
                                var paymentType = payOptions.PaymentMode == "AuthorizeNet" ? payOptions.OnlinePaymentType : payOptions.OfflinePaymentType;

                                if (string.IsNullOrEmpty(paymentType))
                                {
                                    check.AddResult("PaymentChoice", "Please choose a payment method.");
                                }
                                else
                                {

                                    using (TransactionScope scope = TransactionHelper.NewReadCommitted())
                                    {

                                        if (payOptions.OnlinePaymentType == "Check")
                                            payOptions.PaymentMode = "Offline";

                                        instance.Signature = sig;
                                        // Unlike Accept, the date is stamped here, before the
                                        // offline placeholder may replace the signature. The
                                        // placeholder therefore keeps a date.
                                        if (!string.IsNullOrEmpty(instance.Signature)) instance.SignatureDate = ClientSettingsHelper.ClientNow().ToProperString();

                                        bool isOfflineSort = sigChoice == "Offline" || mpf.SignaturesAllowed == "Offline";

                                        if (isOfflineSort)
                                        {
                                            check += MultiPartFormInstanceJoinPerson.App.ReconcileSignatoryByMultiPartFormInstanceIDAndPersonID(mpfID.Value, person.PersonID);
                                            var p2i = MultiPartFormInstanceJoinPerson.App.GetByMultiPartFormInstanceIDAndPersonID(mpfID.Value, person.PersonID);
                                            p2i.IsOffline = isOfflineSort;
                                            check += MultiPartFormInstanceJoinPerson.App.Update(p2i);

                                            LeadContract.Full contract = LeadContract.App.GetByMultiPartFormInstanceID(mpfID.Value).FirstOrDefault();

                                            if (contract != null && person.PersonID == contract.ResponsiblePersonID)
                                            {
                                                // Only the stored signature becomes the placeholder.
                                                // The sig passed to the completion call below is
                                                // still what the user typed.
                                                instance.Signature = string.Format("{0} will Sign Offline", person.Firstname + " " + person.Lastname);
                                            }
                                        }

                                        // Each step depends on the previous one succeeding:
                                        // update, then the final check, then payment and
                                        // completion.
                                        check += MultiPartFormInstance.App.Update(instance);

                                        if (check.WasSuccessful)
                                        {
                                            check += MultiPartFormInstance.App.PerformFinalCheck(mpfID.Value, true);

                                            if (check.WasSuccessful)
                                            {
                                                MPFHelper.PutProgress(1);
                                                var donateExtraForFees = p.GetValueOr<bool>("IWantToHelpCoverCosts", false);
                                                var amountToDonate = p.GetValueOr<decimal?>("AmountToDonate", null);
                                                var givingName = p.GetValueOr<string>("GivingName", null);
                                                var donorProfileID = p.GetValueOr<Guid?>("DonorProfileID", null);
                                                // A client setting picks between CompleteWithPayment
                                                // and CompleteWithPaymentPreTM. Both receive the
                                                // same values.
                                                var newTuitionManagment = ClientSettingBase<bool, EnableTuitionManagement>.GetValue();
                                                if (newTuitionManagment)
                                                    check += MultiPartFormInstance.App.CompleteWithPayment(mpfID.Value, sig, payOptions, donateExtraForFees, givingName, amountToDonate, donorProfileID, person.PersonID, isOfflineSort);
                                                else
                                                {
                                                    check += MultiPartFormInstance.App.CompleteWithPaymentPreTM(
                                                   instanceID: mpfID.Value,
                                                   signature: sig,
                                                   payShape: payOptions,
                                                   donateExtraForFees: donateExtraForFees,
                                                   givingName: givingName,
                                                   amountToDonate: amountToDonate,
                                                   donorProfileID: donorProfileID,
                                                   postedBy: person.PersonID,
                                                   isOfflineSignature: isOfflineSort);
                                                }
                                            if (check.WasSuccessful)
                                            {
                                                // The alert includes the payment type and is sent
                                                // inside the transaction. A failure is logged and
                                                // does not change the result.
                                                try { MultiPartForm.App.SendCompletionAlert(mpfID.Value, paymentType); } catch (Exception ex) { try { SystemLog.App.Quick("Unable to send alert: " + ex.Message, ex.StackTrace); } catch { } }
                                            }
                                        }
                                        }

                                        // Commits the signature, completion and payment records
                                        // only when every step succeeded.
                                        if (check.WasSuccessful)
                                        {
                                            scope.Complete();
                                        }
                                            
                                    }

                           

                                }
                            }
                        }

                        if (check.WasSuccessful) HttpContext.Current.Cache.Remove(string.Format("{0}CurrentOnlinePaymentType", mpfID));

                        return check;
                    })
                };
            }
        }
        
        /// <summary>
        /// Saves every page item with both flags true, then tells the client which page to show
        /// next. Refresh and ApplyParametersToStoreOnReturn make that page ID the stored
        /// MultiPartFormPageID.
        /// </summary>
        public ActionConfiguration Next
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "NEXT",
                    Label = LabelConfiguration.TextAndIcon("<span class=\"tw-mpf-runtime-next\">Save progress and go to next step</span>", "tw-icon-chevron-right"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Refresh = true,
                    ApplyParametersToStoreOnReturn = new List<string> { "MultiPartFormPageID" },
                    ResetDirty = true,
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var check = ValidationResultCollection.Success;
                        
                        var file = p.GetPostedFile();

                        var instanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        if (!instanceID.HasValue) throw new Exception("A MultiPartFormInstanceID is required but was not supplied!");

                        var pageID = p.GetValueOr<Guid?>("MultiPartFormPageID", null);

                        var items = p.GetValueOr<List<MultiPartFormPageItem.Full>>("PageItems", null);
                        if (items != null)
                        {
                            // The loop does not stop at a failing item, so the results for all
                            // items are gathered before the check below.
                            foreach (var item in items)
                            {
                                check += MultiPartFormInstanceData.App.QuickSaveFromUI(instanceID.Value, item, p, true, true);
                            }
                        }

                        // Any failed item keeps the user on the current page, because no page ID
                        // is returned.
                        if (!check.WasSuccessful) return check;

                        //all good, do the next!
                        var nextStepPageID = p.GetValueOr<Guid?>("NextStepID", null);
                        var data = new ParameterDictionary();
                        data["MultiPartFormPageID"] = nextStepPageID;
                        check.Data = data;
                        return check;
                    })
                };
            }
        }

        /// <summary>
        /// Saves the items in two passes. The first pass, with both flags false, decides the
        /// result. When it fully succeeds, a second pass with both flags true runs until its first
        /// failure.
        /// </summary>
        public ActionConfiguration Save
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVE",
                    Label = LabelConfiguration.TextAndIcon("<span class=\"tw-mpf-runtime-save\">Save progress</span>", "tw-icon-save"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>
                    {
                        typeof(MultiPartFormRequest)
                    },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var check = ValidationResultCollection.Success;

                        var file = p.GetPostedFile();

                        var instanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        if (!instanceID.HasValue) throw new Exception("A MultiPartFormInstanceID is required but was not supplied!");

                        var pageID = p.GetValueOr<Guid?>("MultiPartFormPageID", null);

                        var items = p.GetValueOr<List<MultiPartFormPageItem.Full>>("PageItems", null);
                        if (items != null)
                        {
                            foreach (var item in items)
                            {
                                check += MultiPartFormInstanceData.App.QuickSaveFromUI(instanceID.Value, item, p, false, false);
                            }
                        }

                        // Returns early on a failed first pass, so the second pass runs only on
                        // clean data.
                        if (!check.WasSuccessful) return check;

                        var rescheck = ValidationResultCollection.Success;
                        if (items != null)
                        {
                            foreach (var item in items)
                            {
                                rescheck += MultiPartFormInstanceData.App.QuickSaveFromUI(instanceID.Value, item, p, true, true);
                                if(!rescheck.WasSuccessful)
                                {
                                    break;
                                }
                            }
                        }

                        // The second pass's results stay in rescheck, so the returned check
                        // reflects only the first pass.
                        return check;

                    })
                };
            }
        }

        /// <summary>
        /// Saves every item with both flags true, then returns the instance ID so FINAL, reached
        /// through OnSuccessChangeToCommand, has it.
        /// </summary>
        public ActionConfiguration Last
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "LAST",
                    Label = LabelConfiguration.TextAndIcon("<span class=\"tw-mpf-runtime-last\">Save and move to final step</span>", "tw-icon-chevron-right"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ResetDirty = true,
                    ApplyParametersOnReturn = new List<string> { "MultiPartFormInstanceID" },
                    OnSuccessChangeToCommand = "FINAL",
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var check = ValidationResultCollection.Success;

                        var instanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        if (!instanceID.HasValue) throw new Exception("A MultiPartFormInstanceID is required but was not supplied!");

                        var pageID = p.GetValueOr<Guid?>("MultiPartFormPageID", null);

                        var items = p.GetValueOr<List<MultiPartFormPageItem.Full>>("PageItems", null);
                        if (items != null)
                        {
                            foreach (var item in items)
                            {
                                check += MultiPartFormInstanceData.App.QuickSaveFromUI(instanceID.Value, item, p, true, true);
                            }
                        }

                        // A failed item keeps the user on the page and does not move to FINAL.
                        if (!check.WasSuccessful) return check;

                        var data = new ParameterDictionary();
                        data["MultiPartFormInstanceID"] = instanceID;
                        check.Data = data;
                        return check;
                    })
                };
            }
        }
        
        /// <summary>
        /// Saves in the same two passes as Save, then returns PreviousStepID as the page to show.
        /// It is stored through ApplyParametersToStoreOnReturn.
        /// </summary>
        public ActionConfiguration Previous
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "PREVIOUS",
                    Label = LabelConfiguration.TextAndIcon("<span class=\"tw-mpf-runtime-last\">Save progress and go to previous step</div>", "tw-icon-chevron-left"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Refresh = true,
                    ResetDirty = true,
                    ApplyParametersToStoreOnReturn = new List<string> { "MultiPartFormPageID" },
                    Method = MethodConfiguration.LambdaMethod((p) =>
                    {
                        var check = ValidationResultCollection.Success;

                        var instanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        if (!instanceID.HasValue) throw new Exception("A MultiPartFormInstanceID is required but was not supplied!");

                        var pageID = p.GetValueOr<Guid?>("MultiPartFormPageID", null);

                        var items = p.GetValueOr<List<MultiPartFormPageItem.Full>>("PageItems", null);
                        if (items != null)
                        {
                            foreach (var item in items)
                            {
                                check += MultiPartFormInstanceData.App.QuickSaveFromUI(instanceID.Value, item, p, false, false);
                            }
                        }

                        if (!check.WasSuccessful) return check;

                        var rescheck = ValidationResultCollection.Success;
                        if (items != null)
                        {
                            foreach (var item in items)
                            {
                                rescheck += MultiPartFormInstanceData.App.QuickSaveFromUI(instanceID.Value, item, p, true, true);
                                if (!rescheck.WasSuccessful)
                                {
                                    break;
                                }
                            }
                        }

                        var previousStepPageID = p.GetValueOr<Guid?>("PreviousStepID", null);
                        var data = new ParameterDictionary();
                        data["MultiPartFormPageID"] = previousStepPageID;
                        check.Data = data;
                        return check;
                    })
                };
            }
        }
        
        /// <summary>
        /// Produces a PDF of the instance report. The file is named from PublicDisplayTitle, which
        /// is looked up before the download.
        /// </summary>
        public ActionConfiguration DownloadAsPdf
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "DOWNLOADASPDF",
                    Label = LabelConfiguration.TextAndIcon("Download", "tw-icon-download"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    DownloadFilename = "{{PublicDisplayTitle}}.pdf",
                    GetDownloadData = (result) =>
                    {
                        // The report result is expected to be a byte array. Any other type gives
                        // null through the as cast.
                        var data = result.List as byte[];
                        return data;
                    },

                    IsFileDownload = true,
                    DownloadGetAdditionalParametersForTemplating = MethodConfiguration.LambdaMethod(p =>
                    {
                        var mpfInstanceID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        if (mpfInstanceID.HasValue)
                        {

                            // The title comes from the first request linked to the instance. With
                            // no requests, it is derived for a directly connected instance.
                            var list = MultiPartFormRequest.App.GetByMultiPartFormInstanceID(mpfInstanceID.Value).PagedData;
                            if (list != null && list.Count > 0)
                            {
                                p["PublicDisplayTitle"] = list.FirstOrDefault().PublicDisplayTitle;
                            }
                            else
                            { //this is a direct connect MPF instance

                                p["PublicDisplayTitle"] = MPFHelper.DeriveTitleForDirectConnectedInstance(mpfInstanceID.Value);

                            }


                        }

                        return p;
                    }),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var reportType = typeof(MultiPartFormsReport).GetFullName();
                        var parameters = new ParameterDictionary();

                        parameters["MultiPartFormInstanceID"] = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                        parameters["ReportType"] = reportType;


                        // Runs the same MultiPartFormsReport type that Accept stores after
                        // completion.
                        var reportOutput = DevExpressReportHelper.RunReportAndReturnPDF(reportType, parameters);

                        return reportOutput;
                    })
                };
            }
        }
        
        /// <summary>
        /// Invokes MultiPartFormInstance.App.Claim on the selected instance and refreshes
        /// afterwards. The MustClaim, AlreadyClaimed and AllowEdit values depend on the
        /// ResponsiblePersonID it leaves behind.
        /// </summary>
        public ActionConfiguration Claim
        {
            get 
            {
                return new ActionConfiguration
                {
                    Command = "CLAIM",
                    OperatingOnTypes = new List<Type>
                    {
                        typeof(MultiPartFormInstance)
                    },
                    CausesDataChange = true,
                    Method = MethodConfiguration.MethodInvoke(typeof(MultiPartFormInstance.App), "Claim"),
                    Label = LabelConfiguration.TextAndIcon("Claim", "tw-icon-saveandcontinue"),
                    Refresh = true
                };
            }
        }



        [TemplateField]
        public string LoggedInDonorInformationTemplate
        {
            get
            {
                // Everything is wrapped in notEmpty DonorProfileID, so nothing shows until a
                // profile is chosen.
                return @"{{#notEmpty DonorProfileID}}
                            <h5><span style=""font-weight:bold;"">{{DonorProfileTitle}}</span></h5>
                            <h5>Mailing Address</h5>
                                <p>{{ActualAddressTitle}}</p>
                            <div class=""row"">
                                <div class=""col-sm-6"">
                                    <h5>Phone Number</h5>
                                        <p>{{ActualPhoneNumberTitle}}</p>
                                </div>
                                <div class=""col-sm-6"">
                                    <h5>Email Address</h5>
                                        <p>{{ActualEmailAddressTitle}}</p>
                                </div>
                            </div>
                        {{/notEmpty}}
                        ";
            }
        }

        [TemplateField]
        public string FeeStructureTemplate
        {
            get
            {
                // Rows come from Details and then JalmeVoDetails, followed by the grand total and
                // the payment plan policy note. The three payment reactions refresh this template
                // after replacing FeeStructure.
                return @"<div>Payment Details:</div>
                            <table border=""0"">
                            {{#each FeeStructure.Details}}
                                <tr><td>{{Text}}</td><td align=""right"">{{Value}}</td></tr>
                            {{/each}}
                            
                            {{#each FeeStructure.JalmeVoDetails}}
                                <tr><td>{{Text}}</td><td align=""right"">{{Value}}</td></tr>
                            {{/each}}
                            <tr><td><strong>Total Due Today</strong</td><td align=""right""><strong>{{FeeStructure.GrandTotalAmountDisplay}}</strong></td></tr>
                            </table>
                        <div>{{PaymentPlanPolicyFeeNotePublic}}</div>";
            }
        }

        /// <summary>
        /// ListenForDataChanges lets the donor summary follow changes to the bound profile values.
        /// </summary>
        public LayoutConfiguration DonorProfileInfoForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DONORPROFILEINFOFORM",
                    DataFields = new List<string>
                    {
                        "DonorProfileID",
                        "DonorProfileTitle",
                        "ActualAddressTitle",
                        "ActualEmailAddressTitle",
                        "ActualPhoneNumberTitle"
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("LoggedInDonorInformationTemplate")
                    }
                };
            }
        }

        /// <summary>
        /// Exactly one item is shown. The request view appears when MultiPartFormInstanceID is not
        /// "null", and the no-information text when it is. The label adds Completed or Canceled
        /// when those dates are present.
        /// </summary>
        public LayoutConfiguration RuntimeWithClaimForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "RUNTIMEWITHCLAIMFORM",
                    DontFilterDataFields = true,
                    DataFields = new List<string>
                    {
                        "MultiPartFormInstanceID",
                        "ResponsiblePersonID",
                        "Description",
                        "MustClaim",
                        "AlreadyClaimed",
                        "AllowEdit"
                    },
                    NoBreadcrumbs = true,
                    Label = LabelConfiguration.TextOnly("{{#notEmpty CompletedDate}}Completed{{/notEmpty}}{{#notEmpty CanceledDate}}Canceled{{/notEmpty}} Contract for {{Firstname}} {{Lastname}}"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("DownloadAsPdf"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.Simple("null", typeof(MultiPartFormRequestView.NiceView), "VIEWFORLOGGEDINEMBED").WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "MultiPartFormInstanceID",
                            Value = "null",
                            Type = DataAwareChangeTypeEnum.IsNot
                        }),
                        FieldConfiguration.TemplateField("There is no information to view for this Contract.").WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "MultiPartFormInstanceID",
                            Value = "null",
                            Type = DataAwareChangeTypeEnum.Is
                        })
                    }
                };
            }
        }


        /// <summary>
        /// Shows CompleteText, a download button, a payment review only when HasFee is true, and a
        /// collapsed copy of the form. SendCloseToParent passes Close up to the hosting view.
        /// </summary>
        public LayoutConfiguration DoneForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DONEFORM",
                    DataFields = new List<string>
                    {
                        "Completed",
                        "MultiPartFormInstanceID",  
                        "LeadContractID",
                        "PaymentOptions",
                        "PaymentPlanID",
                        "FamilyID",
                        "Description",
                        "HasFee",
                        "CreditCardFlatFee",
                        "CreditCardPercentage",
                        "ACHFlatFee",
                        "ACHPercentage",
                        "OfflineFlatFee",
                        "OfflinePercentage",
                        "FeeStructure",
                        "AuthorizationCodes",
                        "IsOfflinePayment",
                        "CompleteText",
                        "UnappliedAccountCredit"

                    },
                    NoBreadcrumbs = true,
                    SendCloseToParent = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("Close")
                },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("{{CompleteText}}"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                          {FieldConfiguration.Button("DownloadAsPdf"), 12}
                        }),
                        new FieldSetConfiguration
                        {
                            Collapsed = false,
                            Collapsible = true,
                            Label = LabelConfiguration.TextOnly("Review Payment Information"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                               SubviewConfiguration.Simple("null", typeof(PaymentView), "PaymentConfirmation")
                            },
                            DataAwareness = new DataAwareChangeConfiguration
                            {
                                 PropertyName = "HasFee",
                                 Value = true,
                                 Type = DataAwareChangeTypeEnum.Is
                            }
                        },
                        new FieldSetConfiguration
                        {
                            Collapsed = true,
                            Collapsible = true,
                            Label = LabelConfiguration.TextOnly("View Form"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                SubviewConfiguration.Simple("null", typeof(MultiPartFormRequestView.NiceView), "VIEWFORLOGGEDINEMBED")
                            }
                        },
                    }
                    
                    
                };
            }
        }

        /// <summary>
        /// Layers are chosen by data awareness. AlreadyCompleted true shows only its message.
        /// Otherwise NoneShallPass true shows only IncompleteText. Otherwise the full review
        /// appears, with the signature box if RequireSignature, the help box if ShowHelpUsCover,
        /// the payment box and AcceptAndPay if HasFee, and Accept if not.
        /// </summary>
        public LayoutConfiguration FinalForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "FINALFORM",
                    DontFilterDataFields = true,
                    DataFields = new List<string>
                    {
                        "Completed",
                        "MultiPartFormInstanceID",  
                        "HasFee",
                        "FeeStructure",
                        "PreviousStepID",
                        "RequireSignature",
                        "Signature",
                        "NoneShallPass",
                        "IncompleteText",
                        "SignatureChoice",
                        "PaymentChoice",
                        "ShowSignatureChoice",
                        "ShowPaymentChoice",
                        "PayByCheckText",
                        "AlreadyCompleted",
                        "ShowHelpUsCover",
                        "HelpUsCoverCostsTemplateText",
                        "HelpUsCoverCostsPercentage",
                        "IWantToHelpCoverCosts",
                        "AmountToDonate",
                        "GivingName",
                        "BillingFirstname",
                        "BillingLastname",
                        "BillingCountryCode",
                        "BillingAddressLine1",
                        "BillingAddressLine2",
                        "BillingCity",
                        "BillingRegion",
                        "BillingPostalCode",
                        "BillingSameAsMailing",
                        "HideAuthNetOption",
                        "PaymentModeOptions",
                        "DefaultAddressTitle",
                        "UseDefaultAddress",
                        "DefaultAddress",
                        "SavePaymentMethodForLater",
                        "DisableSavePaymentMethodForLater",
                        "PaymentPlanPolicyID",
                        "CreditCardFlatFee", 
                        "CreditCardPercentage",
                        "ACHFlatFee",
                        "ACHPercentage",
                        "OfflineFlatFee",
                        "OfflinePercentage",
                        "PaymentPlanPolicyFeeNotePublic",
                        "CompleteText",
                        "LoggedInFirstname",
                        "LoggedInLastname"
                    },
                    NoBreadcrumbs = true,
                    CssClass = "tw-mpf-final-form-wrapper",
                    TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("RunTime").WithLabel(LabelConfiguration.TextAndIcon("BACK", "tw-icon-chevron-left"))
                },
                    Items = new List<LayoutFieldConfiguration>
                {
                    ContainerConfiguration.SimpleContainer(
                        SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("This form has already been completed."),
                        }).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                             PropertyName = "AlreadyCompleted",
                             Value = true,
                             Type = DataAwareChangeTypeEnum.Is
                        }),
                    ContainerConfiguration.SimpleContainer(
                        SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>
                        {
                    ContainerConfiguration.SimpleContainer(
                        SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("{{IncompleteText}}")
                        }).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "NoneShallPass",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.Is
                        }),
                    ContainerConfiguration.SimpleContainer(
                        SizeConfiguration.Anchor100,
                        new List<LayoutFieldConfiguration>
                        {
                            new Fast.Horizontal(new Fast.Fields.Horizontal
                            {
                                FieldConfiguration.TemplateField(
                                    "<i>The form is almost complete</i>.  Please review and make any changes before hitting the 'Complete' button."
                                    ).WithCssClass("tw-mpf-final-form-completion-statement")
                            }),
                            new FieldSetConfiguration
                            {
                                Collapsed = true,
                                Collapsible = true,
                                Label = LabelConfiguration.TextOnly("Review Form"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    SubviewConfiguration.Simple("null", typeof(MultiPartFormRequestView.NiceView), "VIEWFORLOGGEDINEMBED")
                                }
                            },
                            new BoxFormConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Signature Required") ,
                                DataAwareness = new DataAwareChangeConfiguration
                                {
                                    PropertyName = "RequireSignature",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.Is
                                },
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.RadioGroup("SignatureChoice", "Choose how you wish to sign", new RadioGroupConfiguration
                                    {
                                        Items = new List<PickListItem>
                                        {
                                            new PickListItem("eSignature", "eSignature"),
                                            new PickListItem("Offline", "Offline")
                                        },
                                    }).WithDataAwareness(new DataAwareChangeConfiguration
                                    {
                                        PropertyName = "ShowSignatureChoice",
                                        Type = DataAwareChangeTypeEnum.Is,
                                        Value = true
                                    }),
                                    FieldConfiguration.TemplateField("<p style='font-size: 18px;'>You are logged in and signing as <span style='font-weight: bold; font-size: 24px'>{{LoggedInFirstname}} {{LoggedInLastname}}</span>. Please enter correct signature below.<br />Other guardians must log in on their own account to sign.</p>").WithDataAwareness(new DataAwareChangeConfiguration
                                    {
                                        PropertyName = "SignatureChoice",
                                        Value = "eSignature",
                                        Type = DataAwareChangeTypeEnum.Is
                                    }),
                                    FieldConfiguration.TemplateField("By my signature below, I certify the information I provided on and in connection with this form is true, accurate and complete. I also certify that I have reviewed all policies set forth in this form and agree to them.").WithDataAwareness(new DataAwareChangeConfiguration
                                    {
                                        PropertyName = "SignatureChoice",
                                        Value = "eSignature",
                                        Type = DataAwareChangeTypeEnum.Is
                                    }),
                                    FieldConfiguration.Auto("Signature").WithDataAwareness(new DataAwareChangeConfiguration
                                    {
                                        PropertyName = "SignatureChoice",
                                        Value = "eSignature",
                                        Type = DataAwareChangeTypeEnum.Is
                                    }),
                                    FieldConfiguration.TemplateField("<p>AFTER clicking the 'Complete' button, please download and print the form and send a signed copy to the school.</p>").WithDataAwareness(new DataAwareChangeConfiguration
                                    {
                                        PropertyName = "SignatureChoice",
                                        Value = "Offline",
                                        Type = DataAwareChangeTypeEnum.Is
                                    })
                                }
                            },
                            new BoxFormConfiguration
                            {
                                DataAwareness = new DataAwareChangeConfiguration
                                {
                                    PropertyName = "ShowHelpUsCover",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.Is
                                },
                                Label = LabelConfiguration.TextOnly("Help Us Cover Costs") ,
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("{{HelpUsCoverCostsTemplateText}}"),
                                    FieldConfiguration.CheckBox("IWantToHelpCoverCosts"),
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("<h3>Donor Information</h3>"),
                                        new FH(new FFH()
                                        {
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor95, new List<LayoutFieldConfiguration>
                                            {
                                                SubviewConfiguration.Simple("null", typeof(MPFDynamicView), "DONORPROFILEINFO").WithDataAwareness(new DataAwareChangeConfiguration
                                                {
                                                     PropertyName = "DonorProfileID",
                                                     Type = DataAwareChangeTypeEnum.Any
                                                }),
                                                FieldConfiguration.Auto("GivingName"),
                                            }),
                                            FieldConfiguration.RadioGroup("DonorProfileID", "Select the Donor Profile you would like to donate from", new RadioGroupConfiguration
                                            {
                                                GetItemsFromPropertyName = "DonorProfiles",
                                                GetItemsValuePropertyName = "DonorProfileID",
                                                GetItemsTextPropertyName = "ActualGivingName"
                                            }).WithDataAwareness(new DataAwareChangeConfiguration
                                                {
                                                    PropertyName = "DonorProfiles",
                                                    Type = DataAwareChangeTypeEnum.AnyChange
                                                })
                                        }),
                                        FieldConfiguration.MoneyField("AmountToDonate", "Additional amount to give to cover estimated {{HelpUsCoverCostsPercentage}}% fees", new MoneyFieldConfiguration
                                        {
                                            AllowNegative = false
                                        })
                                    }).WithDataAwareness(new DataAwareChangeConfiguration
                                    {
                                        PropertyName = "IWantToHelpCoverCosts",
                                        Value = true,
                                        Type = DataAwareChangeTypeEnum.Is
                                    })
                                }
                            },
                            new BoxFormConfiguration
                            {
                                DataAwareness = new DataAwareChangeConfiguration
                                {
                                    PropertyName = "HasFee",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.Is
                                },
                                Label = LabelConfiguration.TextOnly("Payment is Required") ,
                                CssClass = "tw-mpf-final-form-require-payment-wrapper",
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("FeeStructureTemplate"),
                                    SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "PaymentOptionsMPF").WithPropertyName("PaymentOptions")
                                }
                            },
                            FieldConfiguration.TemplateField("<h4 style='margin-top: 10px; margin-left: -10px;'>Check the box below to verify that the information in this form is accurate and up to date.</h4>").WithCssClass("col-xs-12"),
                            FieldConfiguration.CheckBox("Completed").WithCssClass("tw-mpf-final-form-completed"),
                            FieldConfiguration.Button("Accept").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName = "HasFee",
                                Value = true,
                                Type = DataAwareChangeTypeEnum.IsNot
                            }),
                            FieldConfiguration.Button("AcceptAndPay").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName = "HasFee",
                                Value = true,
                                Type = DataAwareChangeTypeEnum.Is
                            }),
                            FieldConfiguration.TemplateField("<br/>"),
                        }).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                            PropertyName = "NoneShallPass",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.IsNot
                        }),
                        }).WithDataAwareness(new DataAwareChangeConfiguration
                        {
                             PropertyName = "AlreadyCompleted",
                             Value = true,
                             Type = DataAwareChangeTypeEnum.IsNot
                        }),
                }, Reactions = new List<ReactionConfiguration>
                {
                    new ReactionConfiguration
                    {
                        // Fires when the payment subview changes. It decides whether the
                        // help-cover box shows and recomputes the fee display.
                        Trigger = new ReactionTriggerConfiguration("PaymentOptions"),
                        TemplateRefreshes = new List<string> { "FeeStructureTemplate" },
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("CheckPaymentChoice", p =>
                        {
                            var pmtOptions = p.GetValueOr<Dictionary<string, object>>("PaymentOptions", null);
                            // No options, or no OnlinePaymentType key, hides the help-cover box
                            // and leaves the fees untouched.
                            if (pmtOptions == null) return new { ShowHelpUsCover = false };
                            var pmtDict = new ParameterDictionary(pmtOptions);

                            string paymentType = "";
                            if (pmtDict.ContainsKey("OnlinePaymentType"))
                            {
                                paymentType = pmtDict.GetValueOr<string>("OnlinePaymentType", null);
                            }
                            else
                            {
                                return new { ShowHelpUsCover = false };

                            }

                            var mpfID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);

                            // The cache remembers the last type per instance. For example, two
                            // changes both on "Credit Card" return an empty object the second
                            // time, while "Saved Payment Method" recomputes every time.
                            var onlinePaymentType = HttpContext.Current.Cache[string.Format("{0}CurrentOnlinePaymentType", mpfID)] as string;

                            if(onlinePaymentType == paymentType && paymentType != "Saved Payment Method")
                            {
                                return new { };
                            }
                            else
                            {
                                // The new type is cached before computing, so the next change with
                                // the same type is skipped.
                                HttpContext.Current.Cache[string.Format("{0}CurrentOnlinePaymentType", mpfID)] = paymentType;

                                var canHelpCoverCostsForFees = paymentType == "Credit Card" || paymentType == "eCheck" || paymentType == "Saved Payment Method";
                                
                                if (!mpfID.HasValue)
                                    throw new Exception("MultiPartFormInstanceID was not provided to PaymentChoice reaction");

                                var formAllowsHelpCoverCostsForFees = MultiPartFormInstance.App.FormAllowsCanHelpCoverCosts(mpfID.Value);

                                // Help with fees needs both an online payment type and a form that
                                // allows it. For example, "Check" gives false whatever the form
                                // says.
                                canHelpCoverCostsForFees &= formAllowsHelpCoverCostsForFees;

                                var useAccountCredit = pmtDict.GetValueOr<bool>("UseAccountCredit", false);
                                var unappliedAccountCredit = pmtDict.GetValueOr<decimal>("UnappliedAccountCredit", 0);

                                // Account credit counts only when UseAccountCredit is true. For
                                // example, 40 of unapplied credit with the flag false passes 0.
                                var fees = MultiPartFormInstance.App.GetFeeStrucutreFinalFormDisplay(mpfID.Value, true, paymentType, pmtDict, canHelpCoverCostsForFees,
                                    p.GetValueOr<bool>("IWantToHelpCoverCosts", false),
                                    p.GetValueOr<decimal>("AmountToDonate", 0),
                                    useAccountCredit ? unappliedAccountCredit : 0);

                                return new { ShowHelpUsCover = canHelpCoverCostsForFees, FeeStructure = fees };
                            }
                        })
                    },
                    new ReactionConfiguration
                    {
                        Trigger = new ReactionTriggerConfiguration("DonorProfileID"),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetGivingNameForDonorProfileID", p =>
                        {
                            // Returns null when no profile is selected or it cannot be loaded, so
                            // GivingName is left unchanged.
                            var donorProfileID = p.GetValueOr<Guid?>("DonorProfileID", null);
                            if (donorProfileID.HasValue)
                            {
                                var dpFull = DonorProfile.App.GetFull(donorProfileID.Value);
                                if (dpFull != null)
                                {
                                    return new { GivingName = dpFull.ActualGivingName };
                                }
                            }

                            return null;
                        })
                    },
                    new ReactionConfiguration
                    {
                        Trigger = new ReactionTriggerConfiguration(ReactionTriggerConfiguration.ReactionTriggerEnum.AnyChange, "IWantToHelpCoverCosts"),
                        TemplateRefreshes = new List<string> { "FeeStructureTemplate" },
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("HelpCoverCosts", p =>
                        {
                            // Fires on any change of the help check box. It recomputes fees the
                            // same way as CheckPaymentChoice but without the cache check.
                            var mpfID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);

                            var pmtOptions = p.GetValueOr<Dictionary<string, object>>("PaymentOptions", null);
                            if (pmtOptions == null) return new { };
                            var pmtDict = new ParameterDictionary(pmtOptions);
                            var paymentType = pmtDict.GetValueOr<string>("OnlinePaymentType", null);
                            if (paymentType == null) return new { };
                            var canHelpCoverCostsForFees = paymentType == "Credit Card" || paymentType == "eCheck" || paymentType == "Saved Payment Method";
                            var formAllowsHelpCoverCostsForFees = MultiPartFormInstance.App.FormAllowsCanHelpCoverCosts(mpfID.Value);

                            canHelpCoverCostsForFees &= formAllowsHelpCoverCostsForFees;

                            var useAccountCredit = pmtDict.GetValueOr<bool>("UseAccountCredit", false);
                            var unappliedAccountCredit = pmtDict.GetValueOr<decimal>("UnappliedAccountCredit", 0);


                            var fees = MultiPartFormInstance.App.GetFeeStrucutreFinalFormDisplay(mpfID.Value, true, paymentType, pmtDict, canHelpCoverCostsForFees,
                                    p.GetValueOr<bool>("IWantToHelpCoverCosts", false),
                                    p.GetValueOr<decimal>("AmountToDonate", 0),
                                    useAccountCredit ? unappliedAccountCredit : 0);

                            var donorProfileID = p.GetValueOr<Guid?>("DonorProfileID", null);
                            // With no profile chosen yet, a suggested amount and the caller's
                            // donor profiles are supplied. Once a profile exists, only the giving
                            // name and fees are updated.
                            if (!donorProfileID.HasValue)
                            {
                                var donationPercentage = ClientSettingBase<decimal, MultiPartFormHelpUsCoverPercentage>.GetValue();

                                var totalAmountMinusFees = fees.TotalAmount - fees.ProcessingFeeAmount;
                                // The suggestion is a percentage of the total without processing
                                // fees. For example, TotalAmount 515, ProcessingFeeAmount 15 and a
                                // setting of 3 give 500 × 0.03 = 15, rounded by RoundForMoney and
                                // formatted to two places.
                                var amtToDonate = TextHelper.FormatDecimalToTwoPlaces(((totalAmountMinusFees * (donationPercentage / new decimal(100)))).RoundForMoney());

                                var person = Person.App.GetLoggedInPerson();
                                if (person != null)
                                {
                                    var donorProfiles = DonorProfileJoin.App.GetByParentID(person.PersonID).PagedData;
                                    if (donorProfiles == null || donorProfiles.Count == 0)
                                    {

                                        // A person with no donor profiles gets one from
                                        // GetOrCreateFor, and the list is then read again.
                                        var donorProfileID1 = DonorProfile.App.GetOrCreateFor(person.PersonID, person.GetSystemClassId());
                                        donorProfiles = DonorProfileJoin.App.GetByParentID(person.PersonID).PagedData;
                                    }

                                    if (donorProfiles == null || donorProfiles.Count == 0)
                                        return null;

                                    // The first profile is preselected, and its selection fires
                                    // the giving-name reaction.
                                    return new
                                    {
                                        DonorProfiles = donorProfiles,
                                        DonorProfileID = donorProfiles.FirstOrDefault().DonorProfileID,
                                        AmountToDonate = amtToDonate,
                                        FeeStructure = fees
                                    };

                                }
                            }
                            else
                            {
                                var givingName = p.GetValueOr<string>("GivingName", null);
                                // A giving name the user already entered is kept. Only an empty
                                // name is filled from the profile.
                                if (string.IsNullOrEmpty(givingName))
                                {
                                    var dpFull = DonorProfile.App.GetFull(donorProfileID.Value);
                                    if (dpFull != null)
                                    {
                                        return new { GivingName = dpFull.ActualGivingName, FeeStructure = fees };
                                    }
                                }
                                else
                                {
                                    return new { FeeStructure = fees };
                                }
                            }

                            // Reached when nobody is logged in or the chosen profile cannot be
                            // loaded. No values come back then, not even the fees.
                            return null;
                        })
                    },
                    new ReactionConfiguration
                    {
                        Trigger = new ReactionTriggerConfiguration(ReactionTriggerConfiguration.ReactionTriggerEnum.AnyChange, "AmountToDonate"),
                        TemplateRefreshes = new List<string> { "FeeStructureTemplate" },
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("AmountToDonateChanged", p =>
                        {
                            // Recomputes fees for a new donation amount. It returns an empty
                            // object when payment options or the online type are missing, and null
                            // when there is no instance.
                            var mpfID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);
                            if (mpfID.HasValue)
                            {


                                var mpfDetailID = p.GetValueOr<Guid?>("MultiPartFormInstanceID", null);

                                var pmtOptions = p.GetValueOr<Dictionary<string, object>>("PaymentOptions", null);
                                if (pmtOptions == null) return new { };
                                var pmtDict = new ParameterDictionary(pmtOptions);
                                var paymentType = pmtDict.GetValueOr<string>("OnlinePaymentType", null);
                                if (paymentType == null) return new { };
                                var canHelpCoverCostsForFees = paymentType == "Credit Card" || paymentType == "eCheck" || paymentType == "Saved Payment Method";
                                var formAllowsHelpCoverCostsForFees = MultiPartFormInstance.App.FormAllowsCanHelpCoverCosts(mpfDetailID.Value);

                                canHelpCoverCostsForFees &= formAllowsHelpCoverCostsForFees;

                                var useAccountCredit = pmtDict.GetValueOr<bool>("UseAccountCredit", false);
                                var unappliedAccountCredit = pmtDict.GetValueOr<decimal>("UnappliedAccountCredit", 0);

                                var fees = MultiPartFormInstance.App.GetFeeStrucutreFinalFormDisplay(mpfDetailID.Value, true, paymentType, pmtDict, canHelpCoverCostsForFees,
                                        p.GetValueOr<bool>("IWantToHelpCoverCosts", false),
                                        p.GetValueOr<decimal>("AmountToDonate", 0),
                                        useAccountCredit ? unappliedAccountCredit : 0);
                                return new { FeeStructure = fees };
                            }
                            else return null;
                        })
                    }
                }
                };
            }
        }

        public LayoutConfiguration DesignForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DESIGNFORM",
                    DataFields = new List<string>
                    {
                        "MPFBaseID"
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("No fields to display")
                    }
                };
            }
        }


        /// <summary>
        /// Shows a heading only when Title is set. The nested DESIGN subview loads the view named
        /// by MPFBaseViewName and binds its values under DesignFields.
        /// </summary>
        public LayoutConfiguration DesignTimeForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DESIGNTIMEFORM",
                    DontFilterDataFields = true,
                    DataFields = new List<string>
                    {
                        "MPFBaseID",
                        "Title",
                        "MPFBaseViewName",
                        "MultiPartFormPageItemID",
                        "MultiPartFormPageID",
                        "DesignFields"
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("{{#notEmpty Title}}<h4>Additional parameters for page item: {{Title}}</h4>{{/notEmpty}}"),
                        SubviewConfiguration.SimpleWithViewNameProperty("null", typeof(MPFDynamicView), "MPFBaseViewName", "DESIGN").WithPropertyName("DesignFields")
                    }
                };
            }
        }

        /// <summary>
        /// The same button row appears above and below the items. Previous needs PreviousStepID to
        /// be not null, and Next or Last depends on whether NextStepID is "null". For example, a
        /// middle page shows Save and Close, Previous, Save and Next.
        /// </summary>
        public LayoutConfiguration RunTimeForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "RUNTIMEFORM",
                    DontFilterDataFields = true,
                    DataFields = new List<string>
                    {
                        "MultiPartFormInstanceID", 
                        "MultiPartFormPageID",
                        "Breadcrumbs",
                        "MPFBaseViewName",
                        "NextStepID",
                        "PreviousStepID",
                        "PageItems",
                        "Description"
                    },
                    SendCloseToParent = true,
                    NoBreadcrumbs = true,
                    CssClass = "tw-mpf-header-wrapper",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("{{#each Breadcrumbs}}<div class=\"tw-mpf-runtime-breadcrumb {{Value}}\"><span>{{Text}}</span></div>{{/each}}").WithCssClass("tw-mpf-breadcrumbs breadcrumb"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.Button("SaveAndClose"),
                            FieldConfiguration.Button("Previous").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "PreviousStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.IsNotNull
                            }),
                            FieldConfiguration.Button("Save"),
                            FieldConfiguration.Button("Next").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "NextStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.IsNot
                            }),
                            FieldConfiguration.Button("Last").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "NextStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.Is
                            }),
                        }).WithCssClass("tw-mpf-save-buttons-wrapper"),
                        new InlineListConfiguration
                        {
                            PropertyName = "PageItems",
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new BoxFormConfiguration
                                {
                                    // Required items get a red "[Required]" mark after their
                                    // title.
                                    Label = LabelConfiguration.TextOnly("{{Title}}{{#if IsRequired}} <span style='color: red'>[Required]</span>{{/if}}"),
                                    CssClass = "tw-mpf-page-items-runtimefields-wrapper",
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        SubviewConfiguration.SimpleWithViewNameProperty("null", typeof(MPFDynamicView), "MPFBaseViewName", "RUN")
                                        .WithPropertyName("RuntimeFields")
                                        .WithCssClass("tw-mpf-page-items-runtimefields")
                                    }
                                }
                            }
                        },
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.Button("SaveAndClose"),
                            FieldConfiguration.Button("Previous").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "PreviousStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.IsNotNull
                            }),
                            FieldConfiguration.Button("Save"),
                            FieldConfiguration.Button("Next").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "NextStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.IsNot
                            }),
                            FieldConfiguration.Button("Last").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "NextStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.Is
                            }),
                        }).WithCssClass("tw-mpf-save-buttons-wrapper"),
                    }
                };
            }
        }

        /// <summary>
        /// Same layout and buttons as RUNTIMEFORM, bound to the same actions. The only difference
        /// is the required marker, which is plain text without colour.
        /// </summary>
        public LayoutConfiguration PreviewForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "PREVIEWFORM",
                    DontFilterDataFields = true,
                    DataFields = new List<string>
                    {
                        "MultiPartFormInstanceID", 
                        "MultiPartFormPageID",
                        "Breadcrumbs",
                        "MPFBaseViewName",
                        "NextStepID",
                        "PreviousStepID",
                        "PageItems",
                        "Description"
                    },
                    SendCloseToParent = true,
                    NoBreadcrumbs = true,
                    CssClass = "tw-mpf-header-wrapper",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("{{#each Breadcrumbs}}<div class=\"tw-mpf-runtime-breadcrumb {{Value}}\"><span>{{Text}}</span></div>{{/each}}").WithCssClass("tw-mpf-breadcrumbs breadcrumb"),
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.Button("SaveAndClose"),
                            FieldConfiguration.Button("Previous").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "PreviousStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.IsNotNull
                            }),
                            FieldConfiguration.Button("Save"),
                            FieldConfiguration.Button("Next").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "NextStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.IsNot
                            }),
                            FieldConfiguration.Button("Last").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "NextStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.Is
                            }),
                        }).WithCssClass("tw-mpf-save-buttons-wrapper"),
                        new InlineListConfiguration
                        {
                            PropertyName = "PageItems",
                            Items = new List<LayoutFieldConfiguration>
                            {
                                new BoxFormConfiguration
                                {
                                    // The required marker here has no styling.
                                    Label = LabelConfiguration.TextOnly("{{Title}}{{#if IsRequired}} [Required]{{/if}}"),
                                    CssClass = "tw-mpf-page-items-runtimefields-wrapper",
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        SubviewConfiguration.SimpleWithViewNameProperty("null", typeof(MPFDynamicView), "MPFBaseViewName", "RUN")
                                        .WithPropertyName("RuntimeFields")
                                        .WithCssClass("tw-mpf-page-items-runtimefields")
                                    }
                                }
                            }
                        },
                        new Fast.Horizontal(new Fast.Fields.Horizontal
                        {
                            FieldConfiguration.Button("SaveAndClose"),
                            FieldConfiguration.Button("Previous").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "PreviousStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.IsNotNull
                            }),
                            FieldConfiguration.Button("Save"),
                            FieldConfiguration.Button("Next").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "NextStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.IsNot
                            }),
                            FieldConfiguration.Button("Last").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                 PropertyName = "NextStepID",
                                 Value = "null",
                                 Type = DataAwareChangeTypeEnum.Is
                            }),
                        }).WithCssClass("tw-mpf-save-buttons-wrapper"),
                    }
                };
            }
        }

        /// <summary>
        /// Used when a page item's view is this class. There are no run-time fields, so only a
        /// placeholder text is shown.
        /// </summary>
        public LayoutConfiguration RunForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "RUNFORM",
                    DataFields = new List<string>
                    {
                        "MPFBaseID"
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("No fields to display")
                    }
                };
            }
        }
    }
}
