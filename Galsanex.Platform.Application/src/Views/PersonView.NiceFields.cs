/*
 * Declares the fields of PersonView's nested NiceView, built on NiceCrudViewBase over Person,
 * Person.Full, Person.App, the tw_Person row and a Guid key. The attributed properties carry
 * display names, sort and search flags, defaults for new records and length limits. These include
 * audit stamps, maiden name, the directory-hiding flag and a few titles. The long run of plain
 * properties holds derived text, default contact details, collections of related records, and
 * import and form details. The overrides at the end name Title as the title property, set the
 * quick-add and link texts, and take the grid label from the main view's grid form.
 */
using Galsanex.Common.Admin.Views;
using System;
using System.Collections.Generic;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;

using Tw = Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class PersonView : CrudViewBaseSimple<Person,Person.Full,Person.App,Tw.tw_Person,Guid>
    {
        public partial class NiceView : NiceCrudViewBase<Person,Person.Full,Person.App,Tw.tw_Person,Guid,PersonView.NiceView>
        {
            
            //main data fields
            [NiceName("Created By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? CreatedBy { get; set; }

           
            /// <summary>
            /// Required, and set to the current date and time on new records. It is shown as date
            /// plus time and is marked [Disabled], like the other audit fields.
            /// </summary>
            [IsRequired]
            [NiceName("Modified")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [DatetimeDisplay(Display=DatetimeDisplayEnum.DateTime)]
            [NewValue(NewValue.SpecialValue.DATETIME_NOW)]
            public virtual DateTime Modified { get; set; }

            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// Searchable text of at most 1000 characters. It starts as an empty string on new
            /// records.
            /// </summary>
            [NiceName("Maiden Name")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(1000)]
            [NewValue("")]
            public virtual string MaidenName { get; set; }

            /// <summary>
            /// Required flag that starts false on new records. BoolDisplay supplies the texts Yes,
            /// No and unknown.
            /// </summary>
            [IsRequired]
            [NiceName("Hide From Public Directories")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes","No","unknown")]
            [NewValue(false)]
            public virtual bool HideFromPublicDirectories { get; set; }

            /// <summary>
            /// Only the title text is declared here as a data field, with no matching ID property.
            /// </summary>
            [DataField]
            [NiceName("Heard About")]
            public string HeardAboutTitle { get; set; }

            [DataField]
            [NiceName("Custom Form")]
            public string MetaDataGroupTitle { get; set; }

            /// <summary>
            /// A data field without a display name.
            /// </summary>
            [DataField]
            public string PictureData { get; set; }

            /// <summary>
            /// From here on, properties have no [DataField], display, sort or default attributes
            /// unless one is written on them.
            /// </summary>
            public string Description { get; set; }

            public string Notes { get; set; }

            public string StartedOn { get; set; }

            public string ParentSystemClassTitle { get; set; }

            /// <summary>
            /// DonorProfileID and DonorProfileTitle form an ID and title pair, like OtherPersonID
            /// with SpouseSearchName.
            /// </summary>
            public Guid? DonorProfileID { get; set; }

            public string DonorProfileTitle { get; set; }

            public Guid? OtherPersonID { get; set; }

            public string SpouseSearchName { get; set; }

            public string SearchName { get; set; }

            public string UserName { get; set; }

            public bool Default { get; set; }

            public bool HideTags { get; set; }

            public bool HideRoles { get; set; }

            public string ClassTeacher { get; set; }

            public bool IsPortalPersonDisplay { get; set; }

            /// <summary>
            /// MappingAddress is paired with MappingAddressType, which is kept as text.
            /// </summary>
            public Address MappingAddress { get; set; }

            public string MappingAddressType { get; set; }

            // -- collections

            public List<PhoneNumberJoin.Composite> PhoneNumbers { get; set; }

            /// <summary>
            /// Each collection is typed by the related class's Composite or Full shape, for example
            /// AddressJoin.Composite for addresses and Donation.Full for donations.
            /// </summary>
            public List<AddressJoin.Composite> Addresses { get; set; }

            public List<TagJoin.Composite> Tags { get; set; }

            public List<EmailAddress.Full> EmailAddresses { get; set; }

            public List<ApplicationRoleType.Full> ApplicationRoles { get; set; }

            /// <summary>
            /// TagStringList and ApplicationRolesDescription are plain-text forms of the Tags and
            /// ApplicationRoles collections.
            /// </summary>
            public string TagStringList { get; set; }

            public string ApplicationRolesDescription { get; set; }

            /// <summary>
            /// A single summary object, unlike the lists around it.
            /// </summary>
            public ApplicationRoleType.App.PersonAppRoleSummary ApplicationRoleSummary { get; set; }

            public List<PersonJoin.Full> RelatedPeople { get; set; }

            public List<DonorProfileJoin.Full> DonorProfiles { get; set; }

            public List<Donation.Full> Donations { get; set; }

            public List<Invoice.Full> Invoices { get; set; }

            public List<Guardian.Full> Guardianship { get; set; }

            public List<MetaDataGroupItem.Full> MetaDataGroupItems { get; set; }

            public List<Employee.Full> Employees { get; set; }

            /// <summary>
            /// AllEmailAddressesWithType and AllEmailAddresses are string forms next to the
            /// EmailAddresses list.
            /// </summary>
            public string AllEmailAddressesWithType { get; set; }

            public string AllEmailAddresses { get; set; }

            public string Name { get; set; }

            public string Email { get; set; }

            public string LeftStatus { get; set; }

            public string LastEnrollment { get; set; }

            public string CurrentEnrollmentForDirectory { get; set; }

            public string AddressSalutation { get; set; }

            public string Greeting { get; set; }

            public string FamilySalutation { get; set; }

            public string SalutationFirstname { get; set; }

            public string SalutationLastname { get; set; }

            /// <summary>
            /// XmlIgnore keeps this property out of XmlSerializer output. The same applies to
            /// MetaDatas and SystemMetaDatas below.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore]
            public string BuildName { get; set; }

            public string CurrentProgramTitle { get; set; }

            public string CurrentlyEnrolledProgram { get; set; }

            [System.Xml.Serialization.XmlIgnore]
            public ParameterDictionary MetaDatas { get; set; }

            [System.Xml.Serialization.XmlIgnore]
            public ParameterDictionary SystemMetaDatas { get; set; }

            /// <summary>
            /// The default address is held four ways: as an object, as an ID, as title text and as
            /// type title. The default email address and phone number repeat the same pattern.
            /// </summary>
            public Address DefaultAddress { get; set; }

            public string DefaultAddressTitle { get; set; }

            public string DefaultAddressTypeTitle { get; set; }
            
            public Guid? DefaultAddressID { get; set; } 

            public EmailAddress DefaultEmailAddress { get; set; }

            public Guid? DefaultEmailAddressID { get; set; }

            public string DefaultEmailAddressTitle { get; set; }

            public string DefaultEmailAddressTypeTitle { get; set; }

            public PhoneNumber DefaultPhoneNumber { get; set; }
            
            public Guid? DefaultPhoneNumberID { get; set; }

            public string DefaultPhoneNumberTitle { get; set; }

            public string DefaultPhoneNumberTypeTitle { get; set; }

            public string StudentIdentification { get; set; }

            public Guid? StudentID { get; set; }

            public int Confidence { get; set; }

            public string MetaDataList { get; set; }

            /// <summary>
            /// Flat address and phone fields kept apart from the Addresses and PhoneNumbers
            /// collections.
            /// </summary>
            public string AddressLine1 { get; set; }

            public string AddressLine2 { get; set; }

            public string City { get; set; }

            public string Region { get; set; }

            public string PostalCode { get; set; }

            public string CountryCode { get; set; }

            public string CellPhoneNumber { get; set; }

            public string WorkPhoneNumber { get; set; }

            public string HomePhoneNumber { get; set; }

            public string ImportLogMaps { get; set; }

            /// <summary>
            /// MultiPartFormRequestID, CompletedOn and the titles after it belong to the multi-part
            /// form fields. MultiPartFormInstanceID and MultiPartFormTitle follow below.
            /// </summary>
            public Guid? MultiPartFormRequestID { get; set; }

            public string CompletedOn { get; set; }

            public string PublicDisplayTitle { get; set; }
            public string ResponsiblePersonTitle { get; set; }

            public Guid? MultiPartFormInstanceID { get; set; }

            public string MultiPartFormTitle { get; set; }

            /// <summary>
            /// Nullable, so that no value stays distinct from false.
            /// </summary>
            public bool? HasInvoice { get; set; }

            public bool? PaidInFull { get; set; }

            public Guid? ExtendedCareParticipantID { get; set; }
            public string AllEnrollmentsForDirectory { get; set; }

            public string CurrentDonorRole { get; set; }

            public string CurrentDonorSubRole { get; set; }

            public bool HasDeceasedRelative { get; set; } 
            /// <summary>
            /// A non-nullable Guid, so it holds Guid.Empty when unset, unlike the nullable IDs
            /// above.
            /// </summary>
            public Guid GuardianOfPersonID { get; set; }

            public List <HealthInfo.Full> HealthInfos { get; set; }

            public string QuickViewType { get; set; } 

            public string CommandForAction { get; set; }

            public string ViewName { get; set; }

            public bool IsPublic { get; set; }

            public bool ShowReadOnlyMetaData { get; set; }

            public bool HasSavedPDFFile { get; set; }

            /// <summary>
            /// Each read creates a new Person and returns its GetSystemClassId. The empty setter
            /// throws away any assigned value, so this data field cannot be changed through the
            /// view.
            /// </summary>
            [DataField]
            public int SystemClassID
            {
                get
                {
                    var person = new Person();

                    return person.GetSystemClassId();
                }
                set
                {

                }
            }


            /// <summary>
            /// Both fast-string mapping and the title point at the Title property.
            /// </summary>
            public override string FastStringMapsToPropertyName
            {
                get { return "Title"; }
            }

            public override string TitlePropertyName
            {
                get
                {
                    return "Title";
                }
            }

            public override string QuickAddEmptyStringErrorMessage
            {
                get { return "Please provide a title."; }
            }

            public override string QuickSaveMask
            {
                get { return "Saving..."; }
            }

            public override string AddLinkText
            {
                get { return "[+] Add new Person"; }
            }

            /// <summary>
            /// Links this NiceView back to PersonView.
            /// </summary>
            public override Type MainViewType
            {
                get { return typeof(PersonView); }
            }

            /// <summary>
            /// Nothing is stored here. Each read goes through MainViewObject to its GridForm, so
            /// changes to the grid label belong in that form.
            /// </summary>
            public override LabelConfiguration GridLabel
            {
                get
                {
                    return MainViewObject.GridForm.Label;
                }
            }
        }
    }

}
