/*
 * Declares the Donation admin view: a grid state for one system class's donations, and a nested
 * NiceView that defines the donation form's fields and two payment sub-forms. The ForSystemClass
 * state reuses the adjusted Grid state, tags it with the FORSYSTEMCLASS command and loads rows
 * through Donation.App's GetByParentSystemClassID method. In NiceView the behaviour of each field
 * comes from attributes: label, default for new records, required flag, picklist source and the
 * foreign key whose title is shown. PaymentScheduleForm and AppliedPaymentsForm each build a form
 * holding one grid, reached by its own layout command.
 */
namespace Galsanex.Platform.Application.Views
{
    using System.Collections.Generic;

    using Galsanex.Common.Admin;
    using Galsanex.Common.Admin.Views;
    using Galsanex.Common.Lib;
    using Galsanex.Common.Lib.Application;
    using Galsanex.Common.Lib.Linq;

	public partial class DonationView : CrudViewBaseSimple<Donation, Donation.Full, Donation.App, Data.tw_Donation, System.Guid>
	{
		/// <summary>The Donation records of one system class: a tab of System Class's edit form.</summary>
		public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
		    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.Donation.App), "GetByParentSystemClassID"));

		public partial class NiceView : NiceOpenJoinCrudViewBase<Donation, Donation.Full, Donation.App, Data.tw_Donation, System.Guid, Donation, Donation.Composite, System.Guid, NiceView>
        {
            /// <summary>
            /// The key gets a fresh value for new records through NewKey. It is both Hidden and
            /// Disabled, so it is carried with the record but the user can neither see nor change
            /// it.
            /// </summary>
            [PrimaryKey]
			[NewValue(NewValue.SpecialValue.NewKey)]
            [IsRequired]
            [NiceName("Donation")]
            [Sortable]
            [DataField]
            [DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual System.Guid DonationID { get; set; }

            /// <summary>
            /// An optional template link. The ForeignKey arguments show the template's Title under
            /// the DonationTemplateTitle property, with "Donation Template" as its caption.
            /// </summary>
            [PicklistField(  Mode = PicklistMode.UserPickable, PicklistName = typeof(DonationTemplate.DonationTemplatePickList))]
            [ForeignKey(typeof(DonationTemplate), "Title", "DonationTemplateTitle", "Donation Template")]
			
            [NiceName("Donation Template")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? DonationTemplateID { get; set; }

            /// <summary>
            /// This field is required and new donations start as "Gift". It is capped at 50
            /// characters and can be chosen only through the finder of DonationTypeNoRecurPickList.
            /// The three thank-you batch picklists below name this property as their dynamic
            /// property, so changing it affects what they offer.
            /// </summary>
            [IsRequired]
            [NiceName("Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
			[Searchable]
			[PicklistField(Mode = PicklistMode.FinderOnly, PicklistName = typeof(DonationTypeNoRecurPickList))]
			[NewValue("Gift")]
            public virtual string DonationType { get; set; }

            /// <summary>
            /// A required, non-nullable donor link. The picklist names ParentID as its dynamic
            /// property. The finder's edit and new paths both return CalculatedGivingName, the same
            /// column the foreign key uses as title, so a picked donor and a loaded donor show the
            /// same text.
            /// </summary>
            [PicklistField(PicklistName = typeof(DonorProfileForParentWithAutoCreatePickList), Mode = PicklistMode.UserPickable, DynamicPropertyName = "ParentID", FinderEditReturnTitlePropertyName = "CalculatedGivingName", FinderNewReturnTitlePropertyName = "CalculatedGivingName")]
			[ForeignKey(typeof(DonorProfile), "CalculatedGivingName", "DonorProfileTitle", "DonorProfile")]
			
            [NiceName("Donor Profile")]
            [Sortable]
            [DataField]
            [DoNotEncode]
			[IsRequired]
            public virtual System.Guid DonorProfileID { get; set; }

            /// <summary>
            /// The finder is disabled for campaign, fund and appeal, so these are picked only from
            /// their lists and may stay empty.
            /// </summary>
            [PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), DisableFinder = true, Mode = PicklistMode.UserPickable)]
            [ForeignKey(typeof(DonationCampaign), "Title", "DonationCampaignTitle", "DonationCampaign")]
			
            [NiceName("Donation Campaign")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? DonationCampaignID { get; set; }

            /// <summary>
            /// Same pattern as the campaign: an optional link chosen from FundPickList, with the
            /// fund's Title as display text.
            /// </summary>
            [PicklistField(PicklistName = typeof(Fund.FundPickList), DisableFinder = true, Mode = PicklistMode.UserPickable)]
            [ForeignKey(typeof(Fund), "Title", "FundTitle", "Fund")]
			
            [NiceName("Fund")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? FundID { get; set; }

            /// <summary>
            /// An optional appeal link chosen from DonationAppealPickList, with the appeal's Title
            /// shown as DonationAppealTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), DisableFinder = true, Mode = PicklistMode.UserPickable)]
            [ForeignKey(typeof(DonationAppeal), "Title", "DonationAppealTitle", "DonationAppeal")]
			
            [NiceName("Donation Appeal")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? DonationAppealID { get; set; }

            /// <summary>
            /// The solicitor can be picked only while editing, with no type-ahead and no creation
            /// of new people. The foreign key passes null as the title column, so its display text
            /// is named only through JITDisplayPropertyName as SolicitorPersonTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(Person.PersonPickList), TurnOffTypeAhead = true, AllowNew = false, Mode = PicklistMode.EditingOnly, JITDisplayPropertyName = "SolicitorPersonTitle")]
            [NiceName("Solicitor Person")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [ForeignKey(typeof(Person), null, "SolicitorPersonTitle", "SolicitorPerson")]
            public virtual System.Guid? SolicitorPersonID { get; set; }

            /// <summary>
            /// The value is declared as a string, although it is shown as month, day and full year
            /// and marked ManagedDate. New records take the ServerDateTimeWhenSaved value, unlike
            /// Created and Modified, which are DateTime.
            /// </summary>
            [IsRequired]
            [NiceName("Donated On")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(NewValue.SpecialValue.ServerDateTimeWhenSaved)]
            [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.MonthDayAndFullYear)]
            [ManagedDate]
			[Searchable]
			public virtual System.String DonatedOn { get; set; }

            /// <summary>
            /// A required decimal whose grid cell is drawn from the template "{{money Amount}}"
            /// instead of the raw number.
            /// </summary>
            [IsRequired]
            [NiceName("Amount")]
            [Sortable]
            [DataField]
            [DoNotEncode]
			[TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
            public virtual System.Decimal Amount { get; set; }

            /// <summary>
            /// Up to 1000 characters; new records start with an empty string instead of null.
            /// </summary>
            [NiceName("Note")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[StringLength(1000)]
            [Searchable]
			[NewValue("")]
			public virtual System.String Note { get; set; }

			/// <summary>
			/// DonorsNote and PersonalizedNote declare no length limit and no default, so new
			/// records leave them unset.
			/// </summary>
			[NiceName("Donors Note")]
			[Sortable]
			[DataField]
			[DoNotEncode]
            [Searchable]
			public virtual System.String DonorsNote { get; set; }

			/// <summary>
			/// Searchable like DonorsNote, and like it has neither a StringLength nor a NewValue.
			/// </summary>
			[NiceName("Personalized Note")]
			[Sortable]
			[DataField]
			[DoNotEncode]
            [Searchable]
			public virtual System.String PersonalizedNote { get; set; }

            /// <summary>
            /// This field is required, yet new records start with an empty string. It is limited to
            /// 200 characters.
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
            /// New donations send the initial thank-you by default; the batch it belongs to is
            /// chosen in InitialThankYouID.
            /// </summary>
            [NiceName("Send Initial Thank You")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
			[NewValue(true)]
            public virtual bool SendInitialThankYou { get; set; }

            /// <summary>
            /// The batch list receives DonationType as its dynamic property, so the choices depend
            /// on the donation's current type. Year-end and pledge-complete batches below follow
            /// the same pattern.
            /// </summary>
            [PicklistField(PicklistName = typeof(InitialThankYouPickList), Mode = PicklistMode.UserPickable, DynamicPropertyName = "DonationType")]
            [ForeignKey(typeof(ThankYou), "Title", "InitialThankYouTitle", "Initial Thank You")]
			
            [NiceName("Initial Thank You Batch")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? InitialThankYouID { get; set; }

			/// <summary>
			/// Defaults to true, like the initial thank-you.
			/// </summary>
			[NiceName("Send Year End Thank You")]
			[Sortable]
			[DataField]
			[DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
			[NewValue(true)]
			public virtual bool SendYearEndThankYou { get; set; }

            /// <summary>
            /// A year-end batch picked from YearEndThankYouPickList, which is filtered by
            /// DonationType.
            /// </summary>
            [PicklistField(PicklistName = typeof(YearEndThankYouPickList), Mode = PicklistMode.UserPickable, DynamicPropertyName = "DonationType")]
            [ForeignKey(typeof(ThankYou), "Title", "YearEndThankYouTitle", "Year End Thank You")]
			
            [NiceName("Year End Thank You  Batch")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? YearEndThankYouID { get; set; }

			/// <summary>
			/// Unlike the initial and year-end flags, this one defaults to false.
			/// </summary>
			[NiceName("Send Pledge Complete Thank You")]
			[Sortable]
			[DataField]
			[DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool SendPledgeCompleteThankYou { get; set; }

            /// <summary>
            /// A pledge-complete batch picked from PledgeCompleteThankYouPickList, which is
            /// filtered by DonationType.
            /// </summary>
            [PicklistField(PicklistName = typeof(PledgeCompleteThankYouPickList), Mode = PicklistMode.UserPickable, DynamicPropertyName = "DonationType")]
            [ForeignKey(typeof(ThankYou), "Title", "PledgeCompleteThankYouTitle", "Pledge Complete Thank You")]
			
            [NiceName("Pledge Complete Thank You  Batch")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? PledgeCompleteThankYouID { get; set; }

			/// <summary>
			/// Free text that defaults to an empty string; no length limit is declared.
			/// </summary>
			[NiceName("In Honor Of")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[NewValue("")]
			public virtual System.String InHonorOf { get; set; }

			/// <summary>
			/// Same shape as InHonorOf.
			/// </summary>
			[NiceName("In Memory Of")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[NewValue("")]
			public virtual System.String InMemoryOf { get; set; }

            /// <summary>
            /// Labelled "Custom Form" although it links a MetaDataGroup, whose Title is shown.
            /// </summary>
            [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.UserPickable)]
            [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Custom Form")]
			[NiceName("Custom Form")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? MetaDataGroupID { get; set; }

            /// <summary>
            /// The invoice's display text comes from its InvoiceNumber column, not a Title column.
            /// </summary>
            [PicklistField(PicklistName = typeof(Invoice.InvoicePickList), Mode = PicklistMode.UserPickable)]
            [ForeignKey(typeof(Invoice), "InvoiceNumber", "InvoiceTitle", "Invoice")]
            [NiceName("Invoice")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? InvoiceID { get; set; }

			/// <summary>
			/// Defaults to false. The in-kind description and values further down describe the gift
			/// when this is set.
			/// </summary>
			[NiceName("In Kind")]
			[Sortable]
			[DataField]
			[DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool InKind { get; set; }

            /// <summary>
            /// An optional giving-level link whose Title is shown as
            /// DonationTemplateGivingLevelTitle.
            /// </summary>
            [PicklistField(PicklistName = typeof(DonationTemplateGivingLevel.DonationTemplateGivingLevelPickList), Mode = PicklistMode.UserPickable)]
            [ForeignKey(typeof(DonationTemplateGivingLevel), "Title", "DonationTemplateGivingLevelTitle", "Donation Template Giving Level")]
            [NiceName("Donation Template Giving Level")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? DonationTemplateGivingLevelID { get; set; }

            /// <summary>
            /// Users cannot edit this field. It is stamped with the ServerDateTimeWhenSaved value.
            /// </summary>
            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.ServerDateTimeWhenSaved)]
            [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.MonthDayAndFullYear)]
            public virtual System.DateTime Created { get; set; }

            /// <summary>
            /// Disabled, with no default declared here.
            /// </summary>
            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual System.Guid? CreatedBy { get; set; }

            /// <summary>
            /// Like Created: disabled, required and stamped with the ServerDateTimeWhenSaved value.
            /// </summary>
            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.ServerDateTimeWhenSaved)]
            [DatetimeDisplay(Display = Common.Lib.DatetimeDisplayEnum.MonthDayAndFullYear)]
            public virtual System.DateTime Modified { get; set; }

            /// <summary>
            /// Disabled, with no default declared, like CreatedBy.
            /// </summary>
            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual System.Guid? ModifiedBy { get; set; }

            /// <summary>
            /// A required flag that defaults to false.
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
            /// It carries neither a picklist nor a ForeignKey attribute, so no title property is
            /// declared for the linked donation.
            /// </summary>
            [NiceName("Renewed From Donation")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? RenewedFromDonationID { get; set; }

            /// <summary>
            /// The recurrence template's display text is its RecurType column.
            /// </summary>
            [PicklistField(PicklistName = typeof(DonationRecurTemplate.DonationRecurTemplatePickList), Mode = PicklistMode.UserPickable)]
            [ForeignKey(typeof(DonationRecurTemplate), "RecurType", "DonationRecurTemplateTitle", "Donation Recur Template")]
            [NiceName("Donation Recur Template")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? DonationRecurTemplateID { get; set; }

			/// <summary>
			/// The property is named TransactionId but labelled "Transaction". It holds up to 50
			/// characters and defaults to an empty string.
			/// </summary>
			[NiceName("Transaction")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			[NewValue("")]
			public virtual System.String TransactionId { get; set; }
            
            /// <summary>
            /// New donations are anonymous unless the user clears this flag.
            /// </summary>
            [IsRequired]
			[NiceName("Anonymous")]
			[Sortable]
			[DataField]
			[DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
			[NewValue(true)]
			public virtual System.Boolean Anonymous { get; set; }

			/// <summary>
			/// Free text up to 100 characters that defaults to empty; the linked matching donation
			/// is stored separately in MatchingGiftDonationID.
			/// </summary>
			[NiceName("Gift Matching Name")]
			[Sortable]
			[DataField]
			[DoNotEncode]
            [Searchable]
            [StringLength(100)]
			[NewValue("")]
			public virtual System.String GiftMatchingName { get; set; }

            /// <summary>
            /// This is a self-reference to another Donation. Its display text is that donation's
            /// DonationType, not a title.
            /// </summary>
            [PicklistField(PicklistName = typeof(Donation.DonationPickList), Mode = PicklistMode.UserPickable)]
            [ForeignKey(typeof(Donation), "DonationType", "MatchingGiftDonationTitle", "Matching Gift Donation")]
            [NiceName("Matching Gift Donation")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? MatchingGiftDonationID { get; set; }

            /// <summary>
            /// A required flag that defaults to false.
            /// </summary>
            [IsRequired]
            [NiceName("Send Recurring Gift Thank You")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
            public virtual bool SendRecurringGiftThankYou { get; set; }

            /// <summary>
            /// Unlike the three batch pickers above, this uses the general ThankYouPickList with no
            /// DonationType dynamic property, so its list does not depend on the type.
            /// </summary>
            [PicklistField(PicklistName = typeof(ThankYou.ThankYouPickList), Mode = PicklistMode.UserPickable)]
            [ForeignKey(typeof(ThankYou), "Title", "RecurringGiftThankYouTitle", "Recurring Gift Thank You")]
            [NiceName("Recurring Gift Thank You")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Guid? RecurringGiftThankYouID { get; set; }

            /// <summary>
            /// Several days are kept as one comma-separated string, as the label's "1,15,20"
            /// example shows, capped at 50 characters; nothing here parses or validates it.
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
            /// Labelled "every". With PledgeEveryInterval this holds a count and an interval word,
            /// and PledgeForCount and PledgeForInterval follow after the label "for".
            /// </summary>
            [NiceName("every")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Int32? PledgeEveryCount { get; set; }
            
            /// <summary>
            /// The label is the literal text "null", not a null reference. It is distinct from the
            /// "every" label on the count before it.
            /// </summary>
            [NiceName("null")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            public virtual string PledgeEveryInterval { get; set; }
            
            /// <summary>
            /// Labelled "for"; a nullable count paired with PledgeForInterval as the two above are
            /// paired.
            /// </summary>
            [NiceName("for")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual System.Int32? PledgeForCount { get; set; }
            
            /// <summary>
            /// Same literal "null" label as PledgeEveryInterval.
            /// </summary>
            [NiceName("null")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("")]
            public virtual string PledgeForInterval { get; set; }

			/// <summary>
			/// Unlike the other text fields, which default to an empty string, new records start
			/// with null here. The limit is 200 characters.
			/// </summary>
			[NiceName("In Kind Description")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(200)]
			[NewValue(null)]
			public virtual System.String InKindDescription { get; set; }

			/// <summary>
			/// The perceived and fair market values are optional decimals with no default.
			/// </summary>
			[NiceName("In Kind Perceived Value")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Nullable<System.Decimal> InKindPerceivedValue { get; set; }

			/// <summary>
			/// Nullable like the perceived value, so either can be left blank on an in-kind gift.
			/// </summary>
			[NiceName("In Kind Fair Market Value")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Nullable<System.Decimal> InKindFairMarketValue { get; set; }

			/// <summary>
			/// Labelled "Automatic Payment Type" although the property is named OnlinePaymentType;
			/// limited to 50 characters.
			/// </summary>
			[NiceName("Automatic Payment Type")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(50)]
			public virtual System.String OnlinePaymentType { get; set; }

            /// <summary>
            /// A sub-form for the donation's payment schedule, requested by the PAYMENTSCHEDULEFORM
            /// layout command.
            /// </summary>
            public LayoutConfiguration PaymentScheduleForm
            {
                // Each read builds a new configuration object, so changes made by a caller to one
                // result do not carry over to the next read.
                get
                {
                    // DataFields loads four fields while the grid shows three: PaymentScheduleID
                    // is fetched with the rows but gets no column. nameof turns a rename of any
                    // listed member into a compile error instead of a stale string.
                    var result = new FormConfiguration()
                    {
                        LayoutCommand = "PAYMENTSCHEDULEFORM",
                        DataFields = new List<string>() { nameof(PaymentScheduleID), nameof(PaymentDueDate), nameof(Status), nameof(AmountDue) },
                        ListenForDataChanges = true,
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new GridConfiguration()
                            {
                                // Three 200-wide columns in due date, amount, status order, which
                                // differs from the DataFields order. The paging toolbar below adds
                                // page controls under the grid.
                                ColumnSetup = new List<GridColumnConfiguration>()
                                {
                                    GridColumnConfiguration.Simple(nameof(PaymentDueDate), 200),
                                    GridColumnConfiguration.Simple(nameof(AmountDue), 200),
                                    GridColumnConfiguration.Simple(nameof(Status), 200),
                                }
                            }
                        },
                        BottomToolbar = new List<ToolbarItemConfiguration>() { PagingConfiguration.DefaultOn }
                    };
                    // The FormConfiguration is returned through its LayoutConfiguration base type.
                    return result;
                }
            }

            /// <summary>
            /// A sub-form for payments applied to the donation, requested by the
            /// APPLIEDPAYMENTSFORM layout command.
            /// </summary>
            public LayoutConfiguration AppliedPaymentsForm
            {
                // Like PaymentScheduleForm, every read returns a fresh object.
                get
                {
                    // Rows start sorted by PaymentDate, newest first. The sort names the property
                    // as a literal string, not through nameof, so a rename of PaymentDate would
                    // not be caught here.
                    var result = new FormConfiguration()
                    {
                        LayoutCommand = "APPLIEDPAYMENTSFORM",
                        ListenForDataChanges = true,
                        DataFields = new List<string>() { nameof(Amount), nameof(PaymentDate) },
                        InitialSort = new SortBy() { PropertyName = "PaymentDate", Direction = SortDirection.Descending },
                        Items = new List<LayoutFieldConfiguration>()
                        {
                            new GridConfiguration()
                            {
                                // Date first, then amount, each 200 wide. Unlike the schedule
                                // form, no paging toolbar is configured.
                                ColumnSetup = new List<GridColumnConfiguration>()
                                {
                                    GridColumnConfiguration.Simple(nameof(PaymentDate), 200),
                                    GridColumnConfiguration.Simple(nameof(Amount), 200),
                                }
                            }
                        }
                    };
                    // Returned through the LayoutConfiguration base type, like the schedule form.
                    return result;
                }
            }
        }
	}
}
