using System;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
  public partial class Donation
  {
    public partial class App
    {
      /// <summary>
      /// Pays a declined pledge payment offline: the declined amount goes on the pledge of the
      /// declined payment's invoice, and the declined payment is marked resolved when that works.
      /// </summary>
      public static ValidationResultCollection ApplyOfflinePaymentForPledgeMissedPayment(Guid DeclinedPaymentID, PaymentOptionsShape Payment, string PaymentDate, bool SendConfirmationEmail, string Description)
      {
        var declined = DeclinedPayment.App.Get(DeclinedPaymentID);
        if (declined == null)
          return ValidationResultCollection.CreateException("The declined payment does not exist!");
        // ParentID of a declined payment is the invoice ID; the first gift on that invoice is used.
        var donation = GetByInvoiceID(declined.ParentID).PagedData.FirstOrDefault();
        if (donation == null)
          return ValidationResultCollection.CreateException("No pledge was found for the declined payment.");
        var result = ApplyOfflinePaymentToPledge(donation.DonationID, declined.Amount, Payment, PaymentDate, SendConfirmationEmail, Description);
        if (result.WasSuccessful)
          result += DeclinedPayment.App.MarkAsResolved(DeclinedPaymentID);
        return result;
      }
    }
  }
}
