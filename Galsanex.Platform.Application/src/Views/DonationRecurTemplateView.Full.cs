/*
 * Configures the admin CRUD view for recurring donation templates: the grid columns, initial sort
 * and toolbar, the new and edit form layouts, and the extra data fields sent with each form. The
 * new-form field list is the base for the edit form. The edit form removes the two parent ID
 * fields from the layout, carries them as additional data instead, and appends a tab of schedule
 * and donation subviews. EditParentDynamic sends an edit to the parent record by reading the view
 * name, parameter mapping and command from row values named by grid columns. The nested
 * ParentFinderView writes a chosen parent onto an existing template through
 * DonationRecurTemplate.App, and NiceView declares the record's properties with attributes for
 * picklists, foreign keys, defaults, lengths and display.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationRecurTemplateView
        : CrudViewBaseSimple<
            DonationRecurTemplate,
            DonationRecurTemplate.Full,
            DonationRecurTemplate.App,
            Galsanex.Platform.Application.Data.tw_DonationRecurTemplate,
            System.Guid
            >
    {
        #region Grid
        /// <summary>
        /// Each entry pairs a column name with a number. EditorViewType, MapParentIDToOnEdit,
        /// EditParentCommand and ParentID are listed because EditParentDynamic looks them up by
        /// these exact strings, so renaming one here means changing it there too.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns => new FastColumnList
	        {
	            { "DonationRecurTemplateID", 0 },
	            { "DonationTemplateTitle", 120 },
	            { "DonationTemplateID", 0 },
	            { "ParentID", 0 },
	            { "ParentTitle", 200 },
	            { "EditorViewType", 0 },
                { "MapParentIDToOnEdit", 0 },
                { "EditParentCommand", 0 },
	            { "ParentSystemClassID", 0 },
	            { "ParentSystemClassTitle", 100 },
	            { "DonorProfileTitle", 120 },
	            { "DonorProfileID", 0 },
	            { "DonationCampaignTitle", 120 },
	            { "DonationCampaignID", 0 },
	            { "FundTitle", 120 },
	            { "FundID", 0 },
	            { "DonationAppealTitle", 120 },
	            { "DonationAppealID", 0 },
	            { "SolicitorPersonTitle", 120 },
	            { "SolicitorPersonID", 0 },
	            { "StartDate", 120 },
	            { "Amount", 120 },
	            { "RecurType", 120 },
	            { "DaysOfMonth", 120 },
	            { "RecurEveryInterval", 120 },
	            { "RecurEveryCount", 120 },
	            { "TotalOccurrences", 120 },
	            { "Note", 120 },
	            { "DonorsNote", 120 },
	            { "PersonalizedNote", 120 },
	            { "GivingName", 120 },
	            { "InHonorOf", 120 },
	            { "InMemoryOf", 120 },
	            { "MetaDataGroupTitle", 120 },
	            { "MetaDataGroupID", 0 },
	            { "LastFourOnCard", 120 },
	            { "NameOnCard", 120 },
	            { "NameOnAccount", 120 },
	            { "TypeOfAccount", 120 },
	            { "BankName", 120 },
	            { "CanceledDate", 120 },
	            { "InsufficientFundsDate", 120 },
	            { "ExpiredDate", 120 },
	            { "OfflinePayments", 135 },
	            { "OfflinePaymentInfo", 120 },
	            { "CalculatedNextRecurDate", 120 },
	            { "AutomaticExternalPayments", 225 },
	            { "DonateAnonymously", 153 },
	            { "GiftMatchingName", 120 },
	            { "TrackingData", 120 },
	        };
        public override string GridLabelText => "Donation Recur Templates";
        /// <summary>
        /// Sorts ascending by DonationRecurTemplateTitle, which EditFormAdditionalDataFields also
        /// adds to the edit form's data.
        /// </summary>
        public override SortBy GridInitialSort => new SortBy()
        {
            PropertyName = "DonationRecurTemplateTitle",
            Direction = SortDirection.Ascending
        };
        /// <summary>
        /// Keeps the base grid toolbar but removes the item named "New", so the grid offers no
        /// direct way to add a template.
        /// </summary>
        public override List<ToolbarItemConfiguration> GridTopToolbar()
        {
            var toolbarItems = base.GridTopToolbar();
            toolbarItems.RemoveBy("New").Cleanup();
            return toolbarItems;
        }
        /// <summary>
        /// A grid state built on Edit that opens the parent record instead of the template, so its
        /// view and command come from each row rather than being fixed.
        /// </summary>
        public StateConfiguration EditParentDynamic
        {
            get
            {
                // Starts from the base Edit configuration, so anything not overridden below keeps
                // Edit's settings.
                var state = Edit;
                state.Command = "EDITPARENTDYNAMIC";
                // The view to open is taken from the row's EditorViewType value, which lets one
                // button open different parent types.
                state.GetViewNameFromPropertyName = "EditorViewType";
                // Pairs ParentID with MapParentIDToOnEdit; both are grid columns, so each row
                // supplies the values for this mapping.
                state.GetViewNameParameterMap = new ParameterMap("ParentID", "MapParentIDToOnEdit");
                // The command is likewise read from the row's EditParentCommand value rather than
                // fixed in code.
                state.GetCommandFromPropertyName = "EditParentCommand";
                state.Label = LabelConfiguration.TextAndIcon("Edit Parent", "tw-icon-edit");
                return state;
            }
        }
        #endregion

        #region EditForm
        public override string EditFormTitle => "Edit Donation Recur Template";
        /// <summary>
        /// Builds the edit layout from the new-form layout, so a field added to NewFormFields also
        /// appears here unless removed below.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                // OverrideNewFormItems takes precedence; otherwise NewFormFields is passed through
                // AdjustNewFormItems. NewFormFields builds a fresh list on each get, so the
                // removals below do not change the new form.
                var fields = OverrideNewFormItems ?? AdjustNewFormItems(NewFormFields);
                // The parent link is not edited directly on this form; its IDs and titles are
                // listed in EditFormAdditionalDataFields instead.
                fields.RemoveBy(nameof(DonationRecurTemplate.ParentID));
                fields.RemoveBy(nameof(DonationRecurTemplate.ParentSystemClassID));

                // Appended after all fields, so the tab always comes last. It holds the schedules
                // and donations for this template, both using the FORDONATIONRECURTEMPLATE
                // command, plus the modifiable tab keyed on DonationRecurTemplateID.
                fields.Add(new TabConfiguration
                {
                    Size = SizeConfiguration.Anchor95AndHeight(400),
                    Items = new List<LayoutFieldConfiguration>
                    {
                        SubviewConfiguration.SimpleAsFit("Donation Recur Template Schedules", typeof(DonationRecurTemplateScheduleView), "FORDONATIONRECURTEMPLATE"),
                        SubviewConfiguration.SimpleAsFit("Donations", typeof(DonationView), "FORDONATIONRECURTEMPLATE"),
                        GetModifiableTab(nameof(DonationRecurTemplate.DonationRecurTemplateID)),
                    }
                });
                return fields;
            }
        }

		/// <summary>
		/// Extends the new-form data fields with audit, parent and title values. Each name is added
		/// only when absent, so a name already listed by the base array is never duplicated.
		/// </summary>
		public override string[] EditFormAdditionalDataFields
		{
			get
			{
				// NewFormAdditionalDataFields builds a new array on each get, and ToList copies it
				// into a separate list, so adding to the list leaves the new form's array
				// unchanged.
				var additionalFields = NewFormAdditionalDataFields;
				var list = additionalFields.ToList();
				if(!list.Contains("Created")) list.Add("Created");
				if(!list.Contains("CreatedBy")) list.Add("CreatedBy");
                if (!list.Contains("Modified")) list.Add("Modified");
                if (!list.Contains("ModifiedBy")) list.Add("ModifiedBy");
                
                // These are the four parent values removed from, or never shown in, the edit
                // layout, so they travel with the record as data.
                if (!list.Contains("ParentID")) list.Add("ParentID");
                if (!list.Contains("ParentSystemClassID")) list.Add("ParentSystemClassID");
                if (!list.Contains("ParentTitle")) list.Add("ParentTitle");
                if (!list.Contains("ParentSystemClassTitle")) list.Add("ParentSystemClassTitle");

                // Title values for each foreign key the form shows, plus the template's own title
                // used by the grid sort.
                if (!list.Contains("DonationRecurTemplateTitle")) list.Add("DonationRecurTemplateTitle");
                if (!list.Contains("DonationTemplateTitle")) list.Add("DonationTemplateTitle");
                if (!list.Contains("DonorProfileTitle")) list.Add("DonorProfileTitle");
                if (!list.Contains("DonationCampaignTitle")) list.Add("DonationCampaignTitle");
                if (!list.Contains("FundTitle")) list.Add("FundTitle");
                if (!list.Contains("DonationAppealTitle")) list.Add("DonationAppealTitle");
                if (!list.Contains("SolicitorPersonTitle")) list.Add("SolicitorPersonTitle");
                if (!list.Contains("MetaDataGroupTitle")) list.Add("MetaDataGroupTitle");
                // With the base array holding only DonationRecurTemplateID, the result has 17
                // names in this order: the key, the 4 audit fields, the 4 parent fields, then the
                // 8 titles.
                additionalFields = list.ToArray();
				return additionalFields;
			}
		}
        #endregion

        #region NewForm
        public override string NewFormTitle => "Add Donation Recur Template";
        /// <summary>
        /// Expression-bodied, so every read returns a new list. The order here is the order on the
        /// new form and, after the removals above, on the edit form.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields => new List<LayoutFieldConfiguration>
        {
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.DonationTemplateID)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.ParentID)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.ParentSystemClassID)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.DonorProfileID)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.DonationCampaignID)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.FundID)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.DonationAppealID)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.SolicitorPersonID)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.StartDate)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.Amount)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.RecurType)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.DaysOfMonth)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.RecurEveryInterval)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.RecurEveryCount)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.TotalOccurrences)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.Note)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.DonorsNote)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.PersonalizedNote)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.GivingName)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.InHonorOf)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.InMemoryOf)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.MetaDataGroupID)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.LastFourOnCard)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.NameOnCard)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.NameOnAccount)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.TypeOfAccount)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.BankName)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.CanceledDate)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.InsufficientFundsDate)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.ExpiredDate)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.OfflinePayments)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.OfflinePaymentInfo)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.CalculatedNextRecurDate)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.AutomaticExternalPayments)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.DonateAnonymously)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.GiftMatchingName)),
            FieldConfiguration.Auto(nameof(DonationRecurTemplate.TrackingData)),
        };
        /// <summary>
        /// Only the primary key travels as hidden data on the new form; the edit form starts from
        /// this array and adds to it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields => new []{ nameof(DonationRecurTemplate.DonationRecurTemplateID) };
        #endregion

        /// <summary>
        /// Finder used to attach a template to a parent record picked by the user.
        /// </summary>
        public class ParentFinderView : Galsanex.Platform.Application.Views.ParentFinderView<DonationRecurTemplate, DonationRecurTemplate>
        {
            #region OnSelect
            /// <summary>
            /// Returns the validation results of the update instead of throwing, so the caller can
            /// show them.
            /// </summary>
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // Builds the object from the incoming parameters first, so the values set below
                // override any same-named parameter.
                var dataTransferObject = DonationRecurTemplate.App.New(Parameters);
                dataTransferObject.ParentID = ParentID;
                dataTransferObject.ParentSystemClassID = ParentSystemClassID;
                // The template being changed comes from the "PrimaryKeyID" parameter; when it is
                // absent, Guid.Empty is used instead.
                dataTransferObject.DonationRecurTemplateID = Parameters.GetValueOr("PrimaryKeyID", Guid.Empty);
                return DonationRecurTemplate.App.Update(dataTransferObject);
            }
            #endregion
            #region OperatingOnTypes
            /// <summary>
            /// Builds a new one-item list on each get, so callers that change it do not affect
            /// later reads.
            /// </summary>
            public override List<Type> OperatingOnTypes
            {
                get
                {
                    var result = new List<Type>();
                    result.Add(typeof(DonationRecurTemplate));
                    return result;
                }
            }
            #endregion
            #region CreateByPicklist
            /// <summary>
            /// Picklist creation entry whose only override is the target type,
            /// DonationRecurTemplate.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType => typeof(DonationRecurTemplate);
            }
            #endregion
        }
        public partial class NiceView : NiceOpenJoinCrudViewBase<
                DonationRecurTemplate,
                DonationRecurTemplate.Full,
                DonationRecurTemplate.App,
                tw_DonationRecurTemplate,
                Guid,
                DonationRecurTemplate,
                DonationRecurTemplate.Composite,
                Guid,
                DonationRecurTemplateView.NiceView
            >
        {
            #region Properties
            /// <summary>
            /// The primary key: required, filled by the database on insert, and both hidden and
            /// disabled on forms.
            /// </summary>
            [PicklistField(PicklistName = typeof(DonationRecurTemplate.DonationRecurTemplatePickList), Mode = PicklistMode.OfflineSearchFromEmpty)]
            [ForeignKey(typeof(DonationRecurTemplate), nameof(RecurType), nameof(DonationRecurTemplateTitle), "Donation Recur Template")]
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.Database)]
            [IsRequired]
            [NiceName("Donation Recur Template")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid DonationRecurTemplateID { get; set; }

            [PicklistField(PicklistName = typeof(DonationTemplate.DonationTemplatePickList), Mode = PicklistMode.OfflineSearchFromEmpty)]
            [ForeignKey(typeof(DonationTemplate), nameof(DonationTemplate.Title), nameof(DonationTemplateTitle), "Donation Template")]
            [NiceName("Donation Template")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? DonationTemplateID { get; set; }

            /// <summary>
            /// The donor picklist filters by the current ParentID, and after a finder edit or
            /// create it returns the donor's CalculatedGivingName as the title. It is the only
            /// non-nullable, required foreign key here, while the other foreign keys are nullable
            /// Guids.
            /// </summary>
            [PicklistField(
                PicklistName = typeof(DonorProfileForParentWithAutoCreatePickList),
                Mode = PicklistMode.OfflineSearchFromEmpty,
                DynamicPropertyName = nameof(ParentID),
                FinderEditReturnTitlePropertyName = nameof(DonorProfile.CalculatedGivingName),
                FinderNewReturnTitlePropertyName = nameof(DonorProfile.CalculatedGivingName)
                )]
            [ForeignKey(typeof(DonorProfile), nameof(DonorProfile.CalculatedGivingName), nameof(DonorProfileTitle), "Donor Profile")]
            [IsRequired]
            [NiceName("Donor Profile")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid DonorProfileID { get; set; }

            [PicklistField(PicklistName = typeof(DonationCampaign.DonationCampaignPickList), Mode = PicklistMode.OfflineSearchFromEmpty)]
            [ForeignKey(typeof(DonationCampaign), nameof(DonationCampaign.Title), nameof(DonationCampaignTitle), "Donation Campaign")]
            [NiceName("Donation Campaign")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? DonationCampaignID { get; set; }

            [PicklistField(PicklistName = typeof(Fund.FundPickList), Mode = PicklistMode.OfflineSearchFromEmpty)]
            [ForeignKey(typeof(Fund), nameof(Fund.Title), nameof(FundTitle), "Fund")]
            [NiceName("Fund")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? FundID { get; set; }

            [PicklistField(PicklistName = typeof(DonationAppeal.DonationAppealPickList), Mode = PicklistMode.OfflineSearchFromEmpty)]
            [ForeignKey(typeof(DonationAppeal), nameof(DonationAppeal.Title), nameof(DonationAppealTitle), "Donation Appeal")]
            [NiceName("Donation Appeal")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? DonationAppealID { get; set; }

            /// <summary>
            /// Unlike the other keys, this one is picked only through the finder, with type-ahead
            /// and new entries turned off. Its title is read from SolicitorPersonTitle, and the
            /// ForeignKey gives no title property on Person.
            /// </summary>
            [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickList), AllowNew = false, Mode = PicklistMode.FinderOnly, JITDisplayPropertyName = nameof(SolicitorPersonTitle))]
            [NiceName("Solicitor Person")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [ForeignKey(typeof(Person), null, nameof(SolicitorPersonTitle), "SolicitorPerson")]
            public virtual Guid? SolicitorPersonID { get; set; }

            /// <summary>
            /// Stored as a string of at most 50 characters but handled as a managed date, shown
            /// with a four-digit year, and set to today on new records.
            /// </summary>
            [IsRequired]
            [NiceName("Start Date")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue(NewValue.SpecialValue.Today)]
            [ManagedDate]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.InlineDate4Digit)]
            public virtual string StartDate { get; set; }

            /// <summary>
            /// Required money value that starts at zero and is shown through the money template.
            /// </summary>
            [IsRequired]
            [NiceName("Amount")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [NewValue(NewValue.SpecialValue.Zero)]
            [IsMoney]
            [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
            public virtual decimal Amount { get; set; }

            /// <summary>
            /// New records default to "Periodic". Together with the defaults on RecurEveryInterval
            /// and RecurEveryCount, a new template starts as Periodic, every 1 Monthly.
            /// </summary>
            [IsRequired]
            [NiceName("Recur Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("Periodic")]
            public virtual string RecurType { get; set; }

            [NiceName("Days Of Month")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(100)]
            public virtual string DaysOfMonth { get; set; }

            /// <summary>
            /// Values come from RecurringUnitsPickList; the default is "Monthly".
            /// </summary>
            [NiceName("Recur Every Interval")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue("Monthly")]
            [RecurringUnitsPickList]
            public virtual string RecurEveryInterval { get; set; }

            /// <summary>
            /// Nullable even though new records default to 1.
            /// </summary>
            [NiceName("Recur Every Count")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            [NewValue(1)]
            public virtual int? RecurEveryCount { get; set; }

            /// <summary>
            /// Optional and, unlike the text fields, not searchable.
            /// </summary>
            [NiceName("Total Occurrences")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual int? TotalOccurrences { get; set; }

            [NiceName("Note")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(1000)]
            public virtual string Note { get; set; }

            [NiceName("Donors Note")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(1000)]
            public virtual string DonorsNote { get; set; }

            [NiceName("Personalized Note")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(1000)]
            public virtual string PersonalizedNote { get; set; }

            /// <summary>
            /// The only required free-text field, limited to 200 characters.
            /// </summary>
            [IsRequired]
            [NiceName("Giving Name")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(200)]
            public virtual string GivingName { get; set; }

            [NiceName("In Honor Of")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(200)]
            public virtual string InHonorOf { get; set; }

            [NiceName("In Memory Of")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(200)]
            public virtual string InMemoryOf { get; set; }

            [PicklistField(PicklistName = typeof(MetaDataGroup.MetaDataGroupPickList), Mode = PicklistMode.OfflineSearchFromEmpty)]
            [ForeignKey(typeof(MetaDataGroup), nameof(MetaDataGroup.Title), nameof(MetaDataGroupTitle), "Meta Data Group")]
            [NiceName("Meta Data Group")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid? MetaDataGroupID { get; set; }

            /// <summary>
            /// Kept as a searchable string of at most 50 characters, not as a number.
            /// </summary>
            [NiceName("Last Four On Card")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            public virtual string LastFourOnCard { get; set; }
            #endregion
        }
    }
}
