/*
 * Defines how the invoice admin view lays out its screens: extra edit-form data fields, grid
 * columns, sort and label, the edit form with its subview tab, and two sets of variant screens.
 * One set is for invoices reached from a contact-information parent, the other for invoices
 * reached from a statement template parent. Each variant starts from a base configuration run
 * through RunAdjustment, then overrides its commands, drops the parent's key field and relabels. A
 * state's LayoutCommand string must equal the LayoutCommand of its form, which is how ForTemplate
 * finds ForTemplateForm and NewForTemplate finds NewForTemplateForm.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, tw_Invoice, Guid>
    {
        /// <summary>
        /// Starts from the new-form list and appends audit and title fields only when absent, so
        /// nothing is duplicated and existing order is kept. For example, ["Created","Amount"]
        /// becomes ["Created","Amount","CreatedBy","Modified",...] with the rest in the listed
        /// order.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var f = NewFormAdditionalDataFields;
                // ToList gives a separate list, so adding names here leaves the array returned by
                // NewFormAdditionalDataFields unchanged.
                var l = f.ToList();

                if (!l.Contains("Created")) l.Add("Created");
                if (!l.Contains("CreatedBy")) l.Add("CreatedBy");
                if (!l.Contains("Modified")) l.Add("Modified");
                if (!l.Contains("ModifiedBy")) l.Add("ModifiedBy");
                if (!l.Contains("OwnerSystemClassTitle")) l.Add("OwnerSystemClassTitle");
                if (!l.Contains("InvoiceTemplateTitle")) l.Add("InvoiceTemplateTitle");
                if (!l.Contains("StatementTemplateTitle")) l.Add("StatementTemplateTitle");
                if (!l.Contains("FamilyTitle")) l.Add("FamilyTitle");
                if (!l.Contains("BillingInvoiceContactInformationTitle")) l.Add("BillingInvoiceContactInformationTitle");
                if (!l.Contains("ShippingInvoiceContactInformationTitle")) l.Add("ShippingInvoiceContactInformationTitle");

                f = l.ToArray();

                return f;
            }
        }

        /// <summary>
        /// New form opened under a contact-information parent. The parent supplies
        /// BillingInvoiceContactInformationID, so that field is removed from the inputs.
        /// </summary>
        public virtual LayoutConfiguration NewForInvoiceContactInformationForm
        {
            get
            {
                var c = RunAdjustment(NewForm);

                var map = new ParameterMap("InvoiceTitle", "InvoiceTitle");

                c.LayoutCommand = "NEWFORINVOICECONTACTINFORMATIONFORM";


                c.Items.RemoveBy(nameof(BillingInvoiceContactInformationID));

                c.Label.Text = "Add Invoice to Invoice Contact Information";

                // The header template goes in at position 0 so it shows above every other field.
                c.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForInvoiceContactInformationTemplate)));

                // Swaps the bare InvoiceID field for a two-column fieldset holding that same field
                // at 95% anchor width, under a lookup prompt.
                c.Items.ReplaceBy(x => x.PropertyName == "InvoiceID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Invoice or create a new one..."),
                        Layout = FieldSetLayout.GridColumns2,
                        Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto(nameof(InvoiceID)).WithSize(SizeConfiguration.Anchor95) }
                    });

                // Save-and-continue becomes save-and-new, and Enter is bound to it, so each save
                // clears the form for the next entry instead of staying on the saved record.
                c.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));

                c.TopToolbar.SetEnter(nameof(SaveNewAndNew));

                // Computed after every item change, so it sees the final list, header and fieldset
                // included.
                c.FocusPropertyName = FirstFocusableField(c.Items);

                return c;
            }
        }

        /// <summary>
        /// Edit state for the contact-information context. Its LayoutCommand matches
        /// EditForInvoiceContactInformationForm, and the label is icon-only because the text is
        /// null.
        /// </summary>
        public virtual StateConfiguration EditForInvoiceContactInformation
        {
            get
            {
                var c = RunAdjustment(Edit);

                c.Command = "EDITFORINVOICECONTACTINFORMATION";
                c.LayoutCommand = "EDITFORINVOICECONTACTINFORMATIONFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return c;
            }
        }

        public virtual LayoutConfiguration EditForInvoiceContactInformationForm
        {
            get
            {
                var c = RunAdjustment(EditForm);

                c.LayoutCommand = "EDITFORINVOICECONTACTINFORMATIONFORM";

                // The parent fixes this key, so it is not offered for editing.
                c.Items.RemoveBy(nameof(BillingInvoiceContactInformationID));

                MarkFirstFocusField(c.Items);

                return c;
            }
        }

        /// <summary>
        /// Delete action renamed for this context and shown as "Remove", since it works from the
        /// parent's side.
        /// </summary>
        public virtual ActionConfiguration DeleteForInvoiceContactInformation
        {
            get
            {
                var c = RunAdjustment(Delete);

                c.Command = "DELETEFORINVOICECONTACTINFORMATION";
                c.Label.Text = "Remove";

                return c;
            }
        }

        /// <summary>
        /// Grid state for the template context. Rows are loaded by invoking
        /// GetByStatementTemplateID on Invoice.App, and StatementTemplateID is named as the
        /// property matched against the parent object.
        /// </summary>
        public virtual StateConfiguration ForTemplate
        {
            get
            {
                var c = RunAdjustment(Grid);

                c.Command = "FORTEMPLATE";
                c.LayoutCommand = "FORTEMPLATEFORM";
                c.Method = MethodConfiguration.MethodInvoke(typeof(Invoice.App), "GetByStatementTemplateID");
                c.OperatingOnTypeMatchPropertyName = "StatementTemplateID";

                return c;
            }
        }

        public virtual LayoutConfiguration ForTemplateForm
        {
            get
            {
                var f = RunAdjustment(GridForm);

                f.LayoutCommand = "FORTEMPLATEFORM";

                // Only items that are GridConfiguration are rewritten; the lambda must return the
                // grid so ChangeBy can put it back.
                f.Items.ChangeBy(a => a is GridConfiguration, (a) =>
                {
                    var g = a as GridConfiguration;

                    // Removes the template title column, because the parent template is already
                    // the context of this grid.
                    g.ColumnSetup.RemoveBy("StatementTemplateTitle");

                    // Context-menu Delete is redirected to DeleteForTemplate, which matches the
                    // toolbar change below.
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x =>
                    {
                        x.PropertyName = "DeleteForTemplate";
                        x.Title = "Remove";

                        return x;
                    });

                    // Double-clicking a row opens the template-context edit state, not the plain
                    // Edit.
                    g.DoubleClickPropertyName = nameof(EditForTemplate);

                    // Insertion comes before the retitle below, and the new entry's PropertyName
                    // is "EditForTemplate". Because of that, the ChangeBy that follows matches
                    // only the original Edit entry.
                    g.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration() { PropertyName = "EditForTemplate", Title = "Edit " });
                    g.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x =>
                    {
                        x.Title = "Edit Relationship to ";

                        return x;
                    });

                    return g;
                });

                // Toolbar New opens the template-context new state, so the parent key is filled in
                // and not asked for.
                f.TopToolbar.ChangePropertyName("New", "NewForTemplate");

                // Keeps any sort the base form already set; AdjustGridSort runs only when none is
                // present.
                if (f.InitialSort == null) AdjustGridSort(f);

                f.TopToolbar.ChangePropertyName("Delete", "DeleteForTemplate");

                f.Label = LabelConfiguration.TextOnly("Invoices");

                // The bottom toolbar may be absent, so the Tree button is removed only when it
                // exists.
                if (f.BottomToolbar != null) f.BottomToolbar.RemoveBy("Tree");

                f.FocusPropertyName = FirstFocusableField(f.Items);

                return f;
            }
        }

        /// <summary>
        /// Header shown at the top of NewForTemplateForm; it renders Title taken from the __view
        /// context in the template.
        /// </summary>
        [TemplateField]
        public string NewForTemplateTemplate { get { return @"<div class='tw-info-header'>Add Invoice to Template <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

        /// <summary>
        /// New state for the template context; its LayoutCommand ties it to NewForTemplateForm.
        /// </summary>
        public virtual StateConfiguration NewForTemplate
        {
            get
            {
                var c = RunAdjustment(New);

                c.Command = "NEWFORTEMPLATE";
                c.LayoutCommand = "NEWFORTEMPLATEFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");

                return c;
            }
        }

        /// <summary>
        /// Same shape as the contact-information new form, but the key removed is
        /// StatementTemplateID.
        /// </summary>
        public virtual LayoutConfiguration NewForTemplateForm
        {
            get
            {
                var c = RunAdjustment(NewForm);

                var map = new ParameterMap("InvoiceTitle", "InvoiceTitle");

                c.LayoutCommand = "NEWFORTEMPLATEFORM";


                c.Items.RemoveBy(nameof(StatementTemplateID));

                c.Label.Text = "Add Invoice to Template";

                c.Items.InsertAt(0, FieldConfiguration.TemplateField(nameof(NewForTemplateTemplate)));

                c.Items.ReplaceBy(x => x.PropertyName == "InvoiceID",
                    new FieldSetConfiguration()
                    {
                        Label = LabelConfiguration.TextOnly("Find an existing Invoice or create a new one..."),
                        Layout = FieldSetLayout.GridColumns2,
                        Items = new List<LayoutFieldConfiguration>() { FieldConfiguration.Auto(nameof(InvoiceID)).WithSize(SizeConfiguration.Anchor95) }
                    });

                // As in the other new form, Enter and the toolbar both save and reopen an empty
                // form.
                c.TopToolbar.ChangePropertyName(nameof(SaveNewAndContinue), nameof(SaveNewAndNew));

                c.TopToolbar.SetEnter(nameof(SaveNewAndNew));

                c.FocusPropertyName = FirstFocusableField(c.Items);

                return c;
            }
        }

        /// <summary>
        /// Edit state opened by the grid's double-click and its "Edit " menu entry.
        /// </summary>
        public virtual StateConfiguration EditForTemplate
        {
            get
            {
                var c = RunAdjustment(Edit);

                c.Command = "EDITFORTEMPLATE";
                c.LayoutCommand = "EDITFORTEMPLATEFORM";
                c.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-edit");

                return c;
            }
        }

        /// <summary>
        /// Edit form for the template context, with StatementTemplateID removed because the parent
        /// fixes it.
        /// </summary>
        public virtual LayoutConfiguration EditForTemplateForm
        {
            get
            {
                var c = RunAdjustment(EditForm);

                c.LayoutCommand = "EDITFORTEMPLATEFORM";

                c.Items.RemoveBy(nameof(StatementTemplateID));

                // Focus is marked after the removal, so the key field being gone cannot change
                // which field is chosen.
                MarkFirstFocusField(c.Items);

                return c;
            }
        }

        /// <summary>
        /// Target of the template grid's toolbar and context-menu Delete, labelled "Remove".
        /// </summary>
        public virtual ActionConfiguration DeleteForTemplate
        {
            get
            {
                var c = RunAdjustment(Delete);

                c.Command = "DELETEFORTEMPLATE";
                c.Label.Text = "Remove";

                return c;
            }
        }




        /// <summary>
        /// Each column is added as a name plus width. Key columns (InvoiceID, OwnerSystemClassID,
        /// InvoiceTemplateID, StatementTemplateID) get width 0, while the title columns that stand
        /// for them get 120.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                var fc = new FastColumnList();
                fc.Add(nameof(InvoiceID), 000);
                fc.Add(nameof(InvoiceNumber), 120);
                fc.Add(nameof(ExternalInvoiceNumber), 120);
                fc.Add(nameof(PurchaseOrderNumber), 120);
                fc.Add(nameof(OwnerID), 120);
                fc.Add(nameof(OwnerSystemClassTitle), 120);
                fc.Add(nameof(OwnerSystemClassID), 000);
                fc.Add(nameof(OwnerDescription), 120);
                fc.Add(nameof(Terms), 120);
                fc.Add(nameof(ShippingAmount), 120);
                fc.Add(nameof(TaxAmount1), 120);
                fc.Add(nameof(TaxAmount2), 120);
                fc.Add(nameof(SubTotal), 120);
                fc.Add(nameof(Amount), 120);
                fc.Add(nameof(Deleted), 63);
                fc.Add(nameof(InvoiceDate), 120);
                fc.Add(nameof(DueDate), 120);
                fc.Add(nameof(DisplayNote), 120);
                fc.Add(nameof(DeliveryMethodType), 120);
                fc.Add(nameof(ToSend), 54);
                fc.Add(nameof(InvoiceTemplateTitle), 120);
                fc.Add(nameof(InvoiceTemplateID), 000);
                fc.Add(nameof(StatementTemplateTitle), 120);
                fc.Add(nameof(StatementTemplateID), 000);
                fc.Add(nameof(AllowOnlinePayments), 171);
                fc.Add(nameof(BillingFirstName), 120);
                fc.Add(nameof(BillingLastName), 120);
                fc.Add(nameof(BillingPhoneNumber), 120);
                fc.Add(nameof(BillingEmail), 120);
                fc.Add(nameof(BillingCompany), 120);
                fc.Add(nameof(BillingAddress1), 120);
                fc.Add(nameof(BillingAddress2), 120);
                fc.Add(nameof(BillingCity), 120);
                fc.Add(nameof(BillingRegion), 120);
                fc.Add(nameof(BillingPostalCode), 120);
                fc.Add(nameof(BillingCountry), 120);
                fc.Add(nameof(ShippingFirstName), 120);
                fc.Add(nameof(ShippingLastName), 120);
                fc.Add(nameof(ShippingPhoneNumber), 120);
                fc.Add(nameof(ShippingEmail), 120);
                fc.Add(nameof(ShippingCompany), 120);
                fc.Add(nameof(ShippingAddress1), 120);
                fc.Add(nameof(ShippingAddress2), 120);
                fc.Add(nameof(ShippingCity), 120);
                fc.Add(nameof(ShippingRegion), 120);
                fc.Add(nameof(ShippingPostalCode), 120);
                fc.Add(nameof(ShippingCountry), 120);

                return fc;
            }
        }

        public override string GridLabelText
        {
            get
            {
                return "Invoices";
            }
        }

        /// <summary>
        /// A new SortBy is built on every read: invoice number, ascending.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy()
                {
                    PropertyName = "InvoiceNumber",
                    Direction = SortDirection.Asc
                };
            }
        }

        public override string EditFormTitle { get { return "Edit Invoice"; } }

        /// <summary>
        /// Builds on the override list when one is set, otherwise on the adjusted new-form fields,
        /// then appends one tab of related subviews. Each subview opens in its FORINVOICE state.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var newItems = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);

                // LeadContractView appears twice. The second instance maps InvoiceID onto
                // TuitionInsuranceInvoiceID, so it lists contracts that use this invoice as their
                // tuition insurance invoice. The modifiable tab, keyed on InvoiceID, comes last.
                newItems.Add(new TabConfiguration() { Size = SizeConfiguration.Anchor95AndHeight(400), Items = new List<LayoutFieldConfiguration>() { 
                    SubviewConfiguration.SimpleAsFit("Payment Applied To Invoices", typeof(PaymentAppliedToInvoiceView), "FORINVOICE"), 
                    SubviewConfiguration.SimpleAsFit("Lead Contracts", typeof(LeadContractView), "FORINVOICE"),
                    SubviewConfiguration.SimpleAsFit("Lead Contracts using for Tuition Insurance Invoice", typeof(LeadContractView), "FORINVOICE").WithMap("InvoiceID", "TuitionInsuranceInvoiceID"),
                    SubviewConfiguration.SimpleAsFit("Invoice Line Items", typeof(InvoiceLineItemView), "FORINVOICE"), 
                    SubviewConfiguration.SimpleAsFit("Payment Schedules", typeof(PaymentScheduleView), "FORINVOICE"),
                    SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORINVOICE"),
                    GetModifiableTab("InvoiceID")
                        }});

                return newItems;
            }
        }

        public override string NewFormTitle { get { return "Add Invoice"; } }
    }
}
