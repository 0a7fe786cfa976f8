/*
 * Assembles declarative layouts for invoice dialogs on InvoiceView: a two-step credit application,
 * a refund dialog, a billing-details editor, two transaction-detail invoice grids, a dialog that
 * spreads a payment over invoices, and a payment form. Each getter returns a configuration that
 * lists the data fields to load, the toolbar actions and the layout items. Toolbar actions,
 * subviews and most layout commands point at other members by nameof, so renaming a member also
 * updates the reference to it. ApplyCreditOneSubForm and ForTransactionDetailWithoutForm start
 * from GridForm instead of a blank form. ChangeForm carries a reaction that refills the billing
 * names when the owner changes.
 */
using DevExpress.XtraReports.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.AuthNet;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Platform.Application.Data;

#pragma warning disable CS0219
#pragma warning disable CS0414

namespace Galsanex.Platform.Application.Views
{
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, tw_Invoice, Guid>
    {
        /// <summary>
        /// First step of applying credit. It shows this invoice's StillDue as the amount available,
        /// plus its number and description. Below them is a subview that loads InvoiceView's
        /// ApplyCreditOneSub layout and binds it to ApplyCreditInvoices. The ApplyCreditTwo toolbar
        /// action leads to the next step, and CloseAndRefresh is added with inOtherWindowList set.
        /// </summary>
        public LayoutConfiguration ApplyCreditOneForm
        {
            get
            {
                // StillDue is named through Invoice.Full, so it is a member of the full model
                // rather than of Invoice, and the template renders it through the money helper.
                return new FormConfiguration()
                {
                    LayoutCommand = nameof(ApplyCreditOneForm),
                    IgnoreDirty = true,
                    ListenForDataChanges = false,
                    Label = LabelConfiguration.TextOnly("Step One"),
                    DataFields = new List<String>()
                    {
                    nameof(Invoice.InvoiceID),
                    nameof(Invoice.ApplyCreditInvoices),
                    nameof(Invoice.InvoiceNumber),
                    nameof(Invoice.Amount),
                    nameof(Invoice.Full.StillDue),
                    nameof(Invoice.FamilyID),
                    nameof(Invoice.InvoiceNumber),
                    nameof(Invoice.InvoiceDescription)
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("CloseAndRefresh",inOtherWindowList:true),
                        ToolbarItemConfiguration.Action(nameof(ApplyCreditTwo))
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {

                      (new FFH() 
                      {
                      FieldConfiguration.TemplateField("<h4>Amount Available</h4>{{money StillDue}}"),
                      FieldConfiguration.TemplateField("<h4>Invoice Number</h4>{{InvoiceNumber}}"),
                      FieldConfiguration.TemplateField("<h4>Description</h4>{{InvoiceDescription}}")
                      }).ToHalfHeightWrapper(),
                      SubviewConfiguration.SimpleAsFit("Select Invoices to Apply Credit To",typeof(InvoiceView),nameof(ApplyCreditOneSub)).WithPropertyName(nameof(Invoice.ApplyCreditInvoices)),
                    }
                };

            }
        }
        /// <summary>
        /// Invoice picker shown inside step one. It reuses the first grid of GridForm, adds a
        /// per-row check bound to Invoice.Full.Selected, and wraps the grid in a form with a search
        /// box whose DataFields come from OverrideEditFormDataFields.
        /// </summary>
        public LayoutConfiguration ApplyCreditOneSubForm
        {
            get
            {
                GridConfiguration gc = GridForm.Items.GetFirstGrid();
                if (gc == null)
                {
                    // Without a grid there is nothing to pick invoices from, so the getter throws
                    // instead of returning an empty form.
                    throw new Exception("An error occured building the Invoice List");
                }
                else
                {
                    // With the bulk check bound to Selected, each row's check state is stored in
                    // that property. This sets the value on the grid object obtained from
                    // GridForm, not on a copy made here.
                    gc.IncludeBulkCheckAsPropertyName = nameof(Invoice.Full.Selected);
                    
                    // Search goes first. From GridForm's top toolbar, only items whose Type is
                    // ToolbarItemType.User are appended, so items of any other type on the grid
                    // form are left out of this sub-form.
                    List<ToolbarItemConfiguration> addressTopToolbar = new List<ToolbarItemConfiguration>() { ToolbarItemConfiguration.Search };
                    addressTopToolbar.AddRange(GridForm.TopToolbar.Where(x => x.Type == ToolbarItemType.User).ToList());


                    // IgnoreDirty and ListenForDataChanges are set the same way as on the step-one
                    // form that hosts this grid.
                    FormConfiguration fc = new FormConfiguration()
                    {
                        LayoutCommand = nameof(ApplyCreditOneSubForm),
                        TopToolbar = addressTopToolbar,
                        IgnoreDirty = true,
                        ListenForDataChanges = false,
                        DataFields = OverrideEditFormDataFields,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            gc
                        }
                    };

                    return fc;
                }
            }
        }
        /// <summary>
        /// Refund dialog. It loads only InvoiceID and offers only Close, and its Items list is
        /// empty, so the layout itself places no fields.
        /// </summary>
        public LayoutConfiguration IssueRefundForm
        {
            get
            {
                FormConfiguration form = new FormConfiguration
                {
                    LayoutCommand = nameof(IssueRefundForm),
                    DataFields = new List<String>()
                    {
                        nameof(Invoice.InvoiceID)
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action(nameof(Close),true)
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {

                    },

                };

                return form;
            }
        }
        /// <summary>
        /// Editor for owner and billing details, saved through the SaveChange action. PersonID,
        /// PersonTitle, CompanyID, CompanyTitle, AddressID and HasPayments are named without the
        /// Invoice prefix, so they resolve to members of this view class or its bases rather than
        /// of Invoice.
        /// </summary>
        public LayoutConfiguration ChangeForm
        {
            get
            {
                // ListenForDataChanges is true here, unlike the apply-credit forms. The last-name
                // field's data-aware change keys on OwnerSystemClassID meeting the Company class
                // id. That is the same case in which the reaction below leaves the last name
                // empty.
                FormConfiguration form = new FormConfiguration
                {
                    LayoutCommand = nameof(ChangeForm),
                    DataFields = new List<String>()
                    {
                        nameof(Invoice.InvoiceID),
                        nameof(Invoice.OwnerID),
                        nameof(Invoice.OwnerSystemClassID),
                        nameof(Invoice.OwnerDescription),
                        nameof(Invoice.InvoiceDate),
                        nameof(Invoice.DueDate),
                        nameof(Invoice.DisplayNote),

                        nameof(Invoice.BillingFirstName),
                        nameof(Invoice.BillingLastName),
                        nameof(Invoice.BillingPhoneNumber),
                        nameof(Invoice.BillingEmail),
                        nameof(Invoice.BillingCompany),
                        nameof(Invoice.BillingAddress1),
                        nameof(Invoice.BillingAddress2),
                        nameof(Invoice.BillingCity),
                        nameof(Invoice.BillingRegion),
                        nameof(Invoice.BillingPostalCode),
                        nameof(Invoice.BillingCountry),

                        nameof(Invoice.InvoiceDescription),
                        nameof(Invoice.Terms),

                        nameof(PersonID),
                        nameof(PersonTitle),
                        nameof(Invoice.Firstname),
                        nameof(Invoice.Lastname),
                        nameof(CompanyID),
                        nameof(CompanyTitle),
                        nameof(AddressID),
                        nameof(HasPayments),


                    },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action(nameof(Close),true),
                        ToolbarItemConfiguration.Action(nameof(SaveChange))
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        (new FFH()
                        {
                            FieldConfiguration.Auto(nameof(Invoice.OwnerDescription)).WithTemplate("{{OwnerDescription}}"),
                            FieldConfiguration.Auto(nameof(Invoice.BillingFirstName)).WithTemplate("{{BillingFirstName}}"),
                            FieldConfiguration.Auto(nameof(Invoice.BillingLastName))
                                .WithTemplate("{{BillingLastName}}")
                                .WithDataAwareness(new DataAwareChangeConfiguration()
                                {
                                    PropertyName = nameof(Invoice.OwnerSystemClassID),
                                    Type = DataAwareChangeTypeEnum.MeetsCondition,
                                    Value = new Company().GetSystemClassId()
                                })
                        }).ToHalfHeightWrapper(),
                        (new FFH()
                        {
                            FieldConfiguration.Auto(nameof(Invoice.BillingAddress1)),
                            FieldConfiguration.Auto(nameof(Invoice.BillingCity)),
                            FieldConfiguration.Auto(nameof(Invoice.BillingRegion))
                        }).ToHalfHeightWrapper(),
                        (new FFH()
                        {
                            FieldConfiguration.Auto(nameof(Invoice.BillingAddress2)),
                            FieldConfiguration.Auto(nameof(Invoice.BillingPostalCode)),
                            FieldConfiguration.Auto(nameof(Invoice.BillingCountry))
                        }).ToHalfHeightWrapper(),
                        (new FFH()
                        {
                            FieldConfiguration.Auto(nameof(Invoice.BillingPhoneNumber)),
                            FieldConfiguration.Auto(nameof(Invoice.BillingEmail)),
                        }).ToHalfHeightWrapper(),
                        FieldConfiguration.Auto(nameof(Invoice.InvoiceDate)),
                        FieldConfiguration.Auto(nameof(Invoice.Terms)),
                        FieldConfiguration.Auto(nameof(Invoice.DisplayNote)).WithLabel(LabelConfiguration.TextOnly("Memo")),
                        FieldConfiguration.TextArea(nameof(Invoice.InvoiceDescription))
                    },
                    Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration()
                        {
                            // Fires when any of PersonID, CompanyID or OwnerSystemClassID changes,
                            // and recomputes both billing names from scratch rather than editing
                            // the current ones.
                            Trigger = new ReactionTriggerConfiguration(
                                nameof(PersonID),
                                nameof(CompanyID),
                                nameof(Invoice.OwnerSystemClassID)
                                ),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Change Invoice Billing FirstLast Method",
                                p =>  
                                {
                                    // Both names start empty and stay empty unless an owner is
                                    // resolved below.
                                    String fn = "";
                                    String ln = "";
                                    // A missing owner class reads as 0. Unless a class id equals
                                    // 0, neither branch then matches and both names come back
                                    // empty.
                                    int ownerClass = p.GetValueOr<int>(nameof(Invoice.OwnerSystemClassID),0);
                                    // A throwaway Person instance supplies the class id to compare
                                    // against. Company is handled the same way in the else branch
                                    // and in the data-aware change above.
                                    if(ownerClass == new Person().GetSystemClassId())
                                    {
                                        // If no PersonID is selected, the names stay empty even
                                        // though the owner type is Person.
                                        Guid? pid = p.GetValueOr<Guid?>(nameof(PersonID));
                                        if(pid != null)
                                        {
                                            // The selected person's record is fetched, and its
                                            // first and last names are copied into the billing
                                            // names.
                                            Person person = Person.Get(pid.Value);
                                            fn = person.Firstname;
                                            ln = person.Lastname;
                                        }
                                    }
                                    else if(ownerClass == new Company().GetSystemClassId())
                                    {
                                        Guid? cid = p.GetValueOr<Guid?>(nameof(CompanyID));
                                        if(cid != null)
                                        {
                                            Company comp = Company.Get(cid.Value);
                                            // A company has a single Title, so it goes into the
                                            // first name and the last name stays empty. For
                                            // example, choosing a company whose Title is T gives
                                            // BillingFirstName T and BillingLastName as an empty
                                            // string.
                                            fn = comp.Title;
                                        }
                                    }
                                    // The anonymous object's property names match the
                                    // BillingFirstName and BillingLastName data fields. Both
                                    // properties are always returned, including empty strings when
                                    // no owner was resolved.
                                    return new { 
                                        BillingFirstName = fn,
                                        BillingLastName = ln
                                    };
                                })
                        }
                    }
                };

                return form;
            }
        }
        /// <summary>
        /// Dialog for spreading a payment over invoices. It shows SettledAmount, the external
        /// customer and payment profile fields, and an inline list over SelectedInvoices. Each row
        /// in that list shows its invoice number and RemainingAmount and takes an AmountToAttach.
        /// The DoAttach action sits beside Close, and TransactionDetailID, OwnerID and
        /// OwnerSystemClassID are loaded with the form.
        /// </summary>
        public LayoutConfiguration AttachTransactionDetailForm
        {
            get
            {
                // ExternalPaymentProfileID's data-aware change is tied to
                // ExternalCustomerProfileID, compared against a null value, so how that field
                // behaves depends on whether a customer profile is set.
                FormConfiguration fc = new FormConfiguration()
                {
                    LayoutCommand = nameof(AttachTransactionDetailForm),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action(nameof(Close),true),
                        ToolbarItemConfiguration.Action(nameof(DoAttach))
                    },
                    DataFields = new List<String>()
                    {
                        nameof(Invoice.Invoices),
                        nameof(SettledAmount),
                        nameof(Invoice.InvoiceNumber),
                        nameof(AmountToAttach),
                        nameof(SelectedInvoices),
                        nameof(Invoice.Full.TransactionDetailID),
                        nameof(RemainingAmount),
                        nameof(ExternalCustomerProfileID),
                        nameof(ExternalPaymentProfileID),
                        nameof(PersonIDs),
                        nameof(Invoice.OwnerID),
                        nameof(Invoice.OwnerSystemClassID),
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {

                        FieldConfiguration.TemplateField("<h4>Amount of Payment</h4><p>{{money SettledAmount}}</p>"),
                        FieldConfiguration.Auto(nameof(ExternalCustomerProfileID)),
                        FieldConfiguration.Auto(nameof(ExternalPaymentProfileID)).WithDataAwareness(new DataAwareChangeConfiguration()
                        {
                            Type = DataAwareChangeTypeEnum.MeetsCondition,
                            Value = null,
                            PropertyName = nameof(ExternalCustomerProfileID)
                        }),
                        FieldConfiguration.TemplateField("<h4>Selected invoices to distribute payment across</h4>"),
                        new InlineListConfiguration()
                        {
                            PropertyName = nameof(SelectedInvoices),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                (new FFH()
                                {
                                    FieldConfiguration.TemplateField("{{InvoiceNumber}}"),
                                    FieldConfiguration.TemplateField("Remaining amount on invoice: {{money RemainingAmount}}"),
                                    FieldConfiguration.Auto(nameof(AmountToAttach))
                                }).ToHalfHeightWrapper()
                            }
                        }

                    }
                };


                return fc;
            }
        }
        /// <summary>
        /// Grid of invoices for a transaction detail. Both the Edit toolbar action and a
        /// double-click on a row run Edit, paging is on by default, and DataFields come from
        /// OverrideGridDataFields.
        /// </summary>
        public LayoutConfiguration ForTransactionDetailWithForm
        {

            get
            {
                // The layout command here is a string literal equal to the property name, not a
                // nameof, so renaming the property means updating this string by hand.
                FormConfiguration form = new FormConfiguration
                {
                    LayoutCommand = "ForTransactionDetailWithForm",
                    DataFields = OverrideGridDataFields,
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action(nameof(CrudViewBase<Invoice, Invoice.Full, Invoice.App, tw_Invoice>.Edit))
                    },
                    Items = new List<LayoutFieldConfiguration>
                    {
                        new GridConfiguration()
                        {                      
                            // InvoiceID is given width 0, so the key stays among the grid's
                            // columns without taking visible space. The other columns range from
                            // 100 to 150 wide.
                            ColumnSetup = new List<GridColumnConfiguration>()
                            {
                                GridColumnConfiguration.Simple(nameof(Invoice.InvoiceID),0),
                                GridColumnConfiguration.Simple(nameof(Invoice.OwnerDescription),100),
                                GridColumnConfiguration.Simple(nameof(Invoice.InvoiceDate),130),
                                GridColumnConfiguration.Simple(nameof(Invoice.DueDate),130),
                                GridColumnConfiguration.Simple(nameof(Invoice.Amount),150),
                                GridColumnConfiguration.Simple(nameof(Invoice.InvoiceDescription),150),
                                GridColumnConfiguration.Simple(nameof(Invoice.InvoiceNumber),100),
                            },
                            DoubleClickPropertyName = nameof(CrudViewBase<Invoice, Invoice.Full, Invoice.App, tw_Invoice>.Edit)
                        }
                    },
                    BottomToolbar = new List<ToolbarItemConfiguration>()
                    {
                        PagingConfiguration.DefaultOn
                    }
                };

                return form;
            }
        }

        /// <summary>
        /// Starts from GridForm and changes it in place. It adds transaction-detail and owner
        /// fields, puts AttachTransactionDetail and Close at the front of the toolbar, drops New
        /// and Delete, and trims the grid's columns. Unlike ApplyCreditOneSubForm, a missing grid
        /// is not an error: the toolbar and data-field changes still apply.
        /// </summary>
        public LayoutConfiguration ForTransactionDetailWithoutForm
        {
            get
            {

                LayoutConfiguration form = GridForm;

                // LayoutCommand is overwritten on the object GridForm returned, so this form
                // responds to its own command instead of the grid form's.
                form.LayoutCommand = "ForTransactionDetailWithoutForm";

                //Ammend datafields method:
                form.DataFields.AddTo("TransactionDetailID");
                // OwnerID and OwnerSystemClassID are loaded so the width-0 columns added below
                // have data. TransactionDetailID feeds the new 100-wide column.
                form.DataFields.AddTo("OwnerID");
                form.DataFields.AddTo("OwnerSystemClassID");

                //Ammend Top toolbar method:
                form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(Close), true));
                // Both inserts go to index 0, so the later one ends up first. The toolbar then
                // reads AttachTransactionDetail, Close, and then whatever GridForm already had.
                form.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action(nameof(AttachTransactionDetail)));
                // Creating and deleting invoices are taken off this form by removing the New and
                // Delete items by name.
                form.TopToolbar.RemoveBy(nameof(New));
                form.TopToolbar.RemoveBy(nameof(Delete));

                //Grab Grid
                GridConfiguration gc = form.Items.GetFirstGrid();
                // When GridForm has no grid, the column changes are skipped and the form is
                // returned with only the data-field and toolbar changes.
                if (gc != null)
                {
                    // TransactionDetailID is added as a 100-wide column. The due date, status,
                    // scheduling, reminder and billing columns are then removed by name.
                    gc.ColumnSetup.Add(GridColumnConfiguration.Simple(nameof(Invoice.Full.TransactionDetailID), 100));
                    gc.ColumnSetup.RemoveBy(nameof(Invoice.DueDate));
                    gc.ColumnSetup.RemoveBy(nameof(StatusCode));
                    gc.ColumnSetup.RemoveBy(nameof(Invoice.NextScheduledDate));
                    gc.ColumnSetup.RemoveBy(nameof(StatusCode));
                    gc.ColumnSetup.RemoveBy(nameof(Invoice.LastRemindedDate));
                    gc.ColumnSetup.RemoveBy(nameof(FullBillingName));
                    gc.ColumnSetup.RemoveBy(nameof(BillingAddress));
                    gc.ColumnSetup.RemoveBy(nameof(Invoice.BillingEmail));
                    // OwnerID and OwnerSystemClassID are appended at width 0, matching the data
                    // fields added above.
                    gc.ColumnSetup.Add(GridColumnConfiguration.Simple(nameof(Invoice.OwnerID), 0));
                    gc.ColumnSetup.Add(GridColumnConfiguration.Simple(nameof(Invoice.OwnerSystemClassID), 0));
                }



                return form;
            }
        }

        /// <summary>
        /// Payment form for the selected invoices. It loads the fields the payment step needs:
        /// completion and signature state, payment and signature choices, cover-costs donation
        /// options, the billing address, saved-payment-method settings, the payment plan policy and
        /// per-method fees. It places no fields of its own; its only item is a subview that loads
        /// UnifiedPaymentItemsView's NEWPAYMENTOPTIONS layout, bound to PaymentOptions.
        /// </summary>
        public LayoutConfiguration MakePaymentForm
        {
            get
            {
                // Like ForTransactionDetailWithForm, the layout command is a literal equal to the
                // property name. The fee fields come as a flat fee plus a percentage for each of
                // credit card, ACH and offline payments.
                FormConfiguration form = new FormConfiguration
                {
                    LayoutCommand = "MakePaymentForm",
                    DataFields = new List<String>()
                    {
                        nameof(Invoice.InvoiceID),
                        nameof(Invoice.Completed),
                        nameof(Invoice.MultiPartFormInstanceID),
                        
                        nameof(Invoice.HasFee),
                        nameof(Invoice.FeeStructure),
                        nameof(Invoice.PreviousStepID),
                        nameof(Invoice.RequireSignature),
                        nameof(Invoice.Signature),
                        nameof(Invoice.NoneShallPass),
                        nameof(Invoice.IncompleteText),

                        nameof(Invoice.SignatureChoice),
                        nameof(Invoice.PaymentChoice),
                        nameof(Invoice.ShowSignatureChoice),
                        nameof(Invoice.ShowPaymentChoice),
                        nameof(Invoice.PayByCheckText),

                        nameof(Invoice.AlreadyCompleted),
                        nameof(Invoice.ShowHelpUsCover),
                        nameof(Invoice.HelpUsCoverCostsTemplateText),
                        nameof(Invoice.HelpUsCoverCostsPercentage),
                        nameof(Invoice.IWantToHelpCoverCosts),
                        nameof(Invoice.AmountToDonate),
                        nameof(Invoice.GivingName),
                        nameof(Invoice.BillingFirstname),
                        nameof(Invoice.BillingLastname),
                        nameof(Invoice.BillingCountryCode),
                        nameof(Invoice.BillingAddressLine1),
                        nameof(Invoice.BillingAddressLine2),
                        nameof(Invoice.BillingCity),
                        nameof(Invoice.BillingRegion),
                        nameof(Invoice.BillingPostalCode),
                        nameof(Invoice.BillingSameAsMailing),

                        nameof(Invoice.HideAuthNetOption),
                        nameof(Invoice.PaymentModeOptions),
                        nameof(Invoice.DefaultAddressTitle),
                        nameof(Invoice.UseDefaultAddress),
                        nameof(Invoice.DefaultAddress),
                        nameof(Invoice.SavePaymentMethodForLater),
                        nameof(Invoice.DisableSavePaymentMethodForLater),

                        nameof(Invoice.PaymentPlanPolicyID),

                        nameof(Invoice.CreditCardFlatFee),
                        nameof(Invoice.CreditCardPercentage),
                        nameof(Invoice.ACHFlatFee),
                        nameof(Invoice.ACHPercentage),
                        nameof(Invoice.OfflineFlatFee),
                        nameof(Invoice.OfflinePercentage),
                        nameof(Invoice.PaymentPlanPolicyFeeNotePublic)
                    },
                    Label = LabelConfiguration.TextOnly("Make a payment on selected Invoices"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action(nameof(Close),true),
                        ToolbarItemConfiguration.Action(nameof(DoMakePayment))
                    },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        SubviewConfiguration.Simple("null",typeof(UnifiedPaymentItemsView),"NEWPAYMENTOPTIONS").WithPropertyName("PaymentOptions")
                    }
                };

                return form;
            }
        }

    }
}
