using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data.Linq;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using Donation_JoinTrait = Galsanex.Platform.Application.Data.tw_Donation;
using Donations_JoinTrait = Galsanex.Platform.Application.DonationsTrait;

namespace Galsanex.Platform.Application
{ 
	/// <summary>
	/// This represents the logic for Donation
	/// </summary>
	[JoinTrait(typeof(Donation_JoinTrait), typeof(Donations_JoinTrait))]
	[Validations]
	[NotesTrait]
	[TagsTrait]
	[TasksTrait]
	[ActivityLogOnDelete]
	[ActivityLogOnInsert]
	[ActivityLogOnUpdate]
	[GenerateOrder(new[] {
		 nameof(DonationID)
		,nameof(DonorProfileID)
		,nameof(SolicitorPersonID)
		,nameof(FundID)
		,nameof(DonationAppealID)
		,nameof(DonationCampaignID)
		,nameof(DonationType)
		,nameof(ParentID)
		,nameof(ParentSystemClassID)
		,nameof(DonatedOn)
		,nameof(Amount)
		,nameof(Note)
		,nameof(InHonorOf)
		,nameof(InMemoryOf)
	})]
	[CascadingDelete()]


    public partial class Donation : GalsanexPlatformObject<Donation, tw_Donation>, IFilterable, IDonation, IUserAware<Donation.Full>
	{

        #region Fields

		/// <summary>
		/// Maps to the column of DonationID
		/// </summary>
		[PrimaryKey()]
		[NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired()]
        [NiceName("Donation")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Hidden()]
        [Disabled()]
		public System.Guid DonationID { get; set; }

