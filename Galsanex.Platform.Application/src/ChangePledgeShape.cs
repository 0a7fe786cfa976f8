/*
 * Builds and validates the form model for changing an existing pledge donation. The Guid
 * constructor loads the donation and its donor profile and copies amounts and schedule settings
 * from them. It then sets RequireNewSchedule and RequireNewEmail by comparing a regenerated
 * occurrence count against the stored payment schedule and by checking the donor's email. Validate
 * reloads the donation and decides offline versus online again. Based on the chosen option it runs
 * ValidateAmount, ValidateSchedule and ValidatePayment, skipping later checks once an earlier one
 * fails. CreateForReconcile fills a shape from a supplied donation without loading anything.
 */
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application
{
    public class ChangePledgeShape : IPledgeShape
    {
        #region constructors

        public ChangePledgeShape() 
        { 

        }
        public ChangePledgeShape(Guid DonationID)
        {
            this.DonationID = DonationID;
            var donation = Donation.App.GetFull(DonationID);
            var invoiceID = donation.InvoiceID;
            var now = ClientSettingsHelper.ClientNow();

            // A donation with no invoice counts as offline; otherwise the invoice decides.
            this.IsOffline = !invoiceID.HasValue || Donation.App.IsOffline(invoiceID.Value);
            this.DonorProfileTitle = donation.DonorProfileTitle;
            this.OneTimeAmount = donation.Amount;
            // A null AmountPaid counts as zero, so a 500 pledge with nothing paid gives
            // AmountRemaining 500.
            this.AmountRemaining = donation.Amount - donation.AmountPaid.GetValueOrDefault();
            this.AmountPaid = donation.AmountPaid.GetValueOrDefault();
            this.PledgeStartDate = now.ToProperString();
            this.PledgeRemainder = "0";
            this.PledgeForCount = 1;
            // These one-year defaults feed the DaysOfMonth occurrence generation below; the
            // Periodic branch overwrites them with the stored settings.
            this.PledgeForInterval = "YEAR"; 
                        
            var donorProfile = DonorProfile.App.GetFull(donation.DonorProfileID);
            // With no email address on the donor profile, the form must collect a new one.
            if(!donorProfile.ActualEmailAddressID.HasValue)
            {
                this.RequireNewEmail = true;
            }

            // Holds how many payments the stored schedule settings produce, for comparison with
            // the existing schedule rows below.
            int count = 0;
            if (!string.IsNullOrEmpty(donation.DaysOfMonth))
            {
                this.PledgeScheduleType = "DaysOfMonth";
                this.PledgeDaysOfMonth = donation.DaysOfMonth;

                string Remainder = "";
                // Only the parsed days are used here; the Remainder text is ignored.
                int[] aDaysOfMonth = PaymentSubscription.App.ParseDaysOfMonthInput(out Remainder, donation.DaysOfMonth);
                List<int> lOfDaysOfMonth = aDaysOfMonth.ToList();

                // Occurrences are generated over the one-year default span, starting at the
                // donation date.
                List<Occurrence> occ = Donation.App.GeneratePledgeOccurrencesForDaysOfMonth(lOfDaysOfMonth, this.PledgeForInterval, this.PledgeForCount, donation.DonatedOn.ToDateTime());
                count = occ.Count;
            }
            else
            {
                this.PledgeScheduleType = "Periodic";
                // Missing settings fall back to every 1 month for 1 year.
                this.PledgeEveryCount = donation.PledgeEveryCount ?? 1;
                this.PledgeEveryInterval = donation.PledgeEveryInterval ?? "MONTH";
                this.PledgeForCount = donation.PledgeForCount ?? 1;
                this.PledgeForInterval = donation.PledgeForInterval ?? "YEAR";


                List<Occurrence> occ = Donation.App.GeneratePledgeOccurrences(this.PledgeEveryInterval, PledgeEveryCount, PledgeForInterval, PledgeForCount, donation.DonatedOn.ToDateTime());
                count = occ.Count;
            }

            // Without an invoice there is no schedule, and its count is taken as 0, so a new
            // schedule is required whenever the generated count is nonzero.
            var oldSchedule = invoiceID.HasValue ? PaymentSchedule.App.GetByInvoiceID(invoiceID.Value, null).PagedData : null;
            if((oldSchedule?.Count ?? 0) != count)
            {
                this.RequireNewSchedule = true;
            }

            // The dates are compared as strings, which depends on ToProperString sorting in date
            // order; a donation date before now forces a new schedule.
            if(    string.Compare(donation.DonatedOn, ClientSettingsHelper.ClientNow().ToProperString()) < 0   )
			{
                this.RequireNewSchedule = true;
			}



        }

        #endregion

        #region properties

        public Guid DonationID { get; set; }

        /// <summary>
        /// Validate recomputes offline status from the donation instead of reading this value.
        /// </summary>
        public bool IsOffline { get; set; }

        public decimal AmountPaid { get; set; }
        public decimal AmountRemaining { get; set; }

        public decimal? OneTimeAmount { get; set; }

        public string PledgeDaysOfMonth { get; set; }
        public string PledgeScheduleType { get; set; }
        public string PledgeStartDate { get; set; }
        public int PledgeEveryCount { get; set; }
        public string PledgeEveryInterval { get; set; }
        public int PledgeForCount { get; set; }
        public string PledgeForInterval { get; set; }
        public decimal PledgeIntervalAmount { get; set; }
        public int PledgeTotalPayments { get; set; }
        public string PledgeRemainder { get; set; }

        public PaymentOptionsShape PaymentOptions { get; set; }

        public string ChangePledgeOnlineChoice { get; set; }
        /// <summary>
        /// Validate reads these as "Convert", "Amount" or "Reschedule"; any other value passes with
        /// no checks.
        /// </summary>
        public string ChangePledgeOfflineChoice { get; set; }

        public decimal? PledgeInitialPaymentAmount { get; set; }

		public bool RequireNewSchedule { get; set; }
		public bool RequireNewEmail { get; set; }
		public string EmailForGoingAutomatic { get; set; }


		public string DonorProfileTitle { get; set; }
        #endregion

        /// <summary>
        /// Unlike the Guid constructor, missing periodic counts become 0 instead of 1 and missing
        /// intervals stay null. DonationID, IsOffline and the amounts paid keep their defaults.
        /// </summary>
        public static ChangePledgeShape CreateForReconcile(decimal NewAmount, Donation.Full donation)
        {
            ChangePledgeShape shape = new ChangePledgeShape();

            shape.OneTimeAmount = NewAmount;
            shape.PledgeStartDate = donation.DonatedOn;
            shape.DonorProfileTitle = donation.DonorProfileTitle;
            if(!string.IsNullOrEmpty(donation.DaysOfMonth))
            {
                shape.PledgeScheduleType = "DaysOfMonth";
                shape.PledgeDaysOfMonth = donation.DaysOfMonth;
            }
            else
            {
                shape.PledgeScheduleType = "Periodic";
                shape.PledgeEveryCount = donation.PledgeEveryCount ?? 0;
                shape.PledgeEveryInterval = donation.PledgeEveryInterval;
                shape.PledgeForCount = donation.PledgeForCount ?? 0;
                shape.PledgeForInterval = donation.PledgeForInterval;
            }
            return shape;
        }

        #region validation

        public ValidationResultCollection Validate()
        {
			ValidationResultCollection rc = ValidationResultCollection.Success;
            var donation = Donation.App.GetFull(DonationID);

            // Offline status is taken from freshly loaded data, so a posted IsOffline value has no
            // effect here.
            var offline = !donation.InvoiceID.HasValue || Donation.App.IsOffline(donation.InvoiceID.Value);
            if (offline)
            {
                if (this.ChangePledgeOfflineChoice == "Convert")
                {
                    // Offline Convert checks only the payment options, with no amount check.
                    rc += ValidatePayment();
                }
                else if (ChangePledgeOfflineChoice == "Amount")
                {
                    rc += ValidateAmount(donation.AmountPaid.GetValueOrDefault());
                }
                else if (ChangePledgeOfflineChoice == "Reschedule")
                {
                    rc += ValidateAmount(donation.AmountPaid.GetValueOrDefault());
                    // The schedule is checked only after the amount passes, so errors surface one
                    // step at a time.
                    if(rc.WasSuccessful)
                    {
                        rc += ValidateSchedule(offline);
                    }
                }
            }
            else
            {
                if (ChangePledgeOnlineChoice == "Convert")
                {

                }
                else if (ChangePledgeOnlineChoice == "Amount")
                {
                    // Online changes also need valid payment options, checked only once the amount
                    // is valid.
                    rc += ValidateAmount(donation.AmountPaid.GetValueOrDefault());
                    if (rc.WasSuccessful)
                    {
                        rc += ValidatePayment();
                    }
                }
                else if (ChangePledgeOnlineChoice == "Reschedule")
                {
                    rc += ValidateAmount(donation.AmountPaid.GetValueOrDefault());
                    if (rc.WasSuccessful)
                    {
                        rc += ValidateSchedule(offline);
                    }

                    // Payment is checked last, only if both the amount and the schedule passed.
                    if (rc.WasSuccessful)
                    {
                        rc += ValidatePayment();
                    }
                }
            }
            
            return rc;
        }

        private ValidationResultCollection ValidatePayment()
        {
			// The payment mode is forced before validating, replacing any posted mode.
			PaymentOptions.PaymentMode = "AuthorizeNet";
			return PaymentOptions.Validate();
        }


        /// <summary>
        /// The new total may equal the amount already paid: with 200 paid, a total of 200 passes
        /// and 150 fails.
        /// </summary>
        private ValidationResultCollection ValidateAmount(decimal AmountPaid)
        {
            ValidationResultCollection rc = ValidationResultCollection.Success;
            if (!this.OneTimeAmount.HasValue)
                rc.AddResult("OneTimeAmount", "Please indicate the new Total Pledge Amount");
            else if (AmountPaid > this.OneTimeAmount.GetValueOrDefault())
                rc.AddResult("OneTimeAmount", $"The new Total Amount of the pledge must be more than {AmountPaid:C2}, which is the amount already paid toward the pledge.");

            return rc;
        }

        /// <summary>
        /// requireSchedule is true only for the Reschedule choice of the matching mode; otherwise
        /// the result is success.
        /// </summary>
        private ValidationResultCollection ValidateSchedule(bool offline)
        {
            ValidationResultCollection rc = ValidationResultCollection.Success;
            bool requireSchedule = false;

			if (offline)
			{
                requireSchedule = (ChangePledgeOfflineChoice == "Reschedule");                
			}
			else
			{
                requireSchedule = (ChangePledgeOnlineChoice == "Reschedule");
			}

            if (requireSchedule)
            {
                // The start date and schedule type are checked independently, so both errors can
                // be reported together.
                if (string.IsNullOrEmpty(this.PledgeStartDate))
                    rc.AddResult("PledgeStartDate", "Please indicate the date to start payments.");
                if (string.IsNullOrEmpty(this.PledgeScheduleType))
                    rc.AddResult("PledgeScheduleType", "Please indicate how you wish to schedule the payments.");
                else if (this.PledgeScheduleType == "Periodic")
                {
                    if (string.IsNullOrEmpty(this.PledgeEveryInterval))
                        rc.AddResult("PledgeEveryInterval", "Please indicate the interval for the payment schedule.");
                    // Counts must be at least 1; 0 from CreateForReconcile's defaults would fail
                    // here.
                    if (this.PledgeEveryCount < 1)
                        rc.AddResult("PledgeEveryCount", "Please indicate how many of the intervals for the payment schedule.");
                    if (string.IsNullOrEmpty(this.PledgeForInterval))
                        rc.AddResult("PledgeForInterval", "Please indicate the interval for how long the payment schedule will go.");
                    if (this.PledgeForCount < 1)
                        rc.AddResult("PledgeForCount ", "Please indicate how many of the intervals for how long this payment schedule will go.");
                }
                else if (this.PledgeScheduleType == "DaysOfMonth")
                {
                    if (string.IsNullOrEmpty(this.PledgeDaysOfMonth))
                        rc.AddResult("PledgeDaysOfMonth", "Please indicate the days of the month you wish to schedule payments, in the format: 1, 15");
                    else
                    {
                        string Remainder = "";
                        // The parser reports problems through Remainder. Non-empty text becomes an
                        // error under the key "DaysOfMonth", not "PledgeDaysOfMonth".
                        int[] aDaysOfMonth = PaymentSubscription.App.ParseDaysOfMonthInput(out Remainder, this.PledgeDaysOfMonth);
                        if (!string.IsNullOrEmpty(Remainder))
                            rc.AddResult("DaysOfMonth", Remainder);
                    }
                }
            }
            return rc;
        }


        #endregion
    }
}
