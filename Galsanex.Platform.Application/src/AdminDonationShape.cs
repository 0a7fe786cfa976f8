/*
 * Holds the form state for an administrator entering a donation or pledge, and turns that state
 * into a Donation record. The constructor fills scheduling defaults from the client's current date
 * and applies the configured default donation template. It then resolves the donor's parent record
 * and donor profile to prefill names and contact titles. Validate checks fields in stages, returns
 * at the first failing stage, and defers to PaymentOptions.Validate when payment is required.
 * EmitGift or EmitPledge is then chosen by GiveOncePaymentScheduleChoice, and both rely on
 * ApplyTheBasics, which needs ParentID, ParentSystemClassID and DonorProfileID to be set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;

namespace Galsanex.Platform.Application
{
    public class AdminDonationShape : IDonationShape, IPledgeShape
    {
        /// <summary>
        /// Builds a shape with no donor or parent, so only the defaults and the template are
        /// applied and no profile is looked up.
        /// </summary>
        public AdminDonationShape()
            : this(null, null, null)
        {
        }

        /// <summary>
        /// Both arguments are optional. A DonorProfileID alone makes the constructor find that
        /// profile's default join row and take its parent. A ParentID loads the parent's title and
        /// picks one of its profiles.
        /// </summary>
        public AdminDonationShape(Guid? DonorProfileID, Guid? ParentID = null, int? ParentSystemClassID = null)
        {
            // A fresh identifier; it reaches the emitted donation only when UseExistingDonationID
            // is set.
            this.DonationID = Guid.NewGuid();
            DateTime now = ClientSettingsHelper.ClientNow();
            this.LoggedIn = PermissionHelper.LoggedIn;
            this.GiveOption = "Once";
            this.RecurEveryCount = 1;
            this.RecurEveryInterval = "Monthly";
            this.RecurType = "Periodic";
            this.GiveOncePaymentScheduleChoice = "PayNow";
            // Dates are stored as strings relative to the client's clock: the future pay date
            // defaults to tomorrow and the past pay date to yesterday.
            this.FuturePayDate = now.AddDays(1).ToProperString();
            this.PastPayDate = now.AddDays(-1).ToProperString();
            this.PledgeScheduleType = "Periodic";
            this.PledgeStartDate = now.ToProperString();
            this.PledgeEveryCount = 1;
            this.PledgeEveryInterval = "MONTH";
            this.PledgeForCount = 1;
            this.PledgeForInterval = "YEAR";
            this.PledgeInitialPaymentAmount = 0;
            this.PledgeRemainder = "0";
            // Falls back to "US" when the company country setting returns null.
            this.CountryCode = ClientSettings.CompanyCountry.GetValue() ?? "US";
            this.StartDate = now.AddDays(1).ToProperString();
            this.DonorProfileID = DonorProfileID;
            this.ParentID = ParentID;
            // With no class given, the parent is assumed to be a Person, so later lookups and
            // ApplyTheBasics have a class id.
            this.ParentSystemClassID = ParentSystemClassID ?? new Person().GetSystemClassId();
            this.SendInitialThankYou = true;
            this.SendPledgeCompleteThankYou = true;
            this.SendYearEndThankYou = true;
            this.OverrideDonatedOnDate = ClientSettingsHelper.ClientNow().ToProperString();
            this.ShowPaymentInfo = true;

            // Runs before the donor lookup and only sets fund, appeal, campaign, template,
            // metadata group and giving levels, so donor fields set below are not touched by it.
            ApplyAppropriateDonationTemplate(null);

            DonorProfile.Full df = null;

            // Profile-only case: the donor profile's default join row decides the parent. If no
            // row is marked Default, ParentID stays null and no profile is loaded, so GivingName
            // stays empty.
            if (DonorProfileID.HasValue && !ParentID.HasValue)
            {
                var djs = DonorProfileJoin.App.GetByDonorProfileID(DonorProfileID.Value, null).PagedData;
                if (djs != null && djs.Count > 0)
                {
                    // Only the first join row flagged Default is used; non-default rows are
                    // ignored.
                    var dj = djs.Where(x => x.Default).FirstOrDefault();
                    if (dj != null)
                    {
                        this.ParentID = dj.ParentID;
                        this.ParentTitle = dj.ParentTitle;
                        this.ParentSystemClassID = dj.ParentSystemClassID;
                        df = DonorProfile.App.GetFull(dj.DonorProfileID);
                    }
                }
            }
            else
            {
                // This branch also runs when neither id was given; ParentSystemClassID then has
                // its default, but ParentID is null, so nothing is looked up.
                if (ParentID.HasValue && this.ParentSystemClassID.HasValue)
                {
                    // The parent title is built from first and last name for a Person and from the
                    // title for a Company; any other class leaves ParentTitle null.
                    if (this.ParentSystemClassID == new Person().GetSystemClassId())
                    {
                        var p = Person.App.Get(ParentID.Value);
                        if (p != null)
                            this.ParentTitle = String.Format("{0} {1}", p.Firstname, p.Lastname);
                    }
                    else if (ParentSystemClassID == new Company().GetSystemClassId())
                    {
                        var c = Company.App.Get(ParentID.Value);
                        if (c != null)
                            this.ParentTitle = c.Title;
                    }

                    // The profile is chosen in order of preference: the one matching the given
                    // DonorProfileID, then the parent's default profile, then the first profile
                    // returned. Example: a parent with profiles A (default) and B, called with B's
                    // id, selects B; called with an unknown id, it selects A.
                    var ps = DonorProfile.App.GetByParentID(ParentID.Value);
                    df = DonorProfileID.HasValue ? ps.Where(x => x.DonorProfileID == DonorProfileID.Value).FirstOrDefault() : null;
                    if (df == null)
                        df = ps.Where(x => x.Default).FirstOrDefault() ?? ps.FirstOrDefault();
                }
            }

            // When a profile was found, its actual giving name and contact titles prefill the
            // shape; otherwise those fields stay null.
            if (df != null)
            {
                this.DonorProfileID = df.DonorProfileID;
                this.GivingName = df.ActualGivingName;
                this.DonorProfileID = df.DonorProfileID;
                this.DonorProfileTitle = df.ActualGivingName;
                this.AddressTitle = df.ActualAddressTitle;
                this.PhoneNumberTitle = df.ActualPhoneNumberTitle;
                this.EmailAddressTitle = df.ActualEmailAddressTitle;
                this.DonateAnonymously = df.DonateAnonymously;
            }
        }

        /// <summary>
        /// Identifier generated in the constructor; see UseExistingDonationID.
        /// </summary>
        public Guid DonationID { get; set; }
        public string DonationType { get; set; }
        public bool LoggedIn { get; set; }
        public string ParentTitle { get; set; }
        public Guid? ParentID { get; set; }
        public int? ParentSystemClassID { get; set; }
        public string ParentSystemClassTitle { get; set; }
        public Guid? DonorProfileID { get; set; }
        public Guid? MetaDataGroupID { get; set; }
        public ParameterDictionary MetaDatas { get; set; }
        public string GivingName { get; set; }
        public List<DonorProfile.Full> DonorProfiles { get; set; }
        public bool DonateAnonymously { get; set; }
        public string EmailAddressText { get; set; }
        public string PhoneNumberText { get; set; }
        public string CountryCode { get; set; }
        public string AddressLine1 { get; set; }
        public string City { get; set; }
        public string Region { get; set; }
        public string PostalCode { get; set; }
        /// <summary>
        /// Validate accepts "Once", "Recur" and "InKind"; any other non-empty value is reported as
        /// unknown.
        /// </summary>
        public string GiveOption { get; set; }
        /// <summary>
        /// Values the code branches on: "PayNow", "Future", "OnlineInstallments",
        /// "PaySomeNowAndInstallmentsOffline", "LogPastDonation" and "BillMeLater".
        /// </summary>
        public string GiveOncePaymentScheduleChoice { get; set; }
        public string StartDate { get; set; }
        public string OverrideDonatedOnDate { get; set; }
        public decimal? Amount { get; set; }
        public decimal? OneTimeAmount { get; set; }
        public string RecurEveryInterval { get; set; }
        public int RecurEveryCount { get; set; }
        public virtual string DaysOfMonth { get; set; }
        public string RecurType { get; set; }
        public string InHonorOf { get; set; }
        public string InMemoryOf { get; set; }
        public string FuturePayDate { get; set; }
        public string PastPayDate { get; set; }
        public decimal? ImmediateAmount { get; set; }
        public string PledgeDaysOfMonth { get; set; }
        public string PledgeScheduleType { get; set; }
        public string PledgeStartDate { get; set; }
        public int PledgeEveryCount { get; set; }
        public string PledgeEveryInterval { get; set; }
        public int PledgeForCount { get; set; }
        public string PledgeForInterval { get; set; }
        public decimal PledgeIntervalAmount { get; set; }
        public int PledgeTotalPayments { get; set; }
        public decimal? PledgeInitialPaymentAmount { get; set; }
        public string PledgeRemainder { get; set; }
        public PaymentOptionsShape PaymentOptions { get; set; }
        public Guid? FundID { get; set; }
        public string FundTitle { get; set; }
        public Guid? DonationAppealID { get; set; }
        public string DonationAppealTitle { get; set; }
        public Guid? DonationCampaignID { get; set; }
        public string DonationCampaignTitle { get; set; }
        public Guid? DonationTemplateID { get; set; }
        public bool ShowGivingLevels { get; set; }
        public List<DonationTemplateGivingLevel.Full> GivingLevels { get; set; }
        public Guid? DonationTemplateGivingLevelID { get; set; }
        public string DonorProfileTitle { get; set; }
        public string AddressTitle { get; set; }
        public string PhoneNumberTitle { get; set; }
        public string EmailAddressTitle { get; set; }
        public string GiftMatchingName { get; set; }
        public string GiftMatchingDescription { get; set; }
        public string GiftMatchingStatus { get; set; }
        public Guid? UseMatchingGiftDonationID { get; set; }
        public bool SendInitialThankYou { get; set; }
        public bool SendYearEndThankYou { get; set; }
        public bool SendPledgeCompleteThankYou { get; set; }
        public bool SendRecurringGiftThankYou { get; set; }
        public Guid? SolicitorPersonID { get; set; }
        public string SolicitorPersonTitle { get; set; }
        public string Note { get; set; }
        public string DonorsNote { get; set; }
        public string PersonalizedNote { get; set; }
        public string DonorFirstName { get; set; }
        public string DonorLastName { get; set; }
        public string TypeDescription { get; set; }
        public string TypeSubDescription { get; set; }
        public string PaymentDescription { get; set; }
        public string PaymentDate { get; set; }
        public string LastPaymentMadeDescription { get; set; }
        public string PledgeDescription { get; set; }
        public string InKindDescription { get; set; }
        public decimal? InKindPerceivedValue { get; set; }
        public decimal? InKindFairMarketValue { get; set; }
        public bool InKind { get; set; }
        public List<DonorProfileJoin.Full> Members { get; set; }
        public string InitialThankYouTitle { get; set; }
        public string YearEndThankYouTitle { get; set; }
        public string PledgeCompleteThankYouTitle { get; set; }
        public string RecurringGiftThankYouTitle { get; set; }
        public bool CompletedPledge { get; set; }
        public List<PaymentAppliedToInvoice.Full> Payments { get; set; }
        public List<PaymentSchedule.Full> PaymentSchedules { get; set; }
        public int PledgeCompletePercent { get; set; }
        public decimal? AmountPaid { get; set; }
        public decimal? AmountRemaining { get; set; }
        public bool ShowPaymentInfo { get; set; }
        public Guid? InvoiceID { get; set; }
        public List<DonationPledgeLog.Full> PledgeLogs { get; set; }
        public bool IsActualizedRecurGift { get; set; }
        public Guid? DonationRecurTemplateID { get; set; }
        public bool HasAutomaticPayments { get; set; }
        public bool Overdue { get; set; }
        public bool DueToday { get; set; }
        public string NextPaymentDate { get; set; }
        public decimal? NextPaymentAmount { get; set; }
        public decimal? OverdueAmount { get; set; }
        public decimal? ApplyPledgeAmount { get; set; }
        public bool SendConfirmationEmail { get; set; }
        public bool HasConfirmationEmail { get; set; }
        public Guid? DeclinedPaymentID { get; set; }
        public DateTime? Created { get; set; }
        public Guid? CreatedBy { get; set; }
        public DateTime? Modified { get; set; }
        public Guid? ModifiedBy { get; set; }
        public decimal? ValueReceived { get; set; }
        public string ValueReceivedDate { get; set; }
        public string ValueReceivedDescription { get; set; }
        public decimal? TaxDeductibleAmount { get; set; }
        /// <summary>
        /// Always reads false; assignments are discarded.
        /// </summary>
        public bool AllowInsertOnlyByDonationID { get { return false; } set { } }
        /// <summary>
        /// When true, ApplyTheBasics copies DonationID onto the emitted donation in place of the id
        /// Donation.App.New gave it.
        /// </summary>
        public bool UseExistingDonationID { get; set; }
        public bool AutomaticExternalPayments { get; set; }
        public string DescriptionForAuthnet { get; set; }

        public string DonationTemplateTitle { get; set; }
        public string RecurGiftPaymentScheduleChoice { get; set; }
        /// <summary>
        /// Always false; has no setter.
        /// </summary>
        public bool UseDonorNameIfNoParent { get { return false; } }
        public Guid? DonationRecurTemplateScheduleID { get; set; }
        public List<PaymentSubscription.Full> PaymentSubscriptions { get; set; }
        public string TrackingData { get; set; }

        /// <summary>
        /// Maps the give option to a payment description: "Once" gives "One-time Gift" and "Recur"
        /// gives "Recurring Gift". Any other value, null included, is returned unchanged, so
        /// "InKind" stays "InKind".
        /// </summary>
        public string AuthNetDescriptionGiveOption()
        {
            if (this.GiveOption == "Once")
                return "One-time Gift";
            else if (this.GiveOption == "Recur")
                return "Recurring Gift";
            return this.GiveOption;
        }

        /// <summary>
        /// Validates in three stages and returns as soon as a stage has errors: donor and metadata
        /// first, then the chosen give option, then payment options. This way later checks can rely
        /// on earlier fields being present.
        /// </summary>
        public ValidationResultCollection Validate()
        {
            var results = ValidationResultCollection.Success;

            DateTime now = ClientSettingsHelper.ClientNow();
            var todayString = now.ToProperString();
            bool needPaymentOptions = false;
            bool needSubscriptionDetails = false;
            // ParentID is required here because ApplyTheBasics reads ParentID.Value when a
            // donation is emitted.
            if (!ParentID.HasValue)
            {
                results.AddResult("ParentID", "Please choose a Donor.");
            }
            if (string.IsNullOrEmpty(this.GivingName)) results.AddResult("GivingName", "The Giving Name is required");
            // Metadata is validated only when the template or caller set a metadata group; the
            // collected MetaDatas are checked against that group.
            if (MetaDataGroupID.HasValue)
            {
                var md = MetaDatas;
                results += MetaDataValue.App.ValidateByMetaDataGroup(MetaDataGroupID.Value, md, null, true);
            }
            if (!results.WasSuccessful)
                return results;

            if (string.IsNullOrEmpty(GiveOption))
                results.AddResult("GiveOption", "Please indicate how you wish to give.");
            else if (GiveOption == "Once")
            {
                // The amount is checked and returned on before the schedule choice, so a missing
                // amount is the only error shown at that point.
                if (!OneTimeAmount.HasValue)
                    results.AddResult("OneTimeAmount", "Please indicate how much you wish to give.");
                else if (OneTimeAmount.Value < 1 && PaymentOptions.PaymentMode == "AuthorizeNet")
                    results.AddResult("OneTimeAmount", "The amount given must be greater than $1.");
                if (!results.WasSuccessful)
                    return results;

                if (string.IsNullOrEmpty(GiveOncePaymentScheduleChoice))
                    results.AddResult("GiveOncePaymentScheduleChoice", "Please indicate how you wish to schedule payment of this one-time Gift.");
                else if (GiveOncePaymentScheduleChoice == "PayNow")
                {
                    needPaymentOptions = true;
                }
                else if (GiveOncePaymentScheduleChoice == "Future")
                {
                    needPaymentOptions = true;
                    if (string.IsNullOrEmpty(FuturePayDate))
                        results.AddResult("FuturePayDate", "Please indicate the future payment date");
                    else
                    {
                        // The two dates are compared as strings against today's string. A result
                        // of 0 or more means the future date is equal to today or sorts before it,
                        // and either case is rejected. So a future date equal to today fails.
                        if (String.Compare(todayString, FuturePayDate) >= 0)
                            results.AddResult("FuturePayDate", "The future pay date must be after today.");
                    }
                }
                else if (GiveOncePaymentScheduleChoice == "OnlineInstallments")
                {
                    needPaymentOptions = true;
                }

                // PaySomeNowAndInstallmentsOffline is not in the chain above, so it leaves
                // needPaymentOptions false. Payment details are then required only when an initial
                // payment amount above zero is entered.
                if (GiveOncePaymentScheduleChoice == "OnlineInstallments"
                    || GiveOncePaymentScheduleChoice == "PaySomeNowAndInstallmentsOffline")
                {
                    needSubscriptionDetails = true;
                    if (string.IsNullOrEmpty(this.PledgeStartDate)) results.AddResult("PledgeStartDate", "Please indicate the date to start payments.");
                    // A periodic schedule needs both an every-interval and a for-interval with
                    // counts of at least 1, e.g. every 1 MONTH for 1 YEAR, which are the
                    // constructor's defaults.
                    if (string.IsNullOrEmpty(PledgeScheduleType))
                        results.AddResult("PledgeScheduleType", "Please indicate how you wish to schedule the payments.");
                    else if (PledgeScheduleType == "Periodic")
                    {
                        if (string.IsNullOrEmpty(PledgeEveryInterval)) results.AddResult("PledgeEveryInterval", "Please indicate the interval for the payment schedule.");
                        if (PledgeEveryCount < 1) results.AddResult("PledgeEveryCount", "Please indicate how many of the intervals for the payment schedule.");
                        if (string.IsNullOrEmpty(PledgeForInterval)) results.AddResult("PledgeForInterval", "Please indicate the interval for how long the payment schedule will go.");
                        if (PledgeForCount < 1) results.AddResult("PledgeForCount ", "Please indicate how many of the intervals for how long this payment schedule will go.");
                    }
                    else if (PledgeScheduleType == "DaysOfMonth")
                    {
                        if (string.IsNullOrEmpty(PledgeDaysOfMonth)) results.AddResult("PledgeDaysOfMonth", "Please indicate the days of the month you wish to schedule payments, in the format: 1, 15");
                        else
                        {
                            string errorString = "";
                            // Only the error text is checked here; the parsed days are not kept.
                            var days = PaymentSubscription.App.ParseDaysOfMonthInput(out errorString, PledgeDaysOfMonth);
                            if (!string.IsNullOrEmpty(errorString))
                                results.AddResult("DaysOfMonth", errorString);
                        }
                    }
                }
            }
            else if (GiveOption == "Recur")
            {
                // Unlike the one-time amount, the recurring amount minimum of 1 applies whatever
                // the payment mode is.
                if (!Amount.HasValue)
                    results.AddResult("Amount", "Please indicate how much you wish to give each time.");
                else if (Amount.Value < 1)
                    results.AddResult("Amount", "The amount given each time must be greater than $1.");

                if (string.IsNullOrEmpty(this.StartDate)) results.AddResult("StartDate", "Please indicate the date to start this Recurring Gift.");

                if (string.IsNullOrEmpty(RecurType))
                    results.AddResult("RecurType", "Please indicate how you wish to schedule the on-going gifts.");
                else if (RecurType == "Periodic")
                {
                    if (string.IsNullOrEmpty(RecurEveryInterval)) results.AddResult("RecurEveryInterval", "Please indicate the interval for this Recurring Gift's schedule.");
                    if (RecurEveryCount < 1) results.AddResult("RecurEveryCount", "Please indicate how many of the intervals for this Recurring Gift's schedule.");

                }
                else if (RecurType == "DaysOfMonth")
                {
                    if (string.IsNullOrEmpty(DaysOfMonth)) results.AddResult("DaysOfMonth", "Please indicate the days of the month you wish to schedule this Recurring Gift, in the format: 1, 15");
                    else
                    {
                        string errorString = "";
                        var days = PaymentSubscription.App.ParseDaysOfMonthInput(out errorString, DaysOfMonth);
                        if (!string.IsNullOrEmpty(errorString))
                            results.AddResult("DaysOfMonth", errorString);
                    }
                }

                // Compares against false.ToString(), i.e. "False". In that case the recurring gift
                // takes no payment details, and the payment mode is set to Offline on the existing
                // PaymentOptions object.
                if (RecurGiftPaymentScheduleChoice == false.ToString())
                {
                    needPaymentOptions = false;
                    PaymentOptions.PaymentMode = "Offline";
                }
            }
            else if (GiveOption == "InKind")
            {
                if (string.IsNullOrEmpty(InKindDescription)) results.AddResult("InKindDescription", "Please provide a description of the In-Kind Gift.");
            }
            else
            {
                results.AddResult("GiveOption", String.Format("The GiveOption of {0} is not known.", GiveOption));
            }

            if (!results.WasSuccessful)
                return results;

            // A null PledgeInitialPaymentAmount compares as not greater than 0, so installments
            // with no initial amount skip the payment check.
            if (needPaymentOptions || (needSubscriptionDetails && PledgeInitialPaymentAmount > 0))
            {
                var paymentOptions = this.PaymentOptions;
                if (paymentOptions == null)
                {
                    results.AddResult("PaymentOptions", "No payment options were provided, but payment is required.");
                }
                else
                {
                    // Results are known to be successful at this point, so the payment options'
                    // own validation result is returned in their place.
                    return paymentOptions.Validate();
                }
            }

            return results;
        }

        /// <summary>
        /// Reads the template from the DefaultDonationTemplateID client setting. When the setting
        /// is empty or the template is not found, nothing on the shape changes.
        /// </summary>
        public void ApplyAppropriateDonationTemplate(Guid? OverrideDonationTemplateID)
        {
            var setting = ClientSettings.DefaultDonationTemplateID.GetValue();
            if (setting.HasValue)
            {
                var template = DonationTemplate.App.Get(setting.Value);
                if (template != null)
                {
                    this.FundID = template.FundID;
                    this.DonationAppealID = template.DonationAppealID;
                    this.DonationCampaignID = template.DonationCampaignID;
                    this.DonationTemplateID = template.DonationTemplateID;
                    this.MetaDataGroupID = template.MetaDataGroupID;
                    var ps = DonationTemplateGivingLevel.App.GetByDonationTemplateID(template.DonationTemplateID);
                    // Giving levels are shown only when the template has at least one. They are
                    // sorted by Order and each one's display text is its amount in bold currency
                    // format followed by its title. The chosen level is cleared so no level starts
                    // out selected.
                    if (ps != null && ps.Count > 0)
                    {
                        this.ShowGivingLevels = true;
                        this.GivingLevels = ps.OrderBy(x => x.Order).ToList();
                        foreach (var item in GivingLevels)
                            item.DisplayText = string.Format("<span style=\"font-weight:bold;\">{0:C2}</span> {1}", item.Amount, item.Title);
                        this.DonationTemplateGivingLevelID = null;
                    }
                }
            }
        }

        /// <summary>
        /// Emits a finished gift. It may be called only for "PayNow" or "LogPastDonation" and
        /// throws for any other choice, null included.
        /// </summary>
        public Donation EmitGift()
        {
            if (this.GiveOncePaymentScheduleChoice != "PayNow"
                && this.GiveOncePaymentScheduleChoice != "LogPastDonation")
                throw new Exception("This shape's Give Once choice must be Pay Now or Log Past Donation to use EmitGift.");

            var donation = Donation.App.New();
            // Set on the shape before ApplyTheBasics copies it, so a gift never requests a
            // pledge-complete thank-you.
            this.SendPledgeCompleteThankYou = false;
            donation = this.ApplyTheBasics(donation);
            donation.DonationType = "Gift";
            // The donated-on date is the override when one is set, otherwise the client's current
            // date.
            donation.DonatedOn = !string.IsNullOrEmpty(this.OverrideDonatedOnDate) ?
                this.OverrideDonatedOnDate :
                ClientSettingsHelper.ClientNow().ToProperString();
            donation.Amount = this.OneTimeAmount ?? 0;

            // A logged past donation ignores the override and takes PastPayDate, which defaults to
            // yesterday.
            if (GiveOncePaymentScheduleChoice == "LogPastDonation")
            {
                donation.DonatedOn = this.PastPayDate;
            }

            return donation;
        }

        /// <summary>
        /// Emits an open pledge. Only "PayNow" and "BillMeLater" are rejected, so any other choice,
        /// including null, passes this check.
        /// </summary>
        public Donation EmitPledge()
        {
            if (this.GiveOncePaymentScheduleChoice == "PayNow"
                || this.GiveOncePaymentScheduleChoice == "BillMeLater")
                throw new Exception("This shape's Give Once choice must be Future, Online Installments, or Offline Installments.");

            var donation = Donation.App.New();
            donation = this.ApplyTheBasics(donation);
            donation.DonationType = "Open Pledge";
            donation.DonatedOn = !string.IsNullOrEmpty(this.OverrideDonatedOnDate) ?
                this.OverrideDonatedOnDate :
                ClientSettingsHelper.ClientNow().ToProperString();
            donation.Amount = this.OneTimeAmount ?? 0;

            // A future payment uses FuturePayDate as the donated-on date, replacing the override
            // or today's date.
            if (GiveOncePaymentScheduleChoice == "Future")
                donation.DonatedOn = FuturePayDate;
            // For online installments recorded with the Offline payment mode, the shape's own
            // PaymentOptions is switched to automatic payment. Callers that read PaymentOptions
            // after this call see the change.
            if (GiveOncePaymentScheduleChoice == "OnlineInstallments"
                && this.PaymentOptions != null
                && this.PaymentOptions.PaymentMode == "Offline")
            {
                this.PaymentOptions.AutoPayment = true;
            }

            return donation;
        }

        /// <summary>
        /// Copies the fields common to gifts and pledges onto the donation and returns that same
        /// donation. ParentID, ParentSystemClassID and DonorProfileID must all have values, because
        /// reading Value on an empty one throws InvalidOperationException.
        /// </summary>
        Donation ApplyTheBasics(Donation donation)
        {
            donation.ParentID = this.ParentID.Value;
            donation.ParentSystemClassID = this.ParentSystemClassID.Value;
            donation.DonorProfileID = this.DonorProfileID.Value;
            donation.DonationTemplateID = this.DonationTemplateID;
            donation.DonationTemplateGivingLevelID = this.DonationTemplateGivingLevelID;

            donation.GivingName = this.GivingName;
            donation.FundID = this.FundID;
            donation.DonationAppealID = this.DonationAppealID;
            donation.DonationCampaignID = this.DonationCampaignID;
            donation.InHonorOf = this.InHonorOf;
            donation.InMemoryOf = this.InMemoryOf;
            donation.Anonymous = this.DonateAnonymously;
            donation.MetaDataGroupID = MetaDataGroupID;
            donation.GiftMatchingName = this.GiftMatchingName;
            donation.MatchingGiftDonationID = this.UseMatchingGiftDonationID;
            donation.SendInitialThankYou = this.SendInitialThankYou;
            donation.SendPledgeCompleteThankYou = this.SendPledgeCompleteThankYou;
            donation.SendRecurringGiftThankYou = this.SendRecurringGiftThankYou;
            donation.SendYearEndThankYou = this.SendYearEndThankYou;

            donation.Note = this.Note;
            donation.DonorsNote = this.DonorsNote;
            donation.PersonalizedNote = this.PersonalizedNote;

            donation.SolicitorPersonID = this.SolicitorPersonID;
            donation.Anonymous = this.DonateAnonymously;

            donation.ValueReceived = ValueReceived;
            // The value-received date is parsed from its string into a nullable DateTime.
            donation.ValueReceivedDate = ValueReceivedDate.ToDateTimeNullable();
            donation.ValueReceivedDescription = ValueReceivedDescription;

            donation.TrackingData = TrackingData;

            // Otherwise the donation keeps the id assigned by Donation.App.New.
            if (UseExistingDonationID)
                donation.DonationID = this.DonationID;
            return donation;
        }

        /// <summary>
        /// Returns null when there are no payment options. When billing is marked the same as
        /// mailing, it returns the donor profile's actual address, which is itself null without a
        /// DonorProfileID. Otherwise it builds a new Address from the billing fields.
        /// </summary>
        public Address DeriveBillingAddress()
        {
            var po = this.PaymentOptions;
            if (po == null)
                return null;
            if (PaymentOptions.BillingSameAsMailing)
            {
                return DeriveMailingAddress();
            }
            else
            {
                return new Address
                {
                    Address1 = po.BillingAddressLine1,
                    City = po.BillingCity,
                    Region = po.BillingRegion,
                    PostalCode = po.BillingPostalCode,
                    CountryCode = po.BillingCountryCode
                };
            }
        }

        /// <summary>
        /// Looks up the actual address of the selected donor profile; returns null when no profile
        /// is selected.
        /// </summary>
        public Address DeriveMailingAddress()
        {
            if (DonorProfileID.HasValue)
            {
                var addr = DonorProfile.App.GetActualAddress(DonorProfileID.Value);
                return addr;
            }
            return null;
        }

        /// <summary>
        /// Generates the pledge's payment occurrences from the schedule fields and returns the
        /// start date of the last one as a string. It returns null for other schedule types or for
        /// days-of-month input that fails to parse.
        /// </summary>
        public string DetermineLastPledgePaymentDate()
        {
            if (PledgeScheduleType == "Periodic")
            {
                // An empty or unparseable PledgeStartDate falls back to DateTime.UtcNow as the
                // schedule start.
                List<Occurrence> occss = Donation.App.GeneratePledgeOccurrences(
                    this.PledgeEveryInterval,
                    this.PledgeEveryCount,
                    this.PledgeForInterval,
                    this.PledgeForCount,
                    this.PledgeStartDate.ToDateTimeNullable() ?? DateTime.UtcNow);
                if (occss != null)
                {
                    return occss.Last().BeginDateTime.ToProperString();
                }
            }
            else if (PledgeScheduleType == "DaysOfMonth")
            {
                // Days are parsed the same way as in Validate, so input that Validate rejects
                // yields null here instead of a date.
                string errorString = "";
                var days = PaymentSubscription.App.ParseDaysOfMonthInput(out errorString, PledgeDaysOfMonth);
                if (!string.IsNullOrEmpty(errorString))
                    return null;
                List<Occurrence> occss = Donation.App.GeneratePledgeOccurrencesForDaysOfMonth(
                    days.ToList(),
                    this.PledgeForInterval,
                    this.PledgeForCount,
                    this.PledgeStartDate.ToDateTimeNullable() ?? DateTime.UtcNow);
                if (occss != null)
                {
                    return occss.Last().BeginDateTime.ToProperString();
                }

            }

            return null;
        }

    }
}
