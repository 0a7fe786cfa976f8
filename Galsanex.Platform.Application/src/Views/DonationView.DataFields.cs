/*
 * Declares the data fields and configuration hooks of a partial CRUD view over donations. Each
 * property carries attributes that set its label, whether it is sortable or searchable, its
 * default for new records, and any length limit. Each nullable Guid with a ForeignKey attribute is
 * paired with a string property, named in that attribute, that holds the linked record's display
 * text. ChangeForDonation and ChangeForDonationForm adjust the state and toolbar passed in.
 * ParentFinder opens ParentFinderView, ParentFinderNew opens a "NEW" window whose return action is
 * SaveParentFinderNew, and that action creates a donation linked to the chosen parent.
 */
using System;
using System.Collections.Generic;
using Galsanex.Common.Admin.Views;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Security;


namespace Galsanex.Platform.Application.Views
{
    public partial class DonationView : CrudViewBaseSimple<Donation, Donation.Full, Donation.App, tw_Donation, Guid>
    {
        [NiceName("Donors Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string DonorsNote { get; set; }
        
        
        [NiceName("Personalized Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        public virtual string PersonalizedNote { get; set; }
        
        
        /// <summary>
        /// Required, capped at 200 characters, and new records start with an empty string rather
        /// than null.
        /// </summary>
        [IsRequired]
        [NiceName("Giving Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(200)]
        [NewValue("")]
        public virtual string GivingName { get; set; }
        
        
        /// <summary>
        /// New records default to true; the third BoolDisplay text is the label for a value that is
        /// neither Yes nor No.
        /// </summary>
        [NiceName("Send Initial Thank You")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool SendInitialThankYou { get; set; }
        
        
        /// <summary>
        /// Picked from InitialThankYouPickList, with "DonationType" named as the picklist's dynamic
        /// property. The ForeignKey links to ThankYou's Title and names InitialThankYouTitle as the
        /// field for its display text. The year-end and pledge-complete batches below follow the
        /// same pattern.
        /// </summary>
        [PicklistField(PicklistName = typeof(InitialThankYouPickList), Mode = PicklistMode.TransparentQuery, DynamicPropertyName = "DonationType")]
        [ForeignKey(typeof(ThankYou), "Title", "InitialThankYouTitle", "Initial Thank You")]
        [NiceName("Initial Thank You Batch")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? InitialThankYouID { get; set; }
        /// <summary>
        /// Not virtual and has no NewValue; it holds the ThankYou title for InitialThankYouID and
        /// is searchable, while the ID itself is not.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Initial Thank You")]
        public string InitialThankYouTitle { get; set; }

        
        [NiceName("Send Year End Thank You")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool SendYearEndThankYou { get; set; }
        
        
        /// <summary>
        /// Same shape as the initial batch, but uses YearEndThankYouPickList and fills
        /// YearEndThankYouTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(YearEndThankYouPickList), Mode = PicklistMode.TransparentQuery, DynamicPropertyName="DonationType")]
        [ForeignKey(typeof(ThankYou), "Title", "YearEndThankYouTitle", "Year End Thank You")]
        [NiceName("Year End Thank You  Batch")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? YearEndThankYouID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Year End Thank You")]
        public string YearEndThankYouTitle { get; set; }

        
        /// <summary>
        /// Defaults to false, whereas the initial and year-end thank-you flags default to true.
        /// </summary>
        [NiceName("Send Pledge Complete Thank You")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool SendPledgeCompleteThankYou { get; set; }
        
        
        [PicklistField(PicklistName = typeof(PledgeCompleteThankYouPickList), Mode = PicklistMode.TransparentQuery, DynamicPropertyName="DonationType")]
        [ForeignKey(typeof(ThankYou), "Title", "PledgeCompleteThankYouTitle", "Pledge Complete Thank You")]
        [NiceName("Pledge Complete Thank You  Batch")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? PledgeCompleteThankYouID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Pledge Complete Thank You")]
        public string PledgeCompleteThankYouTitle { get; set; }

        
        [NiceName("In Honor Of")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        public virtual string InHonorOf { get; set; }
        
        
        [NiceName("In Memory Of")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue("")]
        public virtual string InMemoryOf { get; set; }
        
        
        /// <summary>
        /// Its picklist names no DynamicPropertyName, unlike the thank-you batch picklists, so the
        /// choices are not tied to DonationType.
        /// </summary>
        [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.TransparentQuery)]
        [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
        [NiceName("Custom Form")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? MetaDataGroupID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Custom Form")]
        public string MetaDataGroupTitle { get; set; }

        
        /// <summary>
        /// The display column is InvoiceNumber rather than Title; it is copied into InvoiceTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.TransparentQuery)]
        [ForeignKey(typeof(Invoice), "InvoiceNumber", "InvoiceTitle", "Invoice")]
        [NiceName("Invoice")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? InvoiceID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Invoice")]
        public string InvoiceTitle { get; set; }

        
        [NiceName("In Kind")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool InKind { get; set; }
        
        
        [PicklistField(PicklistName = typeof(DonationTemplateGivingLevel.DonationTemplateGivingLevelPickList), Mode = PicklistMode.TransparentQuery)]
        [ForeignKey(typeof(DonationTemplateGivingLevel), "Title", "DonationTemplateGivingLevelTitle", "Donation Template Giving Level")]
        [NiceName("Donation Template Giving Level")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? DonationTemplateGivingLevelID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Donation Template Giving Level")]
        public string DonationTemplateGivingLevelTitle { get; set; }

        
        /// <summary>
        /// Required but disabled for editing; new records get the SetToMinDate special value.
        /// Modified below uses the same setup.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.SetToMinDate)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Created { get; set; }
        
        
        /// <summary>
        /// Nullable and disabled; no default is declared, so a new record carries no creator until
        /// something sets it.
        /// </summary>
        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy { get; set; }
        
        
        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.SetToMinDate)]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        public virtual DateTime Modified { get; set; }
        
        
        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy { get; set; }
        
        
        /// <summary>
        /// Required, and defaults to false on new records.
        /// </summary>
        [IsRequired]
        [NiceName("Renewable")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool Renewable { get; set; }
        
        
        /// <summary>
        /// Has no picklist or ForeignKey attribute, so there is no companion title field; the raw
        /// Guid is what is stored and shown.
        /// </summary>
        [NiceName("Renewed From Donation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? RenewedFromDonationID { get; set; }
        
        
        /// <summary>
        /// The display text for the recur template comes from its RecurType column, not a Title.
        /// </summary>
        [PicklistField(PicklistName = typeof(DonationRecurTemplate.DonationRecurTemplatePickList), Mode = PicklistMode.TransparentQuery)]
        [ForeignKey(typeof(DonationRecurTemplate), "RecurType", "DonationRecurTemplateTitle", "Donation Recur Template")]
        [NiceName("Donation Recur Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? DonationRecurTemplateID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Donation Recur Template")]
        public string DonationRecurTemplateTitle { get; set; }

        
        [NiceName("Transaction")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string TransactionId { get; set; }
        
        
        /// <summary>
        /// Required, and new donations default to anonymous (true).
        /// </summary>
        [IsRequired]
        [NiceName("Anonymous")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool Anonymous { get; set; }
        
        
        [NiceName("Gift Matching Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string GiftMatchingName { get; set; }
        
        
        /// <summary>
        /// Refers back to another Donation; its DonationType column is used as the display text in
        /// MatchingGiftDonationTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Donation.DonationPickList), Mode = PicklistMode.TransparentQuery)]
        [ForeignKey(typeof(Donation), "DonationType", "MatchingGiftDonationTitle", "Matching Gift Donation")]
        [NiceName("Matching Gift Donation")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? MatchingGiftDonationID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Matching Gift Donation")]
        public string MatchingGiftDonationTitle { get; set; }

        
        [IsRequired]
        [NiceName("Send Recurring Gift Thank You")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool SendRecurringGiftThankYou { get; set; }
        
        
        /// <summary>
        /// Uses the general ThankYouPickList with no DynamicPropertyName, unlike the three
        /// thank-you batch fields above.
        /// </summary>
        [PicklistField(PicklistName = typeof(ThankYou.ThankYouPickList), Mode = PicklistMode.TransparentQuery)]
        [ForeignKey(typeof(ThankYou), "Title", "RecurringGiftThankYouTitle", "Recurring Gift Thank You")]
        [NiceName("Recurring Gift Thank You")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? RecurringGiftThankYouID { get; set; }
        [DataField]
        [Sortable]
        [Searchable]
        [NiceName("Recurring Gift Thank You")]
        public string RecurringGiftThankYouTitle { get; set; }

        
        /// <summary>
        /// Stored as free text of at most 50 characters; the label shows the expected
        /// comma-separated form, e.g. "1,15,20", and nothing here parses it.
        /// </summary>
        [NiceName("Days of Month (Enter as 1,15,20)")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string DaysOfMonth { get; set; }
        
        
        /// <summary>
        /// Counts are nullable ints labelled "every" and "for", each paired with an interval string
        /// (PledgeEveryInterval, PledgeForInterval) whose label text is the literal "null".
        /// </summary>
        [NiceName("every")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? PledgeEveryCount { get; set; }
        
        
        [NiceName("null")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string PledgeEveryInterval { get; set; }
        
        
        [NiceName("for")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? PledgeForCount { get; set; }
        
        
        [NiceName("null")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("")]
        public virtual string PledgeForInterval { get; set; }
        
        
        /// <summary>
        /// Starts as null on new records, while most other string fields here start as an empty
        /// string.
        /// </summary>
        [NiceName("In Kind Description")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(200)]
        [NewValue(null)]
        public virtual string InKindDescription { get; set; }
        
        
        /// <summary>
        /// Nullable, so a missing value is kept apart from zero; the fair market value below works
        /// the same way.
        /// </summary>
        [NiceName("In Kind Perceived Value")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal? InKindPerceivedValue { get; set; }
        
        
        [NiceName("In Kind Fair Market Value")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal? InKindFairMarketValue { get; set; }
        
        
        /// <summary>
        /// This and the payment-detail strings below declare no NewValue, so no default is given
        /// for new records.
        /// </summary>
        [NiceName("Automatic Payment Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        public virtual string OnlinePaymentType { get; set; }
        
        
        [NiceName("e Check Name On Account")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        public virtual string eCheckNameOnAccount { get; set; }
        
        
        [NiceName("e Check Type Of Account")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        public virtual string eCheckTypeOfAccount { get; set; }
        
        
        [NiceName("Credit Card Name On Card")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        public virtual string CreditCardNameOnCard { get; set; }
        
        
        /// <summary>
        /// Allows up to 50 characters, even though the label names four.
        /// </summary>
        [NiceName("Credit Card Last Four")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        public virtual string CreditCardLastFour { get; set; }
        
        
        [NiceName("Value Received")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual decimal? ValueReceived { get; set; }
        
        
        /// <summary>
        /// Nullable and marked ManagedDate; it is shown with both date and time.
        /// </summary>
        [NiceName("Value Received Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [DatetimeDisplay(Display = DatetimeDisplayEnum.DateTime)]
        [ManagedDate()]
        public virtual DateTime? ValueReceivedDate { get; set; }
        
        
        /// <summary>
        /// Shown as a text area and searchable, but not marked Sortable; TrackingData below is set
        /// up the same way.
        /// </summary>
        [NiceName("Value Received Description")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string ValueReceivedDescription { get; set; }
        
        
        [NiceName("Tracking Data")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string TrackingData { get; set; }

        /// <summary>
        /// Changes the passed state in place and returns the same object. The operating types
        /// always start with Donation, followed by whatever TraitHelper reports for Donation.
        /// </summary>
        public StateConfiguration ChangeForDonation(StateConfiguration state)
        {
            List<System.Type> triggerTypes;
            // A new list replaces any earlier OperatingOnTypes, so entries set before this call
            // are dropped.
            state.OperatingOnTypes = new List<System.Type>() { typeof(Donation) };

            triggerTypes = TraitHelper.GetOperatingOnTypesFor<Donation>();
            // A null result from TraitHelper is skipped, leaving Donation as the only operating
            // type; an empty list gives the same result.
            if (triggerTypes != null)
            {
                foreach (Type type in triggerTypes)
                {
                    state.OperatingOnTypes.AddTo(type);
                }
            }

            return state;
        }


        /// <summary>
        /// Changes the toolbar of the passed layout in place and returns the same layout.
        /// </summary>
        public LayoutConfiguration ChangeForDonationForm(LayoutConfiguration layout)
        {
            // Inserting at index 0 puts the ParentFinder action ahead of every existing toolbar
            // item. The name matches the ParentFinder property in this class.
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));


            // The "New" item is removed. The item registered as EditForDonationForm is then
            // switched to the EditParentDynamic property.
            layout.TopToolbar.RemoveBy("New");
            layout.TopToolbar.ChangePropertyName("EditForDonationForm", "EditParentDynamic");

            return layout;
        }

        /// <summary>
        /// A "NEW" link whose target view is read from the "ViewName" property instead of a fixed
        /// type. It opens in a window; when that window returns, the SaveParentFinderNew action
        /// runs with every returned parameter ("*").
        /// </summary>
        public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                var viewLink = new ViewLinkConfiguration();
                viewLink.Command = "NEW";
                viewLink.GetViewNameFromPropertyName = "ViewName";
                viewLink.Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew");
                viewLink.Launch = LaunchConfiguration.Window.WithReturnAction(new ReturnActionConfiguration() { ActionPropertyName = "SaveParentFinderNew", ReturnParameters = new List<string>() { "*" } });
                
                return viewLink;
            }
        }

        /// <summary>
        /// The return action for ParentFinderNew. It is flagged CausesDataChange because it can
        /// save a new donation.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                var actionConfiguration = new ActionConfiguration();
                actionConfiguration.Command = "PARENTFINDERSAVENEW";
                actionConfiguration.CausesDataChange = true;
                actionConfiguration.Method = MethodConfiguration.LambdaMethod((p) =>
                {
                    // Accepts either key spelling, and the first non-null one wins. For example,
                    // if only "SystemClassId" = 3 is sent, the first lookup gives null and the ??
                    // falls through to 3.
                    var systemClassID = p.GetValueOr<int?>("SystemClassID", null) ?? p.GetValueOr<int?>("SystemClassId", null);
                    var pk = p.GetValueOr<Guid?>("PrimaryKeyID", null);

                    // If the class or the key is missing, the action reports success without
                    // creating anything.
                    if(systemClassID == null) return ValidationResult.Successful;
                    if(pk == null) return ValidationResult.Successful;

                    // Builds a donation from the returned parameters, attaches it to the chosen
                    // parent, and returns the result of Update.
                    var newDonation = GalsanexCrudApplicationLogicBase<Donation, tw_Donation, Donation.Full, Donation.App>.New(p);
                    newDonation.ParentID = pk.Value;
                    newDonation.ParentSystemClassID = systemClassID.Value;
                    return GalsanexCrudApplicationLogic<Donation, tw_Donation, Donation.Full, Guid, Donation.App>.Update(newDonation);
                });

                return actionConfiguration;
            }
        }

        /// <summary>
        /// A "FIND" link that opens ParentFinderView in a window. ParameterMap pairs "DonationID"
        /// with "ParentID" for the hand-off between the two views.
        /// </summary>
        public ViewLinkConfiguration ParentFinder
        {
            get
            {
                var viewLink = new ViewLinkConfiguration();
                viewLink.ViewName = typeof(ParentFinderView);
                viewLink.Command = "FIND";
                viewLink.Label = LabelConfiguration.TextAndIcon("Add Existing", "tw-icon-addnew");
                viewLink.Launch = LaunchConfiguration.Window;
                viewLink.ParameterMapping = new ParameterMap("DonationID", "ParentID");
                return viewLink;
            }
        }


    }
}
