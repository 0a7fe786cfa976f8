/*
 * Offers the four transaction kinds as pick-list items. Each item has a readable title and stores
 * the matching constant string. The key argument is ignored, and a fresh list is returned on every
 * call.
 */
using System.Collections.Generic;

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application {
    public class AuthNetTransactionTypePickList : PickList {

        /// <summary>
        /// Values are stored exactly as written. REFUND equals the literal that
        /// ExternalPaymentBatchAmountTypePickList.DeriveForTransaction compares transactionType
        /// against.
        /// </summary>
        public const string AUTH_CAPTURE = "authCaptureTransaction";
        public const string AUTH_ONLY = "authOnlyTransaction";
        public const string CAPTURE_ONLY = "captureOnlyTransaction";
        public const string REFUND = "refundTransaction";

        public override List<PickListItem> GetItems(object key) {
            List<PickListItem> items = new List<PickListItem>() {
                new PickListItem("Auth Capture Transaction", AUTH_CAPTURE),
                new PickListItem("Auth Only Transaction", AUTH_ONLY),
                new PickListItem("Capture Only Transaction", CAPTURE_ONLY),
                new PickListItem("Refund Transaction", REFUND)
        };
            return items;
        }
    }
}
