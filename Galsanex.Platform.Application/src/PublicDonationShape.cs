/*
 * Builds and checks the data behind a public donation form, then turns it into Donation records.
 * New starts from NewWithLoggedInPersonIntact, which fills donor details from the signed-in
 * person's donor profile. New then sets schedule defaults and applies a donation template. After
 * the form posts back, Validate runs its checks in stages and returns at the first stage that
 * fails. Only a shape that passes should reach EmitGift or EmitPledge, because both read ParentID,
 * ParentSystemClassID and DonorProfileID through .Value. DeriveBillingAddress and
 * DeriveMailingAddress build the Address objects for payment and mail from the same fields.
 */
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.ClientSettings;
using RecurGift = Galsanex.Platform.Application.PaymentSubscription;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Galsanex.Platform.Application
{
public partial class PublicDonationShape :
	IDonationShape, IPledgeShape
{
	/// <summary>
	/// When true, if there's no ParentID, the DonorProfile will be used as giftee/parent. 
	/// </summary>
	public bool UseDonorNameIfNoParent {
		// Fixed at true; the property has no setter, so nothing can turn it off.
		get { return true;}
	}
	/// <summary>
	/// The sequence is: load donor details, then set defaults, then apply the template. The
	/// template step only sets fund, appeal, campaign, metadata and giving-level fields, so it
	/// never overwrites the schedule defaults set here. WithReconcileDonorProfile is passed on as
	/// NewWithLoggedInPersonIntact's WithReconcile argument, which that method does not read.
	/// </summary>
	public static PublicDonationShape New(Guid? DonorProfileID, Guid? DonationTemplateID, bool WithReconcileDonorProfile)
	{
		var shape = NewWithLoggedInPersonIntact(DonorProfileID, WithReconcileDonorProfile);
		// Each shape made here gets a new ID, so every form load stands for a new donation.
		shape.DonationID = Guid.NewGuid();
		var now = Galsanex.Platform.Application.ClientSettings.ClientSettingsHelper.ClientNow();
		shape.LoggedIn = Galsanex.Common.Lib.PermissionHelper.LoggedIn;
		shape.GiveOption = "Once";
		shape.RecurEveryCount = 1;
		shape.RecurEveryInterval = "Monthly";
		shape.RecurType = "Periodic";
		shape.GiveOncePaymentScheduleChoice = "PayNow";
		shape.ShowPaymentInfo = true;

		// The future pay date and recurring start default to tomorrow, while the pledge starts
		// today. Validate rejects a FuturePayDate that does not sort after today's string.
		shape.FuturePayDate = now.AddDays(1).ToProperString();
		shape.PledgeScheduleType = "Periodic";
		shape.PledgeStartDate = now.ToProperString();
		shape.PledgeEveryCount = 1;
		shape.PledgeEveryInterval = "MONTH";
		shape.PledgeForCount = 1;
		shape.PledgeForInterval = "YEAR";
		shape.PledgeInitialPaymentAmount = default(decimal);
		// Kept as a string, unlike the decimal PledgeInitialPaymentAmount above it.
		shape.PledgeRemainder = "0";
		shape.Region = "";
		// Uses the client's company country setting and falls back to "US" when it returns null.
		shape.CountryCode = ClientSettingBase<string, CompanyCountry>.GetValue() ?? "US";
		shape.StartDate = now.AddDays(1).ToProperString();
		shape.ApplyAppropriateDonationTemplate(DonationTemplateID);
		return shape;
	}
	
	/// <summary>
	/// For a visitor who is not signed in, this returns a blank shape with no donor fields set. For
	/// a signed-in person, it picks a donor profile, copies its giving name, address, phone and
	/// email into the shape, and marks which contact details the form must collect.
	/// </summary>
	public static PublicDonationShape NewWithLoggedInPersonIntact(Guid? DonorProfileID, bool WithReconcile = false)
	{
		var shape = new PublicDonationShape();
		
		Person loggedInPerson = Person.App.GetLoggedInPerson();
		if (loggedInPerson != null) {
			var donorProfiles = DonorProfile.App.GetByParentID(loggedInPerson.PersonID);
			//generate one if this is their first donation
			if (donorProfiles == null || donorProfiles.Count == 0) {
				DonorProfile.Full newDonorProfile = DonorProfile.App.GetOrCreateFor(loggedInPerson.PersonID, loggedInPerson.GetSystemClassId());
				if (newDonorProfile != null) {
					donorProfiles = new List<DonorProfile.Full>();
					donorProfiles.Add(newDonorProfile);
				}
			}
			
			// Picks the profile in this order: the requested DonorProfileID if it is in the list,
			// then the profile flagged Default, then the first profile. For example, with A
			// (Default) and B, a request for B gives B, while a request for an unknown ID or no ID
			// gives A.
			DonorProfile.Full donorProfile = ((DonorProfileID.HasValue) ?
			                                  (from x in donorProfiles
			                                   where (x.DonorProfileID == DonorProfileID.Value)
			                                   select x).FirstOrDefault() : null) ??
				((from x in donorProfiles
				  where x.Default
				  select x).FirstOrDefault() ?? donorProfiles.FirstOrDefault());
			
			if (donorProfile != null) {
				// Reloads the chosen profile with GetFull so the Actual* fields below come from
				// the full record rather than the list entry.
				DonorProfile.Full dp = DonorProfile.App.GetFull(donorProfile.DonorProfileID);
				shape.DonorProfileID = dp.DonorProfileID;
				shape.ParentID = loggedInPerson.PersonID;
				shape.ParentSystemClassID = loggedInPerson.GetSystemClassId();
				shape.PersonTitle = loggedInPerson.Firstname + " " + loggedInPerson.Lastname;
				shape.GivingName = dp.ActualGivingName;
				shape.DonorProfileID = dp.DonorProfileID;
				shape.DonorProfileTitle = dp.ActualGivingName;
				shape.AddressID = dp.ActualAddressID;
				shape.AddressTitle = dp.ActualAddressTitle;
				shape.PhoneNumberID = dp.ActualPhoneNumberID;
				shape.PhoneNumberTitle = dp.ActualPhoneNumberTitle;
				shape.EmailAddressID = dp.ActualEmailAddressID;
				shape.EmailAddressTitle = dp.ActualEmailAddressTitle;
				shape.DonateAnonymously = dp.DonateAnonymously;
			}
			
			// An empty title gets the placeholder "None.". When the client setting requires an
			// address, the title also gets a prompt and GatherAddress turns on, so the form asks
			// for one. Email and phone below follow the same pattern.
			if (string.IsNullOrEmpty(shape.AddressTitle)) {
				shape.AddressTitle = "None.";
				if (ClientSettingBase<bool, DonationPublicRequiredAddress>.GetValue()) {
					shape.AddressTitle += "  A mailing address is required, please provide one below.";
					shape.GatherAddress = true;
				}
			}
			if (string.IsNullOrEmpty(shape.EmailAddressTitle)) {
				shape.EmailAddressTitle = "None.";
				if (ClientSettingBase<bool, DonationPublicRequiredEmailAddress>.GetValue()) {
					shape.EmailAddressTitle += "  An email address is required, please provide one below.";
					shape.GatherEmail = true;
				}
			}
			if (string.IsNullOrEmpty(shape.PhoneNumberTitle)) {
				shape.PhoneNumberTitle = "None.";
				if (ClientSettingBase<bool, DonationPublicRequiredPhone>.GetValue()) {
					shape.PhoneNumberTitle += "  A phone number is required, please provide one below.";
					shape.GatherPhone = true;
				}
			}
		
			
			// The picker appears only when there are at least two profiles. Each entry is a new
			// object that carries just the ID, giving name and the three contact titles.
			if (donorProfiles.Count > 1) {
				//there's more than one, so give them the ability to choose.
				shape.MoreDonorProfiles = true;
				shape.DonorProfiles = donorProfiles.Select(x => new DonorProfile.Full 
				                                           {
				                                           	DonorProfileID = x.DonorProfileID, ActualGivingName = x.ActualGivingName,
				                                           	ActualEmailAddressTitle = x.ActualEmailAddressTitle, ActualAddressTitle = x.ActualAddressTitle,
				                                           	ActualPhoneNumberTitle = x.ActualPhoneNumberTitle
				                                           }).ToList();
			}
		}
		return shape;
	}

	/// <summary>
	/// The Guid for the Donation that is being shaped.
	/// </summary>
	public Guid DonationID {
		get;
		set;
	}

	public bool LoggedIn {
		get;
		set;
	}

	/// <summary>
	/// When set, this is the signed-in person. Validate skips the donor first and last name checks
	/// when ParentID has a value.
	/// </summary>
	public Guid? ParentID {
		get;
		set;
	}

	public int? ParentSystemClassID {
		get;
		set;
	}

	public Guid? AddressID {
		get;
		set;
	}

	public Guid? EmailAddressID {
		get;
		set;
	}

	public Guid? PhoneNumberID {
		get;
		set;
	}

	public Guid? DonorProfileID {
		get;
		set;
	}

	public Guid? MetaDataGroupID {
		get;
		set;
	}

	/// <summary>
	/// Validate passes these values to the metadata check for MetaDataGroupID.
	/// </summary>
	public ParameterDictionary MetaDatas {
		get;
		set;
	}

	public string DonorFirstName {
		get;
		set;
	}

	public string DonorLastName {
		get;
		set;
	}

	/// <summary>
	/// The name by which we refer to this donor (DonorProfile), likely a concatenation of the DonorFirstName + ' ' + DonorLastName.
	/// </summary>
	public string GivingName {
		get;
		set;
	}

	public List<DonorProfile.Full> DonorProfiles {
		get;
		set;
	}

	public bool MoreDonorProfiles {
		get;
		set;
	}

	public bool DonateAnonymously {
		get;
		set;
	}
	
	public bool GatherEmail {
		get;
		set;
	}

	public bool GatherAddress {
		get;
		set;
	}

	public bool GatherPhone {
		get;
		set;
	}

	/// <summary>
	/// Typed-in email. Validate accepts either this text or an existing EmailAddressID when email
	/// is required.
	/// </summary>
	public string EmailAddressText {
		get;
		set;
	}

	public string PhoneNumberText {
		get;
		set;
	}

	public string CountryCode {
		get;
		set;
	}

	/// <summary>
	/// The typed-in mailing address fields are checked only when an address is required and
	/// AddressID is empty. DeriveMailingAddress uses them when there is no AddressID.
	/// </summary>
	public string AddressLine1 {
		get;
		set;
	}

	public string City {
		get;
		set;
	}

	public string Region {
		get;
		set;
	}

	public string PostalCode {
		get;
		set;
	}

	/// <summary>
	/// Validate accepts only "Once" or "Recur" and reports any other non-empty value as not known.
	/// </summary>
	public string GiveOption {
		get;
		set;
	}

	/// <summary>
	/// Validate handles "PayNow", "Future", "OnlineInstallments" and
	/// "PaySomeNowAndInstallmentsOffline". EmitGift requires "PayNow", and EmitPledge rejects
	/// "PayNow" and "BillMeLater".
	/// </summary>
	public string GiveOncePaymentScheduleChoice {
		get;
		set;
	}

	public string StartDate {
		get;
		set;
	}

	/// <summary>
	/// The amount for each Recur payment.
	/// </summary>
	public decimal? Amount {
		get;
		set;
	}

	/// <summary>
	/// The amount for a Once gift. Both EmitGift and EmitPledge use it, and a null value becomes 0.
	/// </summary>
	public decimal? OneTimeAmount {
		get;
		set;
	}

	public string RecurEveryInterval {
		get;
		set;
	}

	public int RecurEveryCount {
		get;
		set;
	}

	/// <summary>
	/// When RecurType is "DaysOfMonth", Validate checks this with ParseDaysOfMonthInput. Its prompt
	/// gives the expected form as "1, 15".
	/// </summary>
	public virtual string DaysOfMonth {
		get;
		set;
	}

	public string RecurType {
		get;
		set;
	}

	public string InHonorOf {
		get;
		set;
	}

	public string InMemoryOf {
		get;
		set;
	}

	/// <summary>
	/// A date string that Validate compares with today's string, not as a parsed date.
	/// </summary>
	public string FuturePayDate {
		get;
		set;
	}

	public string PastPayDate {
		get;
		set;
	}

	public decimal? ImmediateAmount {
		get;
		set;
	}

	public string PledgeDaysOfMonth {
		get;
		set;
	}

	public string PledgeScheduleType {
		get;
		set;
	}

	public string PledgeStartDate {
		get;
		set;
	}

	public int PledgeEveryCount {
		get;
		set;
	}

	public string PledgeEveryInterval {
		get;
		set;
	}

	public int PledgeForCount {
		get;
		set;
	}

	public string PledgeForInterval {
		get;
		set;
	}

	public decimal PledgeIntervalAmount {
		get;
		set;
	}

	public int PledgeTotalPayments {
		get;
		set;
	}

	/// <summary>
	/// Validate requires payment details for the offline-installments choice only when this is
	/// greater than 0. A null value counts as not greater than 0.
	/// </summary>
	public decimal? PledgeInitialPaymentAmount {
		get;
		set;
	}

	public string PledgeRemainder {
		get;
		set;
	}

	public PaymentOptionsShape PaymentOptions {
		get;
		set;
	}

	/// <summary>
	/// Whether or not we need to validate the FACs.
	/// </summary>
	public bool ShowFAC {
		get;
		set;
	}

	public Guid? FundID {
		get;
		set;
	}

	public Guid? DonationAppealID {
		get;
		set;
	}

	public Guid? DonationCampaignID {
		get;
		set;
	}

	public bool ShowCampaign {
		get;
		set;
	}

	public bool ShowFund {
		get;
		set;
	}

	public bool ShowAppeal {
		get;
		set;
	}

	public Guid? DonationTemplateID {
		get;
		set;
	}

	public bool ShowGivingLevels {
		get;
		set;
	}

	/// <summary>
	/// Sorted by Order, with DisplayText already built as HTML, when a template with giving levels
	/// is applied.
	/// </summary>
	public List<DonationTemplateGivingLevel.Full> GivingLevels {
		get;
		set;
	}

	public Guid? DonationTemplateGivingLevelID {
		get;
		set;
	}

	public string PersonTitle {
		get;
		set;
	}

	public string DonorProfileTitle {
		get;
		set;
	}

	public string AddressTitle {
		get;
		set;
	}

	public string PhoneNumberTitle {
		get;
		set;
	}

	public string EmailAddressTitle {
		get;
		set;
	}

	public string GiftMatchingName {
		get;
		set;
	}

	public string InKindDescription {
		get;
		set;
	}

	public decimal? InKindPerceivedValue {
		get;
		set;
	}

	public decimal? InKindFairMarketValue {
		get;
		set;
	}

	public bool InKind {
		get;
		set;
	}

	public bool IsActualizedRecurGift {
		get;
		set;
	}

	public Guid? DonationRecurTemplateID {
		get;
		set;
	}

	public bool ShowPaymentInfo {
		get;
		set;
	}

	/// <summary>
	/// Forces application logic to always assume that the Donation doesn't exist already.
	/// </summary>
	public bool AllowInsertOnlyByDonationID {
		// The getter always returns true and the setter ignores what is assigned.
		get { return true; }
		set { }
	}
	
	/// <summary>
	/// If true then it'll be like PublicRecurDonationShapeApplication.
	/// </summary>
	public bool UseExistingDonationID {
		get;
		set;
	}
	
	public string DescriptionForAuthnet {
		get;
		set;
	}

	public ParameterDictionary QueryStringDictionary	{
		get;
		set;
	}

	public string TrackingData {
		get;
		set;
	}

	#region shape functions
	/// <summary>
	/// Maps "Once" to "One-time Gift" and "Recur" to "Recurring Gift". Any other value, including
	/// null, is returned as it is.
	/// </summary>
	public string AuthNetDescriptionGiveOption()
	{
		if (GiveOption == "Once") return "One-time Gift";
		else if (GiveOption == "Recur") return "Recurring Gift";
		else return GiveOption;
	}
	
	/// <summary>
	/// Runs the checks in three stages, and each stage must pass before the next runs: donor
	/// identity and contact details (plus metadata), then gift amount and schedule, then payment
	/// options. A form therefore shows errors from only one stage at a time.
	/// </summary>
	public ValidationResultCollection Validate() {

		ValidationResultCollection results = ValidationResultCollection.Success;
		
		DateTime now = ClientSettingsHelper.ClientNow();
		string nowString = now.ToProperString();
		bool checkRequiredOnce = false;
		bool checkRequiredRecur = false;
		if (string.IsNullOrEmpty(GivingName)) results.AddResult("GivingName", "The Giving Name is required");
		if (!ParentID.HasValue) {
			if (string.IsNullOrEmpty(DonorFirstName)) results.AddResult("DonorFirstName", "The Donor's First Name is required");
			if (string.IsNullOrEmpty(DonorLastName)) results.AddResult("DonorLastName", "The Donor's Last Name is required");
		}
		// Email, phone and address are checked only when their client settings require them. An
		// existing ID on the shape also meets each requirement.
		if (ClientSettingBase<bool, DonationPublicRequiredEmailAddress>.GetValue() && string.IsNullOrEmpty(EmailAddressText) && !EmailAddressID.HasValue)
			results.AddResult("EmailAddress", "Please provide an Email Address");
		if (ClientSettingBase<bool, DonationPublicRequiredPhone>.GetValue() && string.IsNullOrEmpty(PhoneNumberText) && !PhoneNumberID.HasValue)
			results.AddResult("PhoneNumberText", "Please provide a Phone Number");
		if (ClientSettingBase<bool, DonationPublicRequiredAddress>.GetValue() && !AddressID.HasValue) {
		 	if (string.IsNullOrEmpty(AddressLine1)) results.AddResult("AddressLine1", "Please provide a Street Address");
			if (string.IsNullOrEmpty(City)) results.AddResult("City", "Please provide a City");
			if (string.IsNullOrEmpty(Region)) results.AddResult("Region", "Please provide a State");
			if (string.IsNullOrEmpty(PostalCode)) results.AddResult("PostalCode", "Please provide a Zip Code");
		}

		if (MetaDataGroupID.HasValue) {
			var dictionary = MetaDatas;
			// Merges the template's metadata-group validation into the same collection with +=, so
			// metadata errors also stop Validate at the first stage.
			results += MetaDataValue.App.ValidateByMetaDataGroup(MetaDataGroupID.Value, dictionary, null, true);
		}
		
		if (!results.WasSuccessful)
			return results;

		if (string.IsNullOrEmpty(GiveOption)) results.AddResult("GiveOption", "Please indicate how you wish to give.");
		else if (GiveOption == "Once") {
			// The minimum is 1. For example, 1 passes and 0.50 fails. A failure here returns
			// before any schedule checks run.
			if (!OneTimeAmount.HasValue) results.AddResult("OneTimeAmount", "Please indicate how much you wish to give.");
			else if (OneTimeAmount.Value < 1) results.AddResult("OneTimeAmount", "The amount given must be greater than $1.");
		
			if (!results.WasSuccessful)
				return results;

			// PayNow, Future and OnlineInstallments set checkRequiredOnce, so payment options are
			// always validated for them later. A choice that is not in this chain sets no flag and
			// adds no error here.
			if (string.IsNullOrEmpty(GiveOncePaymentScheduleChoice)) results.AddResult("GiveOncePaymentScheduleChoice", "Please indicate how you wish to schedule payment of this one-time Gift.");
			else if (GiveOncePaymentScheduleChoice == "PayNow") { checkRequiredOnce = true; }
			else if (GiveOncePaymentScheduleChoice == "Future") { 
				checkRequiredOnce = true; 
				if (string.IsNullOrEmpty(FuturePayDate)) results.AddResult("FuturePayDate", "Please indicate the future payment date");
				else if (!(String.Compare(nowString, FuturePayDate) < 0)) results.AddResult("FuturePayDate", "The future pay date must be after today.");
			}
			else if (GiveOncePaymentScheduleChoice == "OnlineInstallments") { checkRequiredOnce = true; }
		
			// Both installment choices set checkRequiredRecur and require a pledge schedule.
			// "Periodic" needs intervals and counts of at least 1, and "DaysOfMonth" needs a list
			// that parses.
			if (GiveOncePaymentScheduleChoice == "OnlineInstallments" || GiveOncePaymentScheduleChoice == "PaySomeNowAndInstallmentsOffline") {
				checkRequiredRecur = true;
				if (string.IsNullOrEmpty(PledgeStartDate)) results.AddResult("PledgeStartDate", "Please indicate the date to start payments.");
				if (string.IsNullOrEmpty(PledgeScheduleType)) results.AddResult("PledgeScheduleType", "Please indicate how you wish to schedule the payments.");
				else if (PledgeScheduleType == "Periodic") {
					if (string.IsNullOrEmpty(PledgeEveryInterval)) results.AddResult("PledgeEveryInterval", "Please indicate the interval for the payment schedule.");
					if (PledgeEveryCount < 1) results.AddResult("PledgeEveryCount", "Please indicate how many of the intervals for the payment schedule.");
					if (string.IsNullOrEmpty(PledgeForInterval)) results.AddResult("PledgeForInterval", "Please indicate the interval for how long the payment schedule will go.");
					if (PledgeForCount < 1) results.AddResult("PledgeForCount ", "Please indicate how many of the intervals for how long this payment schedule will go.");
				}
				else if (PledgeScheduleType == "DaysOfMonth") {
					if (string.IsNullOrEmpty(PledgeDaysOfMonth)) results.AddResult("PledgeDaysOfMonth", "Please indicate the days of the month you wish to schedule payments, in the format: 1, 15");
					else {
						string err = "";
						// Only the err output decides the result here. A non-empty message from
						// the parser becomes the validation error.
						int[] days = RecurGift.App.ParseDaysOfMonthInput(out err, PledgeDaysOfMonth);
						if (!string.IsNullOrEmpty(err)) results.AddResult("DaysOfMonth", err);
					}
				}
			}
		}
		else if (GiveOption == "Recur") {
			if (!Amount.HasValue) results.AddResult("Amount", "Please indicate how much you wish to give each time.");
			else if (Amount.Value < 1) results.AddResult("Amount", "The amount given each time must be greater than $1.");
		
			// For Recur, neither checkRequired flag is set, so payment options are not validated
			// in the last stage.
			if (string.IsNullOrEmpty(StartDate)) results.AddResult("StartDate", "Please indicate the date to start this Recurring Gift.");
			if (string.IsNullOrEmpty(RecurType)) results.AddResult("RecurType", "Please indicate how you wish to schedule the on-going gifts.");
			else if (RecurType == "Periodic") {
				if (string.IsNullOrEmpty(RecurEveryInterval)) results.AddResult("RecurEveryInterval", "Please indicate the interval for this Recurring Gift's schedule.");
				if (RecurEveryCount < 1) results.AddResult("RecurEveryCount", "Please indicate how many of the intervals for this Recurring Gift's schedule.");
			}
			else if (RecurType == "DaysOfMonth") {
				if (string.IsNullOrEmpty(DaysOfMonth)) results.AddResult("DaysOfMonth", "Please indicate the days of the month you wish to schedule this Recurring Gift, in the format: 1, 15");
				else {
					string err = "";
					int[] days = RecurGift.App.ParseDaysOfMonthInput(out err, DaysOfMonth);
					if (!string.IsNullOrEmpty(err)) results.AddResult("DaysOfMonth", err);
				}
			}
		}
		else {
			results.AddResult("GiveOption", string.Format("The GiveOption of {0} is not known.", GiveOption));
		}

		
		if (!results.WasSuccessful)
			return results;
		
		// Payment options are required for the Once choices that set checkRequiredOnce. For
		// installment schedules they are required only with an initial payment above 0. For
		// example, PaySomeNowAndInstallmentsOffline with PledgeInitialPaymentAmount 0 skips this
		// block and returns the successful results. When options exist, their own result is
		// returned in place of results, which has passed at this point.
		if (checkRequiredOnce || (checkRequiredRecur && PledgeInitialPaymentAmount > 0)) {
			if (PaymentOptions == null)	results.AddResult("PaymentOptions", "No payment options were provided, but payment is required.");
			else
				return PaymentOptions.Validate();
		}
		
		return results;
	}
	#endregion

	#region private helpers
	/// <summary>
	/// An explicit template ID overrides the client's default public template. If neither exists,
	/// or no template is found for the ID, the shape stays as it was.
	/// </summary>
	public void ApplyAppropriateDonationTemplate(Guid? OverrideDonationTemplateID)
	{
		Guid? templateID = OverrideDonationTemplateID ?? ClientSettingBase<Guid?, DefaultPublicDonationTemplateID>.GetValue();
		if (templateID.HasValue) {
			DonationTemplate template = DonationTemplate.App.Get(templateID.Value);
			if (template != null) {
				DonationTemplateID = template.DonationTemplateID;
				FundID = template.FundID;
				ShowFund = ClientSettingBase<bool, DonationPublicAllowUserToChooseFund>.GetValue();
				DonationAppealID = template.DonationAppealID;
				ShowAppeal = ClientSettingBase<bool, DonationPublicAllowUserToChooseAppeal>.GetValue();
				DonationCampaignID = template.DonationCampaignID;
				ShowCampaign = ClientSettingBase<bool, DonationPublicAllowUserToChooseCampaign>.GetValue();
				ShowFAC = ShowFund || ShowAppeal || ShowCampaign;
				DonationTemplateID = template.DonationTemplateID;
				MetaDataGroupID = template.MetaDataGroupID;
				// The Show* flags come from client settings, not from the template. So the
				// template sets the default fund, appeal and campaign, while the settings decide
				// whether the user may change them.
				PagedResult<DonationTemplateGivingLevel.Full> givingLevels = DonationTemplateGivingLevel.App.GetByDonationTemplateID(template.DonationTemplateID, null);
				if (givingLevels != null && givingLevels.Count > 0) {
					ShowGivingLevels = true;
					GivingLevels = givingLevels.OrderBy(x => x.Order).ToList();
					// Builds bold currency markup for each level. For example, Amount 25 with
					// Title "Friend" formats as a bold "$25.00" followed by "Friend" under a US
					// culture.
					foreach(DonationTemplateGivingLevel.Full givingLevel in GivingLevels)
						givingLevel.DisplayText = string.Format("<span style=\"font-weight:bold;\">{0:C2}</span> {1}", givingLevel.Amount, givingLevel.Title);
					// Cleared so that no giving level is preselected after levels are loaded.
					DonationTemplateGivingLevelID = null;
				}
			}
		}
	}
	#endregion
	
	#region emit data transfer objects from the shape
	/// <summary>
	/// Emits a "Gift" for a one-time gift paid now. Any other schedule choice throws. ParentID,
	/// ParentSystemClassID and DonorProfileID must have values, or .Value throws
	/// InvalidOperationException.
	/// </summary>
	public Donation EmitGift()
	{
		if (GiveOncePaymentScheduleChoice != "PayNow")
			throw new Exception("This shape's Give Once choice must be Pay Now to use EmitGift.");
		
		Donation donation = Donation.App.New();
		donation.DonationID = DonationID;
		donation.ParentID = ParentID.Value;
		donation.ParentSystemClassID = ParentSystemClassID.Value;
		donation.DonorProfileID = DonorProfileID.Value;
		donation.DonationTemplateID = DonationTemplateID;
		donation.DonationTemplateGivingLevelID = DonationTemplateGivingLevelID;
		donation.GivingName = GivingName;
		donation.DonationType = "Gift";
		donation.DonatedOn = ClientSettingsHelper.ClientNow().ToProperString();
		donation.FundID = FundID;
		donation.DonationAppealID = DonationAppealID;
		donation.DonationCampaignID = DonationCampaignID;
		donation.InHonorOf = InHonorOf;
		donation.InMemoryOf = InMemoryOf;
		donation.Anonymous = DonateAnonymously;
		// A null OneTimeAmount becomes 0. Validate normally ensures it is at least 1 for Once
		// gifts.
		donation.Amount = OneTimeAmount.GetValueOrDefault();
		donation.MetaDataGroupID = MetaDataGroupID;
		donation.GiftMatchingName = GiftMatchingName;
		donation.InKind = false;
		donation.InKindDescription = null;
		donation.InKindFairMarketValue = null;
		donation.InKindPerceivedValue = null;
		donation.SendInitialThankYou = true;
		donation.SendYearEndThankYou = true;
		// A paid-now gift has no pledge to complete, so this thank-you is off. EmitPledge turns it
		// on.
		donation.SendPledgeCompleteThankYou = false;
		donation.TrackingData = TrackingData;
		
		return donation;
	}
	
	/// <summary>
	/// Emits an "Open Pledge". It throws only for "PayNow" and "BillMeLater", so any other value,
	/// including null, gets through. It needs the same three IDs as EmitGift.
	/// </summary>
	public Donation EmitPledge()
	{
		if (this.GiveOncePaymentScheduleChoice == "PayNow" ||
		    this.GiveOncePaymentScheduleChoice == "BillMeLater")
			throw new Exception("This shape's Give Once choice must be Future, Online Installments, or Offline Installments.");

		Donation donation = Donation.App.New();
		donation.DonationID = DonationID;
		donation.ParentID = ParentID.Value;
		donation.ParentSystemClassID = ParentSystemClassID.Value;
		donation.DonorProfileID = DonorProfileID.Value;
		donation.DonationTemplateID = DonationTemplateID;
		donation.DonationTemplateGivingLevelID = DonationTemplateGivingLevelID;
		donation.GivingName = GivingName;
		donation.DonationType = "Open Pledge";
		donation.DonatedOn = ClientSettingsHelper.ClientNow().ToProperString();
		donation.FundID = FundID;
		donation.DonationAppealID = DonationAppealID;
		donation.DonationCampaignID = DonationCampaignID;
		donation.InHonorOf = InHonorOf;
		donation.InMemoryOf = InMemoryOf;
		donation.Anonymous = DonateAnonymously;
		donation.Amount = OneTimeAmount.GetValueOrDefault();
		donation.MetaDataGroupID = MetaDataGroupID;
		donation.GiftMatchingName = GiftMatchingName;
		donation.InKind = false;
		donation.InKindDescription = null;
		donation.InKindFairMarketValue = null;
		donation.InKindPerceivedValue = null;
		donation.SendInitialThankYou = true;
		donation.SendYearEndThankYou = true;
		donation.SendPledgeCompleteThankYou = true;
		donation.TrackingData = TrackingData;
		
		return donation;
	}
	#endregion emit DTOs *shapes

	#region   helper dtos
	/// <summary>
	/// Returns null when there are no payment options. It uses the separate billing fields only
	/// when BillingSameAsMailing is false, and otherwise returns the mailing address.
	/// </summary>
	public Address DeriveBillingAddress()
	{
		PaymentOptionsShape pc = this.PaymentOptions;
		if (pc == null)
			return null;
		
		if (!this.PaymentOptions.BillingSameAsMailing) {
			return new Address {
				Address1 = pc.BillingAddressLine1,
				City = pc.BillingCity,
				Region = pc.BillingRegion,
				PostalCode = pc.BillingPostalCode,
				CountryCode = pc.BillingCountryCode
			};
		}
		
		return DeriveMailingAddress();
	}
	
	public Address DeriveMailingAddress()
	{
		// A chosen AddressID loads the stored address, so the typed-in fields are ignored.
		// Whatever Address.App.Get returns, including null, is passed back unchanged.
		if (this.AddressID.HasValue) {
			Address addr = Address.App.Get(AddressID.Value);
			return addr;
		}
		
		// Without an AddressID this builds a new Address from the typed-in fields. The object is
		// not saved here.
		return new Address {
			Address1 = AddressLine1,
			City = City,
			Region = Region,
			PostalCode = PostalCode,
			CountryCode = CountryCode
		};
	}
	#endregion

	/// <summary>The form the public donation views call: WithReconcile off.</summary>
	public static PublicDonationShape NewWithLoggedInPersonIntact(Guid? DonorProfileID) => NewWithLoggedInPersonIntact(DonorProfileID, false);
}
}
