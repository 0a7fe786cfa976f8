/*
 * Defines the transaction status strings this code works with, offers them as a pick list, and
 * sorts them into groups for callers. The constants are the values. GetItems pairs most of them
 * with themselves as label and value. The static predicates and GetColor test a status against
 * fixed sets of these constants. Every test uses C# string equality, so matching is ordinal and
 * case-sensitive, and null or unknown strings fall through to false or to "Red".
 */
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application
{
    public class AuthNetTransactionStatusPickList : PickList
    {
        public const string AUTHORIZED_PENDING_CAPTURE = "authorizedPendingCapture";
        public const string CAPTURED_PENDING_SETTLEMENT = "capturedPendingSettlement";
        public const string COMMUNICATION_ERROR = "communicationError";
        public const string REFUND_SETTLED_SUCCESSFULLY = "refundSettledSuccessfully";
        public const string REFUND_PENDING_SETTLEMENT = "refundPendingSettlement";
        public const string APPROVED_REVIEW = "approvedReview";
        public const string DECLINED = "declined";
        public const string COULD_NOT_VOID = "couldNotVoid";
        public const string EXPIRED = "expired";
        public const string GENERAL_ERROR = "generalError";
        public const string FAILED_REVIEW = "failedReview";
        public const string SETTLED_SUCCESSFULLY = "settledSuccessfully";
        public const string SETTLEMENT_ERROR = "settlementError";
        public const string UNDER_REVIEW = "underReview";
        public const string VOIDED = "voided";
        public const string FDS_PENDING_REVIEW = "FDSPendingReview";
        public const string FDS_AUTHORIZED_PENDING_REVIEW = "FDSAuthorizedPendingReview";
        public const string RETURNED_ITEM = "returnedItem";
        public const string PENDING_SETTLEMENT = "pendingSettlement";
        /// <summary>
        /// Unlike the camel-case values above, this one contains spaces and a dash, so it can only
        /// match that exact text.
        /// </summary>
        public const string SETTLED_SUCCESSFULLLY_NO_STATISTICS = "Settled Successfully - No Statistics";

        /// <summary>
        /// The key argument is ignored, and a new list is built on every call, so a caller may
        /// change the returned list without affecting later calls.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            // Pending and review states come first, then settled states, then failures. "No
            // Status" carries an empty string as its value, so a blank status can still be chosen.
            var values = new List<PickListItem>
            {
                new PickListItem("Authorize, Pending Capture!", AUTHORIZED_PENDING_CAPTURE),
                new PickListItem(CAPTURED_PENDING_SETTLEMENT, CAPTURED_PENDING_SETTLEMENT),
                new PickListItem(REFUND_PENDING_SETTLEMENT, REFUND_PENDING_SETTLEMENT),
                new PickListItem(PENDING_SETTLEMENT, PENDING_SETTLEMENT),
                new PickListItem(FDS_PENDING_REVIEW, FDS_PENDING_REVIEW),
                new PickListItem(FDS_AUTHORIZED_PENDING_REVIEW, FDS_AUTHORIZED_PENDING_REVIEW),
                new PickListItem(UNDER_REVIEW, UNDER_REVIEW),
                new PickListItem(SETTLED_SUCCESSFULLY, SETTLED_SUCCESSFULLY),
                new PickListItem(REFUND_SETTLED_SUCCESSFULLY, REFUND_SETTLED_SUCCESSFULLY),
                new PickListItem(VOIDED, VOIDED),
                new PickListItem(APPROVED_REVIEW, APPROVED_REVIEW),
                new PickListItem(RETURNED_ITEM, RETURNED_ITEM),
                new PickListItem(DECLINED, DECLINED),
                new PickListItem(EXPIRED, EXPIRED),
                new PickListItem(FAILED_REVIEW, FAILED_REVIEW),
                new PickListItem(SETTLEMENT_ERROR, SETTLEMENT_ERROR),
                new PickListItem(COMMUNICATION_ERROR, COMMUNICATION_ERROR),
                new PickListItem(COULD_NOT_VOID, COULD_NOT_VOID),
                new PickListItem(GENERAL_ERROR, GENERAL_ERROR),
                new PickListItem("No Status",""),
                new PickListItem(GENERAL_ERROR, GENERAL_ERROR),
            };
            return values;
        }

        /// <summary>
        /// Every status accepted here is also accepted by IsUnresolvedStatus, which adds
        /// FAILED_REVIEW and RETURNED_ITEM. Null or any other string gives false.
        /// </summary>
        public static bool IsDebrisStatus(string Status)
        {
            if (Status == GENERAL_ERROR || Status == COMMUNICATION_ERROR || Status == DECLINED || Status == COULD_NOT_VOID || Status == EXPIRED || Status == VOIDED || Status == SETTLEMENT_ERROR)
                return true;
            return false;
        }

        /// <summary>
        /// Takes the same seven statuses as IsDebrisStatus plus FAILED_REVIEW and RETURNED_ITEM.
        /// For example, "failedReview" is unresolved but not debris.
        /// </summary>
        public static bool IsUnresolvedStatus(string Status)
        {
            if (Status == GENERAL_ERROR || Status == COMMUNICATION_ERROR || Status == DECLINED
                || Status == COULD_NOT_VOID || Status == EXPIRED || Status == VOIDED || Status == FAILED_REVIEW || Status == SETTLEMENT_ERROR || Status == RETURNED_ITEM)
                return true;
            return false;
        }

        /// <summary>
        /// All three statuses here are also unresolved, but only DECLINED is also debris. For
        /// example, "returnedItem" is true here and in IsUnresolvedStatus, but false in
        /// IsDebrisStatus.
        /// </summary>
        public static bool IsErrorLogStatus(string Status)
        {
            if (Status == DECLINED || Status == FAILED_REVIEW || Status == RETURNED_ITEM)
                return true;
            return false;
        }

        /// <summary>
        /// Green is tested first, then Yellow, and anything else is Red. So Red covers the failure
        /// statuses but also APPROVED_REVIEW, SETTLED_SUCCESSFULLLY_NO_STATISTICS, the empty "No
        /// Status" value, null, and any differently cased string. For example, "approvedReview"
        /// matches neither list and returns "Red".
        /// </summary>
        public static string GetColor(string Status)
        {
            if (Status == SETTLED_SUCCESSFULLY || Status == REFUND_SETTLED_SUCCESSFULLY)
                return "Green";
            else if (Status == AUTHORIZED_PENDING_CAPTURE || Status == CAPTURED_PENDING_SETTLEMENT || Status == REFUND_PENDING_SETTLEMENT || Status == PENDING_SETTLEMENT || Status == UNDER_REVIEW || Status == FDS_PENDING_REVIEW || Status == FDS_AUTHORIZED_PENDING_REVIEW)
                return "Yellow";
            else
                return "Red";
        }
    }
}
