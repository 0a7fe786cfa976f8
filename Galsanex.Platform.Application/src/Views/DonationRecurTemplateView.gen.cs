/*
 * Describes a recurring donation record for an admin CRUD screen. Attributes on each property
 * declare its label, picklist source, foreign-key title, default for new records, length limit and
 * display format. ParentFinderNew opens a window for creating a new item and names
 * SaveParentFinderNew as its return action. That action turns the returned key and class into a
 * new DonationRecurTemplate attached to that item and saves it. ChangeForDonationRecurTemplate
 * widens the types the view operates on to include trait types. ChangeForDonationRecurTemplateForm
 * reshapes the form's top toolbar around the parent finder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Views.DonationRecurTemplateParams;
using Galsanex.Common.Lib.Linq;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class DonationRecurTemplateView : CrudViewBaseSimple<
        Platform.Application.DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App, 
        tw_DonationRecurTemplate, Guid>
    {
		/// <summary>
		/// Builds a new link configuration on every get, so callers never share or mutate one
		/// instance. The view to open is read from the property named "ViewName", and it launches
		/// in a window. When that window returns, the action is looked up by the string
		/// "SaveParentFinderNew", so renaming the property below breaks the link silently. The
		/// return parameter list holds the single wildcard entry "*".
		/// </summary>
		public ViewLinkConfiguration ParentFinderNew
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    Command = "NEW",
                    GetViewNameFromPropertyName="ViewName",
                    Label = LabelConfiguration.TextAndIcon("Add New:", "tw-icon-addnew"),
                    Launch = LaunchConfiguration.
                        Window.
                        WithReturnAction(new ReturnActionConfiguration
                        {
                            ActionPropertyName="SaveParentFinderNew",                            
                            ReturnParameters = new List<string>() { "*" }
                        })
                };
            }
        }

        /// <summary>
        /// Return action for ParentFinderNew, marked as causing a data change. The lambda receives
        /// the returned parameters and creates a recurring template whose parent is the item just
        /// created in the finder window.
        /// </summary>
        public ActionConfiguration SaveParentFinderNew
        {
            get
            {
                return new ActionConfiguration
                {
                    Command = "PARENTFINDERSAVENEW",
                    CausesDataChange = true,
                    Method = MethodConfiguration.LambdaMethod(p => {

                        // Accepts the class id under either casing, and the "ID" spelling wins
                        // when both are present. Because ?? short-circuits, the "Id" key is read
                        // only when the first lookup yields null. For example, parameters holding
                        // only SystemClassId = 10 give 10.
                        var SystemClassID = p.GetValueOr("SystemClassID", (int?)null) ?? p.GetValueOr("SystemClassId", (int?)null);
                        var newItemID = p.GetValueOr("PrimaryKeyID", (Guid?)null);

                        // Without a class id there is no parent to attach, so the action reports
                        // success and creates nothing.
                        if (!SystemClassID.HasValue)
                            return ValidationResult.Successful;

                        // The same applies when no key came back, for example when the window
                        // closed without saving; nothing is written and no error is shown.
                        if (!newItemID.HasValue)
                            return ValidationResult.Successful;

                        // New(p) builds the template from the incoming parameters. The two
                        // assignments after it override whatever parent values p carried, so the
                        // record always points at the returned item.
                        var donationrecurtemplate = GalsanexCrudApplicationLogicBase<DonationRecurTemplate, 
                            tw_DonationRecurTemplate, DonationRecurTemplate.Full, DonationRecurTemplate.App>.New(p);
                        donationrecurtemplate.ParentID = newItemID.Value;
                        donationrecurtemplate.ParentSystemClassID = SystemClassID.Value;

                        // Persists the new template; whatever Update returns becomes the action's
                        // result, in place of the Successful returned by the early exits.
                        return GalsanexCrudApplicationLogic<DonationRecurTemplate, 
                            tw_DonationRecurTemplate, DonationRecurTemplate.Full, Guid, DonationRecurTemplate.App>.Update(donationrecurtemplate);
                    })
                };
            }
        }

        /// <summary>
        /// Primary key of the record, filled with a new GUID for new records and kept hidden and
        /// read-only. Its foreign-key entry points at its own type, using RecurType as the source
        /// column and DonationRecurTemplateTitle as the property that holds the display title.
        /// </summary>
        [PicklistField(PicklistName = typeof(Platform.Application.DonationRecurTemplate.DonationRecurTemplatePickList), Mode=PicklistMode.TypeAheadAndPick)]
        [ForeignKey(typeof(DonationRecurTemplate), "RecurType", "DonationRecurTemplateTitle", "Donation Recur Template")]
        [PrimaryKey]
        [NewValue(NewValue.SpecialValue.NewGuid)]
        [IsRequired]
        [NiceName("Donation Recur Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Hidden]
        [Disabled]
        public virtual Guid DonationRecurTemplateID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Display text paired with the id above. Unlike the id, it is searchable and carries no
        /// DoNotEncode.
        /// </summary>
        [DataField]
        [Sortable]
        [Searchable]
        
        [NiceName("Donation Recur Template")]
        public string DonationRecurTemplateTitle 
        {
            get;
            set;
        }        

        /// <summary>
        /// Optional link, since it is nullable and not required; the title is shown through
        /// DonationTemplateTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Platform.Application.DonationTemplate.DonationTemplatePickList), Mode=PicklistMode.TypeAheadAndPick)]
        [ForeignKey(typeof(DonationTemplate), "Title", "DonationTemplateTitle", "Donation Template")]
        
        [NiceName("Donation Template")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? DonationTemplateID 
        { 
            get; 
            set; 
        }

        [DataField]
        [Sortable]
        [Searchable]
        
        [NiceName("Donation Template")]
        public string DonationTemplateTitle 
        {
            get;
            set;
        }        

        /// <summary>
        /// Required donor reference. DynamicPropertyName ties the contents of
        /// DonationParentPickList to the current ParentSystemClassID. The finder's edit opens
        /// PersonView.NiceView, and the JSON map copies its PersonID back into ParentID. The
        /// finder's new opens QuickPersonView and builds the returned title from the "{{Firstname}}
        /// {{Lastname}}" template. AllowNew is false on the picklist itself, so new donors come
        /// only through the finder.
        /// </summary>
        [PicklistField(PicklistName = typeof(DonationParentPickList), Mode = PicklistMode.TypeAndPick, JITDisplayPropertyName = "ParentTitle", AllowNew = false, DynamicPropertyName = "ParentSystemClassID", FinderEditType=typeof(PersonView.NiceView), FinderEditReturnPropertyName="PersonID", FinderEditMapJSON= @"{ ""ParentID"": ""PersonID"" }", FinderNewType = typeof(QuickPersonView), FinderNewReturnPropertyName = "PersonID", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", Tooltip="List of Donor Names", EmptyText="Start typing a name then select a name from list")]
        [IsRequired]
        [NiceName("Donor")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid ParentID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Selects the kind of item ParentID refers to and drives that picklist. It is offered as a
        /// dropdown from CanDonatePickList with its finder disabled, and new records default to 10.
        /// SaveParentFinderNew also sets it from the returned class id.
        /// </summary>
        [PicklistField(PicklistName = typeof(CanDonatePickList), Mode = PicklistMode.Dropdown, DisableFinder = true)]
        [ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
        [IsRequired]
        [NewValue(10)]
        [NiceName("Type of Donor")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int ParentSystemClassID 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Depends on ParentID through DynamicPropertyName, so changing the donor changes which
        /// profiles are offered. Both finder edit and finder new return CalculatedGivingName as the
        /// title.
        /// </summary>
        [PicklistField(PicklistName = typeof(DonorProfileForParentWithAutoCreatePickList), Mode=PicklistMode.TypeAheadAndPick, DynamicPropertyName = "ParentID", FinderEditReturnTitlePropertyName = "CalculatedGivingName", FinderNewReturnTitlePropertyName = "CalculatedGivingName")]
        [ForeignKey(typeof(DonorProfile), "CalculatedGivingName", "DonorProfileTitle", "Donor Profile")]
        [IsRequired]
        [NiceName("Donor Profile")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid DonorProfileID 
        { 
            get; 
            set; 
        }

        [DataField]
        [Sortable]
        [Searchable]
        
        [NiceName("Donor Profile")]
        public string DonorProfileTitle 
        {
            get;
            set;
        }        

        /// <summary>
        /// Optional campaign link; its title is kept in DonationCampaignTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Platform.Application.DonationCampaign.DonationCampaignPickList), Mode=PicklistMode.TypeAheadAndPick)]
        [ForeignKey(typeof(DonationCampaign), "Title", "DonationCampaignTitle", "Donation Campaign")]
        
        [NiceName("Donation Campaign")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? DonationCampaignID 
        { 
            get; 
            set; 
        }

        [DataField]
        [Sortable]
        [Searchable]
        
        [NiceName("Donation Campaign")]
        public string DonationCampaignTitle 
        {
            get;
            set;
        }        

        /// <summary>
        /// Optional fund link; its title is kept in FundTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Fund.FundPickList), Mode=PicklistMode.TypeAheadAndPick)]
        [ForeignKey(typeof(Fund), "Title", "FundTitle", "Fund")]
        
        [NiceName("Fund")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? FundID 
        { 
            get; 
            set; 
        }

        [DataField]
        [Sortable]
        [Searchable]
        
        [NiceName("Fund")]
        public string FundTitle 
        {
            get;
            set;
        }        

        /// <summary>
        /// Optional appeal link; its title is kept in DonationAppealTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Platform.Application.DonationAppeal.DonationAppealPickList), Mode=PicklistMode.TypeAheadAndPick)]
        [ForeignKey(typeof(DonationAppeal), "Title", "DonationAppealTitle", "Donation Appeal")]
        
        [NiceName("Donation Appeal")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? DonationAppealID 
        { 
            get; 
            set; 
        }

        [DataField]
        [Sortable]
        [Searchable]
        
        [NiceName("Donation Appeal")]
        public string DonationAppealTitle 
        {
            get;
            set;
        }                
        
        /// <summary>
        /// Type-ahead is turned off and AllowNew is false, so a solicitor must be picked from the
        /// existing Person list. The foreign key passes null as the source column, and the title is
        /// carried in SolicitorPersonTitle.
        /// </summary>
        [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickList), AllowNew = false, Mode=PicklistMode.TypeAndPick, JITDisplayPropertyName = "SolicitorPersonTitle")]
        [NiceName("Solicitor Person")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [ForeignKey(typeof(Person), null, "SolicitorPersonTitle", "SolicitorPerson")]
        public virtual Guid? SolicitorPersonID 
        { 
            get; 
            set; 
        }

        [DataField]
        [Sortable]
        [Searchable]
        
        [NiceName("Solicitor Person")]
        public string SolicitorPersonTitle 
        {
            get;
            set;
        }

        /// <summary>
        /// Stored as a string of up to 50 characters rather than a DateTime. It is marked as a
        /// managed date, shown as a short date and time, and defaults to today for new records.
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
        [DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDateAndShortTime)]
        public virtual string StartDate 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Required money value that defaults to 0. Grid columns render it through the "{{money
        /// Amount}}" template rather than as a raw decimal.
        /// </summary>
        [IsRequired]
        [NiceName("Amount")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [NewValue(0)]
        [IsMoney]
        [TemplateColumnDisplay(TemplateText = "{{money Amount}}")]
        public virtual decimal Amount 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Defaults to "Periodic". It also serves as the source column for this record's own
        /// foreign-key title on DonationRecurTemplateID, so changing its meaning changes how the
        /// record is labelled in picklists.
        /// </summary>
        [IsRequired]
        [NiceName("Recur Type")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("Periodic")]
        public virtual string RecurType 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Free text of up to 100 characters with no default.
        /// </summary>
        [NiceName("Days Of Month")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        public virtual string DaysOfMonth 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Chosen from RecurringUnitsPickList. Together with RecurEveryCount, a new record starts
        /// as a count of 1 with the interval "Monthly".
        /// </summary>
        [NiceName("Recur Every Interval")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue("Monthly")]
        [RecurringUnitsPickList]
        public virtual string RecurEveryInterval 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Nullable count that defaults to 1 for new records; it has no required flag, so it may be
        /// cleared.
        /// </summary>
        [NiceName("Recur Every Count")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [NewValue(1)]
        public virtual int? RecurEveryCount 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Nullable with no default, so new records start without an occurrence limit value.
        /// </summary>
        [NiceName("Total Occurrences")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual int? TotalOccurrences 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// The three note fields share the same shape: optional, searchable, and capped at 1000
        /// characters.
        /// </summary>
        [NiceName("Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        public virtual string Note 
        { 
            get; 
            set; 
        }

        [NiceName("Donors Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        public virtual string DonorsNote 
        { 
            get; 
            set; 
        }

        [NiceName("Personalized Note")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        public virtual string PersonalizedNote 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Required and capped at 200 characters; it has no default, so a new record cannot be
        /// saved until it is filled in.
        /// </summary>
        [IsRequired]
        [NiceName("Giving Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(200)]
        public virtual string GivingName 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// InHonorOf and InMemoryOf are optional text fields capped at 200 characters.
        /// </summary>
        [NiceName("In Honor Of")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(200)]
        public virtual string InHonorOf 
        { 
            get; 
            set; 
        }

        [NiceName("In Memory Of")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(200)]
        public virtual string InMemoryOf 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Optional link to a metadata group; its title is kept in MetaDataGroupTitle.
        /// </summary>
        [PicklistField(PicklistName = typeof(Platform.Application.MetaDataGroup.MetaDataGroupPickList), Mode=PicklistMode.TypeAheadAndPick)]
        [ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Meta Data Group")]
        
        [NiceName("Meta Data Group")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        public virtual Guid? MetaDataGroupID 
        { 
            get; 
            set; 
        }

        [DataField]
        [Sortable]
        [Searchable]
        
        [NiceName("Meta Data Group")]
        public string MetaDataGroupTitle 
        {
            get;
            set;
        }        

        /// <summary>
        /// The card and bank fields that follow are optional plain strings with length limits of 50
        /// or 100 characters. All of them are searchable.
        /// </summary>
        [NiceName("Last Four On Card")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        public virtual string LastFourOnCard 
        { 
            get; 
            set; 
        }

        [NiceName("Name On Card")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        public virtual string NameOnCard 
        { 
            get; 
            set; 
        }

        [NiceName("Name On Account")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        public virtual string NameOnAccount 
        { 
            get; 
            set; 
        }

        [NiceName("Type Of Account")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        public virtual string TypeOfAccount 
        { 
            get; 
            set; 
        }

        [NiceName("Bank Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        public virtual string BankName 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// The canceled, insufficient-funds and expired dates are managed-date strings with no
        /// default and no length limit.
        /// </summary>
        [NiceName("Canceled Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [ManagedDate]
        public virtual string CanceledDate 
        { 
            get; 
            set; 
        }

        [NiceName("Insufficient Funds Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [ManagedDate]
        public virtual string InsufficientFundsDate 
        { 
            get; 
            set; 
        }

        [NiceName("Expired Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [ManagedDate]
        public virtual string ExpiredDate 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Labelled "Hands-On Payments" even though the property is OfflinePayments, and it
        /// defaults to true. The "Yes" display text is inline HTML that shows it in bold red.
        /// </summary>
        [IsRequired]
        [NiceName("Hands-On Payments")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("<span style=\"color:Red;font-weight:bold;\">Yes</span>", "No", "unknown")]
        [NewValue(true)]
        public virtual bool OfflinePayments 
        { 
            get; 
            set; 
        }        

        /// <summary>
        /// Multi-line text area that starts as an empty string rather than null.
        /// </summary>
        [NiceName("External Payment Info")]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [IsTextArea]
        [NewValue("")]
        public virtual string OfflinePaymentInfo 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Another string-typed managed date of up to 50 characters, displayed as a short date and
        /// time.
        /// </summary>
        [NiceName("Calculated Next Recur Date")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(50)]
        [ManagedDate]
        [DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDateAndShortTime)]
        public virtual string CalculatedNextRecurDate 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Required flag that defaults to true.
        /// </summary>
        [IsRequired]
        [NiceName("Automatic External Payments")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(true)]
        public virtual bool AutomaticExternalPayments 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Defaults to false. The second NiceName argument is help text explaining that gifts
        /// created from this template will be marked anonymous.
        /// </summary>
        [IsRequired]
        [NiceName("Donate Anonymously", "Gifts created from this Recurring Gift will be marked as Anonymous")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [BoolDisplay("Yes", "No", "unknown")]
        [NewValue(false)]
        public virtual bool DonateAnonymously 
        { 
            get; 
            set; 
        }

        [NiceName("Gift Matching Name")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(100)]
        [NewValue("")]
        public virtual string GiftMatchingName 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Created and Modified are stamped with the current time for new records and are read-only
        /// in the form. CreatedBy and ModifiedBy are nullable and have no default.
        /// </summary>
        [IsRequired]
        [NiceName("Created")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created 
        { 
            get; 
            set; 
        }

        [NiceName("Created By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? CreatedBy 
        { 
            get; 
            set; 
        }

        [IsRequired]
        [NiceName("Modified")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        [NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified 
        { 
            get; 
            set; 
        }

        [NiceName("Modified By")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Disabled]
        public virtual Guid? ModifiedBy 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Defaults to an empty string and holds up to 1000 characters.
        /// </summary>
        [NiceName("Tracking Data")]
        [Sortable]
        [DataField]
        [DoNotEncode]
        [Searchable]
        [StringLength(1000)]
        [NewValue("")]
        public virtual string TrackingData 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Mutates the passed state and returns the same instance. The type list always starts with
        /// DonationRecurTemplate. When TraitHelper returns null, that is the only entry; otherwise
        /// each returned type is appended after it.
        /// </summary>
        public StateConfiguration ChangeForDonationRecurTemplate(StateConfiguration state) {

            var types = new List<Type> { typeof(DonationRecurTemplate) };
            var traitTypes = TraitHelper.GetOperatingOnTypesFor<DonationRecurTemplate>();
            if (traitTypes != null)
            {
                foreach (var type in traitTypes)
                    types.AddTo(type);
            }
            state.OperatingOnTypes = types; //required ensures that the Item type dropdown is also showing - aka Trait types become normal types in this collection.
            return state;
        }
        
        
        /// <summary>
        /// Edits the form layout in place and returns it.
        /// </summary>
        public LayoutConfiguration ChangeForDonationRecurTemplateForm(LayoutConfiguration layout) {
            // Inserting at index 0 places the parent finder action first in the top toolbar.
            // Removing "New" afterwards does not touch it, because it is looked up by a different
            // name.
            layout.TopToolbar.InsertAt(0, ToolbarItemConfiguration.Action("ParentFinder"));

            layout.TopToolbar.RemoveBy("New");
            
            // Repoints the toolbar entry named "EditForDonationRecurTemplateForm" to the property
            // "EditParentDynamic".
            layout.TopToolbar.ChangePropertyName("EditForDonationRecurTemplateForm", "EditParentDynamic");
            return layout;
        }
    }

    namespace DonationRecurTemplateParams
    {
    }
}
