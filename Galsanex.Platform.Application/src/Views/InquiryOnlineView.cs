/*
 * Declares a public online inquiry form: its properties carry the student, first contact and
 * optional second guardian fields, and their attributes give labels, required flags and picklists.
 * The NEW state loads a record through InquiryOnline.GetNew and shows the ONLINEINQUIRYFORM
 * layout. The SUBMIT action saves through InquiryOnline.SaveNew and then switches to the SUCCESS
 * state. That state looks up the success text for the inquiry template and shows it in the
 * SUCCESSFORM layout, whose button names the entry state again. Several getters read
 * ClientSettings each time they run, so a changed setting shows the next time a layout or template
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Galsanex.Platform.Application;
using Galsanex.Platform.Application.Data;
using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using System.Diagnostics.Contracts;

namespace Galsanex.Platform.Application.Views
{
	/// <summary>
	/// States, actions and layouts are linked by matching strings (Command, LayoutCommand,
	/// OnSuccessChangeToCommand, button property names), so renaming one of them means changing
	/// every place that uses it.
	/// </summary>
	[PublicView]
	public class InquiryOnlineView : ViewConfiguration
	{
		/// <summary>
		/// Paired with ParentID by WithMap on the metadata subview in the Additional Information
		/// field set.
		/// </summary>
		[DataField]
		public Guid InquiryID { get; set; }

		/// <summary>
		/// Read by the Success state to find the success text, and listed in the DataFields of both
		/// layouts.
		/// </summary>
		[DataField]
		public Guid InquiryTemplateID { get; set; }

		[DataField]
		[NiceName("First Name")]
		[IsRequired]
		public string Firstname { get; set; }

		[DataField]
		[IsRequired]
		[NiceName("Last Name")]
		public string Lastname { get; set; }

		/// <summary>
		/// Target of the MetaDataGroupDynamicForm subview through WithPropertyName.
		/// </summary>
		[DataField]
		public ParameterDictionary MetaDatas { get; set; }

		/// <summary>
		/// The student's gender, drawn on the form as a radio group built from GenderPickList items
		/// rather than as a picklist.
		/// </summary>
		[DataField]
		[PicklistField(typeof(GenderPickList), Mode = PicklistMode.Values)]
		[NiceName("Gender")]
		public string Gender { get; set; }

		/// <summary>
		/// The first contact's gender; RelativeTypeID names it as its DynamicPropertyName.
		/// </summary>
		[DataField]
		[PicklistField(typeof(GenderPickList), Mode = PicklistMode.Values)]
		[NiceName("Gender")]
		public string PersonGender { get; set; }

		/// <summary>
		/// Has no IsRequired attribute; the form makes it required only when
		/// OnlineInquiryRequireDateOfBirth is true, through WithRequired.
		/// </summary>
		[DataField]
		[NiceName("Date of Birth")]
		public DateTime? DateOfBirth { get; set; }

		/// <summary>
		/// Required, and AllowNew is false, so the value must come from ProgramNoParentPickList.
		/// </summary>
		[DataField]
		[IsRequired]
		[PicklistField(typeof(ProgramNoParentPickList), AllowNew = false, EmptyText = "Inquiring for..", ListWidth = 200)]
		[NiceName("What program are you inquiring about?")]
		public Guid InquiryFor { get; set; }

		/// <summary>
		/// Nullable, so the form can be sent without a term chosen.
		/// </summary>
		[DataField]
		[PicklistField(typeof(FutureSuperTermsPickList), Mode = PicklistMode.DisplayOnly)]
		[DoNotEncode]
		[NiceName("Desired enrollment term or school year")]
		public Guid? SuperTermID { get; set; }

		/// <summary>
		/// First-contact fields; they fill the Contact Information field set.
		/// </summary>
		[DataField]
		[NiceName("First Name")]
		[IsRequired]
		public string PersonFirstname { get; set; }

		[DataField]
		[NiceName("Last Name")]
		[IsRequired]
		public string PersonLastname { get; set; }

		[DataField]
		[NiceName("Address Line 1")]
		public string Address1 { get; set; }

		[DataField]
		[NiceName("Address Line 2")]
		public string Address2 { get; set; }

		[DataField]
		[NiceName("City")]
		public string City { get; set; }

		/// <summary>
		/// The region list takes its key from the property named in DynamicPropertyName, here
		/// CountryCode.
		/// </summary>
		[DataField]
		[PicklistField(typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.DisplayOnly)]
		[NiceName("State")]
		public string Region { get; set; }

		[DataField]
		[PicklistField(typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.DisplayOnly)]
		[NiceName("State")]
		public string OtherRegion { get; set; }

		[DataField]
		[WorldCountryPickList]
		[DoNotEncode]
		[NiceName("Country")]
		public virtual string CountryCode
		{
			// Falls back to "US" when the company country setting is null or empty; a setting of
			// "CA" returns "CA" and an empty setting returns "US".
			get
			{
				var companyCountry = ClientSettings.CompanyCountry.GetValue();
				return string.IsNullOrEmpty(companyCountry)
					? "US"
					: companyCountry;
			}
			// Assigned values are not stored, so every read goes back to the setting.
			set
			{
			}
		}

		/// <summary>
		/// Shares the City/Region row, where flex sizes 6, 6 and 2 give the postal code one seventh
		/// of the width.
		/// </summary>
		[DataField]
		[NiceName("Zip Code")]
		public string PostalCode { get; set; }

		/// <summary>
		/// The relation list is keyed by PersonGender, and AllowBlank is false, so a relationship
		/// must be picked.
		/// </summary>
		[DataField]
		[PicklistField(typeof(PublicRelativeTypePickList), DynamicPropertyName = "PersonGender", IgnoreOnRefresh = "Gender,PersonGender", Mode = PicklistMode.DisplayOnly, AllowNew = false, AllowBlank = false, EmptyText = "Select relationship..")]
		[NiceName("Relation to Student")]
		[IsRequired]
		public Guid RelativeTypeID { get; set; }

		[DataField]
		[NiceName("Email Address")]
		public string EmailAddress { get; set; }

		[DataField]
		[NiceName("Phone Number")]
		public string PhoneNumber { get; set; }

		// Data fields for Guardian two

		[DataField]
		[PicklistField(typeof(GenderPickList), Mode = PicklistMode.Values)]
		[NiceName("Gender")]
		public string OtherPersonGender { get; set; }

		/// <summary>
		/// Second-guardian fields, shown only in the collapsible field set that carries the "2ND"
		/// token.
		/// </summary>
		[DataField]
		[NiceName("First Name")]
		[IsRequired]
		public string OtherPersonFirstname { get; set; }

		[DataField]
		[NiceName("Last Name")]
		[IsRequired]
		public string OtherPersonLastname { get; set; }

		[DataField]
		[NiceName("Address Line 1")]
		public string OtherAddress1 { get; set; }

		[DataField]
		[NiceName("Address Line 2")]
		public string OtherAddress2 { get; set; }

		[DataField]
		[NiceName("City")]
		public string OtherCity { get; set; }

		[DataField]
		[WorldCountryPickList]
		[DoNotEncode]
		[NiceName("Country")]
		public virtual string OtherCountryCode
		{
			// Same rule as CountryCode: the company country, or "US" when that setting is null or
			// empty.
			get
			{
				var companyCountry = ClientSettings.CompanyCountry.GetValue();
				return string.IsNullOrEmpty(companyCountry)
					? "US"
					: companyCountry;
			}
			// Like CountryCode's setter, it stores nothing.
			set
			{
			}
		}
			
		[DataField]
		[NiceName("Zip Code")]
		public string OtherPostalCode { get; set; }

		/// <summary>
		/// Keyed by OtherPersonGender, so the second guardian's relation list follows that
		/// guardian's own gender choice.
		/// </summary>
		[DataField]
		[PicklistField(typeof(PublicRelativeTypePickList), DynamicPropertyName = "OtherPersonGender", IgnoreOnRefresh = "Gender,PersonGender", Mode = PicklistMode.DisplayOnly, AllowNew = false, AllowBlank = false, EmptyText = "Select relationship..")]
		[NiceName("Relation to Student")]
		[IsRequired]
		public Guid OtherRelativeTypeID { get; set; }

		[DataField]
		[NiceName("Email Address")]
		public string OtherEmailAddress { get; set; }

		[DataField]
		[NiceName("Phone Number")]
		public string OtherPhoneNumber { get; set; }

		/// <summary>
		/// PersonID, AddressID and PhoneNumberID are listed in the form's DataFields but have no
		/// visible field.
		/// </summary>
		[DataField]
		public Guid? PersonID { get; set; }

		[DataField]
		public Guid? AddressID { get; set; }

		[DataField]
		public Guid? PhoneNumberID { get; set; }

		/// <summary>
		/// Listed in DataFields with no visible field, like the ids above.
		/// </summary>
		[DataField]
		public string InquiryType { get; set; }

		/// <summary>
		/// Filled by the Success state from the success template's text and drawn by the template
		/// field in SuccessForm; it carries DoNotEncode.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string SuccessTemplate { get; set; }

		/// <summary>
		/// Drawn as the first item of the inquiry form, above the student field set.
		/// </summary>
		[DataField]
		[DoNotEncode]
		public string IntroductionTemplate { get; set; }

		[DataField]
		[PublicHeardAboutPickList]
		[NiceName("How did you hear about us?")]
		public Guid? HeardAboutID { get; set; }

		[DataField]
		[NiceName("If you heard about us some other way, please list it here")]
		public string HeardAboutOther { get; set; }

		/// <summary>
		/// When true, dataAwareSecondary hides the second guardian's country, address, city, region
		/// and postal code fields.
		/// </summary>
		[DataField]
		[NiceName("Use Same Address as other Contact")]
		public bool UseAddressForOther { get; set; }

		/// <summary>
		/// When true, OtherPhoneNumber is hidden through its own data-aware rule.
		/// </summary>
		[DataField]
		[NiceName("Use Same Phone Number as Other Contact")]
		public bool UsePhoneNumberForOther { get; set; }

		/// <summary>
		/// Rebuilt on every read and placed in both contact field sets, so both show the same
		/// address rule.
		/// </summary>
		[TemplateField]
		public string EmailOrAddressTemplate
		{
			get
			{
				// Picks one of two fixed sentences from OnlineInquiryRequireAddress, so the markup
				// below only ever holds literal text.
				var rquiredText = ClientSettings.OnlineInquiryRequireAddress.GetValue()
					? "Address is REQUIRED."
					: "Address is optional.";

				// The text is inserted into the x-form-item div.
				return string.Format("<div class=\"x-form-item\"><b>Please provide an email address or phone number.  {0}</b></div>", rquiredText);
			}
		}

		/// <summary>
		/// A new configuration is built on every read; its LayoutCommand matches OnlineInquiryForm,
		/// and SuccessForm's button names this property to start a new inquiry.
		/// </summary>
		public StateConfiguration OnlineInquiry => new StateConfiguration
		{
			Command = "NEW",
			Mask = "Loading",
			Launch = LaunchConfiguration.Inline,
			LayoutCommand = "ONLINEINQUIRYFORM",
			Method = MethodConfiguration.MethodInvoke(typeof(InquiryOnline), nameof(InquiryOnline.GetNew)),
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			OriginCode = "PUBLIC"
		};

		/// <summary>
		/// Its Command "SUCCESS" is the value SubmitOnlineForm switches to after a save succeeds,
		/// and its LayoutCommand matches SuccessForm.
		/// </summary>
		public StateConfiguration Success => new StateConfiguration
		{
			Command = "SUCCESS",
			LayoutCommand = "SUCCESSFORM",
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			Launch = LaunchConfiguration.Inline,
			Method = MethodConfiguration.LambdaMethod(p =>
			{
				// With no template id, the lookups are skipped and SuccessTemplate keeps whatever
				// the incoming values already hold.
				var templateId = p.GetValueOr<Guid?>("InquiryTemplateID");

				if (templateId.HasValue)
				{
					var template = InquiryTemplate.App.Get(templateId.Value);

					// Each lookup is null-checked; a missing template or one with no
					// SuccessTemplateID leaves p unchanged.
					if (template?.SuccessTemplateID != null)
					{
						var template2 = Template.App.Get(template.SuccessTemplateID.Value);

						if (template2 != null)
						{
							// Written into p before ApplyDictionary so that the new record
							// receives the text.
							p["SuccessTemplate"] = template2.TemplateText;
						}
					}
				}

				// The record is built from the posted values rather than loaded, so it holds only
				// what p contains.
				var target = new InquiryOnline();

				// Must run after SuccessTemplate is set above; swapping these steps would drop the
				// success text.
				target.ApplyDictionary(p);

				return target;
			})
		};

		/// <summary>
		/// The method is invoked with the form's values applied; on success it switches to the
		/// SUCCESS state and resets the dirty flag.
		/// </summary>
		public ActionConfiguration SubmitOnlineForm => new ActionConfiguration
		{
			Command = "SUBMIT",
			Label = LabelConfiguration.TextOnly("Submit Inquiry"),
			Method = MethodConfiguration.MethodInvokeWithSimpleApply(typeof(InquiryOnline), nameof(InquiryOnline.SaveNew)),
			Mask = "Saving your inquiry...",
			Selection = SelectionConfiguration.IsRequiredAndAutoSelectFirst(),
			OnSuccessChangeToCommand = "SUCCESS",
			ResetDirty = true,
			CausesDataChange = true,
		};

		/// <summary>
		/// Carries only InquiryTemplateID and SuccessTemplate, and so depends on the Success state
		/// to fill the text.
		/// </summary>
		public LayoutConfiguration SuccessForm => new FormConfiguration
		{
			LayoutCommand = "SUCCESSFORM",
			Unstyled = true,
			Size = SizeConfiguration.WidthValue(500),
			NoBreadcrumbs = true,
			CssClass = "tw-inquiry-online-success-template-container",
			DataFields = new List<string>
			{
				"InquiryTemplateID",
				"SuccessTemplate"
			},
			Items = new List<LayoutFieldConfiguration>
			{
				FieldConfiguration.TemplateField("SuccessTemplate", true).WithCssClass("tw-inquiry-online-success-template"),
				FieldConfiguration.Button("OnlineInquiry", "Submit Another Inquiry").WithCssClass("btn-primary")
			}
		};

		/// <summary>
		/// The layout for the NEW state; its LayoutCommand matches OnlineInquiry.
		/// </summary>
		public LayoutConfiguration OnlineInquiryForm
		{
			// Rebuilt on every read, so the date-of-birth and two-guardian settings take effect
			// the next time the layout is requested.
			get
			{
				// This one rule is shared by every second-guardian address field. Those fields
				// appear only while UseAddressForOther is false and stay hidden when it is true.
				var dataAwareSecondary = new DataAwareChangeConfiguration
				{
					PropertyName = "UseAddressForOther",
					Type = DataAwareChangeTypeEnum.AppearsIfEqual,
					Value = false
				};


				// DataFields names the values the form carries, including hidden ids, and
				// FocusPropertyName puts the cursor on the student's first name.
				var form = new FormConfiguration
				{
					LayoutCommand = "ONLINEINQUIRYFORM",
					Size = SizeConfiguration.WidthValue(500),
					Unstyled = true,
					NoBreadcrumbs = true,
					DataFields = new List<string>
					{
						"InquiryTemplateID",
						"InquiryType",
						"InquiryID",
						"TemplateID",
						"InquiryFor",
						"SuperTermID",
						"Firstname",
						"Lastname",
						"Gender",
						"DateOfBirth",
						"RelativeTypeID",
						"PersonFirstname",
						"PersonLastname",
						"PersonGender",
						"Address1",
						"Address2",
						"City",
						"Region",
						"PostalCode",
						"CountryCode",
						"MetaDatas",
						"EmailAddress",
						"PhoneNumber",
						"PersonID",
						"AddressID",
						"PhoneNumberID",
						"MetaDatas",
						"PersonGender",
						"HeardAboutID",
						"HeardAboutOther",
						"IntroductionTemplate",
						"OtherPersonFirstname",
						"OtherPersonLastname",
						"OtherPersonGender",
						"OtherAddress1",
						"OtherAddress2",
						"OtherCity",
						"OtherRegion",
						"OtherPostalCode",
						"OtherCountryCode",
						"OtherEmailAddress",
						"OtherPhoneNumber",
						"UseAddressForOther",
						"UsePhoneNumberForOther"
					},
					FocusPropertyName = nameof(Firstname),
					Items = new List<LayoutFieldConfiguration>
					{
						FieldConfiguration.TemplateField("IntroductionTemplate", true),
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Student Information"),
							LabelWidth = 100,
							Items = new List<LayoutFieldConfiguration>
							{
								ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.Auto(nameof(Firstname)),
									FieldConfiguration.Auto(nameof(Lastname)),
								}).WithLabelWidth(70),
								ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.RadioGroup(nameof(Gender), null, new RadioGroupConfiguration
									{
										Items = new GenderPickList().GetItems(null)
									}),
									FieldConfiguration.Auto(nameof(DateOfBirth)).WithRequired(ClientSettings.OnlineInquiryRequireDateOfBirth.GetValue())
								}).WithLabelWidth(70),
								ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(100), new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.Auto(nameof(InquiryFor)),
									FieldConfiguration.Auto(nameof(SuperTermID)),
								}),
								new Fast.Horizontal(new Fast.Fields.Horizontal
								{
									FieldConfiguration.Auto(nameof(HeardAboutID)),
									FieldConfiguration.Auto(nameof(HeardAboutOther)),
								})
							}
						},
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Additional Information about the Inquiry"),
							Items = new List<LayoutFieldConfiguration>
							{
								SubviewConfiguration.Simple(null, typeof(MetaDataGroupDynamicForm), "GRID")
									.WithMap(new[] { "InquiryID", "ParentID"})
									.WithPropertyName(nameof(MetaDatas))
									.WithSize(SizeConfiguration.AnchorValue(100)),
							}
						},
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Contact Information"),
							Collapsible = false,
							LabelWidth = 100,
							Items = new List<LayoutFieldConfiguration>
							{
								ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.Auto(nameof(PersonFirstname)),
									FieldConfiguration.Auto(nameof(PersonLastname)),
								}).WithLabelWidth(70),
								ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.RadioGroup(nameof(PersonGender), null, new RadioGroupConfiguration
									{
										Items = new GenderPickList().GetItems(null)
									}),
									FieldConfiguration.Auto(nameof(RelativeTypeID))
								}).WithLabelWidth(70),
								FieldConfiguration.TemplateField(nameof(EmailOrAddressTemplate)),
								FieldConfiguration.Auto(nameof(EmailAddress)),
								FieldConfiguration.Auto(nameof(PhoneNumber)),
								FieldConfiguration.Auto(nameof(CountryCode)),
								FieldConfiguration.Auto(nameof(Address1)),
								FieldConfiguration.Auto(nameof(Address2)),
								ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(95), new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.Auto(nameof(City)).WithSize(SizeConfiguration.FlexValue(6)),
									FieldConfiguration.Auto(nameof(Region)).WithSize(SizeConfiguration.FlexValue(6)),
									FieldConfiguration.Auto(nameof(PostalCode)).WithSize(SizeConfiguration.FlexValue(2))
								}).WithLabelWidth(60)
							}
						},
						new FieldSetConfiguration
						{
							Label = LabelConfiguration.TextOnly("Add Another Guardian's Contact Information"),
							Collapsible = true,
							Collapsed = true,
							LabelWidth = 100,
							InjectionToken = "2ND",
							Items = new List<LayoutFieldConfiguration>
							{
								ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.Auto(nameof(OtherPersonFirstname)),
									FieldConfiguration.Auto(nameof(OtherPersonLastname)),
								}).WithLabelWidth(70),
								ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.RadioGroup(nameof(OtherPersonGender), null, new RadioGroupConfiguration
									{
										Items = new GenderPickList().GetItems(null)
									}),
									FieldConfiguration.Auto(nameof(OtherRelativeTypeID))
								}).WithLabelWidth(70),
								FieldConfiguration.TemplateField(nameof(EmailOrAddressTemplate)),
								FieldConfiguration.Auto(nameof(OtherEmailAddress)),
								FieldConfiguration.CheckBox(nameof(UsePhoneNumberForOther)),
								FieldConfiguration.Auto(nameof(OtherPhoneNumber))
									.WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(UsePhoneNumberForOther), Type = DataAwareChangeTypeEnum.AppearsIfEqual, Value = false }),
								FieldConfiguration.CheckBox(nameof(UseAddressForOther)),
								FieldConfiguration.Auto(nameof(OtherCountryCode)).WithDataAwareness(dataAwareSecondary),
								FieldConfiguration.Auto(nameof(OtherAddress1)).WithDataAwareness(dataAwareSecondary),
								FieldConfiguration.Auto(nameof(OtherAddress2)).WithDataAwareness(dataAwareSecondary),
								ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(95), new List<LayoutFieldConfiguration>
								{
									FieldConfiguration.Auto(nameof(OtherCity)).WithSize(SizeConfiguration.FlexValue(6)).WithDataAwareness(dataAwareSecondary),
									FieldConfiguration.Auto(nameof(OtherRegion)).WithSize(SizeConfiguration.FlexValue(6)).WithDataAwareness(dataAwareSecondary),
									FieldConfiguration.Auto(nameof(OtherPostalCode)).WithSize(SizeConfiguration.FlexValue(2)).WithDataAwareness(dataAwareSecondary)
								}).WithLabelWidth(60)
							}
						},
						ContainerConfiguration.Horizontal(SizeConfiguration.AnchorValue(99), new List<LayoutFieldConfiguration>
						{
							FieldConfiguration.Button(nameof(SubmitOnlineForm)).WithLabel(LabelConfiguration.TextAndIcon("Submit Inquiry", "tw-icon-save"))
						}).WithCssClass("tw-submit-inquiry-button-wrapper")
					}
				};




				// When the two-guardian setting is off, every item whose InjectionToken is "2ND"
				// is removed; only the second-guardian field set carries that token.
				if (!ClientSettings.PublicInquiryShowTwoGuardians.GetValue())
				{
					form.Items = form.Items.RemoveBy(x => x.InjectionToken == "2ND");
				}
				// Returns the form with its sections in the order built above: introduction,
				// student, additional information, contact, optional second guardian, then the
				// submit button.
				return form;
			}
		}
	}
}
