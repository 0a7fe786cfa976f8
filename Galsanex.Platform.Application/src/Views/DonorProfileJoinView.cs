/*
 * Configures the admin views for the join records that link a donor profile to another record. The
 * outer partial class adds one extra grid state, ForSystemClass, which reuses the adjusted Grid
 * and loads rows through DonorProfileJoin.App.GetByParentSystemClassID. The nested NiceView plugs
 * the join into the generic open-join CRUD base: it names the related views, titles and messages,
 * and the App methods that create and update join objects and composites. Its attribute-tagged
 * properties describe the editable and displayed fields. The properties without attributes carry
 * the extra donor data a composite row can hold: override titles, actual contact details, giving
 * totals by year, names, notes and members.
 */
using System;
using System.Linq.Expressions;
using System.Reflection; //	Provides type information and dynamic programming capabilities.

using Galsanex.Common.Lib;             //	Provides common Galsanex types and interfaces.
using Galsanex.Common.Lib.Linq;        //	Plays with Expressions and other cool stuff.
using Galsanex.Common.Lib.Application; //	Provides interfaces for Views and Controllers as well as the Galsanex Xml-Object Layer (XOL).
using Galsanex.Common.Lib.Validation;
using Data = Galsanex.Platform.Application.Data;	//	Provides access to the Context.

using Galsanex.Common.Admin.Views;

namespace Galsanex.Platform.Application.Views
{
	public partial class DonorProfileJoinView
	{
		/// <summary>The DonorProfileJoin records of one system class: a tab of System Class's edit form.</summary>
		public StateConfiguration ForSystemClass => RunAdjustment(Grid).WithCommand("FORSYSTEMCLASS")
		    .WithMethod(MethodConfiguration.MethodInvoke(typeof(Galsanex.Platform.Application.DonorProfileJoin.App), "GetByParentSystemClassID"));

		/// <summary>
		/// The generic arguments bind this view to the join entity, its Full form, its App service,
		/// the tw_DonorProfileJoin data row and a Guid key, with DonorProfile as the joined
		/// concern, DonorProfileJoin.Composite as the composite row and NiceView itself as the self
		/// type.
		/// </summary>
		public class NiceView
			: NiceOpenJoinCrudViewBase<DonorProfileJoin, DonorProfileJoin.Full, DonorProfileJoin.App, Galsanex.Platform.Application.Data.tw_DonorProfileJoin, System.Guid, DonorProfile, DonorProfileJoin.Composite, System.Guid, NiceView>
		{
			public override StateConfiguration Grid
			{
				get
				{
					// Each read asks the base class for its grid state and then extends that
					// object, so whatever the base puts in the state is kept.
					StateConfiguration state = base.Grid;

					// The Add is unconditional, so DonorProfile is appended after any types
					// base.Grid already listed.
					state.OperatingOnTypes.Add(typeof(DonorProfile));

					return state;
				}
			}
			public override MethodConfiguration GridMethodConfiguration
			{
				get
				{
					// A non-null OverrideGridMethodConfiguration wins. Otherwise reflection picks
					// the SearchComposites overload taking exactly (Guid, QueryModifier);
					// Type.GetMethod returns null when no public method has that signature.
					return
						OverrideGridMethodConfiguration ??
						MethodConfiguration.MethodInvoke(
							typeof(DonorProfileJoin.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) })
						);
				}
			}


			/// <summary>
			/// Like the other fixed overrides below, the setter is empty, so an assignment is
			/// ignored and the getter keeps returning the same constant.
			/// </summary>
			public override System.Type MainViewType { get { return typeof(DonorProfileJoinView); } set { } }
			/// <summary>
			/// DonorProfileView is the view used for the joined concern, while MainViewType points
			/// back to the outer DonorProfileJoinView.
			/// </summary>
			public override System.Type JoinConcernViewType { get { return typeof(DonorProfileView); } set { } }
			/// <summary>
			/// This is the title column that the ForeignKey attribute on DonorProfileID declares as
			/// its third argument, so the two names must stay in step.
			/// </summary>
			public override string JoinConcernTitlePropertyName { get { return "DonorProfileTitle"; } set { } }
			/// <summary>
			/// The message is shown when a quick add is attempted with an empty donor profile
			/// value.
			/// </summary>
			public override string QuickAddEmptyStringErrorMessage { get { return "Please provide a Donor Profile!"; } set { } }
			public override string QuickSaveMask { get { return "Saving Donor Profile"; } set { } }
			public override string AddLinkText { get { return "[+] Add Donor Profile..."; } set { } }


