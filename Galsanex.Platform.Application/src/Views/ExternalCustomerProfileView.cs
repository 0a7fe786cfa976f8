/*
 * Configures both the admin and the public screens for customer profiles held at the Authorize.NET
 * gateway, and the server methods behind them. On the public side, New pre-fills a person's
 * default address, SaveNew validates a billing address and creates the gateway customer and
 * payment profile, and Replace with DoReplace moves a person's active payment plans from an old
 * payment profile to a new one. Every gateway call shares one pattern: an
 * AuthnetCustomerProfileTransaction is passed by ref. It is cancelled when the overall result
 * fails, and only logged as a warning when the overall result succeeds but its own result does
 * not. Database writes in SaveNew and DoReplace run inside a read-committed scope that is
 * completed only after every step has succeeded. The person-scoped states and forms are built by
 * running base Grid, New, Edit and Delete through RunAdjustment and then renaming their commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Platform.Application.Data;


namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    ///     This view displays and manages the External Customer Profile
    ///     object and handles the bulk of the Dynamic Interface operations.
    /// </summary>
    public class ExternalCustomerProfileView
        :
            CrudViewBaseSimple<
                ExternalCustomerProfile,
                ExternalCustomerProfile.Full,
                ExternalCustomerProfile.App,
                tw_ExternalCustomerProfile,
                Guid
                >
    {
        /// <summary>
        /// Replaces the base edit loader with a lambda that finds or creates the gateway customer
        /// profile for the PersonID parameter and returns the loaded Full item instead of a plain
        /// record fetch.
        /// </summary>
        public override MethodConfiguration EditMethodConfiguration
        {
            get
            {
                var methodConfiguration = base.EditMethodConfiguration;
                methodConfiguration = MethodConfiguration.LambdaMethod(p =>
                {
                    var item = (ExternalCustomerProfile.Full)null;
                    // The transaction object is handed to the App method by ref, so the checks
                    // below read the gateway outcome from whatever object that call leaves in this
                    // variable.
                    var transaction = new AuthnetCustomerProfileTransaction();
                    // A missing PersonID is passed on as Guid.Empty rather than being rejected
                    // here, so how that case is handled is left to
                    // GetOrCreateAuthnetCustomerProfile.
                    var result
                        = ExternalCustomerProfile.App.GetOrCreateAuthnetCustomerProfile(
                            ref transaction,
                            p.GetValueOr<Guid>("PersonID", Guid.Empty),
                            null,
                            out item
                            );

                    // On failure the gateway transaction is cancelled before the validation result
                    // is returned, so the client receives the errors instead of an item.
                    if (!result.WasSuccessful)
                    {
                        transaction.CancelTransaction(null);
                        return result;
                    }

                    // This can be reached with an overall success but a failed gateway result;
                    // that combination does not stop the edit and is only written to the system
                    // log.
                    if (!transaction.Transaction.Result.WasSuccessful)
                    {
                        SystemLog.App.LogResults("WARNING Authnet Transaction Issue", transaction.Transaction.Result);
                    }

                    // The lambda returns two kinds of values: a ValidationResultCollection on
                    // failure, or the Full item on success.
                    return item;
                }
                );

                return methodConfiguration;
            }
        }

        /// <summary>
        /// Drops every default edit field and shows a read-only summary template plus a Payments
        /// subview instead. The Edit link inside the template calls the AdminEdit state with this
        /// profile's ID, which is where the identifiers can actually be changed.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            // Clearing the toolbar removes the Save and Close buttons from this read-only layout.
            layout.TopToolbar = null;
            // The {{#exists}} blocks add the JalmeVo header and cell only when that ID has a
            // value, so the two table rows always keep the same number of columns.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                FieldConfiguration.TemplateField(
                    @"
                            <h4>Authorize.NET Customer Information<a style=""margin-left: 20px;"" class=""tw-button-go-right tw-pointer btn btn-app tw-nice-button btn-minier btn-primary"" data-action-property-name=""AdminEdit"" 
                                    data-parameters='{ ""ExternalCustomerProfileID"": ""{{ExternalCustomerProfileID}}"" }'>Edit</a></h4>
                                <p>{{Email}}</p>
                        <table>
                            <tr>
                                <th>Customer Profile ID</th>
                                {{#exists JalmeVoCustomerProfileID}}<th>JalmeVo Customer Profile ID</th>{{/exists}}
                            </tr>
                            <tr>
                                <td>{{CustomerProfileID}}</td>
                                {{#exists JalmeVoCustomerProfileID}}<td>{{JalmeVoCustomerProfileID}}</td>{{/exists}}
                            </tr>
                        </table>"
                    ),
                SubviewConfiguration.Simple("Payments", typeof(ExternalPaymentProfileView), "FOREXTERNALCUSTOMERPROFILE")
            };
            // The base adjustment runs last, on the already replaced item list, so anything it
            // adds lands on top of this custom layout.
            return base.AdjustEditForm(layout);
        }

        /// <summary>
        /// Saves a new payment method for a person. It reads the payment options and billing
        /// address, validates both, then creates the gateway profiles and optionally attaches the
        /// new payment profile to a payment plan, all inside one database scope.
        /// </summary>
        public override MethodConfiguration SaveNewMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod( p =>
                {
                    // Errors are collected into one result so the user sees the missing person,
                    // payment and address problems together, not just the first one.
                    var result = ValidationResultCollection.Success;

                    // PaymentOptionsShape is filled from the same parameter dictionary; it
                    // supplies the billing address lines for the custom-address path and is what
                    // gets validated and sent to the gateway call.
                    var dict = new PaymentOptionsShape();
                    dict.ApplyDictionary(p);

                    // A missing PersonID is recorded but does not return at once. It stops the
                    // default-address path at the early return below, and the custom path at the
                    // check after validation, before personID.Value is read.
                    var personID = p.GetValueOr<Guid?>("PersonID", null);
                    if (!personID.HasValue) result.AddResult("","No Person was found");

                    // The fallback is true, so a request that omits UseDefaultAddress takes the
                    // default-address path and then fails if DefaultAddress is absent too.
                    var useDefaultAddress = p.GetValueOr<bool>("UseDefaultAddress", true);
                    
                    Address address = null;
                    
                    if (useDefaultAddress)
                    {
                        address = p.GetValueOr<Address>("DefaultAddress", null);
                        if (address == null) result.AddResult("", "No Default Address Found");
                        // This early return is needed because a null address would throw at
                        // ValidateForAuthorizeNetBillingAddress further down. It also returns for
                        // an earlier missing-PersonID error.
                        if (!result.WasSuccessful) return result;
                    }
                    else
                    {
                        // The billing names come straight from the parameters, while the street,
                        // city, region, postal code and country come from the PaymentOptionsShape.
                        var firstname = p.GetValueOr<string>("BillingFirstname", null);
                        var lastname = p.GetValueOr<string>("BillingLastname", null);
                        address = new Address
                        {
                            SalutationFirstname = firstname,
                            SalutationLastname = lastname,
                            Address1 = dict.BillingAddressLine1,
                            Address2 = dict.BillingAddressLine2,
                            City = dict.BillingCity,
                            Region = dict.BillingRegion,
                            PostalCode = dict.BillingPostalCode,
                            CountryCode = dict.BillingCountryCode,
                            County = dict.BillingCountryCode,
                        };
                    }


                    // Both validations always run, and their messages are merged into the same
                    // collection.
                    result += dict.Validate();
                    result += address.ValidateForAuthorizeNetBillingAddress();

                    // After this check the result is known to be successful, so everything below
                    // works from a fully validated address and payment shape.
                    if (!result.WasSuccessful) return result;

                    var transactionData = new TransactionData();

                    transactionData.ApplyAddress(
                        address.Address1, address.Address2, address.City, address.Region, address.PostalCode,
                        address.CountryCode, address.SalutationFirstname, address.SalutationLastname);

                    var transaction = new AuthnetCustomerProfileTransaction();
                    ExternalPaymentProfile.Full item = null;

                    if (result.WasSuccessful)
                    {
                        // The profile creation and the optional payment-plan update share this
                        // scope, so they are committed together; leaving the using block without
                        // Complete discards both.
                        using (var scope = TransactionHelper.NewReadCommitted())
                        {
                            // Reuses or creates the person's customer profile and adds a payment
                            // profile from the shape. The new ExternalPaymentProfile.Full comes
                            // back through item, and the gateway call state comes back through
                            // transaction.
                            result += ExternalCustomerProfile.App.GetOrCreateWithPaymentObject(
                                ref transaction,
                                personID.Value,
                                dict,
                                transactionData,
                                out item);

                            // The payment plan field is optional; when it is empty the new payment
                            // method is saved without being attached to any plan.
                            var paymentPlanID = p.GetValueOr<Guid?>("PaymentPlanToAttachNewPaymentProfileID", null);

                            // The plan update is skipped when creation failed, because item would
                            // not describe a saved payment profile. The plan is then repointed so
                            // its ExternalPaymentProfileID is the new profile.
                            if (result.WasSuccessful && paymentPlanID.HasValue)
                            {
                                var paymentPlan = PaymentPlan.App.Get(paymentPlanID.Value);
                                paymentPlan.ExternalPaymentProfileID = item.ExternalPaymentProfileID;
                                result += PaymentPlan.App.Update(paymentPlan);
                            }

                            // Only a fully successful run completes the scope; a failed plan
                            // update rolls back the profile rows as well.
                            if (result.WasSuccessful) scope.Complete();
                        }

                        

                        // This check runs after the scope is disposed, so a failed run has already
                        // lost its database writes; cancelling here also undoes the gateway side
                        // of the transaction.
                        if (!result.WasSuccessful)
                        {
                            transaction.CancelTransaction(null);
                            return result;
                        }

                        if (!transaction.Transaction.Result.WasSuccessful)
                        {
                            SystemLog.App.LogResults("WARNING Authnet Transaction Issue", transaction.Transaction.Result);
                        }
                    }

                    // On success the accumulated result is returned rather than the new item, so
                    // the client gets a status, not the saved record.
                    return result;
                } );
            }
        }

        /// <summary>
        /// The base Save action is reused without its SecureWith setting, and it is declared as
        /// changing ExternalPaymentProfile data, because SaveNew produces payment profiles rather
        /// than only customer profiles.
        /// </summary>
        public override ActionConfiguration Save
        {
            get
            {
                var save = base.Save;
                save.SecureWith = null;
                save.OperatingOnTypes = new List<Type>() {typeof(ExternalPaymentProfile)};
                save.CausesDataChange = true;
                return save;
            }
        }

        /// <summary>
        /// Turns the base New state into "Add Payment Method". Its lambda returns a blank profile
        /// pre-filled with the person's default address, which the new-payment form then offers as
        /// the billing address.
        /// </summary>
        public override StateConfiguration New
        {
            get
            {
                var New = base.New;
                New.Label = LabelConfiguration.TextAndIcon("Add Payment Method", "tw-icon-addnew");
                New.SecureWith = null;
                New.Method =
                    MethodConfiguration.LambdaMethod(
                        p =>
                        {
                            // The blank record from App.New() is wrapped in a Full object because
                            // the default-address properties set below exist on the Full shape.
                            var customerProfile = new ExternalCustomerProfile.Full(ExternalCustomerProfile.App.New());

                            var personID = p.GetValueOr<Guid?>("PersonID", null);
                            // Unlike the save lambdas, a missing PersonID here throws instead of
                            // returning a validation result, since there is no record to show
                            // without a person.
                            if (!personID.HasValue) throw new Exception("No person id was found");

                            var person = Person.App.GetFull(personID.Value);

                            customerProfile.DefaultAddressTitle = person.DefaultAddressTitle;
                            customerProfile.DefaultAddress = person.DefaultAddress;
                            // UseDefaultAddress is turned on only when the person has a default
                            // address; otherwise it keeps the Full object's own value, and the
                            // billing fieldset decides its visibility from that flag.
                            if (customerProfile.DefaultAddress != null)
                                customerProfile.UseDefaultAddress = true;

                            return customerProfile;
                        }
                    );

                return New;
            }
        }

        /// <summary>
        /// Builds the "New Payment Method" form that SaveNewMethodConfiguration consumes. It has a
        /// default-address checkbox, a billing-address fieldset, a payment-plan picker and the
        /// shared saved-payment-method options container.
        /// </summary>
        public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
        {
            // The shared container from UnifiedPaymentItemsView is bound under the PaymentOptions
            // property and appended as the last item of the form.
            var container = UnifiedPaymentItemsView.GetNewSavedPaymentMethodOptions();
            container.PropertyName = "PaymentOptions";
            // This assumes the base layout has a top toolbar; the SaveNewAndContinue button is
            // removed so a save always ends the form.
            layout.TopToolbar.RemoveBy("SaveNewAndContinue");
            layout.Label = LabelConfiguration.TextOnly("New Payment Method");
            // Two data-awareness rules drive the form. The checkbox is enabled or disabled on
            // DefaultAddress being null, and the billing fieldset is shown or hidden on
            // UseDefaultAddress being false, matching the two address paths in the save lambda.
            layout.Items = new List<LayoutFieldConfiguration>()
            {
                // default address section
                FieldConfiguration.CheckBox("UseDefaultAddress").WithDataAwareness(
                    new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.EnableDisable, PropertyName = "DefaultAddress", Value = null }
                    ),
                new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly("Billing Address"),
                    Items = new List<LayoutFieldConfiguration>
                        {
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                                        FieldConfiguration.Auto("BillingFirstname"),
                                                        FieldConfiguration.Auto("BillingLastname")
                                ).WithLabelWidth(100),
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                                        FieldConfiguration.Auto("BillingAddressLine1"),
                                                        FieldConfiguration.Auto("BillingAddressLine2")
                                ).WithLabelWidth(100),
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                                        FieldConfiguration.Auto("BillingCity").WithSize( SizeConfiguration.FlexValue(30)),
                                                        FieldConfiguration.Auto("BillingRegion").WithSize(SizeConfiguration.FlexValue(15)),
                                                        FieldConfiguration.Auto("BillingPostalCode").WithSize(SizeConfiguration.FlexValue(15))
                            ).WithLabelWidth(100),
                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                                        FieldConfiguration.Auto("BillingCountryCode")
                                ).WithLabelWidth(100),
                        },
                    DataAwareness = new DataAwareChangeConfiguration { PropertyName = "UseDefaultAddress", Value = false, Type = DataAwareChangeTypeEnum.ShowHide }
                },
                FieldConfiguration.Auto("PaymentPlanToAttachNewPaymentProfileID"),
                container

            };
            // Adds the payment-entry, billing and default-address names to the form's data fields.
            // The save lambda reads UseDefaultAddress, DefaultAddress, BillingFirstname and
            // BillingLastname by exactly these names.
            layout.DataFields.AddRange(new List<string>()
            {

                "NameOnCheck", "CheckNumber", "OtherType", "OtherName", "OtherAccountNumber", "OtherNote", "GivenByName", "TakenByName", "CardNumber",
                "CVV2", "ExpiryMonth", "ExpiryYear", "eCheckNameOnAccount", "eCheckTypeOfAccount", "eCheckBankName",
                "eCheckRoutingNumber", "eCheckRoutingNumberVerify", "eCheckAccountNumber", "eCheckAccountNumberVerify", "AVSLevel",

                "BillingFirstname", "BillingLastname", "BillingCountryCode", "BillingAddressLine1", "BillingAddressLine2",
                "BillingCity", "BillingRegion", "BillingPostalCode", "BillingSameAsMailing",

                "HideAuthNetOption", "PaymentModeOptions", "DefaultAddressTitle", "UseDefaultAddress", "DefaultAddress"
            });
            
            return layout;
        }


        /// <summary>
        /// Primary key, assigned on the server when a record is created, and kept hidden and
        /// disabled in forms.
        /// </summary>
        [PrimaryKey]
        [NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.ServerDetermined)]
        [IsRequired]
        [NiceName("External Customer Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid ExternalCustomerProfileID { get; set; }

        /// <summary>
        /// Required identifier of the gateway customer profile, up to 50 characters; it starts
        /// empty on a new record and is the grid's initial sort column.
        /// </summary>
        [IsRequired]
        [NiceName("Customer Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string CustomerProfileID { get; set; }

        /// <summary>
        /// Optional second profile identifier, up to 50 characters; the edit-summary template shows
        /// its column only when it has a value.
        /// </summary>
        [NiceName("JalmeVo Customer Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string JalmeVoCustomerProfileID { get; set; }

        /// <summary>
        /// Owner of the profile, chosen from the person picklist. The foreign-key attribute also
        /// supplies the person's Title to PersonTitle for display.
        /// </summary>
        [PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.DropWithHidden)]
        [ForeignKey(typeof(Person), "Title", "PersonTitle", "Person")]
        [IsRequired]
        [NiceName("Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid PersonID { get; set; }

        /// <summary>
        /// Display-only person name used as a grid column; ForPersonForm removes that column
        /// because every row in that grid belongs to the same person.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Person")]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Creation timestamp, set from the server clock on new records and read-only in forms;
        /// EditFormAdditionalDataFields makes sure it is loaded.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.ServerNow)]
        public virtual DateTime Created { get; set; }

        /// <summary>
        /// User who created the record; read-only and nullable.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }

        /// <summary>
        /// Last-change timestamp, also set from the server clock and read-only.
        /// </summary>
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.ServerNow)]
        public virtual DateTime Modified { get; set; }

        /// <summary>
        /// User who last changed the record; read-only and nullable.
        /// </summary>
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Required code of up to 50 characters; it starts empty and appears in the grid and in the
        /// new and edit forms.
        /// </summary>
        [IsRequired]
        [NiceName("External System Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string ExternalSystemCode { get; set; }

        #region View-specific properties and sub-stuff

        /// <summary>
        /// Read by SaveNew after the profiles are created; when set, that payment plan is repointed
        /// to the new payment profile inside the same scope.
        /// </summary>
        [PicklistField(PicklistName = typeof(PaymentPlanOnPortalPickList), Mode = PicklistMode.DropWithHidden)]
        [NiceName("Optional: Select which payment plan you'd like to use this payment method for.")]
        [DataField]
        public Guid? PaymentPlanToAttachNewPaymentProfileID { get; set; }

        /// <summary>
        /// HTML fee text placed by ReplaceForm as the first entry of the credit card fieldset;
        /// DoNotEncode keeps its markup.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string CreditCardFeeSummary { get; set; }

        /// <summary>
        /// HTML fee text placed by ReplaceForm as the first entry of the ACH fieldset.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string ACHFeeSummary { get; set; }

        /// <summary>
        /// Filled by the Replace state with the plans using the old payment profile, and rendered
        /// by the inline list in ReplaceForm.
        /// </summary>
        [DataField]
        public List<PaymentPlan.Full> PaymentPlans { get; set; }

        /// <summary>
        /// Second entry of the routing number, listed in the data fields of the new and replace
        /// forms next to eCheckRoutingNumber.
        /// </summary>
        [DataField]
        [NiceName("Verify Routing Number")]
        public string eCheckRoutingNumberVerify { get; set; }

        /// <summary>
        /// Second entry of the account number, listed in the data fields of the new and replace
        /// forms next to eCheckAccountNumber.
        /// </summary>
        [DataField]
        [NiceName("Verify Account Number")]
        public string eCheckAccountNumberVerify { get; set; }

        [NiceName("Account Nickname")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public string Nickname { get; set; }

        /// <summary>
        /// Copied from the person in New and Replace. When UseDefaultAddress is true, the save
        /// lambdas read it as an Address and send it as the billing address.
        /// </summary>
        [DataField]
        public Address DefaultAddress { get; set; }

        /// <summary>
        /// The label embeds DefaultAddressTitle through a template placeholder, so the checkbox
        /// names the address it will use.
        /// </summary>
        [DataField]
        [NiceName("Use Default Address as Billing Address? ({{DefaultAddressTitle}})")]
        public bool UseDefaultAddress { get; set; }

        [DataField]
        [IsTextArea]
        public string BillingAddress { get; set; }

        /// <summary>
        /// Read directly from the parameters as the salutation first name when a custom billing
        /// address is entered.
        /// </summary>
        [DataField]
        [NiceName("Billing First Name")]
        public string BillingFirstname { get; set; }

        /// <summary>
        /// Read directly from the parameters as the salutation last name when a custom billing
        /// address is entered.
        /// </summary>
        [DataField]
        [NiceName("Billing Last Name")]
        public string BillingLastname { get; set; }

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
        /// The payment-entry inputs from here down to AVSLevel are listed by name in the data
        /// fields of both the new and the replace forms.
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

        [DataField]
        [IsRequired]
        [NiceName("Type")]
        [PicklistField(PicklistName = typeof(PaymentTypeOtherTypesPickList), Mode = PicklistMode.DropWithHidden, AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Other Types")]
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
        /// The region picklist is filtered by the selected BillingCountryCode through
        /// DynamicPropertyName, so changing the country changes the available states.
        /// </summary>
        [DataField]
        [NiceName("Billing State")]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.DropWithHidden, DynamicPropertyName = "BillingCountryCode")]
        public string BillingRegion { get; set; }

        /// <summary>
        /// Required postal code, copied into the Address and then into TransactionData on the
        /// custom-address path.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Billing Zip Code")]
        public string BillingPostalCode { get; set; }

        [DataField]
        [NiceName("Billing Address is the same as Mailing Address")]
        public bool BillingSameAsMailing { get; set; }

        public List<ExternalPaymentProfile.Full> ExternalPaymentProfiles { get; set; }

        /// <summary>
        /// Loads the replace form for one payment profile. Both profile IDs and the PersonID are
        /// required, and each missing one throws with its own message.
        /// </summary>
        public StateConfiguration Replace
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "Replace",
                    LayoutCommand = "ReplaceForm",
                    Label = LabelConfiguration.TextAndIcon("Replace", "tw-icon-refresh"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        var paymentProfileID = p.GetValueOr<Guid?>("ExternalPaymentProfileID", null);
                        if (!paymentProfileID.HasValue)
                            throw new Exception("Could not find external payment profile record. Contact Support");
                        var paymentProfileIDActual = paymentProfileID.Value;

                        var customerProfileID = p.GetValueOr<Guid?>("ExternalCustomerProfileID", null);
                        if (!customerProfileID.HasValue)
                            throw new Exception("Could not find external customer profile record. Contact Support");
                        var customerProfileIDActual = customerProfileID.Value;

                        var record = ExternalPaymentProfile.App.Get(paymentProfileIDActual);

                        var personID = p.GetValueOr<Guid?>("PersonID", null);
                        if (!personID.HasValue) throw new Exception("No person id was found");

                        var person = Person.App.GetFull(personID.Value);

                        var cus = ExternalCustomerProfile.App.GetFull(customerProfileIDActual);

                        // Only plans currently linked to the payment profile being replaced are
                        // loaded, and their page of data is stored on the customer profile for the
                        // inline list.
                        cus.PaymentPlans = PaymentPlan.App.GetByExternalPaymentProfileIDWithPolicy(paymentProfileIDActual, null).PagedData;
                        // The populated copy returned by PopulatePaymentPlansForReplace replaces
                        // cus, so later assignments go onto that returned object.
                        cus = ExternalCustomerProfile.App.PopulatePaymentPlansForReplace(cus, cus.PaymentPlans); ;

                        // The ID of the profile being replaced is stored in
                        // ReplacedByExternalPaymentProfileID. ReplaceForm lists it as a data field
                        // and DoReplace reads it back under this name to find the previous
                        // profile.
                        cus.ReplacedByExternalPaymentProfileID = paymentProfileIDActual;

                        cus.DefaultAddressTitle = person.DefaultAddressTitle;
                        cus.DefaultAddress = person.DefaultAddress;
                        if (cus.DefaultAddress != null)
                            cus.UseDefaultAddress = true;
                        // Setting this flag on the replace record asks for the save-for-later
                        // option to be turned off, since the new method always becomes a saved
                        // profile.
                        cus.DisableSavePaymentMethodForLater = true;
                        return cus;
                    })
                };
            }
        }

        /// <summary>
        /// Public grid state; its data comes from ExternalCustomerProfile.App.GetForLoggedIn,
        /// invoked by method name rather than through a lambda.
        /// </summary>
        public StateConfiguration GridPublic
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "GridPublic",
                    LayoutCommand = "GRIDFORM",
                    Label = LabelConfiguration.TextAndIcon("Manage Payment Methods", "tw-icon-advanced"),
                    Method = MethodConfiguration.MethodInvoke(typeof (ExternalCustomerProfile.App), "GetForLoggedIn")
                };
            }
        }

        /// <summary>
        /// Public single-record state, loaded through ExternalCustomerProfile.App.GetFull by method
        /// name.
        /// </summary>
        public StateConfiguration EditPublic
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "EditPublic",
                    LayoutCommand = "EditPublicForm",
                    Label = LabelConfiguration.TextAndIcon("Manage Payment Method", "tw-icon-money"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExternalCustomerProfile.App), "GetFull")
                };
            }
        }


        /// <summary>
        /// Admin state reached from the Edit link in the edit summary template. It loads the raw
        /// record through the generic CRUD logic rather than the Full shape.
        /// </summary>
        public StateConfiguration AdminEdit
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "AdminEdit",
                    LayoutCommand = "AdminEditForm",
                    Method = MethodConfiguration.LambdaMethod(p => {
                        var id = p.GetValueOr<Guid?>("ExternalCustomerProfileID", null);
                        // id.Value throws when ExternalCustomerProfileID is missing from the
                        // parameters, so this state requires the ID to be supplied.
                        var result = GalsanexCrudApplicationLogic<ExternalCustomerProfile, tw_ExternalCustomerProfile, ExternalCustomerProfile.Full, Guid, ExternalCustomerProfile.App>.Get(id.Value);
                        return result;
                    })
                };
            }
        }

        /// <summary>
        /// Admin listing state; its data comes from GetWithPaymentProfiles invoked by method name.
        /// </summary>
        public StateConfiguration Admin
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "Admin",
                    LayoutCommand = "AdminForm",
                    Label = LabelConfiguration.TextAndIcon("External Payments", "tw-icon-money"),
                    Method = MethodConfiguration.MethodInvoke(typeof(ExternalCustomerProfile.App), "GetWithPaymentProfiles")
                };
            }
        }

        /// <summary>
        /// Saves the replace form. It creates a new payment profile, moves the active plans to it
        /// with the old profile as their backup, moves the default flag, writes a log entry on both
        /// profiles and sends change alerts.
        /// </summary>
        public ActionConfiguration DoReplace
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "DoReplace",
                    Label = LabelConfiguration.TextAndIcon("Save", "tw-icon-saveandclose"),
                    Close = true,
                    ResetDirty = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>{typeof (ExternalPaymentProfile)},
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Errors are collected into one result, as in SaveNew, so address and
                        // payment problems are reported together.
                        var result = ValidationResultCollection.Success;

                        // This reads the ID that the Replace state stored, which identifies the
                        // profile being replaced, not a new one.
                        var externalPaymentProfileID = p.GetValueOr<Guid?>("ReplacedByExternalPaymentProfileID", null);
                        if (!externalPaymentProfileID.HasValue) result.AddResult("", "Unable to locate previous payment profile records;");

                        var dict = new PaymentOptionsShape();
                        dict.ApplyDictionary(p);

                        var personID = p.GetValueOr<Guid?>("PersonID", null);
                        if (!personID.HasValue) result.AddResult("", "No Person was found");

                        // The fallback is true, so an omitted flag takes the default-address path.
                        var useDefaultAddress = p.GetValueOr<bool>("UseDefaultAddress", true);

                        Address address = null;

                        if (useDefaultAddress)
                        {
                            address = p.GetValueOr<Address>("DefaultAddress", null);
                            if (address == null) result.AddResult("", "No Default Address Found");
                            // Returns before address validation, because a null address would
                            // throw when its Authorize.NET check runs; this also returns for a
                            // missing person or previous profile ID.
                            if (!result.WasSuccessful) return result;
                        }
                        else
                        {
                            var firstname = p.GetValueOr<string>("BillingFirstname", null);
                            var lastname = p.GetValueOr<string>("BillingLastname", null);
                            address = new Address
                            {
                                SalutationFirstname = firstname,
                                SalutationLastname = lastname,
                                Address1 = dict.BillingAddressLine1,
                                Address2 = dict.BillingAddressLine2,
                                City = dict.BillingCity,
                                Region = dict.BillingRegion,
                                PostalCode = dict.BillingPostalCode,
                                CountryCode = dict.BillingCountryCode,
                                County = dict.BillingCountryCode,
                            };
                        }

                        // Validation of the payment shape and of the address both run, so a
                        // custom-address request with other missing IDs is rejected at the check
                        // that follows.
                        result += dict.Validate();
                        result += address.ValidateForAuthorizeNetBillingAddress();

                        if (!result.WasSuccessful) return result;

                        var transactionData = new TransactionData();
                        transactionData.ApplyAddress(
                            address.Address1, address.Address2, address.City, address.Region, address.PostalCode,
                            address.CountryCode, address.SalutationFirstname, address.SalutationLastname);
                        var transaction = new AuthnetCustomerProfileTransaction();
                        ExternalPaymentProfile.Full item = null;
                        if (result.WasSuccessful)
                        {
                            // The previous profile is loaded before the scope opens; its Default
                            // flag and Nickname are used below.
                            var previous = ExternalPaymentProfile.App.GetFull(externalPaymentProfileID.Value);

                            using (var scope = TransactionHelper.NewReadCommitted())
                            {
                                // Clearing the nickname means the value typed in the form is not
                                // passed to GetOrCreateWithPaymentObject for the replacement
                                // profile.
                                dict.Nickname = null;

                                result += ExternalCustomerProfile.App.GetOrCreateWithPaymentObject(
                                    ref transaction,
                                    personID.Value,
                                    dict,
                                    transactionData,
                                    out item);

                                if (result.WasSuccessful)
                                {
                                    // The filter Active = "1" limits the move to active plans;
                                    // inactive plans stay linked to the old profile.
                                    var qm = new QueryModifier();
                                    qm.AddColumnFilter(new ColumnFilter("Active", "System.Boolean", "1"));
                                    var paymentPlans =
                                        PaymentPlan.App.GetByExternalPaymentProfileID(externalPaymentProfileID.Value, qm).PagedData;

                                    // The loop stops at the first failed update and leaves the
                                    // rest untouched. Because the scope is then never completed,
                                    // the updates already made are discarded too.
                                    foreach (var pp in paymentPlans)
                                    {
                                        if (!result.WasSuccessful) break;

                                        // Each plan keeps the old profile as its backup and the
                                        // new profile as its primary payment method.
                                        pp.BackupExternalPaymentProfileID = previous.ExternalPaymentProfileID;
                                        pp.ExternalPaymentProfileID = item.ExternalPaymentProfileID;

                                        result += PaymentPlan.App.Update(pp);
                                    }

                                    if (result.WasSuccessful)
                                    {
                                        // The new profile records which profile it replaced; the
                                        // check above ensures this only happens after every plan
                                        // update has succeeded.
                                        item.ReplacedByExternalPaymentProfileID = externalPaymentProfileID.Value;

                                        // The default flag follows the replacement: if the old
                                        // profile was the default, the new one becomes the default
                                        // and the old one is cleared further down.
                                        if (previous.Default) item.Default = true;

                                        // logje is filled with the ID of the "Replaced" log entry
                                        // and passed to SendAlerts. It stays null when that entry
                                        // was not written.
                                        Guid? logje;
                                        logje = null;

                                        result += ExternalPaymentProfile.App.Update(item);

                                        if (result.WasSuccessful)
                                        {
                                            // This log entry is written only after the new profile
                                            // has been updated, and its text names the previous
                                            // profile's nickname.
                                            result += ExternalPaymentProfileLog.App.Log(
                                                item.ExternalPaymentProfileID, null, "Replaced",
                                                false, $"Replaced other payment profile {previous.Nickname}", out logje);
                                        }

                                        if (result.WasSuccessful)
                                        {
                                            // The old profile loses its default flag only after
                                            // the new profile has been saved and logged, so there
                                            // is never a moment when neither of them is the
                                            // default.
                                            previous.Default = false;

                                            result += ExternalPaymentProfile.App.Update(previous);

                                            if (result.WasSuccessful)
                                                result += ExternalPaymentProfileLog.App.Log(
                                                    previous.ExternalPaymentProfileID, null,
                                                    "Replaced By", false,
                                                    $"Replaced by other payment profile {previous.Nickname}");
                                        }

                                        if (result.WasSuccessful)
                                        {
                                            // Alert failures are swallowed so that a notification
                                            // problem cannot undo a replacement that is otherwise
                                            // complete.
                                            try
                                            {
                                                ExternalPaymentProfileChangeAlert.SendAlerts(
                                                    item.ExternalPaymentProfileID, null, logje);

                                            }
                                            catch (Exception)
                                            {
                                            }
                                        }
                                    }
                                }

                                // Here the gateway transaction is cancelled inside the scope, and
                                // the return leaves the using block without Complete, so every
                                // database write of this request is discarded.
                                if (!result.WasSuccessful)
                                {
                                    transaction.CancelTransaction(null);
                                    return result;
                                }

                                // This is only a warning: the replacement is still committed when
                                // the gateway transaction reports a problem but the overall result
                                // succeeded.
                                if (!transaction.Transaction.Result.WasSuccessful)
                                {
                                    SystemLog.App.LogResults("WARNING Authnet Transaction Issue",
                                                             transaction.Transaction.Result);
                                }

                                // Completing here commits the new profile, the plan moves, both
                                // profile updates and the log entries in one unit.
                                if (result.WasSuccessful) scope.Complete();

                            }
                        }

                        return result;
                    })
                };
                return action;
            }
        }

        /// <summary>
        /// Removes the selected payment profile through
        /// ExternalPaymentProfile.App.RemovePaymentProfile, invoked by method name, and refreshes
        /// the view afterwards.
        /// </summary>
        public ActionConfiguration RemovePaymentMethod
        {
            get
            {
                var action = new ActionConfiguration()
                {
                    Command = "RemovePaymentMethod",
                    Label = LabelConfiguration.TextAndIcon("Remove Payment Method", "tw-icon-delete"),
                    Refresh = true,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.MethodInvoke(typeof (ExternalPaymentProfile.App), "RemovePaymentProfile")
                };
                return action;
            }
        }

        /// <summary>
        /// Builds the form for the replace flow. It reuses the shared payment-options container and
        /// ties the card and ACH inputs to the AllowCreditCard and AllowACH flags that come with
        /// the plan data, then adds the address section and the list of affected plans.
        /// </summary>
        public LayoutConfiguration ReplaceForm
        {
            get
            {
                var newPaymentMethodFields = UnifiedPaymentItemsView.GetNewSavedPaymentMethodOptions();
                newPaymentMethodFields.PropertyName = "PaymentOptions";

                // GetIndexBy returns a nullable index. When no item has this property name,
                // GetValueOrDefault gives 0 and the first item is taken; the as-cast yields null
                // when that item is not a FieldSetConfiguration, and the null check then skips the
                // block.
                var creditCardFields = newPaymentMethodFields.Items[newPaymentMethodFields.Items.GetIndexBy(x => x.PropertyName == "UnifiedNewCardPayment").GetValueOrDefault()] as FieldSetConfiguration;

                if (creditCardFields != null)
                {
                    creditCardFields.Items.InsertAt(0, FieldConfiguration.TemplateField("{{CreditCardFeeSummary}}"));
                    foreach (var layoutFieldConfiguration in creditCardFields.Items)
                    {
                        // The exact type comparison matches only plain FieldConfiguration and
                        // Fast.Horizontal items. Subclasses of either keep their existing data
                        // awareness, and this assignment replaces any rule that was already on a
                        // matched item.
                        if (layoutFieldConfiguration.GetType() == (new FieldConfiguration()).GetType())
                        {
                            (layoutFieldConfiguration as FieldConfiguration).DataAwareness =
                                new DataAwareChangeConfiguration()
                                {
                                    Type = DataAwareChangeTypeEnum.EnableDisable,
                                    PropertyName = "AllowCreditCard",
                                    Value = false
                                };
                        }

                        if (layoutFieldConfiguration.GetType() == (new Fast.Horizontal(new FFH())).GetType())
                        {
                            (layoutFieldConfiguration as Fast.Horizontal).DataAwareness =
                                new DataAwareChangeConfiguration()
                                {
                                    Type = DataAwareChangeTypeEnum.EnableDisable,
                                    PropertyName = "AllowCreditCard",
                                    Value = false
                                };
                        }
                    }

                    // The warning is appended after the loop, so it gets a show/hide rule keyed to
                    // AllowCreditCard being false instead of the enable/disable rule given to the
                    // inputs.
                    creditCardFields.Items.Add(
                        FieldConfiguration.TemplateField(
                            "Credit Cards are NOT allowed for one or more payment plan associated with this payment profile")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                Type = DataAwareChangeTypeEnum.ShowHide,
                                PropertyName = "AllowCreditCard",
                                Value = false
                            }));
                }

                // The ACH fieldset is found and handled the same way as the card fieldset,
                // including the index-0 fallback when UnifiedNewACHPayment is not present.
                var achFields = newPaymentMethodFields.Items[newPaymentMethodFields.Items.GetIndexBy(x => x.PropertyName == "UnifiedNewACHPayment").GetValueOrDefault()] as FieldSetConfiguration;

                if (achFields != null)
                {
                    achFields.Items.InsertAt(0, FieldConfiguration.TemplateField("{{ACHFeeSummary}}"));
                    foreach (var layoutFieldConfiguration in achFields.Items)
                    {
                        if (layoutFieldConfiguration.GetType() == (new FieldConfiguration()).GetType())
                        {
                            (layoutFieldConfiguration as FieldConfiguration).DataAwareness =
                                new DataAwareChangeConfiguration()
                                {
                                    Type = DataAwareChangeTypeEnum.EnableDisable,
                                    PropertyName = "AllowACH",
                                    Value = false
                                };
                        }

                        if (layoutFieldConfiguration.GetType() == (new Fast.Horizontal(new FFH())).GetType())
                        {
                            (layoutFieldConfiguration as Fast.Horizontal).DataAwareness =
                                new DataAwareChangeConfiguration()
                                {
                                    Type = DataAwareChangeTypeEnum.EnableDisable,
                                    PropertyName = "AllowACH",
                                    Value = false
                                };
                        }
                    }

                    // This warning is likewise added after the loop and shown only when AllowACH
                    // is false.
                    achFields.Items.Add(
                        FieldConfiguration.TemplateField(
                            "ACH/eCHeck is NOT allowed for one or more payment plan associated with this payment profile")
                            .WithDataAwareness(new DataAwareChangeConfiguration()
                            {
                                Type = DataAwareChangeTypeEnum.ShowHide,
                                PropertyName = "AllowACH",
                                Value = false
                            }));
                }

                // The data fields must carry ReplacedByExternalPaymentProfileID, PersonID-related
                // address values and the payment inputs back to DoReplace. The Allow flags, fee
                // values and PaymentPlans feed the data-awareness rules and the inline list.
                var form = new FormConfiguration()
                {
                    LayoutCommand = "ReplaceForm",
                    TopToolbar = new List<ToolbarItemConfiguration>
                        {
                            ToolbarItemConfiguration.Action("DoReplace"),
                            ToolbarItemConfiguration.Action("Close")
                        },
                    DataFields = new List<string>()
                        {
                            "NameOnCheck", "CheckNumber", "OtherType", "OtherName", "OtherAccountNumber",
                            "OtherNote", "GivenByName", "TakenByName", "CardNumber", "CVV2", "ExpiryMonth", "ExpiryYear",
                            "eCheckNameOnAccount", "eCheckTypeOfAccount", "eCheckBankName",
                            "eCheckRoutingNumber", "eCheckRoutingNumberVerify", "eCheckAccountNumber",
                            "eCheckAccountNumberVerify", "AVSLevel",

                            "BillingFirstname", "BillingLastname", "BillingCountryCode", "BillingAddressLine1",
                            "BillingAddressLine2",
                            "BillingCity", "BillingRegion", "BillingPostalCode", "BillingSameAsMailing",

                            "HideAuthNetOption", "PaymentModeOptions", "DefaultAddressTitle", "UseDefaultAddress",
                            "DefaultAddress",

                            "AllowOffline", "AllowACH", "AllowCreditCard",

                            "RequireImmediateFullPayment", "RequirePaymentMethodInPlace",
                            "RequireBackupPaymentMethodInPlace",

                            "OfflineFlatFee", "OfflinePercentage", "CreditCardFlatFee", "CreditCardPercentage", "ACHFlatFee",
                            "ACHPercentage",

                            "PaymentPlans",
                            "CreditCardFeeSummary",
                            "ACHFeeSummary",

                            "ReplacedByExternalPaymentProfileID",

                            "InvoicesSummary"
                        },
                    Items = new List<LayoutFieldConfiguration>
                                {
                                // default address section
                                FieldConfiguration.CheckBox("UseDefaultAddress").WithDataAwareness(
                                    new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.EnableDisable, PropertyName = "DefaultAddress", Value = null }
                                    ),
                                new FieldSetConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Billing Address"),
                                    Items = new List<LayoutFieldConfiguration>
                                        {
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                                                        FieldConfiguration.Auto("BillingFirstname"),
                                                                        FieldConfiguration.Auto("BillingLastname")
                                                ).WithLabelWidth(100),
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                                                        FieldConfiguration.Auto("BillingAddressLine1"),
                                                                        FieldConfiguration.Auto("BillingAddressLine2")
                                                ).WithLabelWidth(100),
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                                                        FieldConfiguration.Auto("BillingCity").WithSize( SizeConfiguration.FlexValue(30)),
                                                                        FieldConfiguration.Auto("BillingRegion").WithSize(SizeConfiguration.FlexValue(15)),
                                                                        FieldConfiguration.Auto("BillingPostalCode").WithSize(SizeConfiguration.FlexValue(15))
                                                ).WithLabelWidth(100),
                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                                                        FieldConfiguration.Auto("BillingCountryCode")
                                                ).WithLabelWidth(100),
                                        },
                                    DataAwareness = new DataAwareChangeConfiguration { PropertyName = "UseDefaultAddress", Value = false, Type = DataAwareChangeTypeEnum.ShowHide }
                                },
                                new InlineListConfiguration
                                {
                                    PropertyName = "PaymentPlans",
                                    Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.TemplateField("Payment Plan associated with payment method to be replaced: {{Title}}"),
                                            FieldConfiguration.TemplateField("{{InvoicesSummary}}")
                                        }
                                },
                                newPaymentMethodFields


                        }
                };

                return form;
            }
        }


        /// <summary>
        /// Public grid layout with no extra data fields; its rows come from the GridPublic state.
        /// </summary>
        public LayoutConfiguration GridPublicForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "GridPublicForm",
                    DataFields = new List<string>()
                };
            }
        }

        /// <summary>
        /// Public edit layout that carries only the profile ID as data.
        /// </summary>
        public LayoutConfiguration EditPublicForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "EditPublicForm",
                    DataFields = new List<string>
                        {
                            "ExternalCustomerProfileID"
                        }
                };
            }
        }

        /// <summary>
        /// Admin form for changing the stored identifiers and Email, with Save, SaveAndClose and
        /// Close buttons and the audit fieldset from GetModifiableFieldset.
        /// </summary>
        public LayoutConfiguration AdminEditForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "AdminEditForm",
                    DataFields = new List<string>
                        {
                            "ExternalCustomerProfileID", 
                            "CustomerProfileID",
                            "JalmeVoCustomerProfileID",
                            "Email"
                        },
                      TopToolbar = new List<ToolbarItemConfiguration>
                          {
                              ToolbarItemConfiguration.Action("Save"),
                              ToolbarItemConfiguration.Action("SaveAndClose"),
                              ToolbarItemConfiguration.Action("Close")
                          },
                    Label = LabelConfiguration.TextOnly("WARNING DON'T TOUCH THIS INFORMATION UNLESS YOU KNOW WHAT YOU'RE DOING"),
                    Items = new List<LayoutFieldConfiguration>()
                        {
                            new FH(new FFH()
                                {
                                    FieldConfiguration.Auto("CustomerProfileID"),
                                    FieldConfiguration.Auto("JalmeVoCustomerProfileID")
                                }),
                            FieldConfiguration.Auto("Email"),

                            GetModifiableFieldset("ExternalCustomerProfileID")
                        }
                };
            }
        }

        /// <summary>
        /// Template-field HTML that summarises the two profile IDs and the email, using the same
        /// placeholders as the edit summary.
        /// </summary>
        [TemplateField]
        public string CustomerInformationManagerSummary
        {
            get
            {
                return @"<div class = ""tw-view-content  short-me"">
<h3>Authorize.NET Customer Information</h3>
                            <p>Customer Profile ID: {{CustomerProfileID}}</p>
                            <p>Customer Profile ID (JalmeVo): {{JalmeVoCustomerProfileID}}</p>
                            <p>Email: {{Email}}</p>
                        </div>";
            }
        }

        #endregion

        #region Person Modifier
        /// <summary>
        /// Grid state limited to one person. It reuses the adjusted base Grid but loads rows
        /// through GetByPersonID and matches refreshes on PersonID.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var result = base.RunAdjustment(Grid);
                result.Command = "FORPERSON";
                result.LayoutCommand = "FORPERSONFORM";
                result.Method = MethodConfiguration.MethodInvoke(typeof(ExternalCustomerProfile.App), "GetByPersonID");
                result.OperatingOnTypeMatchPropertyName = "PersonID";
                return result;
            }
        }
        /// <summary>
        /// Person-scoped grid layout. It hides the person column, replaces delete with a "Remove"
        /// that only detaches the profile from the person, and points double-click and a new menu
        /// entry at EditForPerson.
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var result = base.RunAdjustment(GridForm);
                result.LayoutCommand = "FORPERSONFORM";

                // remove the PersonTitle column and forward
                result.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var gridConfig = a as GridConfiguration;
                    gridConfig.ColumnSetup.RemoveBy("PersonTitle");
                    gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { 
                                                                                            x.PropertyName = "DeleteForPerson";
                                                                                            x.Title = "Remove";
                                                                                            return x; });
                    // modify dbl click action
                    gridConfig.DoubleClickPropertyName = "EditForPerson";
                    // add a relationship edit option
                    gridConfig.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration
                    {
                        PropertyName = "EditForPerson",
                        Title = "Edit "
                    });
                    // Only the entry named "Edit" is retitled here. The inserted entry is named
                    // EditForPerson, so it keeps its own "Edit " title.
                    gridConfig.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                    return gridConfig;
                });
                
                result.TopToolbar.ChangePropertyName("New", "NewForPerson");
                // A default sort is applied only when the adjusted grid has none, so a sort set by
                // the base stays in place.
                if (result.InitialSort == null) AdjustGridSort(result);

                // The toolbar's Delete is swapped for DeleteForPerson, matching the context-menu
                // change above.
                result.TopToolbar.ChangePropertyName("Delete", "DeleteForPerson");

                result.Label = LabelConfiguration.TextOnly("External Customer Profiles");

                // The Tree button is removed only when a bottom toolbar exists, so a grid without
                // one is left as it is.
                if (result.BottomToolbar != null)
                    result.BottomToolbar.RemoveBy("Tree");

                result.FocusPropertyName = FirstFocusableField(result.Items);

                return result;
            }
        }
        /// <summary>
        /// Header for the person-scoped new form; {{#with __view}} switches the template context to
        /// the view so {{Title}} shows the person being edited.
        /// </summary>
        [TemplateField]
        public string NewForPersonTemplate
        {
            get
            {
                return "<div class='tw-info-header'>Add External Customer Profile to Person <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }
        /// <summary>
        /// Person-scoped copy of the adjusted New state, so it keeps the payment-method lambda and
        /// the default-address prefill, shown with an icon only.
        /// </summary>
        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var result = base.RunAdjustment(New);
                result.Command = "NEWFORPERSON";
                result.LayoutCommand = "NEWFORPERSONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return result;
            }
        }
        /// <summary>
        /// Person-scoped new form derived from the adjusted NewForm. It drops the PersonID field
        /// because the person comes from the surrounding context, and wraps the profile picker in a
        /// labelled horizontal fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var result = base.RunAdjustment(NewForm);

                var personMap = new ParameterMap("ExternalCustomerProfileTitle", "ExternalCustomerProfileTitle");

                result.LayoutCommand = "NEWFORPERSONFORM";

                result.Items.RemoveBy("PersonID");

                result.Label.Text = "Add External Customer Profile to Person";

                result.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));

                result.Items.ReplaceBy(
                    x => x.PropertyName == "ExternalCustomerProfileID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing External Customer Profile or create a new one..."),
                        Layout = FieldSetLayout.Horizontal,
                        Items = new List<LayoutFieldConfiguration>() {
                        FieldConfiguration.Auto("ExternalCustomerProfileID").WithSize(SizeConfiguration.Anchor95)
                        }
                    }
                ); 

                // SaveNewAndNew replaces SaveNewAndContinue and is made the Enter action, so entry
                // can continue straight into the next new record.
                result.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                result.TopToolbar.SetEnter("SaveNewAndNew");

                result.FocusPropertyName = FirstFocusableField(result.Items);

                return result;
            }
        }
        /// <summary>
        /// Person-scoped copy of the adjusted Edit state, using its own layout command and an
        /// icon-only label.
        /// </summary>
        public virtual StateConfiguration EditForPerson
        {
            get
            {
                var result = base.RunAdjustment(Edit);
                result.Command = "EDITFORPERSON";
                result.LayoutCommand = "EDITFORPERSONFORM";
                result.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                return result;
            }
        }
        /// <summary>
        /// Person-scoped edit layout; PersonID is removed because the person is fixed by the
        /// context, and the first focusable field is marked afterwards.
        /// </summary>
        public virtual LayoutConfiguration EditForPersonForm
        {
            get
            {
                var result = base.RunAdjustment(EditForm);
                result.LayoutCommand = "EDITFORPERSONFORM";

                result.Items.RemoveBy("PersonID");

                MarkFirstFocusField(result.Items);

                return result;
            }
        }
        /// <summary>
        /// Person-scoped copy of the adjusted Delete action, relabelled "Remove" to match the
        /// grid's context menu.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var result = base.RunAdjustment(Delete);
                result.Command = "DELETEFORPERSON";
                result.Label.Text = "Remove";
                return result;
            }
        }
        
        #endregion

        /// <summary>
        ///     These GridColumns are used when defining the Edit and New forms with
        ///     NO overriding. These representations should have all the fixed propert-
        ///     ies set, especially the ForeignKeyConfiguration property if the properties
        ///     selection (picklist) is handled a different way than the default. 
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            // These columns form the base grid. ForPersonForm later removes PersonTitle from this
            // set, and the two Guid key columns are added with a width of 0.
            get
            {
                // a FastColumnList provides several methods for defining columns with optional overriding of defaults
                var columns = new FastColumnList();

                columns.Add("ExternalCustomerProfileID", 0);
                columns.Add("CustomerProfileID", 120);
                columns.Add("JalmeVoCustomerProfileID", 120);
                columns.Add("PersonTitle", 120);
                columns.Add("PersonID", 0);
                columns.Add("ExternalSystemCode", 120);

                return columns;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "External Customer Profiles";
            }
        }

        public override SortBy GridInitialSort
        {
            get
            {
                // Rows start sorted by the gateway customer profile ID, in ascending order.
                return new SortBy {PropertyName = "CustomerProfileID", Direction = SortDirection.Ascending};
            }
        }

        public override string EditFormTitle
        {
            get { return "Edit External Customer Profile"; }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // The edit field list starts from the new form's items, using the override when
                // one is set, so edit always shows the same basic fields as new.
                var result = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // A tab is added below those fields with the payment-profile subview for this
                // customer profile and the audit tab from GetModifiableTab.
                result.Add(new TabConfiguration {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>{
                        SubviewConfiguration.SimpleAsFit("External Payment Profiles", typeof(ExternalPaymentProfileView), "FOREXTERNALCUSTOMERPROFILE"),

                        GetModifiableTab("ExternalCustomerProfileID"),
                    }});
                return result;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Starts from the new form's extra fields and adds the audit fields and
                // PersonTitle, each only when absent. For example, the new-form list of just
                // ExternalCustomerProfileID becomes six names with no duplicates.
                var res = NewFormAdditionalDataFields;
                var te = res.ToList();
                if (!te.Contains("Created"))
                    te.Add("Created");
                if (!te.Contains("CreatedBy"))
                    te.Add("CreatedBy");
                if (!te.Contains("Modified"))
                    te.Add("Modified");
                if (!te.Contains("ModifiedBy"))
                    te.Add("ModifiedBy");
                if (!te.Contains("PersonTitle"))
                    te.Add("PersonTitle");
                res = te.ToArray();
                return res;
            }
        }

        public override string NewFormTitle
        {
            get { return "Add External Customer Profile"; }
        }

        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Fields for a manually created profile: the two identifiers, the owning person
                // and the system code, which are also the base of EditFormFields.
                return new List<LayoutFieldConfiguration> 
                {
                    FieldConfiguration.Auto("CustomerProfileID"),
                    FieldConfiguration.Auto("JalmeVoCustomerProfileID"),
                    FieldConfiguration.Auto("PersonID"),
                    FieldConfiguration.Auto("ExternalSystemCode"),
                };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Only the key is sent as extra data on the new form; the edit form adds the audit
                // fields and PersonTitle to this list.
                return new string[] { "ExternalCustomerProfileID" };
            }
        }
    }
}
