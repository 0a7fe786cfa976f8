/*
 * Configures a donor-portal screen for one open pledge. The properties marked DataField hold the
 * pledge, donor-profile and payment-progress values. Each state pairs a loader method with a
 * layout command, and the form with the same command renders that state. MainForm shows pledge
 * progress, payment tables and a DONORPROFILE subview. Its Make Payment link names the MakePayment
 * state and passes DonationID; MakePaymentForm collects an amount and payment options, and its
 * ApplyPayment action builds a description and applies the payment to the pledge through
 * Donation.App.ApplyOfflinePaymentToPledge.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views.Portals.Donor
{
    /// <summary>
    /// Every state, action and form property builds a new configuration object on each get, so
    /// nothing built here is cached or shared between reads.
    /// </summary>
    public class ActiveDonationView : ViewConfiguration
    {
        #region DataFields
        /// <summary>
        /// Carried by every form. It is the key that ApplyPayment reads, that the Make Payment link
        /// sends, and that the MakePayment state pairs with ParentID.
        /// </summary>
        [DataField]
        public Guid? DonationID { get; set; }
        [DataField]
        public Guid? DonorProfileID { get; set; }
        [DataField]
        [NiceName("Email Address")]
        public string EmailAddressTitle { get; set; }
        [DataField]
        [NiceName("Phone Number")]
        public string PhoneNumberTitle { get; set; }
        [DataField]
        [NiceName("Mailing Address")]
        public string AddressTitle { get; set; }
        [DataField]
        public Guid? ParentID { get; set; }
        [DataField]
        public int? ParentSystemClassID { get; set; }
        [DataField]
        public string ParentTitle { get; set; }
        [DataField]
        public string ParentSystemClassTitle { get; set; }
        [DataField]
        public string DonorProfileTitle { get; set; }
        /// <summary>
        /// GivingName and the four description strings below carry DoNotEncode. GivingName appears
        /// in the MainForm label and in the MakePaymentForm text.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string GivingName { get; set; }
        [DataField]
        public decimal? Amount { get; set; }
        /// <summary>
        /// The each block in DonorProfileForm reads SearchName, Default, AddressTitle,
        /// PhoneNumberTitle and EmailAddressTitle from every entry in this list.
        /// </summary>
        [DataField]
        public List<DonorProfileJoin.Full> Members { get; set; }
        /// <summary>
        /// This value is shown as text and also used as the CSS width of the progress bar, so 40
        /// renders "40% complete" and a bar with width:40%.
        /// </summary>
        [DataField]
        public int PledgeCompletePercent { get; set; }
        [DataField]
        public decimal? AmountPaid { get; set; }
        [DataField]
        public decimal? AmountRemaining { get; set; }

        /// <summary>
        /// Entered through the MakePaymentForm money field, which rejects negatives and gets focus
        /// when the form opens. ApplyPayment reads it with a default of 0.
        /// </summary>
        [DataField]
        public decimal? ApplyPledgeAmount { get; set; }
        [DataField]
        [DoNotEncode]
        public string TypeDescription { get; set; }
        [DataField]
        [DoNotEncode]
        public string TypeSubDescription { get; set; }
        [DataField]
        [DoNotEncode]
        public string PledgeDescription { get; set; }

        [DataField]
        [DoNotEncode]
        public string PaymentDescription { get; set; }

        /// <summary>
        /// Filled by the UnifiedPaymentItemsView subview that is bound to this property name in
        /// MakePaymentForm.
        /// </summary>
        [DataField]
        public PaymentOptionsShape PaymentOptions { get; set; }

        /// <summary>
        /// The Make Payment link in MainForm is rendered only when this is false.
        /// </summary>
        [DataField]
        public bool HasSubscriptions { get; set; }


        [DataField]
        public List<PaymentAppliedToInvoice.Full> Payments { get; set; }

        [DataField]
        public List<PaymentSchedule.Full> PaymentSchedules { get; set; }


        /// <summary>
        /// Kept as a string and formatted by the template date helper as 'm/d/Y'. It serves both as
        /// the upcoming due date and as the date a missed payment was due.
        /// </summary>
        [DataField]
        public string NextPaymentDate { get; set; }

        [DataField]
        public decimal? NextPaymentAmount { get; set; }

        [DataField]
        public decimal? OverdueAmount { get; set; }

        /// <summary>
        /// Both forms use this flag to choose between the "Next Payment" heading and the red
        /// overdue notice with OverdueAmount.
        /// </summary>
        [DataField]
        public bool Overdue { get; set; }
        #endregion
        #region States
        /// <summary>
        /// Entry state. It loads through DonorPortal.App.GetActiveDonation and renders MAINFORM.
        /// Donation, PaymentAppliedToInvoice and Payment are listed as the types it operates on.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                return new StateConfiguration("MAIN")
                {
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(DonorPortal.App), "GetActiveDonation"),
                    OperatingOnTypes = new List<Type> { typeof(Donation), typeof(PaymentAppliedToInvoice), typeof(Payment) }
                };
            }
        }
        /// <summary>
        /// The state that MainForm's Donor Information subview requests by the name "DONORPROFILE".
        /// It fills DonorProfileForm from Donation.App.
        /// </summary>
        public StateConfiguration DonorProfile
        {
            get
            {
                return new StateConfiguration("DONORPROFILE")
                {
                    LayoutCommand = "DONORPROFILEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetDonorProfileInformationForDonation")

                };
            }
        }
        /// <summary>
        /// Reuses the DONORPROFILEFORM layout but loads through the recurring-template variant of
        /// the Donation.App method.
        /// </summary>
        public StateConfiguration DonorProfileForRecur
        {
            get
            {
                return new StateConfiguration("DONORPROFILEFORRECUR")
                {
                    LayoutCommand = "DONORPROFILEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetDonorProfileInformationForDonationRecurTemplate")

                };
            }
        }
        /// <summary>
        /// Opened from the Make Payment link with a DonationID parameter. The ParameterMap pairs
        /// DonationID with ParentID. A selection is required, and the first item is auto-selected.
        /// </summary>
        public StateConfiguration MakePayment
        {
            get
            {
                return new StateConfiguration("MAKEPAYMENT")
                {
                    LayoutCommand = "MAKEPAYMENTFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(DonorPortal.App), "GetActiveDonationForPayment"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ParameterMapping = new ParameterMap("DonationID", "ParentID")

                };
            }
        }
        /// <summary>
        /// Submits MakePaymentForm. After the lambda runs, the action resets the dirty flag,
        /// reports a data change for Payment, PaymentAppliedToInvoice and Donation, and closes the
        /// form.
        /// </summary>
        public ActionConfiguration ApplyPayment
        {
            get
            {
                return new ActionConfiguration("APPLYPAYMENT")
                {

                    Method = MethodConfiguration.LambdaMethod(delegate (ParameterDictionary p)
                    {
                        // The apply call uses id.Value, so parameters without DonationID throw
                        // InvalidOperationException before any payment is attempted.
                        Guid? id = p.GetValueOr<Guid?>("DonationID", null);
                        // A missing amount becomes 0 rather than failing here. Whatever happens
                        // with a zero amount is left to ApplyOfflinePaymentToPledge.
                        decimal amt = p.GetValueOr<decimal>("ApplyPledgeAmount", 0);
                        // The same parameter dictionary is copied onto an AdminDonationShape. It
                        // supplies the payment options and the campaign, appeal and fund IDs and
                        // titles used below.
                        AdminDonationShape admin = new AdminDonationShape();
                        admin.ApplyDictionary(p);

                        // Each optional part is added only when its ID has a value, in the order
                        // campaign, appeal, fund. Each format call also prefixes a space. With a
                        // campaign "C" and a fund "F" set, the text ends ". Donation Campaign: C.
                        // Donation Fund: F" and starts with two spaces.
                        string description = String.Format("Payment run through {0} for: Donation (Pledge Installment)", RebrandingConfig.SystemName);
                        if (admin.DonationCampaignID.HasValue)
                            description = String.Format(" {0}. Donation Campaign: {1}", description, admin.DonationCampaignTitle);
                        if (admin.DonationAppealID.HasValue)
                            description = String.Format(" {0}. Donation Appeal: {1}", description, admin.DonationAppealTitle);
                        if (admin.FundID.HasValue)
                            description = String.Format(" {0}. Donation Fund: {1}", description, admin.FundTitle);

                        // Passes null and false as the fourth and fifth arguments. Whatever the
                        // call returns is handed back as the action's result.
                        var ps = Donation.App.ApplyOfflinePaymentToPledge(id.Value, amt, admin.PaymentOptions, null, false, description);

                        return ps;

                    }),

                    ResetDirty = true,
                    OperatingOnTypes = new List<Type> { typeof(Payment), typeof(PaymentAppliedToInvoice), typeof(Donation) },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Apply Payment", "tw-icon-saveandclose"),
                    CausesDataChange = true,
                    Close = true
                };
            }
        }

        /// <summary>
        /// A shared close action, given the labels "Close" and "Cancel". Both form toolbars refer
        /// to it by the name "Close".
        /// </summary>
        public ActionConfiguration Close
        {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }
        #endregion
        #region Forms
        /// <summary>
        /// Rendered for the MAIN state. The label and the templates rely on the DataFields listed
        /// inside, so a field used in a template must also appear in that list.
        /// </summary>
        public  LayoutConfiguration MainForm
        {
            get
            {
                // The snippet is looked up by key on every build of the form. It is used only when
                // it is non-empty; see the insert at the end of this getter.
                string snippet = Snippet.App.GetHtml("portal.donation.changepledge");
                FormConfiguration form = new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>
                    {
                        "DonationID", "DonorProfileID", "Payments", "PaymentSchedules", "PaymentDescription", "PledgeDescription", "PledgeCompletePercent", "AmountRemaining", "AmountPaid", "TypeDescription", "DonorProfileTitle", "GivingName", "Amount", "HasSubscriptions", "NextPaymentDate", "NextPaymentAmount", "OverdueAmount", "Overdue"
                    },
                    Label = LabelConfiguration.TextOnly("Open Pledge for {{money Amount}} given by {{GivingName}}"),
                    ListenForDataChanges = true,
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new FFH
                        {
                            // The left box holds the pledge summary template, then the payments
                            // and schedule fieldsets side by side. The right box embeds this same
                            // view in its DONORPROFILE state, so donor details load through their
                            // own method.
                            new BoxFormConfiguration
                            {
                                // In the template below, data-action-property-name must match the
                                // MakePayment property name. The DonationID in data-parameters
                                // feeds that state's parameter mapping. The "incomplete" class on
                                // the remaining amount is added only while AmountRemaining is not
                                // 0.
                                Label = LabelConfiguration.TextOnly("Pledge Information"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField(@"
                                        <div class=""row"">
                                            <div class=""col-sm-7"">
                                                <h4>{{TypeDescription}}</h4>
                                                {{#notEqual Overdue true}}
                                                <h5>Next Payment of {{money NextPaymentAmount}} due on {{date NextPaymentDate 'm/d/Y'}}</h5>
                                                {{/notEqual}}                                                
                                                {{#equal Overdue true}}
                                                <p class=""red bolder"">Payment is overdue.<br/>{{money OverdueAmount}} was due on {{date NextPaymentDate 'm/d/Y'}}</p>
                                                {{/equal}}
                                            </div>
                                            <div class=""col-sm-5"">
                                                {{#equal HasSubscriptions false}}
                                                <a style=""bottom:0; font-size:22px !important;font-weight:bold;"" class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-success"" data-action-property-name=""MakePayment""
                                                data-parameters='{ ""DonationID"": ""{{DonationID}}"" }'>Make Payment</a>
                                                {{/equal}}
                                            </div>
                                        </div>
                                        {{#notEmpty PledgeDescription}}<p>{{PledgeDescription}}</p>{{/notEmpty}}
                                        {{#notEmpty PaymentDescription}}<p>{{PaymentDescription}}</p>{{/notEmpty}}
                                        <hr class=""tw-thin"" />
                                        <div class=""row"">
                                            <div class=""col-sm-10"">
                                                <span>Pledge is <b>{{PledgeCompletePercent}}%</b> complete </span>
                                                <span>
                                                    <div class=""tw-progress-bar"">
                                                        <div style=""width:{{PledgeCompletePercent}}%;""></div>
                                                        <div style=""position: absolute; top: 20px; left: 40%; background-color:transparent;"">
                                                        <span{{#notEqual AmountRemaining 0}} class=""tw-donation-amount-incomplete;""{{/notEqual}}>{{money AmountRemaining}}</span> remains</div>
                                                    </div>
                                                </span>
                                            </div>
                                            <div class=""col-sm-2"">&nbsp;</div>
                                        </div>
                                        <br/>
                                    "),
                                    new FFH
                                    {
                                        GetPaymentsFieldset(),
                                        GetPaymentSchedulesFieldset()
                                    }

                                }
                            }
                        ,
                            new BoxFormConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Donor Information"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    SubviewConfiguration.Simple("null", typeof(ActiveDonationView), "DONORPROFILE")
                                }
                            }
                        }
                    }
                };
                // Placing the snippet at index 0 puts it above the pledge and donor boxes. With no
                // snippet, the form keeps its single top-level row.
                if (!string.IsNullOrEmpty(snippet))
                    form.Items.InsertAt(0, FieldConfiguration.TemplateField(snippet));
                return form;
            }
        }
        /// <summary>
        /// Renders the DONORPROFILE state in two halves of width 6. The left half shows the
        /// hard-credit recipient with address, phone and email, printing "None." for each empty
        /// one. The right half shows the profile title and every member, marking the default
        /// member.
        /// </summary>
        public LayoutConfiguration DonorProfileForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "DONORPROFILEFORM",
                    DataFields = new List<string>
                    {
                        "DonationID", "DonorProfileID", "DonorProfileTitle", "ParentID", "ParentTitle", "ParentSystemClassID", "ParentSystemClassTitle", "PhoneNumberTitle", "EmailAddressTitle", "AddressTitle", "Members"
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new FFH
                        {
                            { FieldConfiguration.TemplateField(@"
                                <h5>Donated By <span style='font-size: 11px'>(Hard Credit Recipient)</span></h5>
                                    <p>{{ParentTitle}} ({{ParentSystemClassTitle}})</p>
                                <h5>Mailing Address</h5>
                                    {{#empty AddressTitle}}None.{{/empty}}
                                    {{#notEmpty AddressTitle}}<p>{{AddressTitle}}</p>{{/notEmpty}}
                                <h5>Phone Number</h5>
                                    {{#empty PhoneNumberTitle}}None.{{/empty}}
                                    {{#notEmpty PhoneNumberTitle}}<p>{{PhoneNumberTitle}}</p>{{/notEmpty}}
                                <h5>Email Address</h5>
                                    {{#empty EmailAddressTitle}}None.{{/empty}}
                                    {{#notEmpty EmailAddressTitle}}<p>{{EmailAddressTitle}}</p>{{/notEmpty}}"), 6 },
                            ContainerConfiguration.SimpleContainer( SizeConfiguration.FlexValue(6) ,new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.TemplateField(@"<h5>Donor Profile</h5>
                                    <p>{{DonorProfileTitle}}</p>
                                    <h5>Profile Members</h5>
                                    {{#each Members}}
                                        <div>
                                            <p>{{SearchName}}{{#equal Default true}} <b style='font-size: 11px; color: #666'>(Default)</b>{{/equal}}</p>
                                            <p style=""margin-left:20px;"" class=""tw-tiny-text"">{{#notEmpty AddressTitle}}{{AddressTitle}}/{{/notEmpty}}{{#notEmpty PhoneNumberTitle}}{{PhoneNumberTitle}}/{{/notEmpty}}{{EmailAddressTitle}}</p>
                                        </div>
                                    {{/each}}
                                ")
                            })
                        }
                    }
                };
            }
        }
        /// <summary>
        /// Rendered for the MAKEPAYMENT state. The toolbar lists ApplyPayment before Close. The
        /// amount field and the payment-options subview feed ApplyPledgeAmount and PaymentOptions,
        /// which ApplyPayment reads from its parameters. The summary template repeats MainForm's
        /// overdue logic.
        /// </summary>
        public LayoutConfiguration MakePaymentForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MAKEPAYMENTFORM",
                    DataFields = new List<string>
                    {
                        "DonationID", "PaymentOptions", "GivingName", "DonorProfileTitle", "SearchName", "DonatedOn", "Amount", "Payments", "PaymentSchedules", "PledgeDescription", "ApplyPledgeAmount","Amount", "AmountPaid", "AmountRemaining","NextPaymentDate", "NextPaymentAmount", "OverdueAmount", "Overdue"
                    },
                    Label = LabelConfiguration.TextOnly("Make Payment to Open Pledge"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("ApplyPayment"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    FocusPropertyName = "ApplyPledgeAmount",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(@"
                                <p>Make payment against Open Pledge of {{money Amount}} made by {{GivingName}}.<br/>{{money AmountRemaining}} remains to be paid.</p>
                                {{#notEqual Overdue true}}
                                <h5>Next Payment of {{money NextPaymentAmount}} due on {{date NextPaymentDate 'm/d/Y'}}</h5>
                                {{/notEqual}}                                                
                                {{#equal Overdue true}}
                                <p class=""red bolder"">Payment is overdue.<br/>{{money OverdueAmount}} was due on {{date NextPaymentDate 'm/d/Y'}}</p>
                                {{/equal}}
                        "),
                        FieldConfiguration.MoneyField("ApplyPledgeAmount", "Pay this Amount", new MoneyFieldConfiguration
                        {
                            AllowNegative = false
                        }),
                        SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "PUBLICONLINEONLY").WithPropertyName("PaymentOptions")
                    }
                };
            }
        }
        #endregion
        #region FieldSets
        /// <summary>
        /// Static, so any view can reuse it. It returns a collapsible fieldset that starts expanded
        /// and wraps the payments table template from DonationViewsLibrary.
        /// </summary>
        public static FieldSetConfiguration GetPaymentsFieldset()
        {
            return new FieldSetConfiguration
            {
                Collapsed = false,
                Collapsible = true,
                CssClass = "tw-tinytext",
                Label = LabelConfiguration.TextOnly("Applied Payments"),
                Items = new List<LayoutFieldConfiguration>
                    {
                        DonationViewsLibrary.GetPaymentsTableTemplate()
                    }
            };
        }
        /// <summary>
        /// Same layout as GetPaymentsFieldset but wraps the payment schedule table template.
        /// MainForm places the two side by side.
        /// </summary>
        public static FieldSetConfiguration GetPaymentSchedulesFieldset()
        {
            return new FieldSetConfiguration
            {
                Collapsed = false,
                Collapsible = true,
                CssClass = "tw-tinytext",
                Label = LabelConfiguration.TextOnly("Payment Schedule"),
                Items = new List<LayoutFieldConfiguration>
                    {
                        DonationViewsLibrary.GetPaymentScheduleTableTemplate()
                    }
            };
        }
        #endregion
    }
}
