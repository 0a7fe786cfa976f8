namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Marks an object that invoices can be raised for (RecurringGift).
    /// </summary>
    public interface IInvoiceable
    {
    }
}
