/*
 * Holds the invoice header template id as a nullable Guid client setting keyed
 * invoices.headertemplateid in Invoices.
 */
using System;
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class InvoiceHeaderTemplateID : ClientSettingBase<Guid?, InvoiceHeaderTemplateID>
    {
        public override string Title => "Invoice Header Template";
        public override string Key => "invoices.headertemplateid";
        public override string CategoryTitle => "Invoices";
    }
}