			/// <summary>
			/// The base class calls these four delegates; each one is bound to a static
			/// DonorProfileJoin.App method whose signature has to match the Func type exactly, or
			/// this line will not compile.
			/// </summary>
			public override System.Func<Guid, int, DonorProfileJoin> MethodForNewJoinObject { get { return DonorProfileJoin.App.New; } set { } }
			public override System.Func<DonorProfileJoin, ValidationResultCollection> MethodForUpdateJoinObject { get { return DonorProfileJoin.App.Update; } set { } }
			/// <summary>
			/// Composite creation takes an extra string argument on top of the Guid and int that
			/// the plain join creation takes.
			/// </summary>
			public override System.Func<Guid, int, string, DonorProfileJoin.Composite> MethodForNewComposite { get { return DonorProfileJoin.App.NewComposite; } set { } }
			public override System.Func<DonorProfileJoin.Composite, ValidationResultCollection> MethodForUpdateComposite { get { return DonorProfileJoin.App.UpdateComposite; } set { } }

			
			#region Custom Fields
			
			/// <summary>
			///	UniqueIdentifier corresponding to the primary key of this DonorProfileJoin.
			/// </summary>
			[PrimaryKey]
			[NewValue(NewValue.SpecialValue.UniqueIdentifier)]
			[IsRequired]
			[NiceName("Donor Profile Join")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Hidden]
			[Disabled]
			public virtual System.Guid DonorProfileJoinID { get; set; }


