/*
 * Pledge terms as plain values: schedule type, start date and days of month as strings, repetition
 * and length each as a count plus an interval name, per-payment and initial amounts, and a string
 * remainder.
 */
namespace Galsanex.Platform.Application
{
    public interface IPledgeShape
    {
        decimal? OneTimeAmount { get; set; }
        string PledgeDaysOfMonth { get; set; }
        string PledgeScheduleType { get; set; }
        string PledgeStartDate { get; set; }
        int PledgeEveryCount { get; set; }
        string PledgeEveryInterval { get; set; }
        int PledgeForCount { get; set; }
        string PledgeForInterval { get; set; }
        decimal PledgeIntervalAmount { get; set; }
        int PledgeTotalPayments { get; set; }
        decimal? PledgeInitialPaymentAmount { get; set; }
        string PledgeRemainder { get; set; }
    }
}
