/*
 * Configures an admin view for listing declined payments that are not yet resolved and for acting
 * on them. The Unresolved state loads rows from DeclinedPayment.App.GetUnresolvedDeclines and
 * shows them in the UnresolvedForm layout. The state and the layout are tied together by the
 * shared string "UNRESOLVEDFORM". Each row fills the data-field properties below; the grid shows
 * some of them, while the ID and edit-routing fields stay hidden but feed the links. From the
 * toolbar a user can open the record behind a selected row through ViewThing, or flag it with
 * MarkResolved, which calls DeclinedPayment.App.MarkAsResolved. States, actions, layouts and
 * toolbars refer to each other and to data fields by name strings, so a rename must be made in
 * every place that uses the name.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Each public property that returns a state, action, link or layout configuration builds a new
    /// object on every get, so nothing is shared between reads.
    /// </summary>
    public class DeclinedPaymentsView : ViewConfiguration
    {
        #region data fields

        /// <summary>
        /// Identifies the declined payment record; it is loaded with each row through the form's
        /// DataFields but has no grid column.
        /// </summary>
        [DataField]
        public Guid DeclinedPaymentID { get; set; }

        /// <summary>
        /// Invoice identifier carried with each row; like the other ID fields it is loaded but not
        /// displayed.
        /// </summary>
        [DataField]
        public Guid InvoiceID { get; set; }

        [DataField]
        public Guid DonationID { get; set; }

        [DataField]
        public Guid PrimaryKeyID { get; set; }

        /// <summary>
        /// NiceName supplies the display label used in place of the property name.
        /// </summary>
        [DataField]
        [NiceName("Type of Payment")]
        public string PaymentType { get; set; }

        [DataField]
        public string Type { get; set; }

        /// <summary>
        /// Holds, per row, the command that ViewThing sends when opening the linked item. ViewThing
        /// finds it by the property name "EditCommand", so renaming this property breaks the link
        /// without a compile error.
        /// </summary>
        [DataField]
        public string EditCommand { get; set; }

        /// <summary>
        /// Holds, per row, the view that ViewThing opens, read by the name "EditViewName". Together
        /// with EditCommand this lets one link open different kinds of records from the same grid,
        /// such as a donation or an application.
        /// </summary>
        [DataField]
        public string EditViewName { get; set; }

        /// <summary>
        /// Kept as a string and formatted for display through the DatetimeDisplay attribute; it is
        /// also the initial sort key of UnresolvedForm.
        /// </summary>
        [DataField]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateFormat1)]
        public string PaymentDate { get; set; }

        /// <summary>
        /// Shown through the {{money Amount}} template rather than as a raw decimal; the name
        /// inside the braces must match this property.
        /// </summary>
        [DataField]
        [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public decimal Amount { get; set; }

        [DataField]
        [NiceName("Description")]
        public string PaymentDescription { get; set; }

        /// <summary>
        /// Labelled "Payment for" and given the widest grid column (200), since it names the item
        /// the payment belongs to.
        /// </summary>
        [DataField]
        [NiceName("Payment for")]
        public string ParentTitle { get; set; }
        
        [DataField]
        public string TransactionId { get; set; }

        #endregion

        #region states

        /// <summary>
        /// Entry state of the view: the command UNRESOLVED selects it, and its LayoutCommand must
        /// equal the LayoutCommand of UnresolvedForm for the rows to be shown there. The rows come
        /// from invoking GetUnresolvedDeclines on DeclinedPayment.App by method name, so the
        /// compiler does not check that the name exists.
        /// </summary>
        public StateConfiguration Unresolved
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "UNRESOLVED",
                    LayoutCommand = "UNRESOLVEDFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(DeclinedPayment.App), "GetUnresolvedDeclines"),
                    OperatingOnTypes = new List<Type>() { typeof(DeclinedPayment) },
                };
            }
        }

        #endregion

        #region actions

        /// <summary>
        /// Enabled only when a row is selected. It then invokes MarkAsResolved on
        /// DeclinedPayment.App, again by name string. CausesDataChange marks the action as changing
        /// data, and UnresolvedForm sets ListenForDataChanges. The label warns users to mark a row
        /// only when they are certain.
        /// </summary>
        public ActionConfiguration MarkResolved
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "MARKRESOLVED",
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("Mark as Resolved (Careful! Don't mark until certain)", "tw-icon-eraser"),
                    Method = MethodConfiguration.MethodInvoke(typeof(DeclinedPayment.App), "MarkAsResolved"),
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(DeclinedPayment) },
                };
            }
        }

        #endregion

        #region links

        /// <summary>
        /// Opens the record that the selected row points to, in a new window. Instead of a fixed
        /// view and command, it reads the view name and command from the row's EditViewName and
        /// EditCommand properties. Both property names are given as strings and must match the data
        /// fields above.
        /// </summary>
        public ViewLinkConfiguration ViewThing
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    GetCommandFromPropertyName = "EditCommand",
                    GetViewNameFromPropertyName = "EditViewName",
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("View Item<br />(e.g., Donation, Application, etc.) Tied to Payment", "tw-icon-export-square")
                };
            }
        }

        /// <summary>
        /// Opens InvoiceView with the fixed command EDIT in a new window and needs a selected row.
        /// Unlike ViewThing, its target does not vary per row.
        /// </summary>
        public ViewLinkConfiguration ViewInvoice
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(InvoiceView),
                    Command = "EDIT",
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                    Label = LabelConfiguration.TextAndIcon("View Invoice", "tw-icon-viewlatest")
                };
            }
        }

        #endregion

        #region layouts

        /// <summary>
        /// Layout shown by the Unresolved state through the shared LayoutCommand UNRESOLVEDFORM.
        /// DataFields lists the properties loaded for each row, and the grid columns and links draw
        /// on those fields. The top toolbar names the ViewThing and MarkResolved properties by
        /// string. Rows start sorted by PaymentDate ascending, and the bottom toolbar pages them 25
        /// at a time.
        /// </summary>
        public LayoutConfiguration UnresolvedForm
        {
            get
            {
                // The first item is a full-width container holding a help panel. Its button uses
                // Bootstrap's collapse toggle to show and hide the div whose id matches the
                // button's data-target, so the two ids must stay equal. The grid that follows
                // gives each column a fixed width: 80 for date, type and amount, 100 for
                // description and transaction, and 200 for ParentTitle.
                return new FormConfiguration()
                {
                    LayoutCommand = "UNRESOLVEDFORM",
                    DataFields = new List<string>() { "DeclinedPaymentID", "InvoiceID", "PrimaryKeyID", "PaymentType", "PaymentDate", "PaymentAmount", "ParentTitle", "TransactionId", "Amount", "PaymentDescription", "EditCommand", "EditViewName", "DonationID" },
                    Label = LabelConfiguration.TextOnly("Unresolved Payment Declines"),
                    CssClass = "tw-unresolved-payment-declines-wrapper",
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("ViewThing"),
                        ToolbarItemConfiguration.Action("MarkResolved"),
                    },
                    ListenForDataChanges = true,
                    InitialSort = new SortBy()
                    {
                        PropertyName = "PaymentDate",
                        Direction = SortDirection.Ascending
                    },
                    Items = new List<LayoutFieldConfiguration>() {
                        ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>() {
                            FieldConfiguration.TemplateField("<button class='btn btn-white btn-warning btn-bold' style='margin-bottom: 10px' data-toggle='collapse' data-target='#dodonorprofilemergehelp'> <span class='icon-question-circle orange'></span> Instructions and Help [+/-] <span class='icon-caret-down'></span></button>" +
                                                                "<div class='tw-assessment-note alert alert-info collapse' id='dodonorprofilemergehelp' style='height: auto; margin: 0px 0px 15px 15px; font-style: normal; float: left;'> " +
                                                                    "<span class='text-danger'>Important:</span> You are using the declined payments resolution utility. You may have arrived here because you noticed errors in your Nightly Reconcile email or you noticed a declined payment in your JalmeVo dashboard. A payment may be declined for a number of different reasons, so each declined payment may require a different strategy to resolve (e.g., updating payment information, contacting the payer, canceling the payment altogether, etc.). The following is a list of some common reasons why a payment me show up as declined below and strategies on how to resolve these cases." +
                                                                    "<br/> <br/> " +
                                                                    "Resolving any declined payment may require some detective work on your part. JalmeVo will try to retrieve information about the declined payment whenever possible and display this information (if available) in the donation that the payment is tied to. But for a fuller explanation of what happened that caused the decline, you may be required to go directly into your Authorize.net account and locate the payment in question and read the details of the decline there. NOTE: do not make any changes to this payment record in Authorize.net; you should only be using it for reference purposes to view details about the payment decline (not to make any changes)." +
                                                                    " <ul> <li style='margin-bottom: 5px;'> Problem: You have overdue payments in JalmeVo that Authorize.net is reporting as paid<br/> <ul> <li><em>Possible Reason</em> <ul> <li>The Transaction Details API has not been enabled in Authorize.net. JalmeVo needs this API in order to communicate with Authorize.net. If you have not enabled it in your Authorize.net account, then JalmeVo will be unable to accurately sync with the data on Authorize.net.</li></ul> </li><li><em>Possible Solution(s)</em> <ol> <li>Log in to your Authorize.net account. Click on the the 'ACCOUNT' tab. Locate the 'Security Settings' section and find the link for 'Transaction Details API.' Provide the information that Authorize.net requests and click the 'Enable Transaction Details API.'</li></ol> </li><li><em>Possible Reason</em> <ul> <li>Your Authorize.net account is in Test Mode. If your Authorize.net account is in Test Mode, then the transactions created in JalmeVo will not register correctly.</li></ul> </li><li><em>Possible Solution(s)</em> <ol> <li>Log in to your Authorize.net account. Click on the the 'ACCOUNT' tab. Locate the 'Security Settings' section and find the link for 'Test Nide.' Turn off test mode.</li></ol> </li></ul> </li><li style='margin-bottom: 5px;'> Error: Open Pledge by XXXX XXXX (XXXX XXXX) for $##.##<br/> ######## (No AuthNet subscription in any state was found in AuthNet) <ul> <li> <ul> <li><em>Possible Reason</em> <ul> <li>JalmeVo thinks that Authorize.net will be receiving and processing a payment installment on this donation on a future date but Authorize.net does not have any record of this pledge and so will not actually process anything on that date.</li></ul> </li><li><em>Possible Solution(s)</em> <ol> <li>View the donation tied to the failed payment and click on 'Change Pledge.' Select 'Cancel Automatic Payments and convert to Offiline Payments.' This will save you from having to re-enter the entire donation again from scratch, instead you will only have to re-enter payment information again. Now, you will need to reach out to the donor again and explain there is an issue and their future payment installments may not process. Kindly ask the donor if they wouldn't mind updating their payment information. Then, ask them if they prefer to pay online (via credit card or eCheck) or offline (e.g., cash, offline check, money order, etc.). If they prefer an offline option, just collect the payment offline and log it in JalmeVo like you would any other offline payment (i.e., go into the donation and click the 'Make a Payment' button). If, on the other hand, the donor says online instead, go back into the donation, click 'Change Pledge' and select 'Convert to Automatic Payments.' This will restart the electronic pledge and you can re-enter the donor's electronic information for credit card or eCheck at this time.</li></ol> </li></ul> </li><li> <ul> <li><em>Possible Reason</em> <ul> <li>This pledge installment was supposed to be paid via eCheck but the amount of the installment payment exceeds the limit your organization is allowed to accept.</li></ul> </li><li><em>Possible Solution(s)</em> <ol> <li>When you sign up to accept eChecks, Authorize.net's underwriter informs you of the maximum amount you may accept via eCheck payments. If you are unsure what the limit is, you may need to contact Authorize.net to find out. If the payment does indeed exceed your limits, you will need to work with Authorize.net to increase the maximum amount you are allowed to accept (if allowed). Whether you are allowed to increase the amount or not, you will need to collect the payment information from the donor again. The only difference is that if you are unable to increase the maximum amount, you will also need to ask the donor to either (A) make payments in some other form (e.g., offline checks, credit card, etc.) or (B) decrease the amount of the eCheck installment.<br/> <br/> Now, to actually resolve the issue (again, whether or not you were allowed to increase the eCheck limit) view the donation tied to the failed payment and click on 'Change Pledge.' Select 'Cancel Automatic Payments and convert to Offiline Payments.' This will save you from having to re-enter the entire donation again from scratch, instead you will only have to re-enter payment information again. Now, you will need to reach out to the donor again and explain there is an issue and their future payment installments may not process. Kindly ask the donor if they wouldn't mind updating their payment information. Then, ask them if they prefer to pay online (via credit card or eCheck) or offline (e.g., cash, offline check, money order, etc.). If they prefer an offline option, just collect the payment offline and log it in JalmeVo like you would any other offline payment (i.e., go into the donation and click the 'Make a Payment' button). If, on the other hand, the donor says online instead, go back into the donation, click 'Change Pledge' and select 'Convert to Automatic Payments.' This will restart the electronic pledge and you can re-enter the donor's electronic information for credit card or eCheck at this time.</li></ol> </li></ul> </li></ul> </li></ul></div>")
                        }),
                        new GridConfiguration()
                        {
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple("PaymentDate", 80),
                                GridColumnConfiguration.Simple("PaymentType", 80),
                                GridColumnConfiguration.Simple("Amount", 80),
                                GridColumnConfiguration.Simple("PaymentDescription", 100),
                                GridColumnConfiguration.Simple("ParentTitle", 200),
                                GridColumnConfiguration.Simple("TransactionId", 100),
                            },
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.OnWithPageSize(25) }
                };
            }
        }

        #endregion
    }
}
