/*
 * Four invoice states; with no explicit values, the underlying numbers run from 0 to 3 in
 * declaration order.
 */
namespace Galsanex.Platform.Application
{
    public enum InvoiceLatestStatusEnum
    {
        PaidInFull,
        Pending,
        Declined,
        RequiresPayment
    }
}
