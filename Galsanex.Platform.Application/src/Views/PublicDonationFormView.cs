/*
 * Runs a public, uncached donation form: properties hold what the donor enters plus form state,
 * and each StateConfiguration pairs a loading method with a named layout. MAIN (or MAINNOLOGOUT)
 * loads a new donation shape through Donation.App and renders MainForm, whose fieldsets show or
 * hide by rules on values such as LoggedIn, GiveOption and GiveOncePaymentScheduleChoice.
 * Reactions refill donor details, giving-level amounts and the installment summary as fields
 * change. SUBMITDONATION checks the captcha when it is enabled, builds and saves a
 * PublicDonationShape, sends public alerts, then moves to COMPLETE or REDIRECTCOMPLETE depending
 * on whether a redirect URL setting is present. Client settings are read inside the getters, so
 * each layout reflects the settings at the moment it is built.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;

using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Data;
using Galsanex.Common.Lib.Validation;

using Galsanex.Platform.Application.Datasources;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.ClientSettings;


#endregion

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The class attributes mark the view as public and uncached. Every state, action and layout
    /// below is exposed through a property getter that builds a fresh configuration object on each
    /// read, and the derived variants rely on that.
    /// </summary>
    [PublicView]
    [DoNotCacheView]
    public class PublicDonationFormView : ViewConfiguration
    {
        #region Properties

        #region Captcha Properties

        /// <summary>
        /// Read by SubmitDonation together with the CaptchaToken parameter when
        /// DonationPublicUseCaptcha is on. MainForm lays out the matching Captcha field only under
        /// that same setting.
        /// </summary>
        [DataField]
        public string SecurityAnswer { get; set; }
        #endregion

        #region StateValues

        /// <summary>
        /// Show condition for the Payment Information fieldset, which holds the payment subview and
        /// the ARB notes. This class only reads the value and never assigns it, so it arrives with
        /// the loaded shape or the posted data.
        /// </summary>
        [DataField]
        public bool ShowPaymentInfo { get; set; }

        /// <summary>
        /// Holds HTML, either the default sentence or templated markup with an optional
        /// gift-matching div in front, so it is marked DoNotEncode. CompleteForm prints it through
        /// the {{SuccessTemplate}} template field.
        /// </summary>
        [DataField]
        [DoNotEncode]
        public string SuccessTemplate { get; set; }

        /// <summary>
        /// Filled after submission through ApplyParametersOnReturn and read by Complete for
        /// one-time gifts. The metadata subview also maps it to ParentID, so the extra answers
        /// attach to this donation.
        /// </summary>
        [DataField]
        public Guid DonationID { get; set; }

        /// <summary>
        /// Chooses between the two donor blocks in MainForm: the logged-in fieldset shows when this
        /// is true, and the anonymous-entry container and login button hide. It is also one trigger
        /// of the LoggedInChanged reaction.
        /// </summary>
        [DataField]
        public bool LoggedIn { get; set; }

        /// <summary>
        /// Chosen from the DonorProfiles radio group. SubmitDonation and LoggedInChanged both pass
        /// it to PublicDonationShape.NewWithLoggedInPersonIntact, so changing it re-derives the
        /// donor's titles and gather flags.
        /// </summary>
        [DataField]
        public Guid? DonorProfileID { get; set; }

        /// <summary>
        /// Printed in bold at the top of LoggedInDonorInformationTemplate, and refreshed by the
        /// LoggedInChanged reaction from the shape it builds.
        /// </summary>
        [DataField]
        public string DonorProfileTitle { get; set; }

        /// <summary>
        /// When true, it shows the radio group that lets a logged-in donor pick among profiles.
        /// When false, that choice stays hidden and DonorProfileID keeps whatever the loaded shape
        /// set.
        /// </summary>
        [DataField]
        public bool MoreDonorProfiles { get; set; }

        /// <summary>
        /// Item source for the profile radio group. Each entry's ActualGivingName is the option
        /// text and its DonorProfileID is the option value.
        /// </summary>
        [DataField]
        public List<DonorProfile.Full> DonorProfiles { get; set; }

        /// <summary>
        /// When null, the Additional Donation Information fieldset is hidden. Any change refreshes
        /// the MetaDataGroupDynamicForm subview that gathers the extra answers into MetaDatas.
        /// </summary>
        [DataField]
        public Guid? MetaDataGroupID { get; set; }
        #endregion

        #region Gatherables

        /// <summary>
        /// Required and left unencoded. It appears in both donor blocks so the donor can always
        /// reach it whichever block is visible, and MainForm focuses it first.
        /// </summary>
        [DataField]
        [NiceName("Giving Name", "The <em>Giving Name</em> is the name (or names) of the person(s) or organization(s) that should receive the credit for this donation. <ul><li>If you are an individual, write your full name (e.g., John Smith OR Dr. Henry B. Carter).</li><li>If you are donating with someone else, write the full names of all donors (e.g., Pedro and Miriam Sanchez OR John Smith, Mary Adams, and James Li).</li><li>If you are donating as a family or an organization, you may write the full title of the organization (e.g., The Lewis Family OR Acme, Inc.)</li></ul>")]
        [IsRequired]
        [DoNotEncode]
        public string GivingName { get; set; }

        /// <summary>
        /// Its checkbox is inserted into MainForm only when DonationAllowAnonymous is on.
        /// LoggedInChanged still returns the shape's value either way.
        /// </summary>
        [DataField]
        [NiceName("Donate anonymously?", "When you donate anonymously, your school administrators will be notified that you wish the credit for this donation to remain anonymous. Addtionally, your name and address will be withheld on donation reports.")]
        public bool DonateAnonymously { get; set; }

        #region Read-Only Contact Information

        /// <summary>
        /// Editable in both donor blocks, and required when DonationPublicRequiredEmailAddress is
        /// on. In the logged-in block it shows only while GatherEmail is true, so the donor is
        /// asked only when the profile lacks an address.
        /// </summary>
        [DataField]
        [NiceName("Email Address")]
        public string EmailAddressText { get; set; }


        /// <summary>
        /// Same pattern as the email field, keyed on DonationPublicRequiredPhone and, in the
        /// logged-in block, on GatherPhone.
        /// </summary>
        [DataField]
        [NiceName("Phone Number")]
        public string PhoneNumberText { get; set; }
        #endregion

        #region Contact Information

        /// <summary>
        /// Carried in DataFields and returned by LoggedInChanged, but MainForm places no field for
        /// it, so it only travels with the form data.
        /// </summary>
        [DataField]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Display-only value for a logged-in donor, printed under the Email Address heading of
        /// LoggedInDonorInformationTemplate and refreshed with that template.
        /// </summary>
        [DataField]
        [NiceName("Email Address")]
        public string EmailAddressTitle { get; set; }

        /// <summary>
        /// Display-only phone value for a logged-in donor, printed under the Phone Number heading
        /// of LoggedInDonorInformationTemplate.
        /// </summary>
        [DataField]
        [NiceName("Phone Number")]
        public string PhoneNumberTitle { get; set; }

        /// <summary>
        /// Set from the shape by LoggedInChanged. When true, the logged-in block also shows the
        /// editable EmailAddressText field.
        /// </summary>
        [DataField]
        public bool GatherEmail { get; set; }

        /// <summary>
        /// When true, the logged-in block shows its Mailing Address fieldset. The not-logged-in
        /// block always shows its own copy of the address fields.
        /// </summary>
        [DataField]
        public bool GatherAddress { get; set; }

        /// <summary>
        /// When true, the logged-in block shows the editable PhoneNumberText field.
        /// </summary>
        [DataField]
        public bool GatherPhone { get; set; }

        /// <summary>
        /// Printed in the logged-in template's Mailing Address paragraph. The template's {{#empty
        /// AddressTitle}} section holds only whitespace, so an empty title leaves that paragraph
        /// blank.
        /// </summary>
        [DataField]
        [NiceName("Mailing Address")]
        public string AddressTitle { get; set; }

        /// <summary>
        /// Country pick list. Region names this property as its DynamicPropertyName, so the region
        /// options follow the selected country.
        /// </summary>
        [NiceName("Country")]
        [DataField]
        [WorldCountryPickList]
        public string CountryCode { get; set; }

        /// <summary>
        /// Required only when DonationPublicRequiredAddress is on. The same rule applies to City,
        /// Region, PostalCode and CountryCode in both address fieldsets.
        /// </summary>
        [NiceName("Address")]
        [DataField]
        public string AddressLine1 { get; set; }

        /// <summary>
        /// City line of the mailing address, placed in both address fieldsets with the same
        /// required rule as the rest of the address.
        /// </summary>
        [NiceName("City")]
        [DataField]
        public string City { get; set; }

        /// <summary>
        /// Custom-mode pick list whose options depend on CountryCode. Changing the country can
        /// therefore leave a Region value that is not among the new options.
        /// </summary>
        [NiceName("State")]
        [DataField]
        [PicklistField(PicklistName = typeof(WorldRegionPickList), DynamicPropertyName = "CountryCode", Mode = PicklistMode.Custom)]
        public string Region { get; set; }

        /// <summary>
        /// Postal code, placed beside Region in both address fieldsets and required only when
        /// addresses are required.
        /// </summary>
        [NiceName("Zip Code")]
        [DataField]
        public string PostalCode { get; set; }
        #endregion Address
        #endregion

        #region Donation Gatherables

        /// <summary>
        /// Radio choice taken from DonationGiveOptionPickList. The code compares it with "Once",
        /// "Recur" and "InKind": it decides which schedule sections show, which ID Complete and the
        /// alerts use, and whether CreateDonorProfile comes back false.
        /// </summary>
        [DataField]
        public string GiveOption { get; set; }

        /// <summary>
        /// Listed in DataFields only. MainForm binds the visible amount entry to OneTimeAmount
        /// instead.
        /// </summary>
        [DataField]
        public decimal? Amount { get; set; }

        /// <summary>
        /// Non-negative money field, enabled while no giving level is chosen. The giving-level
        /// reaction overwrites it, and the pledge reaction divides it into installments.
        /// </summary>
        [DataField]
        public decimal? OneTimeAmount { get; set; }

        /// <summary>
        /// Travels in DataFields. The Recur section's fields come from
        /// DonationRecurTemplateView.GetTheScheduleFieldSet rather than from fields declared in
        /// this class.
        /// </summary>
        [NiceName("Recur Every Interval")]
        [RecurringUnitsPickList]
        [DataField]
        public string RecurEveryInterval { get; set; }

        /// <summary>
        /// Recurring-schedule count, carried in DataFields with the other recurrence values so they
        /// reach the shape on submit.
        /// </summary>
        [NiceName("Recur Every Count")]
        [DataField]
        public int RecurEveryCount { get; set; }

        /// <summary>
        /// ManagedDate string for the recurring schedule's start, kept apart from PledgeStartDate,
        /// which is a nullable DateTime used only for installments.
        /// </summary>
        [NiceName("Beginning On")]
        [ManagedDate]
        [DataField]
        public string StartDate { get; set; }

        /// <summary>
        /// The label asks for days 1 to 28 separated by commas. This class does not parse or
        /// range-check the text; it is passed on with the other recurrence data.
        /// </summary>
        [NiceName("Donate Monthly on these days of the month (must be between 1 and 28, enter multiple days separated by commas like this: 1, 15)")]
        [DataField]
        public virtual string DaysOfMonth { get; set; }

        /// <summary>
        /// Its NiceName is the literal string "null", used as it stands.
        /// </summary>
        [NiceName("null")]
        [DataField]
        public string RecurType { get; set; }

        /// <summary>
        /// Sits beside InMemoryOf in the Dedication fieldset. Neither field is required.
        /// </summary>
        [DataField]
        [NiceName("In Honor Of")]
        public string InHonorOf { get; set; }

        /// <summary>
        /// Dedication text shown beside InHonorOf.
        /// </summary>
        [DataField]
        [NiceName("In Memory Of")]
        public string InMemoryOf { get; set; }
        #endregion

        #region Payment Information
        #region How to Pay Now

        /// <summary>
        /// Drives the one-time payment panels and, in Complete, the choice of success template.
        /// BillMeLater picks no template, so it falls back to the default message.
        /// </summary>
        [DataField]
        public string GiveOncePaymentScheduleChoice { get; set; } //PayNow, Future, PaySomeNowAndInstallmentsOffline, OnlineInstallments, BillMeLater
        #endregion

        #region Pay on Future Date

        /// <summary>
        /// Shown only inside the "Pay in full on a future date" panel, when the schedule choice is
        /// Future.
        /// </summary>
        [DataField]
        [ManagedDate]
        [NiceName("Pay on this future date")]
        public string FuturePayDate { get; set; }
        #endregion Pay on Future Date

        #region SomeNowOfflineInstallments

        /// <summary>
        /// Set equal to the giving level's amount by the GetGivingLevelAmount reaction, and reset
        /// to 0 when no level is chosen. MainForm shows no field for it.
        /// </summary>
        [DataField]
        [NiceName("Pay this amount now")]
        public decimal? ImmediateAmount { get; set; }
        #endregion
        #endregion
        #endregion

        #region Online Installments Schedule Properties

        /// <summary>
        /// Bound to the UnifiedPaymentItemsView subview in its PUBLICONLINEONLY mode, so the
        /// payment entries gathered there come back under this name.
        /// </summary>
        [DataField]
        public PaymentOptionsShape PaymentOptions { get; set; }

        /// <summary>
        /// Required. Both branches of the pledge reaction return null while it is missing, so the
        /// installment summary stays empty until a date is given.
        /// </summary>
        [DataField]
        [NiceName("Start Payments On")]
        [IsRequired]
        public DateTime? PledgeStartDate { get; set; }

        /// <summary>
        /// The getter always yields "Periodic" and the setter throws any value away. The pledge
        /// reaction reads the schedule type from its parameters instead, defaulting to "Periodic".
        /// </summary>
        [DataField]
        [NiceName("How would you like to schedule the installments?")]
        [PledgeScheduleTypePickList]
        public string PledgeScheduleType { get { return "Periodic"; } set { } }

        /// <summary>
        /// Comma-separated days used by the DaysOfMonth branch. For example, "1, 15" becomes days 1
        /// and 15, duplicates are dropped and entries that are not numbers are skipped.
        /// </summary>
        [DataField]
        [NiceName("Pay Monthly on these days of the month (enter separated by commas: 1, 15)")]
        public string PledgeDaysOfMonth { get; set; }

        /// <summary>
        /// Defaults to 1 in the Periodic calculation, and any value below 1 is raised to 1.
        /// </summary>
        [DataField]
        public int PledgeEveryCount { get; set; }

        /// <summary>
        /// Interval name for "Pay every", defaulting to "MONTH" in the calculation. When empty, the
        /// reaction returns null.
        /// </summary>
        [DataField]
        [PledgeIntervalsPickList]
        public string PledgeEveryInterval { get; set; }

        /// <summary>
        /// Length count shown in both the Periodic row and the DaysOfMonth row. It defaults to 2 in
        /// the calculation and is raised to 1 when below 1.
        /// </summary>
        [DataField]
        public int PledgeForCount { get; set; }

        /// <summary>
        /// Interval name for "For", defaulting to "YEAR". When empty, either branch of the reaction
        /// returns null.
        /// </summary>
        [DataField]
        [PledgeIntervalsPickList]
        public string PledgeForInterval { get; set; }

        /// <summary>
        /// Counts only when the schedule choice is PaySomeNowAndInstallmentsOffline and
        /// MakeInitialPayment is true; otherwise the reaction treats it as 0 before it is
        /// subtracted from the pledged total.
        /// </summary>
        [DataField]
        public decimal? PledgeInitialPaymentAmount { get; set; }

        /// <summary>
        /// The reaction returns this as a string with two decimals, and PledgePaymentTemplate
        /// prints it after a literal "$".
        /// </summary>
        [DataField]
        public decimal PledgeIntervalAmount { get; set; }

        /// <summary>
        /// The reaction sends back a whole-number string, or "Error" when occurrence generation
        /// throws. PledgePaymentTemplate prints that value.
        /// </summary>
        [DataField]
        public int PledgeTotalPayments { get; set; }
        #endregion

        #region Donor Individual Name Properties

        /// <summary>
        /// Required, and placed only in the not-logged-in donor block beside DonorLastName.
        /// </summary>
        [DataField]
        [IsRequired]
        [NiceName("Donor's First Name")]
        public string DonorFirstName { get; set;  }

        /// <summary>
        /// Required last name for a donor who is not logged in.
        /// </summary>
        [DataField]
        [NiceName("Donor's Last Name")]
        [IsRequired]
        public string DonorLastName { get; set; }

        #endregion

        #region FAC Properties

        /// <summary>
        /// Fund pick list whose options depend on DonationCampaignID. GetFACFieldset shows its
        /// select only when DonationPublicAllowUserToChooseFund is on.
        /// </summary>
        [DataField]
        [NiceName("How would you like us to allocate these funds (leave blank if no preference)?")]
        [PicklistField(PicklistName = typeof(PublicFundPickList), DynamicPropertyName = "DonationCampaignID", Mode = PicklistMode.Custom)]
        public Guid? FundID { get; set; }

        /// <summary>
        /// Listed in DataFields; no layout rule in this class reads it.
        /// </summary>
        [DataField]
        public bool ShowFund { get; set; }

        /// <summary>
        /// Appeal pick list, also filtered by the chosen campaign, and shown only when
        /// DonationPublicAllowUserToChooseAppeal is on.
        /// </summary>
        [DataField]
        [NiceName("Which of the following prompted your donation today (if none, leave blank)?")]
        [PicklistField(PicklistName = typeof(PublicDonationAppealPickList), DynamicPropertyName = "DonationCampaignID", Mode = PicklistMode.Custom)]
        public Guid? DonationAppealID { get; set; }

        /// <summary>
        /// Listed in DataFields; no layout rule in this class reads it.
        /// </summary>
        [DataField]
        public bool ShowAppeal { get; set; }

        /// <summary>
        /// Campaign pick list. Fund and appeal both name it as their dynamic property, so changing
        /// it changes their options.
        /// </summary>
        [DataField]
        [NiceName("What campaign are you donating to today? Please select an option below.")]
        [PublicDonationCampaignPickList]
        public Guid? DonationCampaignID { get; set; }

        /// <summary>
        /// Listed in DataFields; no layout rule in this class reads it.
        /// </summary>
        [DataField]
        public bool ShowCampaign { get; set; }
        #endregion

        #region Giving Level Properties
        /// <summary>
        /// GetGivingLevelsFieldset shows its fieldset when this equals "true". The rule's value is
        /// written as a string, not a bool.
        /// </summary>
        [DataField]
        public bool ShowGivingLevels { get; set; }

        /// <summary>
        /// Item source for the giving-level radio group: DisplayText gives the text and
        /// DonationTemplateGivingLevelID gives the value.
        /// </summary>
        [DataField]
        public List<DonationTemplateGivingLevel.Full> GivingLevels { get; set; }

        /// <summary>
        /// Triggers GetGivingLevelAmount. The one-time amount fieldset is enabled while this equals
        /// Guid.Empty, so a donor types an amount only when no level is picked.
        /// </summary>
        [DataField]
        public Guid? DonationTemplateGivingLevelID { get; set; }
        #endregion

        #region Gift Match Properties

        /// <summary>
        /// Entry field that MainForm adds only when DonationPublicShowGiftMatching is on. A
        /// non-empty value turns on the gift-matching instructions in the alerts and on the
        /// completion page.
        /// </summary>
        [DataField]
        [NiceName("Enter name of entity that will match this gift")]
        public string GiftMatchingName { get; set; }

        #endregion

        #region Misc Properties

        /// <summary>
        /// Checkbox in the installments panel. It reveals PledgeInitialPaymentAmount and enters
        /// both the initial-payment rule and the CreateDonorProfile rule in the pledge reaction.
        /// </summary>
        [DataField]
        public bool MakeInitialPayment { get; set; }
        #endregion

        /// <summary>
        /// Entry state. Donation.App's GetNewPublicDonationShapeWithDonorProfileReconcile supplies
        /// the data, and MAINFORM supplies the layout.
        /// </summary>
        public StateConfiguration Main
        {
            get
            {
                // A new object on every read, so MainNoLogout can change its copy without touching
                // later reads of Main.
                return new StateConfiguration()
                {
                    Command = "MAIN",
                    LayoutCommand = "MAINFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(Donation.App), "GetNewPublicDonationShapeWithDonorProfileReconcile"),
                };
            }
        }

        /// <summary>
        /// Same loading method as Main, but with its own command and layout names, and all incoming
        /// parameters set aside.
        /// </summary>
        public StateConfiguration MainNoLogout
        {
            get
            {
                // Depends on Main returning a fresh instance; the three assignments below change
                // only this copy.
                var state = Main;
                state.Command = "MAINNOLOGOUT";
                state.LayoutCommand = "MAINNOLOGOUTFORM";
                // The wildcard entry makes the ignore list cover every parameter name.
                state.IgnoreParameters = new List<string> { "*" };
                return state;
            }
        }
        /// <summary>
        /// Builds the thank-you message after a successful submission from the success templates on
        /// the donation template, and returns null when no usable donation template is found.
        /// </summary>
        public StateConfiguration Complete
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "COMPLETE",
                    LayoutCommand = "COMPLETEFORM",

                    Method = MethodConfiguration.LambdaMethod(p =>
                        {
                            // Starts empty and becomes either the recurring template's ID or the
                            // donation's ID, depending on GiveOption.
                            Guid? donationID = default(Guid?);
                            // The template comes from the DonationTemplateID parameter, or from
                            // the DefaultPublicDonationTemplateID client setting when that
                            // parameter is absent.
                            Guid? templateID = p.GetValueOr("DonationTemplateID", ClientSettings.DefaultPublicDonationTemplateID.GetValue());

                            // With no template ID, or no template stored under it, the method
                            // falls through to return null.
                            if (templateID.HasValue)
                            {
                                var template = DonationTemplate.App.Get(templateID.Value);

                                if (template != null)
                                {
                                    Guid? successTemplateID = default(Guid?);
                                    // Set only when the saved gift has a non-empty
                                    // GiftMatchingName, so the snippet below is added only for
                                    // matched gifts.
                                    bool includeGiftMatchingInstructions = false;

                                    string giveOption = p.GetValueOr("GiveOption", default(string));
                                    // Recurring gifts use the recurring success template and read
                                    // the ID that SubmitDonation's ApplyParametersOnReturn set for
                                    // DonationRecurTemplateID.
                                    if (giveOption == "Recur")
                                    {
                                        successTemplateID = template.RecurGiftSuccessTemplateID;
                                        donationID = p.GetValueOr("DonationRecurTemplateID", default(Guid?));
                                        // The cast needs DonationRecurTemplateID to be present in
                                        // the parameters.
                                        var recurTemplate = DonationRecurTemplate.App.Get((Guid)donationID);
                                        if (!string.IsNullOrEmpty(recurTemplate.GiftMatchingName))
                                            includeGiftMatchingInstructions = true;
                                    }
                                    else if (giveOption == "Once")
                                    {
                                        // One-time gifts read DonationID, which the submit action
                                        // returned along with the recurring ID.
                                        donationID = p.GetValueOr("DonationID", default(Guid?));

                                        var payScheduleChoice = p.GetValueOr("GiveOncePaymentScheduleChoice", default(string));
                                        // PayNow maps to the one-time success template. The three
                                        // pledge-style choices map to the pledge template, and any
                                        // other choice, such as BillMeLater, leaves
                                        // successTemplateID null.
                                        if (payScheduleChoice == "PayNow")
                                        {
                                            successTemplateID = template.OneTimeGiftSuccessTemplateID;
                                        }
                                        else if (payScheduleChoice == "Future" || payScheduleChoice == "PaySomeNowAndInstallmentsOffline" || payScheduleChoice == "OnlineInstallments")
                                        {
                                            successTemplateID = template.PledgeSuccessTemplateID;
                                        }

                                        // Loaded only to check GiftMatchingName; the message
                                        // itself comes from the query row below. The cast needs
                                        // DonationID to be present.
                                        var donation = Donation.App.Get((Guid)donationID);
                                        if (!string.IsNullOrEmpty(donation.GiftMatchingName))
                                            includeGiftMatchingInstructions = true;
                                    }

                                    // Default text, kept when no success template applies or when
                                    // the templating below throws.
                                    var message = "The donation was made successfully.";
                                    if (successTemplateID.HasValue)
                                    {
                                        // Any failure while querying or templating is logged and
                                        // swallowed, so the page still shows the default text.
                                        try
                                        {
                                            // Runs SuccessfulDonationQuery for a one-element ID
                                            // list and uses its first row, or null, as the
                                            // template's data.
                                            var rows = new SuccessfulDonationQuery().RunToDictionaries(null, new List<Guid> { (Guid)donationID });
                                            var row = rows.FirstOrDefault();

                                            var template2 = Template.App.Get((Guid)successTemplateID);
                                            // The templated result replaces the default message
                                            // completely.
                                            message = Template.App.DoServerSideTemplating(template2, row);
                                        }
                                        catch (Exception ex)
                                        {
                                            // The log text mentions the confirmation email, but
                                            // the work that failed here is the on-page templating.
                                            SystemLog.App.Quick("Can't send donation confirmation email: " + ex.Message, ex.StackTrace);
                                        }
                                    }

                                    // The snippet named gift.matching.instructions is placed in
                                    // its own div ahead of the message, and only when it has
                                    // content.
                                    if (includeGiftMatchingInstructions)
                                    {
                                        var giftMatchingInstructions = Snippet.App.GetHtml("gift.matching.instructions");
                                        if (!string.IsNullOrEmpty(giftMatchingInstructions))
                                        {
                                            message = String.Format("<div>{0}</div>{1}", giftMatchingInstructions, message);
                                        }
                                    }
                                    // Returns a list with one row whose only member,
                                    // SuccessTemplate, is the single data field CompleteForm
                                    // reads.
                                    return new List<dynamic> { new
                                    {
                                        SuccessTemplate = message
                                    }
                                    };
                                }
                            }
                            // Reached only when no donation template is found or none is
                            // configured.
                            return null;
                        })
                };
            }
        }

        /// <summary>
        /// State used after submission when a redirect URL is configured. Its method loads no data,
        /// because RedirectCompleteForm builds everything from the setting.
        /// </summary>
        public StateConfiguration RedirectComplete
        {
            get
            {
                return new StateConfiguration
                {
                    Command = "REDIRECTCOMPLETE",
                    LayoutCommand = "REDIRECTCOMPLETEFORM",

                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        return null;
                    })
                };
            }
        }

        /// <summary>
        /// Submission action. It needs a selected record, resets the dirty flag and hands
        /// DonationID and DonationRecurTemplateID back to the next state, which is COMPLETE or
        /// REDIRECTCOMPLETE depending on whether a redirect URL is set.
        /// </summary>
        public ActionConfiguration SubmitDonation
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "SUBMITDONATION",
                    Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
                    Label = LabelConfiguration.TextAndIcon("Submit Gift", "tw-icon-activate"),

                    ResetDirty = true,
                    ApplyParametersOnReturn = new List<string> { "DonationID", "DonationRecurTemplateID" },
                    CausesDataChange = true,
                    OperatingOnTypes = new List<Type> { typeof(Donation) },

                    Method = MethodConfiguration.LambdaMethod(p =>
                    {
                        // if captcha
                        if (ClientSettings.DonationPublicUseCaptcha.GetValue())
                        {
                            // The answer comes from the SecurityAnswer field and the token from
                            // the CaptchaToken parameter.
                            var answer = p.GetValueOr("SecurityAnswer", default(string));
                            var token = p.GetValueOr("CaptchaToken", default(string));

                            var capCheck = Captcha.Check(token, answer);
                            // A failed check is returned as it stands, before any shape is built
                            // or saved.
                            if (!capCheck.WasSuccessful)
                                return capCheck;
                        }
                        
                        // Starts from the selected donor profile's person details, then layers
                        // every submitted parameter over them.
                        var shape = PublicDonationShape.NewWithLoggedInPersonIntact(p.GetValueOr("DonorProfileID", default(Guid?)));
                        shape.ApplyDictionary(p);

                        // Gather Tracking Data
                        var queryStrDictionary = p.GetValueOr("QueryStringDictionary", (Dictionary<string, dynamic>)null);
                        // Ensures there is a dictionary to receive the query-string entries added
                        // below.
                        if (shape.MetaDatas == null)
                            shape.MetaDatas = new ParameterDictionary();

                        var trackingString = "";
                        var i = 0;
                        // Relies on IncludeQueryStringAsPropertyName having placed the query
                        // string under QueryStringDictionary. Each entry is also stored in
                        // MetaDatas.
                        foreach (var item in queryStrDictionary)
                        {
                            shape.MetaDatas.Add(item.Key, item.Value);
                            // Joins the pairs with "&"; the first pair gets no leading separator.
                            if (i != 0)
                                trackingString = trackingString + "&" + item.ToString();
                            else
                                trackingString = trackingString + item.ToString();
                            ++i;
                        }

                        // KeyValuePair.ToString gives "[key, value]". Pairs ref=a and src=b
                        // therefore build "[ref, a]&[src, b]", and removing brackets and turning
                        // ", " into "=" yields "ref=a&src=b".
                        shape.TrackingData = trackingString.Replace("[", "").Replace("]", "").Replace(", ", "=");

                        // Saves the donation. This result, not the alert outcome, is what the
                        // action returns.
                        var result = Donation.App.SaveNewDonationFromShape(shape);

                        // Send public alerts about the donation
                        try
                        {
                            // Alerts go out only after a successful save, using the IDs the save
                            // put in its data dictionary.
                            if (result.WasSuccessful)
                            {
                                var data = result.Data as ParameterDictionary;
                                var donationID     = data.GetValueOr("DonationID", default(Guid?));
                                var donationRecuID = data.GetValueOr("DonationRecurTemplateID", default(Guid?));

                                // Recurring gifts send the recurring template's ID with that
                                // class's system class ID; all other gift kinds send the
                                // donation's ID with Donation's system class ID.
                                var id = shape.GiveOption == "Recur" ? donationRecuID : donationID;
                                int systemClassTypeID = shape.GiveOption == "Recur" ? new DonationRecurTemplate().GetSystemClassId() : new Donation().GetSystemClassId();
                                // Gift-matching instructions go into the alerts whenever a
                                // matching name was entered, the same rule Complete uses.
                                var includeGiftMatchingInstructions = !string.IsNullOrEmpty(shape.GiftMatchingName); 

                                // sendResult is not inspected; only exceptions change the flow.
                                var sendResult = Donation.App.SendPublicAlertsFor(id, systemClassTypeID, shape, includeGiftMatchingInstructions);
                            }
                        }
                        catch (Exception ex)
                        {
                            // Alert failures are logged and swallowed, so a saved donation still
                            // reports success.
                            SystemLog.App.Quick("Unable to send some public alert: " + ex.Message, ex.StackTrace);
                        }
                        
                        return result;
                    }),

                    OnSuccessChangeToCommand = !string.IsNullOrEmpty(ClientSettings.RedirectURLForDonationFormSubmission.GetValue()) ? "REDIRECTCOMPLETE" : "COMPLETE",
                    IncludeQueryStringAsPropertyName = "QueryStringDictionary"

                };
            }
        }

        /// <summary>
        /// Filled by the Pledge Recur Calcs reaction. With 12 payments of 100.00 after a 100
        /// initial payment, it reads "12 payments of $100.00 (scheduling the remaining ...)", with
        /// the remainder in the current culture's currency format.
        /// </summary>
        [TemplateField]
        public string PledgePaymentTemplate
        {
            get { return "<div class=\"form-group\"><div class=\"x-form-item-label\"><p class=\"darker tw-installment-schedule-description\"><b>{{PledgeTotalPayments}}</b> payments of <b>${{PledgeIntervalAmount}}</b>{{SpecialMessage}}.</p></div></div>"; }
        }

        /// <summary>
        /// Shown in Payment Information only when GiveOption is Recur.
        /// </summary>
        [TemplateField]
        public string ARBGiftMessageTemplate
        {
            get { return "<div class=\"tw-arb-message\">NOTE: Recurring Gifts will not charge your card or account immediately.</div>"; }
        }

        /// <summary>
        /// Shown in Payment Information only when the one-time schedule choice is
        /// OnlineInstallments.
        /// </summary>
        [TemplateField]
        public string ARBPledgeMessageTemplate
        {
            get { return "<div class=\"tw-arb-message\">NOTE: Online Pledge installment payments will not charge your card or account immediately.</div>"; }
        }

        /// <summary>
        /// Summary for a logged-in donor built from the title fields. MainForm places it by name,
        /// and LoggedInChanged refreshes it.
        /// </summary>
        [TemplateField]
        public string LoggedInDonorInformationTemplate
        {
            get
            {
                return @"<h5><span style=""font-weight:bold;"">{{DonorProfileTitle}}</span></h5>
                            <h5>Mailing Address</h5>
                                <p>{{AddressTitle}}
                                {{#empty AddressTitle}}

                                {{/empty}}
                                </p>
                            <div class=""row"">
                                <div class=""col-sm-6"">
                                    <h5>Phone Number</h5>
                                        <p>{{PhoneNumberTitle}}</p>
                                </div>
                                <div class=""col-sm-6"">
                                    <h5>Email Address</h5>
                                        <p>{{EmailAddressTitle}}</p>
                                </div>
                            </div>
                        ";
            }
        }

        /// <summary>
        /// Thank-you layout. It carries only SuccessTemplate and shows it through one template
        /// field, with no toolbar or breadcrumbs.
        /// </summary>
        public LayoutConfiguration CompleteForm
        {
            get
            {
                return new FormConfiguration
                {
                    LayoutCommand = "COMPLETEFORM",
                    NoBreadcrumbs = true,
                    DataFields = new List<string> { "SuccessTemplate" },
                    TopToolbar = new List<ToolbarItemConfiguration> { },
                    Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField("{{SuccessTemplate}}")
                        }
                };
            }
        }

        /// <summary>
        /// Post-submit layout whose only content is a script that sends the topmost window, not
        /// just the frame holding the form, to the configured URL.
        /// </summary>
        public LayoutConfiguration RedirectCompleteForm
        {
            get
            {
                var incomingUrl = ClientSettings.RedirectURLForDonationFormSubmission.GetValue();

                // A missing setting becomes an empty string, so the check below has a value to
                // test.
                if (string.IsNullOrEmpty(incomingUrl))
                    incomingUrl = "";

                var url = string.Format(@"<script type=""text/javascript"">window.top.location.href=""{0}"";</script>", incomingUrl.Contains("http") ? incomingUrl : "http://" + incomingUrl);

                return new FormConfiguration
                {
                    LayoutCommand = "REDIRECTCOMPLETEFORM",
                    NoBreadcrumbs = true,
                    TopToolbar = new List<ToolbarItemConfiguration> { },
                    Items = new List<LayoutFieldConfiguration>
                        {
                            FieldConfiguration.TemplateField(url)
                        }
                };
            }
        }

        /// <summary>
        /// Copy of MainForm for the MAINNOLOGOUT state. It renames the layout and removes items
        /// tagged with the LOGINLOGOUT injection token from its Items list.
        /// </summary>
        public LayoutConfiguration MainFormNoLogout
        {
            get
            {
                // MainForm builds a new configuration on every read, so these edits leave other
                // reads of MainForm unchanged.
                var main = MainForm;
                main.LayoutCommand = "MAINNOLOGOUTFORM";
                main.Items.RemoveBy(x => x.InjectionToken == "LOGINLOGOUT");
                return main;
            }
        }

        /// <summary>
        /// Main donation layout. The donor details come first, then the FAC questions, dedication,
        /// extra metadata, gift type, one-time payment schedule, payment details and the submit
        /// button, with client settings adding optional sections afterwards.
        /// </summary>
        public LayoutConfiguration MainForm
        {
            get
            {
                // The three required flags are read once per build and applied to every copy of
                // the phone, email and address fields.
                bool emailRequired = DonationPublicRequiredEmailAddress.GetValue();
                bool addressRequired = DonationPublicRequiredAddress.GetValue();
                bool phoneRequired = DonationPublicRequiredPhone.GetValue();
                // The Recur section reuses the schedule fieldset's items from
                // DonationRecurTemplateView.
                var recurTemplateFieldset = DonationRecurTemplateView.GetTheScheduleFieldSet();
                var items = recurTemplateFieldset.Items;

                // Both helper fieldsets are built before the form so they can be placed as
                // ready-made items in the list below.
                var facFieldset2 = GetFACFieldset();
                var givingLevelsFieldset = GetGivingLevelsFieldset();

                // The top-level Items list holds eight entries in a fixed order. The inserts after
                // this initializer count on that order: index 1 lies just after the donor
                // container, and Count - 1 lies just before the submit button row.
                var form = new FormConfiguration
                {
                    LayoutCommand = "MAINFORM",
                    DataFields = new List<string>
                       {
                            "DonationID",

                            "LoggedIn",
                            "DonorProfileID",
                            "DonorProfileTitle",
                            "MetaDataGroupID",
                            "DonationTemplateID",
                            "GivingName",
                            "DonateAnonymously",
                            "GatherAddress",
                            "GatherEmail",
                            "GatherPhone",
                            "AddressLine1",
                            "CountryCode",
                            "City",
                            "Region",
                            "PostalCode",
                            "PhoneNumberText",
                            "EmailAddressText",
                            "PhoneNumberTitle",
                            "EmailAddressTitle",
                            "AddressTitle",
                            "PersonTitle",
                            "Amount",
                            "OneTimeAmount",
                            "RecurEveryInterval",
                            "RecurEveryCount",
                            "DaysOfMonth",
                            "RecurType",
                            "GiveOption",
                            "InHonorOf",
                            "InMemoryOf",

                            "GiveOncePaymentScheduleChoice",
                            "FuturePayDate",
                            "ImmediateAmount",
                            "PaymentOptions",


                            "PledgeEveryCount",
                            "PledgeEveryInterval",
                            "PledgeForCount",
                            "PledgeForInterval",
                            "PledgeTotalPayments",
                            "PledgeIntervalAmount",
                            "PledgeStartDate",
                            "StartDate",
                            "PledgeInitialPaymentAmount",
                            "PledgeDaysOfMonth",

                            "DonorFirstName",
                            "DonorLastName",
                            "DonorProfiles",

                            "ShowFAC",
                            "ShowFund",
                            "FundID",
                            "ShowCampaign",
                            "DonationAppealID",
                            "ShowAppeal",
                            "DonationCampaignID",

                            "ShowGivingLevels",
                            "GivingLevels",
                            "DonationTemplateGivingLevelID",

                            "PledgeScheduleType",
                            "MoreDonorProfiles",
                            "DonorProfiles",
                            "MakeInitialPayment",
                            "ShowPaymentInfo",

                            "SecurityAnswer"
                        },
                    TopToolbar = new List<ToolbarItemConfiguration> { },
                    NoBreadcrumbs = true,
                    CssClass = "tw-public-donation-form-view-wrapper",
                    FocusPropertyName = "GivingName",
                    Items = new List<LayoutFieldConfiguration>
                        {
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                new FH(new FFH {
                                    {
                                        FieldConfiguration.TemplateField("<div></div>")
                                        ,10
                                    }
                                    ,
                                    {
                                        FieldConfiguration.Login("LoggedIn","true")
                                        ,2
                                    }
                                }).WithDataAwareness(new DataAwareChangeConfiguration {
                                    PropertyName = "LoggedIn",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.DependentHide
                                }),
                                //LoggedIn Donor Information
                                new FieldSetConfiguration
                                {
                                    Label = LabelConfiguration.TextOnly("Donor Information"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        new FH(new FFH
                                        {
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.TemplateField("LoggedInDonorInformationTemplate"),
                                                    FieldConfiguration.Auto("GivingName"),
                                                    FieldConfiguration.Auto("PhoneNumberText").WithRequired(phoneRequired).WithDataAwareness(new DataAwareChangeConfiguration {
                                                        PropertyName =  "GatherPhone",
                                                        Value = true,
                                                        Type = DataAwareChangeTypeEnum.DependentShow
                                                    }),
                                                    FieldConfiguration.Auto("EmailAddressText").WithRequired(emailRequired).WithDataAwareness(new DataAwareChangeConfiguration {
                                                        PropertyName =  "GatherEmail",
                                                        Value = true,
                                                        Type = DataAwareChangeTypeEnum.DependentShow
                                                    }),
                                                    new FieldSetConfiguration {
                                                        Label = LabelConfiguration.TextOnly("Mailing Address"), DataAwareness = new DataAwareChangeConfiguration {
                                                        PropertyName =  "GatherAddress",
                                                        Value = true,
                                                        Type = DataAwareChangeTypeEnum.DependentShow
                                                    },
                                                        Items = new List<LayoutFieldConfiguration>
                                                        {
                                                            FieldConfiguration.Select("CountryCode").WithRequired(addressRequired),
                                                            FieldConfiguration.Auto("AddressLine1").WithRequired(addressRequired),
                                                            FieldConfiguration.Auto("City").WithRequired(addressRequired),
                                                            new FH(new FFH {
                                                                FieldConfiguration.Select("Region").WithRequired(addressRequired),
                                                                FieldConfiguration.Auto("PostalCode").WithRequired(addressRequired)
                                                            })
                                                        }
                                                    }
                                                }),
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(6), new List<LayoutFieldConfiguration>
                                                {
                                                    new FH(new FFH {
                                                        { FieldConfiguration.TemplateField("<p></p>"), 6 },
                                                        { FieldConfiguration.Logout("LoggedIn", "false"), 6 },
                                                    }).WithInjectionToken("LOGINLOGOUT")
                                                   , new RadioGroupConfiguration {Label = LabelConfiguration.TextOnly("Select the Donor Profile you would like to donate from"), PropertyName = "DonorProfileID", GetItemsFromPropertyName = "DonorProfiles", GetItemsTextPropertyName = "ActualGivingName", GetItemsValuePropertyName = "DonorProfileID", DataAwareness = new DataAwareChangeConfiguration {
                                                PropertyName =  "MoreDonorProfiles",
                                                Value = true,
                                                Type = DataAwareChangeTypeEnum.DependentShow
                                            } }
                                                })
                                        })
                                    },
                                    DataAwareness = new DataAwareChangeConfiguration {
                                        PropertyName = "LoggedIn",
                                        Value = true,
                                        Type = DataAwareChangeTypeEnum.DependentShow
                                    }
                                },
                                //Not Logged In Donor Information
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                {
                                    new FH(new FFH {
                                        {
                                            new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Donor Information"),
                                                Items = new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.Auto("GivingName"),
                                                    new FH(new FFH {
                                                        FieldConfiguration.Auto("DonorFirstName"),
                                                        FieldConfiguration.Auto("DonorLastName")
                                                    }),
                                                    FieldConfiguration.Auto("PhoneNumberText").WithRequired(phoneRequired),
                                                    FieldConfiguration.Auto("EmailAddressText").WithRequired(emailRequired)
                                                }
                                            },
                                            6
                                        },
                                        {
                                            new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Mailing Address"),
                                                Items = new List<LayoutFieldConfiguration>
                                                {
                                                    FieldConfiguration.Select("CountryCode").WithRequired(addressRequired),
                                                    FieldConfiguration.Auto("AddressLine1").WithRequired(addressRequired),
                                                    FieldConfiguration.Auto("City").WithRequired(addressRequired),
                                                    new FH(new FFH {
                                                        FieldConfiguration.Select("Region").WithRequired(addressRequired),
                                                        FieldConfiguration.Auto("PostalCode").WithRequired(addressRequired)
                                                    })
                                                }
                                            },
                                            6
                                        }
                                    })
                                }).WithDataAwareness(new DataAwareChangeConfiguration {
                                                    PropertyName = "LoggedIn",
                                                    Value = true,
                                                    Type = DataAwareChangeTypeEnum.DependentHide
                                                })
                            }),
                            facFieldset2,
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Dedication"),
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    new FH(new FFH
                                    {
                                        {
                                            FieldConfiguration.Auto("InMemoryOf")
                                            ,6
                                        }
                                        ,
                                        {
                                            FieldConfiguration.Auto("InHonorOf")
                                            ,6
                                        }
                                    })
                                }
                            },
                            ContainerConfiguration.Fieldset("Additional Donation Information", new FieldSetConfiguration {
                                CssClass = "tw-donation-newform-additional-info",
                                Items = new List<LayoutFieldConfiguration> {

                                        SubviewConfiguration.Simple("null", typeof(MetaDataGroupDynamicForm), "GRIDPUBLICONLY").WithDataAwareness(new DataAwareChangeConfiguration {
                                        PropertyName = "MetaDataGroupID",
                                        Type = DataAwareChangeTypeEnum.DependentRefresh
                                }).WithPropertyName("MetaDatas").WithMap(new ParameterMap("DonationID", "ParentID").AddTo("SystemClassID", "ParentSystemClassID")),
                            }
                            }).WithDataAwareness(new DataAwareChangeConfiguration {
                                PropertyName = "MetaDataGroupID",
                                Value = null,
                                Type = DataAwareChangeTypeEnum.DependentHide
                            }),
                            new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("How would you like to donate?"), CssClass="tw-subfieldset-spacer", Items = new List<LayoutFieldConfiguration>
                            {
                            new RadioGroupConfiguration {Items = new DonationGiveOptionPickList().GetItems(null) , PropertyName = "GiveOption",
                                DontAddLabel = true, CssClass="tw-subfieldset-spacer"},
                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                            {
                                givingLevelsFieldset
                            ,new FieldSetConfiguration {
                                CssClass = "tw-subfieldset-level1",
                                Label = LabelConfiguration.TextOnly("Give this amount as a one-time Gift"), DataAwareness = new DataAwareChangeConfiguration {
                                    PropertyName =  "DonationTemplateGivingLevelID",
                                    Value = Guid.Empty,
                                    Type = DataAwareChangeTypeEnum.DependentEnable
                                },
                                Items = new List<LayoutFieldConfiguration> { FieldConfiguration.MoneyField("OneTimeAmount", "null", new MoneyFieldConfiguration { AllowNegative = false }) }}
                            }).WithDataAwareness(new DataAwareChangeConfiguration {
                                        PropertyName = "GiveOption",
                                        Value = "Once",
                                        Type = DataAwareChangeTypeEnum.DependentShow
                                    }),
                            new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Schedule the ongoing Gift"), CssClass = "tw-subfieldset-level1", DataAwareness = new DataAwareChangeConfiguration {
                                        PropertyName = "GiveOption",
                                        Value = "Recur",
                                        Type = DataAwareChangeTypeEnum.DependentShow
                                    }, Items = items},
                            }
                            },
                            new FH(new FFH
                            {
                                new FieldSetConfiguration
                                {
                                    // Left half of the one-time payment row, which shows only when
                                    // GiveOption is Once.
                                    Size = SizeConfiguration.FlexValue(5),
                                    Label = LabelConfiguration.TextOnly("Schedule Payment"),
                                    Items = new List<LayoutFieldConfiguration>
                                    {
                                        new RadioGroupConfiguration
                                        {
                                            // Vertical radio list from
                                            // DonationHowToPayOptionPickList. Its value decides
                                            // which panel on the right is shown.
                                            Vertical = true,
                                            Label = LabelConfiguration.TextOnly("When would you like to pay for this Gift?"),
                                            PropertyName = "GiveOncePaymentScheduleChoice",
                                            Items = new DonationHowToPayOptionPickList().GetItems(null),

                                        }
                                    }
                                }
                                ,
                                ContainerConfiguration.SimpleContainer(SizeConfiguration.FlexValue(7), new List<LayoutFieldConfiguration>
                                {
                                    new FieldSetConfiguration
                                    {
                                        // One panel per choice follows. Installments show for both
                                        // OnlineInstallments and PaySomeNowAndInstallmentsOffline,
                                        // and the initial-payment checkbox shows only for the
                                        // latter.
                                        Label = LabelConfiguration.TextOnly("Pay in full"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.TemplateField("You will be billed the full amount immediately when the Gift is submitted.")
                                        },
                                        DataAwareness = new DataAwareChangeConfiguration
                                        {
                                            PropertyName = "GiveOncePaymentScheduleChoice",
                                            Value = "PayNow",
                                            Type = Common.Admin.Views.DataAwareChangeTypeEnum.DependentShow
                                        }
                                    },
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Pay in full on a future date"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.TemplateField("You will be billed the full amount on the Future Date you provide below."),
                                            FieldConfiguration.Auto("FuturePayDate")
                                        },
                                        DataAwareness = new DataAwareChangeConfiguration
                                        {
                                            PropertyName = "GiveOncePaymentScheduleChoice",
                                            Value = "Future",
                                            Type = Common.Admin.Views.DataAwareChangeTypeEnum.DependentShow
                                        }
                                    },
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Bill me later"),
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            FieldConfiguration.TemplateField("You will be contacted in the future regarding payment.  No further payment information is required.")
                                        },
                                        DataAwareness = new DataAwareChangeConfiguration
                                        {
                                            PropertyName = "GiveOncePaymentScheduleChoice",
                                            Value = "BillMeLater",
                                            Type = Common.Admin.Views.DataAwareChangeTypeEnum.DependentShow
                                        }
                                    },
                                    new FieldSetConfiguration
                                    {
                                        Label = LabelConfiguration.TextOnly("Schedule Payment Installments"),
                                        CssClass="tw-subfieldset-2",
                                        Items = new List<LayoutFieldConfiguration>
                                        {
                                            ContainerConfiguration.SimpleContainer(SizeConfiguration.Anchor100, new List<LayoutFieldConfiguration>
                                            {
                                                FieldConfiguration.CheckBox("MakeInitialPayment", "Check here to apply an Initial Payment to this Pledge.")
                                                ,FieldConfiguration.MoneyField("PledgeInitialPaymentAmount", "Pay this amount as a one-time payment now, and schedule the remainder (Note: you do not have to pay anything now)", new MoneyFieldConfiguration { AllowNegative = false }
                                                    ).WithDataAwareness(new DataAwareChangeConfiguration {
                                                        PropertyName = "MakeInitialPayment",
                                                        Value = true,
                                                        Type = DataAwareChangeTypeEnum.DependentShow
                                                    })
                                            }).WithDataAwareness(new DataAwareChangeConfiguration {
                                                PropertyName = "GiveOncePaymentScheduleChoice",
                                                Value = "PaySomeNowAndInstallmentsOffline",
                                                Type = DataAwareChangeTypeEnum.DependentShow
                                            }),
                                            FieldConfiguration.Auto("PledgeStartDate"),
                                            new RadioGroupConfiguration { PropertyName ="PledgeScheduleType", Items = new PledgeScheduleTypePickList().GetItems(null).RemoveBy(x => x.Value == "Simple").ToList() },

                                            new FH(new FFH
                                            {
                                                { FieldConfiguration.Auto("PledgeEveryCount").WithLabel(LabelConfiguration.TextOnly("Pay every"))
                                                .WithRequired(false)
                                                , 2 }
                                                , { FieldConfiguration.Select("PledgeEveryInterval").WithRequired(false).WithCssClass("tw-short-picklist") , 4 }
                                                , { FieldConfiguration.Auto("PledgeForCount").WithRequired(false).WithLabel(LabelConfiguration.TextOnly("For"))
                                                , 2 }
                                                , { FieldConfiguration.Select("PledgeForInterval").WithRequired(false).WithCssClass("tw-short-picklist"), 4 }
                                            })
                                            .WithDataAwareness(new DataAwareChangeConfiguration
                                            {
                                                PropertyName = "PledgeScheduleType",
                                                Type = DataAwareChangeTypeEnum.DependentShow,
                                                Value = "Periodic"
                                            }),
                                            new FH(new FFH
                                            {
                                                { FieldConfiguration.Auto("PledgeDaysOfMonth"), 6 },
                                                { FieldConfiguration.Auto("PledgeForCount").WithRequired(false).WithLabel(LabelConfiguration.TextOnly("<br/>For")) , 2 }, { FieldConfiguration.Select("PledgeForInterval").WithRequired(false).WithCssClass("tw-short-picklist").WithLabel(LabelConfiguration.TextOnly("<br/>&nbsp;")), 4 }
                                            }).WithDataAwareness(new DataAwareChangeConfiguration {
                                                PropertyName =  "PledgeScheduleType",
                                                Type =  DataAwareChangeTypeEnum.DependentShow,
                                                Value = "DaysOfMonth"
                                                }),
                                            FieldConfiguration.TemplateField("PledgePaymentTemplate")
                                        },
                                        DataAwareness = new DataAwareChangeConfiguration
                                        {
                                            PropertyName = "GiveOncePaymentScheduleChoice",
                                            Value = "OnlineInstallments||PaySomeNowAndInstallmentsOffline",
                                            Type = Common.Admin.Views.DataAwareChangeTypeEnum.DependentShow
                                        }
                                    },
                                })
                            }
                            ).WithDataAwareness(new DataAwareChangeConfiguration {
                                PropertyName = "GiveOption",
                                Value = "Once",
                                Type = DataAwareChangeTypeEnum.DependentShow
                            }),
                            new FieldSetConfiguration
                            {
                                Label = LabelConfiguration.TextOnly("Payment Information"),
                                DataAwareness = new DataAwareChangeConfiguration {
                                    PropertyName = "ShowPaymentInfo",
                                    Value = true,
                                    Type = DataAwareChangeTypeEnum.DependentShow
                                },
                                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField(ARBPledgeMessageTemplate).WithDataAwareness(new DataAwareChangeConfiguration {
                            PropertyName = "GiveOncePaymentScheduleChoice",
                            Value = "OnlineInstallments",
                            Type = DataAwareChangeTypeEnum.DependentShow
                        }),
                                    FieldConfiguration.TemplateField(ARBGiftMessageTemplate).WithDataAwareness(new DataAwareChangeConfiguration {
                            PropertyName = "GiveOption",
                            Value = "Recur",
                            Type = DataAwareChangeTypeEnum.DependentShow
                        }),
                                    SubviewConfiguration.Simple("null", typeof(UnifiedPaymentItemsView), "PUBLICONLINEONLY").WithPropertyName("PaymentOptions"),
                                }
                            },
                            new FH(new FFH {
                                FieldConfiguration.ButtonWithDisableOnClick("SubmitDonation"),
                                FieldConfiguration.TemplateField("<div></div>")
                            }).WithSize(SizeConfiguration.HeightValue(500)),
                        },
                    Reactions = new List<ReactionConfiguration>
                        {
                            new ReactionConfiguration
                            {
                                // Fires when the login state or the chosen profile changes. It
                                // rebuilds the shape for that profile and refreshes the logged-in
                                // summary template.
                                Trigger = new ReactionTriggerConfiguration("LoggedIn", "DonorProfileID"),
                                TemplateRefreshes = new List<string> { "LoggedInDonorInformationTemplate" },
                                ReactionMethod = MethodConfiguration.ReactionLambdaMethod("LoggedInChanged", p =>
                                    {
                                        // A missing profile ID is passed on as null.
                                        var donorProfileID = p.GetValueOr("DonorProfileID", default(Guid?));

                                        var shape = PublicDonationShape.NewWithLoggedInPersonIntact(donorProfileID);

                                        // Only identity, title, anonymity, giving-name and
                                        // gather-flag members are returned, so amounts and
                                        // schedule fields already entered keep their values.
                                        return new
                                            {
                                                shape.ParentID,
                                                shape.ParentSystemClassID,
                                                shape.PersonTitle,
                                                shape.DonorProfileID,
                                                shape.DonorProfileTitle,
                                                shape.AddressID,
                                                shape.AddressTitle,
                                                shape.PhoneNumberID,
                                                shape.PhoneNumberTitle,
                                                shape.EmailAddressID,
                                                shape.EmailAddressTitle,
                                                shape.DonateAnonymously,
                                                shape.GivingName,
                                                shape.GatherAddress,
                                                shape.GatherEmail,
                                                shape.GatherPhone
                                            };
                                    })
                            },
                             new ReactionConfiguration
                            {
                                Trigger = new ReactionTriggerConfiguration("DonationTemplateGivingLevelID"),
                                ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetGivingLevelAmount", p =>
                                    {
                                        // Runs when a giving level is picked or cleared.
                                        var donationTemplateGivingLevelID = p.GetValueOr("DonationTemplateGivingLevelID", default(Guid?));

                                        // No level, or Guid.Empty, gives zero in both amount
                                        // fields, so choosing "Other" clears any level amount.
                                        if (!donationTemplateGivingLevelID.HasValue || donationTemplateGivingLevelID == Guid.Empty)
                                            return new { OneTimeAmount = 0, ImmediateAmount = 0 };

                                        var para = DonationTemplateGivingLevel.App.Get((Guid)donationTemplateGivingLevelID);

                                        if (para != null)
                                        {
                                            // Copies the level's amount into both fields. A level
                                            // of 250 sets OneTimeAmount and ImmediateAmount to
                                            // 250.
                                            return new { OneTimeAmount = para.Amount , ImmediateAmount = para.Amount };
                                        }
                                        else
                                        {
                                            // A level ID with no stored level also resets both
                                            // amounts to 0.
                                            return new { OneTimeAmount = 0, ImmediateAmount = 0 };
                                        }
                                    })

                            },
                             new ReactionConfiguration {
                                Trigger = new ReactionTriggerConfiguration()
                                {
                                    PropertyNames = new List<string>
                                    {
                                        "OneTimeAmount",
                                        "PledgeEveryCount",
                                        "PledgeEveryInterval",
                                        "PledgeForCount",
                                        "PledgeForInterval",
                                        "PledgeAmount",
                                        "PledgeDaysOfMonth",
                                        "PledgeInitialPaymentAmount",
                                        "GiveOncePaymentScheduleChoice",
                                        "MakeInitialPayment",
                                        "GiveOption",
                                        "MakeInitialPayment"
                                    }
                                },
                                TemplateRefreshes = new List<string> { "PledgePaymentTemplate" },
                                ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Pledge Recur Calcs", p =>
                                    {

                                        // Returned with every non-null result. It is false for
                                        // InKind gifts, and for one-time gifts paid offline in
                                        // installments with no initial payment.
                                        bool createDonorProfile = true;

                                        var giveOption = p.GetValueOr("GiveOption", (string)null);
                                        if (giveOption == "InKind")
                                        {
                                            createDonorProfile = false;
                                        }
                                        if (giveOption == "Once")
                                        {
                                            var giveOncePaymentScheduleChoice = p.GetValueOr("GiveOncePaymentScheduleChoice", default(string));
                                            if (giveOncePaymentScheduleChoice == "PaySomeNowAndInstallmentsOffline")
                                            {
                                                // Only this choice looks at the checkbox; for other
                                                // choices the flag stays true.
                                                var makeInitialPayment = p.GetValueOr("MakeInitialPayment", false); 
                                                if (!makeInitialPayment)
                                                {
                                                    createDonorProfile = false;
                                                }
                                            }
                                        }

                                        // Read again outside the Once branch, so the
                                        // initial-payment rule below applies whatever the
                                        // GiveOption is.
                                        var payScheduleChoice = p.GetValueOr("GiveOncePaymentScheduleChoice", default(string));
                                        var makeInitialPayment2 = p.GetValueOr("MakeInitialPayment", false);
                                        // Read from the parameters, which may differ from the
                                        // property, whose getter is fixed at "Periodic".
                                        var scheduleType = p.GetValueOr("PledgeScheduleType", "Periodic");

                                        // The one-time amount is the total being split. A missing
                                        // amount counts as 0.
                                        var pledgeAmount = p.GetValueOr("OneTimeAmount", 0.00M);
                                        var pledgeInitialPaymentAmount = p.GetValueOr("PledgeInitialPaymentAmount", 0.00M);

                                        // For example, with choice OnlineInstallments an entered
                                        // 100 is ignored. With PaySomeNowAndInstallmentsOffline
                                        // and the box checked, it is kept.
                                        if (payScheduleChoice != "PaySomeNowAndInstallmentsOffline" || !makeInitialPayment2)
                                            pledgeInitialPaymentAmount = 0;

                                        // A total of 500 with an initial payment of 100 leaves 400
                                        // to spread over the installments.
                                        pledgeAmount -= pledgeInitialPaymentAmount;

                                        // The "remaining" note appears only when an initial
                                        // payment is actually subtracted.
                                        var specialMessage = pledgeInitialPaymentAmount > 0 ? string.Format(" (scheduling the remaining {0:C2})", pledgeAmount) : "";

                                        if (scheduleType == "Periodic")
                                        {
                                            // Missing values default to every 1 MONTH for 2 YEAR.
                                            var pledgeEveryCount = p.GetValueOr("PledgeEveryCount", 1);
                                            var pledgeEveryInterval = p.GetValueOr("PledgeEveryInterval", "MONTH");
                                            var pledgeForCount = p.GetValueOr("PledgeForCount", 2);
                                            var pledgeForInterval = p.GetValueOr("PledgeForInterval", "YEAR");
                                            var pledgeStartDate = p.GetValueOr("PledgeStartDate", default(DateTime?));

                                            // Counts below 1 are raised to 1, so a 0 or negative
                                            // entry still yields a schedule.
                                            if (pledgeEveryCount < 1)
                                                pledgeEveryCount = 1;

                                            if (pledgeForCount < 1)
                                                pledgeForCount = 1;

                                            // Without a start date or either interval name, no
                                            // summary is computed and the reaction returns null.
                                            if (!pledgeStartDate.HasValue || string.IsNullOrEmpty(pledgeEveryInterval) || string.IsNullOrEmpty(pledgeForInterval))
                                                return null;
                                            else
                                            {
                                                decimal numberOfPayments = 0;
                                                try
                                                {
                                                    // The count of generated dates is the number of
                                                    // installments.
                                                    var occurrences = Donation.App.GeneratePledgeOccurrences(pledgeEveryInterval, pledgeEveryCount, pledgeForInterval, pledgeForCount, pledgeStartDate.Value);

                                                    numberOfPayments = (decimal)occurrences.Count;
                                                }
                                                catch
                                                {
                                                    // Any failure from the generator shows "Error" as
                                                    // the payment count and blanks the amount and note.
                                                    return new
                                                    {
                                                        PledgeTotalPayments = "Error",
                                                        PledgeIntervalAmount = "",
                                                        SpecialMessage = "",
                                                        CreateDonorProfile = createDonorProfile
                                                    };
                                                }


                                                // Keeps the division below from dividing by zero: no
                                                // occurrences are shown as one payment of the whole
                                                // amount.
                                                if (numberOfPayments <= 0)
                                                    numberOfPayments = 1;

                                                // For example, 400 over 8 occurrences gives 50. 1000
                                                // over 3 gives 333.333..., shown as "333.33".
                                                var intervalAmount = pledgeAmount / numberOfPayments;

                                                // The count is formatted without decimals and the
                                                // amount with two, both as strings for the template.
                                                return new
                                                {
                                                    PledgeTotalPayments = string.Format("{0:F0}", (decimal)numberOfPayments),
                                                    PledgeIntervalAmount = string.Format("{0:F2}", (decimal)intervalAmount),
                                                    SpecialMessage = specialMessage,
                                                    CreateDonorProfile = createDonorProfile
                                                };
                                            }
                                        }
                                        else if (scheduleType == "DaysOfMonth")
                                        {
                                            // Fixed at 1; this branch schedules by named days
                                            // instead of an every-count.
                                            var pledgeEveryCount = 1;
                                            var pledgeDaysOfMonth = p.GetValueOr("PledgeDaysOfMonth", (string)null);
                                            var pledgeForCount = p.GetValueOr("PledgeForCount", 2);
                                            var pledgeForInterval = p.GetValueOr("PledgeForInterval", "YEAR");
                                            var pledgeStartDate = p.GetValueOr("PledgeStartDate", default(DateTime?));

                                            // Both the day list and the start date are needed
                                            // before anything is computed.
                                            if (string.IsNullOrEmpty(pledgeDaysOfMonth) || !pledgeStartDate.HasValue)
                                                return null;

                                            if (pledgeEveryCount < 1)
                                                pledgeEveryCount = 1;

                                            // A for-count below 1 is raised to 1, as in the
                                            // Periodic branch.
                                            if (pledgeForCount < 1)
                                                pledgeForCount = 1;

                                            if (!pledgeStartDate.HasValue || string.IsNullOrEmpty(pledgeForInterval))
                                                return null;

                                            // Splits on commas and drops empty pieces, so "1,,15,"
                                            // gives "1" and "15".
                                            var days = pledgeDaysOfMonth.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                                            List<int> daysInt = new List<int>();
                                            foreach (var d in days)
                                            {
                                                try
                                                {
                                                    // Convert.ToInt16 accepts surrounding spaces, so "
                                                    // 15" parses. Text that is not a number throws and
                                                    // is skipped by the empty catch; values are not
                                                    // range-checked here.
                                                    short s = Convert.ToInt16(d);
                                                    // Duplicates are dropped, so "1, 15, 15" yields days
                                                    // 1 and 15.
                                                    if (!daysInt.Contains(s))
                                                        daysInt.Add(s);
                                                }
                                                catch
                                                {

                                                }
                                            }

                                            decimal numberOfPayments = 0;

                                            try
                                            {
                                                // Generates the dates for the chosen days across the
                                                // length starting from the start date, and counts
                                                // them as the installments.
                                                var occurrences = Donation.App.GeneratePledgeOccurrencesForDaysOfMonth(daysInt, pledgeForInterval, pledgeForCount, pledgeStartDate.Value);
                                                numberOfPayments = (decimal)occurrences.Count;
                                            }
                                            catch
                                            {
                                                // Generator failures produce the same "Error" result
                                                // as in the Periodic branch.
                                                return new
                                                {
                                                    PledgeTotalPayments = "Error",
                                                    PledgeIntervalAmount = "",
                                                    SpecialMessage = "",
                                                    CreateDonorProfile = createDonorProfile
                                                };
                                            }


                                            // Zero occurrences are treated as one payment, which
                                            // guards the division.
                                            if (numberOfPayments <= 0)
                                                numberOfPayments = 1;

                                            var intervalAmount = pledgeAmount / numberOfPayments;

                                            // Same result shape as the Periodic branch, so the
                                            // template reads identical fields either way.
                                            return new
                                            {
                                                PledgeTotalPayments = string.Format("{0:F0}", (decimal)numberOfPayments),
                                                PledgeIntervalAmount = string.Format("{0:F2}", (decimal)intervalAmount),
                                                SpecialMessage = specialMessage,
                                                CreateDonorProfile = createDonorProfile
                                            };
                                        }
                                        // Any other schedule type skips the summary and returns
                                        // only the donor-profile flag.
                                        return new { CreateDonorProfile = createDonorProfile };
                                    })
                            }
                        }
                };

                // Inserted at index 1, after the donor container and before the FAC fieldset.
                if (ClientSettings.DonationAllowAnonymous.GetValue())
                {
                    form.Items.InsertAt(1, FieldConfiguration.CheckBox("DonateAnonymously"));
                }

                // Count - 1 puts the fieldset just before the last item, the submit button row.
                if (ClientSettings.DonationPublicShowGiftMatching.GetValue())
                {
                    form.Items.InsertAt(form.Items.Count - 1, new FieldSetConfiguration
                        {
                            Label = LabelConfiguration.TextOnly("Gift Matching (Optional)"),
                            Items = new List<LayoutFieldConfiguration>
                            {
                                FieldConfiguration.Auto("GiftMatchingName")
                            }
                        });
                }

                // Added after gift matching and again at Count - 1, so the captcha sits between
                // gift matching and the button.
                if (ClientSettings.DonationPublicUseCaptcha.GetValue())
                {
                    form.Items.InsertAt(form.Items.Count - 1, new FH(new FFH { FieldConfiguration.Captcha("SecurityAnswer") }));
                }

                return form;
            }
        }

        /// <summary>
        /// Builds the giving-level picker. "Other (specify below)" is its none option, and the
        /// clear button removes the chosen level, which the enable rule and the amount reaction
        /// both act on.
        /// </summary>
        public static FieldSetConfiguration GetGivingLevelsFieldset()
        {
            var givingLevelsFieldset = new FieldSetConfiguration
            {
                CssClass = "tw-subfieldset-level1",
                Label = LabelConfiguration.TextOnly("Giving Levels"),
                Items = new List<LayoutFieldConfiguration>
                                {
                                    FieldConfiguration.TemplateField("Choose a gift level, or enter your own amount below"),
                                    FieldConfiguration.RadioGroup("DonationTemplateGivingLevelID", "null", new RadioGroupConfiguration {GetItemsFromPropertyName = "GivingLevels", GetItemsTextPropertyName = "DisplayText", GetItemsValuePropertyName = "DonationTemplateGivingLevelID", NoneTitle = "Other (specify below)", ShowClearButton = true })
                                }
                ,
                DataAwareness = new DataAwareChangeConfiguration
                {
                    PropertyName = "ShowGivingLevels",
                    Value = "true",
                    Type = Common.Admin.Views.DataAwareChangeTypeEnum.DependentShow
                }
            };
            return givingLevelsFieldset;
        }

        /// <summary>
        /// Builds the campaign, appeal and fund questions, in that order, from client settings.
        /// Each select is added only when its allow setting is on and takes its label from the
        /// matching label setting. The fieldset shows when ShowFAC is true.
        /// </summary>
        public static FieldSetConfiguration GetFACFieldset()
        {
            // With all three settings off this stays empty, and the fieldset holds no questions.
            var internalFH = new FFH();

            if (ClientSettings.DonationPublicAllowUserToChooseCampaign.GetValue())
            {
                internalFH.Add(FieldConfiguration.Select("DonationCampaignID").WithLabel(LabelConfiguration.TextOnly(ClientSettings.DonationPublicCampaignLabel.GetValue())));
            }

            if (ClientSettings.DonationPublicAllowUserToChooseAppeal.GetValue())
            {
                internalFH.Add(FieldConfiguration.Select("DonationAppealID").WithLabel(LabelConfiguration.TextOnly(ClientSettings.DonationPublicAppealLabel.GetValue())));
            }

            if (ClientSettings.DonationPublicAllowUserToChooseFund.GetValue())
            {
                internalFH.Add(FieldConfiguration.Select("FundID").WithLabel(LabelConfiguration.TextOnly(ClientSettings.DonationPublicFundLabel.GetValue())));
            }
            // The selects share a single row inside the fieldset, under one common question
            // heading.
            var facFieldset2 = new FieldSetConfiguration
            {
                Label = LabelConfiguration.TextOnly("Please answer the following question(s)"),
                Items = new List<LayoutFieldConfiguration> { 
                                    new FH(internalFH)
                                },
                DataAwareness = new DataAwareChangeConfiguration
                {
                    PropertyName = "ShowFAC",
                    Value = true,
                    Type = Common.Admin.Views.DataAwareChangeTypeEnum.DependentShow
                }
            };
            return facFieldset2;
        }
    }
}
