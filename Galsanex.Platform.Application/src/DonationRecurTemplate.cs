/*
 * Defines the recurring-gift template record as a partial entity over the tw_DonationRecurTemplate
 * table, with the persistence work handled by its base
 * GalsanexPlatformObject<DonationRecurTemplate, tw_DonationRecurTemplate>. The class-level
 * JoinTrait attribute pairs the table type with RecurringGiftTrait, and the class also carries its
 * nested Validates and CascadingDelete attributes. Each public property mirrors a column, and its
 * attributes declare its admin label, picklist, foreign key, length limit and the value set on new
 * records. Callers load a stored record through the static Get and open queries through
 * GetDataContext or NewDataContext. The ITitleExpression implementation supplies an expression
 * tree that describes the schedule in one line of text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using System.Linq.Expressions;
using Galsanex.Platform.Application.Data;
using Galsanex.Platform.Application.Views;
using System.Data.Linq;

namespace Galsanex.Platform.Application
{
	[Galsanex.Common.Lib.Application.JoinTrait(typeof(Galsanex.Platform.Application.Data.tw_DonationRecurTemplate), typeof(RecurringGiftTrait))]
[Galsanex.Platform.Application.DonationRecurTemplate.Validates]
[Galsanex.Platform.Application.DonationRecurTemplate.CascadingDelete]
    public partial class DonationRecurTemplate : GalsanexPlatformObject<DonationRecurTemplate, tw_DonationRecurTemplate>, IDonation, ITitleExpression<tw_DonationRecurTemplate>
    {
        /// <summary>
        /// Loads a record by its key by handing the id straight to App.Get, with no check or
        /// caching here, so the result for an unknown id is whatever App.Get returns.
        /// </summary>
        public static DonationRecurTemplate Get(System.Guid DonationRecurTemplateID) { return App.Get(DonationRecurTemplateID); }
		#region properties
		
		/// <summary>
		/// Primary key, filled with a new unique id when a record is created and kept hidden and
		/// disabled in forms. Its ForeignKey attribute points back at this same type, with
		/// RecurType as the display field.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(DonationRecurTemplatePickList), Mode=PicklistMode.Fixed)]
[ForeignKey(typeof(DonationRecurTemplate), "RecurType", "DonationRecurTemplateTitle", "Donation Recur Template")]
    [PrimaryKey]
[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.UniqueID)]
[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Donation Recur Template")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Hidden]
[Galsanex.Common.Admin.Views.Disabled]
        public System.Guid DonationRecurTemplateID { get; set; }
		
		/// <summary>
		/// Optional link to a DonationTemplate, where null leaves it unset. The picklist shows
		/// titles from DonationTemplatePickList.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(DonationTemplate.DonationTemplatePickList), Mode=PicklistMode.Fixed)]
[ForeignKey(typeof(DonationTemplate), "Title", "DonationTemplateTitle", "Donation Template")]
    
[Galsanex.Common.Admin.Views.NiceName("Donation Template")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
        public Nullable<System.Guid> DonationTemplateID { get; set; }
		
		/// <summary>
		/// Required donor reference. DynamicPropertyName ties the picklist to ParentSystemClassID,
		/// so the candidate list follows the chosen donor type. The edit finder copies the picked
		/// PersonID into ParentID through the JSON map. A person created through QuickPersonView
		/// returns PersonID with a title built from the {{Firstname}} {{Lastname}} template.
		/// AllowNew is false, so new entries come only through that finder.
		/// </summary>
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Donor")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.PicklistField(
	PicklistName=typeof(DonationParentPickList),
	Mode=PicklistMode.Static,
	JITDisplayPropertyName="ParentTitle",
	AllowNew=false,
	DynamicPropertyName="ParentSystemClassID",
	FinderEditType=(typeof(PersonView.NiceView)),
	FinderEditReturnPropertyName="PersonID",
	FinderEditMapJSON="{ \"ParentID\": \"PersonID\" }",
	FinderNewType=(typeof(QuickPersonView)),
	FinderNewReturnPropertyName="PersonID",
	FinderNewReturnTitlePropertyName="{{Firstname}} {{Lastname}}",
	EmptyText="Start typing a name then select a name from list",
	Tooltip="List of Donor Names"
)]
        public System.Guid ParentID { get; set; }
	
		/// <summary>
		/// Type of the donor in ParentID, chosen from the dynamic CanDonatePickList with the finder
		/// turned off, and set to 10 on new records. Changing this value changes the list that
		/// ParentID draws from.
		/// </summary>
		[ForeignKey(typeof(SystemClass), "Title", "ParentSystemClassTitle", "Item Type")]
[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Type of Donor")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.PicklistField(
	PicklistName=typeof(CanDonatePickList),
	Mode=PicklistMode.Dynamic,
	DisableFinder=true
)]
[Galsanex.Common.Lib.Application.NewValue(10)]
        public int ParentSystemClassID { get; set; }
		
		/// <summary>
		/// Required donor profile whose picklist is keyed by ParentID through DynamicPropertyName,
		/// so the donor has to be chosen first. Both finder paths show the profile's
		/// CalculatedGivingName as its title.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(
	PicklistName=typeof(DonorProfileForParentWithAutoCreatePickList),
	Mode=PicklistMode.Fixed,
	DynamicPropertyName="ParentID",
	FinderEditReturnTitlePropertyName="CalculatedGivingName",
	FinderNewReturnTitlePropertyName="CalculatedGivingName"
)]
[ForeignKey(typeof(DonorProfile), "CalculatedGivingName", "DonorProfileTitle", "Donor Profile")]
[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Donor Profile")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
        public System.Guid DonorProfileID { get; set; }
		
		/// <summary>
		/// Optional campaign link, where null means no campaign. FundID and DonationAppealID below
		/// follow the same nullable-Guid pattern with a fixed picklist.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(DonationCampaign.DonationCampaignPickList), Mode=PicklistMode.Fixed)]
[ForeignKey(typeof(DonationCampaign), "Title", "DonationCampaignTitle", "Donation Campaign")]
    
[Galsanex.Common.Admin.Views.NiceName("Donation Campaign")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
        public Nullable<System.Guid> DonationCampaignID { get; set; }
		
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(Fund.FundPickList), Mode=PicklistMode.Fixed)]
[ForeignKey(typeof(Fund), "Title", "FundTitle", "Fund")]
    
[Galsanex.Common.Admin.Views.NiceName("Fund")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
        public Nullable<System.Guid> FundID { get; set; }
		
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(DonationAppeal.DonationAppealPickList), Mode=PicklistMode.Fixed)]
[ForeignKey(typeof(DonationAppeal), "Title", "DonationAppealTitle", "Donation Appeal")]
    
[Galsanex.Common.Admin.Views.NiceName("Donation Appeal")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
        public Nullable<System.Guid> DonationAppealID { get; set; }
		
		/// <summary>
		/// Optional solicitor, with type-ahead turned off. The ForeignKey passes null as its title
		/// field, so the name shown comes from the SolicitorPersonTitle property named by
		/// JITDisplayPropertyName.
		/// </summary>
		[Galsanex.Common.Admin.Views.PicklistField(
	TurnOffTypeAhead=true,
	PicklistName=typeof(Person.PersonPickList),
	AllowNew=false,
	Mode=PicklistMode.Static,
	JITDisplayPropertyName="SolicitorPersonTitle"
)]
[Galsanex.Common.Admin.Views.NiceName("Solicitor Person")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[ForeignKey(typeof(Person), null, "SolicitorPersonTitle", "SolicitorPerson")]
        public System.Guid? SolicitorPersonID { get; set; }
		
		/// <summary>
		/// Start of the schedule, kept as a string of at most 50 characters rather than a DateTime,
		/// marked ManagedDate and shown as a short date. New records get today's date. The title
		/// expression splices this text in unchanged after " starting on ".
		/// </summary>
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Start Date")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(50)]
[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Today)]
[ManagedDate]
[DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDate)]
        public System.String StartDate { get; set; }
		
		/// <summary>
		/// Required gift amount for each occurrence, zero on new records and rendered through the
		/// {{money Amount}} template. The title expression turns it into text with
		/// decimal.ToString() after a literal "$", so 25.00 appears as "$25.00".
		/// </summary>
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Amount")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Zero)]
[Galsanex.Common.Lib.IsMoney]
[Galsanex.Common.Admin.Views.TemplateColumnDisplay(TemplateText="{{money Amount}}")]
        public System.Decimal Amount { get; set; }
		
		/// <summary>
		/// Chooses how the rest of the schedule is read, and new records get "Periodic". The title
		/// expression compares this value with the exact string "DaysOfMonth" to decide whether to
		/// describe DaysOfMonth or RecurEveryInterval with RecurEveryCount.
		/// </summary>
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Recur Type")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(50)]
[NewValue("Periodic")]
        public System.String RecurType { get; set; }
		
		/// <summary>
		/// Day list used when RecurType is "DaysOfMonth", up to 100 characters. The title shows it
		/// after " on ", and new records leave it unset because it has no default.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Days Of Month")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(100)]
        public System.String DaysOfMonth { get; set; }
		
		/// <summary>
		/// Unit of a periodic schedule, "Monthly" on new records, with its choices coming from the
		/// RecurringUnitsPickList attribute. The title uses it only when RecurType is anything
		/// other than "DaysOfMonth".
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Recur Every Interval")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(50)]
[NewValue("Monthly")]
[RecurringUnitsPickList]
        public System.String RecurEveryInterval { get; set; }
		
		/// <summary>
		/// Number of units between occurrences, 1 on new records. It is nullable, and in the title
		/// it follows the word " every ".
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Recur Every Count")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(50)]
[NewValue(1)]
        public Nullable<int> RecurEveryCount { get; set; }
		
		/// <summary>
		/// Optional cap on the number of occurrences, nullable and with no default set here.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Total Occurrences")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
        public Nullable<int> TotalOccurrences { get; set; }
		
		/// <summary>
		/// Free-text note of up to 1000 characters. DonorsNote and PersonalizedNote below share the
		/// same limit and attributes.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Note")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(1000)]
        public System.String Note { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("Donors Note")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(1000)]
        public System.String DonorsNote { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("Personalized Note")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(1000)]
        public System.String PersonalizedNote { get; set; }
		
		/// <summary>
		/// Required name the gift is credited under, up to 200 characters. It opens the title
		/// expression and is followed there by ", $".
		/// </summary>
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Giving Name")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(200)]
        public System.String GivingName { get; set; }
		
		/// <summary>
		/// Optional dedication text of up to 200 characters. InMemoryOf below has the same shape.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("In Honor Of")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(200)]
        public System.String InHonorOf { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("In Memory Of")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(200)]
        public System.String InMemoryOf { get; set; }
		
		[Galsanex.Common.Admin.Views.PicklistField(PicklistName=typeof(MetaDataGroup.MetaDataGroupPickList), Mode=PicklistMode.Fixed)]
[ForeignKey(typeof(MetaDataGroup), "Title", "MetaDataGroupTitle", "Meta Data Group")]
    
[Galsanex.Common.Admin.Views.NiceName("Meta Data Group")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
        public Nullable<System.Guid> MetaDataGroupID { get; set; }
		
		/// <summary>
		/// Payment-method detail stored as a searchable string. The name, account type and bank
		/// fields below differ from it only in label and length limit.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Last Four On Card")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(50)]
        public System.String LastFourOnCard { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("Name On Card")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(100)]
        public System.String NameOnCard { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("Name On Account")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(100)]
        public System.String NameOnAccount { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("Type Of Account")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(100)]
        public System.String TypeOfAccount { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("Bank Name")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(100)]
        public System.String BankName { get; set; }
		
		/// <summary>
		/// Managed date stored as a string with no StringLength attribute. InsufficientFundsDate
		/// and ExpiredDate below follow the same pattern.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Canceled Date")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[ManagedDate]
        public System.String CanceledDate { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("Insufficient Funds Date")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[ManagedDate]
        public System.String InsufficientFundsDate { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("Expired Date")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[ManagedDate]
        public System.String ExpiredDate { get; set; }
		
		/// <summary>
		/// Shown in views as "Hands-On Payments" although the property is OfflinePayments. It is
		/// true on new records, and a true value renders as a bold red "Yes".
		/// </summary>
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Hands-On Payments")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.BoolDisplay("<span style=\"color:Red;font-weight:bold;\">Yes</span>", "No", "unknown")]
[NewValue(true)]
        public System.Boolean OfflinePayments { get; set; }
		
		/// <summary>
		/// Free text for payment details kept outside the system, edited in a text area. New
		/// records get an empty string rather than null.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("External Payment Info")]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[Galsanex.Common.Admin.Views.IsTextArea]
[NewValue("")]
        public System.String OfflinePaymentInfo { get; set; }
		
		/// <summary>
		/// Next occurrence, kept as a managed-date string of up to 50 characters and shown as a
		/// short date.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Calculated Next Recur Date")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(50)]
[ManagedDate]
[DatetimeDisplay(Display=DatetimeDisplayEnum.ShortDate)]
        public System.String CalculatedNextRecurDate { get; set; }
		
		/// <summary>
		/// Required flag, true on new records and displayed as Yes or No.
		/// </summary>
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Automatic External Payments")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
[NewValue(true)]
        public System.Boolean AutomaticExternalPayments { get; set; }
		
		/// <summary>
		/// Required flag, false on new records. Its NiceName carries help text saying that gifts
		/// created from this recurring gift are marked anonymous.
		/// </summary>
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Donate Anonymously", "Gifts created from this Recurring Gift will be marked as Anonymous")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.BoolDisplay("Yes", "No", "unknown")]
[NewValue(false)]
        public System.Boolean DonateAnonymously { get; set; }
		
		/// <summary>
		/// Matching-gift name of up to 100 characters, set to an empty string on new records.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Gift Matching Name")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(100)]
[NewValue("")]
        public System.String GiftMatchingName { get; set; }
		
		/// <summary>
		/// Creation time, stamped with the current time on new records and disabled in forms.
		/// Modified below gets the same default and is also disabled.
		/// </summary>
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Created")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Disabled]
[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        public System.DateTime Created { get; set; }
		
		/// <summary>
		/// Nullable Guid with no default, disabled in forms. ModifiedBy below follows the same
		/// pattern.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Created By")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Disabled]
        public Nullable<System.Guid> CreatedBy { get; set; }
		
		[IsRequired]
[Galsanex.Common.Admin.Views.NiceName("Modified")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Disabled]
[NewValue(Galsanex.Common.Lib.Application.NewValue.SpecialValue.Now)]
        public System.DateTime Modified { get; set; }
		
		[Galsanex.Common.Admin.Views.NiceName("Modified By")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Disabled]
        public Nullable<System.Guid> ModifiedBy { get; set; }
		
		/// <summary>
		/// Free text of up to 1000 characters, set to an empty string on new records.
		/// </summary>
		[Galsanex.Common.Admin.Views.NiceName("Tracking Data")]
[Galsanex.Common.Admin.Views.Sortable]
[Galsanex.Common.Admin.Views.DataField]
[Galsanex.Common.Admin.Views.DoNotEncode]
[Galsanex.Common.Admin.Views.Searchable]
[StringLength(1000)]
[NewValue("")]
        public System.String TrackingData { get; set; }
		
		
		#endregion
		
		#region ctors

		/// <summary>
		/// Both constructors only forward to the base class, and the second one wraps an existing
		/// tw_DonationRecurTemplate row.
		/// </summary>
		public DonationRecurTemplate() : base() { }
		public DonationRecurTemplate(tw_DonationRecurTemplate obj) : base(obj){ }

		#endregion

		#region datacontext
		
        /// <summary>
        /// Opens a new PlatformDataContext on every call, built from this object's connection
        /// string.
        /// </summary>
        public override System.Data.Linq.DataContext GetDataContext()
        {
            // CommandTimeout is measured in seconds, so 36000 lets a single command run for up to
            // 36000 / 3600 = 10 hours.
            return new PlatformDataContext(this.GetConnectionString()) { CommandTimeout = 36000 };
        }

        /// <summary>
        /// Gives code without an instance a way to get a context by building a throwaway
        /// DonationRecurTemplate just to call GetDataContext. Each read returns a separate new
        /// context, so the caller owns it and should dispose it.
        /// </summary>
        protected static PlatformDataContext NewDataContext
        {
            // The instance here is exactly DonationRecurTemplate, whose GetDataContext returns a
            // PlatformDataContext, so the as cast yields that context.
            get { return new DonationRecurTemplate().GetDataContext() as PlatformDataContext; }
        }
		
		#endregion
		
		#region methods


		/// <summary>
		/// Builds, node by node, the lambda s =&gt; GivingName + ", $" + Amount + " starting on " +
		/// StartDate + "; " + RecurType + ", " + tail. It is an expression tree rather than
		/// compiled code so that a LINQ provider can translate it into a query. For example, Amount
		/// 25.00, RecurType "Periodic", RecurEveryInterval "Monthly" and RecurEveryCount 1 give
		/// GivingName + ", $25.00 starting on " + StartDate + "; Periodic, Monthly every 1".
		/// </summary>
		Expression<Func<tw_DonationRecurTemplate, string>> ITitleExpression<tw_DonationRecurTemplate>.GetTitleExpression(DataContext ctx)
    	{
	        // The single parameter s stands for one table row. Every property node below reads
	        // from it, and this same parameter instance is passed to Lambda at the end.
	        var record = Expression.Parameter(typeof(tw_DonationRecurTemplate), "s");
			
	        // Each Expression.Add is given string.Concat(string, string) as its method because Add
	        // defines no operator for strings. The innermost Add produces the leftmost text. The
	        // Condition picks the tail: when RecurType equals "DaysOfMonth" it is " on " +
	        // DaysOfMonth, so days "1,15" end the title with "; DaysOfMonth,  on 1,15" (two
	        // spaces). Otherwise the tail is RecurEveryInterval + " every " +
	        // RecurEveryCount.ToString().
	        return Expression.Lambda<Func<tw_DonationRecurTemplate, string>>(
	            Expression.Add(
	                Expression.Add(
	                    Expression.Add(
	                        Expression.Add(
	                            Expression.Add(
	                                Expression.Add(
	                                    Expression.Add(
	                                        Expression.Add(
	                                            Expression.Property(record, typeof(tw_DonationRecurTemplate).GetMethod("get_GivingName")),
	                                            Expression.Constant(", $"),
	                                            typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	                                        Expression.Call(Expression.Property(record, typeof(tw_DonationRecurTemplate).GetMethod("get_Amount")), typeof(decimal).GetMethod("ToString", new Type[]{})),
	                                        typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	                                    Expression.Constant(" starting on "),
	                                    typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	                                Expression.Property(record, typeof(tw_DonationRecurTemplate).GetMethod("get_StartDate")),
	                                typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	                            Expression.Constant("; "),
	                            typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	                        Expression.Property(record, typeof(tw_DonationRecurTemplate).GetMethod("get_RecurType")),
	                        typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	                    Expression.Constant(", "),
	                    typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	                Expression.Condition(
	                    Expression.Equal(Expression.Property(record, typeof(tw_DonationRecurTemplate).GetMethod("get_RecurType")), Expression.Constant("DaysOfMonth")),
	                    Expression.Add(
	                        Expression.Constant(" on "),
	                        Expression.Property(record, typeof(tw_DonationRecurTemplate).GetMethod("get_DaysOfMonth")),
	                        typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	                    Expression.Add(
	                        Expression.Add(
	                            Expression.Property(record, typeof(tw_DonationRecurTemplate).GetMethod("get_RecurEveryInterval")),
	                            Expression.Constant(" every "),
	                            typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	                        Expression.Call(
	                            Expression.Property(record, typeof(tw_DonationRecurTemplate).GetMethod("get_RecurEveryCount")), 
	                            typeof(object).GetMethod("ToString", new Type[]{}), 
	                            new Expression[]{}),
	                        typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) }))),
	                typeof(string).GetMethod("Concat", new Type[] { typeof(string), typeof(string) })),
	            new ParameterExpression[] { record });
    	}
    	/// <summary>
    	/// Returns the constant 1503 for every instance; the value is fixed here rather than read
    	/// from data.
    	/// </summary>
    	public override int GetSystemClassId()
		{
			return 1503;
		}
		
		/// <summary>
		/// Fixed string literal that matches the class name, so renaming the class would not change
		/// it.
		/// </summary>
		public override string SecurableName
		{
			get { return "DonationRecurTemplate"; }
		}


		#endregion
    }
    
}
