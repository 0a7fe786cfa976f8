/*
 * Defines two classes nested in AddressJoinView that link addresses to parent records of any
 * system class. ParentFinderView is used from an address: picking a parent builds a new join from
 * the request parameters, fills in the parent and address keys, and returns the result of saving
 * it. NiceView is a compact list of one parent's addresses whose rows are join-plus-address
 * composites loaded through SearchComposites. Its overridden hooks reshape the lists and layouts
 * that the base class passes in, adding a quick-add row, a set-default button and extra data
 * fields. Quick-add saves go through AddressView's save method, while join and composite objects
 * are created and updated through AddressJoin.App methods exposed as fixed delegate properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galsanex.Common.Admin;
using Galsanex.Common.Admin.Views;

using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;

using Galsanex.Common.Lib.Validation;
using Galsanex.Platform.Application.Data;

namespace Galsanex.Platform.Application.Views
{
    public partial class AddressJoinView
    {
        /// <summary>
        /// Finder used from an address. Picking a parent creates a join between that parent and the
        /// address.
        /// </summary>
        public class ParentFinderView : Views.ParentFinderView<AddressJoin, Address>
        {
            /// <summary>
            /// Receives the chosen parent's key and system class, while the parameters carry the
            /// key of the address the finder was opened from. The method returns whatever
            /// validation results the Update call produces.
            /// </summary>
            public override ValidationResultCollection OnSelect(Guid ParentID, int ParentSystemClassID, ParameterDictionary Parameters)
            {
                // The assignments that follow run after New, so their values take precedence over
                // any parent or address values that New may have set from the same parameters.
                var obj = AddressJoin.App.New(Parameters);
                obj.ParentID = ParentID;
                obj.ParentSystemClassID = ParentSystemClassID;
                // The address key comes from PrimaryKeyID and falls back to Guid.Empty when it is
                // absent.
                obj.AddressID = Parameters.GetValueOr<Guid>("PrimaryKeyID", Guid.Empty);
                // Saving happens here, after all three keys are set. With no PrimaryKeyID,
                // AddressID is Guid.Empty when Update runs.
                return AddressJoin.App.Update(obj);
            }

            public override List<Type> OperatingOnTypes
            {
                get
                {
                    // A new list is built on every read, and it holds only AddressJoin.
                    var types = new List<Type>();
                    types.Add(typeof(AddressJoin));
                    return types;
                }
            }

            /// <summary>
            /// Tells the pick-list creation base class which type to create. Here the type is the
            /// join, not the address.
            /// </summary>
            public class CreateByPickList : CreateByPickListBase
            {
                public override Type TargetType
                {
                    get { return typeof(AddressJoin); }
                }
            }
        }

        /// <summary>
        /// Compact list of a parent's addresses. Rows are composites, so this class repeats the
        /// join fields and the Address fields they bind to.
        /// </summary>
        public class NiceView : NiceOpenJoinCrudViewBase<
                AddressJoin, AddressJoin.Full, AddressJoin.App, tw_AddressJoin, Guid,
                Address, AddressJoin.Composite, Guid,
                AddressJoinView.NiceView>
        {
            /// <summary>
            /// Shared help text for both address salutation name fields. It is HTML and is shown as
            /// the fields' help.
            /// </summary>
            private const string SalutationNameHelp = "Address salutations are generated automatically by the system and comprised of two parts (the Address Salutation Firstname + the Address Salutation Lastname). Address salutations appear on mailing labels when addressing the adults living at that address.<br /><br />The system generates address salutations based on the following rules:<ol><li>First, the system looks at who <b>lives at the address</b>.</li><li>Of those residents, it then looks at who has an <b>active person record</b>.</li><li>Of those active residents, it next looks for any <b>guardians</b>.</li><li>If these <em>residing active guardians</em> <strong>share the same last name</strong>, then the Address Salutation Firstname becomes the first names of each of them (e.g., \"Mary and John\" or just \"Mary\" if Mary lives alone). The Address Salutation Lastname becomes simply the shared last name (e.g., \"Smith\"). Combining these two yields something like \"John and Mary Smith\" or \"Mary Smith\".</li><li>If the residing active guardians <strong>have different last names</strong>, then the Address Salutation Firstname becomes the first <em>and last names</em> of all but one of the guardians and just the first name of that final guardian (e.g., \"Mary Smith and Paul\" or \"Mary Smith, James Miller, and Paul\"). The Address Salutation Lastname becomes simply the final guardian's last name (e.g., \"Williams\"). Combining these two yields something like \"Mary Smith and Paul Williams\" or \"Mary Smith, James Miller, and Paul Williams\".</li><li>Note: If no guardians live at the address, then the system ignores the guardianship rule and assigns the salutation based on the last names of the <em>residing active people</em> following the same last name (i.e., same last name vs different last names) rules above.</li></ol>";

            /// <summary>
            /// The getter ignores the base value, so anything passed to the setter is stored on the
            /// base but never read back here. This property always reads "Address".
            /// </summary>
            public override string NiceQuickAddLabelText
            {
                get
                {
                    return "Address";
                }
                set
                {
                    base.NiceQuickAddLabelText = value;
                }
            }

            /// <summary>
            /// Opens the address editor, JoinConcernViewType, with EDITFORJOIN for the selected
            /// row.
            /// </summary>
            public override ViewLinkConfiguration EditThing
            {
                get
                {
                    // A new configuration object is built on each read. A caller can change the
                    // returned object without affecting later reads.
                    return new ViewLinkConfiguration
                    {
                        ViewName = JoinConcernViewType,
                        Command = "EDITFORJOIN",
                        Label = LabelConfiguration.IconAndQtip("tw-icon-edit", "Edit"),
                        Launch = LaunchConfiguration.Window,
                        Selection = SelectionConfiguration.IsRequired()
                    };
                }
            }

            /// <summary>
            /// Needs a selected row. The link is built in the browser from the row's AddressTitle,
            /// using an empty string when the title is missing.
            /// </summary>
            public ActionConfiguration MapIt
            {
                get
                {
                    // For example, an AddressTitle of "12 Main St" is encoded by
                    // encodeURIComponent to "12%20Main%20St", and the replace turns that into
                    // "12+Main+St" for the query.
                    return new ActionConfiguration
                    {
                        Command = "MAPIT",
                       Label = LabelConfiguration.IconAndQtip("tw-icon-map", "Map It!"),
                       Selection = SelectionConfiguration.IsRequired(),
                       LinkUrlTemplate = "http://maps.google.com/?q={[encodeURIComponent(values.AddressTitle || '').replace(/%20/g, '+')]}"
                    };
                }
            }

            /// <summary>
            /// The button appears on mouse-over and reacts to the row's Default value. This is why
            /// Default is added to the nice-list data fields.
            /// </summary>
            public override List<LayoutFieldConfiguration> AdjustNiceListItems(List<LayoutFieldConfiguration> Items)
            {
                // AddTo appends the button after the base items and returns the same list. The
                // Hide change applies when the row's Default is true, so the row that is already
                // the default shows no button.
                return Items.AddTo(
                    FieldConfiguration.Button("SetDefault").WithSize(SizeConfiguration.FlexValue(8)).WithCssClass("tw-nice-button btn-minier")
                        .WithHideShow(HideShowConfiguration.ShowOnFormMouseOver)
                        .WithLabel(LabelConfiguration.IconAndQtip("tw-icon-default", "Make this the default mailing address."))
                        .WithDataAwareness(
                        new DataAwareChangeConfiguration()
                        {
                            PropertyName = "Default",
                            Value = true,
                            Type = DataAwareChangeTypeEnum.Hide
                        })
                );
            }

            /// <summary>
            /// Expects at least two items, with a ContainerConfiguration at index 1. Otherwise the
            /// index is out of range or horizontal is null, and this throws. The container's items
            /// are replaced, not added to.
            /// </summary>
            public override List<LayoutFieldConfiguration> AdjustNewFormItems(List<LayoutFieldConfiguration> Fields)
            {
                var horizontal = Fields[1] as ContainerConfiguration;
                // Flex 8, 2 and 2 make 12 parts, so the type picker takes two thirds of the row
                // and each button takes one sixth.
                horizontal.Items = new List<LayoutFieldConfiguration>()
                {
                    FieldConfiguration.PicklistNoFinder("AddressTypeID").Flex(8),
                    FieldConfiguration.Button("Save").Flex(2).WithCssClass("tw-nice-button btn-minier"),
                    FieldConfiguration.QuickSetButton("ShowQuickAdd", "Off", LabelConfiguration.IconOnly("tw-icon-cancel")).Flex(2).WithCssClass("tw-nice-button btn-minier")
                };
                // The text area reuses the container's data awareness, so both show and hide
                // together. Enter fires Save, and Escape sets ShowQuickAdd to Off, just like the
                // cancel button.
                Fields.Add(FieldConfiguration.TextArea(UseInsteadOfFastString, "").WithSize(SizeConfiguration.Anchor95AndHeight(5)).WithDataAwareness(horizontal.DataAwareness).WithFireActionOnENTER("Save").WithOnESCDoQuickSet(new ParameterDictionary().AddTo("ShowQuickAdd", "Off")));
                // The list that was passed in is changed in place and returned. The caller's list
                // therefore holds the new text area and the replaced container items.
                return Fields;
            }

            public override List<string> AdjustNewFormDataFields(List<string> DataFields)
            {
                // Posts the chosen address type with the quick add.
                return DataFields.AddTo("AddressTypeID");
            }

            /// <summary>
            /// The base types are kept, and Person is appended to them.
            /// </summary>
            public override List<Type> SaveOperatingOnTypes
            {
                get
                {
                    // Person is added to the base types that this save operates on.
                    return base.SaveOperatingOnTypes.AddTo(typeof(Person));
                }
            }

            /// <summary>
            /// Requires the layout to be a FormConfiguration. With any other type, the as cast
            /// yields null and setting HideLabels throws.
            /// </summary>
            public override LayoutConfiguration AdjustNewForm(LayoutConfiguration layout)
            {
                var form = layout as FormConfiguration;
                form.HideLabels = true;
                // The same object that was passed in is returned, so hiding the labels also
                // affects the caller's layout.
                return form;
            }

            public override SizeConfiguration NiceListNewFormSize
            {
                get
                {
                    // Sets the size of the quick-add form shown inside the list. Its height is
                    // 100, compared with the 5 given to the text area inside it.
                    return SizeConfiguration.Anchor95AndHeight(100);
                }
            }

            /// <summary>
            /// Each AddTo returns the list, so the three calls chain onto the same list.
            /// AddressTypeID is the same field that AdjustNewFormDataFields posts with a quick add.
            /// </summary>
            public override List<string> AdjustNiceListDataFields(List<string> Datafields)
            {
                // AddressTypeTitle feeds the list template, and Default feeds the SetDefault
                // button's data awareness.
                return Datafields.AddTo("AddressTypeTitle").AddTo("Default").AddTo("AddressTypeID");
            }

            /// <summary>
            /// For example, a row titled "12 Main St" with type title "Home" renders the title,
            /// then the default item template, then a bold " (Home)". With an empty type title,
            /// only the first two parts appear.
            /// </summary>
            public override string NiceListTemplate
            {
                get
                {
                    // A row with an empty AddressTitle renders nothing. The type suffix appears
                    // only when a type title exists.
                    return "{{#notEmpty AddressTitle}}" +
                           "<div class=\"tw-nice-list-item\">" +
                           "{{AddressTitle}}" + TemplateLibrary.DefaultItemTemplateString +
                           "{{#notEmpty AddressTypeTitle}}<span style=\"font-weight: bold;font-size: 0.9em\">&nbsp;({{AddressTypeTitle}})</span>{{/notEmpty}}" +
                           "</div>" +
                           "{{/notEmpty}}";
                }
            }

            /// <summary>
            /// Uses SetDefaultFor, whereas the outer view uses MakeDefault. Both are looked up by
            /// name.
            /// </summary>
            public ActionConfiguration SetDefault
            {
                get
                {
                    // The SetDefault button added in AdjustNiceListItems refers to this action by
                    // name. Selection is required, so the action runs against the chosen row's
                    // join.
                    return new ActionConfiguration()
                    {
                        Command = "SETDEFAULT",
                        Label = LabelConfiguration.IconAndQtip("tw-icon-saveanddefaulttimes btn-minier", "Set as Default"),
                        Method = MethodConfiguration.MethodInvoke(typeof(AddressJoin.App), "SetDefaultFor"),
                        OperatingOnTypes = new List<Type>() { typeof(AddressJoin) },
                        CausesDataChange = true,
                        Selection = SelectionConfiguration.IsRequired()
                    };
                }
            }



			public override MethodConfiguration SaveNewMethodConfiguration
			{
				get
				{
					// Quick-add saves reuse AddressView's save method. A new AddressView is built
					// on every read.
					return new AddressView().SaveMethodConfiguration;
				}
			}

            /// <summary>
            /// Carries the same attributes as the outer view's AddressJoinID, so a new composite
            /// also gets a fresh Guid key that stays hidden and read-only.
            /// </summary>
            [PrimaryKey]
            [NewValue(NewValue.SpecialValue.NewGuid)]
            [IsRequired]
            [NiceName("Address Join")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Hidden]
            [Disabled]
            public virtual Guid AddressJoinID { get; set; }

            /// <summary>
            /// The finder's returned title is built from the Address1, City, Region and PostalCode
            /// placeholders, so those fields must exist on the address the finder returns.
            /// </summary>
            [PicklistField(PicklistName = typeof(Address.AddressPickList),
                Mode = PicklistMode.OpenTextSelect,
                JITDisplayPropertyName = "AddressTitle",
                FinderEditReturnTitlePropertyName = "{{Address1}} {{City}}, {{Region}} {{PostalCode}}",
                FinderNewReturnTitlePropertyName = "{{Address1}} {{City}}, {{Region}} {{PostalCode}}")]
            [ForeignKey(typeof(Address), null, "AddressTitle", "Address")]
            [IsRequired]
            [NiceName("Address")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid AddressID { get; set; }

            /// <summary>
            /// This is the property behind the type picker in the quick-add row, where it takes two
            /// thirds of the width. When no type is picked, it keeps the empty Guid it starts with.
            /// </summary>
            [NewValue(NewValue.SpecialValue.EmptyGuid)]
            [PicklistField(PicklistName = typeof(AddressType.AddressTypePickList), Mode = PicklistMode.OpenText)]
            [ForeignKey(typeof(AddressType), "Title", "AddressTypeTitle", "AddressType")]
            [NiceName("Address Type")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual Guid AddressTypeID { get; set; }

            /// <summary>
            /// Together with SendOfficialDocs below, this starts as true on new rows. The three
            /// labels cover true, false and an unknown value.
            /// </summary>
            [NiceName("Receive Mail")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(true)]
            public virtual bool ReceiveMail { get; set; }

            [NiceName("Send Official Docs")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(true)]
            public virtual bool SendOfficialDocs { get; set; }

            /// <summary>
            /// The SetDefault button's Hide rule reads this value, which is why it is added to the
            /// nice-list data fields.
            /// </summary>
            [NiceName("Default")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool Default { get; set; }

            [NiceName("Default Billing")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool DefaultBilling { get; set; }

            [NiceName("Default Shipping")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool DefaultShipping { get; set; }

            /// <summary>
            /// Created and Modified are both filled with the current time when a row is new. Both
            /// are disabled, so users cannot edit them on the form.
            /// </summary>
            [IsRequired]
            [NiceName("Created")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            public virtual DateTime Created { get; set; }

            /// <summary>
            /// Nullable, so a row can carry no creator. It has no NewValue attribute.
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
            [NewValue(NewValue.SpecialValue.Now)]
            [DatetimeDisplay(Display = DatetimeDisplayEnum.DateAndTime)]
            public virtual DateTime Modified { get; set; }

            /// <summary>
            /// Nullable and disabled, like CreatedBy. It has no NewValue attribute.
            /// </summary>
            [NiceName("Modified By")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Disabled]
            public virtual Guid? ModifiedBy { get; set; }

            /// <summary>
            /// These plain properties have no DataField attribute, unlike the fields around them.
            /// </summary>
            public string CountryName { get; set; }

            public AddressJoin AddressJoin { get; set; }

            public string AddressTitle { get; set; }

            public Guid? DuplicateAddressID { get; set; }

            public string SortString { get; set; }

            /// <summary>
            /// Firstname allows 100 characters, against 50 for Lastname.
            /// </summary>
            [NiceName("Address Salutation Firstname", SalutationNameHelp)]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual string SalutationFirstname { get; set; }

            /// <summary>
            /// Shares SalutationNameHelp with the Firstname field, so editing that constant changes
            /// the help shown for both.
            /// </summary>
            [NiceName("Address Salutation Lastname", SalutationNameHelp)]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [NewValue("")]
            public virtual string SalutationLastname { get; set; }

            /// <summary>
            /// Starts as an empty string on new rows rather than null, and is capped at 50
            /// characters.
            /// </summary>
            [NiceName("Address Family Salutation", "This is the formal family name generated automatically by the system that should appear on an address mailing label when referring to an entire family.<br /><br />The system generates this based on the following rules:<ol><li>First, the system looks at who <b>lives at the address</b>.</li><li>Of those residents, it then looks at who has an <b>active person record</b>.</li><li>Of those active residents, it next looks for any <b>guardians</b>.</li><li>If these <em>residing active guardians</em> share the same last name, then that becomes the family salutation (e.g., The Smith Family).</li><li>If they have different last names, then the family salutation is hyphenated (e.g., The Smith-Adams Family).</li><li>Note: If no guardians live at the address, then the system ignores the guardianship rule and assigns the salutation based on the last names of the <em>residing active people</em> following the same last name rules above.</li></ol>")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [NewValue("")]
            public virtual string FamilySalutation { get; set; }

            /// <summary>
            /// Capped at 100 characters, twice the limit of the family salutation, and starts as an
            /// empty string.
            /// </summary>
            [NiceName("Address Household Greeting", "This is the greeting the system generates automatically that might traditionally appear after <strong>Dear</strong> in a letter sent to an address of someone. It is generated from the first names of all <b>guardians</b> with <b>active person records</b> who are <b>marked to receive mail</b> at the address. If none of the residents are <em>guardians</em>, then the system ignores guardianship and generates this based on the remaining rules (i.e., <em>active person record</em> and <em>marked to receive mail</em>).<br /><br />For example:<br />Dear <strong>John and Jane</strong>,<br />Thank you for your attending the school open house last week.<br /><br />In this example, <b>John and Jane</b> is the generated greeting.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual string Greeting { get; set; }

            /// <summary>
            /// The override fields have no NewValue, unlike the generated fields above them.
            /// </summary>
            [NiceName("Address Salutation Firstname Override")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            public virtual string SalutationFirstnameOverride { get; set; }

            /// <summary>
            /// Both salutation overrides are capped at 50 characters, even though the generated
            /// Firstname allows 100.
            /// </summary>
            [NiceName("Address Salutation Lastname Override")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            public virtual string SalutationLastnameOverride { get; set; }

            /// <summary>
            /// Same 50-character limit as the generated FamilySalutation, and it starts with no
            /// NewValue.
            /// </summary>
            [NiceName("Address Family Salutation Override", "Use this field to override the default family salutation assigned by the system.<br /><br />The family salutation is the formal family name that should appear on an address mailing label when referring to an entire family. The following examples are all options:<br />The Alexander Family<br />John and Jane Sanchez<br />Bob Stein, Sue Weiss, and Family<br />The Stein-Weiss Family<br />etc.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(50)]
            public virtual string FamilySalutationOverride { get; set; }

            /// <summary>
            /// Capped at 100 characters, matching the generated Greeting it overrides.
            /// </summary>
            [NiceName("Address Household Greeting Override", "Use this field to override the default household greeting assigned by the system.<br /><br />The household greeting is the greeting that might traditionally appear after <strong>Dear</strong> in a letter sent to an address of someone:<br /><br />Dear <strong>John and Jane</strong>,<br />Thank you for your attending the school open house last week.<br /><br />In this example, <b>John and Jane</b> is the greeting.")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [Searchable]
            [StringLength(100)]
            public virtual string GreetingOverride { get; set; }

            /// <summary>
            /// Optional and starts empty. It has no SimilarityCheck, unlike the address lines
            /// below.
            /// </summary>
            [NiceName("Company")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            public virtual string Company { get; set; }

            /// <summary>
            /// Address1 and City are the only required address fields. Address1 is one of the five
            /// fields marked with SimilarityCheck, together with Address2, City, Region and
            /// PostalCode.
            /// </summary>
            [IsRequired]
            [NiceName("Address 1")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(100)]
            [Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Address1 { get; set; }

            /// <summary>
            /// Optional, but still part of the similarity check. It allows 50 characters, against
            /// 100 for Address1.
            /// </summary>
            [NiceName("Address 2")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string Address2 { get; set; }

            /// <summary>
            /// Required and starts as an empty string. A new row therefore needs a city before it
            /// passes the required check.
            /// </summary>
            [IsRequired]
            [NiceName("City")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string City { get; set; }

            /// <summary>
            /// The region pick list is keyed by the row's CountryCode through DynamicPropertyName.
            /// OpenText together with AllowNew accepts a region that is not on the list.
            /// </summary>
            [NiceName("Region / State")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [NewValue("")]
            [SimilarityCheck]
            [PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = "CountryCode", Mode = PicklistMode.OpenText)]
            public virtual string Region { get; set; }

            /// <summary>
            /// Stored as a string of up to 20 characters, so leading zeros and letters are kept as
            /// typed.
            /// </summary>
            [NiceName("Zip / Postal Code")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(20)]
            [Searchable]
            [NewValue("")]
            [SimilarityCheck]
            public virtual string PostalCode { get; set; }

            /// <summary>
            /// New rows default to "US" here, while the outer view's CountryCode reads the company
            /// setting instead.
            /// </summary>
            [NiceName("Country")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(10)]
            [Searchable]
            [NewValue("US")]
            [WorldCountryPickList]
            public virtual string CountryCode { get; set; }

            /// <summary>
            /// County starts empty and takes no part in the similarity check.
            /// </summary>
            [NiceName("County")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [StringLength(50)]
            [Searchable]
            [NewValue("")]
            public virtual string County { get; set; }

            /// <summary>
            /// Nullable, so an address can have no coordinates.
            /// </summary>
            [NiceName("Longitude")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual decimal? Longitude { get; set; }

            /// <summary>
            /// Nullable like Longitude, so a row can have one or both coordinates missing.
            /// </summary>
            [NiceName("Latitude")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            public virtual decimal? Latitude { get; set; }

            /// <summary>
            /// Starts false on new rows. It is stored next to the coordinates but does not depend
            /// on them in this class.
            /// </summary>
            [NiceName("Location Is Not Precise")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool LocationIsNotPrecise { get; set; }

            /// <summary>
            /// Starts false on new rows, like LocationIsNotPrecise.
            /// </summary>
            [NiceName("Do Not Publish")]
            [Sortable]
            [DataField]
            [DoNotEncode]
            [BoolDisplay("Yes", "No", "unknown")]
            [NewValue(false)]
            public virtual bool DoNotPublish { get; set; }

            public override StateConfiguration Grid
            {
                get
                {
                    // Address is added because the grid's rows are composites that include address
                    // fields, in addition to the join types the base grid already lists.
                    var s = base.Grid;
                    // Assumes base.Grid returns a non-null OperatingOnTypes list, then adds
                    // Address to it.
                    s.OperatingOnTypes.Add(typeof(Address));
                    return s;
                }
            }

            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    // An override takes priority. Otherwise SearchComposites is found by name and
                    // by its (Guid, QueryModifier) signature. Renaming it or changing its
                    // parameters makes GetMethod return null.
                    return OverrideGridMethodConfiguration ??
                           MethodConfiguration.MethodInvoke(typeof(AddressJoin.App).GetMethod("SearchComposites", new Type[] { typeof(Guid), typeof(QueryModifier) }));
                }
            }

            /// <summary>
            /// The setters on these overrides discard their values, so the getters always return
            /// these fixed types and texts.
            /// </summary>
            public override Type MainViewType
            {
                get { return typeof(AddressJoinView); }
                set { }
            }

            /// <summary>
            /// Also serves as the view that EditThing opens. Changing it therefore changes which
            /// editor the edit button launches.
            /// </summary>
            public override Type JoinConcernViewType
            {
                get { return typeof(AddressView); }
                set { }
            }

            public override string JoinConcernTitlePropertyName
            {
                // The same AddressTitle field feeds MapIt's link and the list template.
                get { return "AddressTitle"; }
                set { }
            }

            public override string QuickAddEmptyStringErrorMessage
            {
                get { return "Please provide an Address!"; }
                set { }
            }

            public override string QuickSaveMask
            {
                get { return "Saving Address"; }
                set { }
            }

            public override string AddLinkText
            {
                get { return "[+] Add Address..."; }
                set { }
            }

            /// <summary>
            /// New, Update, NewComposite and UpdateComposite on AddressJoin.App are bound here as
            /// delegates. Changing their signatures breaks compilation at this point.
            /// </summary>
            public override Func<Guid, int, AddressJoin> MethodForNewJoinObject
            {
                // The delegate's (Guid, int) shape matches a parent key and a system class ID, the
                // same pair that ParentFinderView sets on a new join.
                get { return Galsanex.Platform.Application.AddressJoin.App.New; }
                set { }
            }

            public override Func<AddressJoin, ValidationResultCollection> MethodForUpdateJoinObject
            {
                get { return Galsanex.Platform.Application.AddressJoin.App.Update; }
                set { }
            }

            /// <summary>
            /// The delegate takes a Guid, an int and a string and returns a Composite.
            /// AddressJoin.App.NewComposite must keep exactly that signature for this property to
            /// compile.
            /// </summary>
            public override Func<Guid, int, string, AddressJoin.Composite> MethodForNewComposite
            {
                get { return Galsanex.Platform.Application.AddressJoin.App.NewComposite; }
                set { }
            }

            public override Func<AddressJoin.Composite, ValidationResultCollection> MethodForUpdateComposite
            {
                get { return Galsanex.Platform.Application.AddressJoin.App.UpdateComposite; }
                set { }
            }
	    }
    }
}
