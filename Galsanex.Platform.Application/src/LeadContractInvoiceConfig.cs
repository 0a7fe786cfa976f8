/*
 * Holds per-invoice choices about which lead contract subtypes are billed separately, and answers
 * whether a given subtype stays on the invoice.
 */
namespace Galsanex.Platform.Application
{
    public class LeadContractInvoiceConfig
    {
        #region Initialization

        public bool InsuranceSeparate { get; set; }
        public bool DepositSeparate { get; set; }
        public bool PaymentScheduleSeparate { get; set; }
        public bool ReserveSeparate { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns false only when SubType exactly matches one of four names and that name's flag
        /// is set. Matching is case-sensitive: with DepositSeparate true, "Deposit" gives false,
        /// but "deposit", "Main" or null give true.
        /// </summary>
        public bool Include(string SubType)
        {
            bool include = true;
    
            if (SubType == "Insurance" && InsuranceSeparate) return false;
            if (SubType == "Deposit" && DepositSeparate) return false;
            if (SubType == "PaymentSchedule" && PaymentScheduleSeparate) return false;
            if (SubType == "Reserve" && ReserveSeparate) return false;

            return include;

        }


        #endregion

    }

}
