/*
 * Defines the payment plan screens: the record's bound fields, the states that load data, the
 * actions that change it and the layouts that display it. Each state pairs a Command with a
 * LayoutCommand string that matches the LayoutCommand of one layout property, and its Method
 * supplies the data, either as a lambda or as an App method invoked by name. The "For…" regions
 * copy the inherited Grid, New, Edit and Delete configurations through RunAdjustment(...).Apply
 * and rename their commands, so the grids, context menus and toolbars point at the renamed states.
 * The run-payments screen is split into a host form and a subview; the subview is registered under
 * the property name TodaysPaymentProfiles, which is also the name the refresh and run actions use.
 * The override members at the end supply the base CRUD view with its grid method, columns,
 * toolbars and edit and new form contents.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Transactions;
using System.Web;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Datasources;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Takes its generic grid, new, edit and delete machinery from CrudViewBaseSimple,
    /// parameterised by PaymentPlan with its Full and App types, the tw_PaymentPlan data row and a
    /// Guid key. The overrides near the end of the class feed that base its fields and toolbars.
    /// </summary>
    public class PaymentPlanView : CrudViewBaseSimple<PaymentPlan, PaymentPlan.Full, PaymentPlan.App, Data.tw_PaymentPlan, Guid>
    {


        /// <summary>
        /// Filter field that TodaysPaymentsForm places beside the family filter. Its options come
        /// from PaymentPlanTypePickList in edit mode.
        /// </summary>
        [DataField]
        [NiceName("Payment Plan Type")]
        [PicklistField(PicklistName = typeof(PaymentPlanTypePickList), Mode = PicklistMode.ForEdit)]
        public string PaymentPlanTypeFilter { get; set; }




        /// <summary>
        /// Nullable, so a plan with nothing scheduled can carry no amount. It is rendered through
        /// the money template helper, and AdjustGridForm adds it to the main grid's data fields.
        /// </summary>
        [DataField, NiceName("Next Amount"), TemplateColumnDisplay(TemplateText="{{money NextAmount}}")]
        public decimal? NextAmount { get; set; }
        /// <summary>
        /// Kept as a string rather than a date. It is shown in the portal grid and in the adjusted
        /// main grid at width 50.
        /// </summary>
        [DataField, NiceName("Next Due")]
        public string NextDue { get; set; }
        

        /// <summary>
        /// These three policy flags are read by ToggleOffline from the edit form's parameters.
        /// AdjustEditFormDataFields adds them to the edit form so they reach that action.
        /// </summary>
        [DataField]
        public bool AllowOffline { get; set; }
        [DataField]
        public bool AllowACH { get; set; }
        [DataField]
        public bool AllowCreditCard { get; set; }

        /// <summary>
        /// Flat fees are non-nullable decimals and the percentages are nullable. All six fee fields
        /// are listed in ViewForm's DataFields.
        /// </summary>
        [DataField]
        public decimal OfflineFlatFee { get; set; }
        [DataField]
        public decimal? OfflinePercentage { get; set; }
        [DataField]
        public decimal CreditCardFlatFee { get; set; }
        [DataField]
        public decimal? CreditCardPercentage { get; set; }
        [DataField]
        public decimal ACHFlatFee { get; set; }
        [DataField]
        public decimal? ACHPercentage { get; set; }


        /// <summary>
        /// Picked on TodaysPaymentsForm. DoTodaysPayments falls back to DateTime.Now when no value
        /// arrives.
        /// </summary>
        [DataField]
        public DateTime RunDate { get; set; }
        /// <summary>
        /// Per-row amount shown in the TodaysPaymentsSubForm grid through the money helper.
        /// </summary>
        [DataField, NiceName("Amount To Run"), TemplateColumnDisplay(TemplateText="{{money AmountToRun}}")]
        public decimal AmountToRun { get; set; }

        /// <summary>
        /// Column text in the today's-payments grid, shown at width 100.
        /// </summary>
        [DataField, NiceName("Invoices")]
        public string InvoiceSummary { get; set; }

        /// <summary>
        /// This field and the two below are shown as headline figures above the today's-payments
        /// grid.
        /// </summary>
        [DataField, NiceName("eCheck Totals")]
        public decimal ACHTotals { get; set; }
        [DataField, NiceName("Credit Card Totals")]
        public decimal CreditCardTotals { get; set; }
        [DataField, NiceName("Total")]
        public decimal TotalTotals { get; set; }

        /// <summary>
        /// TodaysPayments returns it as an empty string, so the run screen opens with no family
        /// filter.
        /// </summary>
        [DataField]
        public string FamilyFilter { get; set; }

        /// <summary>
        /// Opens the read-only summary of one selected plan. The ParameterMapping pairs
        /// PaymentPlanID with PrimaryKeyID, so the lambda below finds the key under the name
        /// PaymentPlanID.
        /// </summary>
        public StateConfiguration View => new StateConfiguration
        {
            Command = "View",
            LayoutCommand = "ViewForm",
            Label = LabelConfiguration.TextAndIcon("View", "tw-icon-quick-view"),
            Selection = SelectionConfiguration.RequiredAndEnableOn(),
            ParameterMapping  = new ParameterMap("PaymentPlanID", "PrimaryKeyID"),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // A null default means an absent or unconvertible key arrives as null and is
                // rejected on the next line, instead of loading Guid.Empty.
                var paymentPlanID = p.GetValueOr<Guid?>("PaymentPlanID", null);
                if (paymentPlanID == null) throw new Exception("Unable to find payment plan record");

                // The null case has already thrown, so this always yields the real key.
                var paymentPlanIDValue = paymentPlanID.GetValueOrDefault();
                // Loads the full plan first. The two tab flags set below are copied onto this same
                // object before it is returned.
                var paymentPlan = PaymentPlan.App.GetFull(paymentPlanIDValue);
                // Looks up one portal tab by a fixed identifier. Its title and Active flag decide
                // which of ViewForm's two payment-method messages is shown.
                var paymentPlanTab = PortalTab.App.Get(new Guid("1212C75E-4108-4063-9427-518882837202"));
                // When the tab exists, its title fills the message template and its Active flag
                // decides visibility. When it is missing, the flag is forced to false, so ViewForm
                // shows the contact-the-school text instead.
                if (paymentPlanTab != null)
                {
                    paymentPlan.PaymentPlanTabTitle = paymentPlanTab.Title;
                    paymentPlan.PaymentPlanTabEnabled = paymentPlanTab.Active;
                }
                else
                    paymentPlan.PaymentPlanTabEnabled = false;

                // The returned object supplies every ViewForm data field, including the tab title
                // and flag set above.
                return paymentPlan;
            })
        };

        /// <summary>
        /// Lists plans for which a person is financially responsible. It is offered where Donation,
        /// Invoice or MultiPartFormRequest records are the operating type.
        /// </summary>
        public StateConfiguration PortalGrid => new StateConfiguration
        {
            Command = "PortalGrid",
            LayoutCommand = "PortalGridForm",
            Label = LabelConfiguration.TextAndIcon("Payment Plans", "tw-icon-payment"),
            OperatingOnTypes =  new List<Type>{ typeof(Donation), typeof(Invoice), typeof(MultiPartFormRequest) },
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // The logged-in person is needed both as the default target and for the family
                // check below.
                var loggedInPersonID = Person.App.GetLoggedInPerson().PersonID;
                // When no PersonID parameter is sent, the caller sees their own plans and the
                // family check is skipped.
                var personID = p.GetValueOr<Guid>("PersonID", loggedInPersonID);
                // Looking at another person's plans requires that the two people share at least
                // one family.
                if (personID != loggedInPersonID)
                {
                    // Both family lookups pass null query modifiers. PagedData is the list of
                    // families each person belongs to.
                    var myFamilies = Family.App.GetByPersonID(loggedInPersonID, null).PagedData;
                    var theirFamilies = Family.App.GetByPersonID(personID, null).PagedData;
                    // The request passes only when some family of the other person appears among
                    // the caller's families. Example: caller in {A,B} and target in {B,C} matches
                    // on B and proceeds; a target only in {C}, or either list null, throws.
                    if (myFamilies == null || theirFamilies == null || !theirFamilies.Any(t => myFamilies.Any(m => m.FamilyID == t.FamilyID)))
                        throw new System.Exception("Unable to find payment plans for the requested person.");
                }

                // Passes the request's query modifiers through to the lookup, so the grid's own
                // settings apply to the result.
                return PaymentPlan.App.GetByFinanciallyResponsiblePersonID(personID, p.GetQueryModifiers());
            })
        };


        /// <summary>
        /// The host state only seeds an empty FamilyFilter. The rows themselves come from the
        /// TodaysPaymentsSub subview embedded in its layout.
        /// </summary>
        public StateConfiguration TodaysPayments => new StateConfiguration
        {
            Command = "TodaysPayments",
            LayoutCommand = "TodaysPaymentsForm",
            Label = LabelConfiguration.TextAndIcon("Todays Payments", "tw-icon-money"),
            Method = MethodConfiguration.LambdaMethod(p => new { FamilyFilter = "" })
        };
        /// <summary>
        /// Backs the embedded grid of payable profiles. The method is resolved by the name
        /// SearchTodaysPayments on ExternalPaymentProfile.App, so renaming it is not caught at
        /// compile time.
        /// </summary>
        public StateConfiguration TodaysPaymentsSub => new StateConfiguration
        {
            Command = "TodaysPaymentsSub",
            LayoutCommand = "TodaysPaymentsSubForm",
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Label = LabelConfiguration.TextAndIcon("Todays Payments", "tw-icon-money"),
            Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), "SearchTodaysPayments")
        };

        /// <summary>
        /// Loads a plan through PaymentPlan.App.GetFull by the mapped key and shows it with no
        /// label, for use embedded in other screens.
        /// </summary>
        public StateConfiguration PaymentPlanSummary => new StateConfiguration
        {
            Command = "PaymentPlanSummary",
            LayoutCommand = "PaymentPlanSummaryForm",
            Label = LabelConfiguration.EmptyLabel(),
            ParameterMapping = new ParameterMap("PaymentPlanID", "PrimaryKeyID"),
            Method = MethodConfiguration.MethodInvoke(typeof(PaymentPlan.App), "GetFull")
        };




        /// <summary>
        /// Flips a plan between paid-offline and paid-online on the edit form.
        /// ApplyParametersOnReturn names the four fields the returned Data may overwrite on the
        /// form. ResetDirty is false, so the form's dirty state is left as it is.
        /// </summary>
        public ActionConfiguration ToggleOffline => new ActionConfiguration
        {
            Command = "ToggleOffline",
            Label = LabelConfiguration.TextAndIcon("Toggle On/Offline", "tw-icon-toggle-on"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            ResetDirty = false,
            ApplyParametersOnReturn =
                new List<string>
                {
                    "ExternalPaymentProfileID",
                    "ExternalPaymentProfileTitle",
                    "IsPaidOffline",
                    "Title"
                },
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Starts as success. Only the blocked branches add a message, and only the allowed
                // branches set Data.
                var res = ValidationResultCollection.Success;

                // All four flags default to false when absent, so a form without the policy fields
                // is treated as allowing nothing.
                var isPaidOffline = p.GetValueOr("IsPaidOffline", false);
                var allowOffline = p.GetValueOr("AllowOffline", false);
                var allowCreditCard= p.GetValueOr("AllowCreditCard", false);
                var allowACH = p.GetValueOr("AllowACH", false);

                // Offline to online is allowed when the policy permits credit card or ACH; it
                // clears the profile title and sets IsPaidOffline false, so the user must pick a
                // profile. Online to offline is refused only when the policy disallows offline and
                // the page is the portal. Example: AllowOffline false on an admin page still
                // switches, assigning a fixed offline profile identifier.
                if (isPaidOffline)
                {
                    //allow revert to online
                    if (allowCreditCard || allowACH)
                    {
                        //allow the change to online
                        res.Data = new
                        {
                            ExternalPaymentProfileTitle = "",
                            IsPaidOffline = false
                        };
                    }
                    else
                    {
                        //block change
                       res.AddResult("", "This Payment Plan's Policy does not allow any online payment methods");

                    }
                }
                else if (!isPaidOffline)
                {
                    //allow revert to offline
                    if (!allowOffline && PermissionHelper.PageIsPortal)
                    {
                        //block change
                        res.AddResult("", "This Payment Plan's Policy does not allow offline payments");
                    }
                    else
                    {
                        //allow the change to offline
                        res.Data = new
                        {
                            ExternalPaymentProfileID = "58b8993e-a2cf-476f-a5ca-0a8a009cc14a",
                            IsPaidOffline = true
                        };
                    }
                }

                // Returns either the field values for the form to apply or a single validation
                // message, never both.
                return res;
            })
        };

        /// <summary>
        /// Has no Selection setting. It runs ExternalPaymentProfile.App.PaymentPlanReconcile,
        /// looked up by name.
        /// </summary>
        public ActionConfiguration PaymentPlanReconcile => new ActionConfiguration
        {
            Command = "PaymentPlanReconcile",
            Label = LabelConfiguration.TextAndIcon("Reconcile", "tw-icon-activate"),
            Method = MethodConfiguration.MethodInvoke(typeof(ExternalPaymentProfile.App), "PaymentPlanReconcile")
        };
        /// <summary>
        /// Has no Method of its own. It only reloads the subview registered under
        /// TodaysPaymentProfiles, so changing the date or filters takes effect after this is
        /// pressed.
        /// </summary>
        public ActionConfiguration GetTodaysPaymentProfiles => new ActionConfiguration
        {
            Command = "GetTodaysPaymentProfiles",
            Label = LabelConfiguration.TextAndIcon("Get Payments for Date", "tw-icon-refresh"),
            RefreshSubViewPropertyNames = new List<string> { "TodaysPaymentProfiles" },
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
        };
        /// <summary>
        /// Charges the rows ticked in the today's-payments grid for the chosen run date and
        /// collects a message for each profile that had nothing to run.
        /// </summary>
        public ActionConfiguration DoTodaysPayments => new ActionConfiguration
        {
            Command = "DoTodaysPayments",
            Label = LabelConfiguration.TextAndIcon("Run Payments", "tw-icon-payment"),
            Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
            Method = MethodConfiguration.LambdaMethod(p =>
            {
                // Messages from RunPaymentsForDate and the per-profile misses are merged into this
                // one result.
                var res = ValidationResultCollection.Success;

                // Without a RunDate parameter the run uses the current local time.
                var runDate = p.GetValueOr<DateTime>("RunDate", DateTime.Now);
                // Reads the subview's rows as a list of query rows, or null when the value is not
                // a list.
                var sel = p.GetValueAsListOrNull<PaymentPlanBaseQuery>("TodaysPaymentProfiles");
                // Falls back to reading the value as a single row, wrapping it in a new list. A
                // conversion failure in that read is swallowed, which leaves sel empty and leads
                // to the selection message.
                if (sel == null || sel.Count == 0)
                {
                    try
                    {
                        var single = p.GetValueOr<PaymentPlanBaseQuery>("TodaysPaymentProfiles", null);
                        if (single != null)
                        {
                            if (sel == null) sel = new List<PaymentPlanBaseQuery>();
                            sel.Add(single);
                        }
                    }
                    catch { }
                }

                // Reached with nothing after both reads, the action reports only this message and
                // charges nothing.
                if (sel == null || sel.Count == 0)
                    res.AddResult("", "Please select one or more Payment Profile to Run");
                else
                {
                    // Only rows whose bulk checkbox, the Selected property named by
                    // TodaysPaymentsSubForm, is ticked are sent. Rows that are present but
                    // unticked are dropped here.
                    var ppIDs = sel.Where(x => x.Selected).Select(x => x.ExternalPaymentProfileID).ToList();
                    List<Guid> missedMatches = null;
                    // Confirmed stays null when the client sent no confirmation, and that value is
                    // passed through unchanged. The call's result is merged into res, and
                    // missedMatches receives the profile IDs that had no payments.
                    res += ExternalPaymentProfile.App.RunPaymentsForDate(runDate, p.GetValueOr<bool?>("Confirmed", null), ppIDs, out missedMatches);

                    // Each missed ID is looked up in the submitted rows to get its profile and
                    // family titles for a readable message.
                    if (missedMatches != null)
                    {
                        foreach (var miss in missedMatches)
                        {
                            var fullPaymentProfile = sel.Where(x => x.ExternalPaymentProfileID == miss).FirstOrDefault();
                            var msg = $"No Payments to run for {fullPaymentProfile.ExternalPaymentProfileTitle} {fullPaymentProfile.FamilyTitle}";
                            // Messages are joined with an HTML line break. Example: misses for
                            // profiles P and Q give "No Payments to run for P famP<br/>No Payments
                            // to run for Q famQ", appended after any message already set.
                            if (string.IsNullOrEmpty(res.Message))
                            {
                                res.Message = msg;
                            }
                            else
                            {
                                res.Message = $"{res.Message}<br/>{msg}";
                            }
                        }

                    }
                }

                // The result carries both the run outcome and the joined miss messages back to the
                // form.
                return res;
            })
        };

        /// <summary>
        /// The read-only plan summary opened by View. Five header tiles show totals through the
        /// money helper, and each shows $0 when its value is empty. Past Due is wrapped in red when
        /// IsRedStatus is set. Two payment-method notes toggle on PaymentPlanTabEnabled, which the
        /// View lambda sets. The plan's invoices follow in the ForPaymentPlanPortal subview.
        /// </summary>
        public LayoutConfiguration ViewForm => new FormConfiguration
        {
            LayoutCommand = "ViewForm",
            DataFields = new List<string>
            {
                "PaymentPlanID",

                "AllowOffline",
                "AllowACH",
                "AllowOfAllowCreditCardfline",
                "AllowCreditCard",
                "OfflineFlatFee",
                "OfflinePercentage",
                "ACHFlatFee",
                "ACHPercentage",
                "CreditCardFlatFee",
                "CreditCardPercentage",
                "PaymentPlanTabEnabled",
                "PaymentPlanTabTitle",
                "AccountTotal",
                "AmountPaid",
                "Balance",
                "CurrentDue",
                "PastDue",
                "IsRedStatus",
                "Title"
            },
            Label = LabelConfiguration.TextOnly("View Payment Plan: {{Title}} - {{ExternalPaymentProfileTitle}}"),
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("Close")
            },
            Items = new List<LayoutFieldConfiguration>
            {
                new FH(
                    new FFH
                    {
                        FieldConfiguration.TemplateField("<h4>Total</h4><p>{{money AccountTotal}}{{#empty AccountTotal}}$0{{/empty}}</p>"),
                        FieldConfiguration.TemplateField("<h4>Paid</h4><p>{{money AmountPaid}}{{#empty AmountPaid}}$0{{/empty}}</p>"),
                        FieldConfiguration.TemplateField("<h4>Balance</h4><p>{{money Balance}}{{#empty Balance}}$0{{/empty}}</p>"),
                        FieldConfiguration.TemplateField("<h4>Current Due</h4><p>{{money CurrentDue}}{{#empty CurrentDue}}$0{{/empty}}</p>"),
                        FieldConfiguration.TemplateField("<h4>Past Due</h4><p>{{#if IsRedStatus}}<font color=\"red\">{{/if}}{{money PastDue}}{{#if IsRedStatus}}</font>{{/if}}{{#empty PastDue}}$0{{/empty}}</p>")
                    }
                    
                    ),
                FieldConfiguration.TemplateField("<p>To Change the payment method for this payment plan, please go to the {{PaymentPlanTabTitle}} tab and follow instructions there</p>")
                    .WithDataAwareness( new DataAwareChangeConfiguration { PropertyName = "PaymentPlanTabEnabled", Value = true, Type = DataAwareChangeTypeEnum.MatchValue }),
                FieldConfiguration.TemplateField("<p>To Change the payment method for this payment plan, please contact the school</p>")
                    .WithDataAwareness( new DataAwareChangeConfiguration { PropertyName = "PaymentPlanTabEnabled", Value = false, Type = DataAwareChangeTypeEnum.MatchValue }),
                
                SubviewConfiguration.SimpleAsFit("Invoices for Payment Plan", typeof (InvoiceView), "ForPaymentPlanPortal")
            }
        };
        /// <summary>
        /// The portal list of plans. Its toolbar button and a double click on a row both open View,
        /// and ListenForDataChanges is set on the layout.
        /// </summary>
        public LayoutConfiguration PortalGridForm => new FormConfiguration
        {
            LayoutCommand = "PortalGridForm",
            ListenForDataChanges = true,
            DataFields = new List<string>
            {
                "PaymentPlanID",
                "Title",
                "ExternalPaymentProfileTitle",
                "PaymentPlanType",
                "NextDue",
                "NextAmount"
            },
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("View")
            },
            Items = new List<LayoutFieldConfiguration>
            {
                new GridConfiguration
                {
                    // No checkmark column is shown. The PaymentPlanID column has width 0, which
                    // hides it while still placing it in the grid setup next to the key View maps
                    // from.
                    HideCheckmarks = true,
                    DoubleClickPropertyName = "View",
                    ColumnSetup = new List<GridColumnConfiguration>
                    {
                        GridColumnConfiguration.Simple("View", 50),
                        GridColumnConfiguration.Simple("PaymentPlanID", 0),
                        GridColumnConfiguration.Simple("PaymentPlanType", 100),
                        GridColumnConfiguration.Simple("Title", 100),
                        GridColumnConfiguration.Simple("NextDue", 100),
                        GridColumnConfiguration.Simple("NextAmount", 100),
                        GridColumnConfiguration.Simple("ExternalPaymentProfileTitle", 100, "Payment Method")
                    }
                }
            }
        };



        /// <summary>
        /// The run-payments screen. Its three toolbar actions work on the embedded subview, which
        /// must keep the property name TodaysPaymentProfiles because DoTodaysPayments reads that
        /// name and GetTodaysPaymentProfiles refreshes it. IgnoreDirty is set on this layout.
        /// </summary>
        public LayoutConfiguration TodaysPaymentsForm => new FormConfiguration
        {
            LayoutCommand = "TodaysPaymentsForm",
            DataFields = new List<string>
            {
                "RunDate",
                "ExternalPaymentProfileID",
                "FamilyFilter"
            },
            IgnoreDirty = true,
            TopToolbar = new List<ToolbarItemConfiguration>
            {
                ToolbarItemConfiguration.Action("GetTodaysPaymentProfiles"),
                ToolbarItemConfiguration.Action("DoTodaysPayments"),
                ToolbarItemConfiguration.Action("PaymentPlanReconcile")
            },
            Label = LabelConfiguration.TextOnly("Run Payments"),
            Items = new List<LayoutFieldConfiguration>
            {
                new FH(
                    new FFH{
                        FieldConfiguration.DatePicker("RunDate", "Run Date", new DatePickerConfiguration()),
                        FieldConfiguration.Auto("FamilyFilter", "Family Title Filter"),
                        FieldConfiguration.Auto("PaymentPlanTypeFilter")
                    }
                ),
                SubviewConfiguration.SimpleAsFit("", typeof(PaymentPlanView), "TodaysPaymentsSub").WithPropertyName("TodaysPaymentProfiles")
            }
        };

        /// <summary>
        /// Layout for the embedded rows. IncludeBulkCheckAsPropertyName makes each row's checkbox
        /// the Selected value that DoTodaysPayments filters on. The three totals tiles are shown
        /// above the grid.
        /// </summary>
        public LayoutConfiguration TodaysPaymentsSubForm => new FormConfiguration
        {
            LayoutCommand = "TodaysPaymentsSubForm",
            DataFields = new List<string>
            {
                "RunDate",
                "ExternalPaymentProfileID",
                "FamilyTitle",
                "AmountToRun",
                "ExternalPaymentProfileTitle",
                "InvoiceSummary",
                "ACHTotals",
                "CreditCardTotals",
                "TotalTotals"
            },
            IgnoreDirty = true,
            Items = new List<LayoutFieldConfiguration>
            {
                new FH(
                    new FFH
                    {
                        FieldConfiguration.TemplateField("<h4>eCheck Total</h4><p>{{money ACHTotals}}</p>"),
                        FieldConfiguration.TemplateField("<h4>Credit Card Total</h4><p>{{money CreditCardTotals}}</p>"),
                        FieldConfiguration.TemplateField("<h4>Total</h4><p>{{money TotalTotals}}</p>")
                    }

                ),
                new GridConfiguration
                {
                    IncludeBulkCheckAsPropertyName = "Selected",
                    ColumnSetup = new List<GridColumnConfiguration>
                    {
                        GridColumnConfiguration.Simple("ExternalPaymentProfileID", 0),
                        GridColumnConfiguration.Simple("AmountToRun", 100),
                        GridColumnConfiguration.Simple("FamilyTitle", 100),
                        GridColumnConfiguration.Simple("ExternalPaymentProfileTitle", 100),
                        GridColumnConfiguration.Simple("InvoiceSummary", 100)
                    }
                }
            }
        };


        /// <summary>
        /// The template shows the profile nickname when present, and otherwise SubType with
        /// QuickIdentifier in brackets. It then repeats a contract block for each LeadContracts
        /// entry in the loaded data.
        /// </summary>
        public LayoutConfiguration PaymentPlanSummaryForm => new FormConfiguration
        {
            LayoutCommand = "PaymentPlanSummaryForm",
            DataFields = new List<string>
            {
                "PaymentPlanID",
                "Title",
                "FamilyTitle",
                "FamilyNameOverride",
                "FamilyNameCalculated",
                "ExternalPaymentProfileTitle",
                "QuickIdentifier",
                "TypeOfPayment",
                "ExternalPaymentProfileNickname",
                "SubType"
            },
            Label = LabelConfiguration.EmptyLabel(),
            Items = new List<LayoutFieldConfiguration>
            {
                FieldConfiguration.TemplateField(@"
                                <h4>The selected Payment Schedule matches a payment plan ({{Title}}) for {{FamilyTitle}}. Tuition payments will be added to this existing plan</h4>
                                <p>Primary Payment Method for Payment Plan: {{#notEmpty ExternalPaymentProfileNickname}}{{ExternalPaymentProfileNickname}}{{/notEmpty}} {{#empty ExternalPaymentProfileNickname}}{{SubType}} ({{QuickIdentifier}}){{/empty}}</p>
                                {{#each LeadContracts}}
                                    <p>Contract for {{LeadTitle}}<p>
                                    <ul>
                                        <li>Payment</li>
                                    </ul>
                                {{/each}}
                            ")

            }

        };

        /// <summary>
        /// Primary key. NewValue generates a fresh Guid for new records, and the field is hidden
        /// and disabled on forms.
        /// </summary>
        [PrimaryKey, IsRequired, NiceName("Payment Plan"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        [NewValue(NewValue.SpecialValue.Guid)]
        public virtual Guid PaymentPlanID { get; set; }

        /// <summary>
        /// Required. The ForeignKey attribute pairs it with FamilyTitle for display, and the
        /// ForFamily states remove it because the parent family supplies it.
        /// </summary>
        [PicklistField(PicklistName = typeof(Family.FamilyPickList), Mode = PicklistMode.ForEdit)]
        [ForeignKey(typeof(Family), "FamilyNameCalculated", "FamilyTitle", "Family")]
        [IsRequired, NiceName("Family"), Sortable, DataField, DoNotEncode]
        public virtual Guid FamilyID { get; set; }

        /// <summary>
        /// Display text paired with FamilyID. EditFormAdditionalDataFields ensures the edit form
        /// loads it.
        /// </summary>
        [DataField]
        [Sortable, Searchable, NiceName("Family")]
        public string FamilyTitle { get; set; }

        /// <summary>
        /// The picklist options depend on FamilyID and IsPaidOffline, so they change when either
        /// changes. AllowBlank lets an offline plan carry no online profile.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.ForEdit, DynamicPropertyName = "FamilyID,IsPaidOffline", DisableNewFinder = true, AllowBlank = true)]
        [ForeignKey(typeof (ExternalPaymentProfile), "Nickname", "ExternalPaymentProfileTitle", "External Payment Profile")]
        [NiceName("External Payment Profile"), Sortable, DataField, DoNotEncode]
        public virtual Guid? ExternalPaymentProfileID { get; set; }

        /// <summary>
        /// Display text for the primary profile. The portal grid labels this column "Payment
        /// Method".
        /// </summary>
        [DataField]
        [Sortable, Searchable, NiceName("External Payment Profile")]
        public string ExternalPaymentProfileTitle { get; set; }

        /// <summary>
        /// Required text of at most 50 characters, chosen from PaymentPlanTypePickList. The main
        /// grid toolbar also filters on it.
        /// </summary>
        [PicklistField(PicklistName = typeof(PaymentPlanTypePickList), Mode = PicklistMode.ForEdit)]
        [IsRequired, NiceName("Payment Plan Type"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual string PaymentPlanType { get; set; }

        /// <summary>
        /// Required, at most 150 characters. It fills the edit and view form titles through
        /// {{Title}}.
        /// </summary>
        [IsRequired, NiceName("Title"), Sortable, DataField, DoNotEncode, Searchable, StringLength(150), NewValue("")]
        public virtual string Title { get; set; }

        /// <summary>
        /// Optional, at most 50 characters, and empty for new records.
        /// </summary>
        [NiceName("Nickname"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual string Nickname { get; set; }

        /// <summary>
        /// Required, with 15 as the default for new records.
        /// </summary>
        [IsRequired, NiceName("Notify Days Before"), Sortable, DataField, DoNotEncode, NewValue(15)]
        public virtual int NotifyDaysBefore { get; set; }

        /// <summary>
        /// Defaults to false. AdjustGridForm adds a Yes/No toolbar filter on this field.
        /// </summary>
        [IsRequired, NiceName("Hidden"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool Hidden { get; set; }

        /// <summary>
        /// Defaults to true. Its display uses HTML spans, and GridTopToolbar adds a filter on it
        /// whose default value is "true".
        /// </summary>
        [IsRequired, NiceName("Active"), Sortable, DataField, DoNotEncode, BoolDisplay("<span class='tw-active'>Active</span>", "<span class='tw-inactive'>Inactive</span>", "unknown"), NewValue(true)]
        public virtual bool Active { get; set; }

        /// <summary>
        /// Required flag that defaults to false. It sits in the edit form's Advanced Options.
        /// </summary>
        [IsRequired, NiceName("Is Auto Pay Plan"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool IsAutoPayPlan { get; set; }

        /// <summary>
        /// The auto-pay dates are stored as strings of at most 50 characters marked ManagedDate,
        /// and new records start them empty. The frequency below shares the string form but is not
        /// marked ManagedDate.
        /// </summary>
        [NiceName("Auto Pay Begin Date"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue(""), ManagedDate]
        public virtual string AutoPayBeginDate { get; set; }


        [NiceName("Auto Pay End Date"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue(""), ManagedDate]
        public virtual string AutoPayEndDate { get; set; }


        [NiceName("Auto Pay Frequency"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue("")]
        public virtual string AutoPayFrequency { get; set; }


        [NiceName("Auto Pay Last Payment Date"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue(""), ManagedDate]
        public virtual string AutoPayLastPaymentDate { get; set; }


        [NiceName("Auto Pay Next Payment Date"), Sortable, DataField, DoNotEncode, Searchable, StringLength(50), NewValue(""), ManagedDate]
        public virtual string AutoPayNextPaymentDate { get; set; }

        /// <summary>
        /// Optional template reference, shown as a plain grid column at width 120.
        /// </summary>
        [NiceName("Payment Plan Template"), Sortable, DataField, DoNotEncode]
        public virtual Guid? PaymentPlanTemplateID { get; set; }

        /// <summary>
        /// Created and Modified default to the current time, and all four audit fields are
        /// disabled. EditFormAdditionalDataFields adds them to the edit form's data.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.DateTimeNow)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.DateTimeNow)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        /// <summary>
        /// Unlike the primary profile, this picklist keys only on FamilyID and has no AllowBlank
        /// setting.
        /// </summary>
        [PicklistField(PicklistName = typeof(ExternalPaymentProfile.ExternalPaymentProfilePickList), Mode = PicklistMode.ForEdit, DynamicPropertyName = "FamilyID", DisableNewFinder = true)]
        [ForeignKey(typeof (ExternalPaymentProfile), "Nickname", "BackupExternalPaymentProfileTitle", "External Payment Profile")]
        [NiceName("Backup External Payment Profile"), Sortable, DataField, DoNotEncode]
        public virtual Guid? BackupExternalPaymentProfileID { get; set; }

        /// <summary>
        /// Display text for the backup profile, supplied by the ForeignKey attribute above.
        /// </summary>
        [DataField]
        [Sortable, Searchable, NiceName("External Payment Profile")]
        public string BackupExternalPaymentProfileTitle { get; set; }

        /// <summary>
        /// The chosen policy is where the allow and fee flags that ToggleOffline reads come from.
        /// </summary>
        [PicklistField(PicklistName = typeof(PaymentPlanPolicy.PaymentPlanPolicyPickList), Mode = PicklistMode.ForEdit)]
        [ForeignKey(typeof (PaymentPlanPolicy), "Title", "PaymentPlanPolicyTitle", "Payment Plan Policy")]
        [NiceName("Payment Plan Policy"), Sortable, DataField, DoNotEncode]
        public virtual Guid? PaymentPlanPolicyID { get; set; }

        /// <summary>
        /// Display text for the policy. The ForPaymentPlanPolicy grid removes this column.
        /// </summary>
        [DataField]
        [Sortable, Searchable, NiceName("Payment Plan Policy")]
        public string PaymentPlanPolicyTitle { get; set; }

        /// <summary>
        /// Required, defaulting to false. ToggleOffline flips it, and the edit form's status line
        /// re-renders on every change to it.
        /// </summary>
        [IsRequired, NiceName("Is Paid Offline"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(false)]
        public virtual bool IsPaidOffline { get; set; }

        #region ForExternalPaymentProfile custom state

        /// <summary>
        /// A copy of the inherited Grid state that lists only the plans of one external payment
        /// profile. OperatingOnTypeMatchPropertyName is the property matched against the parent
        /// record.
        /// </summary>
        public virtual StateConfiguration ForExternalPaymentProfile
        {
            get
            {
                return RunAdjustment(Grid).Apply(x =>
                {
                    x.Command = "FOREXTERNALPAYMENTPROFILE";
                    x.LayoutCommand = "FOREXTERNALPAYMENTPROFILEFORM";
                    x.Method = MethodConfiguration.MethodInvoke(typeof(PaymentPlan.App), "GetByExternalPaymentProfileID");
                    x.OperatingOnTypeMatchPropertyName = "ExternalPaymentProfileID";
                });
            }
        }

        public virtual LayoutConfiguration ForExternalPaymentProfileForm
        {
            get
            {
                // Starts from the inherited grid layout, and must set the same upper-case
                // LayoutCommand that the state above names.
                return RunAdjustment(GridForm).Apply(layout =>
                {
                    layout.LayoutCommand = "FOREXTERNALPAYMENTPROFILEFORM";

                    // The profile column is removed because every row shares the parent profile.
                    // Delete becomes the scoped Remove action.
                    layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var g = a as GridConfiguration;
                        g.ColumnSetup.RemoveBy("ExternalPaymentProfileTitle");
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForExternalPaymentProfile"; x.Title = "Remove"; return x; });
                        g.DoubleClickPropertyName = "EditForExternalPaymentProfile";
                        // The new scoped edit entry is inserted before the original Edit entry is
                        // retitled. Its PropertyName differs, so the retitling predicate on the
                        // next line does not match it.
                        g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForExternalPaymentProfile", Title = "Edit " });
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                        return g;
                    });

                    // Toolbar New is renamed to the scoped new state so the parent link is kept.
                    layout.TopToolbar.ChangePropertyName("New", "NewForExternalPaymentProfile");

                    // Default sorting is applied only when the copied layout has no InitialSort
                    // yet, so an existing sort is kept.
                    if (layout.InitialSort == null) AdjustGridSort(layout);

                    layout.TopToolbar.ChangePropertyName("Delete", "DeleteForExternalPaymentProfile");

                    layout.Label = LabelConfiguration.TextOnly("Payment Plans");
                    if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");//since it is not a tree of this type, this option would not apply
                    // Focus goes to the first focusable item of the rewritten layout, so it is
                    // computed last.
                    layout.FocusPropertyName = FirstFocusableField(layout.Items);
                });
            }
        }

        /// <summary>
        /// Header shown on the scoped new form. It reads Nickname from the parent record through
        /// __view, and NewForExternalPaymentProfileForm inserts it by this property name.
        /// </summary>
        [TemplateField]
        public string NewForExternalPaymentProfileTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Payment Plan to External Payment Profile <b>{{#with __view}}{{Nickname}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// A copy of the inherited New state, renamed so it opens the form defined below.
        /// </summary>
        public virtual StateConfiguration NewForExternalPaymentProfile
        {
            get
            {
                return RunAdjustment(New).Apply(x =>
                {
                    x.Command = "NEWFOREXTERNALPAYMENTPROFILE";
                    x.LayoutCommand = "NEWFOREXTERNALPAYMENTPROFILEFORM";
                    x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                });
            }
        }

        public virtual LayoutConfiguration NewForExternalPaymentProfileForm
        {
            get
            {
                // Removes the profile field because the parent supplies it, inserts the header at
                // position 0, wraps PaymentPlanID in a titled fieldset, and makes Save-and-New the
                // Enter action for adding several plans in a row.
                return RunAdjustment(NewForm).Apply(layout =>
                {
                    var suggestedPaymentPlanMatchCommandOptions = new ParameterMap("PaymentPlanTitle", "PaymentPlanTitle");

                    layout.LayoutCommand = "NEWFOREXTERNALPAYMENTPROFILEFORM";

                    layout.Items.RemoveBy("ExternalPaymentProfileID");
                    layout.Label.Text = "Add Payment Plan to External Payment Profile";

                    //Add title explaining header
                    layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForExternalPaymentProfileTemplate"));

                    //Add the relationship field
                    layout.Items.ReplaceBy(x => x.PropertyName == "PaymentPlanID",
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Payment Plan or create a new one..."),
                            Layout = FieldSetLayout.Portrait,
                            Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto("PaymentPlanID").WithSize(SizeConfiguration.Anchor95)
                                        }
                        });

                    layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    layout.TopToolbar.SetEnter("SaveNewAndNew");
                    layout.FocusPropertyName = FirstFocusableField(layout.Items);

                });
            }
        }

        /// <summary>
        /// A copy of the inherited Edit state, renamed so the grid's double click opens the
        /// matching form.
        /// </summary>
        public virtual StateConfiguration EditForExternalPaymentProfile
        {
            get
            {
                return RunAdjustment(Edit).Apply(x =>
                {
                    x.Command = "EDITFOREXTERNALPAYMENTPROFILE";
                    x.LayoutCommand = "EDITFOREXTERNALPAYMENTPROFILEFORM";
                    x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                });
            }
        }

        public virtual LayoutConfiguration EditForExternalPaymentProfileForm
        {
            get
            {
                // The inherited edit form without the profile field, which is fixed by the parent
                // in this context.
                return RunAdjustment(EditForm).Apply(layout =>
                {
                    layout.LayoutCommand = "EDITFOREXTERNALPAYMENTPROFILEFORM";

                    layout.Items.RemoveBy("ExternalPaymentProfileID");

                    MarkFirstFocusField(layout.Items);
                });
            }
        }

        /// <summary>
        /// Copies the inherited Delete and relabels it Remove. This name matches the context-menu
        /// and toolbar renames in the scoped grid form.
        /// </summary>
        public virtual ActionConfiguration DeleteForExternalPaymentProfile
        {
            get
            {
                return RunAdjustment(Delete).Apply(x =>
                {
                    x.Command = "DELETEFOREXTERNALPAYMENTPROFILE";
                    x.Label.Text = "Remove";
                });
            }
        }

        #endregion

        #region ForFamily custom state

        /// <summary>
        /// A copy of the inherited Grid state that lists a family's plans through GetByFamilyID,
        /// matched on FamilyID.
        /// </summary>
        public virtual StateConfiguration ForFamily
        {
            get
            {
                return RunAdjustment(Grid).Apply(x =>
                {
                    x.Command = "FORFAMILY";
                    x.LayoutCommand = "FORFAMILYFORM";
                    x.Method = MethodConfiguration.MethodInvoke(typeof(PaymentPlan.App), "GetByFamilyID");
                    x.OperatingOnTypeMatchPropertyName = "FamilyID";
                });
            }
        }

        public virtual LayoutConfiguration ForFamilyForm
        {
            get
            {
                // Makes the same set of changes as the external-profile grid form, scoped to
                // families. The FamilyTitle column is dropped because every row shares the parent
                // family.
                return RunAdjustment(GridForm).Apply(layout =>
                {
                    layout.LayoutCommand = "FORFAMILYFORM";

                    layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var g = a as GridConfiguration;
                        g.ColumnSetup.RemoveBy("FamilyTitle");
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForFamily"; x.Title = "Remove"; return x; });
                        g.DoubleClickPropertyName = "EditForFamily";
                        g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForFamily", Title = "Edit " });
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                        return g;
                    });

                    layout.TopToolbar.ChangePropertyName("New", "NewForFamily");

                    // Default sorting is applied only when no InitialSort exists on the copied
                    // layout.
                    if (layout.InitialSort == null) AdjustGridSort(layout);

                    layout.TopToolbar.ChangePropertyName("Delete", "DeleteForFamily");

                    layout.Label = LabelConfiguration.TextOnly("Payment Plans");
                    if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");//since it is not a tree of this type, this option would not apply
                    layout.FocusPropertyName = FirstFocusableField(layout.Items);
                });
            }
        }

        /// <summary>
        /// Header for the scoped new form. It reads FamilyNameCalculated from the parent family
        /// through __view.
        /// </summary>
        [TemplateField]
        public string NewForFamilyTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Payment Plan to Family <b>{{#with __view}}{{FamilyNameCalculated}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// A copy of the inherited New state, renamed so it opens NewForFamilyForm.
        /// </summary>
        public virtual StateConfiguration NewForFamily
        {
            get
            {
                return RunAdjustment(New).Apply(x =>
                {
                    x.Command = "NEWFORFAMILY";
                    x.LayoutCommand = "NEWFORFAMILYFORM";
                    x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                });
            }
        }

        public virtual LayoutConfiguration NewForFamilyForm
        {
            get
            {
                // Removes FamilyID because the parent family is supplied, adds the header at the
                // top, wraps PaymentPlanID in a fieldset, and makes Enter run Save-and-New.
                return RunAdjustment(NewForm).Apply(layout =>
                {
                    var suggestedPaymentPlanMatchCommandOptions = new ParameterMap("PaymentPlanTitle", "PaymentPlanTitle");

                    layout.LayoutCommand = "NEWFORFAMILYFORM";

                    layout.Items.RemoveBy("FamilyID");
                    layout.Label.Text = "Add Payment Plan to Family";

                    //Add title explaining header
                    layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForFamilyTemplate"));

                    //Add the relationship field
                    layout.Items.ReplaceBy(x => x.PropertyName == "PaymentPlanID",
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Payment Plan or create a new one..."),
                            Layout = FieldSetLayout.Portrait,
                            Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto("PaymentPlanID").WithSize(SizeConfiguration.Anchor95)
                                        }
                        });

                    layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    layout.TopToolbar.SetEnter("SaveNewAndNew");
                    layout.FocusPropertyName = FirstFocusableField(layout.Items);

                });
            }
        }

        /// <summary>
        /// A copy of the inherited Edit state for the family context. The grid's double click
        /// targets it.
        /// </summary>
        public virtual StateConfiguration EditForFamily
        {
            get
            {
                return RunAdjustment(Edit).Apply(x =>
                {
                    x.Command = "EDITFORFAMILY";
                    x.LayoutCommand = "EDITFORFAMILYFORM";
                    x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                });
            }
        }

        public virtual LayoutConfiguration EditForFamilyForm
        {
            get
            {
                // The inherited edit form without FamilyID, with first focus marked after the
                // removal.
                return RunAdjustment(EditForm).Apply(layout =>
                {
                    layout.LayoutCommand = "EDITFORFAMILYFORM";

                    layout.Items.RemoveBy("FamilyID");

                    MarkFirstFocusField(layout.Items);
                });
            }
        }

        /// <summary>
        /// Copies the inherited Delete and relabels it Remove, under the name the family grid's
        /// menu and toolbar use.
        /// </summary>
        public virtual ActionConfiguration DeleteForFamily
        {
            get
            {
                return RunAdjustment(Delete).Apply(x =>
                {
                    x.Command = "DELETEFORFAMILY";
                    x.Label.Text = "Remove";
                });
            }
        }

        #endregion

        #region ForPaymentPlanPolicy custom state

        /// <summary>
        /// A copy of the inherited Grid state that lists plans under one policy through
        /// GetByPaymentPlanPolicyID, matched on PaymentPlanPolicyID.
        /// </summary>
        public virtual StateConfiguration ForPaymentPlanPolicy
        {
            get
            {
                return RunAdjustment(Grid).Apply(x =>
                {
                    x.Command = "FORPAYMENTPLANPOLICY";
                    x.LayoutCommand = "FORPAYMENTPLANPOLICYFORM";
                    x.Method = MethodConfiguration.MethodInvoke(typeof(PaymentPlan.App), "GetByPaymentPlanPolicyID");
                    x.OperatingOnTypeMatchPropertyName = "PaymentPlanPolicyID";
                });
            }
        }

        public virtual LayoutConfiguration ForPaymentPlanPolicyForm
        {
            get
            {
                // Makes the same set of changes as the other scoped grids. The
                // PaymentPlanPolicyTitle column is dropped because all rows share the parent
                // policy.
                return RunAdjustment(GridForm).Apply(layout =>
                {
                    layout.LayoutCommand = "FORPAYMENTPLANPOLICYFORM";

                    layout.Items.ChangeBy(a => a is GridConfiguration, a =>
                    {
                        var g = a as GridConfiguration;
                        g.ColumnSetup.RemoveBy("PaymentPlanPolicyTitle");
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = "DeleteForPaymentPlanPolicy"; x.Title = "Remove"; return x; });
                        g.DoubleClickPropertyName = "EditForPaymentPlanPolicy";
                        g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = "EditForPaymentPlanPolicy", Title = "Edit " });
                        g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = "Edit Relationship to "; return x; });
                        return g;
                    });

                    layout.TopToolbar.ChangePropertyName("New", "NewForPaymentPlanPolicy");

                    // Default sorting is applied only when no InitialSort exists on the copied
                    // layout.
                    if (layout.InitialSort == null) AdjustGridSort(layout);

                    layout.TopToolbar.ChangePropertyName("Delete", "DeleteForPaymentPlanPolicy");

                    layout.Label = LabelConfiguration.TextOnly("Payment Plans");
                    if (layout.BottomToolbar != null) layout.BottomToolbar.RemoveBy("Tree");//since it is not a tree of this type, this option would not apply
                    layout.FocusPropertyName = FirstFocusableField(layout.Items);
                });
            }
        }

        /// <summary>
        /// Header for the scoped new form. Here __view's Title is the parent policy's title.
        /// </summary>
        [TemplateField]
        public string NewForPaymentPlanPolicyTemplate
        {
            get
            {
                return @"<div class='tw-info-header'>Add Payment Plan to Payment Plan Policy <b>{{#with __view}}{{Title}}{{/with}}</b></div>";
            }
        }

        /// <summary>
        /// A copy of the inherited New state, renamed so it opens NewForPaymentPlanPolicyForm.
        /// </summary>
        public virtual StateConfiguration NewForPaymentPlanPolicy
        {
            get
            {
                return RunAdjustment(New).Apply(x =>
                {
                    x.Command = "NEWFORPAYMENTPLANPOLICY";
                    x.LayoutCommand = "NEWFORPAYMENTPLANPOLICYFORM";
                    x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                });
            }
        }

        public virtual LayoutConfiguration NewForPaymentPlanPolicyForm
        {
            get
            {
                // Removes PaymentPlanPolicyID because the parent supplies it, inserts the header,
                // wraps PaymentPlanID in a fieldset, and binds Enter to Save-and-New.
                return RunAdjustment(NewForm).Apply(layout =>
                {
                    var suggestedPaymentPlanMatchCommandOptions = new ParameterMap("PaymentPlanTitle", "PaymentPlanTitle");

                    layout.LayoutCommand = "NEWFORPAYMENTPLANPOLICYFORM";

                    layout.Items.RemoveBy("PaymentPlanPolicyID");
                    layout.Label.Text = "Add Payment Plan to Payment Plan Policy";

                    //Add title explaining header
                    layout.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPaymentPlanPolicyTemplate"));

                    //Add the relationship field
                    layout.Items.ReplaceBy(x => x.PropertyName == "PaymentPlanID",
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Find an existing Payment Plan or create a new one..."),
                            Layout = FieldSetLayout.Portrait,
                            Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto("PaymentPlanID").WithSize(SizeConfiguration.Anchor95)
                                        }
                        });

                    layout.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                    layout.TopToolbar.SetEnter("SaveNewAndNew");
                    layout.FocusPropertyName = FirstFocusableField(layout.Items);

                });
            }
        }

        /// <summary>
        /// A copy of the inherited Edit state for the policy context.
        /// </summary>
        public virtual StateConfiguration EditForPaymentPlanPolicy
        {
            get
            {
                return RunAdjustment(Edit).Apply(x =>
                {
                    x.Command = "EDITFORPAYMENTPLANPOLICY";
                    x.LayoutCommand = "EDITFORPAYMENTPLANPOLICYFORM";
                    x.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");
                });
            }
        }

        public virtual LayoutConfiguration EditForPaymentPlanPolicyForm
        {
            get
            {
                // The inherited edit form without the policy field, with the first focus field
                // re-marked.
                return RunAdjustment(EditForm).Apply(layout =>
                {
                    layout.LayoutCommand = "EDITFORPAYMENTPLANPOLICYFORM";

                    layout.Items.RemoveBy("PaymentPlanPolicyID");

                    MarkFirstFocusField(layout.Items);
                });
            }
        }

        /// <summary>
        /// Copies the inherited Delete and relabels it Remove, under the name the policy grid uses.
        /// </summary>
        public virtual ActionConfiguration DeleteForPaymentPlanPolicy
        {
            get
            {
                return RunAdjustment(Delete).Apply(x =>
                {
                    x.Command = "DELETEFORPAYMENTPLANPOLICY";
                    x.Label.Text = "Remove";
                });
            }
        }

        #endregion

        /// <summary>
        /// The main grid's rows come from PaymentPlan.App.SearchFull, invoked by name.
        /// </summary>
        public override MethodConfiguration GridMethodConfiguration => MethodConfiguration.MethodInvoke(typeof(PaymentPlan.App), "SearchFull");

        /// <summary>
        /// Adjusts the inherited grid layout: it adds the next-payment fields, limits the toolbar
        /// and adds three filters.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            layout.DataFields.Add("NextDue");
            layout.DataFields.Add("NextAmount");

            // New stays only for users for whom CurrentUserIsJalmeVoAdmin returns true.
            if (!PermissionHelper.CurrentUserIsJalmeVoAdmin())
                layout.TopToolbar.RemoveBy("New");

            // Delete is removed for every user, so plans cannot be deleted from this grid's
            // toolbar.
            layout.TopToolbar.RemoveBy("Delete");

            layout.TopToolbar.Add(
                ToolbarItemConfiguration.Picklist(typeof(PaymentPlanTypePickList), "PaymentPlanType", PrimitiveType.String, "Type", 100, true));

            // The Hidden filter is a Yes/No picklist 120 wide, with extra flags differing from the
            // type filter's.
            layout.TopToolbar.Add(
                ToolbarItemConfiguration.Picklist(typeof(YesNoPickList), "Hidden", PrimitiveType.Boolean, "Hidden",120, false, true, false, true)); 

            layout.TopToolbar.Add(
                ToolbarItemConfiguration.Picklist(typeof(SavedPaymentMethodTypesPickList), "TypeOfPayment", PrimitiveType.String, "Saved Payment Method Type", 100, true));

            // Sets the grid's starting sort to FamilyTitle ascending.
            layout.InitialSort = new SortBy { PropertyName = "FamilyTitle", Direction = SortDirection.Ascending };

            return layout;
        }
        /// <summary>
        /// Ignores the incoming Columns list and always returns this fixed set. A width of 0 keeps
        /// the ID columns in the grid but hidden.
        /// </summary>
        public override List<GridColumnConfiguration> AdjustGridColumns(List<GridColumnConfiguration> Columns)
        {
            return new FastColumnList
            {
                { "FamilyTitle", 120 },
                { "Title", 240 },
                { "PaymentPlanID", 0 },
                { "FamilyID", 0 },
                { "ExternalPaymentProfileTitle", 120 },
                { "ExternalPaymentProfileID", 0 },
                { "PaymentPlanType", 120 },
                { "NextDue", 50 },
                { "NextAmount", 60 },
                { "Nickname", 120 },
                { "NotifyDaysBefore", 120 },
                { "Hidden", 54 },
                { "Active", 54 },
                { "PaymentPlanPolicyID", 0 }
            };
        }

        /// <summary>
        /// Appends the policy flags, the profile and IsPaidOffline so that ToggleOffline receives
        /// them as parameters.
        /// </summary>
        public override List<string> AdjustEditFormDataFields(List<string> DataFields)
        {
            DataFields.Add("AllowOffline");
            DataFields.Add("AllowCreditCard");
            DataFields.Add("AllowACH");
            DataFields.Add("ExternalPaymentProfileID");
            DataFields.Add("IsPaidOffline");

            return DataFields;
        }
        /// <summary>
        /// Rebuilds the edit form around the payment method. A status line shows Paid Offline or
        /// Paid Online, followed by the profile pickers, the core fields, a collapsed Advanced
        /// Options set, and the existing tabs.
        /// </summary>
        public override LayoutConfiguration AdjustEditForm(LayoutConfiguration layout)
        {
            layout.Label = LabelConfiguration.TextOnly("Edit Payment Plan {{Title}} for {{FamilyTitle}}");
            layout.TopToolbar.Add(ToolbarItemConfiguration.Action("ToggleOffline"));

            // The tabs are taken out before Items is replaced. Without this, the invoices and
            // modifiable tabs would be lost from the edit form.
            var tabs = layout.Items.GetFirstTabs();
            // AlwaysRunOnChange re-renders the status line whenever IsPaidOffline changes, so a
            // ToggleOffline result shows at once.
            layout.Items = new List<LayoutFieldConfiguration>
                               {
                                    FieldConfiguration.TemplateField("{{#if IsPaidOffline}}Paid Offline{{/if}}{{#equal IsPaidOffline false}}Paid Online{{/equal}}")
                                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "IsPaidOffline", Type = DataAwareChangeTypeEnum.AlwaysRunOnChange }),

                                    new FH(new FFH
                                            {
                                                FieldConfiguration.Auto("ExternalPaymentProfileID"),
                                                FieldConfiguration.Auto("BackupExternalPaymentProfileID")
                                            }),
                                    new FH(new FFH
                                            {
                                                FieldConfiguration.Auto("Title"),
                                                FieldConfiguration.Auto("PaymentPlanType"),
                                                FieldConfiguration.Auto("Nickname")
                                            }),
                                    new FieldSetConfiguration
                                    {
                                        Collapsed = true,
                                        Collapsible = true,
                                        Label = LabelConfiguration.TextOnly("Advanced Options"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.Auto("NotifyDaysBefore"),
                                            new FH(new FFH
                                            {
                                                FieldConfiguration.Auto("Hidden"),
                                                FieldConfiguration.Auto("Active"),
                                                FieldConfiguration.Auto("IsAutoPayPlan")
                                            }),
                                            FieldConfiguration.Auto("PaymentPlanPolicyID")
                                        }
                                    },
                                    tabs
                               };


            // The same layout instance is returned, now with the new label, toolbar button and
            // items.
            return layout;
        }



        public override string GridLabelText
        {
            // Label for the unscoped grid. The scoped grids set their own "Payment Plans" label
            // text.
            get { return "Payment Plans"; }
        }


        public override SortBy GridInitialSort
        {
            // Starting sort of Title ascending for the inherited grid.
            get { return new SortBy { PropertyName = "Title", Direction = SortDirection.Ascending }; }
        }


        public override List<GridColumnConfiguration> GridColumns
        {
            // The full column list, wider than the one AdjustGridColumns returns. A width of 0
            // hides the key columns.
            get
            {
                return new FastColumnList
                {
                    { "Title", 240 },
                    { "PaymentPlanID", 0 },
                    { "FamilyTitle", 120 },
                    { "FamilyID", 0 },
                    { "ExternalPaymentProfileTitle", 120 },
                    { "ExternalPaymentProfileID", 0 },
                    { "PaymentPlanType", 120 },
                    { "Nickname", 120 },
                    { "NotifyDaysBefore", 120 },
                    { "Hidden", 54 },
                    { "Active", 54 },
                    { "IsAutoPayPlan", 117 },
                    { "AutoPayBeginDate", 120 },
                    { "AutoPayEndDate", 120 },
                    { "AutoPayFrequency", 120 },
                    { "AutoPayLastPaymentDate", 120 },
                    { "AutoPayNextPaymentDate", 120 },
                    { "PaymentPlanTemplateID", 120 },
                    { "BackupExternalPaymentProfileID", 120 },
                    { "PaymentPlanPolicyTitle", 120 },
                    { "PaymentPlanPolicyID", 0 },
                    { "IsPaidOffline", 117 }
                };
            }
        }

        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            // Starts from the base toolbar and inserts the Active filter after the visibility
            // picklist, with a default value of "true".
            var res = base.GridTopToolbar();

            res.InsertAfter(t => t.Type == ToolbarItemType.VisibilityPicklist, ToolbarItemConfiguration.Picklist(typeof(ActiveColumnFilter), "Active", PrimitiveType.Boolean, "By Active Status", 120, false, true, false, true, "true"));

            return res;
        }

        public override string EditFormTitle
        {
            get
            {
                // Title template filled from the loaded record's Title.
                return "Edit Payment Plan: {{Title}}";
            }
        }

        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // Starts from OverrideNewFormItems when set, and otherwise from the adjusted
                // NewFormFields. A tab holding the invoice subview and the modifiable tab keyed on
                // PaymentPlanID is appended.
                var current = this.OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                current.Add(
                    new TabConfiguration
                    {
                        Size = SizeConfiguration.Anchor95AndHeight(400),
                        Items = new List<LayoutFieldConfiguration>
                                    {
                                        SubviewConfiguration.SimpleAsFit("Invoices", typeof(InvoiceView), "FORPAYMENTPLAN"),
                                        GetModifiableTab("PaymentPlanID")
                                    }
                    });
                return current;
            }
        }

        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                // Begins with the new form's extra fields and adds each audit and title field only
                // if missing, so nothing is listed twice. Example: {"PaymentPlanID"} grows to nine
                // entries.
                var fields = NewFormAdditionalDataFields;
                var fl = fields.ToList();
                if (!fl.Contains("Created")) fl.Add("Created");
                if (!fl.Contains("CreatedBy")) fl.Add("CreatedBy");
                if (!fl.Contains("Modified")) fl.Add("Modified");
                if (!fl.Contains("ModifiedBy")) fl.Add("ModifiedBy");
                if (!fl.Contains("FamilyTitle")) fl.Add("FamilyTitle");
                if (!fl.Contains("ExternalPaymentProfileTitle")) fl.Add("ExternalPaymentProfileTitle");
                if (!fl.Contains("BackupExternalPaymentProfileTitle")) fl.Add("BackupExternalPaymentProfileTitle");
                if (!fl.Contains("PaymentPlanPolicyTitle")) fl.Add("PaymentPlanPolicyTitle");
                fields = fl.ToArray();
                return fields;
            }
        }

        public override string NewFormTitle
        {
            get
            {
                // Title text for the new-plan form.
                return "Add Payment Plan";
            }
        }
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // A new list is built on every get, so callers that add items, as EditFormFields
                // does, do not change later results.
                return new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("FamilyID"),
                        FieldConfiguration.Auto("ExternalPaymentProfileID"),
                        FieldConfiguration.Auto("PaymentPlanType"),
                        FieldConfiguration.Auto("Title"),
                        FieldConfiguration.Auto("Nickname"),
                        FieldConfiguration.Auto("NotifyDaysBefore"),
                        FieldConfiguration.Auto("Hidden"),
                        FieldConfiguration.Auto("Active"),
                        FieldConfiguration.Auto("IsAutoPayPlan"),
                        FieldConfiguration.Auto("PaymentPlanTemplateID"),
                        FieldConfiguration.Auto("AutoPayBeginDate"),
                        FieldConfiguration.Auto("AutoPayEndDate"),
                        FieldConfiguration.Auto("AutoPayFrequency"),
                        FieldConfiguration.Auto("AutoPayLastPaymentDate"),
                        FieldConfiguration.Auto("AutoPayNextPaymentDate"),
                        FieldConfiguration.Auto("BackupExternalPaymentProfileID"),
                        FieldConfiguration.Auto("PaymentPlanPolicyID"),
                        FieldConfiguration.Auto("IsPaidOffline")
                    };
            }
        }

        public override string[] NewFormAdditionalDataFields
        {
            get
            {
                // Beyond the visible fields, the new form carries only the primary key, which
                // NewValue generates as a Guid.
                return new string[]{"PaymentPlanID"};
            }
        }
    }

}
