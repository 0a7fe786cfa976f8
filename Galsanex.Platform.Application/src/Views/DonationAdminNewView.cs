/*
 * Records a new donation from the admin side. State configurations load a starting shape for each
 * way in: blank, for a donor, from a recurring gift, for a past recurring payment, or as a
 * matching gift. Layout configurations describe the forms those states render, and action
 * configurations save the result. On the main form, reactions recompute dependent values as the
 * user edits: choosing a donor resolves a donor profile, choosing a template fills the campaign
 * fields, and amount or schedule edits recompute the installment count, the per-installment amount
 * and which payment panel is active. On success SAVE switches to COMPLETE, which feeds the
 * saved-donation form. MainEmpty and NewMatchingGiftFor edit a fresh copy of Main, and
 * MainFormForAlready and NewMatchingGiftForForm edit a fresh copy of MainForm, so changes to Main
 * or MainForm carry into them.
 */
using System;
using System.Net.Mail;
using System.Data.Linq;
using Galsanex.Common.Admin;
using Galsanex.Common;
using Galsanex.Common.Admin.Views;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Data;
using Galsanex.Platform.Application.Data;
using static Galsanex.Common.Admin.Views.Extensions;
using static Galsanex.Common.Lib.Extension;
using System.Transactions;
using System.Linq;
namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Nearly every configuration member is a get-only property that builds a new object on each
    /// read, so a derived member can take one and change it without affecting anyone else who reads
    /// the original. The [DataField] properties and the string keys used in the DataFields lists,
    /// the data-awareness property names and the GetValueOr calls all refer to the same values by
    /// name. Renaming one therefore means changing every string that spells it.
    /// </summary>
    public class DonationAdminNewView : ViewConfiguration
    {
        /// <summary>
        /// These hold the same strings as the MainEmpty command and the MainFormForAlready layout
        /// command, and the literals written in those members must stay equal to them.
        /// </summary>
        public const string MAINEMPTY = "MAINEMPTY", MAINFORMFORALREADY = "MAINFORMFORALREADY";
        #region field properties
        /// <summary>
        /// This is the key that every payment-options subview in this view watches with Greedy data
        /// awareness, in MainForm and in both recur-payment forms.
        /// </summary>
        [DataField]
        public string PleaseRefreshThePaymentOptions { get; set; }
        /// <summary>
        /// MainForm places this only inside the in-kind container, which is data-aware of
        /// GiveOption equal to InKind. No other layout in this view shows it.
        /// </summary>
        [DataField, ManagedDate]
        [Galsanex.Common.Admin.Views.NiceName("Donated-On Date")]
        public string OverrideDonatedOnDate { get; set; }
        /// <summary>
        /// This is marked IsRequired. SavePastRecur rejects a null or empty value and any value
        /// whose text sorts after today's date, and otherwise stores the string unchanged as the
        /// donation's DonatedOn. In MainForm it sits in the "Log a Past Gift" panel.
        /// </summary>
        [DataField, ManagedDate, IsRequired]
        [NiceName("Past Donated Date")]
        public string PastPayDate { get; set; }
        /// <summary>
        /// The GetFirstDonorProfile reaction sets this to an instruction when the donor has several
        /// profiles, and to an empty string in its other results. DonorProfileMessageTemplate
        /// renders it only when it is not empty.
        /// </summary>
        [DataField]
        public string DonorProfileSelectionMessage { get; set; }
        /// <summary>
        /// The user does not enter this. The Pledge Recur Calcs reaction computes it, and the
        /// offline Payment Information fieldsets are data-aware of it being true.
        /// </summary>
        [DataField]
        public bool ShowPaymentInfo { get; set; }
        [DataField]
        public string GiftMatchingStatus { get; set; }
        [DataField]
        public string GiftMatchingDescription { get; set; }
        /// <summary>
        /// This names the donation that a new matching gift is for. NewMatchingGiftFor copies it
        /// from the incoming DonationID, and NewMatchingGiftForForm adds it to DataFields so that
        /// it posts back. SaveNewMatchingGift passes it to MatchGifts.
        /// </summary>
        [DataField]
        public Guid? TargetDonationID { get; set; }
        /// <summary>
        /// The checkbox group in ProfileMembersForm binds this field. Its item values are the
        /// OtherPersonID of each entry in PossibleMembers.
        /// </summary>
        [DataField, DoNotEncode]
        public string MemberSelection { get; set; }
        /// <summary>
        /// When this is false, SAVE replaces PledgeInitialPaymentAmount with zero before saving.
        /// The Pledge Recur Calcs reaction also ignores any typed initial amount, so a value left
        /// in the hidden field is neither saved nor subtracted from the scheduled total.
        /// </summary>
        [DataField]
        public bool MakeInitialPayment { get; set; }
        /// <summary>
        /// The PROFILEMEMBERS state fills this field and PossibleMembers. It is true only for a
        /// non-null, non-empty list, and the quick-add heading and checkboxes are data-aware of it
        /// being true.
        /// </summary>
        [DataField]
        public bool HasMembers { get; set; }
        /// <summary>
        /// This list holds the related people of the profile's primary member, excluding anyone
        /// already in the profile. Each title is suffixed with the relation type.
        /// </summary>
        [DataField]
        public List<PersonJoin.Full> PossibleMembers { get; set; }
        /// <summary>
        /// This property is non-nullable, but the states return it as Guid?, and COMPLETE returns
        /// null for it whenever a recurring template id is present. The layouts compare it against
        /// the string "null" in their data awareness.
        /// </summary>
        [DataField]
        public Guid DonationID { get; set; }
        /// <summary>
        /// The picklist queries with ParentID as its dynamic property, so the profiles offered
        /// depend on the donor chosen. The ParentID and DonorProfileID reactions also set this
        /// field.
        /// </summary>
        [DataField, DoNotEncode, NiceName("Donor Profiles <span style='font-size: 11px'>(soft credit recipients, read help for more info)</span>", "Donor profiles are used to designate all the entities who should receive 'soft credit' for this donation and therefore be recognized by your organization for this contribution and included in formal acknowledgments. Donor profiles may or may not include the payer (i.e., the person or company who is actually providing the funds for the donation), spouses, other family members, etc. <br /><br />Note: If this is a matching gift, JalmeVo has a better built-in way to connect matching gifts so there is no need to include the matcher or the matchee in the profile.")]
        [PicklistField(Mode = PicklistMode.QueryList, PicklistName = typeof(DonorProfileForParentWithAutoCreatePickList), DynamicPropertyName = "ParentID", FinderEditReturnTitlePropertyName = "CalculatedGivingName", FinderNewReturnTitlePropertyName = "CalculatedGivingName")]
        public Guid? DonorProfileID { get; set; }
        /// <summary>
        /// The finder settings written here are the person finders. MainForm pairs
        /// ParentSystemClassID with parentTypeResults, whose entries carry either person or company
        /// finder settings under FINDER keys.
        /// </summary>
        [ DataField, NiceName("Find the Donor <span style='font-size: 11px'>(hard credit recipient, read help for more info)</span>", "<p>Normally, this is the person whose actual payment information (e.g., credit card, check, payroll deduction, etc.) will be used to fund the donation below. In other words, you should select the donor whose funds are actually going to be deducted from their accounts. For example, while Mary and Joe are donating together and both should be acknowledged for this donation, the actual funds are being deducted from <em>Mary's checking account</em> so you should select Mary here as the \"donor.\" You will have an opportunity to include others, such as Joe, for 'soft' credit (or acknowledgment) purposes in the next field titled \"Donor Profiles.\"</p> <ul><li>Highly Recommended: Select the person whose payment information you plan to enter below, thus both the \"donor\" and the \"payer\" are the same person and you can consider the person selected here as the 'hard credit' recipient for tax purposes.</li><li>Alternative Option (Rarely Recommended): You may select a \"donor\" here that is different from the \"payer\" entered below if the \"donor\" may still report the funds used to pay for this donation as his/her own for tax purposes. The \"donor\" would then still be considered the 'hard credit' recipient even though the funds are coming from an account under a different name.</li></ul>"), IsRequired, Sortable, DoNotEncode]
        [PicklistField(Mode = PicklistMode.EditList, PicklistName = typeof(DonationParentPickList), DynamicPropertyName = "ParentSystemClassID", FinderEditType = typeof(PersonView), FinderEditReturnPropertyName="PersonID", FinderEditReturnTitlePropertyName="{{Firstname}} {{Lastname}}", FinderNewType = typeof(QuickPersonView), FinderNewReturnPropertyName = "PersonID", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", EmptyText = "Start typing a name then select a name from list", JITDisplayPropertyName="ParentTitle", Tooltip = "List of Donor Names", FinderEditMapJSON = "{ \"ParentID\": \"PersonID\" }", AllowNew = false)]
        public Guid? ParentID { get; set; }
        /// <summary>
        /// MainForm chooses this through a radio group whose two values come from GetSystemClassId
        /// on a new Person and a new Company. ProfileMembers compares a join's class against the
        /// Person value in the same way.
        /// </summary>
        [DataField, NiceName("Choose the type of Donor")]
        public int? ParentSystemClassID { get; set; }
        /// <summary>
        /// DonorProfileIDChanged fills this with the profile's ActualGivingName rather than a
        /// separate title. Both donor-information templates display it.
        /// </summary>
        [DataField]
        public string DonorProfileTitle { get; set; }
        [DataField]
        public bool MoreDonorProfiles { get; set; }
        [DataField]
        public List<DonorProfile.Full> DonorProfiles { get; set; }
        /// <summary>
        /// This comes from the chosen donation template. The Additional Donation Information
        /// fieldset is data-aware of it not being null. Its GRID subview reloads greedily when it
        /// changes and maps DonationID to ParentID and SystemClassID to ParentSystemClassID.
        /// </summary>
        [DataField]
        public Guid? MetaDataGroupID { get; set; }
        
        /// <summary>
        /// The ParentID and DonorProfileID reactions overwrite this with the profile's
        /// ActualGivingName each time they resolve a profile. A per-donation override therefore has
        /// to be typed after the profile is settled. SavePastRecur refuses null here but accepts an
        /// empty string.
        /// </summary>
        [ DataField, NiceName("Giving Name <span style='font-size: 11px'>(used for mailing labels and for acknowledging soft credit, see help for more info)</span>", "This name comes from the selected donor profile and by default will include the full names of every member included in the donor profile. You may override the default giving name for any donation if you need to. To override the giving name for a single donation, simply revise the default name in this field and provide a new one. If you wish to permanently override a giving name for a donor profile so that future donations made with the profile use a different giving name too, you must go to the donor profile itself and enter the override there. The giving name will appear on mailing labels, reports for soft credit, and when creating acknowledgments for donations."), IsRequired, DoNotEncode]
        public string GivingName { get; set; }
        /// <summary>
        /// GetFirstDonorProfile defaults this from the resolved profile and resets it to false when
        /// there is no donor or the donor has several profiles. SavePastRecur copies it into
        /// Anonymous.
        /// </summary>
        [DataField, NiceName("Donate anonymously?", "The donor's name and address will be withheld on donation reports. Administrators will also be able to filter for anonymous donations when viewing donation tables.")]
        public bool DonateAnonymously { get; set; }

        /// <summary>
        /// Every form's DataFields list carries these contact fields, but MainForm lays none of
        /// them out. The read-only Actual...Title fields below are what the donor templates
        /// display.
        /// </summary>
        [DataField, NiceName("Email Address")]
        public string EmailAddressText { get; set; }
        [DataField, NiceName("Phone Number")]
        public string PhoneNumberText { get; set; }
        [DataField, NiceName("Email Address")]
        public string ActualEmailAddressTitle { get; set; }
        [DataField, NiceName("Phone Number")]
        public string ActualPhoneNumberTitle { get; set; }
        [DataField, NiceName("Mailing Address")]
        public string ActualAddressTitle { get; set; }
        [DataField, NiceName("Country"), WorldCountryPickList]
        public string CountryCode { get; set; }
        [DataField, NiceName("Address")]
        public string AddressLine1 { get; set; }
        [DataField, NiceName("City")]
        public string City { get; set; }
        [DataField, NiceName("State"), PicklistField(Mode = PicklistMode.QueryList, DynamicPropertyName = "CountryCode", PicklistName = typeof(WorldRegionPickList))]
        public string Region { get; set; }
        [DataField, NiceName("Zip Code")]
        public string PostalCode { get; set; }
        /// <summary>
        /// The values "Once", "Recur" and "InKind" select the amount containers, the payment
        /// panels, the SAVE branches and the payment flags in Pledge Recur Calcs. Main lets a
        /// caller preset this through a non-empty GiveOption parameter.
        /// </summary>
        [DataField]
        public string GiveOption { get; set; }

        /// <summary>
        /// Amount is the value that SavePastRecur saves and the in-kind "Final Value".
        /// OneTimeAmount is the total of a Once gift or pledge, the total that the installment
        /// calculation divides, and the reference amount shown in the recur-payment forms.
        /// GetGivingLevelAmount sets both to the level's amount.
        /// </summary>
        [DataField]
        public decimal? Amount { get; set; }
        
        [DataField]
        public decimal? OneTimeAmount { get; set; }

        [DataField, RecurringUnitsPickList, NiceName("Recur Every Interval")]
        public string RecurEveryInterval { get; set; }
        [DataField, NiceName("Recur Every Count")]
        public int RecurEveryCount { get; set; }
        [DataField, ManagedDate, NiceName("Beginning On")]
        public string StartDate { get; set; }
        [DataField, NiceName("Donate Monthly on these days of the month (must be between 1 and 28, enter multiple days separated by commas like this: 1, 15)")]
        public virtual string DaysOfMonth { get; set; }
        [DataField, NiceName("null")]
        public string RecurType { get; set; }

        [DataField, NiceName("In Honor Of")]
        public string InHonorOf { get; set; }
        [DataField, NiceName("In Memory Of")]
        public string InMemoryOf { get; set; }

        /// <summary>
        /// The values used in this view are "PayNow", "LogPastDonation", "Future",
        /// "OnlineInstallments" and "PaySomeNowAndInstallmentsOffline". Each one selects a detail
        /// panel in MainForm and, in SAVE, a confirmation message (none for LogPastDonation).
        /// Pledge Recur Calcs echoes it back unchanged.
        /// </summary>
        [DataField]
        public string GiveOncePaymentScheduleChoice { get; set; }
        /// <summary>
        /// MainForm's data awareness treats this as the text "True" or "False". SAVE compares it
        /// with true.ToString(), which is "True", and refuses a Recur gift whose value is null or
        /// empty.
        /// </summary>
        [DataField]
        public string RecurGiftPaymentScheduleChoice { get; set; }

        /// <summary>
        /// This is shown only in MainForm's "Pay in Full on a Future Date" panel, which is
        /// data-aware of the Future choice.
        /// </summary>
        [DataField, ManagedDate, NiceName("Future date to bill")]
        public string FuturePayDate { get; set; }
        [DataField, NiceName("Pay this amount now")]
        public decimal? ImmediateAmount { get; set; }

        /// <summary>
        /// The payment subviews bind this through WithPropertyName("PaymentOptions"). SAVE reads
        /// OfflinePaymentType from it and writes check and cash fields on the Recur-automatic and
        /// OnlineInstallments paths, so it must be present there.
        /// </summary>
        [DataField]
        public PaymentOptionsShape PaymentOptions { get; set; }
       
        /// <summary>
        /// This is required by attribute. Both branches of the installment calculation return null,
        /// leaving the schedule text as it was, until it has a value.
        /// </summary>
        [ DataField, NiceName("Start of Pledge Payments"), IsRequired]
        public DateTime? PledgeStartDate { get; set; }
        /// <summary>
        /// The getter returns "Periodic" and the setter discards its input, so reading this
        /// property always gives Periodic. Pledge Recur Calcs instead reads the posted value and
        /// falls back to "Periodic" only when it is absent. MainForm's radio group omits the
        /// "Simple" item.
        /// </summary>
        [ DataField, NiceName("How would you like to schedule the installments?"), PledgeScheduleTypePickList]
        public string PledgeScheduleType { get { return "Periodic"; } set { } }
        /// <summary>
        /// The DaysOfMonth branch of Pledge Recur Calcs parses this comma-separated text. Repeated
        /// or unparseable entries are dropped without an error.
        /// </summary>
        [ DataField, NiceName("Pay Monthly on these days of the month (enter separated by commas: 1, 15)")]
        public string PledgeDaysOfMonth { get; set; }
        /// <summary>
        /// With PledgeEveryInterval, PledgeForCount and PledgeForInterval, this feeds the periodic
        /// schedule. When values are absent the calculation uses every 1 "MONTH" for 2 "YEAR", and
        /// it raises counts below 1 to 1.
        /// </summary>
        [DataField]
        public int PledgeEveryCount { get; set; }
        [DataField, PledgeIntervalsPickList]
        public string PledgeEveryInterval { get; set; }
        [DataField]
        public int PledgeForCount { get; set; }
        [DataField, PledgeIntervalsPickList]
        public string PledgeForInterval { get; set; }
        /// <summary>
        /// This counts only when GiveOncePaymentScheduleChoice is
        /// "PaySomeNowAndInstallmentsOffline" and MakeInitialPayment is true. It is then subtracted
        /// from OneTimeAmount before the remainder is divided across installments.
        /// </summary>
        [DataField]
        public decimal? PledgeInitialPaymentAmount { get; set; }
        /// <summary>
        /// Pledge Recur Calcs returns this and PledgeTotalPayments as formatted strings for
        /// PledgePaymentTemplate, for example "100.00" and "10". When the occurrence generator
        /// throws, they come back as "" and "Error".
        /// </summary>
        [DataField]
        public decimal PledgeIntervalAmount { get; set; }
        [DataField]
        public int PledgeTotalPayments { get; set; }

        /*Campaign Management Stuff*/
        [DataField, NiceName("Donation Template"), PicklistField(Mode = PicklistMode.QueryList, PicklistName = typeof(DonationTemplate.DonationTemplatePickList))]
        public Guid? DonationTemplateID { get; set; }
        /// <summary>
        /// The fund, appeal and campaign picklists all query with DonationCampaignID as their
        /// dynamic property. Choosing a donation template sets all three from that template.
        /// </summary>
        [DataField, NiceName("Fund"), PicklistField(Mode = PicklistMode.QueryList, PicklistName = typeof(Fund.FundPickList), DynamicPropertyName = "DonationCampaignID")]
        public Guid? FundID { get; set; }
        [DataField, NiceName("Appeal"), PicklistField(Mode = PicklistMode.QueryList, PicklistName = typeof(DonationAppeal.DonationAppealPickList), DynamicPropertyName = "DonationCampaignID")]
        public Guid? DonationAppealID { get; set; }
        [DataField, NiceName("Campaign"), PicklistField(Mode = PicklistMode.QueryList, PicklistName = typeof(DonationCampaign.DonationCampaignPickList), DynamicPropertyName = "DonationCampaignID")]
        public Guid? DonationCampaignID { get; set; }

        /// <summary>
        /// The level radio groups are data-aware of this being "true". The custom-amount fieldsets
        /// are data-aware of DonationTemplateGivingLevelID being Guid.Empty, which
        /// GetGivingLevelAmount also treats as no level.
        /// </summary>
        [DataField]
        public bool ShowGivingLevels { get; set; }
        [DataField]
        public List<DonationTemplateGivingLevel.Full> GivingLevels { get; set; }
        [DataField]
        public Guid? DonationTemplateGivingLevelID { get; set; }
        /// <summary>
        /// The AttachMatchingGift link fills this through its results mapping from DonationID. The
        /// Gift Matching fieldset shows the attach controls while this equals "null", and shows
        /// GiftMatchingDescription once it does not.
        /// </summary>
        [DataField]
        public Guid? UseMatchingGiftDonationID { get; set; }
        [DataField, NiceName("Enter name of entity that will match this gift")]
        public string GiftMatchingName { get; set; }

        [DataField, NiceName("Send Initial Thank You")]
        public bool SendInitialThankYou { get; set; }
        [DataField, NiceName("Send Year-End Thank You")]
        public bool SendYearEndThankYou { get; set; }
        [DataField, NiceName("Send Pledge Completed Thank You")]
        public bool SendPledgeCompleteThankYou { get; set; }
        [DataField, NiceName("Send Recurring Gift Thank You")]
        public bool SendRecurringGiftThankYou { get; set; }
        /// <summary>
        /// This is an edit-list picklist with type-ahead turned off and new entries not allowed.
        /// Its display text comes from SolicitorPersonTitle through the ForeignKey and
        /// JITDisplayPropertyName settings.
        /// </summary>
        [DataField, NiceName("Solicited By Person")]
        [ForeignKey(typeof(Person), null, "SolicitorPersonTitle", "SolicitorPerson")]
        [PicklistField(PicklistName = typeof(Person.PersonPickList), Mode = PicklistMode.EditList, AllowNew = false, JITDisplayPropertyName = "SolicitorPersonTitle", TurnOffTypeAhead=true)]
        public Guid? SolicitorPersonID { get; set; }
        [DataField, NiceName("Solicitor Person Name")]
        public string SolicitorPersonTitle { get; set; }
        [DataField, NiceName("Note")]
        public string Note { get; set; }
        [DataField, NiceName("Donor's Note")]
        public string DonorsNote { get; set; }
        [DataField, NiceName("Personalized Note")]
        public string PersonalizedNote { get; set; }

        /// <summary>
        /// The collapsed Value Received fieldset in MainForm holds this field together with its
        /// date and description. The money field there does not allow negative values.
        /// </summary>
        [DataField, IsMoney, NiceName("Value Received")]
        public decimal? ValueReceived { get; set; }
        [DataField, ManagedDate, NiceName("Value Received Date")]
        public string ValueReceivedDate { get; set; }
        [DataField, NiceName("Value Received Description")]
        public string ValueReceivedDescription { get; set; }

        /// <summary>
        /// An in-kind gift keeps its description (required in MainForm) and two optional valuations
        /// in these fields, while its final value goes into Amount. Pledge Recur Calcs turns off
        /// both payment panels for InKind.
        /// </summary>
        [DataField, NiceName("Description of In-Kind Gift"), IsTextArea]
        public string InKindDescription { get; set; }
        [DataField, NiceName("Donor's perceived value of this Gift")]
        public decimal? InKindPerceivedValue { get; set; }
        [DataField, NiceName("Fair market value")]
        public decimal? InKindFairMarketValue { get; set; }
        #endregion
        #region Templates
        /// <summary>
        /// The ParentID and DonorProfileID reactions refresh this through TemplateRefreshes. It
        /// renders nothing while DonorProfileSelectionMessage is empty.
        /// </summary>
        [TemplateField]
        public string DonorProfileMessageTemplate { get { return "{{#notEmpty DonorProfileSelectionMessage}}<p>{{DonorProfileSelectionMessage}}</p>{{/notEmpty}}"; } }
        /// <summary>
        /// Pledge Recur Calcs refreshes this template. Suppose PledgeTotalPayments is "10",
        /// PledgeIntervalAmount is "100.00" and SpecialMessage starts with "&lt;br/&gt;Schedule
        /// remaining". The template then reads "10 payments of $100.00" followed by that line.
        /// SpecialMessage is not a property of this view and arrives only in the reaction result.
        /// </summary>
        [TemplateField]
        public string PledgePaymentTemplate { get { return "<div class=\"form-group\"><div class=\"x-form-item-label\"><p class=\"darker tw-installment-schedule-description\"><b>{{PledgeTotalPayments}}</b> payments of <b>${{PledgeIntervalAmount}}</b>{{SpecialMessage}}</p></div></div>"; } }
        /// <summary>
        /// Both Payment Information fieldsets in MainForm use this and the next template by value.
        /// The gift note is data-aware of GiveOption Recur, and the pledge note of the
        /// OnlineInstallments choice.
        /// </summary>
        [TemplateField]
        public string ARBGiftMessageTemplate { get { return "<div class=\"tw-arb-message\">NOTE: Recurring Gifts will not charge the card or account immediately.</div>"; } }
        [TemplateField]
        public string ARBPledgeMessageTemplate { get { return "<div class=\"tw-arb-message\">NOTE: Online Pledge installment payments will not charge the card or account immediately.</div>"; } }

        /// <summary>
        /// DonorProfileInfoForm renders this. The notEmpty DonorProfileID block keeps the whole
        /// donor section empty until a profile is chosen.
        /// </summary>
        [TemplateField]
        public string LoggedInDonorInformationTemplate { get {
                return @"{{#notEmpty DonorProfileID}}
                            <h5><span style=""font-weight:bold;"">{{DonorProfileTitle}}</span></h5>
                            <h5>Mailing Address</h5>
                                <p>{{ActualAddressTitle}}</p>
                            <div class=""row"">
                                <div class=""col-sm-6"">
                                    <h5>Phone Number</h5>
                                        <p>{{ActualPhoneNumberTitle}}</p>
                                </div>
                                <div class=""col-sm-6"">
                                    <h5>Email Address</h5>
                                        <p>{{ActualEmailAddressTitle}}</p>
                                </div>
                            </div>
                        {{/notEmpty}}
                        "; } }
        /// <summary>
        /// DonorProfileInfoReadOnlyCondensedForm renders this condensed variant, which the two
        /// recur-payment forms embed. It has the same DonorProfileID guard.
        /// </summary>
        [TemplateField]
        public string LoggedInDonorInformationCondensedTemplate
        {
            get
            {
                return @"{{#notEmpty DonorProfileID}}
                            <h3>Donor Information</h3>
                            Donor Profile:
                            {{DonorProfileTitle}}</br>
                            {{ActualAddressTitle}}</br>
                            Phone Number: {{ActualPhoneNumberTitle}}</br>
                            Email Address: {{ActualEmailAddressTitle}}</br>
                        {{/notEmpty}}
                        ";
            }
        }
        #endregion

        #region New From Recur
        /// <summary>
        /// This is the layout of the NewPastFromRecur state, which attributes a past payment to a
        /// recurring gift. It asks for a date and an amount, shows the payment options and the
        /// donor profile, and saves through the SavePastRecur toolbar action.
        /// </summary>
        public LayoutConfiguration NewPastFromRecurForm
        {
            get
            {
                // The payment subview uses the PaymentOptionsOfflineOnlyNoFieldsetForm layout
                // here, where RecurEnterNextPaymentForm uses PAYMENTOPTIONSNOFIELDSETFORM. The
                // item list is combined with UnifiedPaymentItemsView.ReadOnlyCondensed().Items
                // through AddTo and then materialised with ToList.
                return new FormConfiguration()
                {
                    LayoutCommand = "NewPastFromRecurForm",
                    DataFields = new List<string>
                {
                     "DonationID", "DonorProfileID", "ParentID", "ParentTitle", "ParentSystemClassID", "DonationTemplateID", "DonorProfileTitle", "MetaDataGroupID",
                            "GivingName", "DonateAnonymously",
                            "AddressLine1", "CountryCode", "City", "Region", "PostalCode", "PhoneNumberText", "EmailAddressText",
                            "Amount", "OneTimeAmount", "RecurEveryInterval", "RecurEveryCount", "DaysOfMonth", "RecurType", "GiveOption",
                            "InHonorOf", "InMemoryOf",
                            "GiveOncePaymentScheduleChoice", "RecurGiftPaymentScheduleChoice", "FuturePayDate", "ImmediateAmount", "PaymentOptions",
                            "PledgeEveryCount", "PledgeEveryInterval", "PledgeForCount", "PledgeForInterval", "PledgeTotalPayments", "PledgeIntervalAmount", 
                            "PledgeStartDate", "StartDate", "PledgeInitialPaymentAmount", "PledgeDaysOfMonth",
                            /*Campaign Management Stuff*/
                            "DonorProfiles", "ShowFAC", "ShowFund", "FundID", "ShowCampaign", "DonationAppealID", "ShowAppeal", "DonationCampaignID", "DonationCampaignTitle", "ShowGivingLevels", "GivingLevels", "DonationTemplateGivingLevelID",
                            /*Giving Controls*/
                            "PledgeScheduleType",
                            /*Donor Profiles*/
                            "MoreDonorProfiles", "DonorProfiles",
                            /*Donation Templates*/
                            "SendInitialThankYou","SendYearEndThankYou","SendPledgeCompleteThankYou","SendRecurringGiftThankYou","SolicitorPersonID","Note", "DonorsNote", "PersonalizedNote","UseMatchingGiftDonationID",
                            "InKindDescription", "InKindPerceivedValue", "InKindFairMarketValue", "MakeInitialPayment", "ShowPaymentInfo", "GiftMatchingStatus", "GiftMatchingDescription", "OverrideDonatedOnDate", "DonorProfileSelectionMessage", "PastPayDate",
                            /*This is a flag to show that the currency being used changed*/
                            "PleaseRefreshThePaymentOptions",
                            "DonationRecurTemplateID","ShowAutoRecurPaymentInfo","DonationTemplateTitle","FundTitle","DonationAppealTitle",
                            "PastPaymentDate","SolicitorPersonTitle"
                },
                    ListenForDataChanges = true,
                    Label = LabelConfiguration.TextOnly("Attribute Past Gift To Subscription"),
                    TopToolbar = new List<ToolbarItemConfiguration> {
                        ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("SavePastRecur")
                    },
                    Items = new List<LayoutFieldConfiguration>{
                    //Donation Amount
                    new FieldSetConfiguration {
                        // OneTimeAmount appears only as reference text through the money helper.
                        // The Amount money field, which SavePastRecur requires and saves, is what
                        // the user enters, and it does not accept negative values.
                        Label = LabelConfiguration.TextOnly("Payment Information"),CssClass= "tw-subfieldset-spacer",
                        Items = new List<LayoutFieldConfiguration> { 
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration> { 
                        new FieldSetConfiguration {
                            CssClass= "tw-subfieldset-level1",
                            Items = new List<LayoutFieldConfiguration>{
                                FieldConfiguration.Auto("PastPayDate"),
                                FieldConfiguration.TemplateField("Standard Installment Amount (for reference): {{money OneTimeAmount}}"),
                                FieldConfiguration.MoneyField("Amount", "Amount<span class='tw-required-star'>*</span>", new MoneyFieldConfiguration {
                                AllowNegative = false
                                })
                            }
                        }})
                    }},
                    //Payment Information
                    new FieldSetConfiguration {
                        Label = LabelConfiguration.TextOnly("Payment Information"), Items = new System.Collections.Generic.List<LayoutFieldConfiguration> { 
                        SubviewConfiguration.Simple(null,typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONSWITHOPTIONADJUST", "PaymentOptionsOfflineOnlyNoFieldsetForm")
                        .WithPropertyName("PaymentOptions").WithDataAwareness(new DataAwareChangeConfiguration {
                              PropertyName = "PleaseRefreshThePaymentOptions", Type = DataAwareChangeTypeEnum.Greedy
                        })
                    }, DataAwareness = new DataAwareChangeConfiguration {
                        PropertyName = "ShowPaymentInfo", Value=true, Type= DataAwareChangeTypeEnum.Equal
                    } },
                    //Donor Profile
                    SubviewConfiguration.Simple(null, typeof(DonationAdminNewView), "DonorProfileInfoReadOnlyCondensed").WithDataAwareness(new DataAwareChangeConfiguration {
                          PropertyName = "DonorProfileID", Type = DataAwareChangeTypeEnum.Greedy
                    }),
                    /* Anomynously */
                    FieldConfiguration.Auto("DonateAnonymously")
                }.AddTo(UnifiedPaymentItemsView.ReadOnlyCondensed().Items).ToList()
                };
            }
        }
        /// <summary>
        /// This is the layout of RecurEnterNextPayment. Its structure matches NewPastFromRecurForm,
        /// but the reference label reads "Scheduled Amount" and the toolbar holds only Close, with
        /// no save action.
        /// </summary>
        public LayoutConfiguration RecurEnterNextPaymentForm
        {
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "RecurEnterNextPaymentForm",
                    DataFields = new List<string>
                    {
                            "DonationID", "DonorProfileID", "ParentID", "ParentTitle", "ParentSystemClassID", "DonationTemplateID", "DonorProfileTitle", "MetaDataGroupID",
                            "GivingName", "DonateAnonymously",
                            "AddressLine1", "CountryCode", "City", "Region", "PostalCode", "PhoneNumberText", "EmailAddressText",
                            "Amount", "OneTimeAmount", "RecurEveryInterval", "RecurEveryCount", "DaysOfMonth", "RecurType", "GiveOption",
                            "InHonorOf", "InMemoryOf",
                            "GiveOncePaymentScheduleChoice", "RecurGiftPaymentScheduleChoice", "FuturePayDate", "ImmediateAmount", "PaymentOptions",
                            "PledgeEveryCount", "PledgeEveryInterval", "PledgeForCount", "PledgeForInterval", "PledgeTotalPayments", "PledgeIntervalAmount", 
                            "PledgeStartDate", "StartDate", "PledgeInitialPaymentAmount", "PledgeDaysOfMonth",
                            /*Campaign Management Stuff*/
                            "DonorProfiles", "ShowFAC", "ShowFund", "FundID", "ShowCampaign", "DonationAppealID", "ShowAppeal", "DonationCampaignID", "DonationCampaignTitle", "ShowGivingLevels", "GivingLevels", "DonationTemplateGivingLevelID",
                            /*Giving Controls*/
                            "PledgeScheduleType",
                            /*Donor Profiles*/
                            "MoreDonorProfiles", "DonorProfiles",
                            /*Donation Templates*/
                            "SendInitialThankYou","SendYearEndThankYou","SendPledgeCompleteThankYou","SendRecurringGiftThankYou","SolicitorPersonID","Note", "DonorsNote", "PersonalizedNote","UseMatchingGiftDonationID",
                            "InKindDescription", "InKindPerceivedValue", "InKindFairMarketValue", "MakeInitialPayment", "ShowPaymentInfo", "GiftMatchingStatus", "GiftMatchingDescription", "OverrideDonatedOnDate", "DonorProfileSelectionMessage", "PastPayDate",
                            /*This is a flag to show that the currency being used changed*/
                            "PleaseRefreshThePaymentOptions",
                            "DonationRecurTemplateID","ShowAutoRecurPaymentInfo","DonationTemplateTitle","FundTitle","DonationAppealTitle",
                            "PastPaymentDate"
                    },
                    ListenForDataChanges = true,
                    Label = LabelConfiguration.TextOnly("Attribute Past Gift To Subscription"),
                    TopToolbar = new List<ToolbarItemConfiguration> {
                        ToolbarItemConfiguration.Action("Close")
                    },
                    Items = new List<LayoutFieldConfiguration>{
                        //Donation Amount
                        new FieldSetConfiguration {
                            // Here the Amount label has no required star, unlike the past-gift
                            // form. The rest of the block is the same date, reference-amount and
                            // amount layout.
                            Label = LabelConfiguration.TextOnly("Payment Information"),CssClass= "tw-subfieldset-spacer",
                            Items = new List<LayoutFieldConfiguration> { 
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration> { 
                            new FieldSetConfiguration {
                                CssClass= "tw-subfieldset-level1",
                                Items = new List<LayoutFieldConfiguration>{
                                    FieldConfiguration.Auto("PastPayDate"),
                                    FieldConfiguration.TemplateField("Scheduled Amount (for reference): {{money OneTimeAmount}}"),
                                    FieldConfiguration.MoneyField("Amount", "Amount", new MoneyFieldConfiguration {
                                    AllowNegative = false
                                    })
                                }
                            }})
                        }},
                        //Payment Information
                        new FieldSetConfiguration {
                            Label = LabelConfiguration.TextOnly("Payment Information"), Items = new System.Collections.Generic.List<LayoutFieldConfiguration> { 
                            SubviewConfiguration.Simple(null,typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONSWITHOPTIONADJUST", "PAYMENTOPTIONSNOFIELDSETFORM")
                            .WithPropertyName("PaymentOptions").WithDataAwareness(new DataAwareChangeConfiguration {
                                  PropertyName = "PleaseRefreshThePaymentOptions", Type = DataAwareChangeTypeEnum.Greedy
                            })
                        }, DataAwareness = new DataAwareChangeConfiguration {
                            PropertyName = "ShowPaymentInfo", Value=true, Type= DataAwareChangeTypeEnum.Equal
                        } },
                        //Donor Profile
                        SubviewConfiguration.Simple(null, typeof(DonationAdminNewView), "DonorProfileInfoReadOnlyCondensed").WithDataAwareness(new DataAwareChangeConfiguration {
                              PropertyName = "DonorProfileID", Type = DataAwareChangeTypeEnum.Greedy
                        }),
                        //Anomynously 
                        FieldConfiguration.Auto("DonateAnonymously")
                    }.AddTo(UnifiedPaymentItemsView.ReadOnlyCondensed().Items).ToList()
            };
            }
        }
        #endregion
		#region State Configurations
        /// <summary>
        /// SAVE switches to this state on success. SAVE adds ParentID, ParentSystemClassID and
        /// DonorProfileID to its result data and lists DonationID and DonationRecurTemplateID in
        /// ApplyParametersOnReturn, which covers the five keys read here. COMPLETEFORM then shows
        /// buttons and a summary according to which ids are null.
        /// </summary>
        public StateConfiguration Complete
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "COMPLETE",
                    LayoutCommand = "COMPLETEFORM",
                    Method = MethodConfiguration.LambdaMethod(delegate (ParameterDictionary p)
                    {
                        var donationId = p.GetValueOr<Guid?>("DonationID", null);
                        var donationRecurTemplateID = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                        
                        // Nulling DonationID makes COMPLETEFORM hide the SMALLSUMMARY subview and
                        // the Go to Donation button, which are data-aware of DonationID not being
                        // "null". Go to Recurring Gift stays available.
                        if (donationRecurTemplateID != null)
                        {
                            //Purposely setting to null so that we can have it get picked up on the actual closing of the panel.
                            donationId = null;
                        }
                        
                        // The anonymous object's property names must match COMPLETEFORM's
                        // DataFields so that each value lands in its field.
                        return new
                        {
                            DonationID = donationId,
                                DonationRecurTemplateID = donationRecurTemplateID,
                            DonorProfileID = p.GetValueOr<Guid?>("DonorProfileID", null),
                                ParentID = p.GetValueOr<Guid?>("ParentID", null),
                                ParentSystemClassID = p.GetValueOr<int?>("ParentSystemClassID", null),
                        };
                    })
                };
            }
        }
        /// <summary>
        /// Wipe the screen back... fresh form please. Is called when the 'X' is pressed when panel is a 'New Donation'
        /// </summary>
        public StateConfiguration MainEmpty
        {
            get
            {
                // Main returns a new configuration on every read, so editing this copy leaves Main
                // untouched. LayoutCommand stays "MAINFORM" and the ADD security check is
                // inherited.
                var stateConfig = Main;
                stateConfig.Command ="MAINEMPTY";
                // The original method is captured before Method is replaced. If the delegate read
                // stateConfig.Method instead, it would find the wrapper and call itself.
                var mainMethod = stateConfig.Method;
                // Passing null in place of p keeps every parameter sent with the request away from
                // Main's method. AnotherForNone, which launches this command, also ignores all
                // parameters through "*".
                stateConfig.Method = MethodConfiguration.LambdaMethod(delegate (ParameterDictionary p)
                {
                    //Just tell the main to initialize the acquired method... no need to worry about any parameterDictionary stuff. Don't want it.
                    return mainMethod.Invoke(null);
                });
                return stateConfig;
            }
        }

        /// <summary>
        /// This state feeds MainForm's PROFILEMEMBERS quick-add subview, which reloads greedily
        /// when DonorProfileID changes. Given a profile, it finds the profile's primary member and,
        /// when that member is a person, offers that person's related people who are not yet in the
        /// profile.
        /// </summary>
        public StateConfiguration ProfileMembers
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "PROFILEMEMBERS",
                    LayoutCommand = "PROFILEMEMBERSFORM",
                    Method = MethodConfiguration.LambdaMethod(delegate(ParameterDictionary p){
                        var donorProfileId = p.GetValueOr<Guid?>("DonorProfileID", null);
                        if(donorProfileId.HasValue){
                            // The ?. operator turns a null result into a null list, and the next
                            // check treats a null list the same as an empty one.
                            var joins = DonorProfileJoin.App.GetByDonorProfileID(donorProfileId.Value)?.PagedData;
                            if(joins != null && joins.Count > 0){
                                // The join marked Default is preferred, with the first join as the
                                // fallback, so a join is found whenever the list has entries.
                                var join = joins.Where(x => x.Default).FirstOrDefault() ?? joins.FirstOrDefault();
                                // Only a person parent has relationships to offer. For any other
                                // class the method falls through to the HasMembers false result.
                                if(join.ParentSystemClassID == new Person().GetSystemClassId()){
                                    var people = PersonJoin.App.GetListBothSides(join.ParentID, false)?.PagedData;
                                    if(people != null){
                                        // Relatives whose OtherPersonID already matches the
                                        // ParentID of any profile join are dropped. Each remaining
                                        // entry is copied with its title suffixed, so a relative
                                        // titled X with relation type Y appears as "X (Y)".
                                        people = people.Where(x => joins.Where(j => j.ParentID == x.OtherPersonID).Count() == 0).Select(x => new PersonJoin.Full(x)
                                        { OtherPersonTitle = $"{x.OtherPersonTitle} ({x.RelativeTypeTitle})"}).ToList();
                                    }
                                    // HasMembers is false for a null or empty list, and that hides
                                    // both the heading and the checkbox group in
                                    // ProfileMembersForm.
                                    return new
                                    {
                                        PossibleMembers = people,
                                        HasMembers = (people != null && people.Count > 0)
                                    };
                                }

                            }
                        }
                        // This covers no profile id, no joins and a non-person primary member. It
                        // returns HasMembers alone, without PossibleMembers.
                        return new
                        {
                            HasMembers = false
                        };
                    })
                };
            }
        }

        /// <summary>
        /// Used to initialize an empty Donation panel, and the inline panel that gets spit out on single donor view.
        /// </summary>
        public StateConfiguration Main
        {
            // This state is secured by the Donation ADD permission. It builds the starting shape
            // from an optional ParentID, ParentSystemClassID and DonorProfileID, so the same state
            // opens a blank form or one already tied to a donor, as AnotherForDonor does with
            // layout MAINFORMFORALREADY.
            get
            {
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    SecureWith = new ViewSecurity(typeof(Donation), "ADD"),
                    Method = MethodConfiguration.LambdaMethod(delegate (ParameterDictionary p)
                    {
                        var parentId = p.GetValueOr<Guid?>("ParentID", null);
                        var parentSystemClassId = p.GetValueOr<int?>("ParentSystemClassID", null);
                        var donorProfileID = p.GetValueOr<Guid?>("DonorProfileID", null);
                        var val = Donation.App.GetNewAdminDonationShape(parentId, parentSystemClassId, donorProfileID);
                        // GiveOption is applied only when it is not empty. A caller can preselect
                        // Once, Recur or InKind, and otherwise the value chosen by
                        // GetNewAdminDonationShape stands.
                        var giveOption = p.GetValueOr<string>("GiveOption", null);
                        if (!string.IsNullOrEmpty(giveOption))
                            val.GiveOption = giveOption;
                        return val;
                    })
                };
            }
        }

        /// <summary>
        /// This opens MAINFORM with the shape from Donation.App.GetNewAdminDonationShapeFromRecur.
        /// MethodInvoke names that method by string, so renaming the method breaks this state at
        /// run time rather than at compile time.
        /// </summary>
        public StateConfiguration NewFromRecur
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NEWFROMRECUR",
                    LayoutCommand = "MAINFORM",
                    SecureWith = new ViewSecurity(typeof(Donation), "ADD"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetNewAdminDonationShapeFromRecur")
                };
            }
        }

        /// <summary>
        /// This loads NewPastFromRecurForm from GetNewAdminDonationShapeFromRecurForPast, which is
        /// also named by string. The command is written in mixed case, unlike most commands in this
        /// view.
        /// </summary>
        public StateConfiguration NewPastFromRecur
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "NewPastFromRecur",
                    LayoutCommand = "NewPastFromRecurForm",
                    SecureWith = new ViewSecurity(typeof(Donation), "ADD"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetNewAdminDonationShapeFromRecurForPast")
                };
            }
        }
        /// <summary>
        /// This state builds its shape directly from a recurring-gift template instead of calling a
        /// Donation.App shape method. A missing DonationRecurTemplateID throws before any lookup.
        /// </summary>
        public StateConfiguration RecurEnterNextPayment
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "RecurEnterNextPayment",
                    LayoutCommand = "RecurEnterNextPaymentForm",
                    SecureWith = new ViewSecurity(typeof(Donation), "ADD"),
                    Method = MethodConfiguration.LambdaMethod(delegate (ParameterDictionary p)
                    {
                        var donationRecurTemplateId = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                        
                        if (!donationRecurTemplateId.HasValue)
                            throw new Exception("No donation recur template found");
                        
                        // The id must resolve to an existing template, because the code reads the
                        // template's members directly.
                        var target = DonationRecurTemplate.App.Get(donationRecurTemplateId.Value);

                        // The constructor takes the template's profile, parent and class.
                        // Afterwards the scheduled amount is copied into OneTimeAmount, where the
                        // form shows it as reference text, along with the dedication and note
                        // texts.
                        AdminDonationShape shape = new AdminDonationShape(target.DonorProfileID, target.ParentID, target.ParentSystemClassID);

                        shape.OneTimeAmount = target.Amount;
                        shape.InMemoryOf = target.InMemoryOf;
                        shape.InHonorOf = target.InHonorOf;
                        shape.Note = target.Note;
                        shape.DonorsNote = target.DonorsNote;
                        shape.PersonalizedNote = target.PersonalizedNote;

                        // Each linked template, campaign, appeal and fund is looked up only when
                        // its id is set, and only its Title is copied. These feed the *Title
                        // entries in the form's DataFields.
                        if(target.DonationTemplateID.HasValue)
                            shape.DonationTemplateTitle = DonationTemplate.App.Get(target.DonationTemplateID.Value).Title;

                        if(target.DonationCampaignID.HasValue)
                            shape.DonationCampaignTitle = DonationCampaign.App.Get(target.DonationCampaignID.Value).Title;

                        if(target.DonationAppealID.HasValue)
                            shape.DonationAppealTitle = DonationAppeal.App.Get(target.DonationAppealID.Value).Title;

                        if(target.FundID.HasValue)
                            shape.FundTitle = Fund.App.Get(target.FundID.Value).Title;

                        return shape;
                    })
                };
            }
        }


        /// <summary>
        /// This is the subview state behind MainForm's donor block. DonorProfile.App.GetFull, named
        /// by string, loads the profile, and OperatingOnTypes lists the profile, join, address,
        /// phone and email types this state works with.
        /// </summary>
        public StateConfiguration DonorProfileInfo
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "DONORPROFILEINFO",
                    LayoutCommand = "DONORPROFILEINFOFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "GetFull"),
                    OperatingOnTypes = new List<Type> { typeof(DonorProfile), typeof(DonorProfileJoin), typeof(Address), typeof(AddressJoin), typeof(PhoneNumber), typeof(PhoneNumberJoin), typeof(EmailAddress)}
                };
            }
        }

        /// <summary>
        /// This loads the same data as DonorProfileInfo but pairs it with the condensed read-only
        /// layout used in the two recur-payment forms.
        /// </summary>
        public StateConfiguration DonorProfileInfoReadOnlyCondensed
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "DonorProfileInfoReadOnlyCondensed",
                    LayoutCommand = "DonorProfileInfoReadOnlyCondensedForm",
                    Method = MethodConfiguration.MethodInvoke(typeof(DonorProfile.App), "GetFull"),
                    OperatingOnTypes = new List<Type> { typeof(DonorProfile), typeof(DonorProfileJoin), typeof(Address), typeof(AddressJoin), typeof(PhoneNumber), typeof(PhoneNumberJoin), typeof(EmailAddress) }
                };
            }
        }

        /// <summary>
        /// used to initialize a donation panel from a matching gift. 
        /// </summary>
        public StateConfiguration NewMatchingGiftFor
        {
            get
            {
                // This starts from a fresh Main configuration and keeps its ADD security, then
                // swaps the command, layout and method. val has to be captured before Method is
                // replaced so that the wrapper calls Main's original method.
                var stateConfig = Main;
                var val = stateConfig.Method;
                stateConfig.Command = "NEWMATCHINGGIFTFOR";
                stateConfig.LayoutCommand = "NEWMATCHINGGIFTFORFORM";
                stateConfig.Method = MethodConfiguration.LambdaMethod(delegate(ParameterDictionary p) {
                    // Here the incoming DonationID names the donation being matched, not the new
                    // gift, so it is moved to TargetDonationID.
                    var targetDonationID = p.GetValueOr<Guid?>("DonationID", null);
                    // Main's method still receives the full p, so ParentID, ParentSystemClassID,
                    // DonorProfileID and GiveOption can preset the new gift exactly as they do for
                    // MAIN.
                    var shape = val.Invoke(p) as AdminDonationShape;
                    // The shape is wrapped in a ParameterDictionary so that the extra
                    // TargetDonationID key can travel with the shape's own values.
                    var d = new ParameterDictionary(shape);
                    d["TargetDonationID"] = targetDonationID;
                    return d;
                });
                return stateConfig;
            }
        }
        #endregion
        #region Action configurations
        /// <summary>
        /// This creates a single donation of type "Recur Gift" attributed to an existing recurring
        /// template for a payment made in the past. The checks run in a fixed order (profile,
        /// parent and class, date, amount, giving name, template), and each failure throws its own
        /// message before any donation object is built.
        /// </summary>
        public ActionConfiguration SavePastRecur
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SavePastRecur",
                    Label = LabelConfiguration.TextAndIcon("Save Past Recur Donation", "tw-icon-saveandclose"),
                    ResetDirty = true, Close = true, CausesDataChange = true, OperatingOnTypes = new List<Type> { typeof(Donation) },
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Method = MethodConfiguration.LambdaMethod(delegate (ParameterDictionary p)
                    {
                        var donorProfileID = p.GetValueOr<Guid?>("DonorProfileID", null);

                        if (!donorProfileID.HasValue) throw new Exception("Donor Profile Information Not Found");

                        var parentID = p.GetValueOr<Guid?>("ParentID", null);
                        var parentSystemClass = p.GetValueOr<int?>("ParentSystemClassID", null);

                        if (!parentID.HasValue || !parentSystemClass.HasValue) throw new Exception("Donation Parent (Person or Company) Not Found");

                        var payDate = p.GetValueOr<string>("PastPayDate", null);

                        if (string.IsNullOrEmpty(payDate)) throw new Exception("Past Donated Date Required");

                        // This is a string comparison against today's date rendered by
                        // ToProperString, so it depends on PastPayDate using that same sortable
                        // text form. It throws only when the date sorts after today, so a date
                        // equal to today passes.
                        if (string.Compare(payDate, DateTime.Now.Date.ToProperString()) > 0) throw new Exception("Date Entered is not a past date, please use a different method to enter a future donation");

                        // default(decimal?) is null, so a missing amount is caught by the next
                        // check. A zero amount is accepted.
                        var amount = p.GetValueOr<decimal?>("Amount", default(decimal?));

                        if (!amount.HasValue) throw new Exception("Please Enter an Amount for this payment");

                        var givingName = p.GetValueOr<string>("GivingName", null);

                        // Only null is refused here, so an empty giving name is saved as is.
                        if (givingName == null) throw new Exception("Giving Name not Found");

                        var donationRecurTemplateId = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);

                        if (!donationRecurTemplateId.HasValue) throw new Exception("No Recur Template Found");
                        
                        // The donation starts as the object NewWithDonorProfileID returns for the
                        // profile. Parent, type, date, template links and note fields are then
                        // overwritten from the posted values, and anything not set here keeps what
                        // that call gave it.
                        var obj = Donation.App.NewWithDonorProfileID(donorProfileID.Value);

                        obj.ParentID = parentID.Value;
                        obj.ParentSystemClassID = parentSystemClass.Value;
                        obj.DonationType = "Recur Gift";
                        obj.DonatedOn = payDate;
                        obj.DonationRecurTemplateID = new Guid?(donationRecurTemplateId.Value);
                        obj.DonationTemplateID = p.GetValueOr<Guid?>("DonationTemplateID", null);
                        obj.DonationCampaignID = p.GetValueOr<Guid?>("DonationCampaignID", null);
                        obj.DonationAppealID = p.GetValueOr<Guid?>("DonationAppealID", null);
                        obj.FundID = p.GetValueOr<Guid?>("FundID", null);
                        obj.SolicitorPersonID = p.GetValueOr<Guid?>("SolicitorPersonID", null);
                        obj.Amount = amount.Value;
                        obj.Note = p.GetValueOr<string>("Note", null);
                        obj.DonorsNote = p.GetValueOr<string>("DonorsNote", null);
                        obj.PersonalizedNote = p.GetValueOr<string>("PersonalizedNote", null);
                        obj.GivingName = givingName;
                        obj.InHonorOf = p.GetValueOr<string>("InHonorOf", null);
                        obj.InMemoryOf = p.GetValueOr<string>("InMemoryOf", null);
                        obj.MetaDataGroupID = p.GetValueOr<Guid?>("MetaDataGroupID", null);
                        obj.Anonymous = p.GetValueOr<bool>("DonateAnonymously", false);

                        // Update's result is returned unchanged, and no state switch follows. The
                        // action's Close and ResetDirty settings close the panel after a data
                        // change.
                        var results = Donation.App.Update(obj);
                        return results;
                    })
                };
            }
        }
        /// <summary>
        /// This saves the new donation through SAVE's own method and then links it to
        /// TargetDonationID as its match, all inside the using block of a read-committed
        /// transaction helper.
        /// </summary>
        public ActionConfiguration SaveNewMatchingGift
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVENEWMATCHINGGIFT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    ApplyParametersOnReturn = new List<string> { "GiftMatchingStatus", "UseUseMatchingGiftDonationID", "GiftMatchingDescription"},
                    ResetDirty = true,
                    Close = true,
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(Donation) },
                    Method = MethodConfiguration.LambdaMethod(delegate (ParameterDictionary p)
                    {
                        using (var x = TransactionHelper.NewReadCommitted())
                        {
                            var targetDonationID = p.GetValueOr<Guid?>("TargetDonationID", null);
                            // Save builds a new ActionConfiguration, so only its Method runs here,
                            // and SAVE's OnSuccessChangeToCommand and ApplyParametersOnReturn do
                            // not apply. SAVE's lambda returns a ValidationResultCollection on
                            // every path, which is what the cast expects.
                            var ret = Save.Method.Invoke(p) as ValidationResultCollection;
                            if (ret.WasSuccessful)
                            {
                                var pdx = ret.Data as ParameterDictionary;
                                // DonationID is read from the dictionary that SAVE returned as its
                                // data. TargetDonationID and the new id are then passed to
                                // MatchGifts in that order.
                                var donationId = pdx.GetValueOr<Guid?>("DonationID", null);

                                // The match result is merged into the save result, and the second
                                // WasSuccessful check decides whether the matching status fields
                                // are sent back.
                                ret += Donation.App.MatchGifts(targetDonationID.Value, donationId.Value);

                                if (ret.WasSuccessful)
                                {
                                    var m = Donation.App.Get(donationId.Value);

                                    // A fresh dictionary replaces SAVE's data, so only the three
                                    // keys in ApplyParametersOnReturn go back. For a new gift
                                    // whose giving name is X, the description reads "The new gift
                                    // by X was matched to this gift.".
                                    pdx = new ParameterDictionary();
                                    pdx["UseUseMatchingGiftDonationID"] = donationId.Value;
                                    pdx["GiftMatchingStatus"] = "Complete";
                                    pdx["GiftMatchingDescription"] = string.Format("The new gift by {0} was matched to this gift.", m.GivingName);
                                    ret.Data = pdx;
                                }
                            }
                            // x.Complete() runs only when both the save and the match succeeded.
                            // On any failure the using block ends without calling it.
                            if (ret.WasSuccessful)
                                x.Complete();
                            return ret;
                        }
                    })
                };
            }
        }

        /// <summary>
        /// This is the save action for MAINFORM and the forms derived from it. It copies the posted
        /// dictionary into an AdminDonationShape, normalises payment fields by give option, saves
        /// through SaveNewDonationFromShape, adds the chosen profile members, sets a message, and
        /// returns the ids the COMPLETE state reads.
        /// </summary>
        public ActionConfiguration Save
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SAVE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save Donation", "tw-icon-activate"),
                    ResetDirty = true, OperatingOnTypes = new List<Type> { typeof(Donation) },
                    CausesDataChange = true, ApplyParametersOnReturn=new List<string> {"DonationID","DonationRecurTemplateID" },
                    Method =
                    MethodConfiguration.LambdaMethod(delegate (ParameterDictionary p)
                    {
                        // ret starts as success and is later replaced by the save result. The
                        // Recur check below is the only failure this method produces itself.
                        ValidationResultCollection ret = ValidationResultCollection.Success;

                        //Copy the parameterDictionary over to an AdminDonationShape
                        //for now, and let this setting stuff all work.
                        AdminDonationShape dm = new AdminDonationShape();
                        // ApplyDictionary fills the shape from the posted values, and each
                        // statement that follows overrides a single field on it.
                        dm.ApplyDictionary(p);
                        var donationRecurTemplateId = p.GetValueOr<Guid?>("DonationRecurTemplateID", null);
                        // A posted DonationRecurTemplateID marks the shape as an actualized
                        // recurring gift. Without one, IsActualizedRecurGift keeps whatever
                        // ApplyDictionary set.
                        if (donationRecurTemplateId != null)
                            dm.IsActualizedRecurGift = true;
                        
                        if (!p.GetValueOr<bool>("MakeInitialPayment", false))
                        {
                            // new decimal() is 0, so when MakeInitialPayment is unchecked, any
                            // amount still sitting in the hidden initial-payment field is
                            // discarded.
                            dm.PledgeInitialPaymentAmount = new decimal();
                        }

                        // true.ToString() is "True", the value MainForm's data awareness uses for
                        // the "payment is identical" panel. Only Recur with that choice sets
                        // AutomaticExternalPayments. Every other combination clears it, including
                        // Once, InKind and a Recur gift with "False" or no choice.
                        if (dm.GiveOption == "Recur" && dm.RecurGiftPaymentScheduleChoice == true.ToString())
                        {
                            // On this path the check and cash detail fields get the fixed text
                            // "From Recur Template" instead of being left blank.
                            if (dm.PaymentOptions.OfflinePaymentType == "Check")
                            {
                                dm.PaymentOptions.CheckNumber = "From Recur Template";
                                dm.PaymentOptions.NameOnCheck = "From Recur Template";
                            }

                            if (dm.PaymentOptions.OfflinePaymentType == "Cash")
                            {
                                dm.PaymentOptions.GivenByName = "From Recur Template";
                                dm.PaymentOptions.TakenByName = "From Recur Template";
                            }
                            dm.AutomaticExternalPayments = true;
                        }
                        else
                        {
                            dm.AutomaticExternalPayments = false;
                        }

                        // A Recur gift with no payment choice stops here with a validation
                        // message, and nothing is saved. This check runs after the block above,
                        // which has already left AutomaticExternalPayments false for it.
                        if (dm.GiveOption == "Recur" && string.IsNullOrEmpty(dm.RecurGiftPaymentScheduleChoice))
                        {
                            ret.AddResult("", "Please make a selection in the Payment & Installation options");
                            return ret;
                        }
                        else
                        {
                            // A Once pledge with online installments gets "N/A" in the check and
                            // cash detail fields rather than the recur placeholder text.
                            if (dm.GiveOption == "Once" && dm.GiveOncePaymentScheduleChoice == "OnlineInstallments")
                            {
                                if (dm.PaymentOptions.OfflinePaymentType == "Check")
                                {
                                    dm.PaymentOptions.CheckNumber = "N/A";
                                    dm.PaymentOptions.NameOnCheck = "N/A";
                                }
                                if (dm.PaymentOptions.OfflinePaymentType == "Cash")
                                {
                                    dm.PaymentOptions.GivenByName = "N/A";
                                    dm.PaymentOptions.TakenByName = "N/A";
                                }
                            }
                            // The save result replaces ret. Profile members are added only after a
                            // successful save, and DonorProfileID.Value requires a chosen profile
                            // at that point. The whole posted dictionary is passed, so keys the
                            // shape does not carry still reach that call.
                            ret = Donation.App.SaveNewDonationFromShape(dm);
                            if (ret.WasSuccessful)
                                ret += DonorProfile.App.AddDonorProfileMembersForUI(dm.DonorProfileID.Value, p);

                            if (ret.WasSuccessful)
                            {
                                // The confirmation text depends on the path. For "LogPastDonation"
                                // and for InKind gifts no branch matches, so the message stays
                                // whatever SaveNewDonationFromShape set.
                                if (dm.GiveOption == "Once")
                                {
                                    switch (dm.GiveOncePaymentScheduleChoice)
                                    {
                                        case "PayNow":
                                            ret.Message = "A new gift donation was created and paid completely.";
                                            break;
                                        case "Future":
                                            // For a Future payment the wording depends on the
                                            // payment mode: with "AuthorizeNet" it says the pledge
                                            // will be billed automatically, and otherwise that
                                            // payment will be made at that date.
                                            if (dm.PaymentOptions.PaymentMode == "AuthorizeNet")
                                            {
                                                ret.Message = "A new pledge donation was created and will be billed automatically at a future date.";
                                            }
                                            else
                                            {
                                                ret.Message = "A new pledge donation was created with payment made at a future date.";
                                            }
                                            break;

                                        case "OnlineInstallments":

                                            ret.Message = "A new pledge donation was created which will be billed automatically according to its schedule.";
                                            break;

                                        case "PaySomeNowAndInstallmentsOffline":

                                            ret.Message = "A new pledge donation was created that will be paid offline.";
                                            break;
                                    }
                                }
                                else if (dm.GiveOption == "Recur")
                                {
                                    ret.Message = "A Recurring Gift was created. New Recur Gift Donations will not be created until the Recurring Gift gets billed.";
                                }
                            }

                            // The donor ids are added to the returned dictionary so that COMPLETE,
                            // reached through OnSuccessChangeToCommand, can read them. The type
                            // check skips this when the save returned no dictionary.
                            if (ret.WasSuccessful && ret.Data is ParameterDictionary)
                            {
                                ParameterDictionary _p = ret.Data as ParameterDictionary;
                                _p["ParentID"] = dm.ParentID;
                                _p["ParentSystemClassID"] = dm.ParentSystemClassID;
                                _p["DonorProfileID"] = dm.DonorProfileID;
                            }
                            return ret;
                        }
                    }),
                    OnSuccessChangeToCommand = "COMPLETE"
                };
            }
        }
        /// <summary>
        /// Every toolbar in this view refers to this action by the name "Close". The value comes
        /// from ActionLibrary.Close.
        /// </summary>
        public ActionConfiguration Close {
            get
            {
                return ActionLibrary.Close("Close", "Cancel");
            }
        }
        #endregion
        #region Viewlinks

        /// <summary>
        /// The Gift Matching "Attach" button opens this as an inline slide of
        /// DonationGiftMatchingView's ATTACH command. Its ParameterMap pairs DonationID with
        /// UseMatchingGiftDonationID, the field that switches that fieldset from the attach
        /// controls to the description.
        /// </summary>
        public ViewLinkConfiguration AttachMatchingGift
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationGiftMatchingView),
                    Command = "ATTACH",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.InlineSlide,
                    ResultsMapping = new ParameterMap( "DonationID", "UseMatchingGiftDonationID")
                };
            }
        }

        /// <summary>
        /// This reopens MAIN with layout MAINFORMFORALREADY. DonationID and DonationRecurTemplateID
        /// are ignored so the new form starts unsaved, while the donor, class and profile ids that
        /// COMPLETE returned are not excluded.
        /// </summary>
        public ViewLinkConfiguration AnotherForDonor
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationAdminNewView),
                    Command = "MAIN",
                    LayoutCommand = "MAINFORMFORALREADY",
                    Selection =SelectionConfiguration.IsRequiredAndAutoSelectFirst(), 
                    Label = LabelConfiguration.TextAndIcon("Enter Another Donation for this Donor", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Inline,
                    IgnoreParameters = new List<string> {"DonationID", "DonationRecurTemplateID" }
                };
            }
        }

        /// <summary>
        /// This launches MAINEMPTY without needing a selection and ignores every parameter through
        /// "*", so nothing from the saved donation carries into the blank form.
        /// </summary>
        public ViewLinkConfiguration AnotherForNone
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationAdminNewView),
                    Command = "MAINEMPTY",
                    Selection=SelectionConfiguration.None(),
                    Label = LabelConfiguration.TextAndIcon("New Blank Donation Form", "tw-icon-addnew"),
                    IgnoreParameters = new List<string> {"*" },
                    Launch = LaunchConfiguration.Inline
                };
            }
        }
        /// <summary>
        /// COMPLETEFORM shows this button only while DonationRecurTemplateID is not "null". It
        /// opens the template's EDIT command inline.
        /// </summary>
        public ViewLinkConfiguration ViewRecur
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationRecurTemplateView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Go to Recurring Gift", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Inline
                };
            }
        }
        /// <summary>
        /// COMPLETEFORM shows this button only while DonationID is not "null". Because COMPLETE
        /// nulls DonationID for a recurring gift, only Go to Recurring Gift appears after such a
        /// save.
        /// </summary>
        public ViewLinkConfiguration ViewDonation
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationAdminEditView),
                    Command = "MAIN",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Go to Donation", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Inline
                };
            }
        }
        #endregion
        #region Form Configs
        /// <summary>
        /// This renders LoggedInDonorInformationTemplate by property name. Its DataFields are
        /// exactly the keys that template reads.
        /// </summary>
        public LayoutConfiguration DonorProfileInfoForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DONORPROFILEINFOFORM",
                    DataFields = new List<string> { "DonorProfileID", "DonorProfileTitle", "ActualAddressTitle", "ActualEmailAddressTitle", "ActualPhoneNumberTitle" },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField("LoggedInDonorInformationTemplate")
                    }
                };
            }
        }

        /// <summary>
        /// This is the condensed, read-only counterpart that the two recur-payment forms embed. It
        /// uses the same five keys.
        /// </summary>
        public LayoutConfiguration DonorProfileInfoReadOnlyCondensedForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "DonorProfileInfoReadOnlyCondensedForm",
                    DataFields = new List<string> { "DonorProfileID", "DonorProfileTitle", "ActualAddressTitle", "ActualEmailAddressTitle", "ActualPhoneNumberTitle" },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration> {
                        FieldConfiguration.TemplateField("LoggedInDonorInformationCondensedTemplate")
                    }
                };
            }
        }
        public LayoutConfiguration NewMatchingGiftForForm
        {
            get
            {
                // This starts from a fresh MainForm, so every other field and reaction of the main
                // form applies unchanged.
                var lc = MainForm;
                lc.LayoutCommand = "NEWMATCHINGGIFTFORFORM";
                // The "Save" toolbar entry is re-pointed to SaveNewMatchingGift, so saving runs
                // the matching action instead of plain SAVE.
                lc.TopToolbar.ChangePropertyName("Save", "SaveNewMatchingGift");
                // TargetDonationID is added to the form's DataFields so that it posts back to
                // SaveNewMatchingGift.
                lc.DataFields.Add("TargetDonationID");
                // The Gift Matching fieldset is removed by its label text, so renaming that label
                // in MainForm would leave the fieldset in this form.
                lc.Items.RemoveBy(x => x is FieldSetConfiguration && (x as FieldSetConfiguration).Label.Text == "Gift Matching");
                return lc;
            }
        }


        /// <summary>
        /// Completed form. Used for subviews being placed inline.
        /// </summary>
        public LayoutConfiguration CompleteForm
        {
            // This lists the five ids COMPLETE returns. The SMALLSUMMARY subview of
            // DonationAdminEditView is data-aware of DonationID not being "null", so it appears
            // only for a saved single donation.
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "COMPLETEFORM",
                    DataFields = new List<string> { "DonationID", "DonationRecurTemplateID", "ParentID", "ParentSystemClassID", "DonorProfileID" },
                    TopToolbar = new List<ToolbarItemConfiguration> { ToolbarItemConfiguration.Action("Close"), ToolbarItemConfiguration.Action("ViewRecur").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "DonationRecurTemplateID" ,Value = "null", Type=DataAwareChangeTypeEnum.IsNot}),
                                                                         ToolbarItemConfiguration.Action("ViewDonation").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "DonationID",Value = "null", Type=DataAwareChangeTypeEnum.IsNot}) },
                    Label = LabelConfiguration.TextOnly("Donation saved"),
                    Items = new List<LayoutFieldConfiguration> {
                        //subview display
                        SubviewConfiguration.Simple("Summary of new Donation", typeof(DonationAdminEditView), "SMALLSUMMARY")
                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "DonationID", Value = "null", Type = DataAwareChangeTypeEnum.IsNot })
                    }
                };
            }
        }
        public LayoutConfiguration MainFormForAlready
        {
            get
            {
                // This is identical to MAINFORM except that focus starts on GivingName instead of
                // ParentID. AnotherForDonor opens it with the donor already chosen.
                var rd = MainForm;
                rd.LayoutCommand = "MAINFORMFORALREADY";
                rd.FocusPropertyName = "GivingName";
                return rd;
            }
        }

        public LayoutConfiguration ProfileMembersForm
        {
            get
            {
                // EmptyDatasetText "&nbsp;" is used for an empty dataset. The heading and the
                // checkbox group are both data-aware of HasMembers being true, so the block
                // disappears when there is no one to offer.
                return new FormConfiguration
                {
                    LayoutCommand = "PROFILEMEMBERSFORM",
                    DataFields = new List<string> { "PossibleMembers", "HasMembers", "MemberSelection" },
                    EmptyDatasetText = "&nbsp;",
                    Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TemplateField("<h4>Donor Profile Quick Add (Optional)</h4><p>Check the related person to add them to this Donor Profile</p>")
                        .WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName ="HasMembers", Value=true, Type=DataAwareChangeTypeEnum.Equal }),
                        new CheckboxGroupConfiguration {
                            PropertyName = "MemberSelection",
                            GetItemsFromPropertyName = "PossibleMembers",
                            GetItemsTextPropertyName = "OtherPersonTitle",
                            GetItemsValuePropertyName = "OtherPersonID"
                            ,
                            DataAwareness = new DataAwareChangeConfiguration{ PropertyName ="HasMembers", Value=true, Type=DataAwareChangeTypeEnum.Equal }
                        }
                    }
                };
            }
        }
        
        public LayoutConfiguration MainForm
        {
            get
            {
				// The recur amount fieldset takes its contents from DonationRecurTemplateView's
				// schedule fieldset, so the recurring schedule fields are laid out as that view
				// defines them.
				var theSchedule = DonationRecurTemplateView.GetTheScheduleFieldSet();
				var fi = theSchedule.Items;

                //Finder settings for the donor picklist, per type of donor
                var parentTypeResults = new ReactionResultDictionary();
                // The entries keyed "10" and "20" hold person and company finder settings for
                // ParentID. Each also resets DonorProfileID and ParentID to "null" and GivingName
                // to "", so switching the donor type clears a donor, profile and name picked under
                // the other type.
                parentTypeResults.Add("10", "ParentID", new ParameterDictionary("FINDERTYPEEDIT", typeof(PersonView))
                    .AddTo("FINDERTYPENEW", typeof(QuickPersonView))
                    .AddTo("FINDERMAPEDIT", "{ \"ParentID\": \"PersonID\" }")
                    .AddTo("FINDERRETURNNEW", "PersonID")
                    .AddTo("FINDERRETURNEDIT", "PersonID")
                    .AddTo("FINDERRETURNEDIT-TITLE", "{{Firstname}} {{Lastname}}")
                    .AddTo("FINDERRETURNNEW-TITLE", "{{Firstname}} {{Lastname}}")
                    .AddTo("DonorProfileID", "null")
                    .AddTo("GivingName", "")
                    .AddTo("ParentID", "null"));
                parentTypeResults.Add("20", "ParentID", new ParameterDictionary("FINDERTYPEEDIT", typeof(CompanyView))
                    .AddTo("FINDERTYPENEW", typeof(CompanyView))
                    .AddTo("FINDERMAPEDIT", "{ \"ParentID\": \"CompanyID\" }")
                    .AddTo("FINDERRETURNNEW", "CompanyID")
                    .AddTo("FINDERRETURNEDIT", "CompanyID")
                    .AddTo("FINDERRETURNNEW-TITLE", "Title")
                    .AddTo("FINDERRETURNEDIT-TITLE", "Title")
                    .AddTo("DonorProfileID", "null")
                    .AddTo("GivingName", "")
                    .AddTo("ParentID", "null"));

                // This is the shared new-donation form. Its DataFields name the values it carries
                // to SAVE and to the reactions, its toolbar holds Save and Close, and focus starts
                // on the donor picklist.
                return new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    Label = LabelConfiguration.TextOnly("New Donation"),
                    DataFields = new List<string> { "DonationID", "DonorProfileID", "ParentID", "ParentTitle", "ParentSystemClassID", "DonationTemplateID", "DonorProfileTitle", "MetaDataGroupID",
                            "GivingName", "DonateAnonymously",
                            "AddressLine1", "CountryCode", "City", "Region", "PostalCode", "PhoneNumberText", "EmailAddressText",
                            "Amount", "OneTimeAmount", "RecurEveryInterval", "RecurEveryCount", "DaysOfMonth", "RecurType", "GiveOption",
                            "InHonorOf", "InMemoryOf",
                            "GiveOncePaymentScheduleChoice", "RecurGiftPaymentScheduleChoice", "FuturePayDate", "ImmediateAmount", "PaymentOptions",
                            "PledgeEveryCount", "PledgeEveryInterval", "PledgeForCount", "PledgeForInterval", "PledgeTotalPayments", "PledgeIntervalAmount",
                            "PledgeStartDate", "StartDate", "PledgeInitialPaymentAmount", "PledgeDaysOfMonth",
                            /*Campaign Management Stuff*/
                            "DonorProfiles", "ShowFAC", "ShowFund", "FundID", "ShowCampaign", "DonationAppealID", "ShowAppeal", "DonationCampaignID", "ShowGivingLevels", "GivingLevels", "DonationTemplateGivingLevelID",
                            /*Giving Controls*/
                            "PledgeScheduleType",
                            /*Donor Profiles*/
                            "MoreDonorProfiles", "DonorProfiles",
                            /*Donation Templates*/
                            "SendInitialThankYou","SendYearEndThankYou","SendPledgeCompleteThankYou","SendRecurringGiftThankYou","SolicitorPersonID","Note", "DonorsNote", "PersonalizedNote","UseMatchingGiftDonationID",
                            "InKindDescription", "InKindPerceivedValue", "InKindFairMarketValue", "MakeInitialPayment", "ShowPaymentInfo", "GiftMatchingStatus", "GiftMatchingDescription", "OverrideDonatedOnDate", "DonorProfileSelectionMessage", "PastPayDate",
                            "PleaseRefreshThePaymentOptions",
                            "DonationRecurTemplateID","ShowAutoRecurPaymentInfo", "ValueReceived","ValueReceivedDate","ValueReceivedDescription"
                    },
                    CssClass = "tw-public-donation-form-view-wrapper",
                    TopToolbar = new List<ToolbarItemConfiguration>
                    {ToolbarItemConfiguration.Action("Save"), ToolbarItemConfiguration.Action("Close")},
                    FocusPropertyName = "ParentID",
                    Items = new List<LayoutFieldConfiguration>
                    {
                        //Donor Info Fieldset
                        new FieldSetConfiguration {
                            // The left half holds the donor-type radio, the donor picklist
                            // (data-aware of ParentSystemClassID not being "0") and the profile
                            // picklist (data-aware of ParentID not being null). The right half
                            // holds the selection message and the DONORPROFILEINFO and
                            // PROFILEMEMBERS subviews, both reloaded greedily on DonorProfileID.
                            Label = LabelConfiguration.TextOnly("Donor Information"),
                            Items = new List<LayoutFieldConfiguration> {
                                //field combo
                                new FH(new FFH
                                {
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>{
                                        new RadioGroupConfiguration {
                                        // The item values are the system class ids as strings,
                                        // taken from a Person and a Company built only for this
                                        // purpose.
                                        PropertyName = "ParentSystemClassID" ,
                                            Items = new List<PickListItem> { new PickListItem("Person", new Person().GetSystemClassId().ToString()), new PickListItem("Company", new Company().GetSystemClassId().ToString()) }
                                        },
                                        (FieldConfiguration.Picklist("ParentID").WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName="ParentSystemClassID", Value="0", Type =DataAwareChangeTypeEnum.NotEqual })),
                                        ( FieldConfiguration.Picklist("DonorProfileID")).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName ="ParentID", Type=DataAwareChangeTypeEnum.NotEqual,Value=null })
                                    }),
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration>
                                    {
                                        FieldConfiguration.TemplateField("DonorProfileMessageTemplate"),
                                        SubviewConfiguration.Simple(null, typeof(DonationAdminNewView), "DONORPROFILEINFO").WithDataAwareness(new DataAwareChangeConfiguration {
                                          PropertyName = "DonorProfileID", Type =DataAwareChangeTypeEnum.Greedy
                                        }),
                                        SubviewConfiguration.Simple(null, typeof(DonationAdminNewView), "PROFILEMEMBERS").WithPropertyName("PossibleMembers")
                                        .WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "DonorProfileID", Type = DataAwareChangeTypeEnum.Greedy })
                                    })
                                })
                            }
                        },
                        //basic
                        FieldConfiguration.Auto("GivingName"),
                        FieldConfiguration.CheckBox("DonateAnonymously"),

                        //configuration select
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Donation Template"),
                            Items = new List<LayoutFieldConfiguration>{
                            FieldConfiguration.Auto("DonationTemplateID"),
                            new FH(new FFH { 
                                FieldConfiguration.Auto("DonationCampaignID"),
                                FieldConfiguration.Auto("DonationAppealID"),
                                FieldConfiguration.Auto("FundID")
                                })
                        }},

                        //Additional attributes
                        ContainerConfiguration.Fieldset("Additional Donation Information", new FieldSetConfiguration {
                            CssClass="tw-donation-newform-additional-info",
                            Items = new List<LayoutFieldConfiguration>{
                            SubviewConfiguration.Simple(null, typeof(MetaDataGroupDynamicForm), "GRID").WithDataAwareness(new DataAwareChangeConfiguration
                            {
                                PropertyName = "MetaDataGroupID" , Type = DataAwareChangeTypeEnum.Greedy
                            })
                            .WithPropertyName("MetaDatas")
                            .WithMap(new ParameterMap{
                                {"DonationID", "ParentID" },{"SystemClassID" , "ParentSystemClassID"  }
                            })
                             }
                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "MetaDataGroupID", Value=null, Type = DataAwareChangeTypeEnum.IsNot}),
                        //Dedication in memory / in honor
                        new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Dedication"), Collapsible = true, Collapsed = true,
                            Items = new List<LayoutFieldConfiguration> { new FH(new FFH {
                                { FieldConfiguration.Auto("InMemoryOf"), 6},
                                { FieldConfiguration.Auto("InHonorOf"), 6}
                            })}
                        },
                        //notes
                        ContainerConfiguration.Fieldset("Notes, Solicitor, and Misc", new FieldSetConfiguration {
                            Collapsible = true, Collapsed = true,
                                Items = new List<LayoutFieldConfiguration>{
                        FieldConfiguration.TextArea("PersonalizedNote", "Personal Note").WithQuickTip("Use this space to save a personal note for the donor. This personal note will be saved so you can insert it later into communications with the donor. For example, when you write an email to a donor, you can insert the saved personal note into the email by using the {{PersonalizedNote}} marker. This personal note can also be exported to a spreadsheet along with all your other donor data by using the Export Wizard."),
                        FieldConfiguration.TextArea("DonorsNote", "Note from Donor (Private)").WithQuickTip("Use this field to store any notes that the donor himself or herself made about this donation. These are notes that come directly from the donor, specifically. These notes will be visible only in the JalmeVo admin."),
                        FieldConfiguration.TextArea("Note", "Internal Notes (Private)").WithQuickTip("Use this space to store any internal notes you would like to make about this donation. These notes will be visible only in the JalmeVo admin."),
                        FieldConfiguration.Auto("SolicitorPersonID")
                        
                        }}),

                        //Finance
                        ContainerConfiguration.Fieldset("Value Received", new FieldSetConfiguration {
                                Collapsible = true, Collapsed = true,
                                    Items = new List<LayoutFieldConfiguration> {
                            new FH(new FFH
                            {
                                FieldConfiguration.MoneyField("ValueReceived", "Value Received",new MoneyFieldConfiguration {AllowNegative = false}).WithQuickTip("Use this field ONLY if goods or services were provided by your organization to the donor in exchange for the donation. Enter a description, date received, and good faith estimate of the value of goods or services, if any, that organization provided in return for the contribution."),
                                FieldConfiguration.Auto("ValueReceivedDate").WithQuickTip("This value should match the date that the user received the goods or services. Typically, this is the same date that the donation was created (e.g., if the user paid for the donation AND the goods / services at the time they made the donation, then this date will match the date of the donation).However, in certain circumstances, the user may not actually pay for the goods/ services received until a later date(e.g., it may be conditional upon final payment of the pledge) in which case the value received date may differ from the donation date.This value is used to determine what calendar year will be used to report the value received.If a user makes a donation and pays for the goods/ services at the time of the donation, then the tax receipt the user receives for tax - filing will display the value received during the same calendar year in which they paid for their donation. If, on the other hand, a user makes, for example, a pledge on December 31 of a certain year BUT does not actually pay for the pledge until the following calendar year, then you may want to show a value received date for the following calendar year rather than the year in which the user initially made the pledge.The tax receipt letter for the user would not include the value received for that pledge on year one but instead would be reflected on the tax receipt they receive for the calendar year AFTER they created the pledge, since that's when they actually paid for the donation and received their goods/services."),
                                FieldConfiguration.Auto("ValueReceivedDescription")
                            })
                            }
                        }),

                        //Gift Matching
                        new FieldSetConfiguration {
                            Label = LabelConfiguration.TextOnly("Gift Matching"), Collapsible = true, Collapsed = true,

                            Items = new List<LayoutFieldConfiguration> {
                            new FH(new FFH{
                            { FieldConfiguration.Auto("GiftMatchingName").Flex(6)},
                            { ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),new List<LayoutFieldConfiguration> {
                            FieldConfiguration.TemplateField("Or attach this new Donation to an existing Donation as its matching gift:"),
                            FieldConfiguration.Button("AttachMatchingGift").WithLabel(LabelConfiguration.Html("Attach")).WithCssClass("tw-pointer btn btn-app btn-primary tw-nice-button btn-minier"),
                            }) }
                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "UseMatchingGiftDonationID", Value = "null", Type = DataAwareChangeTypeEnum.Equal}),
                            FieldConfiguration.TemplateField("{{GiftMatchingDescription}}").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "UseMatchingGiftDonationID", Value = "null", Type = DataAwareChangeTypeEnum.IsNot})
                            }
                        },
                        //How is this donation being recorded
                        new FieldSetConfiguration {
                            Label = LabelConfiguration.TextOnly("Type of Donation"),CssClass= "tw-subfieldset-spacer",
                            Items = new List<LayoutFieldConfiguration>{
                        //Choice of gift
                        new RadioGroupConfiguration{ Items = new AdminDonationGiveOptionPickList().GetItems(), PropertyName = "GiveOption",DontAddLabel=true,CssClass= "tw-subfieldset-spacer"
                        },
                        //InKind
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{ 
                            FieldConfiguration.Auto("OverrideDonatedOnDate"),

                          FieldConfiguration.Auto("InKindDescription").WithRequired(), 
                          FieldConfiguration.TemplateField("<h5>Instructions for entering values:</h5>In-Kind Gifts can have three distinct values and all are <em>optional</em> (see descriptions of each kind of value below or mouse over the help bubbles). If you know and wish to add all three values now, you may enter them below. If you are unsure of one or more of the values at this time you may edit the gift at a later time and enter the values then:<ul style='margin-top: 10px;'><li>The <strong>Donor's Perceived Value</strong> is the value that the donor believes this in-kind gift is worth.</li><li>The <strong>Fair Market Value</strong> is the value, or price, that this in-kind gift could fetch on the open market. It is the price that would be agreed on between a reasonable, willing buyer and a reasonable, willing seller.</li><li>The <strong>Final Value</strong> is the most important for reporting purposes. This is the value the in-kind gift <em>actually</em> sold for/produced for the school or the money it <em>actually</em> saved the school. In some reports, this may be reported as equivalent to the actual cash value of a regular (not in-kind) donation.</li></ul>"),
                          new FH(new FFH { 
                             {FieldConfiguration.MoneyField("InKindPerceivedValue", "Donor's Perceived Value", new MoneyFieldConfiguration {AllowNegative = false }).WithQuickTip("The <strong>Donor's Perceived Value</strong> is the value that the donor believes this in-kind gift is worth.")},
                             {FieldConfiguration.MoneyField("InKindFairMarketValue", "Fair Market Value", new MoneyFieldConfiguration {AllowNegative = false }).WithQuickTip("The <strong>Fair Market Value</strong> is the value is the value, or price, that this in-kind gift could fetch on the open market. It is the price that would be agreed on between a reasonable, willing buyer and a reasonable, willing seller.")},
                          }),
                          FieldConfiguration.MoneyField("Amount", "Final Value", new MoneyFieldConfiguration {AllowNegative = false }).WithQuickTip("The <strong>Final Value</strong> is the most important for reporting purposes. This is the value the in-kind gift <em>actually</em> sold for/produced for the school or the money it <em>actually</em> saved the school. In some reports, this may be reported as equivalent to the actual cash value of a regular (not in-kind) donation. For example, this may be the value that a donation <em>actually</em> raised for the school after being sold at an auction (as opposed to how much the donor claimed it was worth—i.e., the Donor's Perceived Value—and the how much the gift was valued in theory on the open market—i.e., the Fair Market Value).")
                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "GiveOption", Value = "InKind", Type = DataAwareChangeTypeEnum.Equal }),
                        //Gift
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{ 
                            new FieldSetConfiguration{
                                // This block is shown for GiveOption Once. The levels fieldset
                                // depends on ShowGivingLevels being "true", and the amount
                                // fieldset, where OneTimeAmount is typed, depends on
                                // DonationTemplateGivingLevelID being Guid.Empty.
                                CssClass = "tw-subfieldset-level1",
                                Label = LabelConfiguration.TextOnly("Giving Levels"),
                                Items = new List<LayoutFieldConfiguration>{
                                                FieldConfiguration.TemplateField("Choose a gift level, or choose Other and enter a custom amount below"),
                                                FieldConfiguration.RadioGroup("DonationTemplateGivingLevelID", null, new RadioGroupConfiguration
                                                {
                                                    GetItemsFromPropertyName = "GivingLevels",
                                                    GetItemsTextPropertyName = "DisplayText",
                                                    GetItemsValuePropertyName = "DonationTemplateGivingLevelID",
                                                    NoneTitle = "Other (specify below)", ShowClearButton = true

                                                })
                                },
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName="ShowGivingLevels", Value ="true", Type=DataAwareChangeTypeEnum.Equal}
                            },
                            new FieldSetConfiguration{
                                CssClass = "tw-subfieldset-level1",
                                Label = LabelConfiguration.TextOnly("Amount of Gift or Pledge"),
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "DonationTemplateGivingLevelID", Value = Guid.Empty, Type = DataAwareChangeTypeEnum.Is },
                                Items = new List<LayoutFieldConfiguration>{
                                  FieldConfiguration.MoneyField("OneTimeAmount", "",new MoneyFieldConfiguration {AllowNegative = false })
                                }
                            }
                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName="GiveOption", Value="Once", Type=DataAwareChangeTypeEnum.Equal})
                       ,
                        //recur
                        ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>{ 
                            new FieldSetConfiguration{
                                // The Recur block repeats the same level radio, bound to the same
                                // DonationTemplateGivingLevelID. Its custom section holds the
                                // borrowed recur schedule items instead of a single amount field.
                                CssClass = "tw-subfieldset-level1",
                                Label = LabelConfiguration.TextOnly("Giving Levels"),
                                Items = new List<LayoutFieldConfiguration>{
                                                FieldConfiguration.TemplateField("Choose a gift level, or choose Other and enter a custom amount below"),
                                                FieldConfiguration.RadioGroup("DonationTemplateGivingLevelID", null, new RadioGroupConfiguration
                                                {
                                                    GetItemsFromPropertyName = "GivingLevels",
                                                    GetItemsTextPropertyName = "DisplayText",
                                                    GetItemsValuePropertyName = "DonationTemplateGivingLevelID",
                                                    NoneTitle = "Other (specify below)", ShowClearButton = true
                                                })
                                },
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName="ShowGivingLevels", Value ="true", Type=DataAwareChangeTypeEnum.Equal}
                            },
                            new FieldSetConfiguration{
                                CssClass = "tw-subfieldset-level1",
                                Label = LabelConfiguration.TextOnly("Amount to Donate each time"),
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "DonationTemplateGivingLevelID", Value = Guid.Empty, Type = DataAwareChangeTypeEnum.Is },
                                Items = fi
                            }
                        }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName="GiveOption", Value="Recur", Type=DataAwareChangeTypeEnum.Equal})
                    }},
                        //How does donation get paid
                        new FH(new FFH { 
                            new FieldSetConfiguration{
                                    // For a Once gift, a 5-wide vertical radio list of schedule
                                    // choices sits beside a 7-wide area that holds one detail
                                    // panel per choice, each data-aware of
                                    // GiveOncePaymentScheduleChoice.
                                    Size = SizeConfiguration.FlexValue(5),
                                    Label = LabelConfiguration.TextOnly("Payment & Installment Options"),
                                    Items = new List<LayoutFieldConfiguration> { 
                                            new RadioGroupConfiguration{
                                                Vertical=true,
                                                Label = LabelConfiguration.TextOnly("Paying for the Gift"),
                                                PropertyName = "GiveOncePaymentScheduleChoice",
                                                Items = new DonationAdminHowToPayOptionPickList().GetItems()
                                            }}
                            },
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(7), new List<LayoutFieldConfiguration> {
                            //Pay now
                            new FieldSetConfiguration {
                                // The panels are: a PayNow note, LogPastDonation with PastPayDate,
                                // Future with FuturePayDate, and an installments panel. The
                                // installments panel's value
                                // "OnlineInstallments||PaySomeNowAndInstallmentsOffline" covers
                                // both installment choices, and the initial-payment box inside it
                                // appears only for the offline one.
                                Label = LabelConfiguration.TextOnly("Pay in Full Now"),
                                Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField("If online payment is used, it will be run immediately upon submission of this form.") },
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName ="GiveOncePaymentScheduleChoice", Value = "PayNow", Type = DataAwareChangeTypeEnum.Equal} },

                            //--------
                            //Past payment block
                            new FieldSetConfiguration {
                                Label = LabelConfiguration.TextOnly("Log a Past Gift"),
                                Items = new List<LayoutFieldConfiguration> {
                                    FieldConfiguration.TemplateField("<h4><em>Note: Past gifts cannot be processed through authorize.net, they must use another payment option (see below)</em></h4><p style='font-size: 12px'>We are unable to run online credit card or eCheck payments for the past.</p>"),
                                    FieldConfiguration.Auto("PastPayDate")
                                },
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName ="GiveOncePaymentScheduleChoice" ,Value = "LogPastDonation", Type = DataAwareChangeTypeEnum.Equal}},
                            //--------
                            //Pay at a future date
                            new FieldSetConfiguration {
                                Label = LabelConfiguration.TextOnly("Pay in Full on a Future Date"),
                                Items = new List<LayoutFieldConfiguration> { FieldConfiguration.Auto("FuturePayDate")},
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName ="GiveOncePaymentScheduleChoice" ,Value = "Future", Type = DataAwareChangeTypeEnum.Equal} },
                            //--------
                            new FieldSetConfiguration {
                                Label = LabelConfiguration.TextOnly("Schedule Installments"),
                                CssClass ="tw-subfieldset-2",
                                Items = new List<LayoutFieldConfiguration>{
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100,new List<LayoutFieldConfiguration>{
                                        FieldConfiguration.CheckBox("MakeInitialPayment", "Check here to apply an initial payment to this pledge."),
                                        FieldConfiguration.MoneyField("PledgeInitialPaymentAmount", "Amount to bill for first installment (remainder of pledge will be scheduled below)",new MoneyFieldConfiguration { AllowNegative=false })
                                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "MakeInitialPayment", Value= true, Type = DataAwareChangeTypeEnum.Equal })
                                    }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "GiveOncePaymentScheduleChoice" ,Value = "PaySomeNowAndInstallmentsOffline", Type = DataAwareChangeTypeEnum.Equal}),
                                    //Pledge Schedule
                                    FieldConfiguration.Auto("PledgeStartDate"),
                                    new RadioGroupConfiguration{
                                        PropertyName = "PledgeScheduleType",
                                        Items = new PledgeScheduleTypePickList().GetItems().RemoveBy(x => x.Value == "Simple").ToList()
                                    },
                                //Periodic or interval
                                    new FH(new FFH
                                    {
                                        { FieldConfiguration.Auto("PledgeEveryCount").WithLabel(LabelConfiguration.TextOnly("Pay every")).WithRequired(false), 2 },
                                        { FieldConfiguration.Auto("PledgeEveryInterval").WithRequired(false) .WithCssClass("tw-short-picklist") , 4},
                                        { FieldConfiguration.Auto("PledgeForCount").WithRequired(false).WithLabel(LabelConfiguration.TextOnly("For")),2 },
                                        { FieldConfiguration.Auto("PledgeForInterval").WithRequired(false) .WithCssClass("tw-short-picklist"), 4}
                                    }).WithDataAwareness(new DataAwareChangeConfiguration {
                                        PropertyName="PledgeScheduleType", Type=DataAwareChangeTypeEnum.Equal, Value = "Periodic"
                                    }),
                                    new FH(new FFH {
                                        { FieldConfiguration.Auto("PledgeDaysOfMonth"), 6 },
                                        { FieldConfiguration.Auto("PledgeForCount").WithRequired(false).WithLabel(LabelConfiguration.TextOnly("<br/>For")),2 },
                                        { FieldConfiguration.Auto("PledgeForInterval").WithRequired(false) .WithCssClass("tw-short-picklist").WithLabel(LabelConfiguration.TextOnly("<br/>&nbsp;")), 4}

                                    }).WithDataAwareness(new DataAwareChangeConfiguration {
                                        PropertyName="PledgeScheduleType", Type=DataAwareChangeTypeEnum.Equal, Value = "DaysOfMonth"
                                    }),
                                    FieldConfiguration.TemplateField("PledgePaymentTemplate")
                                },
                                DataAwareness = new DataAwareChangeConfiguration { PropertyName = "GiveOncePaymentScheduleChoice" ,Value = "OnlineInstallments||PaySomeNowAndInstallmentsOffline", Type = DataAwareChangeTypeEnum.Equal}
                            }
                            })
                        }).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName="GiveOption", Value="Once", Type = DataAwareChangeTypeEnum.Equal}),
                        new FH(new FFH
                        {
                            new FieldSetConfiguration{
                                    // This is the Recur counterpart, asking whether payment
                                    // details stay identical. The "True" and "False" values used
                                    // by its panels are the strings SAVE interprets.
                                    Size = SizeConfiguration.FlexValue(5),
                                    Label = LabelConfiguration.TextOnly("Payment & Installment Options"),
                                    Items = new List<LayoutFieldConfiguration> { 
                                            new RadioGroupConfiguration{
                                                Vertical=true,
                                                Label = LabelConfiguration.TextOnly("Will <strong>ALL</strong> payment details remain identical for each installment?"),
                                                PropertyName = "RecurGiftPaymentScheduleChoice",
                                                Items = new RecurDonationTemplateAutomaticPaymentsPickList().GetItems()
                                            }}
                            },
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(7), new List<LayoutFieldConfiguration> {
                                //Pay now
                                new FieldSetConfiguration {
                                    // After these panels come the Thank Yous fieldset and two
                                    // Payment Information fieldsets. Both bind PaymentOptions,
                                    // through different subview commands, and they are data-aware
                                    // of ShowPaymentInfo and ShowAutoRecurPaymentInfo
                                    // respectively.
                                    Label = LabelConfiguration.TextOnly("Yes, payment is identical for each installment"),
                                    Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField("<span style='display: inline-block; margin-left: 25px; font-size: 12px'>e.g., authorize.net, payroll deduction, etc.<br />Select this option when payment type is identical for each installment. Use the convenient 'Log Hands-On Donation Payments' tool to quickly view and settle all installment payments when they become due (excludes Authorize.net payments since those are settled on their own).</span>") },
                                    DataAwareness = new DataAwareChangeConfiguration { PropertyName ="RecurGiftPaymentScheduleChoice", Value = "True", Type = DataAwareChangeTypeEnum.Equal} },
                                new FieldSetConfiguration {
                                    Label = LabelConfiguration.TextOnly("No or Not Sure"),
                                    Items = new List<LayoutFieldConfiguration> { FieldConfiguration.TemplateField("<span style='display: inline-block; margin-left: 25px; font-size: 12px'>e.g., cash in person, checks via mail, etc.<br />Select this option when payment type is unknown or may vary for each installment. Use the convenient 'Log Hands-On Donation Payments' tool to quickly view and settle all installment payments when they become due.</span>") },
                                    DataAwareness = new DataAwareChangeConfiguration { PropertyName ="RecurGiftPaymentScheduleChoice", Value = "False", Type = DataAwareChangeTypeEnum.Equal} }
                            })
                        }).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName="GiveOption", Value="Recur", Type = DataAwareChangeTypeEnum.Equal}),

                        //use donation templates
                        new FieldSetConfiguration {
                              Label = LabelConfiguration.TextOnly("Thank Yous"),
                              Items = new List<LayoutFieldConfiguration> {
                                    new FH(new FFH{
                                        FieldConfiguration.CheckBox("SendInitialThankYou"),
                                        FieldConfiguration.CheckBox("SendYearEndThankYou")
                                    }),
                                    new FH(new FFH {
                                    FieldConfiguration.CheckBox("SendPledgeCompleteThankYou")
                                    .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName="GiveOption", Value="Once", Type=DataAwareChangeTypeEnum.Equal})
                                    }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName="GiveOncePaymentScheduleChoice", Value="OnlineInstallments||PaySomeNowAndInstallmentsOffline", Type=DataAwareChangeTypeEnum.Equal})
                              }
                            },
                        //Payment
                        new FieldSetConfiguration {
                                Label = LabelConfiguration.TextOnly("Payment Information"),
                                Items = new List<LayoutFieldConfiguration> { 
                                          FieldConfiguration.TemplateField(ARBPledgeMessageTemplate).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "GiveOncePaymentScheduleChoice", Value = "OnlineInstallments", Type= DataAwareChangeTypeEnum.Equal}),
                                          FieldConfiguration.TemplateField(ARBGiftMessageTemplate).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "GiveOption", Value = "Recur", Type= DataAwareChangeTypeEnum.Equal}),
                                        SubviewConfiguration.Simple(null, typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONSWITHOPTIONADJUST", "PAYMENTOPTIONSNOFIELDSETFORM").WithPropertyName("PaymentOptions")
                                        .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PleaseRefreshThePaymentOptions", Type = DataAwareChangeTypeEnum.Greedy })
                                    }, DataAwareness = new DataAwareChangeConfiguration {
                                        PropertyName = "ShowPaymentInfo", Value=true, Type= DataAwareChangeTypeEnum.Equal
                                    } },
                        //Payment ( used for 'recur autopay' and 'pledge payments' only
                        new FieldSetConfiguration {
                                Label = LabelConfiguration.TextOnly("Payment Information"),
                                Items = new List<LayoutFieldConfiguration> { 
                                          FieldConfiguration.TemplateField(ARBPledgeMessageTemplate).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "GiveOncePaymentScheduleChoice", Value = "OnlineInstallments", Type= DataAwareChangeTypeEnum.Equal}),
                                          FieldConfiguration.TemplateField(ARBGiftMessageTemplate).WithDataAwareness(new DataAwareChangeConfiguration{ PropertyName = "GiveOption", Value = "Recur", Type= DataAwareChangeTypeEnum.Equal}),
                                        SubviewConfiguration.Simple(null, typeof(UnifiedPaymentItemsView), "NewPaymentOptionsForManualRecur", "NewPaymentOptionsForManualRecurForm")
                                        .WithPropertyName("PaymentOptions").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "PleaseRefreshThePaymentOptions", Type = DataAwareChangeTypeEnum.Greedy })
                            }, DataAwareness = new DataAwareChangeConfiguration {
                                PropertyName = "ShowAutoRecurPaymentInfo", Value=true, Type= DataAwareChangeTypeEnum.Equal
                            } }
                    },
                    Reactions = new List<ReactionConfiguration>
                    {
                        //Switch the donor finder between people and companies
                        new ReactionConfiguration
                        {
                            // This reaction has no ReactionMethod. Its result is the
                            // parentTypeResults dictionary paired with ParentSystemClassID through
                            // LocalResultConfiguration.
                            Trigger = new ReactionTriggerConfiguration { PropertyNames = new List<string> { "ParentSystemClassID" } },
                            ReactionMethod = null,
                            LocalResult = new List<LocalResultConfiguration> { new LocalResultConfiguration("ParentSystemClassID", parentTypeResults) }
                        },
                        //Fill the campaign fields from the chosen template
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration { PropertyNames = new List<string> { "DonationTemplateID" } },
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Donation Template Calc", delegate (ParameterDictionary p)
                            {
                                // When the template is found, this returns its fund, appeal,
                                // campaign and metadata group, including any nulls. Otherwise it
                                // returns only a null MetaDataGroupID, which hides the
                                // additional-information fieldset and leaves fund, appeal and
                                // campaign as they were.
                                var donationTemplateId = p.GetValueOr<Guid?>("DonationTemplateID", null);
                                if (donationTemplateId.HasValue)
                                {
                                    var template = DonationTemplate.App.GetFull(donationTemplateId.Value);
                                    if (template != null)
                                        return new { template.FundID, template.DonationAppealID, template.DonationCampaignID, template.MetaDataGroupID };
                                }
                                return new { MetaDataGroupID = default(Guid?) };
                            })
                        },
                        //Pick the donor profile of the chosen donor
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration { PropertyNames = new List<string> { "ParentID" } },
                            TemplateRefreshes = new List<string> { "DonorProfileMessageTemplate" },
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetFirstDonorProfile", delegate (ParameterDictionary p)
                            {
                                // Reading ParentID can throw for a value that does not convert to
                                // a Guid. In that case the reaction returns null.
                                Guid? parentId;
                                try
                                {
                                    parentId = p.GetValueOr<Guid?>("ParentID", null);
                                }
                                catch
                                {
                                    return null;
                                }
                                var parentSystemClassId = p.GetValueOr<int?>("ParentSystemClassID", null);
                                // Without both a donor and a donor type, every profile-derived
                                // value is cleared, including anonymity and the selection message.
                                if (!parentId.HasValue || !parentSystemClassId.HasValue)
                                {
                                    return new
                                    {
                                        DonorProfileID = default(Guid?),
                                        GivingName = (string)null,
                                        DonorProfileTitle = (string)null,
                                        ActualAddressTitle = (string)null,
                                        HasMembers = false,
                                        DonateAnonymously = false,
                                        DonorProfileSelectionMessage = ""
                                    };
                                }

                                // A null page becomes an empty list, so a donor with no joins
                                // falls through to GetOrCreateFor below.
                                var joins = DonorProfileJoin.App.GetByParentID(parentId.Value, null).PagedData ?? new List<DonorProfileJoin.Full>();
                                // With two or more profiles the choice is left to the user: the
                                // profile and giving name are cleared and the message asks for a
                                // selection. A count of 1 or 0 continues below.
                                if (joins.Count > 1)
                                {
                                    return new
                                    {
                                        HasMembers = false,
                                        DonorProfileID = default(Guid?),
                                        GivingName = "",
                                        PossibleMembers = (List<PersonJoin.Full>)null,
                                        DonateAnonymously = false,
                                        DonorProfileSelectionMessage = "This Donor has more than one Donor Profile.  Please select a Donor Profile from the Drop-down."
                                    };
                                }

                                // The profile is resolved in this order: the profile of the join
                                // marked Default, then the profile of the only join, then, when
                                // there are no joins, GetOrCreateFor the donor and type. If that
                                // still yields null, the reaction returns null.
                                var defaultJoin = joins.Where(x => x.Default).FirstOrDefault();
                                DonorProfile profile = defaultJoin == null ? null : DonorProfile.App.Get(defaultJoin.DonorProfileID);
                                bool hasMembers = false;
                                List<PersonJoin.Full> possibleMembers = null;
                                if (profile == null)
                                {
                                    if (joins.Count == 1)
                                        profile = DonorProfile.App.Get(joins[0].DonorProfileID);
                                    else
                                        profile = DonorProfile.App.GetOrCreateFor(parentId.Value, parentSystemClassId.Value);
                                }
                                if (profile == null)
                                    return null;

                                // The full profile supplies the giving name and the anonymity
                                // flag. The address, phone and email titles are not part of this
                                // result.
                                var fullProfile = DonorProfile.App.GetFull(profile.DonorProfileID);
                                return new
                                {
                                    DonorProfileID = fullProfile.DonorProfileID,
                                    GivingName = fullProfile.ActualGivingName,
                                    HasMembers = hasMembers,
                                    PossibleMembers = possibleMembers,
                                    DonateAnonymously = fullProfile.DonateAnonymously,
                                    DonorProfileSelectionMessage = ""
                                };
                            })
                        },
                        //Show the chosen donor profile
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration("DonorProfileID"),
                            TemplateRefreshes = new List<string> { "DonorProfileMessageTemplate" },
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("DonorProfileIDChanged", delegate (ParameterDictionary p)
                            {
                                // With no profile id this returns null. Otherwise it fills the
                                // values the donor templates show. DonorProfileTitle and
                                // GivingName both receive ActualGivingName, which replaces any
                                // giving name typed earlier.
                                var donorProfileId = p.GetValueOr<Guid?>("DonorProfileID", null);
                                if (!donorProfileId.HasValue)
                                    return null;
                                var fullProfile = DonorProfile.App.GetFull(donorProfileId.Value);
                                return new
                                {
                                    DonorProfileID = fullProfile.DonorProfileID,
                                    GivingName = fullProfile.ActualGivingName,
                                    DonorProfileTitle = fullProfile.ActualGivingName,
                                    ActualAddressTitle = fullProfile.ActualAddressTitle,
                                    ActualPhoneNumberTitle = fullProfile.ActualPhoneNumberTitle,
                                    ActualEmailAddressTitle = fullProfile.ActualEmailAddressTitle,
                                    DonorProfileSelectionMessage = ""
                                };
                            })
                        },
                        //Take the amount from the chosen giving level
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration("DonationTemplateGivingLevelID"),
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetGivingLevelAmount", delegate (ParameterDictionary p)
                            {
                                // Guid.Empty is treated the same as no level. Both amounts take
                                // the level's amount, and when there is no level or the level is
                                // not found, both become 0, which replaces a previously typed
                                // custom amount.
                                var givingLevelId = p.GetValueOr<Guid?>("DonationTemplateGivingLevelID", null);
                                if (!givingLevelId.HasValue || givingLevelId.Value == Guid.Empty)
                                    return new { Amount = 0, OneTimeAmount = 0 };

                                var givingLevel = DonationTemplateGivingLevel.App.Get(givingLevelId.Value);
                                if (givingLevel != null)
                                    return new { Amount = givingLevel.Amount, OneTimeAmount = givingLevel.Amount };
                                return new { Amount = 0, OneTimeAmount = 0 };
                            })
                        },
                        //Work out the installment schedule and which payment panels to show
                        new ReactionConfiguration
                        {
                            Trigger = new ReactionTriggerConfiguration { PropertyNames = new List<string> { "OneTimeAmount", "PledgeEveryCount", "PledgeEveryInterval", "PledgeForCount", "PledgeForInterval", "PledgeAmount", "PledgeDaysOfMonth", "PledgeInitialPaymentAmount", "GiveOncePaymentScheduleChoice", "MakeInitialPayment", "GiveOption", "RecurGiftPaymentScheduleChoice" } },
                            TemplateRefreshes = new List<string> { "PledgePaymentTemplate" },
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Pledge Recur Calcs", delegate (ParameterDictionary p)
                            {
                                // This reaction recomputes panel visibility and the installment
                                // schedule. InKind turns both flags off. Once keeps offline
                                // payment on unless offline installments have no initial payment.
                                // Recur turns on auto-recur only when the choice reads as true.
                                // OnlineInstallments on a non-Recur gift swaps to auto-recur. No
                                // path sets both flags to true.
                                bool showPaymentInfo = true;
                                bool showAutoRecurPaymentInfo = false;
                                var scheduleChoice = p.GetValueOr<string>("GiveOncePaymentScheduleChoice", null);
                                var giveOption = p.GetValueOr<string>("GiveOption", null);

                                if (giveOption == "InKind")
                                {
                                    showPaymentInfo = false;
                                }
                                else if (giveOption == "Once")
                                {
                                    if (scheduleChoice == "PaySomeNowAndInstallmentsOffline" && !p.GetValueOr<bool>("MakeInitialPayment", false))
                                        showPaymentInfo = false;
                                }
                                else if (giveOption == "Recur")
                                {
                                    showPaymentInfo = false;
                                    // The choice is read as bool? and compared with true, so a
                                    // null or missing value counts as false.
                                    showAutoRecurPaymentInfo = p.GetValueOr<bool?>("RecurGiftPaymentScheduleChoice", null) == true;
                                }

                                // The posted schedule type is used here, falling back to
                                // "Periodic", rather than the property getter, which always
                                // returns "Periodic".
                                var scheduleType = p.GetValueOr<string>("PledgeScheduleType", "Periodic");
                                var remainingAmount = p.GetValueOr<decimal>("OneTimeAmount", decimal.Zero);
                                var initialPayment = p.GetValueOr<decimal>("PledgeInitialPaymentAmount", decimal.Zero);
                                var makeInitialPayment = p.GetValueOr<bool>("MakeInitialPayment", false);
                                // The initial payment counts only for the offline installments
                                // choice with MakeInitialPayment checked. In every other case it
                                // is treated as zero.
                                if (scheduleChoice != "PaySomeNowAndInstallmentsOffline" || !makeInitialPayment)
                                    initialPayment = decimal.Zero;

                                // The giveOption check keeps a schedule choice left over from the
                                // Once options from overriding the flags already set for Recur.
                                if (scheduleChoice == "OnlineInstallments" && giveOption != "Recur")
                                {
                                    showPaymentInfo = false;
                                    showAutoRecurPaymentInfo = true;
                                }

                                // For example, OneTimeAmount 1200 with offline installments and an
                                // initial payment of 200 leaves 1000 and the text "Schedule
                                // remaining" with 1000 in currency format. Without an initial
                                // payment the text reads "Scheduling full amount of" 1200. {0:C2}
                                // uses the server culture's currency format.
                                remainingAmount -= initialPayment;
                                var specialMessage = initialPayment > decimal.Zero
                                    ? string.Format("Schedule remaining {0:C2}", remainingAmount)
                                    : string.Format("Scheduling full amount of {0:C2}", remainingAmount);

                                if (scheduleType == "Periodic")
                                {
                                    // Missing values default to every 1 MONTH for 2 YEAR, and
                                    // counts below 1 are raised to 1. Without a start date, or
                                    // with an empty interval, the reaction returns null and the
                                    // previous schedule text stays.
                                    var everyCount = p.GetValueOr<int>("PledgeEveryCount", 1);
                                    var everyInterval = p.GetValueOr<string>("PledgeEveryInterval", "MONTH");
                                    var forCount = p.GetValueOr<int>("PledgeForCount", 2);
                                    var forInterval = p.GetValueOr<string>("PledgeForInterval", "YEAR");
                                    var startDate = p.GetValueOr<DateTime?>("PledgeStartDate", null);
                                    if (everyCount < 1) everyCount = 1;
                                    if (forCount < 1) forCount = 1;

                                    if (!startDate.HasValue || string.IsNullOrEmpty(everyInterval) || string.IsNullOrEmpty(forInterval))
                                        return null;

                                    decimal paymentCount;
                                    try
                                    {
                                        // Only the number of generated occurrences is used. If the
                                        // generator throws, PledgeTotalPayments becomes "Error"
                                        // and the amount and message come back empty, while the
                                        // panel flags are still returned.
                                        paymentCount = Donation.App.GeneratePledgeOccurrences(everyInterval, everyCount, forInterval, forCount, startDate.Value, null, null).Count;
                                    }
                                    catch
                                    {
                                        return new { PledgeTotalPayments = "Error", PledgeIntervalAmount = "", SpecialMessage = "", ShowPaymentInfo = showPaymentInfo, ShowAutoRecurPaymentInfo = showAutoRecurPaymentInfo };
                                    }
                                    // A count of zero is raised to 1 so that the division below
                                    // cannot divide by zero. The whole remaining amount then
                                    // becomes a single payment.
                                    if (paymentCount <= decimal.Zero) paymentCount = decimal.One;

                                    // For example, 1000 over 12 occurrences gives
                                    // PledgeTotalPayments "12" and PledgeIntervalAmount "83.33",
                                    // because {0:F2} rounds the quotient 83.333… to two places.
                                    // The schedule choice is echoed back unchanged.
                                    return new
                                    {
                                        PledgeTotalPayments = string.Format("{0:F0}", paymentCount),
                                        PledgeIntervalAmount = string.Format("{0:F2}", remainingAmount / paymentCount),
                                        SpecialMessage = "<br/>" + specialMessage,
                                        ShowPaymentInfo = showPaymentInfo,
                                        ShowAutoRecurPaymentInfo = showAutoRecurPaymentInfo,
                                        GiveOncePaymentScheduleChoice = scheduleChoice
                                    };
                                }
                                else if (scheduleType == "DaysOfMonth")
                                {
                                    // This branch needs both the day text and a start date. A
                                    // PledgeForCount below 1 becomes 1, and an empty interval
                                    // returns null.
                                    var daysOfMonthText = p.GetValueOr<string>("PledgeDaysOfMonth", null);
                                    var forCount = p.GetValueOr<int>("PledgeForCount", 2);
                                    var forInterval = p.GetValueOr<string>("PledgeForInterval", "YEAR");
                                    var startDate = p.GetValueOr<DateTime?>("PledgeStartDate", null);
                                    if (string.IsNullOrEmpty(daysOfMonthText) || !startDate.HasValue)
                                        return null;
                                    if (forCount < 1) forCount = 1;
                                    if (string.IsNullOrEmpty(forInterval))
                                        return null;

                                    var daysOfMonth = new List<int>();
                                    // For example, "1, 15, 1, x" splits into "1", " 15", " 1" and
                                    // " x". Convert.ToInt16 accepts the surrounding spaces, so the
                                    // days become [1, 15]: the repeated 1 is skipped, and "x"
                                    // throws and is ignored. Values outside the Int16 range are
                                    // dropped the same way.
                                    foreach (var dayText in daysOfMonthText.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries))
                                    {
                                        try
                                        {
                                            int day = Convert.ToInt16(dayText);
                                            if (!daysOfMonth.Contains(day))
                                                daysOfMonth.Add(day);
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    decimal paymentCount;
                                    try
                                    {
                                        // This branch uses the same count, error and zero handling
                                        // as the periodic one, with the parsed days in place of an
                                        // every-interval.
                                        paymentCount = Donation.App.GeneratePledgeOccurrencesForDaysOfMonth(daysOfMonth, forInterval, forCount, startDate.Value, null, null).Count;
                                    }
                                    catch
                                    {
                                        return new { PledgeTotalPayments = "Error", PledgeIntervalAmount = "", SpecialMessage = "", ShowPaymentInfo = showPaymentInfo, ShowAutoRecurPaymentInfo = showAutoRecurPaymentInfo };
                                    }
                                    if (paymentCount <= decimal.Zero) paymentCount = decimal.One;

                                    return new
                                    {
                                        PledgeTotalPayments = string.Format("{0:F0}", paymentCount),
                                        PledgeIntervalAmount = string.Format("{0:F2}", remainingAmount / paymentCount),
                                        SpecialMessage = "<br/>" + specialMessage,
                                        ShowPaymentInfo = showPaymentInfo,
                                        GiveOncePaymentScheduleChoice = scheduleChoice,
                                        ShowAutoRecurPaymentInfo = showAutoRecurPaymentInfo
                                    };
                                }
                                // Any other schedule type returns only the panel flags and the
                                // echoed choice, and the schedule text is left alone.
                                return new { ShowPaymentInfo = showPaymentInfo, GiveOncePaymentScheduleChoice = scheduleChoice, ShowAutoRecurPaymentInfo = showAutoRecurPaymentInfo };
                            })
                        }
                    }
                };
            }
        }
        #endregion
    }
}