			/// <summary>
			///	The ID corresponding to the DonorProfile of this DonorProfileJoin.
			/// </summary>
			[PicklistField(PicklistName = typeof(DonorProfile.DonorProfilePickList), Mode = PicklistMode.Selectable)]
			[ForeignKey(typeof(DonorProfile), "CalculatedGivingName", "DonorProfileTitle", "Donor Profile")]
			[IsRequired]
			[NiceName("Donor Profile")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Guid DonorProfileID { get; set; }


			/// <summary>
			///	The ID corresponding to the ApplicationRoleType of this DonorProfileJoin.
			/// </summary>
			[PicklistField(PicklistName = typeof(DonorApplicationRoleTypePicklist), Mode = PicklistMode.Selectable)]
			[ForeignKey(typeof(ApplicationRoleType), "Title", "ApplicationRoleTypeTitle", "Application Role Type")]
			[IsRequired]
			[NiceName("Type")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Guid ApplicationRoleTypeID { get; set; }


			/// <summary>
			/// A new join starts with ReceiveCommunication set to true. BoolDisplay shows the value
			/// as Yes or No, with "unknown" as its third label.
			/// </summary>
			[NiceName("Receive Communication")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(true)]
			public virtual bool ReceiveCommunication { get; set; }


			/// <summary>
			/// A new join starts with Default set to false. The property name matches the Default
			/// column and sort key used by the quick view in the outer view.
			/// </summary>
			[NiceName("Default")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool Default { get; set; }


			/// <summary>
			///	DateTime corresponding to the date this DonorProfileJoin was created.
			/// </summary>
			[IsRequired]
			[NiceName("Created")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			[NewValue(NewValue.SpecialValue.TimestampLocal)]
			public virtual System.DateTime Created { get; set; }
			/// <summary>
			///	UniqueIdentifier corresponding to the user who created this DonorProfileJoin.
			/// </summary>
			[NiceName("Created By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual System.Nullable<System.Guid> CreatedBy { get; set; }
			/// <summary>
			///	DateTime corresponding to the date this DonorProfileJoin was last modified.
			/// </summary>
			[IsRequired]
			[NiceName("Modified")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			[DatetimeDisplay(Display = DatetimeDisplayEnum.Date)]
			[NewValue(NewValue.SpecialValue.TimestampLocal)]
			public virtual System.DateTime Modified { get; set; }
			/// <summary>
			///	UniqueIdentifier corresponding to the user who last modified this DonorProfileJoin.
			/// </summary>
			[NiceName("Modified By")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Disabled]
			public virtual System.Nullable<System.Guid> ModifiedBy { get; set; }


			#region Composite Dirty Laundry
			/// <summary>
			/// The three Override*Title fields are the display titles for the OverrideAddressID,
			/// OverrideEmailAddressID and OverridePhoneNumberID picklists further down. They are
			/// data fields but have no picklist of their own.
			/// </summary>
			[DataField]
			[NiceName("Override Address")]
			public string OverrideAddressTitle { get; set; }
			[DataField]
			[NiceName("Override Email Address")]
			public string OverrideEmailAddressTitle { get; set; }
			[DataField]
			[NiceName("Override Phone Number")]
			public string OverridePhoneNumberTitle { get; set; }
			/// <summary>
			/// From here to the end of the region, properties carry no attributes. They only hold
			/// composite values: the actual contact IDs and titles behind the overrides, plus
			/// names, giving totals and related records.
			/// </summary>
			public Guid? ActualAddressID { get; set; }
			public Guid? ActualEmailAddressID { get; set; }
			public Guid? ActualPhoneNumberID { get; set; }
			public string ActualAddressTitle { get; set; }
			public string ActualEmailAddressTitle { get; set; }
			public string ActualPhoneNumberTitle { get; set; }
			public string SearchName { get; set; }
			public string ActualGivingName { get; set; }
			public string ActualGreeting { get; set; }
			public ParameterDictionary MetaDatas { get; set; }
			/// <summary>
			/// The Donated* totals are nullable, so a missing total stays null rather than becoming
			/// zero. DonatedPreviousThreeYears is stored separately instead of being summed from
			/// the per-year values here.
			/// </summary>
			public decimal? DonatedYearToDate { get; set; }
			public decimal? DonatedLastYear { get; set; }
			public decimal? DonatedPreviousThreeYears { get; set; }
			public decimal? DonatedTwoYearsAgo { get; set; }
			public decimal? DonatedThreeYearsAgo { get; set; }
			public decimal? DonatedFourYearsAgo { get; set; }
			public decimal? DonatedFiveYearsAgo { get; set; }
			public decimal? DonatedSixYearsAgo { get; set; }
			public decimal? DonatedSevenYearsAgo { get; set; }
			public decimal? DonatedEightYearsAgo { get; set; }
			public decimal? DonatedNineYearsAgo { get; set; }
			/// <summary>
			/// Each Fiscal* string pairs with the Donated* total of the same year offset, for
			/// example FiscalTwoYearsAgo with DonatedTwoYearsAgo.
			/// </summary>
			public string FiscalYearToDate { get; set; }
			public string FiscalLastYear { get; set; }
			public string FiscalTwoYearsAgo { get; set; }
			public string FiscalThreeYearsAgo { get; set; }
			public string FiscalFourYearsAgo { get; set; }
			public string FiscalFiveYearsAgo { get; set; }
			public string FiscalSixYearsAgo { get; set; }
			public string FiscalSevenYearsAgo { get; set; }
			public string FiscalEightYearsAgo { get; set; }
			public string FiscalNineYearsAgo { get; set; }
			/// <summary>
			/// ActualAddress holds the whole Address object, while Address1 through CountryCode
			/// hold the same kind of data as flat strings.
			/// </summary>
			public Address ActualAddress { get; set; }
			public System.Collections.Generic.List<MetaDataGroupItem.Full> MetaDataGroupItems { get; set; }
			public string Address1 { get; set; }
			public string Address2 { get; set; }
			public string City { get; set; }
			public string Region { get; set; }
			public string PostalCode { get; set; }
			public string CountryCode { get; set; }
			public string Firstname { get; set; }
			public string Lastname { get; set; }
			public string Greeting { get; set; }
			public string SalutationFirstname { get; set; }
			public string SalutationLastname { get; set; }
			public string FamilySalutation { get; set; }
			public Guid? DonationID { get; set; }
			public string Campaigns { get; set; }
			public string Funds { get; set; }
			public string Appeals { get; set; }
			/// <summary>
			/// NoteRecords holds Note.Full objects and Notes is a single string, so both forms of
			/// the notes can be carried at once.
			/// </summary>
			public System.Collections.Generic.List<Note.Full> NoteRecords { get; set; }
			public string Notes { get; set; }
			/// <summary>
			/// Members lists the other joins as DonorProfileJoin.Full records.
			/// CountMembersDoNotSolicit is a plain int, so it is zero unless something sets it.
			/// </summary>
			public System.Collections.Generic.List<DonorProfileJoin.Full> Members { get; set; }
			public int CountMembersDoNotSolicit { get; set; }
			#endregion
			#region Composite Fields
			/// <summary>
			///	The actual giving name of the donor profile.
			/// </summary>
			[IsRequired]
			[NiceName("Giving Name", "This is the formal name that refers to the people in this donor profile and should include the full legal name including last names. For example:<br /><br />John and Jane Sanchez<br />Bob Stein and Sue Weiss<br />The Alexander Family<br />Acme, Inc.")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(255)]
			[NewValue("")]
			public virtual string CalculatedGivingName { get; set; }
			/// <summary>
			///	The actual giving greeting of the donor profile.
			/// </summary>
			[NiceName("Donor Profile Greeting", "This is the greeting that might traditionally appear after <strong>Dear</strong> in a letter such as:<br /><br />Dear <strong>John and Jane</strong>,<br />Thank you for your generous donation.")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(255)]
			[NewValue("")]
			public virtual string CalculatedGreeting { get; set; }
			/// <summary>
			///	The ID corresponding to the override address to use.
			/// </summary>
			[PicklistField(PicklistName = typeof(DonorProfileAddressesPickList), Mode = PicklistMode.Selectable, 
					FinderNewReturnPropertyName = "AddressID",
					FinderEditMapJSON = "{ \"OverrideAddressID\": \"AddressID\" }")]
			[NiceName("Mailing Address", "Only donor profile member Addresses are listed.  If you need to use an Address, it must belong to a member of this donor profile.")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Nullable<System.Guid> OverrideAddressID { get; set; }
			/// <summary>
			/// This follows the same pattern as the mailing address override. When a new email
			/// address is created from the finder, its EmailAddressID is returned, and in edit mode
			/// FinderEditMapJSON sends OverrideEmailAddressID as EmailAddressID.
			/// </summary>
			[PicklistField(PicklistName = typeof(DonorProfileEmailAddressesPickList), Mode = PicklistMode.Selectable,
					FinderNewReturnPropertyName = "EmailAddressID",
					FinderEditMapJSON = "{ \"OverrideEmailAddressID\": \"EmailAddressID\" }")]
			[NiceName("Email Address", "Only donor profile member Email Addresses are listed.  If you need to use an Email Address, it must belong to a member of this donor profile.")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Nullable<System.Guid> OverrideEmailAddressID { get; set; }
			/// <summary>
			/// The phone number override uses the same finder wiring: PhoneNumberID is returned for
			/// a new record, and OverridePhoneNumberID is mapped to PhoneNumberID when editing.
			/// </summary>
			[PicklistField(PicklistName = typeof(DonorProfilePhoneNumbersPickList), Mode = PicklistMode.Selectable,
					FinderNewReturnPropertyName = "PhoneNumberID",
					FinderEditMapJSON = "{ \"OverridePhoneNumberID\": \"PhoneNumberID\" }")]
			[NiceName("Phone Number", "Only donor profile member Phone Numbers are listed.  If you need to use a Phone Number, it must belong to a member of this donor profile.")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			public virtual System.Nullable<System.Guid> OverridePhoneNumberID { get; set; }

			/// <summary>
			///	Optional override for the actual giving name of this donor profile.
			/// </summary>
			[NiceName("Giving Name Override")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(255)]
			[NewValue("")]
			public virtual string GivingNameOverride { get; set; }
			/// <summary>
			///	Optional override for the greeting of this donor profile.
			/// </summary>
			[NiceName("Greeting Override")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[Searchable]
			[StringLength(255)]
			[NewValue("")]
			public virtual string GreetingOverride { get; set; }
			/// <summary>
			///	A flag that indicates if this donor profile should always make anonymous donations.
			/// </summary>
			[IsRequired]
			[NiceName("Donate Anonymously by Default?", "When this is checked, it means that when you create any NEW donations with this donor profile, those NEW donations will be marked as anonymous donations by default. Normally, new donations are not automatically marked as anonymous (you have to manually mark them) but by checking the 'Donate Anonymously by Default' for a profile, any FUTURE NEW donations made by that profile will automatically be marked as anonymous (though you can always override this for any individual donation). <strong>NOTE:</strong> This checkbox does not convert any PAST donations into anonymous donations. If you wish past donations to be marked as anonymous, you must go to those donations and manually mark them as such.")]
			[Sortable]
			[DataField]
			[DoNotEncode]
			[BoolDisplay("Yes", "No", "unknown")]
			[NewValue(false)]
			public virtual bool DonateAnonymously { get; set; }

			#endregion

			#endregion
		}
	}
}
