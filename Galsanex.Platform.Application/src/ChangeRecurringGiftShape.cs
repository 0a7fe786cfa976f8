/*
 * Builds the form model for changing a recurring gift template. The Guid constructor loads the
 * template and copies its amounts, offline flags, donor and next recurrence date. It fills either
 * the DaysOfMonth or the Periodic schedule fields, depending on whether the template stores days
 * of month. NewAmount starts equal to the current Amount, so an unchanged form keeps the existing
 * amount. CreateForReconcile builds a ChangePledgeShape from a donation exactly as
 * ChangePledgeShape.CreateForReconcile does.
 */
using Galsanex.Platform.Application.ClientSettings;
using Galsanex.Common.Lib;
using Galsanex.Platform.Application.Data;
using System;


namespace Galsanex.Platform.Application
{
    public class ChangeRecurringGiftShape
    {

		public ChangeRecurringGiftShape()
        {
        }

		public ChangeRecurringGiftShape(Guid DonationRecurTemplateID)
		{
			this.DonationRecurTemplateID = DonationRecurTemplateID;
			var donationRecurTemplate = DonationRecurTemplate.App.GetFull(DonationRecurTemplateID);
			var now = ClientSettingsHelper.ClientNow();

			this.IsOffline = donationRecurTemplate.OfflinePayments;
			this.AutomaticExternalPayments = donationRecurTemplate.AutomaticExternalPayments;
			this.DonorProfileTitle = donationRecurTemplate.DonorProfileTitle;
			this.Amount = donationRecurTemplate.Amount;
			this.NewAmount = donationRecurTemplate.Amount;
			this.TotalDonated = donationRecurTemplate.TotalDonated;
			this.DonorProfileID = donationRecurTemplate.DonorProfileID;

            // Changes start from the template's calculated next recurrence rather than from the
            // current client time.
            this.StartDate = donationRecurTemplate.CalculatedNextRecurDate;

			if (!string.IsNullOrEmpty(donationRecurTemplate.DaysOfMonth))
			{
				this.RecurType = "DaysOfMonth";
				this.DaysOfMonth = donationRecurTemplate.DaysOfMonth;
				string Remainder = "";
				int[] aDaysOfMonth = PaymentSubscription.App.ParseDaysOfMonthInput(out Remainder, donationRecurTemplate.DaysOfMonth);
			}
			else
			{
				this.RecurType = "Periodic";
				// Unlike the pledge constructor, these are copied as nullable values with no
				// fallback defaults.
				this.RecurEveryCount = donationRecurTemplate.RecurEveryCount;
				this.RecurEveryInterval = donationRecurTemplate.RecurEveryInterval;
			}
        }

		public Guid DonationRecurTemplateID { get; set; }
		public bool IsOffline { get; set; }
		public string DonorProfileTitle { get; set; }
		public Guid? DonorProfileID { get; set; }

		public decimal Amount { get; set; }
		public decimal NewAmount { get; set; }
        public decimal? TotalDonated { get; set; }

        public string StartDate { get; set; }
        public string RecurType { get; set; }
        public string DaysOfMonth { get; set; }
        public int? RecurEveryCount { get; set; }
        public string RecurEveryInterval { get; set; }
		public string ChangeRecurringGiftChoice { get; set; }

		public bool AutomaticExternalPayments { get; set; }

		public PaymentOptionsShape PaymentOptions { get; set; }

		/// <summary>
		/// The offline and other-payment details are not filled by the constructor and stay null
		/// until set by the caller.
		/// </summary>
		public string OfflinePaymentType { get; set; }
		public string OfflineNameOnCard { get; set; }
		public string OfflineLastFourOnCreditCard { get; set; }

		public string OtherType { get; set; }
		public string OtherName { get; set; }
		public string OtherAccountNumber { get; set; }
		public string OtherNote { get; set; }

		/// <summary>
		/// This returns a pledge shape, not a recurring gift shape. Missing periodic counts become
		/// 0, and the pledge's DonationID stays empty.
		/// </summary>
		public static ChangePledgeShape CreateForReconcile(decimal NewAmount, Donation.Full donation)
        {
            ChangePledgeShape shape = new ChangePledgeShape();
            shape.OneTimeAmount = NewAmount;
            shape.PledgeStartDate = donation.DonatedOn;
            shape.DonorProfileTitle = donation.DonorProfileTitle;
            if (!string.IsNullOrEmpty(donation.DaysOfMonth))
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
    }
}
