/*
 * Builds an admin view of pledge instalments that are due, made of state, action, link and layout
 * configurations that pair up by matching command strings. The Grid state takes its date range
 * from column filters or request values and its campaign, fund, appeal and status filters from the
 * request. It passes them, with the request's query modifiers, to
 * DonationPayment.GetPledgePaymentsDue, and ForDonationsForm provides the matching GRIDFORM
 * layout, whose toolbar pickers post those same keys. LogManualPledgePayments lists manual
 * pledges, and from a selected row MakePayment loads the donation into MakePaymentForm, whose
 * posted values ApplyPayment or ApplyPaymentAndEmail turn into an offline payment through
 * Donation.App. Toolbars and double clicks name actions and links by property name, so renaming a
 * property means updating every string that refers to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Admin view of pledge instalments falling due. It offers a filtered grid, a list of manually
    /// logged pledges, a form for recording an offline payment against a pledge, and an export.
    /// </summary>
    public class PledgePaymentsDueView : ViewConfiguration
    {
        /// <summary>
        /// Key used by Export to identify the selected rows.
        /// </summary>
        [DataField]
        public Guid PaymentScheduleID { get; set; }

        /// <summary>
        /// Listed in the DataFields of both grid layouts and of MakePaymentForm, and read back as
        /// "DonationID" by both payment actions, which need it.
        /// </summary>
        [DataField]
        public Guid DonationID { get; set; }

        /// <summary>
        /// Held as text. The main grid sorts on it descending by default and the manual list sorts
        /// on it ascending.
        /// </summary>
        [DataField]
        [Sortable]
        [NiceName("Payment Due Date")]
        public string PaymentDueDate { get; set; }

        /// <summary>
        /// The display label holds an inline HTML span. Both grid layouts load this value, but only
        /// the main grid gives it a column.
        /// </summary>
        [DataField]
        [NiceName("Donated By <span style='font-size: 11px'>(Hard Credit Recipient)</span>")]
        [Searchable]
        [Sortable]
        [DoNotEncode]
        public string GivingName { get; set; }

        [DataField]
        [NiceName("Donor Profile")]
        [Searchable]
        [Sortable]
        public string DonorProfile { get; set; }

        /// <summary>
        /// The amount of a single instalment, shown as a 100-wide column in both grids.
        /// </summary>
        [DataField]
        [NiceName("Amount Due")]
        [Sortable]
        public decimal PaymentScheduleAmountDue { get; set; }        

        /// <summary>
        /// The main grid's Status picklist posts its choice under this same key, and Grid passes it
        /// to the query as a string.
        /// </summary>
        [DataField]
        [NiceName("Status")]
        [Searchable]
        [Sortable]
        public string Status { get; set; }

        [DataField]
        [NiceName("Invoice No.")]
        [Searchable]
        [Sortable]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Campaign, Appeal and Fund hold display titles. Filtering uses the separate
        /// DonationCampaignID, DonationAppealID and FundID picklist values, not these text fields.
        /// </summary>
        [DataField]
        [NiceName("Campaign")]
        [Searchable]
        [Sortable]
        public string Campaign { get; set; }

        [DataField]
        [NiceName("Appeal")]
        [Searchable]
        [Sortable]
        public string Appeal { get; set; }

        [DataField]
        [NiceName("Fund")]
        [Searchable]
        [Sortable]
        public string Fund { get; set; }

        /// <summary>
        /// Grid state. It reads the date range and the campaign, fund, appeal and status filters,
        /// then returns the matching pledge payments due.
        /// </summary>
        public StateConfiguration Grid
        {
            get
            {
                // A new configuration is built on each read. Its LayoutCommand GRIDFORM is the one
                // ForDonationsForm declares, which is how the state and that layout pair up.
                return new StateConfiguration
                {
                    Command = "GRID",
                    LayoutCommand = "GRIDFORM",
                    OperatingOnTypes = new List<Type> { typeof(Payment) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // The same modifier object supplies the date column filters here and is
                        // passed whole to the query below, so whatever else it carries reaches the
                        // query unchanged.
                        var queryModifier = p.GetQueryModifiers();

                        // ColumnFilters may be null, and both lookups below test for that before
                        // searching it.
                        var filters = queryModifier.ColumnFilters;

                        // A column filter named BeginDate or EndDate takes priority over the
                        // request value of the same name; the request value is used only when no
                        // such filter is present.
                        var beginDate = filters == null ? null : filters.Where(x => x.PropertyName == "BeginDate").Select(x => x.Value).FirstOrDefault();
                        // If several filters share the name, FirstOrDefault keeps the first one.
                        // If there are none, the value stays null and the fallback below applies.
                        var endDate = filters == null ? null : filters.Where(x => x.PropertyName == "EndDate").Select(x => x.Value).FirstOrDefault();

                        if(beginDate == null)
                        {
                            // Falls back to the BeginDate request value, for example one posted by
                            // the toolbar date picker of that name, and stays null if that value
                            // is absent too.
                            beginDate = p.GetValueOr<string>("BeginDate", null);
                        }
                        if(endDate == null)
                        {
                            endDate = p.GetValueOr<string>("EndDate", null);
                        }

                        // Convert.ToDateTime parses with the current culture and throws
                        // FormatException on a non-empty string it cannot read. Null or empty
                        // leaves that side of the range open.
                        DateTime? begin;
                        if (!string.IsNullOrEmpty(beginDate))
                        {
                            // Text with no time part parses to midnight of that day, so the start
                            // bound begins at the start of the day.
                            begin = Convert.ToDateTime(beginDate);
                        }
                        else
                        {
                            begin = null;
                        }

                        DateTime? end;
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            // Like the start bound, this parses to midnight of its day when the
                            // text has no time part.
                            end = Convert.ToDateTime(endDate);
                        }
                        else
                        {
                            end = null;
                        }

                        // No selection is passed, the campaign-list argument is null and empty
                        // campaigns are excluded, so the results are narrowed by the single-value
                        // toolbar filters, the date range and the modifier.
                        return DonationPayment.GetPledgePaymentsDue(
                            SelectedIDs: null, 
                            BeginDate: begin, 
                            EndDate: end, 
                            DonationCampaignID: p.GetValueOr<Guid?>("DonationCampaignID", null),
                            FundID: p.GetValueOr<Guid?>("FundID", null),
                            DonationAppealID: p.GetValueOr<Guid?>("DonationAppealID", null),
                            Status: p.GetValueOr<string>("Status", null),
                            modifier: queryModifier,
                            DonationCampaignIDs: null,
                            IncludeEmptyDonationCampaign: false);
                    })
                };
            }
        }

        /// <summary>
        /// Lists manual pledge payments due. No date or picklist filters are applied here.
        /// </summary>
        public StateConfiguration LogManualPledgePayments
        {
            get
            {
                // Pairs with LogManualPledgePaymentsForm through the LayoutCommand string, which
                // must match it exactly.
                return new StateConfiguration
                {
                    Command = "LogManualPledgePayments",
                    LayoutCommand = "LogManualPledgePaymentsForm",
                    Label = LabelConfiguration.TextAndIcon("Log Manual Pledge Payments", "tw-icon-payment"),
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Only a null selection and the request's query modifiers are passed, so
                        // the main grid's date and picklist filters play no part here.
                        return DonationPayment.GetManualPledgePaymentsDue(SelectedIDs: null, modifier: p.GetQueryModifiers());
                    })
                };
            }
        }
        
        public StateConfiguration MakePayment
        {
            get
            {
                // Needs a selected row and ADD permission on Payment. The named Donation.App
                // method loads the donation whose values fill MakePaymentForm, which is paired
                // through MAKEPAYMENTFORM.
                return new StateConfiguration
                {
                    Command = "MAKEPAYMENT",
                    LayoutCommand = "MAKEPAYMENTFORM",
                    Label = LabelConfiguration.TextAndIcon("Make Payment", "tw-icon-payment"),
                    SecureWith = new ViewSecurity(typeof(Payment), SecurityOperation.ADD),
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetExistingDonationAsAdminShapeWithPaymentsForPayment"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                // Referenced by name from the toolbars of MakePaymentForm and
                // LogManualPledgePaymentsForm.
                return ActionLibrary.Close("Close", "Cancel");
            }
        }
        
        /// <summary>
        /// Records an offline payment against the pledge and returns the payment result. The
        /// SendConfirmationEmail flag from the form is passed through unchanged.
        /// </summary>
        public ActionConfiguration ApplyPayment
        {
            get
            {
                // ApplyPayment and ApplyPaymentAndEmail share this configuration apart from the
                // command, label and method, so a flag changed here usually belongs in both.
                return new ActionConfiguration
                {
                    Command = "APPLYPAYMENT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Apply Payment", "tw-icon-saveandclose"),
                    ResetDirty = true,
                    CausesDataChange = true,
                    Close = true,
                    OperatingOnTypes = new List<Type> { typeof(Payment), typeof(PaymentAppliedToInvoice), typeof(PaymentSchedule), typeof(Donation) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing DonationID stays null, and a missing SendConfirmationEmail
                        // reads as false. MakePaymentForm lists both among its DataFields.
                        var donationID = p.GetValueOr<Guid?>("DonationID", null);
                        var applyPledgeAmount = p.GetValueOr<decimal>("ApplyPledgeAmount", decimal.Zero);
                        var sendConfirmationEmail = p.GetValueOr<bool>("SendConfirmationEmail", false);

                        // Payment date, payment options and the campaign, appeal and fund details
                        // come from the posted form values, not from a stored donation.
                        var donation = new AdminDonationShape();
                        // Reads the same request values p. For example, the PaymentOptions subview
                        // and the PaymentDate field of MakePaymentForm end up on this shape.
                        donation.ApplyDictionary(p);

                        var paymentDate = donation.PaymentDate;

                        // The note is built up in a fixed order: base text, then campaign, appeal
                        // and fund, each added only when its ID is set.
                        var note = $"Payment run through {RebrandingConfig.SystemName} for: Donation (Pledge Installment)";

                        // Each branch puts one leading space before the previous note. With
                        // campaign C and fund F set, the note becomes two spaces, the base text,
                        // ". Donation Campaign: C" and then ". Donation Fund: F".
                        if (donation.DonationCampaignID != null)
                        {
                            note = $" {note}. Donation Campaign: {donation.DonationCampaignTitle}";
                        }

                        if (donation.DonationAppealID != null)
                        {
                            note = $" {note}. Donation Appeal: {donation.DonationAppealTitle}";
                        }

                        if (donation.FundID != null)
                        {
                            note = $" {note}. Donation Fund: {donation.FundTitle}";
                        }

                        // donationID.Value throws InvalidOperationException when no DonationID was
                        // posted, so this action needs a selected donation. A missing
                        // ApplyPledgeAmount arrives as zero.
                        var paymentResult = Donation.App.ApplyOfflinePaymentToPledge(donationID.Value, applyPledgeAmount, donation.PaymentOptions, paymentDate, sendConfirmationEmail, note);

                        // The result from ApplyOfflinePaymentToPledge is returned as it is, with
                        // no success check here.
                        return paymentResult;
                    })
                };
            }
        }        

        /// <summary>
        /// Records the payment the same way as ApplyPayment. On success it also sends the external
        /// payment confirmation email using the template set in client settings.
        /// </summary>
        public ActionConfiguration ApplyPaymentAndEmail
        {
            get
            {
                // Uses the same selection, reset, data-change, close and operating-type settings
                // as ApplyPayment.
                return new ActionConfiguration
                {
                    Command = "ApplyPaymentAndEmail",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Apply Payment and Email", "tw-icon-sendnewemail-alternate"),
                    ResetDirty = true,
                    CausesDataChange = true,
                    Close = true,
                    OperatingOnTypes = new List<Type> { typeof(Payment), typeof(PaymentAppliedToInvoice), typeof(PaymentSchedule), typeof(Donation) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // From here to the ApplyOfflinePaymentToPledge call, the code repeats
                        // ApplyPayment line for line, so both actions record the same amount, date
                        // and note for the same input.
                        var donationID = p.GetValueOr<Guid?>("DonationID", null);
                        var applyPledgeAmount = p.GetValueOr<decimal>("ApplyPledgeAmount", decimal.Zero);
                        var sendConfirmationEmail = p.GetValueOr<bool>("SendConfirmationEmail", false);

                        var donation = new AdminDonationShape();
                        donation.ApplyDictionary(p);

                        var paymentDate = donation.PaymentDate;

                        var note = $"Payment run through {RebrandingConfig.SystemName} for: Donation (Pledge Installment)";

                        if (donation.DonationCampaignID != null)
                        {
                            note = $" {note}. Donation Campaign: {donation.DonationCampaignTitle}";
                        }

                        if (donation.DonationAppealID != null)
                        {
                            note = $" {note}. Donation Appeal: {donation.DonationAppealTitle}";
                        }

                        if (donation.FundID != null)
                        {
                            note = $" {note}. Donation Fund: {donation.FundTitle}";
                        }

                        // SendConfirmationEmail is still passed here. The extra email further down
                        // is sent whatever that flag holds.
                        var paymentResult = Donation.App.ApplyOfflinePaymentToPledge(donationID.Value, applyPledgeAmount, donation.PaymentOptions, paymentDate, sendConfirmationEmail, note);

                        // The invoice ID links this payment back to a full donation record, which
                        // is looked up after the success check.
                        var invoiceID = paymentResult.Data.GetValue<Guid>("InvoiceID");
                        
                        // InvoiceID comes from the payment result's data and is only used once the
                        // payment has succeeded.
                        if(paymentResult.WasSuccessful)
                        {
                            // Looks the donation up by invoice instead of reusing the posted
                            // DonationID.
                            var fullDonation = Donation.App.GetForInvoice(invoiceID);
                            // If no donation is found for the invoice, no email is sent and the
                            // payment result is still returned.
                            if (fullDonation != null)
                            {
                                // Any exception from reading the template setting or sending the
                                // email is swallowed. The caller gets the same payment result
                                // whether or not the email goes out.
                                try
                                {
                                    var donationPaymentConfirmationEmailTemplateID = ClientSettings.DonationExternalPaymentConfirmationEmailTemplateID.GetValue();
                                    // The email is sent for the donation found through the
                                    // invoice, and its result is not inspected.
                                    var emailResult = Donation.App.SendPaymentMadeConfirmationEmailForDonation(fullDonation.DonationID, donationPaymentConfirmationEmailTemplateID);                                    
                                }
                                catch(Exception)
                                {

                                }   
                            }
                        }
                        // Returned whether the payment failed, the invoice lookup found nothing or
                        // the email threw.
                        return paymentResult;
                    })
                };
            }
        }
        
        public ViewLinkConfiguration EditDonation
        {
            get
            {
                // Opens DonationAdminEditView at MAIN for the selected row. Both grids use it on
                // double click and in their toolbars.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationAdminEditView),
                    Command = "MAIN",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Edit Donation", "tw-icon-edit")
                };
            }
        }

        
        public ViewLinkConfiguration Export
        {
            // Appears in the main grid's toolbar. Two separate DonationPledgesDueQuery instances
            // are passed, one inside the datasource list and one on its own.
            get
            {
                // Export is offered only as a bulk action on selected rows, keyed by
                // PaymentScheduleID.
                return ExportMapView.CreateForBulkActionOnly(
                    "Export",
                    "PaymentScheduleID",
                    LabelConfiguration.TextAndIcon(
                        "Export",
                        "tw-icon-export"
                    ),
                    "ExportPledgePaymentsDue",
                    new List<IGalsanexDatasource>
                    {
                        new DonationPledgesDueQuery()
                    },
                    new DonationPledgesDueQuery()
                );
            }
        }
        

        /// <summary>
        /// Opens DonationAdminEditView in its own MAKEPAYMENT command, separate from this view's
        /// MakePayment state.
        /// </summary>
        public ViewLinkConfiguration EnterPaymentInfo
        {
            get
            {
                // Stays disabled until a row is selected, with the same selection rule as
                // MakePayment.
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(DonationAdminEditView),
                    Command = "MAKEPAYMENT",
                    Label = LabelConfiguration.TextAndIcon("Make Payment", "tw-icon-payment"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn()
                };
            }
        }
        
        /// <summary>
        /// Pairs with MakePayment through MAKEPAYMENTFORM. Its DataFields include the keys the
        /// payment actions read back (DonationID, ApplyPledgeAmount, SendConfirmationEmail,
        /// PaymentDate and PaymentOptions), so removing one leaves those actions without it.
        /// </summary>
        public LayoutConfiguration MakePaymentForm
        {
            get
            {
                // The template shows either the next-payment heading or the overdue notice,
                // depending on Overdue. The amount field rejects negative input and receives focus
                // first. The toolbar names Close, ApplyPayment and ApplyPaymentAndEmail must match
                // the property names.
                return new FormConfiguration
                {
                    LayoutCommand = "MAKEPAYMENTFORM",
                    DataFields = new List<string> { "DonationID", "PaymentOptions", "GivingName", "DonorProfileTitle", "SearchName", "DonatedOn", "Amount", "Payments", "PaymentSchedules", "PledgeDescription", "ApplyPledgeAmount", "Amount", "AmountPaid", "AmountRemaining", "NextPaymentDate", "NextPaymentAmount", "OverdueAmount", "Overdue", "SendConfirmationEmail", "HasConfirmationEmail", "PaymentDate" },
                    Label = LabelConfiguration.TextOnly("Make Payment to Open Pledge"),
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("ApplyPayment"),
                        ToolbarItemConfiguration.Action("ApplyPaymentAndEmail")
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
                        FieldConfiguration.MoneyField("ApplyPledgeAmount", "Pay this Amount",  new MoneyFieldConfiguration
                        {
                            AllowNegative = false
                        }),
                        FieldConfiguration.Auto("PaymentDate"),
                        SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONS").WithPropertyName("PaymentOptions")
                    }
                };
            }
        }

        /// <summary>
        /// Its LayoutCommand is GRIDFORM, the same as Grid's, so this is the layout the Grid state
        /// renders with.
        /// </summary>
        public LayoutConfiguration ForDonationsForm
        {
            get
            {
                // The BeginDate and EndDate pickers start at today and one month later as
                // current-culture short dates, which Grid parses back with Convert.ToDateTime. The
                // picklists post DonationCampaignID, FundID, DonationAppealID and Status, the
                // exact keys Grid reads.
                return new FormConfiguration
                {
                    LayoutCommand = "GRIDFORM",
                    DataFields = new List<string> { "DonationID", "PaymentScheduleID", "PaymentDueDate", "GivingName", "DonorProfile", "PaymentScheduleAmountDue", "InvoiceNumber", "Campaign", "Appeal", "Fund", "Status" },
                    Label = LabelConfiguration.TextOnly("Pledge Payments Due"),
                    CssClass = "tw-pledge-payments-due-view",
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.DatePicker("BeginDate").WithInitialValue(DateTime.Now.ToShortDateString()),
                        ToolbarItemConfiguration.DatePicker("EndDate").WithInitialValue(DateTime.Now.AddMonths(1).ToShortDateString()),                        
                        ToolbarItemConfiguration.Action("EditDonation"),
                        ToolbarItemConfiguration.Picklist(typeof(DonationCampaign.DonationCampaignPickList), "DonationCampaignID", PrimitiveType.Guid, "By Campaign", 100, true, false, true, true),
                        ToolbarItemConfiguration.Picklist(typeof(Fund.FundPickList), "FundID", PrimitiveType.Guid, "By Fund", 100, true, false, true, true),                        
                        ToolbarItemConfiguration.Picklist(typeof(DonationAppeal.DonationAppealPickList), "DonationAppealID", PrimitiveType.Guid, "By Appeal", 100, true, false, true, true),
                        ToolbarItemConfiguration.Picklist(typeof(PaymentScheduleStatusPickList), "Status", PrimitiveType.STRING, "By Status", 100, true, false, true, true),
                        ToolbarItemConfiguration.Search,
                        ToolbarItemConfiguration.Action("Export")
                    },                                        
                    InitialSort = new SortBy { PropertyName = "PaymentDueDate", Direction = SortDirection.DESC },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // A double click opens the row through the EditDonation link, the same
                            // as the toolbar button.
                            DoubleClickPropertyName = "EditDonation",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("PaymentDueDate", 80),
                                GridColumnConfiguration.Simple("Status", 100),
                                GridColumnConfiguration.Simple("GivingName", 80),
                                GridColumnConfiguration.Simple("DonorProfile", 100),
                                GridColumnConfiguration.Simple("PaymentScheduleAmountDue", 100),
                                GridColumnConfiguration.Simple("InvoiceNumber", 120),
                                GridColumnConfiguration.Simple("Campaign", 100),
                                GridColumnConfiguration.Simple("Appeal", 100),
                                GridColumnConfiguration.Simple("Fund", 100)
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }

        public LayoutConfiguration LogManualPledgePaymentsForm
        {
            get
            {
                // DonationID gets a zero-width column, so each row carries it for the selected-row
                // toolbar actions without showing it. Rows are sorted by due date ascending, the
                // reverse of the main grid.
                return new FormConfiguration
                {
                    LayoutCommand = "LogManualPledgePaymentsForm",
                    DataFields = new List<string> { "DonationID", "PaymentScheduleID", "PaymentDueDate", "GivingName", "DonorProfile", "PaymentScheduleAmountDue", "InvoiceNumber", "Campaign", "Appeal", "Fund", "Status", "DonationID" },
                    Label = LabelConfiguration.TextOnly("Manual Pledge Payments Due"),
                    CssClass = "tw-pledge-payments-due-view",                    
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("Close"),
                        ToolbarItemConfiguration.Action("MakePayment"),
                        ToolbarItemConfiguration.Action("EditDonation")
                    },                                        
                    InitialSort = new SortBy { PropertyName = "PaymentDueDate", Direction = SortDirection.ASC },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration
                        {
                            // A double click opens EditDonation, the same link as the toolbar
                            // button.
                            DoubleClickPropertyName = "EditDonation",
                            ColumnSetup = new List<GridColumnConfiguration>
                            {
                                GridColumnConfiguration.Simple("DonationID", 0),
                                GridColumnConfiguration.Simple("PaymentDueDate", 80),
                                GridColumnConfiguration.Simple("Status", 100),
                                GridColumnConfiguration.Simple("DonorProfile", 100),
                                GridColumnConfiguration.Simple("PaymentScheduleAmountDue", 100),
                                GridColumnConfiguration.Simple("InvoiceNumber", 120),
                                GridColumnConfiguration.Simple("Campaign", 100),
                                GridColumnConfiguration.Simple("Appeal", 100),
                                GridColumnConfiguration.Simple("Fund", 100)
                            }
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>
                    {
                        PagingConfiguration.DefaultOn
                    }
                };
            }
        }

       
    }
}
