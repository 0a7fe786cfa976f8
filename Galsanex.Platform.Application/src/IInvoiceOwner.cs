/*
 * Gives an invoice its description and the billing name and address of its owner.
 */
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public interface IInvoiceOwner
    {
        string GetInvoiceDescription();
        string GetBillingFirstName();
        string GetBillingLastName();
        Address GetBillingAddress();
    }
}
