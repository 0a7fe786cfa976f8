/*
 * Declares the next invoice number as an int client setting under invoices.nextnumber; its
 * database default is the string "1000".
 */
using Galsanex.Common.Lib;

namespace Galsanex.Platform.Application.ClientSettings
{
    public class NextInvoiceNumber : ClientSettingBase<int, NextInvoiceNumber>
    {
        public override string Title => "Next Invoice Number";
        public override string Key => "invoices.nextnumber";
        public override string CategoryTitle => "Invoices";
        public override string DefaultValueForDatabase => "1000";
    }
}