		/// <summary>
		/// Maps to the column of DonationTemplateID
		/// </summary>
		[ForeignKey(typeof(DonationTemplate), nameof(DonationTemplate.Title), nameof(Full.DonationTemplateTitle), "Donation Template")]
		[PicklistField(PicklistName = typeof(DonationTemplate.DonationTemplatePickList), Mode = PicklistMode.Dynamic)]
        [NiceName("Donation Template")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? DonationTemplateID { get; set; }

		/// <summary>
		/// Maps to the column of DonationType
		/// </summary>
		[IsRequired()]
        [NiceName("Type")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[StringLength(50)]
		[Searchable()]
        [PicklistField(PicklistName = typeof(DonationTypeNoRecurPickList), Mode = PicklistMode.Flat)]
		[NewValue("Gift")]
		public System.String DonationType { get; set; }

		/// <summary>
		/// Maps to the column of ParentID
		/// </summary>
		[IsRequired()]
        [NiceName("Donor")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[PicklistField(PicklistName = typeof(DonationParentPickList), Mode = PicklistMode.JIT,
			JITDisplayPropertyName = nameof(Full.ParentTitle),
			AllowNew = false,
			DynamicPropertyName = nameof(ParentSystemClassID),
			FinderEditType = typeof(Views.PersonView.NiceView), FinderEditReturnPropertyName = "PersonID", FinderEditMapJSON = "{ \"ParentID\": \"PersonID\" }",
			FinderNewType = typeof(Views.QuickPersonView), FinderNewReturnPropertyName = "PersonID", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}",
			EmptyText = "Start typing a name then select a name from list", Tooltip = "List of Donor Names")]
		public System.Guid ParentID { get; set; }

		/// <summary>
		/// Maps to the column of ParentSystemClassID
		/// </summary>
		[ForeignKey(typeof(SystemClass), nameof(SystemClass.Title), nameof(Full.ParentSystemClassTitle), "Item Type")]
		[IsRequired()]
        [NiceName("Type of Donor")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[PicklistField(PicklistName = typeof(CanDonatePickList), Mode = PicklistMode.Flat, DisableFinder = true)]
		[NewValue(10)]
		public int ParentSystemClassID { get; set; }

		/// <summary>
		/// Maps to the column of DonorProfileID
		/// </summary>
		[PicklistField(PicklistName = typeof(DonorProfileForParentWithAutoCreatePickList), DynamicPropertyName = nameof(ParentID), Mode = PicklistMode.Dynamic, FinderEditReturnTitlePropertyName = nameof(DonorProfile.CalculatedGivingName), FinderNewReturnTitlePropertyName = nameof(DonorProfile.CalculatedGivingName) )]
		[ForeignKey(typeof(DonorProfile), nameof(DonorProfile.CalculatedGivingName), nameof(Full.DonorProfileTitle), nameof(DonorProfile))]
		[NiceName("Donor Profile")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[IsRequired()]
		public System.Guid DonorProfileID { get; set; }

		/// <summary>
		/// Maps to the column of DonationCampaignID
		/// </summary>
		[ForeignKey(typeof(DonationCampaign), nameof(DonationCampaign.Title), nameof(Full.DonationCampaignTitle), nameof(DonationCampaign))]
		[PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.Dynamic, DisableFinder = true)]
        [NiceName("Donation Campaign")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? DonationCampaignID { get; set; }

		/// <summary>
		/// Maps to the column of FundID
		/// </summary>
		[ForeignKey(typeof(Fund), nameof(Fund.Title), nameof(Full.FundTitle), nameof(Fund))]
		[PicklistField(PicklistName = typeof(Fund.FundPickList), Mode = PicklistMode.Dynamic, DisableFinder = true)]
        [NiceName("Fund")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? FundID { get; set; }

		/// <summary>
		/// Maps to the column of DonationAppealID
		/// </summary>
		[ForeignKey(typeof(DonationAppeal), nameof(DonationAppeal.Title), nameof(Full.DonationAppealTitle), nameof(DonationAppeal))]
		[PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), Mode = PicklistMode.Dynamic, DisableFinder = true)]
        [NiceName("Donation Appeal")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? DonationAppealID { get; set; }

		/// <summary>
		/// Maps to the column of SolicitorPersonID
		/// </summary>
		[ForeignKey(typeof(Person), null, nameof(Full.SolicitorPersonTitle), "SolicitorPerson")]
		[PicklistField(PicklistName = typeof(Person.PersonPickList),
			TurnOffTypeAhead = true,
			AllowNew = false,
			Mode = PicklistMode.JIT,
			JITDisplayPropertyName = nameof(Full.SolicitorPersonTitle))]
		[NiceName("Solicitor Person")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? SolicitorPersonID { get; set; }

		/// <summary>
		/// Maps to the column of DonatedOn
		/// </summary>
		[IsRequired()]
        [NiceName("Donated On")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		[ManagedDate()]
		[NewValue(NewValue.SpecialValue.Now)]
		[Searchable()]
		public System.String DonatedOn { get; set; }

		/// <summary>
		/// Maps to the column of Amount
		/// </summary>
		[IsRequired()]
        [NiceName("Amount")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[TemplateColumnDisplay(TemplateText = @"{{money Amount}}")]
		public System.Decimal Amount { get; set; }

		/// <summary>
		/// Maps to the column of Note
		/// </summary>
        [NiceName("Note")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[StringLength(1000)]
		[Searchable()]
		[NewValue("")]
		public System.String Note { get; set; }

		/// <summary>
		/// Maps to the column of DonorsNote
		/// </summary>
		[NiceName("Donors Note")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		public System.String DonorsNote { get; set; }

		/// <summary>
		/// Maps to the column of PersonalizedNote
		/// </summary>
		[NiceName("Personalized Note")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		public System.String PersonalizedNote { get; set; }

		/// <summary>
		/// Maps to the column of GivingName
		/// </summary>
		[IsRequired()]
        [NiceName("Giving Name")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(200)]
		[NewValue("")]
		public System.String GivingName { get; set; }

		/// <summary>
		/// Maps to the column of SendInitialThankYou
		/// </summary>
        [NiceName("Send Initial Thank You")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public System.Boolean SendInitialThankYou { get; set; }

		/// <summary>
		/// Maps to the column of InitialThankYouID
		/// </summary>
		[ForeignKey(typeof(ThankYou), nameof(ThankYou.Title), nameof(Full.InitialThankYouTitle), "Initial Thank You")]
		[PicklistField(PicklistName = typeof(InitialThankYouPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = nameof(DonationType))]
        [NiceName("Initial Thank You Batch")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? InitialThankYouID { get; set; }

		/// <summary>
		/// Maps to the column of SendYearEndThankYou
		/// </summary>
        [NiceName("Send Year End Thank You")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public System.Boolean SendYearEndThankYou { get; set; }

		/// <summary>
		/// Maps to the column of YearEndThankYouID
		/// </summary>
		[ForeignKey(typeof(ThankYou), nameof(ThankYou.Title), nameof(Full.YearEndThankYouTitle), "Year End Thank You")]
		[PicklistField(PicklistName = typeof(YearEndThankYouPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = nameof(DonationType))]
		[NiceName("Year End Thank You  Batch")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? YearEndThankYouID { get; set; }

		/// <summary>
		/// Maps to the column of SendPledgeCompleteThankYou
		/// </summary>
        [NiceName("Send Pledge Complete Thank You")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public System.Boolean SendPledgeCompleteThankYou { get; set; }

		/// <summary>
		/// Maps to the column of PledgeCompleteThankYouID
		/// </summary>
		[ForeignKey(typeof(ThankYou), nameof(ThankYou.Title), nameof(Full.PledgeCompleteThankYouTitle), "Pledge Complete Thank You")]
		[PicklistField(PicklistName = typeof(PledgeCompleteThankYouPickList), Mode = PicklistMode.Dynamic, DynamicPropertyName = nameof(DonationType))]
		[NiceName("Pledge Complete Thank You  Batch")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? PledgeCompleteThankYouID { get; set; }

		/// <summary>
		/// Maps to the column of InHonorOf
		/// </summary>
        [NiceName("In Honor Of")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[NewValue("")]
		public System.String InHonorOf { get; set; }

		/// <summary>
		/// Maps to the column of InMemoryOf
		/// </summary>
        [NiceName("In Memory Of")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[NewValue("")]
		public System.String InMemoryOf { get; set; }

		/// <summary>
		/// Maps to the column of MetaDataGroupID
		/// </summary>
		[ForeignKey(typeof(MetaDataGroup), nameof(MetaDataGroup.Title),  nameof(Full.MetaDataGroupTitle), "Custom Form")]
		[PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.Dynamic)]
		[NiceName("Custom Form")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? MetaDataGroupID { get; set; }

		/// <summary>
		/// Maps to the column of InvoiceID
		/// </summary>
		[ForeignKey(typeof(Invoice), nameof(Invoice.InvoiceNumber), nameof(Full.InvoiceTitle), nameof(Invoice))]
		[PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.Dynamic)]
		[NiceName("Invoice")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? InvoiceID { get; set; }

		/// <summary>
		/// Maps to the column of InKind
		/// </summary>
        [NiceName("In Kind")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public System.Boolean InKind { get; set; }

		/// <summary>
		/// Maps to the column of DonationTemplateGivingLevelID
		/// </summary>
		[ForeignKey(typeof(DonationTemplateGivingLevel), nameof(DonationTemplateGivingLevel.Title),  nameof(Full.DonationTemplateGivingLevelTitle), "Donation Template Giving Level")]
		[PicklistField(PicklistName = typeof(DonationTemplateGivingLevel.DonationTemplateGivingLevelPickList), Mode = PicklistMode.Dynamic)]
		[NiceName("Donation Template Giving Level")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? DonationTemplateGivingLevelID { get; set; }

		/// <summary>
		/// Maps to the column of Created
		/// </summary>
		[IsRequired()]
        [NiceName("Created")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		public System.DateTime Created { get; set; }

		/// <summary>
		/// Maps to the column of CreatedBy
		/// </summary>
		[NiceName("Created By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
		public System.Guid? CreatedBy { get; set; }

		/// <summary>
		/// Maps to the column of Modified
		/// </summary>
		[IsRequired()]
        [NiceName("Modified")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
		[NewValue(NewValue.SpecialValue.Now)]
		[DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
		public System.DateTime Modified { get; set; }

		/// <summary>
		/// Maps to the column of ModifiedBy
		/// </summary>
		[NiceName("Modified By")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [Disabled()]
		public System.Guid? ModifiedBy { get; set; }

		/// <summary>
		/// Maps to the column of Renewable
		/// </summary>
		[IsRequired()]
        [NiceName("Renewable")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public System.Boolean Renewable { get; set; }

		/// <summary>
		/// Maps to the column of RenewedFromDonationID
		/// </summary>
		[NiceName("Renewed From Donation")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? RenewedFromDonationID { get; set; }

		/// <summary>
		/// Maps to the column of DonationRecurTemplateID
		/// </summary>
		[ForeignKey(typeof(DonationRecurTemplate), nameof(DonationRecurTemplate.RecurType), nameof(Full.DonationRecurTemplateTitle), "Donation Recur Template")]
		[PicklistField(PicklistName = typeof(DonationRecurTemplate.DonationRecurTemplatePickList), Mode = PicklistMode.Dynamic)]
		[NiceName("Donation Recur Template")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? DonationRecurTemplateID { get; set; }

		/// <summary>
		/// Maps to the column of TransactionId
		/// </summary>
        [NiceName("Transaction")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		public System.String TransactionId { get; set; }

		/// <summary>
		/// Maps to the column of Anonymous
		/// </summary>
		[IsRequired()]
        [NiceName("Anonymous")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(true)]
		public System.Boolean Anonymous { get; set; }

		/// <summary>
		/// Maps to the column of GiftMatchingName
		/// </summary>
		[NiceName("Gift Matching Name")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		[NewValue("")]
		public System.String GiftMatchingName { get; set; }

		/// <summary>
		/// Maps to the column of MatchingGiftDonationID
		/// </summary>
		[ForeignKey(typeof(Donation), nameof(DonationType), nameof(Full.MatchingGiftDonationTitle), "Matching Gift Donation")]
		[PicklistField(PicklistName = typeof(Donation.DonationPickList), Mode = PicklistMode.Dynamic)]
		[NiceName("Matching Gift Donation")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? MatchingGiftDonationID { get; set; }

		/// <summary>
		/// Maps to the column of SendRecurringGiftThankYou
		/// </summary>
		[IsRequired()]
        [NiceName("Send Recurring Gift Thank You")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
        [BoolDisplay("Yes", "No", "unknown")]
		[NewValue(false)]
		public System.Boolean SendRecurringGiftThankYou { get; set; }

		/// <summary>
		/// Maps to the column of RecurringGiftThankYouID
		/// </summary>
		[ForeignKey(typeof(ThankYou), nameof(ThankYou.Title),  nameof(Full.RecurringGiftThankYouTitle), "Recurring Gift Thank You")]
		[PicklistField(PicklistName = typeof(ThankYou.ThankYouPickList), Mode = PicklistMode.Dynamic)]
		[NiceName("Recurring Gift Thank You")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Guid? RecurringGiftThankYouID { get; set; }

		/// <summary>
		/// Maps to the column of DaysOfMonth
		/// </summary>
        [NiceName("Days of Month (Enter as 1,15,20)")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		public System.String DaysOfMonth { get; set; }

		/// <summary>
		/// Maps to the column of PledgeEveryCount
		/// </summary>
        [NiceName("every")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Int32? PledgeEveryCount { get; set; }

		/// <summary>
		/// Maps to the column of PledgeEveryInterval
		/// </summary>
        [NiceName("null")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		public System.String PledgeEveryInterval { get; set; }

		/// <summary>
		/// Maps to the column of PledgeForCount
		/// </summary>
        [NiceName("for")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Int32? PledgeForCount { get; set; }

		/// <summary>
		/// Maps to the column of PledgeForInterval
		/// </summary>
        [NiceName("null")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		[NewValue("")]
		public System.String PledgeForInterval { get; set; }

		/// <summary>
		/// Maps to the column of InKindDescription
		/// </summary>
        [NiceName("In Kind Description")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(200)]
		[NewValue(null)]
		public System.String InKindDescription { get; set; }

		/// <summary>
		/// Maps to the column of InKindPerceivedValue
		/// </summary>
        [NiceName("In Kind Perceived Value")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Decimal? InKindPerceivedValue { get; set; }

		/// <summary>
		/// Maps to the column of InKindFairMarketValue
		/// </summary>
        [NiceName("In Kind Fair Market Value")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		public System.Decimal? InKindFairMarketValue { get; set; }

		/// <summary>
		/// Maps to the column of OnlinePaymentType
		/// </summary>
        [NiceName("Automatic Payment Type")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		public System.String OnlinePaymentType { get; set; }

		/// <summary>
		/// Maps to the column of eCheckNameOnAccount
		/// </summary>
        [NiceName("e Check Name On Account")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		public System.String eCheckNameOnAccount { get; set; }

		/// <summary>
		/// Maps to the column of eCheckTypeOfAccount
		/// </summary>
        [NiceName("e Check Type Of Account")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(50)]
		public System.String eCheckTypeOfAccount { get; set; }

		/// <summary>
		/// Maps to the column of CreditCardNameOnCard
		/// </summary>
        [NiceName("Credit Card Name On Card")]
        [Sortable()]
        [DataField()]
        [DoNotEncode()]
		[Searchable()]
		[StringLength(100)]
		public System.String CreditCardNameOnCard { get; set; }


        #endregion
    }
}
