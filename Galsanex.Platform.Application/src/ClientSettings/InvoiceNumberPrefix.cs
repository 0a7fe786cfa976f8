/*
 * Declares the invoice number prefix as a string client setting under invoices.prefix, whose
 * database default is INV.
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class InvoiceNumberPrefix : ClientSettingBase<string, InvoiceNumberPrefix>
    {
        public override string Title => "Invoice Prefix";
        public override string Key => "invoices.prefix";
        public override string CategoryTitle => "Invoices";
        public override string DefaultValueForDatabase => "INV";
    }
}
