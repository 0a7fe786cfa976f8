/*
 * Configures the invoice admin view: the HTML templates that render an invoice, a payment-schedule
 * field set with a live preview reaction, the grid's search, columns, data fields and toolbar, and
 * the edit state and edit form. The header template is looked up once through a client setting
 * naming a stored template, with built-in markup as the fallback; the footer is always built in.
 * The static field set and reaction share property names, so the reaction's output fills the
 * summary and due date that the field set shows or hides. The grid toolbar's status picklist
 * writes StatusCodeFilter, which the grid search method reads back.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using System.Linq;
using System.Web;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, tw_Invoice, Guid>
    {
        /// <summary>
        /// Header markup with placeholders such as {{CompanyName}} and blocks such as {{#if
        /// PaidInFull}}, filled from the invoice's data when rendered.
        /// </summary>
        [TemplateField]
        public String InvoiceHeaderTemplate
        {
            get
            {
                // The lookup runs only on the first read; afterwards the cached text, stored or
                // fallback, is returned unchanged.
                if (!_invoice_header_checked)
                {
                    // A null setting, or an ID with no matching template, leaves the cached text
                    // unset, so the fallback below is used.
                    Guid? templateID = ClientSettingBase<Guid?, InvoiceHeaderTemplateID>.GetValue();
                    if (templateID.HasValue)
                    {
                        var template = Template.App.Get(templateID.Value);
                        if (template != null)
                        {
                            _invoice_header_template = template.TemplateText;
                        }
                    }
                    // The flag is set before the fallback check, so a stored template whose text
                    // is empty also falls back and is never looked up again.
                    _invoice_header_checked = true;
                    if (String.IsNullOrEmpty(_invoice_header_template))
                    {
                        // A null setting becomes an empty string, leaving the logo as a relative
                        // path; a value such as host/admin/ becomes host, so the logo path is
                        // appended directly after it.
                        String adminUrl = (ClientSettingBase<String, AdminUrl>.GetValue() ?? "").Replace("/admin/", "");
                        // The first row holds the logo and at most three stamps, each shown only
                        // while its flag is true. The second row pairs the company's contact block
                        // with the billing contact block. The third row shows the title, number
                        // and invoice date. Optional lines are wrapped in notEmpty blocks so an
                        // empty address line or phone adds no blank break.
                        _invoice_header_template = "\r\n" +
                            "                                        <section class=\"tw-invoice-row\">\r\n" +
                            "                                            <div class=\"tw-invoice-column-one\"><img src='" + adminUrl + "/client-assets/images/logos/logo-admin-wide-sm.png' /></div>\r\n" +
                            "                                            <div class=\"tw-invoice-column-two-and-three\" ></div>\r\n" +
                            "                                            <div class=\"tw-invoice-column-four\">\r\n" +
                            "                                                {{#if PaidInFull}}\r\n" +
                            "\t\t\t\t\t\t\t\t                <div class='stamp' style='display:inline;position:absolute;top:35px;right:13px;font-size:16px;font-family:Courier;border: solid 3px #fff;font-weight:bold;padding:2px;color:#fff;border-radius:10px;'>PAID IN FULL</div>\r\n" +
                            "\t\t\t\t\t\t\t\t                {{/if}}\r\n" +
                            "\r\n" +
                            "                                                {{#if IsOutstanding}}\r\n" +
                            "\t\t\t\t\t\t\t\t                <div class='stamp' style='display:inline;position:absolute;top:35px;right:13px;font-size:16px;font-family:Courier;border: solid 3px #fff;font-weight:bold;padding:2px;color:#fff;border-radius:10px;'>OUTSTANDING</div>\r\n" +
                            "\t\t\t\t\t\t\t\t                {{/if}}\r\n" +
                            "\r\n" +
                            "\t\t\t\t\t\t\t\t                {{#if IsPastDue}}\r\n" +
                            "\t\t\t\t\t\t\t\t                <div class='stamp' style='display:inline;position:absolute;top:35px;right: 24px;font-size:18px;font-family:Courier;border: solid 3px #A00;font-weight:bold;padding:2px;color:#A00;border-radius:10px;width: 100px;height: 55px;text-align: center;padding-top: 14px;'>OVERDUE</div>\r\n" +
                            "\t\t\t\t\t\t\t\t                {{/if}}\r\n" +
                            "                                            </div>\r\n" +
                            "                                        </section>\r\n" +
                            "                                        <section class=\"tw-invoice-row\">\r\n" +
                            "                                            <div class=\"tw-invoice-column-one\" style=\"margin-bottom: 20px\">\r\n" +
                            "                                                <i class=\"icon-envelope\" style=\"float: left; font-size: 20px; width: 20px; height: 30px; margin: 0 10px 25px 0; display: block;\"></i>\r\n" +
                            "                                                <section style=\"margin-bottom: 10px; min-height: 50px;\">\r\n" +
                            "                                                    <span style=\"text-transform: uppercase;\">{{CompanyName}}</span><br />\r\n" +
                            "\t\t\t\t\t\t\t\t\t\t\t        {{CompanyAddress1}}<br />\r\n" +
                            "\t\t\t\t\t\t\t\t\t\t\t        {{#notEmpty CompanyAddress2}}{{CompanyAddress2}}<br />{{/notEmpty}}\r\n" +
                            "\t\t\t\t\t\t\t\t\t\t\t        {{CompanyCity}}, {{CompanyState}} {{CompanyZipCode}}\r\n" +
                            "                                                </section>\r\n" +
                            "                                                <i class=\"icon-phone\" style=\"float: left; font-size: 20px; width: 20px; height: 30px; margin: 0 10px 10px 0; display: block; clear: left;\"></i>\r\n" +
                            "                                                <section>\r\n" +
                            "\t\t\t\t\t\t\t\t\t                {{#notEmpty CompanyPhone}}{{CompanyPhone}}<br />{{/notEmpty}}\r\n" +
                            "                                                    {{CompanyEmailAddress}}\r\n" +
                            "                                                </section>\r\n" +
                            "                                            </div>\r\n" +
                            "                                            <div class=\"tw-invoice-column-two-and-three\" style=\"margin-bottom: 20px\">\r\n" +
                            "                                                <section style=\"width: 100%; margin-bottom: 10px; min-height: 50px; text-align: right;\">\r\n" +
                            "\t\t\t\t\t\t\t\t\t                <span style=\"text-transform: uppercase;\">{{FullBillingName}}</span><br />\r\n" +
                            "                                                    {{FullBillingAddress}}\r\n" +
                            "                                                </section>\r\n" +
                            "                                                <section style=\"text-align: right;\">\r\n" +
                            "\t\t\t\t\t\t\t\t\t                {{#notEmpty BillingPhoneNumber}}{{BillingPhoneNumber}}<br />{{/notEmpty}}\r\n" +
                            "                                                    {{BillingEmail}}\r\n" +
                            "                                                </section>\r\n" +
                            "                                            </div>\r\n" +
                            "                                            <div class=\"tw-invoice-column-four\"></div>\r\n" +
                            "                                        </section>\r\n" +
                            "                                        <section class=\"tw-invoice-row\">\r\n" +
                            "                                            <div class=\"tw-invoice-column-one\">\r\n" +
                            "                                                <span style=\"font-size: 18px; font-weight: bold\">{{InvoiceTitle}}</span><br />\r\n" +
                            "                                                # {{InvoiceNumber}}<br />\r\n" +
                            "                                                {{date InvoiceDate \"m/d/Y\"}}\r\n" +
                            "                                            </div>\r\n" +
                            "                                            <div class=\"tw-invoice-column-two-and-three\"></div>\r\n" +
                            "                                            <div class=\"tw-invoice-column-four\"></div>\r\n" +
                            "                                        </section>";
                    }
                }
                // Holds the stored template text or the built-in markup, whichever was chosen on
                // the first read.
                return _invoice_header_template;
            }
            set
            {
            }
        }

        /// <summary>
        /// Footer markup with no lookup or caching; a new string is built on each read.
        /// </summary>
        [TemplateField]
        public String FooterTemplate
        {
            get
            {
                // The terms and purchase-order rows appear only when those values are non-empty,
                // while the notes row always renders; its min-height keeps the space even when
                // both description and note are empty.
                return "\r\n" +
                    "                        {{#notEmpty Terms}}<section class=\"tw-invoice-row\">\r\n" +
                    "                            <div class=\"tw-invoice-column-one-and-two-and-three\"><strong>PAYMENT TERMS:</strong><br />{{Terms}}</div>\r\n" +
                    "                            <div class=\"tw-invoice-column-four\"></div>\r\n" +
                    "                        </section>{{/notEmpty}}\r\n" +
                    "                        {{#notEmpty PurchaseOrderNumber}}<section class=\"tw-invoice-row\">\r\n" +
                    "                            <div class=\"tw-invoice-column-one-and-two-and-three\">\r\n" +
                    "                                <strong>PAYMENT INFORMATION:</strong><br />\r\n" +
                    "                                P.O. Number: {{PurchaseOrderNumber}}<br />\r\n" +
                    "                            </div>\r\n" +
                    "                            <div class=\"tw-invoice-column-four\"></div>\r\n" +
                    "                        </section>{{/notEmpty}}\r\n" +
                    "                        <section class=\"tw-invoice-row\">\r\n" +
                    "                            <div class=\"tw-invoice-column-one-and-two-and-three\" style=\"min-height: 50px\">\r\n" +
                    "                                <strong>NOTES:</strong><br />\r\n" +
                    "                                {{#notEmpty InvoiceDescription}}{{InvoiceDescription}}<br />{{/notEmpty}}\r\n" +
                    "                                {{#notEmpty DisplayNote}}{{DisplayNote}}<br />{{/notEmpty}}\r\n" +
                    "                            </div>\r\n" +
                    "                            <div class=\"tw-invoice-column-four\"></div>\r\n" +
                    "                        </section>";
            }
            set
            {
            }
        }

        /// <summary>
        /// Starts from the base delete action and changes what happens after it runs.
        /// </summary>
        public override ActionConfiguration Delete
        {
            get
            {
                ActionConfiguration Delete = base.Delete;
                // After a successful delete the view moves on to the DeleteConfirm command, which
                // the grid toolbar also exposes.
                Delete.OnSuccessChangeToCommand = "DeleteConfirm";
                // The lambda wraps the incoming parameters in a one-item list and returns it as
                // the method's result.
                Delete.Method = MethodConfiguration.LambdaMethod(
                    p => new List<object> { p }
                );
                return Delete;
            }
        }
        /// <summary>
        /// Static, so any view can place the same schedule inputs in its layout; it pairs with
        /// PaymentScheduleCopyReaction through the property names used here.
        /// </summary>
        public static FieldSetConfiguration PaymentScheduleSelectionFieldSet()
        {
            // DueDate and the container carry opposite rules on the same choice: with "Paid all on
            // one Date" only DueDate shows, and with any other choice only the container shows.
            FieldSetConfiguration Fs = new FieldSetConfiguration
            {
                Collapsed = false,
                Collapsible = false,
                Label = LabelConfiguration.TextOnly("Payment Schedule"),
                Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto("PaymentScheduleTypeChoice"),
                    FieldConfiguration.Auto("DueDate").WithDataAwareness(new DataAwareChangeConfiguration
                    {
                        PropertyName = "PaymentScheduleTypeChoice",
                        Type = DataAwareChangeTypeEnum.HideIfDifferent,
                        Value = "Paid all on one Date"
                    }),
                    ContainerConfiguration.SimpleContainer(
                        SizeConfiguration.Anchor95,
                        new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("PaymentScheduleToCopyInvoiceID"),
                            new FH(new FFH
                            {
                                FieldConfiguration.Auto("PaymentScheduleDateChoice"),
                                FieldConfiguration.CheckBox("WeightedSchedule"),
                                FieldConfiguration.Auto("RoundToNearest"),
                                FieldConfiguration.Auto("RoundingChoice").WithDataAwareness(new DataAwareChangeConfiguration{
                                    PropertyName = "RoundToNearest",
                                    Value = 0,
                                    Type = DataAwareChangeTypeEnum.HideIfSame
                                })
                            }),
                            FieldConfiguration.Auto("PaymentScheduleCopySummary").WithTemplate("{{PaymentScheduleCopySummary}}").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName = "PaymentScheduleToCopyInvoiceID",
                                Value = null,
                                Type = DataAwareChangeTypeEnum.HideIfSame
                            })
                        }
                    ).WithDataAwareness(
                        new DataAwareChangeConfiguration
                        {
                            PropertyName = "PaymentScheduleTypeChoice",
                            Type = DataAwareChangeTypeEnum.HideIfSame,
                            Value = "Paid all on one Date"
                        }
                    )                    
                }
            };
            return Fs;
        }
        /// <summary>
        /// Builds a reaction that previews the schedule copied from another invoice whenever one of
        /// the trigger fields changes.
        /// </summary>
        public static ReactionConfiguration PaymentScheduleCopyReaction(String UniqueValueForReactionMethodName)
        {
            ReactionConfiguration Reaction = new ReactionConfiguration();
            // IsCreditMemo is read by the method below but is not a trigger, so changing it alone
            // does not rerun the preview.
            Reaction.Trigger = new ReactionTriggerConfiguration(
                "PaymentScheduleToCopyInvoiceID",
                "PaymentScheduleDateChoice",
                "WeightedSchedule",
                "RoundToNearest",
                "Amount",
                "RoundingChoice"
            );
            // Only the summary template is refreshed; the returned DueDate value travels with the
            // reaction's result.
            Reaction.TemplateRefreshes = new List<string> {
                "PaymentScheduleCopySummary"
            };
            // The caller's value is appended to the method name, so callers passing different
            // values register differently named reaction methods.
            Reaction.ReactionMethod = MethodConfiguration.ReactionLambdaMethod(
                "ps copy reaction method " + UniqueValueForReactionMethodName,
                p =>
                {
                    Guid? invoiceID = p.GetValueOr<Guid?>("PaymentScheduleToCopyInvoiceID", null);
                    Decimal RoundToNearest = 0.00m;
                    // If reading RoundToNearest throws, the exception is discarded and rounding
                    // stays at zero.
                    try
                    {
                        RoundToNearest = p.GetValueOr<Decimal>("RoundToNearest", Decimal.Zero);
                    }
                    catch (Exception e)
                    {
                        ;//Do nothing
                    }
                    // With no invoice selected an empty object is returned, so no field is
                    // changed.
                    if (invoiceID.HasValue)
                    {
                        Invoice.Full invoice = Invoice.App.GetByWithPaymentSchedules(invoiceID.Value);
                        // Missing inputs fall back to defaults: amount 0, the current time as the
                        // date choice, unweighted, "NORMAL_ROUNDING" and not a credit memo.
                        List<PaymentSchedule.Full> invoiceNewSchedule = PaymentSchedule.App.CalculateNewSchedules(
                            p.GetValueOr<Decimal>("Amount", Decimal.Zero), null, invoice, p.GetValueOr<String>("PaymentScheduleDateChoice", DateTime.Now.ToProperString()), 
                            p.GetValueOr<Boolean>("WeightedSchedule", false), RoundToNearest, p.GetValueOr<String>("RoundingChoice", "NORMAL_ROUNDING"),
                            p.GetValueOr<Boolean>("IsCreditMemo", false)
                        );
                        if (invoiceNewSchedule != null && invoiceNewSchedule.Count > 0)
                        {
                            // Each schedule becomes one list item of short date, amount in the
                            // current culture's currency with two decimals, and its MathExplain
                            // text; for example amounts 60 and 40 give two items in that order.
                            String scheduleString = String.Join(" ", invoiceNewSchedule.Select(x => String.Format("<li>{0:d}: {1:C2}{2}</li>", x.PaymentDueDate, x.AmountDue, x.MathExplain)));
                            return new { 
                                PaymentScheduleCopySummary = String.Format("<h4>The Following schedule will be created for this Invoice</h4><ol>{0}</ol>", scheduleString),
                                DueDate = invoiceNewSchedule.OrderByDescending(x => x.PaymentDueDate).Select(x => x.PaymentDueDate).FirstOrDefault()
                            };                            
                        }
                        else
                        {
                            // Clears DueDate and replaces the summary with a message when the
                            // calculation returns null or no schedules.
                            return new { 
                                PaymentScheduleCopySummary = "The Selected Invoice produces no matching Payment Schedules.",
                                DueDate = (String)null
                            };
                        }
                    }
                    else
                    {
                        return new { };
                    }
                }
            );

            return Reaction;
        }
        
        /// <summary>
        /// Grid rows come from an owner-aware search instead of the base grid query.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration
        {
            get
            {
                return MethodConfiguration.LambdaMethod(
                	p => 
                	{
	                    // OwnerID and StatusCodeFilter default to null when absent;
	                    // StatusCodeFilter is the value set by the status picklist added in
	                    // GridForm.
	                    var result = Invoice.App.SearchWithOwner(
                            p.GetValueOr<Guid?>("OwnerID", null), 
                            p.GetValueOr<String>("StatusCodeFilter", null), 
                            p.GetQueryModifiers()
                        );
                        return result;
                	}
                );
			}
        }

        /// <summary>
        /// Adds fields to the grid's data beyond the visible columns, including the status flags
        /// such as PaidInFull, IsOutstanding and IsPastDue.
        /// </summary>
        public override List<string> AdjustGridDataFields(List<string> DataFields)
        {
            return DataFields.AddTo("Amount")
                             .AddTo("LineItemCount")
                             .AddTo("FullBillingName")
                             .AddTo("BillingAddress")
                             .AddTo("BillingPhoneNumber")
                             .AddTo("BillingEmail")
                             .AddTo("TotalPaid")
                             .AddTo("Balance")
                             .AddTo("CurrentDue")
                             .AddTo("FutureDue")
                             .AddTo("TotalDue")
                             .AddTo("IsOverdue")
                             .AddTo("ShowExtendedCareLineItems")
                             .AddTo("PaidInFull")
                             .AddTo("IsCurrent")
                             .AddTo("IsOutstanding")
                             .AddTo("IsPastDue");

        }

        /// <summary>
        /// Replaces the default grid columns; InvoiceID and IsOverdue get no explicit width, while
        /// the others are set to 100, 120 or 200.
        /// </summary>
        public override List<GridColumnConfiguration> OverrideGridColumns
        {
            get
            {
                return new List<GridColumnConfiguration> {
                    GridColumnConfiguration.Simple("InvoiceID"),
                    GridColumnConfiguration.Simple("InvoiceDate", 100),
                    GridColumnConfiguration.Simple("InvoiceNumber", 100),
                    GridColumnConfiguration.Simple("StatusCode", 120),
                    GridColumnConfiguration.Simple("Amount", 120),
                    GridColumnConfiguration.Simple("TotalPaid", 120),
                    GridColumnConfiguration.Simple("Balance", 120),
                    GridColumnConfiguration.Simple("NextDueDate", 120),
                    GridColumnConfiguration.Simple("NextAmount", 120),
                    GridColumnConfiguration.Simple("InvoiceDescription", 200),
                    GridColumnConfiguration.Simple("CurrentDue", 120),
                    GridColumnConfiguration.Simple("PastDue", 120),
                    GridColumnConfiguration.Simple("FutureDue", 120),
                    GridColumnConfiguration.Simple("TotalDue", 120),
                    GridColumnConfiguration.Simple("IsOverdue")
                };
            }
        }
        /// <summary>
        /// Rebuilds the base toolbar for invoices; the removals run first so the inserts below do
        /// not duplicate the default buttons.
        /// </summary>
        public override LayoutConfiguration GridForm
        {
            get
            {
                var form = base.GridForm;
                form.TopToolbar.RemoveBy(item => item.PropertyName == "New");
                form.TopToolbar.RemoveBy(item => item.PropertyName == "Delete");
                // New goes back at the front with its own label and icon.
                form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("New").WithLabel(LabelConfiguration.TextAndIcon("New", "tw-icon-addnew")));
                // The index counts the New item inserted just above, so DeleteConfirm lands third
                // among the remaining items.
                form.TopToolbar.InsertAt(2, ToolbarItemConfiguration.Action("DeleteConfirm"));
                // The status filter is placed right after the grid search item and writes
                // StatusCodeFilter for the grid search method.
                form.TopToolbar.InsertAfter(
                    item => item.Type == ToolbarItemType.GridSearch,
                    ToolbarItemConfiguration.Picklist(typeof(InvoiceStatusPickList), "StatusCodeFilter", PrimitiveType.String, "By Invoice Status", 100, false, true, true, true)
                );
                // The type, credit-memo and reminder items are appended at the end, after any
                // items the base form already had.
                form.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(InvoiceTypeCodePickList), "TypeCode", PrimitiveType.String, "Invoice Type"));
                form.TopToolbar.Add(ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "IsCreditMemo", PrimitiveType.Bool, "Show Credit Memos"));
                form.TopToolbar.Add(ToolbarItemConfiguration.Action("PaymentReminderSendEmailView"));
                // Clearing the initial sort leaves row order to the search method.
                form.InitialSort = null;
                return form;
            }
        }
        /// <summary>
        /// Loads the edited invoice through GetWithOverdue and adds InvoiceLineItem to the types
        /// the edit state works on.
        /// </summary>
        public StateConfiguration ChangeEdit(StateConfiguration Edit)
        {
            Edit.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetWithOverdue");
            // A null list is replaced first, so the Add below works whether or not the base state
            // provided one.
            Edit.OperatingOnTypes = Edit.OperatingOnTypes ?? new List<Type>();
            Edit.OperatingOnTypes.Add(typeof(InvoiceLineItem));
            return Edit;
        }

        /// <summary>
        /// Adds invoice actions to the edit toolbar and extra data fields that the actions'
        /// visibility rules read.
        /// </summary>
        public LayoutConfiguration ChangeEditForm(LayoutConfiguration EditForm)
        {
            // The form does not listen for data changes; the Refresh action below reloads its
            // data.
            EditForm.ListenForDataChanges = false;
            EditForm.TopToolbar.Add(ToolbarItemConfiguration.Action("Refresh"));
            // nameof keeps the action name tied to the SingleInvoiceReport member if it is
            // renamed.
            EditForm.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(SingleInvoiceReport)));
            //Payment jalmeVo custom Logic
            EditForm.DataFields.AddRange(new string[] { "DonationID", "EditViewName", "EditCommand", "ShowApplyPayment", "IsARB", "IsGiftPaidInFull", "IsRecurGift", "InvoiceDescription", "IsCreditMemo",
                                                        "FamilyID", "HasPayments", "OwnerID", "PaidInFull" });
            // Change stays visible but unavailable once the invoice is paid in full.
            EditForm.TopToolbar.Add(ToolbarItemConfiguration.Action("Change").WithDataAwareness(new DataAwareChangeConfiguration {
                PropertyName = "PaidInFull",
                Value = true,
                Type = DataAwareChangeTypeEnum.NotAvailableIfSame
            }));
            // Once the invoice has payments, AddLineItem is hidden.
            EditForm.TopToolbar.Add(ToolbarItemConfiguration.Action("AddLineItem").WithDataAwareness(new DataAwareChangeConfiguration
            {
                PropertyName = "HasPayments",
                Value = true,
                Type = DataAwareChangeTypeEnum.HideIfSame
            }));
            // CreateCreditMemo is hidden when the invoice itself is a credit memo.
            EditForm.TopToolbar.Add(ToolbarItemConfiguration.Action("CreateCreditMemo").WithDataAwareness(new DataAwareChangeConfiguration
            {
                PropertyName = "IsCreditMemo",
                Value = true,
                Type = DataAwareChangeTypeEnum.HideIfSame
            }));
            // ApplyAvailableCredit and ReplacePaymentSchedule carry no visibility rule and are
            // always shown.
            EditForm.TopToolbar.Add(ToolbarItemConfiguration.Action("ApplyAvailableCredit"));
            EditForm.TopToolbar.Add(ToolbarItemConfiguration.Action("ReplacePaymentSchedule"));
            return EditForm;
        }
    }
}
