/*
 * Defines the donation list's nested NiceView, which works as a grid row model and as its
 * configuration. Properties marked with DataField declare grid columns and carry display names,
 * sort and search flags, length limits and display templates. Properties without DataField carry
 * further per-row values. The overrides point the grid's data source at
 * Donation.App.SearchComposites by reflection, and bind the create and update delegates for join
 * objects and composites to static Donation.App methods. Most configuration properties have empty
 * setters, so an assignment is dropped and the getter keeps returning its fixed value.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using DataDomain = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationView : CrudViewBaseSimple<Donation, Donation.Full, Donation.App, DataDomain.tw_Donation, Guid>
    {
        public partial class NiceView : NiceOpenJoinCrudViewBase<Donation, Donation.Full, Donation.App, DataDomain.tw_Donation, Guid, Donation, Donation.Composite, Guid, NiceView>
        {
            /// <summary>
            /// The electronic-check text columns can be sorted and searched and are capped at 100
            /// characters here; the account-type column below is capped at 50.
            /// </summary>
            [DataField]
            [NiceName("e Check Name On Account")]
            [Sortable]
            [Searchable]
            [StringLength(100)]
            [DoNotEncode]
            public virtual string eCheckNameOnAccount { get; set; }

            [DataField]
            [NiceName("e Check Type Of Account")]
            [Sortable]
            [Searchable]
            [StringLength(50)]
            [DoNotEncode]
            public virtual string eCheckTypeOfAccount { get; set; }

            /// <summary>
            /// The card columns use the same attribute set as the check columns: 100 characters for
            /// the name and 50 for the last-four value.
            /// </summary>
            [DataField]
            [NiceName("Credit Card Name On Card")]
            [Sortable]
            [Searchable]
            [StringLength(100)]
            [DoNotEncode]
            public virtual string CreditCardNameOnCard { get; set; }

            [DataField]
            [NiceName("Credit Card Last Four")]
            [Sortable]
            [Searchable]
            [StringLength(50)]
            [DoNotEncode]
            public virtual string CreditCardLastFour { get; set; }

            /// <summary>
            /// Nullable so that a donation with no received value can still show as a row. It is
            /// sortable but, unlike the text columns, not searchable.
            /// </summary>
            [DataField]
            [NiceName("Value Received")]
            [Sortable]
            [DoNotEncode]
            public virtual decimal? ValueReceived { get; set; }

            /// <summary>
            /// Marked ManagedDate, and the DateOnly display drops the time part in the grid.
            /// </summary>
            [DataField]
            [NiceName("Value Received Date")]
            [Sortable]
            [DoNotEncode]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateOnly)]
            [ManagedDate]
            public virtual DateTime? ValueReceivedDate { get; set; }

            /// <summary>
            /// A searchable textarea column with no Sortable or StringLength attribute. Its
            /// NewValue attribute is an empty string.
            /// </summary>
            [DataField]
            [NiceName("Value Received Description")]
            [Searchable]
            [DoNotEncode]
            [IsTextArea()]
            [NewValue("")]
            public virtual string ValueReceivedDescription { get; set; }

            /// <summary>
            /// Uses the same attribute set as ValueReceivedDescription.
            /// </summary>
            [DataField]
            [NiceName("Tracking Data")]
            [Searchable]
            [DoNotEncode]
            [IsTextArea()]
            [NewValue("")]
            public virtual string TrackingData { get; set; }

            /// <summary>
            /// The *Title columns carry only DataField and a display name, with no Sortable or
            /// Searchable flag. Some labels differ from the property name: MetaDataGroupTitle
            /// appears as "Custom Form" and ParentSystemClassTitle as "Type of Parent".
            /// </summary>
            [DataField]
            [NiceName("Matching Gift Donation")]
            public string MatchingGiftDonationTitle { get; set; }

            [DataField]
            [NiceName("Donation Appeal")]
            public string DonationAppealTitle { get; set; }

            [DataField]
            [NiceName("Donation Campaign")]
            public string DonationCampaignTitle { get; set; }

            [DataField]
            [NiceName("Donation Template")]
            public string DonationTemplateTitle { get; set; }

            [DataField]
            [NiceName("Donation Template Giving Level")]
            public string DonationTemplateGivingLevelTitle { get; set; }

            [DataField]
            [NiceName("Donor Profile")]
            public string DonorProfileTitle { get; set; }

            [DataField]
            [NiceName("Fund")]
            public string FundTitle { get; set; }

            [DataField]
            [NiceName("Custom Form")]
            public string MetaDataGroupTitle { get; set; }

            [DataField]
            [NiceName("Solicitor Person")]
            public string SolicitorPersonTitle { get; set; }

            [DataField]
            [NiceName("Type of Parent")]
            public string ParentSystemClassTitle { get; set; }

            [DataField]
            [NiceName("Initial Thank You")]
            public string InitialThankYouTitle { get; set; }

            [DataField]
            [NiceName("Pledge Complete Thank You")]
            public string PledgeCompleteThankYouTitle { get; set; }

            [DataField]
            [NiceName("Year End Thank You")]
            public string YearEndThankYouTitle { get; set; }

            [DataField]
            [NiceName("Recurring Gift Thank You")]
            public string RecurringGiftThankYouTitle { get; set; }

            [DataField]
            [NiceName("Donation Recur Template")]
            public string DonationRecurTemplateTitle { get; set; }

            [DataField]
            [NiceName("Invoice")]
            public string InvoiceTitle { get; set; }

            [DataField]
            [NiceName("Parent")]
            public string ParentTitle { get; set; }

            /// <summary>
            /// From here down to PastDue, no property has a DataField attribute, so none of them is
            /// declared as a grid column the way the properties above are.
            /// </summary>
            public string DonorProfileActualGivingName { get; set; }
            public List<DonationTemplateGivingLevel.Full> GivingLevels { get; set; }
            public Guid? OtherMatchingGiftDonationID { get; set; }
            public bool IsGiftMatchWaiting { get; set; }
            public bool IsGiftMatchingComplete { get; set; }
            public bool IsOtherGiftMatch { get; set; }
            public decimal TotalMatchedAmount { get; set; }
            public string DonationSubType { get; set; }
            public DateTime? LastPaymentScheduleDueDate { get; set; }
            public string GiftMatchingDescription { get; set; }
            public decimal? Overdue { get; set; }
            public int? PercentComplete { get; set; }
            public bool? PaidInFull { get; set; }
            public decimal? AmountPaid { get; set; }
            public string PaymentType { get; set; }
            public bool ShowFund { get; set; }
            public string FundCode { get; set; }
            public bool ShowAppeal { get; set; }
            public string AppealCode { get; set; }
            public bool ShowCampaign { get; set; }
            public string CampaignCode { get; set; }
            /// <summary>
            /// ThankYouID is kept apart from the four separate thank-you title columns above.
            /// </summary>
            public Guid? ThankYouID { get; set; }

            public string SearchName { get; set; }

            public string Address1 { get; set; }

            public string City { get; set; }

            public string Region { get; set; }

            public string CountryCode { get; set; }

            public string PostalCode { get; set; }

            public string EmailAddressText { get; set; }

            public string PhoneNumberText { get; set; }

            /// <summary>
            /// Nullable, so an unset value stays distinct from an explicit false.
            /// </summary>
            public bool? BillingSameAsMailing { get; set; }

            public string BillingCountryCode { get; set; }

            public string FirstNameText { get; set; }

            public string LastNameText { get; set; }

            public string PastDue { get; set; }

            /// <summary>
            /// GiftAmount and PledgeAmount have no column attributes. Outstanding, AmountDue and
            /// NextDueDate below are columns.
            /// </summary>
            public decimal? GiftAmount { get; set; }
            public decimal? PledgeAmount { get; set; }
            /// <summary>
            /// The template passes the value through the money helper, and the header reads "Amount
            /// Outstanding" rather than the property name.
            /// </summary>
            [DataField]
            [NiceName("Amount Outstanding")]
            [TemplateColumnDisplay(TemplateText = "{{money Outstanding}}")]
            public decimal? Outstanding { get; set; }
            /// <summary>
            /// Has no NiceName, unlike the other columns, so only the money template is given for
            /// display.
            /// </summary>
            [DataField]
            [TemplateColumnDisplay(TemplateText = "{{money AmountDue}}")]
            public decimal? AmountDue { get; set; }
            /// <summary>
            /// The template formats the date as month/day/year. This column is also marked
            /// ManagedDate and Searchable.
            /// </summary>
            [DataField]
            [NiceName("Next Due Date")]
            [TemplateColumnDisplay(TemplateText = "{{date NextDueDate \"m/d/Y\"}}")]
            [ManagedDate]
            [Searchable]
            public DateTime? NextDueDate { get; set; }
            /// <summary>
            /// Each ID/Title pair holds a related record's key beside the text shown for it.
            /// </summary>
            public Guid? AddressID { get; set; }
            public string AddressTitle { get; set; }

            public Guid? EmailAddressID { get; set; }
            public string EmailAddressTitle { get; set; }

            public Guid? PhoneNumberID { get; set; }
            public string PhoneNumberTitle { get; set; }

            /// <summary>
            /// Each Old/New pair holds a before value and an after value for one link: the
            /// campaign, the fund or the appeal.
            /// </summary>
            public Guid? OldDonationCampaignID { get; set; }
            public Guid? NewDonationCampaignID { get; set; }
            public Guid? OldFundID { get; set; }
            public Guid? NewFundID { get; set; }
            public Guid? OldDonationAppealID { get; set; }
            public Guid? NewDonationAppealID { get; set; }
            /// <summary>
            /// Starts from the base grid state and adds the Donation type to OperatingOnTypes on
            /// every read, then returns that same state object.
            /// </summary>
            public override Galsanex.Common.Admin.Views.StateConfiguration Grid
            {
                get
                {
                    var state = base.Grid;
                    state.OperatingOnTypes.Add(typeof(Donation));
                    return state;
                }
            }
            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // A non-null OverrideGridMethodConfiguration wins. Otherwise reflection looks
                    // up SearchComposites(Guid, QueryModifier) on Donation.App. Type.GetMethod
                    // returns null when no overload has exactly those parameter types, so renaming
                    // or re-typing that method breaks this lookup, and the compiler gives no
                    // warning.
                    return OverrideGridMethodConfiguration ?? MethodConfiguration.MethodInvoke(typeof(Donation.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }

            /// <summary>
            /// The setter is empty, so the main view type stays DonationView whatever a caller
            /// assigns.
            /// </summary>
            public override Type MainViewType
            {
                get
                {
                    return typeof(DonationView);
                }
                set
                {

                }
            }

            /// <summary>
            /// The join concern resolves to the same DonationView as the main view, so both refer
            /// to one view type.
            /// </summary>
            public override Type JoinConcernViewType
            {
                get
                {
                    return typeof(DonationView);
                }
                set
                {

                }
            }

            /// <summary>
            /// The property name is passed as a plain string, so the compiler does not check it. If
            /// the title property is renamed, this value must change with it.
            /// </summary>
            public override string JoinConcernTitlePropertyName
            {
                get
                {
                    return "DonationTitle";
                }
                set
                {

                }
            }

            /// <summary>
            /// Shown when a quick add is submitted with an empty value.
            /// </summary>
            public override string QuickAddEmptyStringErrorMessage
            {
                get
                {
                    return "Please provide a Donation!";
                }

                set
                {

                }
            }

            /// <summary>
            /// Text for the mask displayed while a quick save is in progress.
            /// </summary>
            public override string QuickSaveMask
            {
                get
                {
                    return "Saving Donation";
                }
                set
                {

                }
            }

            /// <summary>
            /// Label of the link for adding a new donation.
            /// </summary>
            public override string AddLinkText
            {
                get
                {
                    return "[+] Add Donation...";
                }
                set
                {

                }
            }

            /// <summary>
            /// Each read creates a fresh delegate over the Donation.App.New method group. The
            /// delegate takes a Guid and an int and returns the new Donation.
            /// </summary>
            public override Func<Guid, int, Donation> MethodForNewJoinObject
            {
                get
                {
                    return Donation.App.New;
                }
                set
                {

                }
            }

            /// <summary>
            /// Donation updates go to Donation.App.Update, and its ValidationResultCollection is
            /// passed back to the caller.
            /// </summary>
            public override Func<Donation, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get
                {
                    return Donation.App.Update;
                }
                set
                {

                }
            }

            /// <summary>
            /// Creates a composite from a Guid, an int and a string. The string's meaning is set by
            /// Donation.App.NewComposite.
            /// </summary>
            public override Func<Guid, int, string, Donation.Composite> MethodForNewComposite
            {
                get
                {
                    return Donation.App.NewComposite;
                }
                set
                {

                }
            }

            /// <summary>
            /// Composite saves go to Donation.App.UpdateComposite. As with the other delegate
            /// properties, the setter ignores any replacement.
            /// </summary>
            public override Func<Donation.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get
                {
                    return Donation.App.UpdateComposite;
                }
                set
                {

                }
            }
        }
    }
}
