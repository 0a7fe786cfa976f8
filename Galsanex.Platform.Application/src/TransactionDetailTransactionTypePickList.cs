/*
 * Defines the four transaction type labels, maps gateway transaction details to one of them, and
 * signs amounts by type. DeriveTransactionType yields the string that ApplyNegativeIfNeeded then
 * tests to make refunds and returned items negative.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
  public class TransactionDetailTransactionTypePickList : PickList {
    public const string Charge = "Charge";
    public const string Refund = "Refund";
    public const string Expired = "Expired";
    public const string ReturnedItem = "Returned Item";

    public override List<PickListItem> GetItems(object key) {
      var items = new List<PickListItem>() {
        new PickListItem(Charge, Charge),
        new PickListItem(Refund, Refund),
        new PickListItem(Expired, Expired),
        new PickListItem(ReturnedItem, ReturnedItem)
      };
      return items;
    }

    public static string DeriveTransactionType(AuthorizeNet.Api.Contracts.V1.transactionDetailsType details) {
      // Null details give the empty string, which ApplyNegativeIfNeeded treats as positive.
      if (details == null) return "";
      else if (details.transactionType == "refundTransaction") return Refund;
      else {
        // Returned-item and refund statuses count only when a referenced transaction ID is
        // present. Otherwise a refund status falls through to Charge.
        if (!String.IsNullOrEmpty(details.refTransId)) {
          if (details.transactionStatus == "returnedItem") return ReturnedItem;
          if (details.transactionStatus == "refundSettledSuccessfully" || details.transactionStatus == "refundPendingSettlement") return Refund;
          if (details.transactionStatus == "expired") return Expired;
          if (details.transactionStatus == "failedReview" && details.transactionType == "refundTransaction") return Refund;
        }
        // Voided transactions are also reported as Expired.
        if (details.transactionStatus == "expired") return Expired;
        else if (details.transactionStatus == "voided") return Expired;
        else return Charge;
      }
    }

    public static decimal ApplyNegativeIfNeeded(string Type, decimal Amount) {
      // The magnitude is taken first, so the sign of the input never matters. Refund with 25 or
      // -25 gives -25, and Charge with -10 gives 10.
      if (Type == Refund || Type == ReturnedItem) return decimal.MinusOne * Math.Abs(Amount);
      else return Math.Abs(Amount);
    }
  }
}
