/*
 * Sets up the invoice CRUD view's form for creating a new invoice: the ordered list of properties
 * it shows, one extra data field name, some private company and header-template state, and a
 * required TypeCode property that starts as "Client". Each form entry is built from a property
 * name through nameof. Because the class is partial, these members join the rest of InvoiceView,
 * which derives from CrudViewBaseSimple over the Invoice types with a Guid type argument.
 */
using System;
using System.Collections.Generic;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class InvoiceView : CrudViewBaseSimple<Invoice, Invoice.Full, Invoice.App, tw_Invoice, System.Guid>
    {
        /// <summary>
        /// Each read builds a new list, so a caller that changes the returned list does not affect
        /// later reads. Using nameof ties each entry to a real property visible in this class, so
        /// renaming a property without updating this list stops the build instead of leaving a
        /// stale name.
        /// </summary>
        public override List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                // Billing and shipping each list the same eleven contact fields in the same order,
                // from first name through country, so a field added to one group usually needs a
                // matching entry in the other.
                return new List<Galsanex.Common.Admin.Views.LayoutFieldConfiguration>() {
                    FieldConfiguration.Auto(nameof(InvoiceNumber)),
                    FieldConfiguration.Auto(nameof(ExternalInvoiceNumber)),
                    FieldConfiguration.Auto(nameof(PurchaseOrderNumber)),
                    FieldConfiguration.Auto(nameof(OwnerID)),
                    FieldConfiguration.Auto(nameof(OwnerSystemClassID)),
                    FieldConfiguration.Auto(nameof(OwnerDescription)),
                    FieldConfiguration.Auto(nameof(Terms)),
                    FieldConfiguration.Auto(nameof(ShippingAmount)),
                    FieldConfiguration.Auto(nameof(TaxAmount1)),
                    FieldConfiguration.Auto(nameof(TaxAmount2)),
                    FieldConfiguration.Auto(nameof(SubTotal)),
                    FieldConfiguration.Auto(nameof(Amount)),
                    FieldConfiguration.Auto(nameof(Deleted)),
                    FieldConfiguration.Auto(nameof(InvoiceDate)),
                    FieldConfiguration.Auto(nameof(DueDate)),
                    FieldConfiguration.Auto(nameof(LastRemindedDate)),
                    FieldConfiguration.Auto(nameof(DisplayNote)),
                    FieldConfiguration.Auto(nameof(DeliveryMethodType)),
                    FieldConfiguration.Auto(nameof(ToSend)),
                    FieldConfiguration.Auto(nameof(InvoiceTemplateID)),
                    FieldConfiguration.Auto(nameof(StatementTemplateID)),
                    FieldConfiguration.Auto(nameof(AllowOnlinePayments)),
                    FieldConfiguration.Auto(nameof(AutoPayments)),
                    FieldConfiguration.Auto(nameof(AutoPaymentInformationID)),
                    FieldConfiguration.Auto(nameof(BillingFirstName)),
                    FieldConfiguration.Auto(nameof(BillingLastName)),
                    FieldConfiguration.Auto(nameof(BillingPhoneNumber)),
                    FieldConfiguration.Auto(nameof(BillingEmail)),
                    FieldConfiguration.Auto(nameof(BillingCompany)),
                    FieldConfiguration.Auto(nameof(BillingAddress1)),
                    FieldConfiguration.Auto(nameof(BillingAddress2)),
                    FieldConfiguration.Auto(nameof(BillingCity)),
                    FieldConfiguration.Auto(nameof(BillingRegion)),
                    FieldConfiguration.Auto(nameof(BillingPostalCode)),
                    FieldConfiguration.Auto(nameof(BillingCountry)),
                    FieldConfiguration.Auto(nameof(ShippingFirstName)),
                    FieldConfiguration.Auto(nameof(ShippingLastName)),
                    FieldConfiguration.Auto(nameof(ShippingPhoneNumber)),
                    FieldConfiguration.Auto(nameof(ShippingEmail)),
                    FieldConfiguration.Auto(nameof(ShippingCompany)),
                    FieldConfiguration.Auto(nameof(ShippingAddress1)),
                    FieldConfiguration.Auto(nameof(ShippingAddress2)),
                    FieldConfiguration.Auto(nameof(ShippingCity)),
                    FieldConfiguration.Auto(nameof(ShippingRegion)),
                    FieldConfiguration.Auto(nameof(ShippingPostalCode)),
                    FieldConfiguration.Auto(nameof(ShippingCountry)),
                    FieldConfiguration.Auto(nameof(PaymentPlanID)),
                    FieldConfiguration.Auto(nameof(InvoiceDescription)),
                    FieldConfiguration.Auto(nameof(FamilyID)),
                    FieldConfiguration.Auto(nameof(BillingInvoiceContactInformationID)),
                    FieldConfiguration.Auto(nameof(ShippingInvoiceContactInformationID)),
                    FieldConfiguration.Auto(nameof(IsCreditMemo)),
                    FieldConfiguration.Auto(nameof(TypeCode)),
                };
            }
        }

        /// <summary>
        /// Also rebuilt on every read. InvoiceID is a literal string rather than a nameof
        /// expression, so a rename of that property is not caught at compile time; it is also not
        /// among the NewFormFields entries.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new string[] { "InvoiceID" }; }
        }


        /// <summary>
        /// Per-instance company details and invoice header template text, each starting as null;
        /// the header flag below starts as false.
        /// </summary>
        private string _companyname = null;
        private string _companyaddress1 = null;
        private string _companyaddress2 = null;
        private string _companycity = null;
        private string _companystate = null;
        private string _companyzipcode = null;
        private string _companycountry = null;
        private string _companyphone = null;
        private string _companyemailaddress = null;
        private string _invoice_header_template = null;
        private bool _invoice_header_checked = false;


        /// <summary>
        /// Every new instance gets "Client" from the initializer, the same string given to
        /// NewValue, so the two must be changed together to keep the default consistent; the value
        /// is also limited to 50 characters by the StringLength attribute.
        /// </summary>
        [IsRequired]
        [NiceName("Type Code")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [Galsanex.Common.Lib.Application.StringLength(50)]
        [NewValue("Client")]
        public virtual string TypeCode { get; set; } = "Client";
    }
}
