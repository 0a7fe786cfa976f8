/*
 * Sorts a transaction's details into one of the batch amount categories. It also supplies four of
 * those categories as pick-list items whose label and value are the same string.
 * DeriveForTransaction is static and keeps no state.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using AuthorizeNet.Api.Contracts.V1;

namespace Galsanex.Platform.Application {
    public class ExternalPaymentBatchAmountTypePickList : PickList {

        public const string CHARGE = "Charge";
        public const string REFUND = "Refund";
        public const string NONE = "None";
        public const string EMPTY_STATISTICS = "Empty Batch (No Statistics)";

        public const string NOT_GARBAGE = "Charges and Refunds";
        public const string ALL = "All";

        public override List<PickListItem> GetItems(object key) {

            var items = new List<PickListItem>() {

                new PickListItem(CHARGE, CHARGE),
                new PickListItem(REFUND, REFUND),
                new PickListItem(NONE, NONE),
                new PickListItem(EMPTY_STATISTICS, EMPTY_STATISTICS)
            };

            return items;
        }

        /// <summary>
        /// Evaluation order matters. Null gives NONE. An unapproved response gives REFUND only for
        /// a returned item. An approved response checks the refund type, then the failure statuses,
        /// then the refund statuses, and otherwise gives CHARGE. Example: responseCode 1, type
        /// authCaptureTransaction, status voided returns NONE, while the same details with status
        /// refundPendingSettlement return REFUND.
        /// </summary>
        public static string DeriveForTransaction(transactionDetailsType details) {

            if (details == null)
                return NONE;

            // If the transaction is not approved...
            if (details.responseCode != 1) {

                if (details.transactionStatus == "returnedItem")
                    return REFUND;

                return NONE; // don't track the status of failed transactions
            }

            // ...the transaction is approved
            else {
                // An approved refund transaction counts as REFUND whatever its status, because
                // this test runs before the status lists.
                if (details.transactionType == "refundTransaction")
                    return REFUND;


                var states = new List<string>(){ "expired", "voided", "declined", "communicationError", "generalError" };
                if (states.Contains(details.transactionStatus))
                    return NONE;

                states = new List<string>() { "returnedItem", "refundSettledSuccessfully", "refundPendingSettlement" };
                if (states.Contains(details.transactionStatus))
                    return REFUND;


                return CHARGE;
            }
        }
    }

}
