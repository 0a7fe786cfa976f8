/*
 * Three pick lists of invoice line item types, whose values are dotted lower-case codes.
 * InvoiceLineItemTypePickList holds the full set. InvoiceLineItemTypeNoSystemPickList repeats a
 * subset with its own copies of the constants. InvoiceLineItemTypeTuitionPickList gets its choices
 * by filtering the full list for codes that contain tuition. Codes shared by the two constant sets
 * use identical strings, so a value chosen from the subset matches the full set's constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Views;

namespace Galsanex.Platform.Application
{
    /// <summary>
    /// Has no entries of its own: it takes the full list's items and keeps those whose value
    /// contains tuition anywhere.
    /// </summary>
    public class InvoiceLineItemTypeTuitionPickList : PickList
    {

        public override List<PickListItem> GetItems(object key)
        {
            // Contains is a case-sensitive substring test, so tuition.fee and
            // tuition.discount.sibling pass while late.fee and donation.gift do not. A null key is
            // passed because the full list ignores its key.
            return new InvoiceLineItemTypePickList().GetItems(null).Where(x => x.Value.Contains("tuition")).ToList();
        }
    }

    /// <summary>
    /// A narrower list that leaves out the full list's first-payment, scholarship, split, donation,
    /// adjustment, miscellaneous, processing and extended care entries.
    /// </summary>
    public class InvoiceLineItemTypeNoSystemPickList : PickList
    {
        public const string TUITION_FEE = "tuition.fee";
        /// <summary>
        /// The stored code reads tuition.fee.with.contract, and records are compared against the
        /// string, not the constant's name.
        /// </summary>
        public const string TUITION_FEE_WITH_DEPOSIT = "tuition.fee.with.contract";
        public const string TUITION_PAYMENT_SCHEDULE_FEE = "tuition.payment.schedule.fee";
        public const string TUITION_PAYMENT_SCHEDULE_DISCOUNT = "tuition.payment.schedule.discount";
        public const string TUITION = "tuition";
        public const string TUITION_INSURANCE = "tuition.insurance";
        public const string DISCOUNT_OTHER = "tuition.discount.other";
        public const string DISCOUNT_SIBLING = "tuition.discount.sibling";
        public const string DISCOUNT_TEACHER = "tuition.discount.teacher";
        public const string TUITION_ASSISTANCE = "tuition.assistance";
        public const string CONTRACT_DEPOSIT = "tuition.contract.deposit";
        public const string MPF_FEE = "mpf.fee";
        public const string LATE_FEE = "late.fee";
        /// <summary>
        /// These constants duplicate strings in InvoiceLineItemTypePickList, so a change to one
        /// copy must be mirrored in the other for values to keep matching.
        /// </summary>
        public const string UNKNOWN_CHARGE = "unknown.charge";


        /// <summary>
        /// Items are added in a fixed order, tuition entries first and then the mpf, late and
        /// unknown fees; the key is not used.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> lpli = new List<PickListItem>();

            lpli.Add(new PickListItem("Tuition Fee", TUITION_FEE));
            lpli.Add(new PickListItem("Tuition Fee with Deposit", TUITION_FEE_WITH_DEPOSIT));
            lpli.Add(new PickListItem("Tuition Payment Schedule Fee", TUITION_PAYMENT_SCHEDULE_FEE));
            lpli.Add(new PickListItem("Tuition Payment Schedule Discount", TUITION_PAYMENT_SCHEDULE_DISCOUNT));
            lpli.Add(new PickListItem("Tuition", TUITION));
            lpli.Add(new PickListItem("Tuition Insurance", TUITION_INSURANCE));
            lpli.Add(new PickListItem("Other Discount", DISCOUNT_OTHER));
            lpli.Add(new PickListItem("Sibling Discount", DISCOUNT_SIBLING));
            lpli.Add(new PickListItem("Teacher Discount", DISCOUNT_TEACHER));
            lpli.Add(new PickListItem("Tuition Assistance", TUITION_ASSISTANCE));
            lpli.Add(new PickListItem("Contract Deposit", CONTRACT_DEPOSIT));

            lpli.Add(new PickListItem("MPF Fee", MPF_FEE));
            lpli.Add(new PickListItem("Late Fee", LATE_FEE));
            lpli.Add(new PickListItem("Unknown Charge", UNKNOWN_CHARGE));

            return lpli;
        }
    }

    /// <summary>
    /// The complete set of line item types, covering tuition, donations, adjustments and other
    /// fees.
    /// </summary>
    public class InvoiceLineItemTypePickList : PickList
    {
        public const string TUITION_FEE = "tuition.fee";
        public const string TUITION_FEE_WITH_DEPOSIT = "tuition.fee.with.contract";
        /// <summary>
        /// This entry appears only in the full list, and the tuition filter keeps it because its
        /// code contains tuition.
        /// </summary>
        public const string TUITION_FEE_WITH_FIRST_PAYMENT = "tuition.fee.with.first.payment";
        public const string TUITION_PAYMENT_SCHEDULE_FEE = "tuition.payment.schedule.fee";
        public const string TUITION_PAYMENT_SCHEDULE_DISCOUNT = "tuition.payment.schedule.discount";
        public const string TUITION = "tuition";
        public const string TUITION_INSURANCE = "tuition.insurance";
        public const string DISCOUNT_OTHER = "tuition.discount.other";
        public const string DISCOUNT_SIBLING = "tuition.discount.sibling";
        public const string DISCOUNT_TEACHER = "tuition.discount.teacher";
        public const string TUITION_ASSISTANCE = "tuition.assistance";
        public const string DISCOUNT_SCHOLARSHIP = "tuition.discount.scholarship";
        public const string CONTRACT_DEPOSIT = "tuition.contract.deposit";
        /// <summary>
        /// This code also contains tuition, so the tuition list includes the split adjustment.
        /// </summary>
        public const string TUITION_ADJUSTMENT_SPLIT = "tuition.adjustment.split";
        /// <summary>
        /// Donation codes start with donation, so they are left out of both narrower lists.
        /// </summary>
        public const string GIFT = "donation.gift";
        public const string PLEDGE = "donation.pledge";
        public const string RECUR_GIFT = "donation.recur.gift";
        /// <summary>
        /// A general invoice adjustment, separate from the tuition split adjustment. Its code lacks
        /// tuition, so only the full list offers it.
        /// </summary>
        public const string ADJUSTMENT = "invoice.adjustment";
        public const string MPF_FEE = "mpf.fee";

        /// <summary>
        /// Miscellaneous, processing and extended care fees exist only in this full list. GetItems
        /// adds Extended Care Fee before Processing Fee, unlike the constant order.
        /// </summary>
        public const string MISCELLANEOUS = "miscellaneous";
        public const string PROCESSING_FEE = "processing.fee";
        public const string EXTENDED_CARE_FEE = "extendedcare.fee";
        public const string LATE_FEE = "late.fee";
        public const string UNKNOWN_CHARGE = "unknown.charge";


        /// <summary>
        /// Each call builds a fresh list; the key is ignored, and entries keep their insertion
        /// order rather than being sorted.
        /// </summary>
        public override List<PickListItem> GetItems(object key)
        {
            List<PickListItem> lpli = new List<PickListItem>();

            lpli.Add(new PickListItem("Tuition Fee", TUITION_FEE));
            lpli.Add(new PickListItem("Tuition Fee with Deposit", TUITION_FEE_WITH_DEPOSIT));
            lpli.Add(new PickListItem("Tuition Fee with First Payment", TUITION_FEE_WITH_FIRST_PAYMENT));
            lpli.Add(new PickListItem("Tuition Payment Schedule Fee", TUITION_PAYMENT_SCHEDULE_FEE));
            lpli.Add(new PickListItem("Tuition Payment Schedule Discount", TUITION_PAYMENT_SCHEDULE_DISCOUNT));
            lpli.Add(new PickListItem("Tuition", TUITION));
            lpli.Add(new PickListItem("Tuition Insurance", TUITION_INSURANCE));
            lpli.Add(new PickListItem("Other Discount", DISCOUNT_OTHER));
            lpli.Add(new PickListItem("Sibling Discount", DISCOUNT_SIBLING));
            lpli.Add(new PickListItem("Teacher Discount", DISCOUNT_TEACHER));
            lpli.Add(new PickListItem("Tuition Assistance", TUITION_ASSISTANCE));
            lpli.Add(new PickListItem("Scholarship", DISCOUNT_SCHOLARSHIP));
            lpli.Add(new PickListItem("Contract Deposit", CONTRACT_DEPOSIT));
            lpli.Add(new PickListItem("Tuition Split Adjustment", TUITION_ADJUSTMENT_SPLIT));
            lpli.Add(new PickListItem("Gift", GIFT));
            lpli.Add(new PickListItem("Pledge", PLEDGE));
            lpli.Add(new PickListItem("Recur Gift", RECUR_GIFT));
            lpli.Add(new PickListItem("Adjustment", ADJUSTMENT));
            lpli.Add(new PickListItem("MPF Fee", MPF_FEE));
            lpli.Add(new PickListItem("Miscellaneous", MISCELLANEOUS));
            lpli.Add(new PickListItem("Extended Care Fee", EXTENDED_CARE_FEE));
            lpli.Add(new PickListItem("Processing Fee", PROCESSING_FEE));
            lpli.Add(new PickListItem("Late Fee", LATE_FEE));
            lpli.Add(new PickListItem("Unknown Charge", UNKNOWN_CHARGE));

            return lpli;
        }
    }
}
