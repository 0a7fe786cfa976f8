/*
 * Data holder for a single recent recurring donation: its ID, when given, amount, failure flag and
 * status.
 */
using System;

namespace Galsanex.Platform.Application {
    public class RecentRecurDonation {
        public Guid DonationID { get; set; }
        public string DonatedOn { get; set; }
        public decimal Amount { get; set; }
        public bool Failure { get; set; }
        public string Status { get; set; }
    }
}
