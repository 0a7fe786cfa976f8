using System.Collections.Generic;

namespace JalmeVo.Modules.Development.Donations
{
    /// <summary>
    /// One donation as the donation reports count it: its amount and matched amount, its type
    /// ("Completed Pledge", "Open Pledge", ...), the date it was given as the reports show it, and
    /// the payments made against it.
    /// </summary>
    public class ForCounting
    {
        public decimal Amount { get; set; }
        public decimal MatchedAmount { get; set; }
        public string Type { get; set; }
        public string DonatedOn { get; set; }
        public List<PaymentAgainst> PaymentsAgainst { get; set; }

        /// <summary>A payment made against the donation (a pledge payment).</summary>
        public class PaymentAgainst
        {
            public decimal Amount { get; set; }
        }
    }
}
