/*
 * One flat row of extended-care billing data with no behaviour of its own. It brings together the
 * participant, signup, signup config, session and occurrence IDs, the session's rate and fee
 * settings, attendance times, the person's name and money totals.
 */
using System;

namespace Galsanex.Platform.Application
{
    public class ExtendedCareBillingQueryResultShape
    {
        public Guid ExtendedCareParticipantID { get; set; }
        public Guid ExtendedCareSignupID { get; set; }
        public Guid ExtendedCareSessionSignupConfigID { get; set; }
        public Guid ExtendedCareSessionID { get; set; }
        public Guid ExtendedCareParticipantJoinExtendedCareSessionID { get; set; }
        public Guid OccurrenceID { get; set; }
        /// <summary>
        /// Nullable, so a row with no invoice line item join carries null here instead of an empty
        /// Guid.
        /// </summary>
        public Nullable<Guid> InvoiceLineItemJoinID { get; set; }
        public Nullable<Guid> WholeSessionInvoiceLineItemJoinID { get; set; }
        public decimal WholeSessionInvoiced { get; set; }
        public decimal WholeSessionNotInvoiced { get; set; }
        public Nullable<int> InvoiceLineItemJoinParentSystemClassID { get; set; }
        /// <summary>
        /// The rate, rounding, billing window, fee and cut-off settings from here through
        /// MinimumOccurrencesRequired are all strings. Any arithmetic on them must parse first and
        /// handle an empty or non-numeric value.
        /// </summary>
        public string RatePerType { get; set; }
        public string RatePerValue { get; set; }
        public string CheckoutRoundingMinutes { get; set; }
        public string OvertimeRatePerType { get; set; }
        public string OvertimeRatePerValue { get; set; }
        public string OvertimeCheckoutRoundingMinutes { get; set; }
        public string BillingBeginTime { get; set; }
        public string BillingEndTime { get; set; }
        /// <summary>
        /// The property name is spelled "Minuts", and anything binding by name must use it exactly
        /// as it stands.
        /// </summary>
        public string BillingMinimumMinutsPerSession { get; set; }
        public string OptOutFee { get; set; }
        public string OptOutCutOffMinutes { get; set; }
        public string EarlyCancelationFee { get; set; }
        public string EarlyCancelationCutOffMinutes { get; set; }
        public string LastMinuteCancellationFee { get; set; }
        public string LastMinuteCancellationCutOffMinutes { get; set; }
        public string NoShowFee { get; set; }
        public string SignupCutOffMinutes { get; set; }
        public string MinimumOccurrencesRequired { get; set; }
        /// <summary>
        /// These three times are null when no value is recorded for the row.
        /// </summary>
        public Nullable<DateTime> OptOutDateTime { get; set; }
        public Nullable<DateTime> CheckedInTime { get; set; }
        public Nullable<DateTime> CheckedOutTime { get; set; }
        public string AttendanceType { get; set; }
        /// <summary>
        /// Unlike the attendance times, the occurrence begin and end are not nullable, so an unset
        /// value reads as DateTime.MinValue.
        /// </summary>
        public DateTime OccurrenceBeginTime { get; set; }
        public DateTime OccurrenceEndTime { get; set; }
        public string Name { get; set; }
        public Guid PersonID { get; set; }
        public string ExtendedCareSessionTitle { get; set; }
        public Guid? CheckedOutByParentID { get; set; }
        public int? CheckedOutByParentSystemClassID { get; set; }
        public string CheckedOutByName { get; set; }
        /// <summary>
        /// The four amounts are plain decimals defaulting to zero, so an unset amount cannot be
        /// told apart from a real zero.
        /// </summary>
        public decimal Invoiced { get; set; }
        public decimal InvoicedAndPaid { get; set; }
        public decimal InvoiceNotPaid { get; set; }
        public decimal StillDue { get; set; }
        public string SignupModelCode { get; set; }

    }
}
