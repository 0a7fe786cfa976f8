/*
 * Configures the quick-payment screen, where staff pick an invoice owner, load that owner's
 * outstanding invoices, divide one payment across them and post it. The SEARCH state lists owners
 * with balances. The QUICK state seeds a blank QuickPayment for the entry form. The OUTSTANDING
 * state fills the invoice subview and pre-spreads the entered amount over the rows. The
 * APPLYPAYMENT actions send the form and its edited rows to QuickPayment.ApplyPayment. Every step
 * that needs the owner parses the same "ownerGuid||systemClassId" value from
 * OwnerIDAndSystemClassID, so that format must stay the same wherever the value is produced or
 * read.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;
using Galsanex.Common.AuthNet.Lib;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Helpers;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// View definition whose public StateConfiguration, ActionConfiguration and LayoutConfiguration
    /// properties are joined by their command strings. For example, a state's LayoutCommand
    /// "QUICKFORM" selects the FormConfiguration whose LayoutCommand is "QUICKFORM", and a
    /// toolbar's Action("ApplyAndClose") names the ApplyAndClose property. Renaming any of these
    /// strings or properties on one side only breaks that link. The [DataField] properties further
    /// down declare the fields the layouts bind to.
    /// </summary>
    public class QuickPaymentView : ViewConfiguration
    {
		//
		// Called in the search list to render the "Invoice Parents" that have outstanding balances
		//
		public StateConfiguration Search
		{
			get
			{
				// A new configuration is built on each read, so callers may change the returned
				// object without affecting later reads.
				StateConfiguration sc = new StateConfiguration();

                sc.Command = "SEARCH";
                sc.LayoutCommand = "SEARCHLIST";
				// The owner rows come from QuickPayment.GetOutstandingInvoicePartentList through
				// reflection, so the method name string must match the method exactly; the columns
				// it fills are the ones listed in SearchList's DataFields.
				sc.Method = MethodConfiguration.MethodInvoke(typeof(QuickPayment), "GetOutstandingInvoiceParentList");
                sc.Launch = LaunchConfiguration.Signal;
                sc.Mask = "Loading...";

				return sc;
			}
		}

        public StateConfiguration Quick
        {
            get
            {
                StateConfiguration sc = new StateConfiguration();

                sc.Command = "QUICK";
                sc.LayoutCommand = "QUICKFORM";
                // Builds the starting model for the entry form from any values passed in. Due date
                // and payment date default to now and the payment type defaults to "Check", so a
                // form opened with no parameters still has sensible values.
                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    DateTime searchDueDate = p.GetValueOr<DateTime>("SearchDueDate", DateTime.Now);
                    DateTime paymentDate = p.GetValueOr<DateTime>("PaymentDate", DateTime.Now);
                    string paymentType = p.GetValueOr<string>("PaymentType", "Check");
                    string billingAddresText = p.GetValueOr<string>("BillingAddressText");
                    QuickPayment b = QuickPayment.GetNew();
                    b.SearchDueDate = searchDueDate;
                    b.PaymentDate = paymentDate;
                    b.PaymentType = paymentType;
                    b.BillingAddressText = billingAddresText;

                    // The owner value is optional here; when it is missing, the form opens with no
                    // owner preselected and no description.
                    string ownerIDAndSystemClassID = p.GetValueOr<string>("OwnerIDAndSystemClassID");
                    if (ownerIDAndSystemClassID != null)
                    {
                        // A malformed owner string, such as one with no "||" or a bad GUID, raises
                        // an exception that the empty catch swallows. The form then opens with
                        // OwnerIDAndSystemClassID set but OwnerDescription left empty, instead of
                        // failing.
                        try
                        {
                            b.OwnerIDAndSystemClassID = ownerIDAndSystemClassID;
                            // The value is expected as "guid||classId". Splitting "…-42||7" gives
                            // split[0] as the owner GUID text and split[1] as "7", the system
                            // class number used to find the owning record.
                            string[] split = ownerIDAndSystemClassID.Split(new string[] { "||" }, StringSplitOptions.None);
                            Guid ownerID = new Guid(split[0]);
                            int ownerSystemClassID = int.Parse(split[1]);
                            // The `as` cast yields null when the parent is not an IInvoiceOwner,
                            // and the null check then skips the description.
                            IInvoiceOwner e = SystemClass.App.GetParent(ownerID, ownerSystemClassID) as IInvoiceOwner;
                            if (e != null)
                            {
                                b.OwnerDescription = e.GetInvoiceDescription();
                            }
                        }
                        catch { }
                    }

                    return b;
                });
                sc.Launch = LaunchConfiguration.Signal;
                sc.Mask = "Loading...";

                return sc;
            }
        }

        //
        // Called in second panel so we can select invoices to pay
        //
        public StateConfiguration Outstanding
        {
            get
            {
                StateConfiguration sc = new StateConfiguration();

                sc.Command = "OUTSTANDING";
                sc.LayoutCommand = "OUTSTANDINGLIST";
                // A selected row is required before the state runs, and the view treats the rows
                // as Invoice records for data-change purposes.
                sc.Selection = SelectionConfiguration.IsRequired();
                sc.Mask = "Looking for Oustanding Invoices....";
                sc.OperatingOnTypes = new List<Type> { typeof (Invoice) };
                // Loads the owner's invoices due by SearchDueDate and pre-fills each row's
                // PayAmount from the entered total. If one invoice's AmountDueByDueDate equals the
                // total exactly, only that invoice gets the money. Otherwise the total is spread
                // over the invoices in the order the query returns them, filling each in full
                // until the total runs out.
                sc.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    string ownerIDAndSystemClassID = p.GetValueOr<string>("OwnerIDAndSystemClassID");
                    // With no owner selected there is nothing to search, so the subview receives
                    // null.
                    if (ownerIDAndSystemClassID != null)
                    {
                        try
                        {
                            DateTime searchDueDate = p.GetValueOr<DateTime>("SearchDueDate", DateTime.Now);
                            // PayAmount defaults to 0 when absent. Because amountApplied then
                            // starts equal to it, the spreading branch never runs, and only
                            // invoices whose due amount is also 0 can be assigned a value.
                            decimal payAmount = p.GetValueOr<decimal>("PayAmount");

                            // The query modifiers carry the grid's paging and sorting, so
                            // allocation covers only the current page, in that page's order.
                            QueryModifier qm = p.GetQueryModifiers();
                            string[] split = ownerIDAndSystemClassID.Split(new string[] { "||" }, StringSplitOptions.None);
                            Guid ownerID = new Guid(split[0]);
                            string ownerSystemClassID = split[1];
                            PagedResult<QuickPayment> invoices = Invoice.App.GetOutstandingInvoicesFor(ownerID, searchDueDate, qm);
                            decimal amountApplied = 0;
                            List<QuickPayment> adjusted = new List<QuickPayment>();

                            // Exact-match check first: with a total of 50 and invoices due 30, 50
                            // and 20, gotExactPayment becomes true, and the loop below puts the
                            // whole 50 on the 50 invoice alone.
                            bool gotExactPayment = false;
                            foreach (QuickPayment qp in invoices.PagedData)
                            {
                                if (qp.AmountDueByDueDate == payAmount)
                                {
                                    gotExactPayment = true;
                                    break;
                                }
                            }

                            // Each row from PagedData has its PayAmount set and is then added to
                            // the result, so the rows returned are the same objects the query
                            // produced.
                            foreach (QuickPayment qp in invoices.PagedData)
                            {
                                QuickPayment b = new QuickPayment();
                                b.CopyProperties(qp);

                                // Spreading case. With a total of 60 and invoices due 30, 50 and
                                // 20 (no exact match), the first gets 30 (applied 30). The second
                                // gets 60 − 30 = 30, so applied becomes 60. The third fails
                                // amountApplied < payAmount and falls to the else branch, where
                                // its PayAmount is left as loaded.
                                if (!gotExactPayment && amountApplied < payAmount)
                                {
                                    decimal outstandingAmount = b.AmountDueByDueDate;
                                    // Strictly less than: an invoice that exactly uses up the
                                    // remainder takes the else path, which sets applied to the
                                    // total and ends the spreading.
                                    if (outstandingAmount < (payAmount - amountApplied))
                                    {
                                        qp.PayAmount = outstandingAmount;
                                        amountApplied += outstandingAmount;
                                    }
                                    else
                                    {
                                        qp.PayAmount = payAmount - amountApplied;
                                        amountApplied = payAmount;
                                    }
                                }
                                else
                                {
                                    // Exact-match case, and also rows after the spreading
                                    // finishes. The amountApplied == 0 test gives the total to the
                                    // first matching invoice only, so later invoices with the same
                                    // due amount are not assigned it again.
                                    if (payAmount == qp.AmountDueByDueDate && amountApplied == 0)
                                    {
                                        qp.PayAmount = payAmount;
                                        amountApplied += payAmount;
                                    }
                                }
                                adjusted.Add(qp);
                            }

                            return adjusted;

                        }
                        catch { return null; }
                    }
                    return null;
                });

                return sc;
            }
        }

        public ActionConfiguration Close
        {
            get
            {
                ActionConfiguration ac = new ActionConfiguration();

                ac.Command = "CLOSE";
                // Close only closes the window; it runs no method.
                ac.Close = true;
                ac.Label = LabelConfiguration.TextAndIcon("Close", "tw-icon-close");

                return ac;
            }
        }

        public ActionConfiguration Refresh
        {
            get
            {
                ActionConfiguration ac = new ActionConfiguration();

                ac.Command = "REFRESH";
                ac.Label = LabelConfiguration.TextAndIcon("Fetch Outstanding Invoices", "tw-icon-search");
                // Refresh requires a selection and auto-selects the first row. It reloads the
                // subview bound to PaymentApplications, which reruns the OUTSTANDING state with
                // the current owner, due date and amount.
                ac.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // The name must match the subview's WithPropertyName("PaymentApplications") in
                // QuickForm, or the refresh will not reach the invoice list.
                ac.RefreshSubViewPropertyNames = new List<string> { "PaymentApplications" };

                return ac;
            }
        }

        /// <summary>
        /// Virtual so that a derived view can replace the apply behaviour. ApplyAndClose and
        /// ApplyAndNew start from this property, so an override also changes them.
        /// </summary>
        public virtual ActionConfiguration Apply
        {
            get
            {
                ActionConfiguration ac = new ActionConfiguration();

                ac.Command = "APPLYPAYMENT";
                ac.Label = LabelConfiguration.TextAndIcon("Apply Payment", "tw-icon-payment");
                ac.Mask = "Applying Payment....";
                // The action marks data as changed and clears the form's dirty state after it
                // runs.
                ac.CausesDataChange = true;
                ac.ResetDirty = true;
                ac.OperatingOnTypes = new List<Type> { typeof(PaymentAppliedToInvoice) };

                ac.Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst();
                // Collects the edited invoice rows and the payment details, checks that an owner
                // is chosen, and passes everything to QuickPayment.ApplyPayment, whose result
                // becomes the action's result.
                ac.Method = MethodConfiguration.LambdaMethod(p =>
                {
                    List<QuickPayment> applications = null;
                    // PaymentApplications may arrive as a list or as a single row. The list read
                    // is tried first, and if it throws, the single-row read is wrapped in a
                    // one-item list. If both throw, the user sees the "at least one invoice"
                    // message.
                    try
                    {
                        applications = p.GetValueOr<List<QuickPayment>>("PaymentApplications", null);
                    } 
                    catch ( Exception ) {
                        try
                        {
                            QuickPayment invoice = p.GetValueOr<QuickPayment>("PaymentApplications", null);
                            applications = new List<QuickPayment> { invoice };
                        }
                        catch ( Exception )
                        {
                            throw new Exception("Please indicate at least one invoice to apply payments to..");
                        }
                    }

                    // The payment record is filled from the submitted parameters through
                    // p.ApplyTo. Owner fields are then set explicitly below from the combined
                    // owner string.
                    QuickPayment quickPayment = p.ApplyTo(new QuickPayment()) as QuickPayment;
                    string ownerIDAndSystemClassID = p.GetValueOr<string>("OwnerIDAndSystemClassID");
                    // A missing owner returns a Fatal ValidationResult tied to
                    // OwnerIDAndSystemClassID instead of posting the payment.
                    if (string.IsNullOrEmpty(ownerIDAndSystemClassID))
                    {
                        return new ValidationResult { PropertyCode = "OwnerIDAndSystemClassID", Message = "Please indicate who is making this payment.", ResultWarningLevel = ValidationResult.ValidateResultWarningLevelEnum.Fatal };
                    }
                    else
                    {
                        string[] split = ownerIDAndSystemClassID.Split(new string[] { "||" }, StringSplitOptions.None);
                        // This parse is not wrapped in a try here, so a malformed owner value,
                        // such as one without "||", throws out of the action.
                        Guid ownerID = new Guid(split[0]);
                        string ownerSystemClassID = split[1];
                        quickPayment.OwnerID = ownerID;
                        quickPayment.OwnerSystemClassID = int.Parse(ownerSystemClassID);
                        // The note uses the first name that is not null, in the order card, check,
                        // given-by, other. If all four are null, string.Format writes the null as
                        // empty, giving "Quick Payment for ".
                        string customerName = quickPayment.NameOnCard ?? quickPayment.NameOnCheck ?? quickPayment.GivenByName ?? quickPayment.OtherName;
                        string note = string.Format("Quick Payment for {0}", customerName);
                        return QuickPayment.ApplyPayment(quickPayment, applications, note);
                    }
                });

                return ac;
            }
        }

        public ActionConfiguration ApplyAndClose
        {
            get
            {
                // Reading Apply builds a new ActionConfiguration each time, so changing its
                // command, close flag and label here leaves the plain Apply action unchanged.
                ActionConfiguration ac = Apply;

                ac.Command = "APPLYANDCLOSE";
                // Same method as Apply, but the window closes once it completes.
                ac.Close = true;
                ac.Label = LabelConfiguration.TextAndIcon("Apply and Close", "tw-icon-saveandclose");

                return ac;
            }
        }

        public ActionConfiguration ApplyAndNew
        {
            get
            {
                ActionConfiguration ac = Apply;

                ac.Command = "APPLYANDNEW";
                // After a successful apply the view switches to the QUICK state, which builds a
                // fresh blank form for the next payment.
                ac.OnSuccessChangeToCommand = "QUICK";
                ac.Label = LabelConfiguration.TextAndIcon("Apply and New", "tw-icon-saveandnew");

                ac.Label.Text = "Apply and New";

                return ac;
            }
        }

        public LayoutConfiguration SearchList
        {
            get
            {
                FormConfiguration fc = new FormConfiguration();

                fc.LayoutCommand = "SEARCHLIST";
                fc.Size = SizeConfiguration.Box(600, 1200);
                // These fields must be the ones GetOutstandingInvoiceParentList fills. OwnerID and
                // OwnerSystemClassID are carried for each row although they are not shown as
                // columns.
                fc.DataFields = new List<string> { "InvoiceID", "OwnerID", "OwnerSystemClassID", "OwnerSystemClassTitle", "OwnerDescription", "TotalDue" };
                fc.Label = LabelConfiguration.TextOnly("Outstanding Invoice Owners");
                fc.TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Search };
                // Largest balances appear first by default.
                fc.InitialSort = new Common.Lib.Linq.SortBy { PropertyName = "TotalDue", Direction = Common.Lib.Linq.SortDirection.Descending };
                fc.Items = new List<LayoutFieldConfiguration>
                {
                    new GridConfiguration
                    {
                        ColumnSetup = new List<GridColumnConfiguration>
                        {
                            GridColumnConfiguration.Simple("OwnerDescription", 200),
                            GridColumnConfiguration.Simple("OwnerSystemClassTitle", 150),
                            GridColumnConfiguration.Simple("TotalDue", 150)                            
                        }
                    }
                };
                fc.BottomToolbar = new List<ToolbarItemConfiguration> { PagingConfiguration.DefaultOn };


                return fc;
            }
        }

        /// <summary>
        /// Virtual so that a derived view can change the entry form. The card section of the form
        /// depends on whether Authorize.Net is configured.
        /// </summary>
        public virtual LayoutConfiguration QuickForm
        {
            get
            {
                List<LayoutFieldConfiguration> creditCardFields;
                // When Authorize.Net is configured, full card details and a billing address are
                // collected so the card can be charged. Otherwise only the last four digits and
                // the cardholder name are recorded, for a card run elsewhere.
                if (AuthNetConfig.HasAuthorizeNET)
                {
                    creditCardFields = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("BillingAddressText").WithTemplate("<b>{{BillingAddressText}}</b>"),
                        FieldConfiguration.TemplateField("<div class=\"form-group\"><span class=\"text-danger\"><i class=\"icon-exclamation-triangle\"></i> Note: If the address in the preceding line does not match the address of the card you are about to run, then please enter a new billing address below.</span></div>"),
                        new Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal
                        {
						    FieldConfiguration.Auto("BillingCountryCode"),
						    FieldConfiguration.Auto("BillingAddress1")                                
                        }),
                        new Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal
                        {
						    FieldConfiguration.Auto("BillingCity"),
						    FieldConfiguration.Auto("BillingRegion"),
						    FieldConfiguration.Auto("BillingPostalCode")
                        }),
                        new Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal
                        {
						    FieldConfiguration.Auto("CardNumber").WithRequired(),
						    FieldConfiguration.Auto("CVV2").WithRequired()
                        }),
                        new Horizontal(new Common.Admin.Views.Fast.Fields.Horizontal
                        {
						    FieldConfiguration.Auto("ExpiryMonth").WithRequired(),
						    FieldConfiguration.Auto("ExpiryYear").WithRequired()                                
                        })
                    };

                }
                else
                {
                    creditCardFields = new List<LayoutFieldConfiguration>
                    {
                        FieldConfiguration.Auto("LastFourDigits"),
                        FieldConfiguration.Auto("NameOnCard")
                    };
                }

                FormConfiguration fc = new FormConfiguration();

                fc.LayoutCommand = "QUICKFORM";
                // IgnoreDirty stops the form warning about unsaved changes; the apply actions post
                // the data explicitly.
                fc.IgnoreDirty = true;
                fc.AutoScroll = true;
                fc.Size = SizeConfiguration.Box(1100, 800);
                // Every property the form reads or posts must be listed here, including
                // PaymentApplications for the invoice subview and BillingAddressText for the
                // address reaction.
                fc.DataFields = new List<string>
                {
                    "OwnerIDAndSystemClassID",
                    "SearchDueDate",
                    "PayAmount",
                    "PaymentType",
                    "CheckNumber", "NameOnCard", "NameOnCheck", "LastFourDigits", "PaymentDate",
                    "OwnerDescription", "OtherType", "AccountNumber", "OtherName", "OtherNote", 
                    "GivenByName", "TakenByName", "PaymentApplications",
                    "CardNumber", "CVV2", "ExpiryMonth", "ExpiryYear",
                    "BillingAddress1", "BillingCity", "BillingRegion", "BillingCountryCode", "BillingPostalCode",
                    "BillingAddressText"
                };
                fc.Label = LabelConfiguration.TextOnly("Apply Payment");
                // Focus starts on the owner picker because the rest of the form depends on the
                // owner being chosen.
                fc.FocusPropertyName = "OwnerIDAndSystemClassID";
                fc.Padding = 10;
                fc.TopToolbar = new List<ToolbarItemConfiguration>
                {
                    ToolbarItemConfiguration.Action("ApplyAndClose"),
                    ToolbarItemConfiguration.Action("ApplyAndNew"),
                    ToolbarItemConfiguration.Action("Close"),
                };
                // The form is laid out in order: the owner and due-date search, the invoice
                // subview, the refresh button, the total amount, and then payment details that
                // change with the payment type.
                fc.Items = new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.TemplateField("<i>NOTE:</i> Payments to Pledge Donations should be made by going into the Donation and using Make Payment.  Payments made here will not send Confirmation Emails."),
                    new FieldSetConfiguration
                    {
                        LabelWidth = 150,
                        Label = LabelConfiguration.TextOnly("Search for Invoices..."),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.Auto("OwnerIDAndSystemClassID").WithCssClass("col-xs-12 col-sm-6"),
                            FieldConfiguration.DatePicker("SearchDueDate", "Payments Due By", new DatePickerConfiguration()).WithCssClass("col-xs-12 col-sm-6")
                        }
                    },
                    SubviewConfiguration.Simple("Outstanding Invoices", typeof(QuickPaymentView), "OUTSTANDING").WithPropertyName("PaymentApplications").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "OwnerIDAndSystemClassID", Type = DataAwareChangeTypeEnum.HasValue }).WithCssClass("tw-outstanding-invoices-view"),
                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100.WithAutoHeight(), new List<LayoutFieldConfiguration> { FieldConfiguration.Button("Refresh").WithCssClass("tw-refresh-out-invoices-button") }),
                    FieldConfiguration.MoneyField("PayAmount", "Total amount from invoices above", new MoneyFieldConfiguration()).WithCssClass("tw-apply-payment-amount-box-wrapper").WithQuickTip("Add up the numbers you are adding to each invoice above and put that number in here. For example, if there are two invoices and you apply a $5 payment to one and a $10 payment to the other, then put 15 in this box."),
                    new FieldSetConfiguration
                    {
                        LabelWidth = 150,
                        Label = LabelConfiguration.TextOnly("Payment Information"),
                        Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.DatePicker("PaymentDate", "Payment Date", new DatePickerConfiguration()).WithCssClass("col-xs-12 col-sm-6"),
                            FieldConfiguration.Auto("PaymentType", "Type of Payment").WithCssClass("col-xs-12 col-sm-6"),
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Payment made by Check"),
                                Items = new List<LayoutFieldConfiguration>
                                {
						            FieldConfiguration.Auto("NameOnCheck").WithCssClass("col-xs-12 col-sm-6"),
						            FieldConfiguration.Auto("CheckNumber").WithCssClass("col-xs-12 col-sm-6")
                                },
                                DataAwareness = new DataAwareChangeConfiguration
                                {
                                    Type = DataAwareChangeTypeEnum.Matches,
                                    PropertyName = "PaymentType",
                                    Value = "Check"
                                }
                            },
                            new FieldSetConfiguration
                            {
                                PropertyName = "CreditCardFieldset",
                                Label = LabelConfiguration.TextOnly("Payment made by Credit Card"),
                                Items = creditCardFields,
                                DataAwareness = new DataAwareChangeConfiguration
                                {
                                    Type = DataAwareChangeTypeEnum.Matches,
                                    PropertyName = "PaymentType",
                                    Value = "Credit Card"
                                }
                            },
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Payment made by Other Method"),
                                Items = new List<LayoutFieldConfiguration>
                                {
						            FieldConfiguration.Auto("OtherType").WithCssClass("col-xs-12 col-sm-6"),
						            FieldConfiguration.Auto("AccountNumber").WithCssClass("col-xs-12 col-sm-6"),
						            FieldConfiguration.Auto("OtherName").WithCssClass("col-xs-12 col-sm-6"),
						            FieldConfiguration.Auto("OtherNote").WithCssClass("col-xs-12 col-sm-6")
                                },
                                DataAwareness = new DataAwareChangeConfiguration
                                {
                                    PropertyName = "PaymentType",
                                    Type = DataAwareChangeTypeEnum.Matches,
                                    Value = "Other"
                                }
                            },
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Payment made by Cash"),
                                Items = new List<LayoutFieldConfiguration>
                                {
						            FieldConfiguration.Auto("GivenByName").WithCssClass("col-xs-12 col-sm-6"),
						            FieldConfiguration.Auto("TakenByName").WithCssClass("col-xs-12 col-sm-6")
                                },
                                DataAwareness = new DataAwareChangeConfiguration
                                {
                                    PropertyName = "PaymentType",
                                    Type = DataAwareChangeTypeEnum.Matches,
                                    Value = "Cash"
                                }
                            },
                        }
                    }
                };
                // When the owner changes, the server works out the owner's default address as one
                // line and returns it as BillingAddressText. That shows the user which address the
                // card will be run against.
                fc.Reactions = new List<ReactionConfiguration>
                {
                    new ReactionConfiguration
                    {
                        Trigger = new ReactionTriggerConfiguration("OwnerIDAndSystemClassID"),
                        ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetBillingAddressText", p =>
                        {
                            // An empty owner, or an owner with no default address, gives
                            // "Unknown", the same text the BillingAddressText property returns.
                            string ownerIDAndSystemClassID = p.GetValueOr<string>("OwnerIDAndSystemClassID");
                            if (!string.IsNullOrEmpty(ownerIDAndSystemClassID))
                            {
                                // The owner GUID parse is not inside a try here, so a malformed
                                // value throws out of the reaction.
                                string[] split = ownerIDAndSystemClassID.Split(new string[] { "||" }, StringSplitOptions.None);
                                Guid ownerID = new Guid(split[0]);
                                // Only the owner GUID is used for the address lookup; the system
                                // class number in split[1] is ignored.
                                AddressJoin.Composite addressJoin = AddressJoin.App.GetDefaultForParent(ownerID);
                                if (addressJoin != null)
                                {
                                    string address = AddressHelper.MakeAddressForReportNoCrLf(addressJoin.Address1, addressJoin.Address2, addressJoin.City, addressJoin.Region, addressJoin.PostalCode, addressJoin.CountryCode);
                                    return new ReactionLambdaResult<string>(address);
                                }
                            }

                            return new ReactionLambdaResult<string>("Unknown");
                        })
                    }
                };

                return fc;
            }
        }

        public LayoutConfiguration OutstandingList
        {
            get
            {
                FormConfiguration fc = new FormConfiguration();

                fc.LayoutCommand = "OUTSTANDINGLIST";
                // This layout is shown inside QuickForm's subview; each row is an invoice carrying
                // its own PayAmount.
                fc.Size = SizeConfiguration.Box(500, 500);
                fc.DataFields = new List<string> {
                    "InvoiceID",
                    "InvoiceDate",
                    "InvoiceNumber",
                    "InvoiceAmount",
                    "InvoiceAmountPaid",
                    "OustandingAmount",
                    "AmountDueByDueDate",
                    "PayAmount",
                    "SearchDueDate"
                };
                fc.AutoScroll = true;
                // The list reloads when related data changes, so balances shown after a payment is
                // applied reflect the new amounts.
                fc.ListenForDataChanges = true;
                // The empty-list text formats SearchDueDate, so that field has to be in DataFields
                // above even though no row displays it.
                fc.EmptyDatasetText = "<p style=\"font-size:1.2em\">No Outstanding Invoices by <b>{{date SearchDueDate \"m-d-Y\"}}</b></p>";
                fc.Items = new List<LayoutFieldConfiguration>
                {
                    new InlineListConfiguration
                    {
                        // "InvoiceHeader" and "InvoiceTemplate" name [TemplateField] properties of
                        // this class. Their column headings and widths must stay in line with each
                        // other.
                        HeaderTemplate = "InvoiceHeader",
                        Items = new List<LayoutFieldConfiguration>
                        {
                            ContainerConfiguration.Horizontal(SizeConfiguration.WidthValue(100), new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Button("ViewInvoice", "View Invoice").WithWrapperCssClass("tw-view-invoice"),
						        FieldConfiguration.TemplateField("InvoiceTemplate").WithCssClass("tw-invoice-template"),
                                FieldConfiguration.MoneyField("PayAmount", null, new MoneyFieldConfiguration { AllowNegative = false }).WithRequired(false).WithCssClass("tw-money-field")
                            })
                            .WithCssClass("tw-quick-out-invoices-wrapper")
                        }
                    }
                };
    
                return fc;
            }
        }

        /// <summary>
        /// Link for the "ViewInvoice" buttons in each OutstandingList row. It opens InvoiceView in
        /// EDIT mode in a separate window for the selected invoice.
        /// </summary>
        public ViewLinkConfiguration ViewInvoice
        {
            get
            {
                ViewLinkConfiguration vlc = new ViewLinkConfiguration();

                vlc.ViewName = typeof(InvoiceView);
                vlc.Command = "EDIT";
                vlc.Label = LabelConfiguration.TextAndIcon("View Invoice", "tw-icon-edit");
                vlc.Launch = LaunchConfiguration.Window;
                vlc.Selection = SelectionConfiguration.IsRequired();

                return vlc;
            }
        }

        public QuickPaymentView() { }

        /// <summary>
        /// The getter always returns "Unknown" and the setter ignores its value. The text the user
        /// actually sees comes from the GetBillingAddressText reaction in QuickForm.
        /// </summary>
        [DataField]
        [NiceName("Billing Address used to run card")]
        public string BillingAddressText
        {
            get { return "Unknown"; }
            set { }
        }

        #region Payment + Payment Applications

        [DataField]
        public Guid InvoiceID { get; set; }

        /// <summary>
        /// DueDate is declared as a field but is not listed in any layout's DataFields here.
        /// </summary>
        [DataField]
        [DatetimeDisplay]
        [DoNotConvertDateTime]
        public DateTime DueDate { get; set; }

        [DataField]
        [DatetimeDisplay]
        [DoNotConvertDateTime]
        [Required]
        public DateTime InvoiceDate { get; set; }

        [DataField]
        [NiceName("Invoice Number")]
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Holds the owner picked from InvoiceOwnersPickList in the "ownerGuid||systemClassId" form
        /// that the states and actions above split on "||". JITDisplayPropertyName shows
        /// OwnerDescription instead of the raw key.
        /// </summary>
        [DataField]
        [PicklistField(ListWidth = 600, TurnOffTypeAhead = true, PicklistName = typeof(InvoiceOwnersPickList), Mode = PicklistMode.Free, JITDisplayPropertyName = "OwnerDescription")]
        [NiceName("Enter Name on Invoices")]
        [Required]
        public string OwnerIDAndSystemClassID { get; set; }

        /// <summary>
        /// The separate owner fields are filled from the parsed OwnerIDAndSystemClassID in the
        /// Apply action, not entered by the user.
        /// </summary>
        [DataField]
        public Guid OwnerID { get; set; }

        [DataField]
        public int OwnerSystemClassID { get; set; }

        [DataField]
        [Galsanex.Common.Admin.Views.Searchable]
        [Galsanex.Common.Admin.Views.Sortable]
        [NiceName("Invoice Owner")]
        public string OwnerDescription { get; set; }

        [DataField]
        [Galsanex.Common.Admin.Views.Searchable]
        [Galsanex.Common.Admin.Views.Sortable]
        [NiceName("Owner Type")]
        public string OwnerSystemClassTitle { get; set; }


        /// <summary>
        /// The money template formats the raw decimal for display, and the field is sortable so
        /// SearchList's initial descending sort works.
        /// </summary>
        [DataField]
        [Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText = "{{money TotalDue}}")]
        [NiceName("Total Amount Due")]
        [Galsanex.Common.Admin.Views.Sortable]
        public decimal TotalDue { get; set; }


        /// <summary>
        /// As a form field this is the total payment; in each OutstandingList row the same name is
        /// that invoice's share.
        /// </summary>
        [DataField]
        [Required]
        public decimal PayAmount { get; set; }

        /// <summary>
        /// Due-date cutoff passed to GetOutstandingInvoicesFor. DoNotConvertDateTime keeps it as
        /// entered, without time-zone adjustment.
        /// </summary>
        [DataField]
        [DoNotConvertDateTime]
        public DateTime SearchDueDate { get; set; }

        [DataField]
        [Required]
        [PicklistField(PicklistName = typeof(InvoicePaymentTypePickList), AllowBlank = false, AllowNew = false)]
        public string PaymentType { 
            // With no setter, this property always yields "Check", which matches the QUICK state's
            // default and the check fieldset's DataAwareness value.
            get { return "Check"; }
        }

        /// <summary>
        /// The IsRequired fields belong to the card, check and other fieldsets. Only one fieldset
        /// is visible at a time, depending on PaymentType.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Last 4 Digits of Card Number")]
        public string LastFourDigits { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Name on Card")]
        public string NameOnCard { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Name on Check")]
        public string NameOnCheck { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Check Number")]
        public string CheckNumber { get; set; }

        [DataField]
        [DoNotConvertDateTime]
        public DateTime PaymentDate { get; set; }

        /// <summary>
        /// The getter returns a new empty list on each read and the setter discards its value. The
        /// posted rows are read from the parameters in the Apply action instead.
        /// </summary>
        [DataField]
        public List<QuickPayment> PaymentApplications { get { return new List<QuickPayment>(); } set { ; } }

        /// <summary>
        /// AllowNew lets the user type a type of other payment that is not yet in
        /// PaymentTypeOtherTypesPickList.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Type of 'Other' Payment")]
        [PicklistField(PicklistName = typeof(PaymentTypeOtherTypesPickList), Mode = PicklistMode.Required, AllowNew = true, EmptyText = "Type a new name or select from list", Tooltip = "List of Other Types")]
        public string OtherType { get; set; }

        [DataField]
        [IsRequired]
        [NiceName("Name")]
        public string OtherName { get; set; }

        [DataField]
        [NiceName("Account Number")]
        public string AccountNumber { get; set; }

        [DataField]
        [NiceName("Note")]
        public string OtherNote { get; set; }

        /// <summary>
        /// AutoPayment is declared as a field but is not in QuickForm's DataFields, so the form
        /// here neither shows nor posts it.
        /// </summary>
        [DataField]
        [NiceName("Externally Processed Payment", "This is a payment that is processed outside of JalmeVo. For example, a payroll deduction is processed externally by the organization issuing the paycheck at the time a paycheck is issued.")]
        public bool AutoPayment { get; set; }

        [DataField]
        [NiceName("Given By")]
        public string GivenByName { get; set; }

        [NiceName("Taken By")]
        [PicklistField(PicklistName = typeof(PaymentTypeCashTakenByNamesPickList), AllowNew = true)]
        [DataField]
        public string TakenByName { get; set; }

        /// <summary>
        /// Card fields are bound only in the Authorize.Net form layout; without Authorize.Net,
        /// QuickForm shows LastFourDigits and NameOnCard instead.
        /// </summary>
        [DataField]
        [NiceName("Card Number")]
        [IsRequired]
        public string CardNumber { get; set; }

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
        [NiceName("Country")]
        [WorldCountryPickList]
        public string BillingCountryCode
        {
            // Defaults to the configured company country and falls back to "US" when none is set.
            // The setter ignores its value.
            get { return CompanyCountry.GetValue() ?? "US"; }
            set { ; }
        }

        [DataField]
        [NiceName("Address")]
        public string BillingAddress1 { get; set; }

        [DataField]
        [NiceName("City")]
        public string BillingCity { get; set; }

        /// <summary>
        /// DynamicPropertyName ties the region list to a "CountryCode" property, while this view's
        /// country field is BillingCountryCode.
        /// </summary>
        [DataField]
        [NiceName("State")]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.Required, DynamicPropertyName = "CountryCode")]
        public string BillingRegion { get; set; }

        [DataField]
        [NiceName("Zip Code")]
        public string BillingPostalCode { get; set; }

        #endregion

        #region Templates
        //
        // Template configurations
        //
        [TemplateField]
        public string InvoiceHeader
        {
            get
            {
                // Six Bootstrap columns totalling 12 (1+3+1+3+1+3) label the row parts: a blank
                // slot, then invoice, total, paid/unpaid, amount due and amount to apply.
                return @"<div class=""tw-out-inv-header-wrapper col-xs-12"">
							<div class=""col-sm-1"">&nbsp;</div>
                            <div class=""col-sm-3"">Invoice:</div>
							<div class=""col-sm-1"">Total Amount:</div>
							<div class=""col-sm-3"">Amount Paid / Unpaid:</div>
							<div class=""col-sm-1"">Amount Due:</div>
							<div class=""col-sm-3"">Apply this Amount:</div>
						</div>";
            }
        }


        [TemplateField]
        public string InvoiceTemplate
        {
            get
            {
                // The four cells add up to 100% (38+12+38+12). They read InvoiceNumber,
                // InvoiceDate, InvoiceAmount, InvoiceAmountPaid, OustandingAmount and
                // AmountDueByDueDate, which must all be in OutstandingList's DataFields.
                return @"<div class=""tw-out-inv-data-wrapper tw-cf"">
							<div class=""tw-out-inv-data"" style=""width: 38%"">{{InvoiceNumber}} on {{date InvoiceDate ""m/d/Y""}}</div>
							<div class=""tw-out-inv-data"" style=""width: 12%"">{{money InvoiceAmount}}</div>
							<div class=""tw-out-inv-data"" style=""width: 38%"">{{money InvoiceAmountPaid}}/{{money OustandingAmount}}</div>
							<div class=""tw-out-inv-data"" style=""width: 12%; font-weight:bold"">{{money AmountDueByDueDate}}</div>
                        </div>";
            }
        }

        [TemplateField]
        public string QuickHeaderTemplate
        {
            get
            {
                // A fixed header banner with instructions; it is not referenced by the layouts
                // defined here.
                return @"<div style=""padding:10px;height:50px;background-color:#DDE"">Quick Payment:  Find the invoice owner and then apply payments to their oustanding invoices.</div>";
            }
        }

        #endregion
    }
}
