/*
 * Declares an empty class with no members or base type, so it adds no alert behavior.
 */
namespace Galsanex.Platform.Application
{
    public class PaymentProfileChangeAlert
    {
    }
}
