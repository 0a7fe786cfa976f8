/*
 * Adds the invoice view's extra actions and form layouts. Each property getter builds an
 * ActionConfiguration or LayoutConfiguration that names a command, its label, its toolbar and the
 * fields it needs. Action lambdas read their inputs from the parameter bag p and return a
 * ValidationResultCollection. They add results together with += and run each later step only while
 * WasSuccessful holds. Layout toolbars refer to actions by command name, such as "Close",
 * "DoSplit" or "DoApplyAvailableCredit". Several getters take a configuration from the base view
 * (SaveAndClose, Close, GridForm, NewForm) and change a few of its settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, Data.tw_Invoice, Guid>
    {
        /// <summary>
        /// Marks an unresolved transaction detail as resolved against one or more selected
        /// invoices. It creates a payment when the detail has none yet, then logs against the
        /// external payment profile. It runs on TransactionDetail rows, needs a selection (the
        /// first row is picked automatically), closes the form when done and reports a data change.
        /// </summary>
        public ActionConfiguration DoAttach
        {
            get
            {
                var doAttach = new ActionConfiguration
                {
                    Command = "DoAttach",
                    Label = LabelConfiguration.TextAndIcon("Attach", "tw-icon-attach"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Close = true,
                    OperatingOnTypes = new List<Type> { typeof (TransactionDetail) },
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // Starts as success. Every later block checks WasSuccessful, so the first
                        // failure stops all steps after it.
                        var validations = ValidationResultCollection.Success;

                        // With no "SelectedInvoices" value the list is empty, so the total to
                        // attach is 0.
                        var invoicesToAttach = p.GetValueOr("SelectedInvoices", new List<Invoice.Full>());
                        // A missing TransactionDetailID is thrown as an exception, not returned as
                        // a validation result.
                        var tdID = p.GetValueOr<Guid?>("TransactionDetailID", null);
                        if (!tdID.HasValue)
                            throw new Exception("Could not Locate Transaction Detail Record");

                        // Optional. When given, it goes to payment creation, is copied onto the
                        // detail and turns on the log entry at the end.
                        var externalPaymentProfileID = p.GetValueOr<Guid?>("ExternalPaymentProfileID", null);
                        var transactionDetail = TransactionDetail.App.GetFull(tdID.Value);

                        // The per-invoice amounts must add up exactly to the settled amount. For
                        // example, 60 + 40 against a settled 100 passes, while 60 + 30 adds an
                        // "Amounts" failure and skips every later step.
                        if (invoicesToAttach.Sum(x => x.AmountToAttach) != transactionDetail.SettledAmount)
                        {
                            validations.AddResult("Amounts", "Amount specified to attach to invoices does not match the total for the Transaction Detail");
                        }

                        // Receives a value only through the out parameter when a payment is
                        // created below. Otherwise it stays null.
                        Guid? paymentID = null;
                        // A payment is created only when the amounts matched and the detail is not
                        // yet linked to a payment.
                        if (validations.WasSuccessful && !transactionDetail.PaymentID.HasValue)
                        {
                            PaymentTypeExternal.Full pmex = new PaymentTypeExternal.Full();
                            // Maps each invoice ID to the amount to attach to it. A duplicate
                            // InvoiceID in the selection makes ToDictionary throw.
                            var dictionary = invoicesToAttach.Select(x => new KeyValuePair<Guid, decimal>(x.InvoiceID, x.AmountToAttach)).ToDictionary(x => x.Key, x => x.Value);

                            // The first selected invoice supplies the invoice, owner and owner
                            // class for the payment. The full settled amount, the submit time and
                            // the external transaction ID come from the detail, and the dictionary
                            // carries the split per invoice.
                            var theFirst = invoicesToAttach.FirstOrDefault();
                            validations += Payment.App.ApplyExistingPaymentToInvoice(transactionDetail.SettledAmount, theFirst.InvoiceID, 
                                                    theFirst.OwnerID, theFirst.OwnerSystemClassID, "Saved Payment Method", null, null, null, null, null, null, transactionDetail.SubmitDateTime, 
                                                    transactionDetail.ExternalTransactionID, out paymentID, externalPaymentProfileID, dictionary);
                        }

                        if (validations.WasSuccessful)
                        {
                            // Sets the resolved flag and the payment link, plus the profile ID if
                            // one was given. Then it saves the detail in one update.
                            transactionDetail.Resolved = true;
                            transactionDetail.PaymentID = paymentID;
                            if(externalPaymentProfileID.HasValue)
                                transactionDetail.ExternalPaymentProfileID = externalPaymentProfileID;

                            validations += TransactionDetail.App.Update(transactionDetail);
                        }

                        if (validations.WasSuccessful)
                        {
                            // Builds the invoice numbers as a space-separated list, for example
                            // "1001 1002 ".
                            var invoicesAttached = "";

                            foreach (var invoice in invoicesToAttach)
                            {
                                invoicesAttached += invoice.InvoiceNumber + " ";
                            }

                            var description = "An unresolved Transaction attached to invoice: " + invoicesAttached;
                            // Keeps the description within 300 characters. Any longer text is cut
                            // to its first 299 characters.
                            if (description.Length > 300)
                            {
                                description = description.Substring(0, 299);
                            }

                            // The log entry is written only when an external payment profile ID
                            // was supplied. It records the transaction detail ID and the built
                            // description.
                            if (externalPaymentProfileID.HasValue)
                                validations += ExternalPaymentProfileLog.App.Log(externalPaymentProfileID.Value, tdID, "Unresolved Transaction Attached to Invoice", true, description);
                        }

                        // Returns every result gathered so far, including the "Amounts" failure if
                        // the totals did not match.
                        return validations;
                    })
                };

                return doAttach;
            }
        }
        /// <summary>
        /// Closes the form. Its lambda does no work and always returns success.
        /// </summary>
        public ActionConfiguration DoMakePayment
        {
            get
            {
                var doMake = new ActionConfiguration
                {
                    Command = "DoMakePayment",
                    Label = LabelConfiguration.TextAndIcon("Make Payment", "tw-icon-saveandclose"),
                    Close = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return ValidationResultCollection.Success;
                    })
                };

                return doMake;
            }
        }
        /// <summary>
        /// Reuses the SaveAndClose configuration under its own command name and refreshes
        /// afterward. It saves only a changed display note, after checking the invoice's true
        /// adjustments.
        /// </summary>
        public ActionConfiguration SaveDisplayNote
        {
            get
            {
                var save = SaveAndClose;
                save.Command = "SaveDisplayNote";
                save.Refresh = true;
                save.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    // The invoice ID is required, and a missing one throws.
                    var invoiceID = p.GetValueOr<Guid?>("InvoiceID", null);

                    if (!invoiceID.HasValue)
                        throw new Exception("ID is invalid!");

                    // The stored invoice is read separately so its saved Amount can be passed to
                    // each adjustment check. The full record is the copy that gets edited and
                    // saved.
                    var preInvoice = Invoice.App.Get(invoiceID.Value);
                    var invoice = Invoice.App.NEWGetFull(invoiceID.Value);
                    // A missing "DisplayNote" clears the note to null.
                    invoice.DisplayNote = p.GetValueOr<string>("DisplayNote", null);

                    var validations = ValidationResultCollection.Success;
                    // Checking stops at the first adjustment that fails, so later adjustments are
                    // not checked and the invoice is not updated.
                    foreach (var trueAdjustment in invoice.TrueAdjustments)
                    {
                        // Each true adjustment is checked with the invoice ID, that adjustment's
                        // transaction detail ID and the stored invoice amount.
                        validations += TransactionDetail.App.AllowTrueAdjustmentOnInvoiceAdjustment(invoiceID.Value, trueAdjustment.TransactionDetailID, preInvoice.Amount);

                        if (!validations.WasSuccessful)
                        {
                            break;
                        }
                    }

                    // Update And create payments
                    if (validations.WasSuccessful)
                        validations += Invoice.App.Update(invoice);

                    // Returns the adjustment results and, when they all passed, the result of the
                    // update.
                    return validations;
                });

                return save;
            }
        }

        /// <summary>
        /// Removes the external payment processing setup from the selected invoice and refreshes
        /// the view afterward. A row must be selected, and the first one is picked automatically.
        /// </summary>
        public ActionConfiguration RemoveAuto
        {
            get
            {
                var removeAuto = new ActionConfiguration
                {
                    Command = "REMOVEAUTO",
                    Label = LabelConfiguration.TextAndIcon("Remove External Payment Processing", "tw-icon-delete"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Refresh = true,
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // A missing "InvoiceID" gives null and throws below.
                        var invoiceID = p.GetValueOr<Guid?>("InvoiceID", default(Guid?));

                        if (!invoiceID.HasValue)
                            throw new Exception("The InvoiceID was unknown!");

                        // The removal's validation result is returned unchanged.
                        return PaymentAutoInformationOther.App.RemoveForInvoice(invoiceID.Value);
                    })
                };


                return removeAuto;
            }
        }

        /// <summary>
        /// Takes the base Close action under a new command name and marks it as changing data for
        /// the Invoice type.
        /// </summary>
        public ActionConfiguration CloseAndRefresh
        {
            get
            {
                var result = Close;
                result.Command = "CloseAndRefresh";
                result.CausesDataChange = true;
                result.OperatingOnTypes = new List<Type>
                {
                    typeof (Invoice)
                };

                return result;
            }
        }

        #region REACTOR VIEW
        /// <summary>
        /// Confirmation form for deleting an invoice. It shows the invoice number and a warning,
        /// and collects the typed text in DeleteConfirmText. The form only gathers that text, and
        /// the "DoConfirmedDelete" action it calls receives it.
        /// </summary>
        public LayoutConfiguration DeleteConfirmForm
        {
            get
            {
                var form = new FormConfiguration
                {
                    LayoutCommand = "DeleteConfirmForm",
					TopToolbar = new List<ToolbarItemConfiguration> {
						ToolbarItemConfiguration.Action("Close"),
						ToolbarItemConfiguration.Action("DoConfirmedDelete")
					},
					DataFields = new List<string>{
						"InvoiceID",
						"InvoiceNumber",
						"DeleteConfirmText"
					},
					Label = LabelConfiguration.TextOnly("Confirm Delete by typing 'DELETE' into the box below."),
					Items = new List<LayoutFieldConfiguration> {
						FieldConfiguration.TemplateField("{{InvoiceNumber}}"),
						FieldConfiguration.TemplateField("<h3>WARNING:</h3><p>Invoice Deletion CANNOT be undone. Make sure you are certain, as <span style='color: red;'>any support time</span> required to help revert this action will be <span style='color: red;'>billed at our hourly rate</span>.</p>"),
						FieldConfiguration.Auto("DeleteConfirmText")
					}
                };

                return form;
            }
        }
        /// <summary>
        /// Form for applying a family's available credit to an invoice. A summary lists the total,
        /// outstanding amount and available credit in money format. The user picks a schedule
        /// choice from a radio group, whose items come from the pick list built with a null
        /// argument, and enters the amount to apply.
        /// </summary>
        public LayoutConfiguration ApplyAvailableCreditForm
        {
            get
            {
                var form = new FormConfiguration
                {
                    LayoutCommand = "ApplyAvailableCreditForm",
                    TopToolbar = new List<ToolbarItemConfiguration> 
                    {
                        ToolbarItemConfiguration.Action("DoApplyAvailableCredit"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    DataFields = new List<string>
                    {
                        "InvoiceID", "FamilyID", "AvailableCredit", "InvoiceNumber",
                        "ScheduleChoice", "Amount", "RemainingAmount", "PaymentDate", "AmountToApply"
                    },
                    Label = LabelConfiguration.TextOnly("Apply Credit to {{InvoiceNumber}}"),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(
                            @"
                            <ul>
                                <li>Invoice: {{InvoiceNumber}}</li>
                                <li>Total Amount: {{money Amount}}</li>
                                <li>Outstanding: {{money RemainingAmount}}</li>
                                <li>Available Credit: {{money AvailableCredit}}</li>
                            </ul>
                        "),
                        FieldConfiguration.RadioGroup("ScheduleChoice", "Schedule Choice", new RadioGroupConfiguration
                        {
                            Items = new PaymentScheduleApplyChoicePickList().GetItems(null)
                        }),
                        FieldConfiguration.Auto("AmountToApply")
                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Form for splitting part of an invoice onto a new family and owner. The user enters a new
        /// amount, and the reaction below recalculates both percentages and the amount left on the
        /// original.
        /// </summary>
        public LayoutConfiguration SplitInvoiceForFamilyForm
        {
            get
            {
                var form = new FormConfiguration
                {
                    LayoutCommand = "SplitInvoiceForFamilyForm",
                    TopToolbar = new List<ToolbarItemConfiguration> 
                    {
                        ToolbarItemConfiguration.Action("DoSplit"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    DataFields = new List<string>
                    {
                        "InvoiceID", "OriginalPercentage", "NewPercentage", "NewFamilyID", 
                        "NewOwnerID", "Amount", "NewAmount", "FamilyTitle", "FamilyID", 
                        "OwnerDescription", "OriginalAmount"
                    },
                    Label = LabelConfiguration.TextOnly("Split Invoice"),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField(
                            @"<h1>Instructions:</h1><p>Select a percentage to apply to the new invoice.</p>"),

                        FieldConfiguration.TemplateField(
                            @"Amount of orinal: {{money Amount}}<hr/>"),

                        new FH(new FFH
                        {
                            FieldConfiguration.TemplateField("{{FamilyTitle}}"),
                            new FH(new FFH { FieldConfiguration.Auto("NewFamilyID") })
                        }),

                        new FH(new FFH
                        {
                            FieldConfiguration.TemplateField("{{FamilyTitle}}"),
                            new FH(new FFH { FieldConfiguration.Auto("PaymentPlanID") })
                        }),

                        new FH(new FFH
                        {
                            FieldConfiguration.TemplateField("{{OwnerDescription}}"),
                            FieldConfiguration.Auto("NewOwnerID")
                        }),

                        FieldConfiguration.TemplateField(@"<hr />"),

                        new FH(new FFH
                        {
                            FieldConfiguration.Auto("OriginalPercentage").WithTemplate("{{OriginalPercentage}}%"),
                            FieldConfiguration.Auto("NewPercentage").WithTemplate("{{NewPercentage}}%")
                        }),

                        new FH(new FFH
                        {
                            FieldConfiguration.Auto("OriginalAmount").WithTemplate("{{money OriginalAmount}}"),
                            FieldConfiguration.Auto("NewAmount")
                        })
                    },
                    Reactions = new List<ReactionConfiguration>
                    {
                        new ReactionConfiguration
                        {
                            // Runs each time NewAmount changes and returns the fields to update on
                            // the form.
                            Trigger = new ReactionTriggerConfiguration("NewAmount"),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("reaction method for splitting familyinvoices", p =>
                            {
                                // A missing value reads as 0.
                                var newAmount = p.GetValueOr("NewAmount", 0.0M);
                                var amount = p.GetValueOr("Amount", 0.0M);
                                
                                // Gives the new share as a whole percentage of the original
                                // amount. For example, amount 200 and new amount 50 give 25, so
                                // the original keeps 75% and 150. Decimal Math.Round rounds halves
                                // to even, so 12.5 becomes 12. An Amount of 0 makes the decimal
                                // division throw DivideByZeroException.
                                var percentage = Math.Round((newAmount / amount) * 100);
                                // OriginalAmount is an exact difference while the percentages are
                                // rounded, so the two can disagree slightly.
                                return new 
                                {
                                    OriginalPercentage = 100 - percentage,
                                    OriginalAmount = amount - newAmount,
                                    NewPercentage = percentage
                                };
                            })
                        }
                    }
                };

                return form;

            }
        }

        /// <summary>
        /// Form for replacing an invoice's payment schedule. It reuses the data fields of the
        /// new-invoice form as adjusted by RunAdjustment, shows the invoice amount and the schedule
        /// selection fields, and adds the schedule copy reaction, labelled for this form.
        /// </summary>
        public LayoutConfiguration ReplacePaymentScheduleForm
        {
            get
            {
                var form = new FormConfiguration {
                    LayoutCommand = "ReplacePaymentScheduleForm",
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {
                        ToolbarItemConfiguration.Action("SaveReplacePaymentSchedule"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Label = LabelConfiguration.TextOnly("Replace payment schedule for {{InvoiceNumber}}"), 
                    DataFields = RunAdjustment(NewForm).DataFields,
                    Items = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.TemplateField("<h1>Invoice Amount: {{money Amount}}</h1>"),
                        PaymentScheduleSelectionFieldSet()
                    },
                    Reactions = new List<ReactionConfiguration>
                    {
                        PaymentScheduleCopyReaction(" on ReplacePaymentScheduleForm")
                    }
                };

                return form;
            }
        }
        #endregion

        /// <summary>
        /// Takes the grid layout under its own command name, adds the "RemoveFromPaymentPlan"
        /// action to its toolbar and makes it listen for data changes.
        /// </summary>
        public LayoutConfiguration ForPaymentPlanForm
        {
            get
            {
                var result = GridForm;
                
                result.LayoutCommand = "FORPAYMENTPLANFORM";
                result.TopToolbar.Add(ToolbarItemConfiguration.Action("RemoveFromPaymentPlan"));
                result.ListenForDataChanges = true;

                return result;
            }
        }
    }
}
