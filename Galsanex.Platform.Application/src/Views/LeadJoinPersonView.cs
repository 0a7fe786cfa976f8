/*
 * Configures an admin create/read/update/delete view over join rows that link a lead to a person
 * with a relative type, communication and guardian flags, and audit fields. Each command is a
 * state property whose Command and LayoutCommand strings pair it with a layout property that
 * carries the same LayoutCommand. The for-relative-type, for-person and for-lead variants pass the
 * base Grid, GridForm, New, NewForm and Delete configurations through RunAdjustment, then rename
 * commands, toolbar items and context-menu entries to their own members by nameof. The nested
 * NiceView adds an inline related-people list and a quick-add form that starts from a generated
 * mother/father pair. Impersonation puts a cache entry under a new Guid key and returns that key,
 * which the follow-up form places in a portal link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Galsanex.Platform.Application.Data;
using Galsanex.Common.Lib;
using Galsanex.Common.Lib.Application;
using Galsanex.Common.Lib.Linq;
using Galsanex.Common.Admin.Views;
using static Galsanex.Common.Admin.Views.Fast;

namespace Galsanex.Platform.Application.Views
{
    /// <summary>
    /// The generic arguments bind the view to the join entity, its Full and App types, the
    /// tw_LeadJoinPerson table type and a Guid key. Members marked DataField are the values that
    /// move between forms and rows. Most configuration getters build a new object on each read, so
    /// derived members such as ManagedEditForm can change what they receive without touching the
    /// source property.
    /// </summary>
    public class LeadJoinPersonView : CrudViewBaseSimple<LeadJoinPerson, LeadJoinPerson.Full, LeadJoinPerson.App, tw_LeadJoinPerson, System.Guid>
    {
        #region Nested Classes

        /// <summary>
        /// Inherits every field and command of the outer view and adds the quick-add inputs, the
        /// inline list layout and a compact edit link. A member redeclared here hides the outer
        /// member of the same name inside NiceView.
        /// </summary>
        public class NiceView : LeadJoinPersonView
        { 
            /// <summary>
            /// The getter always returns "New" and the setter discards the value, so every
            /// quick-add row opens on the New Person option. Whatever the form submits for this
            /// field is not kept on the object.
            /// </summary>
            [DataField]
            public string PersonChoice { get { return "New"; } set { } }

            /// <summary>
            /// Serves as the JIT display property of the ExistingPersonID picklist and as the
            /// person text in the inline list templates.
            /// </summary>
            [DataField]
            public string PersonTitle { get; set; }

            /// <summary>
            /// Computed from a new Person instance on each read, with assignments ignored. The
            /// GridForm subviews receive this value as ParentSystemClassID and PersonID as
            /// ParentID.
            /// </summary>
            [DataField]
            public int PersonSystemClassID { get { return new Person().GetSystemClassId(); } set { } }

            /// <summary>
            /// Changing this key fires the "Get Person" reaction in QuickAddForm, which sends back
            /// the chosen person's Gender. Finder edits go through PersonView.NiceView, and the
            /// title of a new entry is built as "Lastname, Firstname".
            /// </summary>
            [DataField, IsRequired]
            [PicklistField(TurnOffTypeAhead = true, PicklistName = typeof(Person.PersonPickListWithPersonIDSearch), FinderEditType = typeof(PersonView.NiceView), AllowNew = false, Mode = PicklistMode.SendKey, JITDisplayPropertyName = "PersonTitle", FinderNewReturnTitlePropertyName = "{{Lastname}}, {{Firstname}}")]
            public Guid? ExistingPersonID { get; set; }

            /// <summary>
            /// The relative-type choices depend on the current Gender value (DynamicList keyed on
            /// "Gender"). A Gender change from the radio group or from the Get Person reaction
            /// therefore changes which relations can be picked.
            /// </summary>
            [DataField, PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), DynamicPropertyName = "Gender", Mode = PicklistMode.DynamicList), IsRequired, NiceName("Relation")]
            public Guid QuickRelativeTypeID { get; set; }

            [DataField, NiceName("Phone Number")]
            public string QuickPhoneNumber { get; set; }

            /// <summary>
            /// Set true only for the second row that QuickAdd produces. It decides whether the
            /// UsePrimary checkbox is shown inside the address fieldset.
            /// </summary>
            [DataField]
            public bool ShowUsePrimary { get; set; }

            [DataField, NiceName("Use Primary Guardian's Address")]
            public bool UsePrimary { get; set; }

            [DataField, NiceName("Email")]
            public string QuickEmail { get; set; }

            [DataField, NiceName("First Name"), IsRequired]
            public String Firstname { get; set; }

            [DataField, NiceName("Last Name"), IsRequired]
            public String Lastname { get; set; }

            [IsRequired, NiceName("Address Line 1"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue(""), SimilarityCheck]
            public virtual string Address1 { get; set; }

            [NiceName("Address Line 2"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue(""), SimilarityCheck]
            public virtual string Address2 { get; set; }

            [IsRequired, NiceName("City"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue(""), SimilarityCheck]
            public virtual string City { get; set; }

            [NiceName("Region / State"), Sortable, DataField, DoNotEncode, StringLength(50), Searchable, NewValue(""), SimilarityCheck]
            [PicklistField(PicklistName = typeof(WorldRegionPickList), AllowNew = true, DynamicPropertyName = nameof(CountryCode), Mode = PicklistMode.DynamicList)]
            public virtual string Region { get; set; }

            [NiceName("Zip / Postal Code"), Sortable, DataField, DoNotEncode, StringLength(20), Searchable, NewValue(""), SimilarityCheck]
            public virtual string PostalCode { get; set; }

            /// <summary>
            /// Reads the company country client setting on each access and falls back to "US" when
            /// that setting is null. The setter discards input. Region's picklist is keyed on this
            /// property, so the region list follows this value.
            /// </summary>
            [NiceName("Country"), Sortable, DataField, DoNotEncode, StringLength(10), Searchable, NewValue("US"), WorldCountryPickList]
            public virtual string CountryCode
            {
                get { return ClientSettingBase<string, ClientSettings.CompanyCountry>.GetValue() ?? "US"; }
                set { }
            }

            /// <summary>
            /// Fixed to "New" in the same way as PersonChoice, so the new-address inputs show first
            /// and ExistingAddressID stays hidden until the user switches the radio.
            /// </summary>
            [DataField, NiceName("Add an address")]
            public string AddressChoice { get { return "New"; } set { } }

            /// <summary>
            /// Remote picklist with its finder disabled. QuickAddForm shows it only while
            /// AddressChoice is "Existing".
            /// </summary>
            [DataField, PicklistField(PicklistName = typeof(Address.AddressPickList), DisableFinder = true, Mode = PicklistMode.Remote)]
            public Guid? ExistingAddressID { get; set; }

            /// <summary>
            /// The inline list loads its rows through LeadJoinPerson.App.GetByLeadID.
            /// </summary>
            public override MethodConfiguration GridMethodConfiguration
            {
                get
                {
                    return MethodConfiguration.MethodInvoke(typeof(LeadJoinPerson.App), nameof(LeadJoinPerson.App.GetByLeadID));
                }
            }

            /// <summary>
            /// Each row is built from a header line, an inline relation-type editor, and two rows
            /// of subviews for the row's person. The DataFields list must name every property that
            /// the templates and toggles read, including the client-only doEditRelationType and the
            /// RelationType names.
            /// </summary>
            public override LayoutConfiguration GridForm
            {
                get
                {
                    return new FormConfiguration
                    {
                        LayoutCommand = "GRIDFORM",
                        DataFields = [nameof(LeadJoinPersonID), nameof(LeadID), nameof(PersonID), "RelationTypeID", nameof(PersonTitle), "RelationTypeTitle", "doEditRelationType", nameof(PersonSystemClassID)],
                        ListenForDataChanges = true,
                        Label = LabelConfiguration.TextOnly("Related People"),
                        Unstyled = true,
                        CssClass = "tw-nice-view-border",
                        IgnoreDirty = true,
						PaddingLeft = 10,
                        HeaderCssClass = "tw-nice-section-header",
						Items =
						[
							new InlineListConfiguration
                            {
                                // The header container is blanked while doEditRelationType equals
                                // "On". The clickable relation template and the
                                // Horizontal.Clickable editor key on that same property and on
                                // RelationTypeID, so renaming any of them means changing all three
                                // places. Each subview maps PersonID to ParentID and
                                // PersonSystemClassID to ParentSystemClassID, which scopes email,
                                // phone, address and tag lists to the row's person.
                                DontAttachDefaultStyles = true,
                                Size = SizeConfiguration.Anchor100.WithAutoHeight(),
                                EmptyTemplate = @"<div style=""height: 40px;padding: 10px"">No Related People to display.</div>",
                                CssClass = "tw-inquiry-list-wrapper",
                                Items =
                                [
                                    ContainerConfiguration.Horizontal(SizeConfiguration.Anchor100,
                                    [
                                        Fields.Template.Clickable("doEditRelationType", "On", true, "RelationTypeID", MakeRegularTextString(@"<strong>{{RelationTypeTitle}}</strong>&nbsp;&nbsp;{{PersonTitle}}")).WithSize(SizeConfiguration.FlexValue(20)).WithCssClass("tw-nice-related-person"),
										FieldConfiguration.Button(nameof(EditPerson)).Flex(8).WithSelection(SelectionConfiguration.IsRequired())
                                            .WithLabel(LabelConfiguration.IconAndQtip("tw-icon-edit", "Edit this related person."))
                                            .WithCssClass("tw-nice-button btn-minier"),
                                        FieldConfiguration.Button(nameof(Delete)).Flex(8).WithSelection(SelectionConfiguration.IsRequired())
                                            .WithLabel(LabelConfiguration.IconAndQtip("tw-icon-delete", "Remove this related person."))
                                            .WithCssClass("tw-nice-button btn-minier")
                                    ]).WithCssClass("tw-nice-related-header-wrapper")
                                    .WithDataAwareness( new DataAwareChangeConfiguration { Type = DataAwareChangeTypeEnum.Blank, PropertyName = "doEditRelationType", Value = "On" }),

									Horizontal.Clickable("doEditRelationType","On", false, "Off", true, "Save",[ nameof(LeadJoinPersonID), "RelationTypeID"], 
                                        [
                                            FieldConfiguration.Auto("RelationTypeID").Flex(4).WithCssClass("tw-nice-related-edit-type"),
                                             FieldConfiguration.TemplateField(MakeRegularTextString("{{PersonTitle}}")).Flex(8)
                                        ], 2).WithCssClass("tw-nice-edit-related-wrapper"),

                                    new Horizontal(new Fields.Horizontal
                                    {
                                        SubviewConfiguration.Simple("Email addresses", typeof(EmailAddressView.NiceView), "NICE", new ParameterMap(nameof(PersonID), "ParentID").AddTo(nameof(PersonSystemClassID), "ParentSystemClassID")).WithSize(SizeConfiguration.AutoHeighted()),
                                        SubviewConfiguration.Simple("Phone Numbers", typeof(PhoneNumberJoinView.NiceView), "NICE", new ParameterMap(nameof(PersonID), "ParentID").AddTo(nameof(PersonSystemClassID), "ParentSystemClassID")).WithSize(SizeConfiguration.AutoHeighted())
                                    }).WithSize(SizeConfiguration.Anchor100.WithAutoHeight()),

                                    new Horizontal(new Fields.Horizontal
                                    {
                                        SubviewConfiguration.Simple("Addresses", typeof(AddressJoinView.NiceView), "NICE", new ParameterMap(nameof(PersonID), "ParentID").AddTo(nameof(PersonSystemClassID), "ParentSystemClassID")).WithSize(SizeConfiguration.AutoHeighted()),
                                        SubviewConfiguration.Simple("Tags", typeof(TagJoinView.NiceView), "NICE", new ParameterMap(nameof(PersonID), "ParentID").AddTo(nameof(PersonSystemClassID), "ParentSystemClassID")).WithSize(SizeConfiguration.AutoHeighted())
                                    }).WithSize(SizeConfiguration.Anchor100.WithAutoHeight())
                                ]
                            }
                        ]
					};
				}
			}

			/// <summary>
			/// Redeclared for NiceView with a window launch and no label. The row's Edit button,
			/// which refers to it by nameof, opens PersonView's EDIT command for the selected row
			/// in a new window.
			/// </summary>
			public ViewLinkConfiguration EditPerson
			{
				get
				{
					return new ViewLinkConfiguration
					{
						ViewName = typeof(PersonView),
						Command = "EDIT",
						Selection = SelectionConfiguration.IsRequired(),
						Launch = LaunchConfiguration.Window,
					};
				}
			}

			/// <summary>
			/// Reuses QuickAdd's state and only retags its command strings, so it runs the same
			/// lambda but pairs with QuickAddForStudentForm. This is safe because QuickAdd returns
			/// a new object on each read.
			/// </summary>
			public Galsanex.Common.Admin.Views.StateConfiguration QuickAddForStudent
			{
				get
				{
					var a = QuickAdd;
					a.Command = "QUICKADDFORSTUDENT";
					a.LayoutCommand = "QUICKADDFORSTUDENTFORM";
					return a;
				}
			}

			/// <summary>
			/// Populates the quick-add form with default rows rather than loading existing data.
			/// The returned list becomes the inline list's rows.
			/// </summary>
			public Galsanex.Common.Admin.Views.StateConfiguration QuickAdd
			{
				get
				{
					return new Galsanex.Common.Admin.Views.StateConfiguration
					{
						Command = "QUICKADD",
						LayoutCommand = "QUICKADDFORM",
						Label = LabelConfiguration.TextOnly("Add Related People"),
						Method = MethodConfiguration.LambdaMethod(p =>
						{
							// When the setting has no value, each generated person keeps whatever
							// RelativeTypeID GetNewMotherAndFather gave it. When the setting has a
							// value, it overwrites the relative type on every row.
							Guid? defaultRelativeTypeID = ClientSettingBase<Guid?, ClientSettings.InquiryDefaultRelativeTypeID>.GetValue();
							var people = PersonJoin.App.GetNewMotherAndFather();
							int index = 0;
							foreach (var person in people)
							{
								if (defaultRelativeTypeID.HasValue) person.RelativeTypeID = defaultRelativeTypeID;
								// The position in the list picks the heading. With two people,
								// index 0 gets the primary heading and index 1 gets the secondary
								// heading plus ShowUsePrimary = true. A third or later person
								// would get neither, and with a single person no row offers
								// UsePrimary.
								if (index == 0)
								{
									person.PersonTypeTitle = "Primary Parent/Guardian Information";
								}
								else if (index == 1)
								{
									person.PersonTypeTitle = "Secondary Parent/Guardian Information";
									person.ShowUsePrimary = true;
								}
								index++;
							}
							return people;
						})
					};
				}
			}

			/// <summary>
			/// Starts from a new QuickAddForm and drops the ReceiveCommunication field from its
			/// first inline list. QuickAddForm always contains such a list, so the cast result is
			/// not null. The field name stays in DataFields, so its value still travels even though
			/// nothing shows it.
			/// </summary>
			public Galsanex.Common.Admin.Views.LayoutConfiguration QuickAddForStudentForm
			{
				get
				{
					var lo = QuickAddForm;
					lo.LayoutCommand = "QUICKADDFORSTUDENTFORM";
					(lo.Items.FirstOrDefault(x => x is InlineListConfiguration) as InlineListConfiguration).Items.RemoveBy(nameof(ReceiveCommunication));
					return lo;
				}
			}

			/// <summary>
			/// The DataFields list includes names that are not properties of this class, such as
			/// ParentID, ParentSystemClassID, Gender and PersonTypeTitle. They travel with the
			/// rows, for example PersonTypeTitle, which QuickAdd sets and the heading template
			/// shows only when present.
			/// </summary>
			public Galsanex.Common.Admin.Views.LayoutConfiguration QuickAddForm
			{
				get
				{
					return new FormConfiguration
					{
						LayoutCommand = "QUICKADDFORM",
						DataFields = ["ParentID", "ParentSystemClassID", nameof(PersonChoice), nameof(Firstname), nameof(Lastname), nameof(ExistingPersonID), nameof(Address1), nameof(Address2),
						nameof(City), nameof(Region), nameof(PostalCode), nameof(CountryCode), nameof(AddressChoice), nameof(ExistingAddressID), nameof(QuickRelativeTypeID), nameof(QuickEmail),
						 nameof(QuickPhoneNumber), nameof(ReceiveCommunication), "Gender", "PersonTypeTitle", nameof(ShowUsePrimary), nameof(UsePrimary)],

						Items =
						[
							new InlineListConfiguration
							{
								// Visibility is driven by data awareness. New shows the name
								// boxes; Existing shows the person picklist and blanks the email,
								// phone and address inputs. Inside the address fieldset,
								// UsePrimary shows only when ShowUsePrimary is true,
								// ExistingAddressID shows for AddressChoice "Existing", and the
								// country, street and city rows show for "New".
								Items =
								[
									FieldConfiguration.TemplateField("{{#exists PersonTypeTitle}}<h2>{{PersonTypeTitle}}</h2>{{/exists}}"),
									FieldConfiguration.RadioGroup(nameof(PersonChoice), "New or Existing Person", new RadioGroupConfiguration
									{
										Items = [ new ("New Person", "New"), new ("Existing Person", "Existing") ],
									}),

									new Horizontal(new Fields.Horizontal { nameof(Firstname), nameof(Lastname) }).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(PersonChoice), Value = "New", Type = DataAwareChangeTypeEnum.Show }),

									FieldConfiguration.Picklist(nameof(ExistingPersonID), "Name").WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(PersonChoice), Value = "Existing", Type = DataAwareChangeTypeEnum.Show }),

									FieldConfiguration.RadioGroup("Gender", "Gender", new RadioGroupConfiguration { Items = new GenderPickList().GetItems(null) }),

									FieldConfiguration.Picklist(nameof(QuickRelativeTypeID), "Relation to Child/Ward/Applicant"),

                                    FieldConfiguration.Auto(nameof(ReceiveCommunication), "Receive Communications about this Lead"),

									FieldConfiguration.TextBox(nameof(QuickEmail)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(PersonChoice), Value = "Existing", Type = DataAwareChangeTypeEnum.Blank }),
									FieldConfiguration.TextBox(nameof(QuickPhoneNumber)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(PersonChoice), Value = "Existing", Type = DataAwareChangeTypeEnum.Blank }),

									new FieldSetConfiguration
									{
										Label = LabelConfiguration.TextOnly("Physical Address"),
                                        DataAwareness = new DataAwareChangeConfiguration { PropertyName = nameof(PersonChoice), Value = "Existing", Type = DataAwareChangeTypeEnum.Blank },
                                        Items =
										[
                                            FieldConfiguration.CheckBox(nameof(UsePrimary)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(ShowUsePrimary), Value = true, Type = DataAwareChangeTypeEnum.Show }),

											FieldConfiguration.RadioGroup(nameof(AddressChoice), "Select type of address", new RadioGroupConfiguration
											{
												Items =
												[
													new ("New Household Address", "New"),
													new ("Existing Household Address", "Existing")
												],
											}).WithQuickTip("<div><strong>New Household Address</strong><br /><span style='display: inline-block; margin-bottom: 5px;'>Select new household address when adding an address to a person and:</span>" +
                                                "<div style='margin-left: 15px'><span style='display: inline-block; margin-bottom: 5px;'>(A) the person does not currently live with anyone else that is already in your JalmeVo database OR</span>" +
                                                "(B) the person does currently live with someone already in your JalmeVo database BUT is not considered part of the same household (e.g., the person lives at the same address as another family but is not considered part of that family household such as a room renter, roommate, co-op housemate, etc.)</div></div><br />" +
                                                "<div><strong>Existing Household Address</strong><br />Select existing household address when adding an address to a person who is considered " +
                                                "a member of the same family or household as someone else who is already in your JalmeVo database. " +
                                                "For example, suppose you added Pete and his child to your JalmeVo database last year but this year Pete has re-married and you want to add his new wife (the child's new stepmother), Martha, to the database. " +
                                                "When adding Martha, select existing household address and use the address already in the database for Pete and his child. This will automatically add the address to Martha's record and also update the " +
                                                "address salutation to include Martha (e.g., instead of just Pete, the mailing label will now read Pete & Martha).</div>"),

											FieldConfiguration.Auto(nameof(ExistingAddressID)).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AddressChoice), Type = DataAwareChangeTypeEnum.Show, Value = "Existing" }),

                                            ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
                                            [
												FieldConfiguration.Auto(nameof(CountryCode))
											]).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AddressChoice), Type = DataAwareChangeTypeEnum.Show, Value = "New" }),

											ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
												[
													FieldConfiguration.Auto(nameof(Address1)),
													FieldConfiguration.Auto(nameof(Address2)),
												]).WithLabelWidth(100).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AddressChoice), Type = DataAwareChangeTypeEnum.Show, Value = "New" }),

											ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95,
												[
													FieldConfiguration.Auto(nameof(City)).WithSize(SizeConfiguration.FlexValue(30)),
													FieldConfiguration.Auto(nameof(Region)).WithSize(SizeConfiguration.FlexValue(15)),
													FieldConfiguration.Auto(nameof(PostalCode)).WithSize(SizeConfiguration.FlexValue(15))
												]).WithLabelWidth(100).WithDataAwareness(new DataAwareChangeConfiguration { PropertyName = nameof(AddressChoice), Type = DataAwareChangeTypeEnum.Show, Value = "New" }),
										]
									}
								]
							},
						],
						Reactions =
						[
							new ReactionConfiguration
							{
								// Runs only when ExistingPersonID changes. Whatever the reaction
								// returns is merged into the row's values.
								Trigger = new ReactionTriggerConfiguration { PropertyNames = [ nameof(this.ExistingPersonID) ] },
								ReactionMethod = MethodConfiguration.ReactionLambdaMethod("Get Person", p =>
                                {
									// The key is read as text. A missing or empty value returns
									// null, which leaves the form unchanged.
									string value = p.GetValueOr<string>(nameof(ExistingPersonID), null);
									if (string.IsNullOrEmpty(value)) return null;
									try
									{
										// A value that is not Guid-shaped throws here. The empty
										// catch below turns that failure, and any error from the
										// lookup, into a null reaction result.
										Guid guid = new Guid(value);
										var person = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, Guid, Person.App>.Get(guid);
										var gender = person.Gender;
										// A person with no stored gender is reported as "F". For
										// example, a person whose Gender is "" sends back { Gender
										// = "F" }, which selects that radio and refilters
										// QuickRelativeTypeID's relation list.
										if (string.IsNullOrEmpty(gender)) gender = "F";
                                        if (person != null) return new { Gender = gender };
									}
									catch
									{
									}
									return null;
								})
							},
						]
					};
				}
			}

			/// <summary>
			/// Wraps the given template text unchanged, without encoding, in a tw-nice-text div.
			/// For example, "{{PersonTitle}}" becomes &lt;div
			/// class="tw-nice-text"&gt;{{PersonTitle}}&lt;/div&gt;, and the client template engine
			/// still expands the inner placeholder.
			/// </summary>
			public string MakeRegularTextString(string InnerHtmlTemplate)
            {
                return $"<div class=\"tw-nice-text\">{InnerHtmlTemplate}</div>";
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// ChangeForPersonForm adds this to the data fields and shows it in the grid column that
        /// LeadTitle held.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Lead")]
        public string SearchName { get; set; }

        /// <summary>
        /// AdjustGridForm puts this in the grid column that RelativeTypeTitle held and adds it to
        /// the data fields.
        /// </summary>
        [DataField, Sortable, Searchable, NiceName("Relation")]
        public string NiceRelativeTypeTitle { get; set; }

        /// <summary>
        /// Keys the RelativeTypeID picklist, so relation choices follow the related person's
        /// gender. The GetOtherPersonInfo reaction in ManagedNewForm fills it from the chosen
        /// person.
        /// </summary>
        [DataField, NiceName("Please set the related person's Gender")]
        public string OtherPersonGender { get; set; }

        /// <summary>
        /// Carries the cache key produced by LaunchImpersonate into LaunchImpersonateForm's link.
        /// </summary>
        [DataField]
        public Guid? SessionID { get; set; }

        /// <summary>
        /// A new Guid is assigned on new records. The field is hidden and disabled, and
        /// NewFormAdditionalDataFields keeps it in the posted data.
        /// </summary>
        [PrimaryKey, NewValue(NewValue.SpecialValue.NewGuid), IsRequired, NiceName("Lead Join Person"), Sortable, DataField, DoNotEncode, Hidden, Disabled]
        public virtual Guid LeadJoinPersonID { get; set; }

        /// <summary>
        /// Foreign key to Lead. Its display text lives in LeadTitle, the grid sort column and the
        /// column the for-lead grid removes.
        /// </summary>
        [PicklistField(PicklistName = typeof(Lead.LeadPickList), Mode = PicklistMode.DynamicList)]
        [ForeignKey(typeof(Lead), null, "LeadTitle", "Lead")]
        [IsRequired, NiceName("Lead"), Sortable, DataField, DoNotEncode]
        public virtual Guid LeadID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Lead")]
        public string LeadTitle { get; set; }

        /// <summary>
        /// Picked remotely with free entry off. A person created through the finder returns its
        /// PersonID, and the field displays PersonTitle; ManagedNewForm reacts to changes here.
        /// </summary>
        [PicklistField(PicklistName = typeof(Person.PersonPickList), AllowNew = false, Mode = PicklistMode.Remote, FinderNewReturnPropertyName = "PersonID", FinderNewReturnTitlePropertyName = "{{Firstname}} {{Lastname}}", JITDisplayPropertyName = "PersonTitle", EmptyText = "start typing..", FinderType = typeof(PersonView))]
        [ForeignKey(typeof(Person), null, "PersonTitle", "Person")]
        [IsRequired, NiceName("Person"), Sortable, DataField, DoNotEncode]
        public virtual Guid PersonID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Person")]
        public string PersonTitle { get; set; }

        /// <summary>
        /// Foreign key to RelativeType, shown through RelativeTypeTitle. Its list is dynamic on
        /// OtherPersonGender.
        /// </summary>
        [PicklistField(PicklistName = typeof(RelativeType.RelativeTypePickList), Mode = PicklistMode.DynamicList, DynamicPropertyName = nameof(OtherPersonGender))]
        [ForeignKey(typeof(RelativeType), "Title", "RelativeTypeTitle", "Relative Type")]
        [IsRequired, NiceName("Relative Type"), Sortable, DataField, DoNotEncode]
        public virtual Guid RelativeTypeID { get; set; }

        [DataField, Sortable, Searchable, NiceName("Relative Type")]
        public string RelativeTypeTitle { get; set; }

        /// <summary>
        /// ReceiveCommunication and IsGuardian both default to true on new records and display as
        /// Yes, No or unknown.
        /// </summary>
        [IsRequired, NiceName("Receive Communication"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual bool ReceiveCommunication { get; set; }

        [IsRequired, NiceName("Is Guardian"), Sortable, DataField, DoNotEncode, BoolDisplay("Yes", "No", "unknown"), NewValue(true)]
        public virtual bool IsGuardian { get; set; }

        /// <summary>
        /// The audit fields are disabled in forms. Created and Modified default to the current time
        /// on new records, and EditFormAdditionalDataFields makes sure all four are posted on edit.
        /// </summary>
        [IsRequired, NiceName("Created"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Created { get; set; }

        [NiceName("Created By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? CreatedBy { get; set; }

        [IsRequired, NiceName("Modified"), Sortable, DataField, DoNotEncode, Disabled, NewValue(NewValue.SpecialValue.Now)]
        public virtual DateTime Modified { get; set; }

        [NiceName("Modified By"), Sortable, DataField, DoNotEncode, Disabled]
        public virtual Guid? ModifiedBy { get; set; }

        #endregion

        #region Overrides - Standard

        /// <summary>
        /// Loads a new row through App.NewWithLeadID. ChangeForLeadForm points the toolbar's
        /// NewForLead button here.
        /// </summary>
        public Galsanex.Common.Admin.Views.StateConfiguration ManagedNew
        {
            get
            {
                return new Galsanex.Common.Admin.Views.StateConfiguration
                {
                    Command = "MANAGEDNEW",
                    LayoutCommand = "MANAGEDNEWFORM",
                    Method = MethodConfiguration.MethodInvoke(typeof(LeadJoinPerson.App), nameof(LeadJoinPerson.App.NewWithLeadID)),
                    Label = LabelConfiguration.TextAndIcon("New", "tw-icon-addnew")
                };
            }
        }

		/// <summary>
		/// Loads the row through App.GetFull, with LeadJoinPersonID passed as PrimaryKeyID. An
		/// incoming Gender parameter is ignored, and a selection is required.
		/// </summary>
		public Galsanex.Common.Admin.Views.StateConfiguration ManagedEdit
		{
			get
			{
				return new Galsanex.Common.Admin.Views.StateConfiguration
				{
					Command = "MANAGEDEDIT",
					LayoutCommand = "MANAGEDEDITFORM",
					Method = MethodConfiguration.MethodInvoke(typeof(LeadJoinPerson.App), nameof(LeadJoinPerson.App.GetFull)),
					Label = LabelConfiguration.TextAndIcon("Edit Relation", "tw-icon-wrench"),
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					IgnoreParameters = [nameof(Person.Gender)],
					ParameterMapping = new ParameterMap(nameof(LeadJoinPersonID), "PrimaryKeyID"),
				};
			}
		}

		/// <summary>
		/// Returns a cache key that LaunchImpersonateForm turns into a portal link for the selected
		/// row's person.
		/// </summary>
		public StateConfiguration LaunchImpersonate
		{
			get
			{
				return new StateConfiguration
				{
					Command = "LAUNCHIMPERSONATE",
					LayoutCommand = "LAUNCHIMPERSONATEFORM",
					Label = LabelConfiguration.TextAndIcon("Impersonate", "tw-icon-impersonate"),
					Selection = SelectionConfiguration.RequiredAndEnableOn(),
					Method = MethodConfiguration.LambdaMethod(p =>
					{
                        // Without a current user the command stops with an exception before any
                        // lookup or cache write.
                        Guid? authUserId = PermissionHelper.CurrentUserID;
                        if (authUserId == null) throw new Exception("You must be logged-in to use this function!");
                        else
                        {
                            // A null result becomes Guid.Empty, so "no user found" and an empty
                            // user id fail the same way on the next line.
                            Guid personUserId = Person.App.GetMostRecentUserIDByPersonID(p.GetValueOr<Guid?>(nameof(PersonID), null)) ?? Guid.Empty;
							if (personUserId == Guid.Empty) throw new Exception("Sorry, the person you selected does not have a user account so you cannot impersonate them!");
							// Stores "personUserId||authUserId" under a new Guid string key with
							// an absolute expiry one day from now and no sliding expiry. For
							// example, the key k maps to "<person user id>||<current user id>",
							// and only k leaves the server.
							var cache = System.Web.HttpContext.Current.Cache;
							var key = Guid.NewGuid();
							var value = $"{personUserId}||{authUserId}";
							cache.Add(key.ToString(), value, null, DateTime.Now.AddDays(1), System.Web.Caching.Cache.NoSlidingExpiration, System.Web.Caching.CacheItemPriority.Normal, null);
							// A single row holding SessionID feeds LAUNCHIMPERSONATEFORM, whose
							// link reads that field.
							return new List<object> { new { SessionID = key } };
						}
					})
				};
			}
		}

		/// <summary>
		/// Also the base of ManagedEditForm, which mutates a new copy from this getter.
		/// </summary>
		public LayoutConfiguration ManagedNewForm
		{
			get
			{
                // Quadruple braces in the interpolated strings collapse to double braces, so the
                // label reads "Add Related Person to {{LeadTitle}}" and the client fills in the
                // lead title. The gender radio shows only when OtherPersonMissingGender equals
                // "true".
                return new FormConfiguration
                {
					LayoutCommand = "MANAGEDNEWFORM",
					DataFields = [nameof(LeadJoinPersonID), nameof(LeadID), nameof(RelativeTypeID), "LeadsTitle", nameof(ReceiveCommunication),
					nameof(PersonID), "OtherPersonMissingGender", nameof(OtherPersonGender), nameof(IsGuardian)],
					Label = LabelConfiguration.TextOnly($"Add Related Person to {{{{{nameof(LeadTitle)}}}}}"),
					FocusPropertyName = nameof(PersonID),
					TopToolbar =
					[
						ToolbarItemConfiguration.Action("SaveNewAndClose"),
						ToolbarItemConfiguration.Action("Close"),
					],
					Items =
					[
						FieldConfiguration.Auto(nameof(PersonID)),
                        new RadioGroupConfiguration
                        {
                            PropertyName = nameof(OtherPersonGender),
                            Items = new GenderPickList().GetItems(null),
                            DataAwareness = new DataAwareChangeConfiguration
                            { PropertyName = "OtherPersonMissingGender", Type = DataAwareChangeTypeEnum.Show, Value = "true" }
                        },
                        new Horizontal(new Fields.Horizontal
						{
							FieldConfiguration.Auto(nameof(RelativeTypeID), $"Relation to {{{{{nameof(LeadTitle)}}}}}"),
							FieldConfiguration.Auto(nameof(ReceiveCommunication)),
							FieldConfiguration.Auto(nameof(IsGuardian))
						})
					],
					Reactions =
					[
						new ReactionConfiguration
						{
							// Fires when the chosen PersonID changes, so the gender-dependent
							// relation list can update.
							Trigger = new ReactionTriggerConfiguration { PropertyNames = [ nameof(PersonID) ] },
							ReactionMethod = MethodConfiguration.ReactionLambdaMethod("GetOtherPersonInfo", p =>
							{
								// Nothing is returned when no person is selected or no person is
								// found, which leaves the current values in place.
								Guid? personID = p.GetValueOr<Guid?>(nameof(PersonID), null);
								if (personID == null) return null;
                                var person = Galsanex.Common.Lib.Application.GalsanexCrudApplicationLogic<Person, tw_Person, Person.Full, Guid, Person.App>.Get(personID.Value);
                                if (person == null) return null;
								// Copies the person's gender into OtherPersonGender, which
								// refilters RelativeTypeID. OtherPersonMissingGender turns on the
								// gender radio when that gender is null or empty, so the user can
								// supply it.
								return new
								{
									OtherPersonGender = person.Gender,
									OtherPersonMissingGender = string.IsNullOrEmpty(person.Gender)
                                };
							})
						},
					],
				};
			}
		}

        /// <summary>
        /// Reuses the new form and changes only what edit needs: the save action becomes
        /// SaveAndClose, PersonTitle is added to the data, and the PersonID field renders through a
        /// {{PersonTitle}} template.
        /// </summary>
        public LayoutConfiguration ManagedEditForm
        {
            get
            {
                var lo = ManagedNewForm;
                lo.LayoutCommand = "MANAGEDEDITFORM";
                lo.TopToolbar.ChangePropertyName("SaveNewAndClose", "SaveAndClose");
				lo.DataFields.Add(nameof(PersonTitle));
                lo.Items.ChangeBy(nameof(PersonID), x => (x as FieldConfiguration).WithTemplate("{{" + nameof(PersonTitle) + "}}"));
                return lo;
            }
        }

		/// <summary>
		/// Shows a link that opens /portal?SESSION={{SessionID}} in a new tab with the text
		/// "Impersonate Person", plus a Close action.
		/// </summary>
		public LayoutConfiguration LaunchImpersonateForm
		{
			get
			{
				return new FormConfiguration
				{
					LayoutCommand = "LAUNCHIMPERSONATEFORM",
					Label = LabelConfiguration.TextOnly("Impersonation Session Ready"),
					DataFields = [nameof(SessionID)],
					TopToolbar =
					[
						ToolbarItemConfiguration.Action("Close"),
                    ],
					Items =
					[
						FieldConfiguration.TemplateField($"Your impersonation session is ready to go:<br/><a target=\"_blank\" href=\"/portal?SESSION={{{{{nameof(SessionID)}}}}}\">Impersonate {nameof(Person)}</a>"),
					]
				};
			}
		}

        /// <summary>
        /// Rewires a layout for the lead context. NewForLead becomes ManagedNew, Edit becomes
        /// ManagedEdit, Impersonate (Ctrl+I) and the signup-link action are added, and
        /// double-clicking a row runs EditPerson. The layout is returned with these changes made to
        /// it.
        /// </summary>
        public LayoutConfiguration ChangeForLeadForm(LayoutConfiguration layout)
        {
			layout.TopToolbar.ChangePropertyName(nameof(NewForLead), nameof(ManagedNew));
			layout.TopToolbar.ChangePropertyName("Edit", nameof(ManagedEdit));
            if (layout.TopToolbar != null) layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(LaunchImpersonate)).WithCtrlKey("I"));
            if (layout.TopToolbar != null) layout.TopToolbar.Add(ToolbarItemConfiguration.Action(nameof(GenerateUserCodes)));
            var grid = layout.Items.GetFirstGrid();
            if (grid != null)
            {
                grid.DoubleClickPropertyName = nameof(EditPerson);
            }
            return layout;
        }

        /// <summary>
        /// Rewires a layout for the person context. It removes the new, delete and edit buttons and
        /// shows SearchName where the grid had LeadTitle.
        /// </summary>
        public LayoutConfiguration ChangeForPersonForm(LayoutConfiguration layout)
		{
			layout.TopToolbar.RemoveBy(nameof(NewForPerson));
			layout.TopToolbar.RemoveBy(nameof(DeleteForPerson));
			layout.TopToolbar.RemoveBy("Edit");
			layout.DataFields.Add(nameof(SearchName));
			var grid = layout.Items.GetFirstGrid();
			if (grid != null)
			{
                grid.ColumnSetup.ChangePropertyName(nameof(LeadTitle), nameof(SearchName));
			}
			return layout;
		}

        /// <summary>
        /// Opens PersonView's EDIT command for the selected row. ChangeForLeadForm makes this the
        /// grid's double-click action.
        /// </summary>
        public ViewLinkConfiguration EditPerson
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon("Edit Person", "tw-icon-edit"),
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

		/// <summary>
		/// Opens PersonUserCodeView's GENERATEUSERCODES command in a window. Unlike the other links
		/// it allows several selected rows.
		/// </summary>
		public ViewLinkConfiguration GenerateUserCodes
		{
			get
			{
				return new ViewLinkConfiguration
				{
					ViewName = typeof(PersonUserCodeView),
					Command = "GENERATEUSERCODES",
					Label = LabelConfiguration.TextAndIcon("Send Signup Link", "tw-icon-sendnow"),
					Launch = LaunchConfiguration.Window,
					Selection = SelectionConfiguration.RequiredAndEnableOnWithMulti()
				};
			}
		}

        /// <summary>
        /// The first grid is used without a null check, so any layout passed here must contain a
        /// grid. The relation column is switched to NiceRelativeTypeTitle, and that name is added
        /// so its value is loaded.
        /// </summary>
        public override LayoutConfiguration AdjustGridForm(LayoutConfiguration layout)
        {
            var grid = layout.Items.GetFirstGrid();
            grid.ColumnSetup.ChangePropertyName(nameof(RelativeTypeTitle), nameof(NiceRelativeTypeTitle));
			layout.DataFields.Add(nameof(NiceRelativeTypeTitle));
            return layout;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Each key column is listed with width 0 next to its 120-wide title column; the flag
        /// columns get 180 and 90.
        /// </summary>
        public override List<GridColumnConfiguration> GridColumns
        {
            get
            {
                return new FastColumnList
                {
                    { nameof(LeadJoinPersonID), 0 },
                    { nameof(LeadTitle), 120 },
                    { nameof(LeadID), 0 },
                    { nameof(PersonTitle), 120 },
					{ nameof(PersonID), 0 },
					{ nameof(RelativeTypeTitle), 120 },
                    { nameof(RelativeTypeID), 0 },
                    { nameof(ReceiveCommunication), 180 },
                    { nameof(IsGuardian), 90 },
                };
            }
        }

        public override string GridLabelText
        {
            get { return "Lead Join People"; }
        }

        /// <summary>
        /// The for-* forms call AdjustGridSort only when their layout has no InitialSort.
        /// </summary>
        public override SortBy GridInitialSort
        {
            get
            {
                return new SortBy { PropertyName = "LeadTitle", Direction = SortDirection.Ascending };
            }
        }

		#endregion

		public override string EditFormTitle { get { return "Edit  Person to Lead "; } }

        #region Edit Form Overrides

        [TemplateField]
        public string HeaderForEdit { get { return "<div style='padding: 10px;'>Person :&nbsp;&nbsp;<b>{{PersonTitle}}</b><br/><br/>Lead:&nbsp;&nbsp;<b>{{LeadTitle}}</b></div>"; } }
        /// <summary>
        /// Starts from OverrideNewFormItems when set, otherwise from the adjusted NewFormFields.
        /// Both inserts go at index 0, so the header ends up first and the button row second.
        /// PersonID and LeadID are removed because the header shows their titles. With the default
        /// fields the result is header, buttons, RelativeTypeID, ReceiveCommunication, IsGuardian,
        /// then the modifiable fieldset.
        /// </summary>
        public override List<LayoutFieldConfiguration> EditFormFields
        {
            get
            {
                var list = this.OverrideNewFormItems ?? this.AdjustNewFormItems(this.NewFormFields);
                list.InsertAt(0, ContainerConfiguration.Horizontal(SizeConfiguration.Anchor95AndHeight(70), new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Button(nameof(EditForPersonForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
					FieldConfiguration.Button(nameof(EditForLeadForm)).WithSelection(SelectionConfiguration.IsRequiredAndAutoSelectFirst()),
				}));
                list.InsertAt(0, FieldConfiguration.TemplateField(nameof(HeaderForEdit)));
                list.RemoveBy(nameof(PersonID));
                list.RemoveBy(nameof(LeadID));
                list.Add(GetModifiableFieldset(nameof(LeadJoinPersonID)));
                return list;
            }
        }

        /// <summary>
        /// Builds a union with the new-form fields and skips names already present. From the
        /// default ["LeadJoinPersonID"] it yields eight names: the key, four audit fields and the
        /// lead, person and relative-type titles.
        /// </summary>
        public override string[] EditFormAdditionalDataFields
        {
            get
            {
                var baseList = this.NewFormAdditionalDataFields.ToList();
                if (!baseList.Contains(nameof(Created))) baseList.Add(nameof(Created));
                if (!baseList.Contains(nameof(CreatedBy))) baseList.Add(nameof(CreatedBy));
                if (!baseList.Contains(nameof(Modified))) baseList.Add(nameof(Modified));
                if (!baseList.Contains(nameof(ModifiedBy))) baseList.Add(nameof(ModifiedBy));
                if (!baseList.Contains(nameof(LeadJoinPersonView.LeadTitle))) baseList.Add(nameof(LeadJoinPersonView.LeadTitle));
                if (!baseList.Contains(nameof(LeadJoinPersonView.PersonTitle))) baseList.Add(nameof(LeadJoinPersonView.PersonTitle));
				if (!baseList.Contains(nameof(LeadJoinPersonView.RelativeTypeTitle))) baseList.Add(nameof(LeadJoinPersonView.RelativeTypeTitle));
                return baseList.ToArray();
            }
        }

        #endregion

        #region New Form Overrides

        public override string NewFormTitle { get { return "Add  Person to Lead "; } }
        /// <summary>
        /// EditFormFields and every for-* new form start from these five fields, removing or
        /// wrapping individual entries by property name.
        /// </summary>
        public override List<LayoutFieldConfiguration> NewFormFields
        {
            get
            {
                return new List<LayoutFieldConfiguration>
                {
                    FieldConfiguration.Auto(nameof(LeadID)),
                    FieldConfiguration.Auto(nameof(PersonID)),
					FieldConfiguration.Auto(nameof(RelativeTypeID)),
                    FieldConfiguration.Auto(nameof(ReceiveCommunication)),
                    FieldConfiguration.Auto(nameof(IsGuardian))
                };
            }
        }

        /// <summary>
        /// Keeps the primary key in the posted data even though no visible field shows it.
        /// </summary>
        public override string[] NewFormAdditionalDataFields
        {
            get { return new string[] { nameof(LeadJoinPersonID) }; }
        }

        #endregion

        #region Delete Form Overrides

        public override LabelConfiguration DeleteLabel
        {
            get { return LabelConfiguration.TextAndIcon("Remove", "tw-icon-remove"); }
        }

        /// <summary>
        /// Every Delete* variant starts from this action, so each inherits the "Removing..." mask.
        /// </summary>
        public override Galsanex.Common.Admin.Views.ActionConfiguration Delete
        {
            get 
            {
                var a = base.Delete;
                a.Mask = "Removing...";
                return a;
            }
        }

        #endregion

        #region ForRelativeType Commands

		#region Standard Commands

		/// <summary>
		/// Lists rows through App.GetByRelativeTypeID, matched on RelativeTypeID. Person and Lead
		/// are added to an existing operating-on types list only when they are not already there.
		/// </summary>
		public virtual StateConfiguration ForRelativeType
        {
            get 
            {
				var a = base.RunAdjustment(this.Grid);
                a.Command = "FORRELATIVETYPE";
                a.LayoutCommand = "FORRELATIVETYPEFORM";
				a.Method = MethodConfiguration.MethodInvoke(typeof(LeadJoinPerson.App), nameof(LeadJoinPerson.App.GetByRelativeTypeID));
				a.OperatingOnTypeMatchPropertyName = nameof(RelativeTypeID);
				var typeList = a.OperatingOnTypes ?? new List<Type>();
				if (!typeList.Contains(typeof(Person))) typeList.Add(typeof(Person));
				if (!typeList.Contains(typeof(Lead))) typeList.Add(typeof(Lead));
				return a;
            }
        }

        /// <summary>
        /// In the grid, the relative-type column is removed, Delete becomes DeleteForRelativeType
        /// labelled "Remove", and double-click opens EditForRelativeTypeForm, which is also
        /// inserted into the context menu after Edit. The toolbar's New and Delete are renamed,
        /// EditForRelativeTypeForm goes before Edit, and the Tree button is dropped when a bottom
        /// toolbar exists.
        /// </summary>
        public virtual LayoutConfiguration ForRelativeTypeForm
        {
            get 
            {
                var lo = base.RunAdjustment(this.GridForm);
                lo.LayoutCommand = "FORRELATIVETYPEFORM";
                lo.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy(nameof(RelativeTypeTitle));
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = nameof(DeleteForRelativeType); x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = nameof(EditForRelativeTypeForm);
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForRelativeTypeForm), Title = "Edit " + nameof(Person) });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = $"Edit Relationship to {nameof(Person)}"; return x; });
                    return grid;
                });
                lo.TopToolbar.ChangePropertyName("New", nameof(NewForRelativeType));
                if (lo.InitialSort == null) AdjustGridSort(lo);
                lo.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForRelativeTypeForm)));
                lo.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForRelativeType));
                lo.Label = LabelConfiguration.TextOnly("Lead Join People");
                if (lo.BottomToolbar != null) lo.BottomToolbar.RemoveBy("Tree");
				// Recomputed after the changes above, so focus lands on a field that still exists.
				lo.FocusPropertyName = FirstFocusableField(lo.Items);
                return lo;
            }
        }

        #endregion

        #region NewForRelativeType Commands

        [TemplateField]
        public string NewForRelativeTypeTemplate { get { return "<div class='tw-info-header'>Add Person to Lead <b>{{#with __view}}{{Title}}{{/with}}</b></div>"; } }

        /// <summary>
        /// A copy of New under NEWFORRELATIVETYPE whose button shows only the add icon.
        /// </summary>
        public virtual StateConfiguration NewForRelativeType
        {
            get 
            {
                var b = base.RunAdjustment(this.New);
                b.Command = "NEWFORRELATIVETYPE";
                b.LayoutCommand = "NEWFORRELATIVETYPEFORM";
				b.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
				return b;
            }
        }

        /// <summary>
        /// Removes RelativeTypeID and wraps the LeadJoinPersonID field in a fieldset, inserting the
        /// header template first. Enter maps to SaveNewAndNew, matching the renamed continue
        /// action.
        /// </summary>
        public virtual LayoutConfiguration NewForRelativeTypeForm
        {
            get 
            {
				var b = base.RunAdjustment(this.NewForm);
                var map = new ParameterMap("LeadJoinPersonTitle", "LeadJoinPersonTitle");
                b.LayoutCommand = "NEWFORRELATIVETYPEFORM";
                b.Items.RemoveBy(nameof(RelativeTypeID));
                b.Label.Text = "Add Person to Lead";
                b.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForRelativeTypeTemplate"));
                b.Items.ReplaceBy(x => x.PropertyName == nameof(LeadJoinPersonID), new FieldSetConfiguration { Label = LabelConfiguration.TextOnly("Find an existing Lead Join Person or create a new one..."), Layout = FieldSetLayout.HorizontalWrap, Items =
					[
                        FieldConfiguration.Auto(nameof(LeadJoinPersonID)).WithSize(SizeConfiguration.Anchor95)
                    ]});
                b.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                b.TopToolbar.SetEnter("SaveNewAndNew");
				b.FocusPropertyName = FirstFocusableField(b.Items);
				return b;
            }
        }

        #endregion

        #region DeleteForRelativeType Commands

        /// <summary>
        /// A copy of Delete under DELETEFORRELATIVETYPE, which the renamed toolbar and menu entries
        /// point to.
        /// </summary>
        public virtual ActionConfiguration DeleteForRelativeType
        {
            get 
            {
                var a = base.RunAdjustment(this.Delete);
                a.Command = "DELETEFORRELATIVETYPE";
                a.Label.Text = "Remove";
                return a; 
            }
        }

        #endregion

        #region EditForRelativeTypeForm Commands

        /// <summary>
        /// Opens LeadView's EDIT command for the selected row in a window.
        /// </summary>
        public virtual ViewLinkConfiguration EditForRelativeTypeForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon($"Edit {nameof(Lead)}", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        #endregion

        #region NewLeadForRelativeType Commands

        /// <summary>
        /// IgnoreParameters "*" means no context values are passed, so RelativeTypeView's NEW
        /// command opens blank.
        /// </summary>
        public virtual ViewLinkConfiguration NewLeadForRelativeType
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(RelativeTypeView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon("Create New Lead", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = ["*"],
                };
            }
        }

        #endregion

        #endregion

        #region ForPerson Commands

        #region ForPerson StandardCommands

        /// <summary>
        /// Lists rows through App.GetByPersonID, matched on PersonID. The operating-on types are
        /// handled as in ForRelativeType.
        /// </summary>
        public virtual StateConfiguration ForPerson
        {
            get
            {
                var a = base.RunAdjustment(this.Grid);
                a.Command = "FORPERSON";
                a.LayoutCommand = "FORPERSONFORM";
                a.Method = MethodConfiguration.MethodInvoke(typeof(LeadJoinPerson.App), nameof(LeadJoinPerson.App.GetByPersonID));
                a.OperatingOnTypeMatchPropertyName = nameof(PersonID);
                var typeList = a.OperatingOnTypes ?? new List<Type>();
                if (!typeList.Contains(typeof(Person))) typeList.Add(typeof(Person));
                if (!typeList.Contains(typeof(Lead))) typeList.Add(typeof(Lead));
                return a;
            }
        }

        /// <summary>
        /// Same rewrite as ForRelativeTypeForm, with the person column removed, the Person-specific
        /// commands substituted, and the label "Belongs to Leads".
        /// </summary>
        public virtual LayoutConfiguration ForPersonForm
        {
            get
            {
                var lo = base.RunAdjustment(this.GridForm);
                lo.LayoutCommand = "FORPERSONFORM";
                lo.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy(nameof(PersonTitle));
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => {
                        x.PropertyName = nameof(DeleteForPerson);
                        x.Title = "Remove";
                        return x;
                    });
                    grid.DoubleClickPropertyName = nameof(EditForPersonForm);
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForPersonForm), Title = "Edit " + nameof(Person) });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = $"Edit Relationship to {nameof(Person)}"; return x; });
                    return grid;
                });
                lo.TopToolbar.ChangePropertyName("New", nameof(NewForPerson));
                if (lo.InitialSort == null) AdjustGridSort(lo);
                lo.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForPersonForm)));
                lo.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForPerson));
                lo.Label = LabelConfiguration.TextOnly($"Belongs to {nameof(Lead)}s");
                if (lo.BottomToolbar != null) lo.BottomToolbar.RemoveBy("Tree");
                lo.FocusPropertyName = FirstFocusableField(lo.Items);
                return lo;
            }
        }

        #endregion

        #region NewForPerson Commands

        [TemplateField]
        public string NewForPersonTemplate { get { return "<div class='tw-info-header'>Add Person <b>{{#with __view}}{{null}}{{/with}}</b> to Lead</div>"; } }

        public virtual StateConfiguration NewForPerson
        {
            get
            {
                var b = base.RunAdjustment(this.New);
                b.Command = "NEWFORPERSON";
                b.LayoutCommand = "NEWFORPERSONFORM";
                b.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return b;
            }
        }

        /// <summary>
        /// The person comes from context, so PersonID is removed and LeadID is wrapped in the
        /// finder fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForPersonForm
        {
            get
            {
                var b = base.RunAdjustment(this.NewForm);
                var map = new ParameterMap(nameof(LeadTitle), nameof(LeadTitle));
                b.LayoutCommand = "NEWFORPERSONFORM";
                b.Items.RemoveBy(nameof(PersonID));
                b.Label.Text = "Add Lead to Person";
                b.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForPersonTemplate"));
                b.Items.ReplaceBy(x => x.PropertyName == nameof(LeadID), new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly($"Find an existing {nameof(Lead)} or create a new one..."),
                    Layout = FieldSetLayout.HorizontalWrap,
                    Items =
                    [
                        FieldConfiguration.Auto(nameof(LeadID)).WithSize(SizeConfiguration.Anchor95)
                    ]
                });
                b.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                b.TopToolbar.SetEnter("SaveNewAndNew");
                b.FocusPropertyName = FirstFocusableField(b.Items);
				return b;
            }
        }

        #endregion

        #region DeleteForPerson Commands

        /// <summary>
        /// The target of ForPersonForm's renamed Delete entries.
        /// </summary>
        public virtual ActionConfiguration DeleteForPerson
        {
            get
            {
                var a = base.RunAdjustment(this.Delete);
                a.Command = "DELETEFORPERSON";
                a.Label.Text = "Remove";
                return a;
            }
        }

        #endregion

        #region EditForPersonForm Commands

        /// <summary>
        /// Opens LeadView's EDIT command for the selected row in a window.
        /// </summary>
        public virtual ViewLinkConfiguration EditForPersonForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon($"Edit {nameof(Lead)}", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        #endregion

        #region NewPersonForLead Commands

        /// <summary>
        /// Opens LeadView's NEW command in a window with all incoming parameters ignored.
        /// </summary>
        public virtual ViewLinkConfiguration NewPersonForLead
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(LeadView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon($"Create New {nameof(Person)}", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = ["*"],
                };
            }
        }

        #endregion

        #endregion

        #region ForLead Commands

        #region ForLead StandardCommands

        /// <summary>
        /// Lists rows through App.GetByLeadID, matched on LeadID. The operating-on types are
        /// handled as in ForRelativeType.
        /// </summary>
        public virtual StateConfiguration ForLead
        {
            get
            {
                var a = base.RunAdjustment(this.Grid);
                a.Command = "FORLEAD";
                a.LayoutCommand = "FORLEADFORM";
                a.Method = MethodConfiguration.MethodInvoke(typeof(LeadJoinPerson.App), nameof(LeadJoinPerson.App.GetByLeadID));
                a.OperatingOnTypeMatchPropertyName = nameof(LeadID);
                var typeList = a.OperatingOnTypes ?? new List<Type>();
                if (!typeList.Contains(typeof(Person))) typeList.Add(typeof(Person));
                if (!typeList.Contains(typeof(Lead))) typeList.Add(typeof(Lead));
                return a;
            }
        }

        /// <summary>
        /// Same rewrite pattern with the lead column removed, the Lead-specific commands
        /// substituted, and the label "Using this Lead".
        /// </summary>
        public virtual LayoutConfiguration ForLeadForm
        {
            get
            {
                var lo = base.RunAdjustment(this.GridForm);
                lo.LayoutCommand = "FORLEADFORM";
                lo.Items.ChangeBy(a => a is GridConfiguration, a =>
                {
                    var grid = a as GridConfiguration;
                    grid.ColumnSetup.RemoveBy(nameof(LeadTitle));
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Delete", x => { x.PropertyName = nameof(DeleteForLead); x.Title = "Remove"; return x; });
                    grid.DoubleClickPropertyName = nameof(EditForLeadForm);
                    grid.ContextMenu.InsertAfter(x => x.PropertyName == "Edit", new ContextMenuConfiguration { PropertyName = nameof(EditForLeadForm), Title = "Edit " + nameof(Person) });
                    grid.ContextMenu.ChangeBy(x => x.PropertyName == "Edit", x => { x.Title = $"Edit Relationship to {nameof(Person)}"; return x; });
                    return grid;
                });
                lo.TopToolbar.ChangePropertyName("New", nameof(NewForLead));
                if (lo.InitialSort == null) AdjustGridSort(lo);
                lo.TopToolbar.InsertBefore(x => x.PropertyName == "Edit", ToolbarItemConfiguration.Action(nameof(EditForLeadForm)));
                lo.TopToolbar.ChangePropertyName("Delete", nameof(DeleteForLead));
                lo.Label = LabelConfiguration.TextOnly($"Using this {nameof(Lead)}");
                if (lo.BottomToolbar != null) lo.BottomToolbar.RemoveBy("Tree");
                lo.FocusPropertyName = FirstFocusableField(lo.Items);
                return lo;
            }
        }

        #endregion

        #region NewForLead Commands

        [TemplateField]
        public string NewForLeadTemplate { get { return "<div class='tw-info-header'>Add Person to Lead <b>{{#with __view}}{{null}}{{/with}}</b></div>"; } }

        public virtual StateConfiguration NewForLead
        {
            get
            {
                var b = base.RunAdjustment(this.New);
                b.Command = "NEWFORLEAD";
                b.LayoutCommand = "NEWFORLEADFORM";
                b.Label = LabelConfiguration.TextAndIcon(null, "tw-icon-addnew");
                return b;
            }
        }

        /// <summary>
        /// The lead comes from context, so LeadID is removed and PersonID is wrapped in the finder
        /// fieldset.
        /// </summary>
        public virtual LayoutConfiguration NewForLeadForm
        {
            get
            {
                var b = base.RunAdjustment(this.NewForm);
                var map = new ParameterMap(nameof(PersonTitle), nameof(PersonTitle));
                b.LayoutCommand = "NEWFORLEADFORM";
                b.Items.RemoveBy(nameof(LeadID));
                b.Label.Text = "Add Person to Lead";
                b.Items.InsertAt(0, FieldConfiguration.TemplateField("NewForLeadTemplate"));
                b.Items.ReplaceBy(x => x.PropertyName == nameof(PersonID), new FieldSetConfiguration
                {
                    Label = LabelConfiguration.TextOnly($"Find an existing {nameof(Person)} or create a new one..."),
                    Layout = FieldSetLayout.HorizontalWrap,
                    Items =
                    [
                        FieldConfiguration.Auto(nameof(PersonID)).WithSize(SizeConfiguration.Anchor95)
                    ]
                });
                b.TopToolbar.ChangePropertyName("SaveNewAndContinue", "SaveNewAndNew");
                b.TopToolbar.SetEnter("SaveNewAndNew");
				b.FocusPropertyName = FirstFocusableField(b.Items);
				return b;
            }
        }

        #endregion

        #region DeleteForLead Commands

        /// <summary>
        /// The target of ForLeadForm's renamed Delete entries.
        /// </summary>
        public virtual ActionConfiguration DeleteForLead
        {
            get
            {
                var a = base.RunAdjustment(this.Delete);
                a.Command = "DELETEFORLEAD";
                a.Label.Text = "Remove";
                return a;
            }
        }

        #endregion

        #region EditForLeadForm Commands

        /// <summary>
        /// Opens PersonView's EDIT command for the selected row, used by ForLeadForm's
        /// double-click.
        /// </summary>
        public virtual ViewLinkConfiguration EditForLeadForm
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonView),
                    Command = "EDIT",
                    Label = LabelConfiguration.TextAndIcon($"Edit {nameof(Person)}", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    Selection = SelectionConfiguration.RequiredAndEnableOn(),
                };
            }
        }

        #endregion

        #region NewLeadForPerson Commands

        /// <summary>
        /// Opens PersonView's NEW command in a window with all incoming parameters ignored.
        /// </summary>
        public virtual ViewLinkConfiguration NewLeadForPerson
        {
            get
            {
                return new ViewLinkConfiguration
                {
                    ViewName = typeof(PersonView),
                    Command = "NEW",
                    Label = LabelConfiguration.TextAndIcon($"Create New {nameof(Lead)}", "tw-icon-edit"),
                    Launch = LaunchConfiguration.Window,
                    IgnoreParameters = ["*"],
                };
            }
        }

		#endregion

		#endregion
	}
}
