/*
 * Configures the admin screen that edits an existing donation: the values it carries, the states
 * that load them, the actions that save the donation or take payments against a pledge, the links
 * to related views, and the layouts each state renders. MAINFORM is the editing form, and it
 * embeds this same view twice, in its STATUS and DONORPROFILE states, so the payment summary and
 * donor details load beside the editable fields. Save rebuilds a Donation from the stored record
 * plus the posted values and writes it through Donation.App.UpdateWithMetaData. The two payment
 * forms post to ApplyPayment and ApplyMissedPayment, which build a memo and hand the payment
 * options to Donation.App, while DetachMatchingGift sends fresh gift matching values back to the
 * open form. Several flags are computed in getters from the object being transformed, and the
 * templates and data-awareness rules show or hide blocks by those flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// Admin edit screen for an existing donation. Layouts, templates and toolbars name the states,
    /// actions and links below by their property names (for example
    /// data-action-property-name="ViewRecur" or Action("ApplyPayment")), so renaming one breaks
    /// those string references.
    /// </summary>
    public class DonationAdminEditView : ViewConfiguration
    {
        #region Data Fields

        /// <summary>
        /// MainForm lists this value and maps it to ParentSystemClassID for the metadata subview
        /// and for the Tasks, Notes, Tags and Custom Form Fields tabs. Each read constructs a new
        /// Donation only to ask for its class ID, so the result comes from the type, not from the
        /// donation being edited.
        /// </summary>
        [DataField]
        public int SystemClassID
        {
            get
            {
                // A throwaway Donation supplies the class ID, so the value always matches the
                // Donation type. The subviews in MainForm pair it as ParentSystemClassID with
                // DonationID as ParentID to find the records attached to this donation.
                return (new Donation()).GetSystemClassId();
            }
            // The setter drops posted values, so a request can never change the class ID.
            set
            {
                //nothing
            }
        }

        /// <summary>
        /// This is set only in the missed-payment flow, and ApplyMissedPayment requires it.
        /// </summary>
        [DataField]
        public Guid? DeclinedPaymentID { get; set; }
        /// <summary>
        /// Only STATUSFORM lists this. Its template prints "Payment is due today." when it is true,
        /// and only inside the pledge block that needs DonationRecurTemplateID empty and
        /// ShowEditPledge true. That line appears next to whichever of the next-payment or overdue
        /// lines Overdue selects, not instead of it.
        /// </summary>
        [DataField]
        public bool DueToday { get; set; }
        
        /// <summary>
        /// MAINFORM edits the donation date through this string rather than through DonatedOn
        /// itself, and Save reads it back under the key "OverrideDonatedOnDate". If the property
        /// were renamed without changing that key, every save would fall back to the stored date.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Donated On (<span style='color:red; font-weight: bold'>changing this date does not adjust payment dates, view invoice for payment information</span>)",
            "The date here is the date of the donation NOT the date of the payment for that donation. While the payment date may end up being the same as the donation date for some donations (in particular, for one-time gifts) it may not necessarily be so. Some donations, for example pledges, will have a donation date that is distinct from some or even all of its payment dates because you may not receive the payments for its installments until a later date. To locate the payment dates for donations (which are the actual dates used on payment reports like the tax receipt letter), review the Donation Information box on the right or click on the 'View Invoice' button in the Donation Information box. Payment dates and payment amounts for some kinds of donations may be adjusted from the invoice but not all. Go to the invoice to review your options for adjusting payments.")]
        public string OverrideDonatedOnDate { get; set; }

        /// <summary>
        /// Both payment actions read this under its own name, with false as the default, and pass
        /// it unchanged to the Donation.App payment call. Save does not read it, and MAINFORM does
        /// not list it.
        /// </summary>
        [DataField]
        [NiceName("Send a confirmation email to the Donor")]
        public bool SendConfirmationEmail { get; set; }

        /// <summary>
        /// No action reads this flag. On both payment forms it only decides whether the
        /// SendConfirmationEmail checkbox is visible, through VisibilityIfValueEquals with true.
        /// </summary>
        [DataField]
        public bool HasConfirmationEmail { get; set; }

        /// <summary>
        /// This is the linked donation, in either direction. "View Matching Gift" and "View
        /// Original Gift" open it as DonationID, and DetachMatchingGift sets it to null.
        /// </summary>
        [DataField]
        public Guid? UseMatchingGiftDonationID { get; set; }

        /// <summary>
        /// When this is set, the status header shows the recurring-gift link instead of the pledge
        /// block with its next-payment lines.
        /// </summary>
        [DataField]
        public Guid? DonationRecurTemplateID { get; set; }

        /// <summary>
        /// Unlike ShowPledgeComplete and its siblings, this property has no setter, so it can only
        /// be read. Both STATUSFORM and SMALLSUMMARYFORM list it, and the Pledge Change Log
        /// fieldset watches it.
        /// </summary>
        [DataField]
        public bool ShowPledgeLogs
        {
            get
            {
                // This reads the object being transformed, not the PledgeLogs property. Null or an
                // empty list hides the pledge change log.
                var logs = GetFromTransformObject<List<DonationPledgeLog.Full>>("PledgeLogs");
                // For example, a loaded donation with one pledge log gives 1 > 0, so this returns
                // true and the collapsed Pledge Change Log fieldset appears. With no logs the
                // fieldset stays hidden, even though PledgeLogs is still listed in the layout's
                // DataFields.
                return logs != null && logs.Count > 0;
            }
        }

        /// <summary>
        /// STATUSFORM reads this with exists. When it is present, the descriptions sit in a
        /// nine-column cell next to a View Invoice button that carries the ID in data-parameters.
        /// When it is absent, the descriptions render in a plain div with no button.
        /// </summary>
        [DataField]
        public Guid? InvoiceID { get; set; }

        [DataField]
        public decimal? AmountPaid { get; set; }

        /// <summary>
        /// The status template drops the tw-donation-amount-incomplete class only when this is 0.
        /// </summary>
        [DataField]
        public decimal? AmountRemaining { get; set; }

        /// <summary>
        /// This is the amount an admin pays against an open pledge. On the missed-payment form it
        /// is only displayed, and ApplyMissedPayment never reads it.
        /// </summary>
        [DataField]
        public decimal? ApplyPledgeAmount { get; set; }

        /// <summary>
        /// This is used directly as the CSS width of the progress bar, so it should lie between 0
        /// and 100. For example, 40 draws the bar 40% wide next to the remaining amount.
        /// </summary>
        [DataField]
        public int PledgeCompletePercent { get; set; }

        /// <summary>
        /// Both status layouts and both payment forms list these rows. In the status layouts they
        /// are drawn by DonationViewsLibrary.GetPaymentsTableTemplate inside the collapsed Applied
        /// Payments fieldset, which is hidden unless ShowPaymentInfo is true.
        /// </summary>
        [DataField]
        public List<PaymentAppliedToInvoice.Full> Payments { get; set; }

        /// <summary>
        /// These rows are drawn by DonationViewsLibrary.GetPaymentScheduleTableTemplate in the
        /// collapsed Payment Schedule fieldset. That fieldset sits in the same row as Applied
        /// Payments and shares its ShowPaymentInfo visibility rule.
        /// </summary>
        [DataField]
        public List<PaymentSchedule.Full> PaymentSchedules { get; set; }

        /// <summary>
        /// Each entry is rendered by the Pledge Change Log template, which reads LogDate,
        /// ChangedBy, AmountChanged, OldAmount, NewAmount and Message from it. Whether the fieldset
        /// shows is decided by ShowPledgeLogs, which reads the transform object, not this property.
        /// </summary>
        [DataField]
        public List<DonationPledgeLog.Full> PledgeLogs { get; set; }

        [DataField]
        public bool ShowPledgeComplete
        {
            get
            {
                // For example, a gift loaded with "Future" returns true. Provided ShowPaymentInfo
                // is also true, both status layouts then draw the "Pledge is N% complete" line and
                // a bar PledgeCompletePercent wide. Any other string returns false, because the
                // comparison is exact and case-sensitive.
                var optionText = GetFromTransformObject<string>("GiveOncePaymentScheduleChoice");
                // These three schedule choices mean the gift is paid in parts. Any other value,
                // null included, hides the pledge progress row.
                return (optionText == "PaySomeNowAndInstallmentsOffline" || optionText == "Future" || optionText == "OnlineInstallments");
            }
            // The setter ignores input, so a posted value can never override the computed one.
            set
            {
                //do nothing
            }
        }

        [DataField]
        public bool ShowEditPledge
        {
            get
            {
                // For example, "OnlineInstallments" with CompletedPledge false returns true, and
                // STATUSFORM shows the next-payment or overdue lines with a Change Pledge button.
                // The same choice with CompletedPledge true returns false, which leaves only the
                // TypeDescription heading. STATUSFORM evaluates this only when
                // DonationRecurTemplateID is empty.
                var optionText = GetFromTransformObject<string>("GiveOncePaymentScheduleChoice");
                // Same choices as ShowPledgeComplete, but a completed pledge no longer gets the
                // Change Pledge button.
                return !GetFromTransformObject<bool>("CompletedPledge") &&
                    (optionText == "PaySomeNowAndInstallmentsOffline" || optionText == "Future" || optionText == "OnlineInstallments");
            }
            set
            {
                //do nothing
            }
        }

        [DataField]
        public bool ShowMakePayment
        {
            get
            {
                // For example, "Future" returns false here even though ShowEditPledge returns true
                // for it, so such a pledge can be changed but gets no Make Payment button.
                // "PaySomeNowAndInstallmentsOffline" on an incomplete pledge shows the button,
                // which passes DonationID to the MakePayment state. The button sits inside the
                // ShowPaymentInfo block, so it also needs that flag to be true.
                var optionText = GetFromTransformObject<string>("GiveOncePaymentScheduleChoice");
                // Only the offline-installment choice gets a Make Payment button here, and never
                // once the pledge is complete.
                return !GetFromTransformObject<bool>("CompletedPledge") && optionText == "PaySomeNowAndInstallmentsOffline";
            }
            set
            {
                //do nothing
            }
        }

        /// <summary>
        /// DONORPROFILEFORM loops over these under Profile Members. For each member it prints
        /// SearchName, a grey "(Default)" tag when Default is true, and a contact line built from
        /// AddressTitle, PhoneNumberTitle and EmailAddressTitle.
        /// </summary>
        [DataField]
        public List<DonorProfileJoin.Full> Members { get; set; }
        /// <summary>
        /// This is non-nullable here, while the actions read DonationID as Guid? and call .Value on
        /// it.
        /// </summary>
        [DataField]
        public Guid DonationID { get; set; }

        #endregion

        #region Values for Donor Profiles
        /// <summary>
        /// The profile picklist is filtered by ParentID, so it follows the donor chosen below.
        /// </summary>
        [DataField]
        [NiceName("Donor Profiles <span style='font-size: 11px'>(soft credit recipients, read help for more info)</span>",
            "Donor profiles are used to designate all the entities who should receive 'soft credit' for this donation and therefore be recognized by your organization for this contribution and included in formal acknowledgments. Donor profiles may or may not include the payer (i.e., the person or company who is actually providing the funds for the donation), spouses, other family members, etc. <br /><br />Note: If this is a matching gift, JalmeVo has a better built-in way to connect matching gifts so there is no need to include the matcher or the matchee in the profile.")]
        [PicklistField(PicklistName = typeof(DonorProfileForParentWithAutoCreatePickList), Mode = PicklistMode.Local, DynamicPropertyName = "ParentID",
            FinderEditReturnTitlePropertyName = "CalculatedGivingName", FinderNewReturnTitlePropertyName = "CalculatedGivingName")]
        public Guid? DonorProfileID { get; set; }

        

        /// <summary>
        /// The finders hand back PersonID, which is mapped into ParentID. The ParentSystemClassID
        /// reaction in MainForm switches them to the company views.
        /// </summary>
        [DataField]
        [NiceName("Find the Donor <span style='font-size: 11px'>(hard credit recipient, read help for more info)</span>", 
            "<p>Normally, this is the person whose actual payment information (e.g., credit card, check, payroll deduction, etc.) will be used to fund the donation below. In other words, you should select the donor whose funds are actually going to be deducted from their accounts. For example, while Mary and Joe are donating together and both should be acknowledged for this donation, the actual funds are being deducted from <em>Mary's checking account</em> so you should select Mary here as the \"donor.\" You will have an opportunity to include others, such as Joe, for 'soft' credit (or acknowledgment) purposes in the next field titled \"Donor Profiles.\"</p> <ul><li>Highly Recommended: Select the person whose payment information you plan to enter below, thus both the \"donor\" and the \"payer\" are the same person and you can consider the person selected here as the 'hard credit' recipient for tax purposes.</li><li>Alternative Option (Rarely Recommended): You may select a \"donor\" here that is different from the \"payer\" entered below if the \"donor\" may still report the funds used to pay for this donation as his/her own for tax purposes. The \"donor\" would then still be considered the 'hard credit' recipient even though the funds are coming from an account under a different name.</li></ul>")]
        [IsRequired]
        [Sortable]
        [DoNotEncode]
        [PicklistField(PicklistName = typeof(DonationParentPickList), Mode = PicklistMode.Dynamic, JITDisplayPropertyName = "ParentTitle", AllowNew = false,
            DynamicPropertyName = "ParentSystemClassID",
            FinderEditType = typeof(PersonView.NiceView), FinderEditReturnPropertyName = "PersonID", FinderEditMapJSON = "{ \"ParentID\": \"PersonID\" }",
            FinderNewType = typeof(QuickPersonView), FinderNewReturnPropertyName = "PersonID", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}",
            EmptyText = "Start typing a name then select a name from list", Tooltip = "List of Donor Names")]
        public Guid? ParentID { get; set; }

        /// <summary>
        /// This drives both the ParentID picklist, through DynamicPropertyName, and the donor-type
        /// reaction in MainForm.
        /// </summary>
        [DataField]
        [NiceName("Choose the type of Donor")]
        public int? ParentSystemClassID { get; set; }
        /// <summary>
        /// This is shown under the Donor Profile heading of DONORPROFILEFORM, and MAINFORM and both
        /// payment forms list it.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string DonorProfileTitle { get; set; }
        [DataField]
        public bool MoreDonorProfiles { get; set; }
        [DataField]
        public List<DonorProfile.Full> DonorProfiles { get; set; }

        /// <summary>
        /// A null value hides "Additional Donation Information". Any change reloads the metadata
        /// subview in that fieldset.
        /// </summary>
        [DataField]
        public Guid? MetaDataGroupID { get; set; }

        /// <summary>
        /// This is required on MAINFORM, but the donor-type reaction sets it to an empty string on
        /// every ParentSystemClassID change, so after a switch it stays empty until a new name is
        /// entered. ApplyMissedPayment puts it in its memo, and both payment forms print it in
        /// their opening sentence.
        /// </summary>
        [DataField]
        [NiceName("Giving Name <span style='font-size: 11px'>(used for mailing labels and for acknowledging soft credit, see help for more info)</span>",
             "This name comes from the selected donor profile and by default will include the full names of every member included in the donor profile. You may override the default giving name for any donation if you need to. To override the giving name for a single donation, simply revise the default name in this field and provide a new one. If you wish to permanently override a giving name for a donor profile so that future donations made with the profile use a different giving name too, you must go to the donor profile itself and enter the override there. The giving name will appear on mailing labels, reports for soft credit, and when creating acknowledgments for donations.")]
        [IsRequired]
        [DoNotEncode]
        public string GivingName { get; set; }

        [DataField]
        [NiceName("Donate anonymously?",
            "The donor's name and address will be withheld on donation reports. Administrators will also be able to filter for anonymous donations when viewing donation tables.")]
        public bool DonateAnonymously { get; set; }

        [DataField]
        [NiceName("Email Address")]
        [DoNotEncode]
        public string EmailAddressText { get; set; }

        [DataField]
        [NiceName("Phone Number")]
        [DoNotEncode]
        public string PhoneNumberText { get; set; }

        /// <summary>
        /// DONORPROFILEFORM prints "None." for an empty value and the text otherwise. The same
        /// names are read again for each member inside Members, where an empty phone or address is
        /// left out of the joined line. PhoneNumberTitle and AddressTitle work the same way.
        /// </summary>
        [DataField]
        [NiceName("Email Address")]
        [DoNotEncode]
        public string EmailAddressTitle { get; set; }

        [DataField]
        [NiceName("Phone Number")]
        [DoNotEncode]
        public string PhoneNumberTitle { get; set; }

        [DataField]
        [NiceName("Mailing Address")]
        [DoNotEncode]
        public string AddressTitle { get; set; }

        [DataField]
        [NiceName("Country")]
        [WorldCountryPickList]
        [DoNotEncode]
        public string CountryCode { get; set; }

        [DataField]
        [NiceName("Address")]
        [DoNotEncode]
        public string AddressLine1 { get; set; }

        [DataField]
        [NiceName("City")]
        [DoNotEncode]
        public string City { get; set; }

        /// <summary>
        /// The region picklist is filtered by CountryCode.
        /// </summary>
        [DataField]
        [NiceName("State")]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), Mode = PicklistMode.Local, DynamicPropertyName = "CountryCode")]
        [DoNotEncode]
        public string Region { get; set; }

        [DataField]
        [NiceName("Zip Code")]
        [DoNotEncode]
        public string PostalCode { get; set; }

        #endregion

        #region Values for Donation


        /// <summary>
        /// "InKind" shows the in-kind fieldset, and "Recur" shows the recurring-gift thank-you
        /// checkbox.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string GiveOption { get; set; }

        /// <summary>
        /// MAINFORM edits this only inside the In-Kind fieldset, where it is labelled Final Value
        /// and cannot go negative. The payment forms print it as the pledge total in "Open Pledge
        /// of ...".
        /// </summary>
        [DataField]
        public decimal? Amount { get; set; }

        [DataField]
        public decimal? OneTimeAmount { get; set; }

        [NiceName("Recur Every Interval")]
        [RecurringUnitsPickList]
        [DataField]
        [DoNotEncode]
        public string RecurEveryInterval { get; set; }

        [NiceName("Recur Every Count")]
        [DataField]
        public int RecurEveryCount { get; set; }

        [NiceName("Beginning On")]
        [ManagedDate]
        [DataField]
        [DoNotEncode]
        public string StartDate { get; set; }

        [NiceName("Donate Monthly on these days of the month (must be between 1 and 28, enter multiple days separated by commas like this: 1, 15)")]
        [DataField]
        [DoNotEncode]
        public virtual string DaysOfMonth { get; set; }

        [NiceName("null")]
        [DataField]
        [DoNotEncode]
        public string RecurType { get; set; }

        /// <summary>
        /// InHonorOf and InMemoryOf are plain MAINFORM fields. Save does nothing special for
        /// either, so they travel only through its ApplyDictionary step.
        /// </summary>
        [DataField]
        [NiceName("In Honor Of")]
        [DoNotEncode]
        public string InHonorOf { get; set; }

        [DataField]
        [NiceName("In Memory Of")]
        [DoNotEncode]
        public string InMemoryOf { get; set; }

        /// <summary>
        /// ShowPledgeComplete, ShowEditPledge and ShowMakePayment read this choice from the
        /// transform object, not from this property, so setting it on the view does not change
        /// them. Both status layouts and MAINFORM list it.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string GiveOncePaymentScheduleChoice { get; set; }

        [DataField]
        [ManagedDate]
        [NiceName("Pay on this future date")]
        [DoNotEncode]
        public string FuturePayDate { get; set; }

        [DataField]
        [NiceName("Pay this amount now")]
        public decimal? ImmediateAmount { get; set; }

        /// <summary>
        /// This is filled by the UnifiedPaymentItemsView subview in NEWPAYMENTOPTIONS mode on both
        /// payment forms, and both payment actions pass it on.
        /// </summary>
        [DataField]
        public PaymentOptionsShape PaymentOptions { get; set; }

        [DataField]
        [NiceName("Start Payments On")]
        [IsRequired]
        public DateTime? PledgeStartDate { get; set; }

        [DataField]
        [NiceName("How would you like to schedule the installments?")]
        [PledgeScheduleTypePickList]
        [DoNotEncode]
        public string PledgeScheduleType
        {
            // This view always reports Periodic, whatever is posted.
            get { return "Periodic"; }
            set { }
        }

        [DataField]
        [NiceName("Pay Monthly on these days of the month (enter separated by commas: 1, 15)")]
        [DoNotEncode]
        public string PledgeDaysOfMonth { get; set; }

        [DataField]
        public int PledgeEveryCount { get; set; }

        [DataField]
        [PledgeIntervalsPickList]
        [DoNotEncode]
        public string PledgeEveryInterval { get; set; }

        [DataField]
        public int PledgeForCount { get; set; }

        [DataField]
        [PledgeIntervalsPickList]
        [DoNotEncode]
        public string PledgeForInterval { get; set; }

        [DataField]
        public decimal? PledgeInitialPaymentAmount { get; set; }

        [DataField]
        public decimal PledgeIntervalAmount { get; set; }

        [DataField]
        public int PledgeTotalPayments { get; set; }

        /// <summary>
        /// Changing this triggers MainForm's "Donation Template Calc" reaction. That reaction
        /// copies the template's fund, appeal, campaign and metadata group into the form, or clears
        /// only FundID when no template is found.
        /// </summary>
        [DataField]
        [NiceName("Donation Template")]
        [PicklistField(PicklistName = typeof(DonationTemplate.DonationTemplatePickList), Mode = PicklistMode.Local)]
        public Guid? DonationTemplateID { get; set; }

        /// <summary>
        /// Fund, appeal and campaign picklists are all filtered by DonationCampaignID.
        /// </summary>
        [DataField]
        [NiceName("Fund")]
        [PicklistField(PicklistName = typeof(Fund.FundPickList), Mode = PicklistMode.Local, DynamicPropertyName = "DonationCampaignID")]
        public Guid? FundID { get; set; }

        /// <summary>
        /// ApplyPayment adds a ". Donation Appeal: &lt;title&gt;" clause to its memo whenever this
        /// is set, taking the title from DonationAppealTitle in the same request. The donation
        /// template reaction can overwrite this value.
        /// </summary>
        [DataField]
        [NiceName("Appeal")]
        [PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), Mode = PicklistMode.Local, DynamicPropertyName = "DonationCampaignID")]
        public Guid? DonationAppealID { get; set; }

        /// <summary>
        /// Its own picklist names this property as DynamicPropertyName, just as the fund and appeal
        /// picklists do. When it is set, it supplies the first clause of ApplyPayment's memo, with
        /// DonationCampaignTitle taken from the request.
        /// </summary>
        [DataField]
        [NiceName("Campaign")]
        [PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.Local, DynamicPropertyName = "DonationCampaignID")]
        public Guid? DonationCampaignID { get; set; }

        [DataField]
        public bool ShowGivingLevels { get; set; }

        [DataField]
        public List<DonationTemplateGivingLevel.Full> GivingLevels { get; set; }

        [DataField]
        public Guid? DonationTemplateGivingLevelID { get; set; }

        /// <summary>
        /// This is shown, with its help text, only in the gift matching block for the None or
        /// Waiting statuses, below the Attach and New Donation buttons.
        /// </summary>
        [DataField]
        [NiceName("Enter name of entity that will match this gift")]
        [DoNotEncode]
        public string GiftMatchingName { get; set; }

        /// <summary>
        /// Each of the three gift matching blocks shows this text only when it exists.
        /// DetachMatchingGift replaces it with text built by GetNiceGiftMatchingInformation from
        /// the donation it reads again.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string GiftMatchingDescription { get; set; }

        /// <summary>
        /// This selects one of the three gift matching blocks in MainForm: None or Waiting (attach
        /// or create), Complete (view or detach), or Is Match Gift (view the original).
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string GiftMatchingStatus { get; set; }

        /// <summary>
        /// SendInitialThankYou and SendYearEndThankYou share one row at a flex width of 6 each,
        /// while the pledge-complete and recurring checkboxes each take a full row.
        /// </summary>
        [DataField]
        [NiceName("Send Initial Thank You")]
        public bool SendInitialThankYou { get; set; }

        [DataField]
        [NiceName("Send Year-End Thank You")]
        public bool SendYearEndThankYou { get; set; }

        [DataField]
        [NiceName("Send Pledge Completed Thank You")]
        public bool SendPledgeCompleteThankYou { get; set; }

        /// <summary>
        /// Its checkbox and batch line sit in a container that also needs GiveOption to equal
        /// "Recur". For any other gift option neither shows, whatever RecurringGiftThankYouTitle
        /// holds.
        /// </summary>
        [DataField]
        [NiceName("Send Recurring Gift Thank You")]
        public bool SendRecurringGiftThankYou { get; set; }

        /// <summary>
        /// While a batch title is null, the matching Send checkbox shows. Once it is set, the
        /// checkbox hides and the batch name shows instead. The other three thank-you titles work
        /// the same way.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string InitialThankYouTitle { get; set; }

        [DataField]
        [DoNotEncode]
        public string YearEndThankYouTitle { get; set; }

        [DataField]
        [DoNotEncode]
        public string PledgeCompleteThankYouTitle { get; set; }

        [DataField]
        [DoNotEncode]
        public string RecurringGiftThankYouTitle { get; set; }

        /// <summary>
        /// The picklist shows SolicitorPersonTitle as its display text, and type-ahead is off.
        /// </summary>
        [DataField]
        [NiceName("Solicited By Person")]
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickList), AllowNew = false, Mode = PicklistMode.Dynamic, JITDisplayPropertyName = "SolicitorPersonTitle")]
        public Guid? SolicitorPersonID { get; set; }

        /// <summary>
        /// Note, DonorsNote and PersonalizedNote are text areas in MAINFORM's collapsed "Notes,
        /// Solicitor, and Misc" fieldset, next to SolicitorPersonID.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string Note { get; set; }

        [DataField]
        [DoNotEncode]
        public string DonorsNote { get; set; }

        [DataField]
        [DoNotEncode]
        public string PersonalizedNote { get; set; }

        /// <summary>
        /// Both status layouts print this as the heading. STATUSFORM prints it in every branch,
        /// whether or not a recurring template is set.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string TypeDescription { get; set; }

        [DataField]
        [DoNotEncode]
        public string TypeSubDescription { get; set; }

        /// <summary>
        /// PaymentDescription and PledgeDescription each get their own paragraph in both status
        /// layouts, and only when not empty. PledgeDescription comes first.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string PaymentDescription { get; set; }

        /// <summary>
        /// This is a ManagedDate string. Both payment forms place it with FieldConfiguration.Auto,
        /// and the payment actions read it from the AdminDonationShape they parse and pass it on
        /// unchanged.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Payment Date (Today's date will be used for payment processed by Authorize.Net)")]
        [DoNotEncode]
        public string PaymentDate { get; set; }


        [DataField]
        [DoNotEncode]
        public string LastPaymentMadeDescription { get; set; }

        [DataField]
        [DoNotEncode]
        public string PledgeDescription { get; set; }

        /// <summary>
        /// The in-kind fields sit in a MAINFORM fieldset shown only when GiveOption is "InKind".
        /// Save decides its process flag from InKind instead, and that is a separate field.
        /// </summary>
        [DataField]
        [IsTextArea]
        [NiceName("Description of In-Kind Gift")]
        [DoNotEncode]
        public string InKindDescription { get; set; }

        [DataField]
        [NiceName("Donor's perceived value of this Gift")]
        public decimal? InKindPerceivedValue { get; set; }

        [DataField]
        [NiceName("Fair market value")]
        public decimal? InKindFairMarketValue { get; set; }

        /// <summary>
        /// Save reads this after ApplyDictionary to choose the process argument of
        /// UpdateWithMetaData. MAINFORM lists it in DataFields but places no control for it.
        /// </summary>
        [DataField]
        public bool InKind { get; set; }

        /// <summary>
        /// This gates the payments and schedule fieldsets and the progress row in both summary
        /// layouts.
        /// </summary>
        [DataField]
        public bool ShowPaymentInfo { get; set; }

        /// <summary>
        /// Both the next-payment line and the overdue warning print this through the date helper
        /// with the 'm/d/Y' format. In the overdue line it is the date the missed amount was due.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string NextPaymentDate { get; set; }

        /// <summary>
        /// This is shown in the "Next Payment of ... due on ..." line of STATUSFORM and
        /// MAKEPAYMENTFORM. That line appears whenever Overdue is not true.
        /// </summary>
        [DataField]
        public decimal? NextPaymentAmount { get; set; }

        /// <summary>
        /// This is shown only in the red overdue paragraph, which appears when Overdue is true.
        /// STATUSFORM and MAKEPAYMENTFORM both carry that paragraph.
        /// </summary>
        [DataField]
        public decimal? OverdueAmount { get; set; }

        /// <summary>
        /// This switches between the next-payment line and the overdue warning, which shows
        /// OverdueAmount.
        /// </summary>
        [DataField]
        public bool Overdue { get; set; }

        /// <summary>
        /// MAINFORM lists Created, Modified, CreatedBy and ModifiedBy in its DataFields but places
        /// no field for any of them.
        /// </summary>
        [DataField]
        [ManagedDateTime]
        public DateTime Created { get; set; }

        [DataField]
        [ManagedDateTime]
        public DateTime Modified { get; set; }

        [DataField]
        public Guid? CreatedBy { get; set; }

        [DataField]
        public Guid? ModifiedBy { get; set; }

        [DataField]
        [NiceName("Solicitor Person Name")]
        public string SolicitorPersonTitle { get; set; }


        /// <summary>
        /// STATUSFORM prints this only inside the paragraph gated on TaxDeductibleAmount, so a
        /// value received with no tax deductible amount does not appear in the status box. On
        /// MAINFORM it is a money field that cannot go negative, in the collapsed Value Received
        /// fieldset.
        /// </summary>
        [DataField]
        [NiceName("Value Received")]
        public decimal? ValueReceived { get; set; }

        /// <summary>
        /// This is placed on MAINFORM with a quick tip that repeats its help text, next to the
        /// value received and its description.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Value Received Date",
            "This value should match the date that the user received the goods or services. Typically, this is the same date that the donation was created (e.g., if the user paid for the donation AND the goods/services at the time they made the donation, then this date will match the date of the donation). However, in certain circumstances, the user may not actually pay for the goods/services received until a later date (e.g., it may be conditional upon final payment of the pledge) in which case the value received date may differ from the donation date. This value is used to determine what calendar year will be used to report the value received. If a user makes a donation and pays for the goods/services at the time of the donation, then the tax receipt the user receives for tax-filing will display the value received during the same calendar year in which they paid for their donation. If, on the other hand, a user makes, for example, a pledge on December 31 of a certain year BUT does not actually pay for the pledge until the following calendar year, then you may want to show a value received date for the following calendar year rather than the year in which the user initially made the pledge. The tax receipt letter for the user would not include the value received for that pledge on year one but instead would be reflected on the tax receipt they receive for the calendar year AFTER they created the pledge, since that's when they actually paid for the donation and received their goods/services.")]
        public string ValueReceivedDate { get; set; }

        [DataField]
        [NiceName("Value Received Description")]
        public string ValueReceivedDescription { get; set; }

        /// <summary>
        /// STATUSFORM's Value Received paragraph is gated on this field with notEmpty. When the
        /// check passes, the paragraph prints both amounts.
        /// </summary>
        [DataField]
        [NiceName("Tax Deductible Amount")]
        public decimal? TaxDeductibleAmount { get; set; }

        [DataField]
        public bool ShowSubscriptions { get
            {
                // PaymentSubscriptions is read only from the object being transformed, and
                // StatusForm lists it as a data field. Null or an empty list hides the
                // subscriptions fieldset.
                var logs = GetFromTransformObject<List<PaymentSubscription.Full>>("PaymentSubscriptions");
                // For example, two subscriptions give 2 > 0, so this is true and the "Subscription
                // IDs (For Ref.)" fieldset shows in STATUSFORM. SMALLSUMMARYFORM has no
                // subscriptions fieldset, so there the flag changes nothing.
                return logs != null && logs.Count > 0;
            }
        }

        /// <summary>
        /// MAINFORM edits this in its own collapsed Tracking Data fieldset.
        /// </summary>
        [DataField]
        [NiceName("Tracking Data")]
        public string TrackingData { get; set; }

        #endregion

        #region States

        /// <summary>
        /// MainForm embeds this state in its Donation Information box through
        /// SubviewConfiguration.Simple with the command "STATUS".
        /// </summary>
        public StateConfiguration Status
        {
            get
            {
                // STATUS and SMALLSUMMARY share this loader and these types but render different
                // layouts. The types cover what ApplyPayment and ApplyMissedPayment change, so
                // keep the lists in step.
                return new StateConfiguration()
                {
                    Command = "STATUS",
                    LayoutCommand = "STATUSFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetExistingDonationAsAdminShapeWithPayments"),
                    OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(Payment), typeof(PaymentSchedule), typeof(PaymentAppliedToInvoice) }
                };
            }
        }

        public StateConfiguration SmallSummary
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "SMALLSUMMARY",
                    LayoutCommand = "SMALLSUMMARYFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetExistingDonationAsAdminShapeWithPayments"),
                    OperatingOnTypes = new List<Type>() { typeof(Donation), typeof(Payment), typeof(PaymentSchedule), typeof(PaymentAppliedToInvoice) }
                };
            }
        }

        /// <summary>
        /// MainForm embeds this state in its Donor Profile Information box, with the loader working
        /// from the donation.
        /// </summary>
        public StateConfiguration DonorProfile
        {
            get
            {
                // DONORPROFILE and DONORPROFILEFORRECUR share a layout. This one loads for a
                // donation, the next for a recurring gift template.
                return new StateConfiguration()
                {
                    Command = "DONORPROFILE",
                    LayoutCommand = "DONORPROFILEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetDonorProfileInformationForDonation"),
                    OperatingOnTypes = new List<Type>() { typeof(DonorProfile), typeof(Address), typeof(AddressJoin), typeof(PhoneNumber), typeof(PhoneNumberJoin),
                    typeof(EmailAddress), typeof(DonorProfileJoin) }
                };
            }
        }

        /// <summary>
        /// Both donor profile states render DONORPROFILEFORM, whose edit button opens
        /// DonorProfileView for the profile. Only the loader differs between them.
        /// </summary>
        public StateConfiguration DonorProfileForRecur
        {
            get
            {
                return new StateConfiguration()
                {
                    Command = "DONORPROFILEFORRECUR",
                    LayoutCommand = "DONORPROFILEFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetDonorProfileInformationForDonationRecurTemplate"),
                    OperatingOnTypes = new List<Type>() { typeof(DonorProfile), typeof(Address), typeof(AddressJoin), typeof(PhoneNumber), typeof(PhoneNumberJoin),
                        typeof(EmailAddress), typeof(DonorProfileJoin) }
                };
            }
        }

        public StateConfiguration MainEmpty
        {
            get
            {
                // Main builds a new StateConfiguration on every read, so renaming the command and
                // swapping the method here leaves the MAIN state as it is.
                var main = this.Main;
                main.Command = "MAINEMPTY";
                var method = main.Method;
                // MAINEMPTY reuses Main's layout and security, but always runs the loader with
                // null parameters, so the form opens without any existing donation's values. The
                // loader is copied into a local first: a lambda that read main.Method would find
                // this new lambda after the assignment below and call itself without end.
                main.Method = MethodConfiguration.LambdaMethod(p => method.Invoke(null));
                // For example, reading MainEmpty yields Command "MAINEMPTY", LayoutCommand
                // "MAINFORM", the Donation ADD check and a loader called with null. A later read
                // of Main still yields Command "MAIN" with the original loader.
                return main;
            }
        }

        /// <summary>
        /// Opening this state needs the ADD permission on Donation, and MAINEMPTY inherits the same
        /// check. Its loader returns the donation without payments.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                // MAIN uses the loader without payments. The payment summary reaches the form
                // through the embedded STATUS subview.
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    SecureWith = new ViewSecurity(typeof(Donation), "ADD"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetExistingDonationAsAdminShape"),
                };
            }
        }

        /// <summary>
        /// STATUSFORM's Make Payment button names this state and passes DonationID in
        /// data-parameters.
        /// </summary>
        public StateConfiguration MakePayment
        {
            get
            {
                // This needs permission to add a Payment, unlike the donation states.
                return new StateConfiguration()
                {
                    Command = "MAKEPAYMENT",
                    LayoutCommand = "MAKEPAYMENTFORM",
                    SecureWith = new ViewSecurity(typeof(Payment), "ADD"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetExistingDonationAsAdminShapeWithPaymentsForPayment"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        public StateConfiguration MakeMissedPayment
        {
            get
            {
                // The loader for missed payments supplies DeclinedPaymentID, which the form posts
                // back to ApplyMissedPayment.
                return new StateConfiguration()
                {
                    Command = "MAKEMISSEDPAYMENT",
                    LayoutCommand = "MAKEMISSEDPAYMENTFORM",
                    SecureWith = new ViewSecurity(typeof(Payment), "ADD"),
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetExistingDonationAsAdminShapeWithPaymentsForMissedPayment"),
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }


        #endregion

        #region Actions

        /// <summary>
        /// This is MAINFORM's Save toolbar item. Donation is its only operating type, while the
        /// payment actions also list Payment and PaymentAppliedToInvoice.
        /// </summary>
        public ActionConfiguration Save
        {
            get
            {
                // The form's dirty state is reset and the form closes once the save returns.
                return new ActionConfiguration()

                {
                    Command = "SAVE",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Save and Close", "tw-icon-saveandclose"),
                    ResetDirty = true,
                    CausesDataChange = true,
                    Close = true,
                    OperatingOnTypes = new List<Type>() { typeof(Donation) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // This shape is parsed from the same parameters only to read
                        // DonateAnonymously, which Donation stores under another name.
                        var viewShape = new AdminDonationShape();
                        viewShape.ApplyDictionary(p);
                        // DonationID must be in the request. On a missing ID, .Value throws
                        // InvalidOperationException before anything is loaded or saved.
                        var donationID = p.GetValueOr<Guid?>("DonationID", default(Guid?));
                        // The stored record is loaded before anything from the request is applied.
                        // It supplies both the base values and the fields the request must not
                        // change.
                        var donation = Donation.App.Get(donationID.Value);
                        // A separate Donation is filled and saved, so donation keeps its stored
                        // values for the DonationType, DonatedOn fallback and InvoiceID
                        // assignments further down.
                        var shapeToSave = new Donation();
                        // CopyProperties has to run before ApplyDictionary. Every field the form
                        // did not post keeps its stored value, and the posted values overwrite
                        // only what the form sent. In the reverse order the stored record would
                        // wipe out the edits.
                        shapeToSave.CopyProperties(donation);
                        shapeToSave.ApplyDictionary(p);
                        // The form posts DonateAnonymously while the entity keeps the flag as
                        // Anonymous. ApplyDictionary cannot match these names, so the value is
                        // taken from the view shape parsed above.
                        shapeToSave.Anonymous = viewShape.DonateAnonymously;
                        // These assignments must stay after ApplyDictionary. The donation type and
                        // the invoice link are always taken from the stored donation, whatever the
                        // request carries.
                        shapeToSave.DonationType = donation.DonationType;
                        // When the request has no OverrideDonatedOnDate, the stored DonatedOn is
                        // kept.
                        shapeToSave.DonatedOn = p.GetValueOr<string>("OverrideDonatedOnDate", donation.DonatedOn);
                        shapeToSave.InvoiceID = donation.InvoiceID;
                        // MetaDatas is the value posted by the "Additional Donation Information"
                        // subview under WithPropertyName("MetaDatas"). It is null when the request
                        // has no such entry, and it is handed on as is.
                        var metaDatas = p.GetValueOr<ParameterDictionary>("MetaDatas", null);
                        var process = true;
                        // An in-kind gift is saved with the process flag false. InKind is read
                        // after ApplyDictionary, so the posted value decides this, not the stored
                        // one.
                        if (shapeToSave.InKind)
                            process = false;
                        // For example, a posted InKind of true calls
                        // UpdateWithMetaData(shapeToSave, metaDatas, false, false), and any other
                        // gift passes true as the third argument. The fourth argument is false in
                        // every case.
                        var result = Donation.App.UpdateWithMetaData(shapeToSave, metaDatas, process, false);
                        // Only the outcome of the update goes back to the client, not the saved
                        // record. The action closes the form and resets its dirty state.
                        result.Data = null;
                        return result;
                    })
                };
            }
        }

        /// <summary>
        /// MAKEPAYMENTFORM's toolbar names this action. After it runs, the form closes and its
        /// dirty state is reset.
        /// </summary>
        public ActionConfiguration ApplyPayment
        {
            get
            {
                // The types include PaymentSchedule, which the missed-payment action leaves out.
                return new ActionConfiguration()
                {
                    Command = "APPLYPAYMENT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Apply Payment", "tw-icon-saveandclose"),
                    ResetDirty = true,
                    CausesDataChange = true,
                    Close = true,
                    OperatingOnTypes = new List<Type>() { typeof(Payment), typeof(PaymentAppliedToInvoice), typeof(PaymentSchedule), typeof(Donation) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // DonationID must be posted, or .Value throws before the payment is
                        // applied.
                        var donationID = p.GetValueOr<Guid?>("DonationID", default(Guid?));
                        // A missing ApplyPledgeAmount becomes 0 and is passed on unchanged. The
                        // MakePayment form only blocks negative entries.
                        var applyAmount = p.GetValueOr<decimal>("ApplyPledgeAmount", 0);
                        // An unposted checkbox counts as false, so no confirmation email is
                        // requested unless the form sends true.
                        var sendEmail = p.GetValueOr<bool>("SendConfirmationEmail", false);
                        var shapeToSave = new AdminDonationShape();
                        shapeToSave.ApplyDictionary(p);
                        // The date comes from the parsed shape and is handed on unchanged. The
                        // memo below is also built from this shape, not from stored records.
                        var paymentDate = shapeToSave.PaymentDate;
                        // The memo gets one clause per lookup that is set, in this order:
                        // campaign, appeal, fund. Each Format puts a space in front of the text
                        // built so far. For example, with only a campaign set it becomes " <base
                        // text>. Donation Campaign: <campaign title>".
                        var memo = String.Format("Payment run through {0} for: Donation (Pledge Installment)", RebrandingConfig.SystemName);
                        // The titles come from the posted parameters through ApplyDictionary, not
                        // from a lookup. An ID posted without its title gives an empty name after
                        // the label.
                        if (shapeToSave.DonationCampaignID != null)
                            memo = String.Format(" {0}. Donation Campaign: {1}", memo, shapeToSave.DonationCampaignTitle);
                        // For example, with campaign C, appeal A and fund F all set, the memo
                        // becomes "   <base text>. Donation Campaign: C. Donation Appeal: A.
                        // Donation Fund: F". It starts with three spaces, one from each step.
                        if (shapeToSave.DonationAppealID != null)
                            memo = String.Format(" {0}. Donation Appeal: {1}", memo, shapeToSave.DonationAppealTitle);
                        // With only the appeal and fund set, the campaign step is skipped, so the
                        // memo starts with two spaces: "  <base text>. Donation Appeal: A.
                        // Donation Fund: F".
                        if (shapeToSave.FundID != null)
                            memo = String.Format(" {0}. Donation Fund: {1}", memo, shapeToSave.FundTitle);
                        // The payment goes against the donation as a whole, not a chosen schedule
                        // row, together with the payment options, date and confirmation choice
                        // from the form.
                        return Donation.App.ApplyOfflinePaymentToPledge(donationID.Value, applyAmount, shapeToSave.PaymentOptions, paymentDate, sendEmail, memo);
                    })
                };
            }
        }

        /// <summary>
        /// MAKEMISSEDPAYMENTFORM's toolbar names this action. Like ApplyPayment, it closes the form
        /// and resets its dirty state after running.
        /// </summary>
        public ActionConfiguration ApplyMissedPayment
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "APPLYMISSEDPAYMENT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Apply Payment", "tw-icon-saveandclose"),
                    ResetDirty = true,
                    CausesDataChange = true,
                    Close = true,
                    OperatingOnTypes = new List<Type>() { typeof(Payment), typeof(PaymentAppliedToInvoice), typeof(Donation) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // This path is keyed by the declined payment, not by the donation.
                        // DeclinedPaymentID must be in the request, or .Value throws.
                        var declinedPaymentID = p.GetValueOr<Guid?>("DeclinedPaymentID", default(Guid?));
                        var sendEmail = p.GetValueOr<bool>("SendConfirmationEmail", false);
                        var shapeToSave = new AdminDonationShape();
                        // ApplyDictionary fills the three values this action reads from the shape:
                        // GivingName for the memo, PaymentOptions from the payment subview, and
                        // PaymentDate.
                        shapeToSave.ApplyDictionary(p);
                        var paymentDate = shapeToSave.PaymentDate;
                        // The memo uses the posted giving name. An empty GivingName leaves just
                        // "Missed payment for ".
                        var memo = String.Format("Missed payment for {0}", shapeToSave.GivingName);
                        // No amount is passed. On the missed-payment form ApplyPledgeAmount is
                        // display-only (rendered through WithTemplate), so the callee works out
                        // the amount from the declined payment ID.
                        return Donation.App.ApplyOfflinePaymentForPledgeMissedPayment(declinedPaymentID.Value, shapeToSave.PaymentOptions, paymentDate, sendEmail, memo);
                    })
                };
            }
        }

        /// <summary>
        /// The Detach button of the Complete gift matching block runs this. Unlike Save and the
        /// payment actions, it neither closes the form nor resets its dirty state, so the donation
        /// stays open for further edits.
        /// </summary>
        public ActionConfiguration DetachMatchingGift
        {
            get
            {
                return new ActionConfiguration()
                {
                    Command = "DETACHMATCHINGGIFT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    ApplyParametersOnReturn = new List<string>() { "GiftMatchingStatus", "UseMatchingGiftDonationID", "GiftMatchingDescription" },
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type>() { typeof(Donation) },
                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // DonationID must be in the request, or .Value throws before anything is
                        // detached.
                        var donationID = p.GetValueOr<Guid?>("DonationID", default(Guid?));
                        var result = Donation.App.DetachMatchingGift(donationID.Value);
                        // On failure the result goes back untouched and the form keeps its current
                        // gift matching values.
                        if (result.WasSuccessful)
                        {
                            // The donation is read again after detaching, so the status and
                            // description reflect what was stored, not what was posted.
                            var donation = Donation.App.GetFull(donationID.Value);
                            string status;
                            string description;
                            // The out arguments come back description first, then status, and each
                            // is copied under its own key below.
                            Donation.App.GetNiceGiftMatchingInformation(donation, out description, out status);
                            // These keys must match ApplyParametersOnReturn, which copies exactly
                            // these three back into the form. MainForm lists the same three in
                            // IgnoreDirtyOn, so this update does not count as an unsaved change.
                            var passingParameters = new ParameterDictionary();
                            passingParameters["GiftMatchingStatus"] = status;
                            passingParameters["GiftMatchingDescription"] = description;
                            // Null leaves the "View Matching Gift" and "View Original Gift"
                            // buttons, which map this ID into DonationID, with nothing to open.
                            passingParameters["UseMatchingGiftDonationID"] = null;
                            // On success the whole result payload is this dictionary, which
                            // ApplyParametersOnReturn copies into the form.
                            result.Data = passingParameters;
                        }
                        return result;
                    })
                };
            }
        }

        /// <summary>
        /// MAINFORM and both payment forms name this action in their toolbars.
        /// </summary>
        public ActionConfiguration Close
        {
            get { return ActionLibrary.Close("Close", "Cancel"); }
        }

        /// <summary>
        /// This opens IModifiableViewer's VIEW command in a separate window for the selected
        /// donation.
        /// </summary>
        public ViewLinkConfiguration ViewModificationData
        {
            get
            {
                // IModifiableViewer takes the key as ID, so DonationID is renamed on the way.
                var map = new ParameterMap("DonationID", "ID");
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(IModifiableViewer),
                    Command = "VIEW",
                    Label = LabelConfiguration.TextAndIconAndQtip("Created and Modified Info", "tw-icon-creation", "View Created and Modified Information"),
                    Launch = LaunchConfiguration.Window,
                    ParameterMapping = map,
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst()
                };
            }
        }

        #endregion

        #region View Links

        /// <summary>
        /// The Attach button in the None or Waiting gift matching block opens
        /// DonationGiftMatchingView's ATTACH command with LaunchConfiguration.InlineSlide.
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
                    Launch = LaunchConfiguration.InlineSlide
                };
            }
        }

        /// <summary>
        /// The New Donation button in the same block opens this. Only DonationID reaches the
        /// NEWMATCHINGGIFTFOR command, so none of this donation's donor, amount or gift matching
        /// values carry into the new form.
        /// </summary>
        public ViewLinkConfiguration CreateMatchingGift
        {
            get
            {
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationAdminNewView),
                    Command = "NEWMATCHINGGIFTFOR",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Launch = LaunchConfiguration.InlineSlide,
                    IgnoreParameters = new List<string>() { "-DonationID", "*" } //clear all parameters except DonationID
                };
            }
        }

        /// <summary>
        /// Unlike AnotherForNone, this needs a selected row and keeps every parameter except the
        /// two it ignores.
        /// </summary>
        public ViewLinkConfiguration AnotherForDonor
        {
            get
            {
                // DonationRecurTemplateID is dropped as well, so the new gift is not tied to this
                // one's recurring template. The remaining donor parameters carry over to the
                // MAINFORMFORALREADY layout.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationAdminNewView),
                    Command = "MAIN",
                    LayoutCommand = "MAINFORMFORALREADY",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Enter Another Donation for this Donor", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.Inline,
                    IgnoreParameters = new List<string>() { "DonationID", "DonationRecurTemplateID" }, //clear the donationID so that it does not carry over
                };
            }
        }

        public ViewLinkConfiguration AnotherForNone
        {
            get
            {

                // Selection None lets this open with no row selected. With every parameter
                // dropped, the new view starts in MAINEMPTY.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationAdminNewView),
                    Command = "MAINEMPTY",
                    Selection = SelectionConfiguration.None(),
                    Label = LabelConfiguration.TextAndIcon("New Blank Donation Form", "tw-icon-addnew"),
                    IgnoreParameters = new List<string>() { "*" }, //clear all parameters
                    Launch = LaunchConfiguration.Inline
                };
            }
        }

        public ViewLinkConfiguration ViewRecur
        {
            get
            {
                // Opened from the status header, which passes DonationRecurTemplateID in
                // data-parameters.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationRecurTemplateView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("View Recurring Gift Template", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Inline,
                };
            }
        }

        public ViewLinkConfiguration ViewInvoice
        {
            get
            {
                // Opened from the status box, whose button is rendered only when InvoiceID exists.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(InvoiceView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.Html("View Invoice"),
                    Launch = LaunchConfiguration.InlineSlide,
                };
            }
        }

        public ViewLinkConfiguration EditDonorProfile
        {
            get
            {
                // Opened from DONORPROFILEFORM with DonorProfileID in data-parameters.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonorProfileView),
                    Command = "EDIT",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.Html("edit"),
                    Launch = LaunchConfiguration.InlineSlide
                };
            }
        }

        /// <summary>
        /// The button passes DonationID to DonationChangePledgeView's MAIN command.
        /// </summary>
        public ViewLinkConfiguration ChangePledge
        {
            get
            {
                // The status header renders this button only while ShowEditPledge is true.
                return new ViewLinkConfiguration()
                {
                    ViewName = typeof(DonationChangePledgeView),
                    Command = "MAIN",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.Html("Change Pledge"),
                    Launch = LaunchConfiguration.InlineSlide
                };
            }
        }

        #endregion

        #region Templates

        /// <summary>
        /// Both ARB templates return fixed HTML with no placeholders, built anew on each read.
        /// </summary>
        [TemplateField]
        public string ARBGiftMessageTemplate
        {
            get
            {
                return
@"<div class=""tw-arb-message"">NOTE: Recurring Gifts will not charge your card or account immediately.</div>";
            }
        }

        [TemplateField]
        public string ARBPledgeMessageTemplate
        {
            get
            {
                return
@"<div class=""tw-arb-message"">NOTE: Online Pledge installment payments will not charge your card or account immediately.</div>";
            }
        }
        #endregion

        #region Layouts
        
        /// <summary>
        /// STATUSFORM's template branches in this order. A recurring template ID shows the heading
        /// with a View Recurring Gift Parent button; otherwise ShowEditPledge true shows the
        /// heading, the next-payment or overdue line, the due-today line and Change Pledge, and
        /// false shows only the heading. The descriptions and invoice button follow, then the
        /// progress bar and Make Payment when ShowPaymentInfo is true. For example, a pledge with
        /// no template, ShowEditPledge true, Overdue true and DueToday false shows the heading, the
        /// red overdue paragraph and Change Pledge.
        /// </summary>
        public LayoutConfiguration StatusForm
        {
            get
            {
                // DataFields lists the values this layout receives. The template and the
                // data-aware fieldsets read only these names, so keep the list in step with the
                // template text.
                return new FormConfiguration()
                {
                    LayoutCommand = "STATUSFORM",
                    DataFields = new List<string>()
                    { 
                        "DonationID", "GiveOption", "GiveOncePaymentScheduleChoice", "TypeDescription", "TypeSubDescription", "PaymentDescription", "LastPaymentMadeDescription", "PledgeDescription", "ShowEditPledge", 
                        "Payments", "ShowMakePayment",
                        "PaymentSchedules", "PledgeCompletePercent", "ShowPledgeComplete", "AmountRemaining", "ShowPaymentInfo", "InvoiceID", "PledgeLogs", "ShowPledgeLogs", "DonationRecurTemplateID",
                        "NextPaymentDate", "NextPaymentAmount", "OverdueAmount", "Overdue", "DueToday", "ValueReceived", "TaxDeductibleAmount", "PaymentSubscriptions", "ShowSubscriptions"
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"
                            {{#notEmpty DonationRecurTemplateID}}
                                        <div class=""row"">
                                            <h4 class=""col-sm-9"">{{TypeDescription}}</h4>
                                            <div class=""col-sm-3"">
                                                <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary tw-button-go-right"" data-action-property-name=""ViewRecur""
                                                data-parameters='{ ""DonationRecurTemplateID"": ""{{DonationRecurTemplateID}}"" }'>View Recurring Gift Parent</a>
                                            </div>
                                        </div>
                            {{/notEmpty}}
                            {{#empty DonationRecurTemplateID}}
                                {{#equal ShowEditPledge true}}
                                <div class=""row"">
                                    <div class=""col-md-9"">
                                        <h4>{{TypeDescription}}</h4>
                                        {{#notEqual Overdue true}}
                                        <h5>Next Payment of {{money NextPaymentAmount}} due on {{date NextPaymentDate 'm/d/Y'}}</h5>
                                        {{/notEqual}}                                                
                                        {{#equal Overdue true}}
                                        <p class=""red bolder"">Payment is overdue.<br/>{{money OverdueAmount}} was due on {{date NextPaymentDate 'm/d/Y'}}</p>
                                        {{/equal}}
                                        {{#equal DueToday true}}
                                        <p class=""bolder"">Payment is due today.</p>
                                        {{/equal}}
                                    </div>
                                    <div class=""col-md-3"">
                                        <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary tw-button-go-right"" data-action-property-name=""ChangePledge""
                                        data-parameters='{ ""DonationID"": ""{{DonationID}}"" }'>Change Pledge</a>
                                    </div>
                                </div>
                                {{/equal}}
                                {{#equal ShowEditPledge false}}
                                    <h4>{{TypeDescription}}</h4>
                                </div>
                                {{/equal}}
                            {{/empty}}
                            <div {{#exists InvoiceID}}class=""row""{{/exists}}>
                                <div {{#exists InvoiceID}}class=""col-sm-9""{{/exists}}>
                                    {{#notEmpty PledgeDescription}}<p>{{PledgeDescription}}</p>{{/notEmpty}}
                                    {{#notEmpty PaymentDescription}}<p>{{PaymentDescription}}</p>{{/notEmpty}}
                                    {{#notEmpty TaxDeductibleAmount}}<p>Value Received: {{money ValueReceived}} <br />Tax Deductible Amount: {{money TaxDeductibleAmount}}</p>{{/notEmpty}}
                                </div>
                                {{#exists InvoiceID}}
                                <div class=""col-sm-3"">
                                        <a class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-primary tw-button-go-right"" data-action-property-name=""ViewInvoice""
                                        data-parameters='{ ""InvoiceID"": ""{{InvoiceID}}"" }'>View Invoice</a>
                                </div>
                                {{/exists}}
                            </div>
                            {{#equal ShowPaymentInfo true}}
                            <hr class=""tw-thin"" />
                            <div class=""row"">
                                {{#equal ShowPledgeComplete true}}
                                    <div class=""col-sm-8"">
                                        <span>Pledge is <b>{{PledgeCompletePercent}}%</b> complete </span>
                                        <span>
                                            <div class=""tw-progress-bar"">
                                                <div style=""width:{{PledgeCompletePercent}}%;""></div>
                                                <div style=""position: absolute; top: 20px; left: 40%; background-color:transparent;""><span{{#notEqual AmountRemaining 0}} class=""tw-donation-amount-incomplete;""{{/notEqual}}>{{money AmountRemaining}}</span> remains</div>
                                            </div>
                                        </span>
                                    </div>
                                {{/equal}}
                                {{#equal ShowMakePayment true}}
                                    <div class=""col-sm-4"">
                                        <div style=""height:40px;"">&nbsp;</div>
                                        <a style=""bottom:0;"" class=""tw-pointer btn btn-app tw-nice-button btn-minier btn-success tw-button-go-right"" data-action-property-name=""MakePayment""
                                        data-parameters='{ ""DonationID"": ""{{DonationID}}"" }'>Make Payment</a>
                                    </div>
                                {{/equal}}
                                </div>
                            </div>
                            <br/>
                            {{/equal}}
                        "),
                        new FH(new FFH() { GetPaymentsFieldset(), GetPaymentSchedulesFieldset() })
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowPaymentInfo", Value = true, Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals }),
                        new FH(new FFH() { GetPledgeLogsFieldset(), GetSubscriptionsFieldset() })
                    }
                };
            }
        }

        /// <summary>
        /// These are the same payment blocks as STATUSFORM, without the Change Pledge, Make
        /// Payment, invoice and recurring-gift links. AmountPaid is listed here but not there.
        /// </summary>
        public LayoutConfiguration SmallSummaryForm
        {
            // SMALLSUMMARYFORM adds the pledge-log fieldset on its own rather than in a row with
            // subscriptions, so subscription IDs never appear here. Its template has no branch on
            // DonationRecurTemplateID and always prints TypeDescription first.
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "SMALLSUMMARYFORM",
                    DataFields = new List<string>()
                    { 
                        "DonationID", "GiveOption", "GiveOncePaymentScheduleChoice", "TypeDescription", "TypeSubDescription", "PaymentDescription", "LastPaymentMadeDescription", "PledgeDescription",
                        "Payments", 
                        "PaymentSchedules", "PledgeCompletePercent", "ShowPledgeComplete", "AmountRemaining", "AmountPaid",  "ShowPaymentInfo", "PledgeLogs", "ShowPledgeLogs"
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"
                            <h4>{{TypeDescription}}</h4>
                            {{#notEmpty PledgeDescription}}<p>{{PledgeDescription}}</p>{{/notEmpty}}
                            {{#notEmpty PaymentDescription}}<p>{{PaymentDescription}}</p>{{/notEmpty}}
                            {{#equal ShowPaymentInfo true}}
                            <hr class=""tw-thin"" />
                            <div class=""row"">
                                {{#equal ShowPledgeComplete true}}
                                    <div class=""col-sm-8"">
                                        <span>Pledge is <b>{{PledgeCompletePercent}}%</b> complete </span>
                                        <span>
                                            <div class=""tw-progress-bar"">
                                                <div style=""width:{{PledgeCompletePercent}}%;""></div>
                                                <div style=""position: absolute; top: 20px; left: 40%; background-color:transparent;""><span{{#notEqual AmountRemaining 0}} class=""tw-donation-amount-incomplete;""{{/notEqual}}>{{money AmountRemaining}}</span> remains</div>
                                            </div>
                                        </span>
                                    </div>
                                {{/equal}}
                                </div>
                            </div>
                            <br/>
                            {{/equal}}                            
                        "),
                        new FH(new FFH() { GetPaymentsFieldset(), GetPaymentSchedulesFieldset() })
                            .WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = "ShowPaymentInfo", Value = true, Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals }),
                        GetPledgeLogsFieldset()
                    }
                };
            }
        }

        /// <summary>
        /// Each call builds a new fieldset, so the two summary layouts never share configuration
        /// objects.
        /// </summary>
        private static FieldSetConfiguration GetPaymentsFieldset()
        {
            // The fieldset is collapsible, starts collapsed, and holds the table from
            // DonationViewsLibrary.GetPaymentsTableTemplate, called with true.
            return new FieldSetConfiguration()
            {
                Collapsed = true,
                Collapsible = true,
                CssClass = "tw-tinytext",
                Label = LabelConfiguration.TextOnly("Applied Payments"),
                Items = new List<LayoutFieldConfiguration>()
                {
                    DonationViewsLibrary.GetPaymentsTableTemplate(true)
                }
            };
        }

        /// <summary>
        /// This is built the same way as GetPaymentsFieldset, around the payment schedule table
        /// template, and is also new on each call.
        /// </summary>
        private static FieldSetConfiguration GetPaymentSchedulesFieldset()
        {
            return new FieldSetConfiguration()
            {
                Collapsed = true,
                Collapsible = true,
                CssClass = "tw-tinytext",
                Label = LabelConfiguration.TextOnly("Payment Schedule"),
                Items = new List<LayoutFieldConfiguration>()
                {
                    DonationViewsLibrary.GetPaymentScheduleTableTemplate()
                }
            };
        }

        /// <summary>
        /// Hidden unless ShowPledgeLogs is true, which needs at least one pledge log in the loaded
        /// data.
        /// </summary>
        private static FieldSetConfiguration GetPledgeLogsFieldset()
        {
            // For example, a log with AmountChanged true, OldAmount 100 and NewAmount 150 renders
            // its date as m/d/Y, "by" and the ChangedBy name, then "Amount was changed from" the
            // money-formatted 100 "to" 150, followed by its Message. With AmountChanged false,
            // only the date, name and message appear.
            return new FieldSetConfiguration()
            {
                Collapsed = true,
                Collapsible = true,
                CssClass = "tw-tinytext",
                Label = LabelConfiguration.TextOnly("Pledge Change Log"),
                Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.TemplateField(@"
                        {{#each PledgeLogs}}
                            <p><b>{{date LogDate 'm/d/Y'}} by {{ChangedBy}}</b>: {{#equal AmountChanged true }}
                            <span>Amount was changed from {{money OldAmount}} to {{money NewAmount}}.</span>
                            {{/equal}}
                            {{Message}}</p>
                        {{/each}}
                    </div>
                    "),
                },
                DataAwareness = new DataAwareChangeConfiguration()
                {
                    PropertyName = "ShowPledgeLogs",
                    Value = true,
                    Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals
                }
            };
        }

        /// <summary>
        /// Hidden unless at least one payment subscription was loaded.
        /// </summary>
        private static FieldSetConfiguration GetSubscriptionsFieldset()
        {
            // Its rows come from DonationViewsLibrary.GetAllPaymentSubscriptionsTemplate, and only
            // STATUSFORM includes this fieldset.
            return new FieldSetConfiguration()
            {
                Collapsed = true,
                Collapsible = true,
                CssClass = "tw-tinytext",
                Label = LabelConfiguration.TextOnly("Subscription IDs (For Ref.)"),
                Items = new List<LayoutFieldConfiguration>()
                {
                    DonationViewsLibrary.GetAllPaymentSubscriptionsTemplate()
                },
                DataAwareness = new DataAwareChangeConfiguration()
                {
                    PropertyName = "ShowSubscriptions",
                    Value = true,
                    Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals
                }
            };
        }

        /// <summary>
        /// ApplyPledgeAmount, PaymentDate, SendConfirmationEmail and PaymentOptions are the values
        /// ApplyPayment reads back. DonationID rides along as a data field so the action can find
        /// the pledge. The checkbox shows only when HasConfirmationEmail is true; if it is not
        /// posted, the action treats it as false.
        /// </summary>
        public LayoutConfiguration MakePaymentForm
        {
            // For example, with Overdue false the intro prints the pledge Amount, GivingName and
            // AmountRemaining, followed by "Next Payment of ... due on ...". With Overdue true,
            // the red paragraph with OverdueAmount replaces that line. Focus starts on the amount
            // field, which refuses negative values.
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MAKEPAYMENTFORM",
                    DataFields = new List<string>()
                    {
                        "DonationID", "PaymentOptions", "GivingName", "DonorProfileTitle", "SearchName", "DonatedOn", "Amount", "Payments", 
                        "PaymentSchedules", "PledgeDescription", "ApplyPledgeAmount", "Amount", "AmountPaid", "AmountRemaining", "NextPaymentDate", "NextPaymentAmount", "OverdueAmount", "Overdue",
                        "SendConfirmationEmail", "HasConfirmationEmail", "PaymentDate"
                    },
                    Label = LabelConfiguration.TextOnly("Make Payment to Open Pledge"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("ApplyPayment"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    FocusPropertyName = "ApplyPledgeAmount",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"
                            <p>Make payment against Open Pledge of {{money Amount}} made by {{GivingName}}.<br/>{{money AmountRemaining}} remains to be paid.</p>
                            {{#notEqual Overdue true}}
                            <h5>Next Payment of {{money NextPaymentAmount}} due on {{date NextPaymentDate 'm/d/Y'}}</h5>
                            {{/notEqual}}                                                
                            {{#equal Overdue true}}
                            <p class=""red bolder"">Payment is overdue.<br/>{{money OverdueAmount}} was due on {{date NextPaymentDate 'm/d/Y'}}</p>
                            {{/equal}}
                        "),
                        FieldConfiguration.MoneyField("ApplyPledgeAmount", "Pay this Amount", new MoneyFieldConfiguration()
                            { AllowNegative = false}),
                        FieldConfiguration.Auto("PaymentDate"),
                        FieldConfiguration.CheckBox("SendConfirmationEmail").WithDataAwareness(new DataAwareChangeConfiguration
                            { PropertyName = "HasConfirmationEmail", Value = true, Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals }),
                        SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONS").WithPropertyName("PaymentOptions")
                    }
                };
            }
        }

        /// <summary>
        /// DeclinedPaymentID must stay in DataFields for ApplyMissedPayment. The amount is shown
        /// read-only through WithTemplate because the action never sends it.
        /// </summary>
        public LayoutConfiguration MakeMissedPaymentForm
        {
            // The intro states that the full missed amount must be paid and prints
            // ApplyPledgeAmount. Its toolbar runs ApplyMissedPayment instead of ApplyPayment, and
            // the rest of the form matches MAKEPAYMENTFORM.
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "MAKEMISSEDPAYMENTFORM",
                    DataFields = new List<string>()
                    {
                        "DeclinedPaymentID", "DonationID", "PaymentOptions", "GivingName", "DonorProfileTitle", "SearchName", "DonatedOn", "Amount", "Payments", 
                        "PaymentSchedules", "PledgeDescription", "ApplyPledgeAmount", "Amount", "AmountPaid", "AmountRemaining", "NextPaymentDate", "NextPaymentAmount", "OverdueAmount", "Overdue",
                        "SendConfirmationEmail", "HasConfirmationEmail", "PaymentDate"
                    },
                    Label = LabelConfiguration.TextOnly("Make Missed Payment on Open Automatic Pledge"),
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("ApplyMissedPayment"),
                        ToolbarItemConfiguration.Action("Close")
                    },
                    FocusPropertyName = "ApplyPledgeAmount",
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        FieldConfiguration.TemplateField(@"
                            <p>Make payment against Open Pledge of {{money Amount}} made by {{GivingName}}.</p>
                            <p>Because this Open Pledge is paid automatically, you must pay the missed payment's full amount of {{money ApplyPledgeAmount}}.
                        "),
                        FieldConfiguration.MoneyField("ApplyPledgeAmount", "Pay this Amount", new MoneyFieldConfiguration()
                            { AllowNegative = false })
                            .WithTemplate("{{money ApplyPledgeAmount}}"),
                        FieldConfiguration.Auto("PaymentDate"),
                        FieldConfiguration.CheckBox("SendConfirmationEmail").WithDataAwareness(new DataAwareChangeConfiguration
                            { PropertyName = "HasConfirmationEmail", Value = true, Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals }),
                        SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "NEWPAYMENTOPTIONS").WithPropertyName("PaymentOptions")
                    }
                };
            }
        }
        /// <summary>
        /// This is a read-only summary. The left column shows the hard-credit donor and contacts,
        /// the right column the profile and its members. The edit button passes DonorProfileID to
        /// EditDonorProfile.
        /// </summary>
        public LayoutConfiguration DonorProfileForm
        {
            // For example, a member with an address, no phone and an email prints "address/email"
            // on its contact line. Each present address or phone adds its text and a slash before
            // the email. The two columns each take a width of 6.
            get
            {
                return new FormConfiguration()
                {
                    LayoutCommand = "DONORPROFILEFORM",
                    DataFields = new List<string>()
                    {
                        "DonationID", "DonorProfileID", "DonorProfileTitle", "ParentID", "ParentTitle", "ParentSystemClassID", "ParentSystemClassTitle",
                         "PhoneNumberTitle", "EmailAddressTitle", "AddressTitle", "Members"
                    },
                    ListenForDataChanges = true,
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FH(new FFH()
                        {
                            { FieldConfiguration.TemplateField(@"
                                <h5>Donated By <span style='font-size: 11px'>(Hard Credit Recipient)</span></h5>
                                    <p>{{ParentTitle}} ({{ParentSystemClassTitle}})</p>
                                <h5>Mailing Address</h5>
                                    {{#empty AddressTitle}}None.{{/empty}}
                                    {{#notEmpty AddressTitle}}<p>{{AddressTitle}}</p>{{/notEmpty}}
                                <h5>Phone Number</h5>
                                    {{#empty PhoneNumberTitle}}None.{{/empty}}
                                    {{#notEmpty PhoneNumberTitle}}<p>{{PhoneNumberTitle}}</p>{{/notEmpty}}
                                <h5>Email Address</h5>
                                    {{#empty EmailAddressTitle}}None.{{/empty}}
                                    {{#notEmpty EmailAddressTitle}}<p>{{EmailAddressTitle}}</p>{{/notEmpty}}"), 6 },
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6),
                                new List<LayoutFieldConfiguration>()
                                {
                                    FieldConfiguration.TemplateField(@"<h5>Donor Profile<a style=""margin-left: 20px;"" class=""tw-button-go-right tw-pointer btn btn-app tw-nice-button btn-minier btn-primary"" data-action-property-name=""EditDonorProfile"" 
                                      data-parameters='{ ""DonorProfileID"": ""{{DonorProfileID}}"" }'>edit</a></h5>
                                    <p>{{DonorProfileTitle}}</p>
                                    <h5>Profile Members</h5>
                                    {{#each Members}}
                                        <div>
                                            <p>{{SearchName}}{{#equal Default true}} <b style='font-size: 11px; color: #666'>(Default)</b>{{/equal}}</p>
                                            <p style=""margin-left:20px;"" class=""tw-tiny-text"">{{#notEmpty AddressTitle}}{{AddressTitle}}/{{/notEmpty}}{{#notEmpty PhoneNumberTitle}}{{PhoneNumberTitle}}/{{/notEmpty}}{{EmailAddressTitle}}</p>
                                        </div>
                                    {{/each}}
                                ")
                                }),
                        })
                    }
                };
            }
        }

        /// <summary>
        /// GiftMatchingStatus, UseMatchingGiftDonationID and GiftMatchingDescription are excluded
        /// from dirty tracking because DetachMatchingGift rewrites them from the server.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                var theScheduleFieldset = DonationRecurTemplateView.GetTheScheduleFieldSet();
                var theScheduleFieldsetFields = theScheduleFieldset.Items;
                // MAINFORM places the editable fields on the left and the STATUS and DONORPROFILE
                // subviews on the right. Below come the in-kind, thank-you and gift matching
                // fieldsets, three collapsed fieldsets and a tab strip of related records. The
                // Tasks, Notes, Tags and Custom Form Fields tabs map DonationID to ParentID and
                // SystemClassID to ParentSystemClassID, while the import log tab maps DonationID
                // to OurID. Two reactions follow: one resets the donor fields when the donor type
                // changes, and the other copies values from a chosen donation template.
                return new FormConfiguration()
                {
                    LayoutCommand = "MAINFORM",
                    Label = LabelConfiguration.TextOnly("Edit Donation"),
                    DataFields = new List<string>()
                    {
                        "DonationID", "DonorProfileID", "DonorProfileTitle", "GiveOption", "ParentID", "ParentTitle", "ParentSystemClassID", "ParentSystemClassTitle", "DonationTemplateTitle", 
                        "MetaDataGroupID", "GivingName", "DonateAnonymously", "PhoneNumberTitle", "EmailAddressTitle", "AddressTitle", "FundID", "Amount", "DonationAppealID", "DonationCampaignID",
                        "ShowGivingLevels", "DonationTemplateGivingLevelID", "PledgeScheduleType",
                        "SendInitialThankYou", "SendYearEndThankYou", "SendPledgeCompleteThankYou", "SendRecurringGiftThankYou", "SolicitorPersonID",
                        "Note", "DonorsNote", "PersonalizedNote", "InKindDescription", "InKindPerceivedValue", "InKindFairMarketValue", "InKind", "InitialThankYouTitle",
                        "YearEndThankYouTitle", "PledgeCompleteThankYouTitle", "RecurringGiftThankYouTitle", "GiveOncePaymentScheduleChoice",
                        "GiftMatchingDescription", "GiftMatchingName", "GiftMatchingStatus", "UseMatchingGiftDonationID", "DonateAnonymously", "OverrideDonatedOnDate",
                        "Created", "CreatedBy", "Modified", "ModifiedBy", "SystemClassID", "InMemoryOf", "InHonorOf", "SolicitorPersonTitle", "ValueReceived", "ValueReceivedDate", "ValueReceivedDescription",
                        "TrackingData"
                    },
                    TopToolbar = new List<ToolbarItemConfiguration>()
                    {
                        ToolbarItemConfiguration.Action("Save"),
                        ToolbarItemConfiguration.Action("Close"),
                    },
                    CssClass = "tw-public-donation-form-view-wrapper",
                    IgnoreDirtyOn = new List<string>() { "GiftMatchingStatus", "UseMatchingGiftDonationID", "GiftMatchingDescription" },
                    Items = new List<LayoutFieldConfiguration>()
                    {
                        new FH(new FFH()
                        {
                            new ContainerConfiguration()
                            {
                                // The left column holds the editable fields. The right column
                                // embeds this same view in its STATUS and DONORPROFILE states.
                                ContainerType = ContainerType.ColumnContainer,
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    new FH(new FFH()
                                    {
                                        { FieldConfiguration.Auto("GivingName"), 8 },
                                        { FieldConfiguration.CheckBox("DonateAnonymously"), 4 },
                                    }),
                                    FieldConfiguration.Auto("OverrideDonatedOnDate"),
                                    FieldConfiguration.Auto("DonationCampaignID"),
                                    FieldConfiguration.Auto("DonationAppealID"),
                                    FieldConfiguration.Auto("FundID"),
                                    FieldConfiguration.Auto("InMemoryOf"),
                                    FieldConfiguration.Auto("InHonorOf"),
                                    ContainerConfiguration.Fieldset("Additional Donation Information", new FieldSetConfiguration()
                                        {
                                            CssClass = "tw-donation-newform-additional-info", 
                                            Items = new List<LayoutFieldConfiguration>()
                                            {
                                                SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRID")
                                                        .WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "MetaDataGroupID", Type = DataAwareChangeTypeEnum.OnDataFieldChanged })
                                                        .WithPropertyName("MetaDatas")
                                                        .WithMap(new ParameterMap("DonationID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID"))
                                            }
                                        }
                                    ).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "MetaDataGroupID", Value = null, Type = DataAwareChangeTypeEnum.VisibilityIfValueDoesNotEqual })
                                }
                            },
                            new ContainerConfiguration()
                            {
                                ContainerType = ContainerType.ColumnContainer,
                                Items = new List<LayoutFieldConfiguration>()
                                {
                                    new BoxFormConfiguration()
                                    {
                                        // This is the box the OverrideDonatedOnDate help text
                                        // points users to for payment dates.
                                        Label = LabelConfiguration.TextOnly("Donation Information"),
                                        Items = new List<LayoutFieldConfiguration>() { SubviewConfiguration.Simple("null", typeof(DonationAdminEditView), "STATUS") }
                                    },
                                    new BoxFormConfiguration()
                                    {
                                        Label = LabelConfiguration.TextOnly("Donor Profile Information"),
                                        Items = new List<LayoutFieldConfiguration>() { SubviewConfiguration.Simple("null", typeof(DonationAdminEditView), "DONORPROFILE") }
                                    }
                                }
                            }
                        }),
                        new FieldSetConfiguration()
                        {
                            DataAwareness = new DataAwareChangeConfiguration() { PropertyName = "GiveOption", Value = "InKind", Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals }, 
                            Label = LabelConfiguration.TextOnly("In-Kind Gift Information"),
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                FieldConfiguration.Auto("InKindDescription"),
                                new FH(new FFH()
                                {
                                    FieldConfiguration.MoneyField("InKindPerceivedValue", "Donor's Perceived Value", new MoneyFieldConfiguration() { AllowNegative = false }).WithQuickTip("The <strong>Donor's Perceived Value</strong> is the value that the donor believes this in-kind gift is worth."),
                                    FieldConfiguration.MoneyField("InKindFairMarketValue", "Fair Market Value", new MoneyFieldConfiguration() { AllowNegative = false }).WithQuickTip("The <strong>Fair Market Value</strong> is the value is the value, or price, that this in-kind gift could fetch on the open market. It is the price that would be agreed on between a reasonable, willing buyer and a reasonable, willing seller.")
                                }),
                                FieldConfiguration.MoneyField("Amount", "Final Value", new MoneyFieldConfiguration() { AllowNegative = false }).WithQuickTip("The <strong>Final Value</strong> is the most important for reporting purposes. This is the value the in-kind gift <em>actually</em> sold for/produced for the school or the money it <em>actually</em> saved the school. In some reports, this may be reported as equivalent to the actual cash value of a regular (not in-kind) donation. For example, this may be the value that a donation <em>actually</em> raised for the school after being sold at an auction (as opposed to how much the donor claimed it was worth—i.e., the Donor's Perceived Value—and the how much the gift was valued in theory on the open market—i.e., the Fair Market Value)."),
                            }
                        },
                        new FH(new FFH()
                        {
                            new FieldSetConfiguration()
                            { Label = LabelConfiguration.TextOnly("Thank Yous"), Items = new List<LayoutFieldConfiguration>()
                                {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.CheckBox("SendInitialThankYou").WithDataAwareness(new DataAwareChangeConfiguration(){ 
                                            PropertyName = "InitialThankYouTitle", Value = null, Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals}),
                                        FieldConfiguration.TemplateField("Initial Thank You Batch:<br/>{{InitialThankYouTitle}}").WithDataAwareness(new DataAwareChangeConfiguration(){ 
                                            PropertyName = "InitialThankYouTitle", Value = null, Type = DataAwareChangeTypeEnum.VisibilityIfValueDoesNotEqual})
                                    }),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.CheckBox("SendYearEndThankYou").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "YearEndThankYouTitle", 
                                            Value = null, Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals}),
                                        FieldConfiguration.TemplateField("Year End Thank You Batch:<br/>{{YearEndThankYouTitle}}").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "YearEndThankYouTitle", 
                                            Value = null, Type = DataAwareChangeTypeEnum.VisibilityIfValueDoesNotEqual})
                                    }),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.CheckBox("SendPledgeCompleteThankYou").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "PledgeCompleteThankYouTitle", 
                                            Value = null, Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals}),
                                        FieldConfiguration.TemplateField("Pledge Completed Thank You Batch:<br/>{{PledgeCompleteThankYouTitle}}").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "PledgeCompleteThankYouTitle", 
                                            Value = null, Type = DataAwareChangeTypeEnum.VisibilityIfValueDoesNotEqual})
                                    }),
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                    {
                                        FieldConfiguration.CheckBox("SendRecurringGiftThankYou").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "RecurringGiftThankYouTitle", 
                                            Value = null, Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals}),
                                        FieldConfiguration.TemplateField("Recurring Gift Thank You Batch:<br/>{{RecurringGiftThankYouTitle}}").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "RecurringGiftThankYouTitle", 
                                            Value = null, Type = DataAwareChangeTypeEnum.VisibilityIfValueDoesNotEqual})
                                    }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "GiveOption", Value = "Recur", Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals }),
                                }
                            },
                            new FieldSetConfiguration()
                            { Label = LabelConfiguration.TextOnly("Gift Matching"), Items = new List<LayoutFieldConfiguration>()
                                {
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                    {
                                        new FH(new FFH()
                                        {
                                            { FieldConfiguration.TemplateField("{{GiftMatchingDescription}}").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "GiftMatchingDescription", 
                                                    Type = DataAwareChangeTypeEnum.VisibilityIfValueExists}), 6 },
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3), new List<LayoutFieldConfiguration>() {
                                                FieldConfiguration.Button("AttachMatchingGift", LabelConfiguration.Html("Attach")).WithCssClass("tw-pointer btn btn-app btn-primary tw-nice-button btn-minier") }), 
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3), new List<LayoutFieldConfiguration>() {
                                                FieldConfiguration.Button("CreateMatchingGift", LabelConfiguration.Html("New Donation")).WithCssClass("tw-pointer btn btn-app btn-success tw-nice-button btn-minier") })
                                        }),
                                        FieldConfiguration.Auto("GiftMatchingName", "Enter the name of the entity that will match this gift for future reference, or attach a matching gift using the buttons above")
                                    }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "GiftMatchingStatus", Value = "None||Waiting", 
                                        Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals }),
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                    {
                                        new FH(new FFH()
                                        {
                                            { FieldConfiguration.TemplateField("{{GiftMatchingDescription}}").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "GiftMatchingDescription", 
                                                    Type = DataAwareChangeTypeEnum.VisibilityIfValueExists}), 6 },
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3), new List<LayoutFieldConfiguration>() {
                                                FieldConfiguration.Button("Main", LabelConfiguration.Html("View Matching Gift")).WithCssClass("tw-pointer btn btn-app btn-primary tw-nice-button btn-minier").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                                    .WithMap(new ParameterMap("UseMatchingGiftDonationID", "DonationID")) }), 
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(3), new List<LayoutFieldConfiguration>() {
                                                FieldConfiguration.Button("DetachMatchingGift", LabelConfiguration.Html("Detach")).WithCssClass("tw-pointer btn btn-app btn-warning tw-nice-button btn-minier") })
                                        })
                                    }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "GiftMatchingStatus", Value = "Complete", 
                                        Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals }),
                                    ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>()
                                    {
                                        new FH(new FFH()
                                        {
                                            { FieldConfiguration.TemplateField("{{GiftMatchingDescription}}").WithDataAwareness(new DataAwareChangeConfiguration(){ PropertyName = "GiftMatchingDescription", 
                                                    Type = DataAwareChangeTypeEnum.VisibilityIfValueExists}), 8 },
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(4), new List<LayoutFieldConfiguration>() {
                                                FieldConfiguration.Button("Main", LabelConfiguration.Html("View Original Gift")).WithCssClass("tw-pointer btn btn-app btn-primary tw-nice-button btn-minier").WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst())
                                                    .WithMap(new ParameterMap("UseMatchingGiftDonationID", "DonationID")) })
                                        })
                                    }).WithDataAwareness(new DataAwareChangeConfiguration() { PropertyName = "GiftMatchingStatus", Value = "Is Match Gift", 
                                        Type = DataAwareChangeTypeEnum.VisibilityIfValueEquals })
                                }
                            }
                        }),
                        ContainerConfiguration.Fieldset("Notes, Solicitor, and Misc", new FieldSetConfiguration
                            {
                                Collapsed = true,
                                Collapsible = true,
                                Items = new List<LayoutFieldConfiguration>()
                                {  
                                    FieldConfiguration.TextArea("PersonalizedNote", "Personal Note").WithQuickTip("Use this space to save a personal note for the donor. This personal note will be saved so you can insert it later into communications with the donor. For example, " +
                                        "when you write an email to a donor, you can insert the saved personal note into the email by using the {{PersonalizedNote}} marker. This personal note can also be exported to a spreadsheet along with all your other donor data by using the Export Wizard."),
                                    FieldConfiguration.TextArea("DonorsNote", "Note from Donor (Private)").WithQuickTip("Use this field to store any notes that the donor himself or herself made about this donation. These are notes that come directly from the donor, specifically. These notes will be visible only in the JalmeVo admin."),
                                    FieldConfiguration.TextArea("Note", "Internal Notes (Private)").WithQuickTip("Use this space to store any internal notes you would like to make about this donation. These notes will be visible only in the JalmeVo admin."),
                                    FieldConfiguration.Auto("SolicitorPersonID")
                                }
                            }),
                        ContainerConfiguration.Fieldset("Value Received", new FieldSetConfiguration()
                            { 
                            Collapsed = true,
                            Collapsible = true,
                            Items = new List<LayoutFieldConfiguration>()
                            {
                                    new FH(new FFH() { 
                                        FieldConfiguration.MoneyField("ValueReceived", "Value Received", new MoneyFieldConfiguration() { AllowNegative = false }).WithQuickTip("Use this field ONLY if goods or services were provided by your organization to the donor in exchange for the donation. Enter a description, date received, and good faith estimate of the value of goods or services, if any, that organization provided in return for the contribution."),
                                        FieldConfiguration.Auto("ValueReceivedDate").WithQuickTip("This value should match the date that the user received the goods or services. Typically, this is the same date that the donation was created (e.g., if the user paid for the donation AND the goods / services at the time they made the donation, then this date will match the date of the donation).However, in certain circumstances, the user may not actually pay for the goods/ services received until a later date(e.g., it may be conditional upon final payment of the pledge) in which case the value received date may differ from the donation date.This value is used to determine what calendar year will be used to report the value received.If a user makes a donation and pays for the goods/ services at the time of the donation, then the tax receipt the user receives for tax - filing will display the value received during the same calendar year in which they paid for their donation. If, on the other hand, a user makes, for example, a pledge on December 31 of a certain year BUT does not actually pay for the pledge until the following calendar year, then you may want to show a value received date for the following calendar year rather than the year in which the user initially made the pledge.The tax receipt letter for the user would not include the value received for that pledge on year one but instead would be reflected on the tax receipt they receive for the calendar year AFTER they created the pledge, since that's when they actually paid for the donation and received their goods/services."),
                                        FieldConfiguration.Auto("ValueReceivedDescription"),
                                    })
                            }
                            }),
                        ContainerConfiguration.Fieldset("Tracking Data", new FieldSetConfiguration
                        {
                            Collapsed = true,
                            Collapsible = true,
                            Items = new List<LayoutFieldConfiguration>()
                            {  
                                FieldConfiguration.Auto("TrackingData").WithQuickTip("This field stores any information you collect via query strings in your embedded donation form (e.g., <iframe src=\"https://yourschool.example/embed/forms/donation?data1=value&data2=value\"). Contact JalmeVo for more information."),
                            }
                        }),
                        new TabConfiguration()
                        {
                            Size = SizeConfiguration.Anchor95AndHeight(360),
                            Items = new List<LayoutFieldConfiguration>()
                                {
                                    SubviewConfiguration.SimpleAsFit("Sent Emails and Drafts", typeof(EmailView), "FORDONATION"),
                                    SubviewConfiguration.SimpleAsFit("All Tasks", typeof(TaskView), "FORPARENT", new ParameterMap("DonationID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID")),
                                    SubviewConfiguration.SimpleAsFit("Notes", typeof(NoteView), "FORPARENT", new ParameterMap("DonationID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID")),
                                    SubviewConfiguration.SimpleAsFit("Tags", typeof(TagJoinView), "FORPARENT", new ParameterMap("DonationID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID")),
                                    SubviewConfiguration.SimpleAsFit("Custom Form Fields", typeof(MetaDataValueView), "FORPARENT").WithMap(new[] { "DonationID", "ParentID", "SystemClassID", "ParentSystemClassID" }),
                                    SubviewConfiguration.SimpleAsFit("Import Log Maps", typeof(ImportLogMapView), "EXISTING").WithMap("DonationID", "OurID"),
                                   CrudViewBase<Donation, Donation.Full, Donation.App, tw_Donation>.GetModifiableTab("DonationID")
                                }
                        }
                    },
                    Reactions = new List<ReactionConfiguration>()
                    {
                        new ReactionConfiguration()
                        {
                            // Changing the donor type switches the finders. The entry keyed "10"
                            // uses the person views and the entry keyed "20" uses the company
                            // views. Both entries also blank ParentID, the donor profile, address,
                            // email, phone and giving name, so a donor picked under the previous
                            // type does not survive. The blanking values are the string "null",
                            // and an empty string for GivingName.
                            Trigger = new ReactionTriggerConfiguration() { PropertyNames = new List<string>() { "ParentSystemClassID" } },
                            ReactionMethod = null,
                            LocalResult = new List<LocalResultConfiguration>()
                            {
                                new LocalResultConfiguration("ParentSystemClassID", new ReactionResultDictionary()
                                {
                                    { "10", "ParentID", new ParameterDictionary
                                        {
                                            { "FINDERTYPEEDIT", typeof(PersonView.NiceView) }, 
                                            { "FINDERTYPENEW", typeof(QuickPersonView) },
                                            { "FINDERMAPEDIT", "{ \"ParentID\": \"PersonID\" }" },
                                            { "FINDERRETURNNEW", "PersonID" },
                                            { "FINDERRETURNNEW-TITLE", "{{Firstname}} {{Lastname}}" },
                                            { "DonorProfileID", "null" },
                                            { "AddressID", "null" },
                                            { "EmailAddressID", "null" },
                                            { "PhoneNumberID", "null" },
                                            { "GivingName", "" },
                                            { "ParentID", "null" }
                                        }
                                    },
                                    { "20", "ParentID", new ParameterDictionary
                                        {
                                            { "FINDERTYPEEDIT", typeof(CompanyView) }, 
                                            { "FINDERTYPENEW", typeof(CompanyView) },
                                            { "FINDERMAPEDIT", "{ \"ParentID\": \"CompanyID\" }" },
                                            { "FINDERRETURNNEW", "CompanyID" },
                                            { "FINDERRETURNNEW-TITLE", "Title" },
                                            { "DonorProfileID", "null" },
                                            { "AddressID", "null" },
                                            { "EmailAddressID", "null" },
                                            { "PhoneNumberID", "null" },
                                            { "GivingName", "" },
                                            { "ParentID", "null" }
                                        }
                                    },
                                }
                                )
                            }
                        },

                        new ReactionConfiguration()
                        {
                            Trigger = new ReactionTriggerConfiguration() { PropertyNames = new List<string>() { "DonationTemplateID" } },
                            ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Donation Template Calc", p =>
                            {
                                // A missing or null DonationTemplateID skips the lookup.
                                var donationTemplateID = p.GetValueOr<Guid?>("DonationTemplateID", null);
                                if (donationTemplateID.HasValue)
                                {
                                    // For example, a template with fund F, no appeal, campaign C
                                    // and group M returns FundID F, DonationAppealID null,
                                    // DonationCampaignID C and MetaDataGroupID M. Because the
                                    // group is not null, the Additional Donation Information
                                    // fieldset shows and its metadata subview reloads.
                                    var donationTemplate = DonationTemplate.App.GetFull(donationTemplateID.Value);
                                    // The property names match the form's fields, so each value
                                    // goes to the field of the same name. The template's values
                                    // are returned as they are, null ones included.
                                    if (donationTemplate != null)
                                        return new { donationTemplate.FundID, donationTemplate.DonationAppealID, donationTemplate.DonationCampaignID, donationTemplate.MetaDataGroupID };
                                }
                                // With no template ID, or when the template cannot be loaded, only
                                // FundID is returned, as null. Appeal, campaign and metadata group
                                // keep whatever the form already holds.
                                return new { FundID = (Guid?)null };
                            }
                            )
                        },
                        
                    }
                };
            }
        }

        #endregion

    }
}
