/*
 * Carries the card fields and fee amounts for paying a multi-part form, and derives totals and
 * their currency text on every read. The MPF, contract and tuition insurance amounts make the
 * subtotal; the credit is subtracted for the total; and the JalmeVo amount is added on top for the
 * grand total. The detail lists gather pick-list line items from the MPF, contract and JalmeVo
 * lists for display.
 */
using System.Collections.Generic;
namespace Galsanex.Platform.Application
{
    public class MultiPartFormFeeStructure
    {
        public string NameOnCard { get; set; }
        public string CardNumber { get; set; }
        public string PostalCode { get; set; }
        public string ExpiryMonth { get; set; }
        public string ExpiryYear { get; set; }
        public PaymentPlanPolicy PaymentPlanPolicy { get; set; }
        public decimal MPFAmount { get; set; }
        /// <summary>
        /// The per-amount Display strings are plain settable text and are not recomputed from their
        /// amounts, unlike the computed SubTotal, Total and GrandTotal display properties.
        /// </summary>
        public string MPFAmountDisplay { get; set; }
        public decimal ContractAmount { get; set; }
        public string ContractAmountDisplay { get; set; }
        public decimal JalmeVoTotalAmount { get; set; }
        public string JalmeVoTotalAmountDisplay { get; set; }        
        public decimal TuitionInsuranceAmount { get; set; }
        public string TuitionInsuranceAmountDisplay { get; set; }
        public decimal ProcessingFeeAmount { get; set; }
        public decimal CreditAmount { get; set; }
        public string CreditAmountDisplay { get; set; }

        /// <summary>
        /// Example: MPF 50, Contract 200, Insurance 25, Credit 30, JalmeVo 100 gives SubTotal 275,
        /// Total 245 and GrandTotal 345. ProcessingFeeAmount is in none of them.
        /// </summary>
        public decimal SubTotalAmount
        {
            get
            {
                return MPFAmount + ContractAmount + TuitionInsuranceAmount;
            }
        }
        public string SubTotalAmountDisplay
        {
            get
            {
                // C2 formats with the current culture's currency symbol and two decimals, e.g. 275
                // as $275.00 under en-US.
                return string.Format("{0:C2}", SubTotalAmount);
            }
        }

        public decimal TotalAmount
        {
            get
            {
                // Can go negative when CreditAmount exceeds the other three, e.g. 50 + 200 + 25 -
                // 300 = -25.
                return MPFAmount + ContractAmount + TuitionInsuranceAmount - CreditAmount;
            }
        }
        public string TotalAmountDisplay
        {
            get
            {
                return string.Format("{0:C2}", TotalAmount);
            }
        }
        public decimal GrandTotalAmount
        {
            get
            {
                // Equals TotalAmount plus JalmeVoTotalAmount, e.g. 245 + 100 = 345.
                return MPFAmount + ContractAmount + JalmeVoTotalAmount + TuitionInsuranceAmount - CreditAmount;
            }
        }
        public string GrandTotalAmountDisplay
        {
            get
            {
                return string.Format("{0:C2}", GrandTotalAmount);
            }
        }
        public string ProcessingFeeNotePublic { get; set; }

        public List<Common.Admin.Views.PickListItem> MPFDetails { get; set; }
        public List<Common.Admin.Views.PickListItem> ContractDetails { get; set; }
        public List<Common.Admin.Views.PickListItem> JalmeVoDetails { get; set; }
        public List<Common.Admin.Views.PickListItem> CreditDetails { get; set; }

        /// <summary>
        /// Each read builds a new list, so adding to the result does not change the stored detail
        /// lists. Null lists are skipped rather than causing an exception.
        /// </summary>
        public List<Common.Admin.Views.PickListItem> SubTotalDetails
        {
            get
            {
                var results = new List<Common.Admin.Views.PickListItem>();
                if (MPFDetails != null) results.AddRange(MPFDetails);
                if (ContractDetails != null) results.AddRange(ContractDetails);
                return results;
            }
        }

        /// <summary>
        /// Holds the same items in the same order as SubTotalDetails. Tuition insurance has no
        /// detail list, so neither list shows it.
        /// </summary>
        public List<Common.Admin.Views.PickListItem> Details
        {
            get
            {
                var results = new List<Common.Admin.Views.PickListItem>();
                if (MPFDetails != null) results.AddRange(MPFDetails);
                if (ContractDetails != null) results.AddRange(ContractDetails);
                return results;
            }
        }

        /// <summary>
        /// Adds JalmeVo items but no credit items, even though GrandTotalAmount subtracts
        /// CreditAmount.
        /// </summary>
        public List<Common.Admin.Views.PickListItem> GrandTotalDetails
        {
            get
            {
                // Items keep their source order: MPF first, then contract, then JalmeVo.
                var results = new List<Common.Admin.Views.PickListItem>();
                if (MPFDetails != null) results.AddRange(MPFDetails);
                if (ContractDetails != null) results.AddRange(ContractDetails);
                if (JalmeVoDetails != null) results.AddRange(JalmeVoDetails);
                return results;
            }
        }

    }


}
